#region Using Directives

using System.Windows.Forms;

#endregion

namespace BRAMETO.Common
{
	/// <summary>
	/// Thực hiện đơn giản hóa việc hiển thị các dạng thông điệp.
	/// </summary>
	public static class MessageBoxHelper
	{
        #region ShowErrorMessage

        /// <summary>
        /// Hiển thị thông điệp lỗi
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult ShowErrorMessage(string message)
        {
            // The caption is always Application.ProductName, so every dialog from this helper
            // carries the same title. The OK-only overloads return OK unless the user closes the
            // box another way.
            return MessageBox.Show(
                message,
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        /// <summary>
        /// Hiển thị thông điệp lỗi
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult ShowErrorMessage(IWin32Window owner, string message)
        {
            // Passing an owner makes the box modal to that window and keeps it in front of it.
            // Without an owner, the box attaches to whichever window is active.
            return MessageBox.Show(
                owner,
                message,
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        /// <summary>
        /// Hiển thị thông điệp lỗi
        /// </summary>
        /// <param name="message"></param>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public static DialogResult ShowErrorMessage(string message, MessageBoxButtons buttons)
        {
            // Use this overload when the caller must branch on the user's choice. The returned
            // DialogResult matches one of the supplied buttons.
            return MessageBox.Show(
                message,
                Application.ProductName,
                buttons,
                MessageBoxIcon.Error);
        }

        /// <summary>
        /// Hiển thị thông điệp lỗi
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="message"></param>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public static DialogResult ShowErrorMessage(IWin32Window owner, string message, MessageBoxButtons buttons)
        {
            // This combines the owner and button variants. The icon stays Error whatever buttons
            // are chosen.
            return MessageBox.Show(
                owner,
                message,
                Application.ProductName,
                buttons,
                MessageBoxIcon.Error);
        }


        #endregion

        #region ShowWarningMessage

        /// <summary>
        /// Hiển thị thông điệp cảnh báo
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult ShowWarningMessage(string message)
        {
            // The warning overloads mirror the error overloads exactly; only the icon differs.
            return MessageBox.Show(
                message,
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Hiển thị thông điệp cảnh báo
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult ShowWarningMessage(IWin32Window owner, string message)
        {
            // The owner keeps the warning in front of the given window rather than the active one.
            return MessageBox.Show(
                owner,
                message,
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Hiển thị thông điệp cảnh báo
        /// </summary>
        /// <param name="message"></param>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public static DialogResult ShowWarningMessage(string message, MessageBoxButtons buttons)
        {
            // The caller checks the returned DialogResult when buttons other than OK are shown.
            return MessageBox.Show(
                message,
                Application.ProductName,
                buttons,
                MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Hiển thị thông điệp cảnh báo
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="message"></param>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public static DialogResult ShowWarningMessage(IWin32Window owner, string message, MessageBoxButtons buttons)
        {
            // This combines the owner and buttons variants with the Warning icon.
            return MessageBox.Show(
                owner,
                message,
                Application.ProductName,
                buttons,
                MessageBoxIcon.Warning);
        }

        #endregion

        #region ShowInformationMessage

        /// <summary>
        /// Hiển thị thông điệp thông tin
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult ShowInformationMessage(string message)
        {
            // The information overloads follow the same pattern, using the Information icon.
            return MessageBox.Show(
                message,
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Hiển thị thông điệp thông tin
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult ShowInformationMessage(IWin32Window owner, string message)
        {
            // The owner ties the box to the given window.
            return MessageBox.Show(
                owner,
                message,
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Hiển thị thông điệp thông tin
        /// </summary>
        /// <param name="message"></param>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public static DialogResult ShowInformationMessage(string message, MessageBoxButtons buttons)
        {
            // Use this overload when the information box offers a choice.
            return MessageBox.Show(
                message,
                Application.ProductName,
                buttons,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Hiển thị thông điệp thông tin
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="message"></param>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public static DialogResult ShowInformationMessage(IWin32Window owner, string message, MessageBoxButtons buttons)
        {
            // This combines the owner and buttons variants with the Information icon.
            return MessageBox.Show(
                owner,
                message,
                Application.ProductName,
                buttons,
                MessageBoxIcon.Information);
        }

        #endregion

        #region Question - Confirmation

        /// <summary>
        /// Hiển thị câu hỏi xác nhận
        /// </summary>
        /// <param name="message"></param>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public static DialogResult ShowQuestionMessage(string message, MessageBoxButtons buttons)
        {
            // No OK-only variant exists for questions: the caller must always choose the buttons
            // and act on the returned DialogResult.
            return MessageBox.Show(
                message,
                Application.ProductName,
                buttons,
                MessageBoxIcon.Question);
        }

        /// <summary>
        /// Hiển thị câu hỏi xác nhận
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="message"></param>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public static DialogResult ShowQuestionMessage(IWin32Window owner, string message, MessageBoxButtons buttons)
        {
            // The owner makes the confirmation modal to the given window, which keeps it from
            // hiding behind that form.
            return MessageBox.Show(
                owner,
                message,
                Application.ProductName,
                buttons,
                MessageBoxIcon.Question);
        }

        #endregion
	}
}
