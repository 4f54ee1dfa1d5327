/*
 * Tests the common library's combo box binding helpers and message box helpers against real
 * Windows Forms controls. Every test body goes through RunSta, which runs it on a new STA thread,
 * waits with a time limit and rethrows any exception on the test thread. Each message box call
 * goes through Answer, which starts a timer on that same STA thread before the modal box blocks.
 * The timer finds the box, records its caption and clicks a chosen button, so the modal call
 * returns that button's result.
 */
using System;
using System.Data;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using BRAMETO.Common;
using Xunit;
using C = BRAMETO.Common.Common;

namespace BRAMETO.Tests
{
    /// <summary>
    /// Windows Forms helpers; they need a display (run under xvfb-run). Each test runs its forms on
    /// its own STA thread and is bounded in time.
    /// </summary>
    public class WinFormsTests
    {
        /// <summary>
        /// Windows Forms controls and modal boxes need an STA thread. The caller waits up to
        /// timeoutMs (60 s by default) and then throws TimeoutException, leaving the thread behind.
        /// </summary>
        private static void RunSta(Action action, int timeoutMs = 60000)
        {
            Exception error = null;
            Thread t = new Thread(() =>
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
            });
            t.SetApartmentState(ApartmentState.STA);
            // As a background thread, a thread still hung after a timeout does not keep the test
            // process alive.
            t.IsBackground = true;
            t.Start();
            if (!t.Join(timeoutMs))
                throw new TimeoutException("Windows Forms thread did not finish in time");
            // Join returned true, so the thread has ended and error holds its final value.
            // Capture(...).Throw() rethrows with the original stack, so a failed assert inside the
            // thread fails the test.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// The values 10, 20 and 30 differ from the row indexes 0, 1 and 2, so a lookup by value
        /// cannot pass by matching an index by accident.
        /// </summary>
        private static DataTable Items()
        {
            DataTable dt = new DataTable("DonViTinh");
            dt.Columns.Add("MaDVT", typeof(int));
            dt.Columns.Add("TenDVT", typeof(string));
            dt.Rows.Add(10, "Cái");
            dt.Rows.Add(20, "Hộp");
            dt.Rows.Add(30, "Thùng");
            return dt;
        }

        [Fact]
        public void BindComboBox_And_BindComboBox2_BindDisplayAndValueMembers()
        {
            RunSta(() =>
            {
                // The same checks run on both helpers, each with a fresh form and table.
                foreach (bool second in new[] { false, true })
                {
                    using (Form form = new Form())
                    {
                        ComboBox cmb = new ComboBox();
                        cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                        form.Controls.Add(cmb);
                        DataTable dt = Items();
                        if (second)
                            C.BindComboBox2(cmb, dt, "TenDVT", "MaDVT");
                        else
                            C.BindComboBox(cmb, dt, "TenDVT", "MaDVT");

                        Assert.Same(dt, cmb.DataSource);
                        Assert.Equal("TenDVT", cmb.DisplayMember);
                        Assert.Equal("MaDVT", cmb.ValueMember);
                        Assert.Equal(3, cmb.Items.Count);
                        Assert.Equal("Hộp", cmb.GetItemText(cmb.Items[1]));

                        // Index 1 is the row (20, "Hộp"). Setting SelectedValue to 30 must find
                        // the third row, so SelectedIndex becomes 2.
                        cmb.SelectedIndex = 1;
                        Assert.Equal(20, cmb.SelectedValue);
                        Assert.Equal("Hộp", cmb.Text);

                        cmb.SelectedValue = 30;
                        Assert.Equal(2, cmb.SelectedIndex);
                        Assert.Equal("Thùng", cmb.Text);

                        cmb.SelectedIndex = 0;
                        Assert.Equal(10, cmb.SelectedValue);
                    }
                }
            });
        }

        /// <summary>
        /// Calls show on an STA thread; a timer on that thread waits for the box, records its
        /// caption and clicks the button with the given text. Gives up after 15 s by closing the
        /// box.
        /// </summary>
        private static DialogResult Answer(Func<IWin32Window, DialogResult> show, string button, bool withOwner, out string caption)
        {
            // These are written on the STA thread and read only after RunSta has joined it.
            DialogResult result = DialogResult.None;
            string seen = null, failure = null;
            RunSta(() =>
            {
                Form owner = null;
                if (withOwner)
                {
                    owner = new Form();
                    owner.Text = "Owner";
                    owner.Show();
                }
                DateTime until = DateTime.Now.AddSeconds(15);
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 100;
                // Ticks still fire while the box is open, because the modal call pumps messages on
                // this thread.
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        // Skipping the owner and any hidden forms leaves only the box to search.
                        if (f == owner || !f.Visible) continue;
                        foreach (Control c in f.Controls)
                        {
                            Button b = c as Button;
                            // Removing '&' mnemonic markers lets "&Yes" match "Yes".
                            if (b != null && b.Text.Replace("&", "") == button)
                            {
                                // The timer stops before the click, so a later tick cannot click a
                                // second time.
                                timer.Stop();
                                seen = f.Text;
                                b.PerformClick();
                                return;
                            }
                        }
                    }
                    if (DateTime.Now > until)
                    {
                        timer.Stop();
                        failure = "no box with a button '" + button + "' appeared";
                        // Closing the box lets the blocked show call return, so the test fails at
                        // the assert below instead of waiting 60 s for RunSta's timeout.
                        foreach (Form f in Application.OpenForms)
                            if (f != owner) { f.Close(); break; }
                    }
                };
                timer.Start();
                // show blocks until the box closes. The finally block disposes the timer and the
                // owner even when show throws.
                try { result = show(owner); }
                finally
                {
                    timer.Dispose();
                    if (owner != null) owner.Dispose();
                }
            });
            Assert.True(failure == null, failure);
            caption = seen;
            return result;
        }

        [Fact]
        public void MessageBoxHelper_ShowsBoxWithProductNameAndReturnsButtonPressed()
        {
            string caption;
            // Inside the xunit runner's AppDomain there is no entry assembly, so Mono takes the
            // product of the calling assembly, which has none: the name is "" here.
            string product = Application.ProductName;

            // Each case pairs a button set with one button to click, so the returned result shows
            // which button was pressed. The cases with withOwner true pass the owner form o to the
            // helper overloads that take one.
            Assert.Equal(DialogResult.OK, Answer(o => MessageBoxHelper.ShowErrorMessage("Lỗi: không lưu được"), "OK", false, out caption));
            Assert.Equal(product, caption);

            Assert.Equal(DialogResult.No, Answer(o => MessageBoxHelper.ShowWarningMessage("Cảnh báo?", MessageBoxButtons.YesNo), "No", false, out caption));
            Assert.Equal(product, caption);

            Assert.Equal(DialogResult.Cancel, Answer(o => MessageBoxHelper.ShowInformationMessage(o, "Thông tin", MessageBoxButtons.OKCancel), "Cancel", true, out caption));
            Assert.Equal(product, caption);

            Assert.Equal(DialogResult.Yes, Answer(o => MessageBoxHelper.ShowQuestionMessage("Xóa phiếu?", MessageBoxButtons.YesNoCancel), "Yes", false, out caption));
            Assert.Equal(product, caption);

            Assert.Equal(DialogResult.Retry, Answer(o => MessageBoxHelper.ShowErrorMessage(o, "Thử lại?", MessageBoxButtons.RetryCancel), "Retry", true, out caption));
            Assert.Equal(product, caption);

            Assert.Equal(DialogResult.OK, Answer(o => MessageBoxHelper.ShowWarningMessage(o, "Chú ý"), "OK", true, out caption));
            Assert.Equal(product, caption);
        }
    }
}
