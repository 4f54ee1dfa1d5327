using System;
 
using System.Collections.Generic;

using BRAMETO.Entity;
using BRAMETO.DALFactory;

namespace BRAMETO.BusinessLogic
{
    /// <summary>
    /// Lớp thực hiện logic cho mặt hàng
    /// </summary>
	public class MatHangBO
	{
        
	    // Khởi tạo dal thực hiện truy xuất dữ liệu
		private static readonly BRAMETO.IDAL.IMatHang dal = BRAMETO.DALFactory.DataAccess.CreateMatHang();

        #region Extendable BO methods
        /// <summary>
        /// Cập nhật thông tin cho một mặt hàng trong bảng Mathang và danh sách giá của mặt hàng vào trong bảng Mathang_Gia
        /// </summary>
        /// <param name="entity">MatHangEntity</param>
        /// <param name="lstMatHangGia">Danh sách MatHang_GiaEntity</param>
        public static void SaveMatHangVaGia(ref MatHangEntity entity, ref IList<MatHang_GiaEntity> lstMatHangGia)
		{
            // Lưu vào bảng Mathang
            entity = dal.SaveMatHang(entity);

            // Gán mã mặt hàng cho giá chi phí và lưu vào bảng MatHang_Gia
            for (int i = 0; i < lstMatHangGia.Count; i++)
            {
                // The item must be saved first so a new item has its key; prices keep any MaMH
                // already set and take the item's key only when it is 0.
                if (lstMatHangGia[i].MaMH == 0)
                    lstMatHangGia[i].MaMH = entity.MaMH;
                // Each list element is replaced by the saved copy so new price rows carry their
                // keys back through the ref list; the saves are separate calls, so a failure
                // partway leaves earlier rows stored.
                lstMatHangGia[i] = MatHang_GiaBO.SaveMatHang_Gia(lstMatHangGia[i]);
            }
        }

        /// <summary>
        /// Xoá thông tin mặt hàng 
        /// </summary>
        /// <param name="maMH">Khóa chính của bảng Mathang</param>
        public static void DeleteMatHangVaGia(Int64 maMH)
        {
            // Price rows go first so that no price row is left pointing to a deleted item; the
            // filter is built from the Int64 key, so it is always a number.
            MatHang_GiaBO.DeleteMatHang_GiaByCondition("MaMH=" + maMH);
            MatHangBO.DeleteMatHang(maMH);
        }

        #endregion

        #region Generated BO methods

        /// <summary>
        /// Lấy danh sách tất cả mặt hàng
        /// </summary>
        /// <returns>IList danh sách các mặt hàng</returns>
        public static IList<MatHangEntity> SelectAll()
        {
            // Forwards to the DAL with no added logic.
            return dal.SelectAll();
        }

        /// <summary>
        /// Lấy mặt hàng theo điều kiện
        /// </summary>
        /// <param name="whereClause">Điều kiện lọc mặt hàng</param>
        /// <returns>IList danh sách các mặt hàng</returns>
        public static IList<MatHangEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause, orderBy);
        }

        /// <summary>
        /// Lấy mặt hàng theo điều kiện (dưới dạng Dataset)
        /// </summary>
        /// <param name="whereClause">Điều kiện lọc mặt hàng</param>
        /// <returns>DataSet danh sách các mặt hàng</returns>
        public static System.Data.DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }
        /// <summary>
        /// Lấy mặt hàng 
        /// </summary>
        /// <param name="maMH">Khóa chính của mặt hàng</param>
        /// <returns>MatHangEntity</returns>
        public static MatHangEntity GetMatHang(Int64 maMH)
        {
            return dal.GetMatHang(maMH);
        }

        /// <summary>
        /// Xóa mặt hàng 
        /// </summary>
        /// <param name="maMH">Khóa chính của mặt hàng</param>
        public static void DeleteMatHang(Int64 maMH)
        {
            dal.DeleteMatHang(maMH);
        }

        /// <summary>
        /// Xóa mặt hàng 
        /// </summary>
        /// <param name="whereClause">Điều kiện lọc mặt hàng</param>
        public static void DeleteMatHangByCondition(string whereClause)
        {
            dal.DeleteMatHangByCondition(whereClause);
        }

        /// <summary>
        /// Cập nhật thông tin cho một mặt hàng trong bảng MatHang
        /// </summary>
        /// <param name="entity">MatHangEntity</param>
        /// <returns>MatHangEntity</returns>
        public static MatHangEntity SaveMatHang(MatHangEntity entity)
		{
            return dal.SaveMatHang(entity);
		}

        #endregion

    }
}
