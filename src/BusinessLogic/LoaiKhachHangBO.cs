using System.Data;
using System.Collections.Generic;

using BRAMETO.IDAL;
using BRAMETO.Entity;
using BRAMETO.DALFactory;


namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Business logic component of table dbo.ADMIN_LoaiKhachHang
	/// </summary>
	public class LoaiKhachHangBO
	{
		/// <summary>
		/// The factory is called once, in the static initializer. If it throws, the type fails to
		/// initialize and every later call to LoaiKhachHangBO fails too.
		/// </summary>
		private static readonly ILoaiKhachHang dal = DataAccess.CreateLoaiKhachHang();

		/// <summary>
		/// Get all record(s)
		/// </summary>
		/// <returns>Collection od record(s) of LoaiKhachHangEntity object</returns>
		public static IList<LoaiKhachHangEntity> SelectAll() 
		{
		    // No caching is done here, so each call reaches the data layer again.
		    return dal.SelectAll();
		}

		/// <summary>
		/// Get all record(s) match specified condition
		/// </summary>
		/// <param name="whereClause">AND operator joins multiple optional conditions</param>
		/// <param name="orderBy">Order by field name & order list(ASC|DESC), which separated by comma</param>
		/// <returns>Collection od record(s) of LoaiKhachHangEntity object</returns>
		public static IList<LoaiKhachHangEntity> SelectByCondition(string whereClause, string orderBy) 
		{
		    // Both strings are forwarded unchanged; null handling is left to the data layer.
		    return dal.SelectByCondition(whereClause, orderBy);
		}
		
		/// <summary>
		/// Get all record(s) match specified condition
		/// </summary>
		/// <returns>Dataset</returns>
		public static DataSet SelectTableByCondition(string whereClause, string orderBy) 
		{
		    return dal.SelectTableByCondition(whereClause, orderBy);
		}

		/// <summary>
		/// Get info of a LoaiKhachHang
		/// </summary>
		/// <param name="maLoaiKH"></param>
		/// <returns></returns>
        public static LoaiKhachHangEntity GetLoaiKhachHang(int maLoaiKH)
		{
			// Whether a missing key gives null or an empty entity depends on the data layer;
			// ConfigPhieuBanHangDAO, for comparison, returns an empty entity.
			return dal.GetLoaiKhachHang(maLoaiKH);
		}

		/// <summary>
		/// Delete a LoaiKhachHang
		///  - Developer is very careful when using this function 
		///  because you cannot undo after excute it.
		/// </summary>
		/// <param name="maLoaiKH"></param>
        public static void DeleteLoaiKhachHang(int maLoaiKH)
		{
			// There is no check here for customers that still use this type.
			dal.DeleteLoaiKhachHang(maLoaiKH);
		}

		/// <summary>
		/// Delete all record(s) match specified condition
		/// </summary>
		/// <param name="whereClause">AND operator joins multiple optional conditions</param>
        public static void DeleteLoaiKhachHangByCondition(string whereClause)
		{
			dal.DeleteLoaiKhachHangByCondition(whereClause);
		}

		/// <summary>
		/// Save info of LoaiKhachHang
		/// </summary>
		/// <param name="entity">Instance of LoaiKhachHang</param>
		/// <returns>Instance of LoaiKhachHang</returns>
        public static LoaiKhachHangEntity SaveLoaiKhachHang(LoaiKhachHangEntity entity)
		{
		    // The returned entity may be the same instance that was passed in, as it is in
		    // ConfigPhieuBanHangDAO.
		    return dal.SaveLoaiKhachHang(entity);
		}
	}
}
