using System;
 
using System.Collections.Generic;

using BRAMETO.Entity;
using BRAMETO.DALFactory;
namespace BRAMETO.BusinessLogic
{
    /// <summary>
    /// Lớp thực hiện logic cho chỉ tiêu
    /// </summary>
	public class ChiTieuBO
	{
	    // Khởi tạo dal thực hiện truy xuất dữ liệu
		private static readonly BRAMETO.IDAL.IChiTieu dal = BRAMETO.DALFactory.DataAccess.CreateChiTieu();
			    

        /// <summary>
        /// Lấy danh sách tất cả chỉ tiêu
        /// </summary>
        /// <returns>IList danh sách các chỉ tiêu</returns>
        public static IList<ChiTieuEntity> SelectAll()
        {
            // All calls forward to one static DAL instance, chosen at type load by
            // DataAccess.CreateChiTieu.
            return dal.SelectAll();
        }

        /// <summary>
        /// Lấy chỉ tiêu theo điều kiện
        /// </summary>
        /// <param name="whereClause">Điều kiện lọc chỉ tiêu</param>
        /// <returns>IList danh sách các chỉ tiêu</returns>
        public static IList<ChiTieuEntity> SelectByCondition(string whereClause, string orderBy)
        {
            // whereClause and orderBy reach the data layer unchanged.
            return dal.SelectByCondition(whereClause, orderBy);
        }

        /// <summary>
        /// Lấy chỉ tiêu theo điều kiện (dưới dạng Dataset)
        /// </summary>
        /// <param name="whereClause">Điều kiện lọc chỉ tiêu</param>
        /// <returns>DataSet danh sách các chỉ tiêu</returns>
        public static System.Data.DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }
        /// <summary>
        /// Lấy chỉ tiêu 
        /// </summary>
        /// <param name="maChiTieu">Khóa chính của chỉ tiêu</param>
        /// <returns>ChiTieuEntity</returns>
        public static ChiTieuEntity GetChiTieu(Int64 maChiTieu)
        {
            // Lookup by the Int64 key; the result for a missing key is decided by the DAL.
            return dal.GetChiTieu(maChiTieu);
        }

        /// <summary>
        /// Xóa chỉ tiêu 
        /// </summary>
        /// <param name="maChiTieu">Khóa chính của chỉ tiêu</param>
        public static void DeleteChiTieu(Int64 maChiTieu)
        {
            dal.DeleteChiTieu(maChiTieu);
        }

        /// <summary>
        /// Xóa chỉ tiêu 
        /// </summary>
        /// <param name="whereClause">Điều kiện lọc chỉ tiêu</param>
        public static void DeleteChiTieuByCondition(string whereClause)
        {
            // Deletes every row the filter matches, with no check in this layer.
            dal.DeleteChiTieuByCondition(whereClause);
        }

        /// <summary>
        /// Cập nhật thông tin cho một chỉ tiêu trong bảng ChiTieu
        /// </summary>
        /// <param name="entity">ChiTieuEntity</param>
        /// <returns>ChiTieuEntity</returns>
        public static ChiTieuEntity SaveChiTieu(ChiTieuEntity entity)
		{
            // Insert or update is decided in the data layer by the entity's key.
            return dal.SaveChiTieu(entity);
		}
	}
}
