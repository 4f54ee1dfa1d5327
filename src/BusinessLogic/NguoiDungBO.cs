using System;
 
using System.Collections.Generic;

using BRAMETO.Entity;
using BRAMETO.DALFactory;
namespace BRAMETO.BusinessLogic
{
    /// <summary>
    /// Lớp thực hiện logic cho người dùng
    /// </summary>
	public class NguoiDungBO
	{
	    // Khởi tạo dal thực hiện truy xuất dữ liệu
		private static readonly BRAMETO.IDAL.INguoiDung dal = BRAMETO.DALFactory.DataAccess.CreateNguoiDung();
			    

        /// <summary>
        /// Lấy danh sách tất cả người dùng
        /// </summary>
        /// <returns>IList danh sách các người dùng</returns>
        public static IList<NguoiDungEntity> SelectAll()
        {
            // Each BO method forwards to a DAL created once per process by DataAccess; the BO adds
            // no checks of its own.
            return dal.SelectAll();
        }

        /// <summary>
        /// Lấy người dùng theo điều kiện
        /// </summary>
        /// <param name="whereClause">Điều kiện lọc người dùng</param>
        /// <returns>IList danh sách các người dùng</returns>
        public static IList<NguoiDungEntity> SelectByCondition(string whereClause, string orderBy)
        {
            // whereClause and orderBy pass through unchanged to the data layer.
            return dal.SelectByCondition(whereClause, orderBy);
        }

        /// <summary>
        /// Lấy người dùng theo điều kiện (dưới dạng Dataset)
        /// </summary>
        /// <param name="whereClause">Điều kiện lọc người dùng</param>
        /// <returns>DataSet danh sách các người dùng</returns>
        public static System.Data.DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }
        /// <summary>
        /// Lấy người dùng 
        /// </summary>
        /// <param name="maND">Khóa chính của người dùng</param>
        /// <returns>NguoiDungEntity</returns>
        public static NguoiDungEntity GetNguoiDung(Int32 maND)
        {
            // The returned entity's content on a missing key depends on the DAL.
            return dal.GetNguoiDung(maND);
        }

        /// <summary>
        /// Xóa người dùng 
        /// </summary>
        /// <param name="maND">Khóa chính của người dùng</param>
        public static void DeleteNguoiDung(Int32 maND)
        {
            dal.DeleteNguoiDung(maND);
        }

        /// <summary>
        /// Xóa người dùng 
        /// </summary>
        /// <param name="whereClause">Điều kiện lọc người dùng</param>
        public static void DeleteNguoiDungByCondition(string whereClause)
        {
            // The filter string goes straight to the data layer; the caller decides its content.
            dal.DeleteNguoiDungByCondition(whereClause);
        }

        /// <summary>
        /// Cập nhật thông tin cho một người dùng trong bảng NguoiDung
        /// </summary>
        /// <param name="entity">NguoiDungEntity</param>
        /// <returns>NguoiDungEntity</returns>
        public static NguoiDungEntity SaveNguoiDung(NguoiDungEntity entity)
		{
            // The data layer decides by the key whether to insert or update and returns the saved
            // entity.
            return dal.SaveNguoiDung(entity);
		}
	}
}
