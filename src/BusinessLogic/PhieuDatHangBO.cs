using System;
using System.Data;
using System.Collections.Generic;

using BRAMETO.DALFactory;
using BRAMETO.Entity;
using BRAMETO.IDAL;

namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Object Business PhieuDatHangBO.
	/// </summary>
	public class PhieuDatHangBO
	{
		/// <summary>
		/// One shared data-access object is created when the class is first used and then reused by
		/// every static call.
		/// </summary>
		private static readonly IPhieuDatHang dal = DataAccess.CreatePhieuDatHang();
		
		#region public SelectAll, SelectByCondition, SelectTableByCondition
		/// <summary>
		/// SelectAll PhieuDatHang.
		/// </summary>
		/// <returns>TList PhieuDatHangEntity</returns>
		public static IList<PhieuDatHangEntity> SelectAll()
		{
			return dal.SelectAll();
		}
		
		/// <summary>
		/// Select PhieuDatHang by a condition.
		/// </summary>
		/// <param name="whereClause">A condition.</param>
		/// <param name="orderBy">Order by expression</param>
		/// <returns>TList PhieuDatHangEntity</returns>
		public static IList<PhieuDatHangEntity> SelectByCondition(string whereClause, string orderBy)
		{
			// The where and order-by texts are passed through unchanged to the data layer.
			return dal.SelectByCondition(whereClause, orderBy);
		}
		
		/// <summary>
		/// Select PhieuDatHang by a condition.
		/// </summary>
		/// <param name="whereClause">A condition.</param>
		/// <param name="orderBy">Order by expression</param>
		/// <returns>DataSet</returns>
		public static DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			return dal.SelectTableByCondition(whereClause, orderBy);
		}
		#endregion

		#region public GetPhieuDatHang, DeletePhieuDatHang
		/// <summary>
		/// Get an instance PhieuDatHangEntity by maDH key.
		/// </summary>
		/// <param name="maDH">The ma DH key.</param>
		/// <returns>PhieuDatHangEntity objects</returns>
		public static PhieuDatHangEntity GetPhieuDatHang(long maDH)
		{
			// Whatever the data layer returns for a missing key is passed back as is.
			return dal.GetPhieuDatHang(maDH);
		}

		/// <summary>
		/// Delete a PhieuDatHang row by maDH key.
		/// </summary>
		/// <param name="maDH">The ma DH key.</param>
		public static void DeletePhieuDatHang(long maDH)
		{
			dal.DeletePhieuDatHang(maDH);
		}

		/// <summary>
		/// Delete a PhieuDatHang by a condition.
		/// </summary>
		/// <param name="whereClause">A condition.</param>
		public static void DeletePhieuDatHangByCondition(string whereClause)
		{
			// Every row that matches the condition is deleted, so an overly broad condition
			// removes more rows than intended.
			dal.DeletePhieuDatHangByCondition(whereClause);
		}

		#endregion

		#region public SavePhieuDatHang
		/// <summary>
		/// Save an instance of PhieuDatHangEntity.
		/// </summary>
		/// <param name="entity">PhieuDatHangEntity object</param>
		/// <returns>PhieuDatHangEntity</returns>
		public static PhieuDatHangEntity SavePhieuDatHang(PhieuDatHangEntity entity)
		{
			// Whether this inserts or updates is decided by the data layer.
			return dal.SavePhieuDatHang(entity);
		}
		#endregion
	}
}
