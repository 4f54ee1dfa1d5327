using System;
using System.Collections.Generic;

using BRAMETO.DALFactory;
using BRAMETO.Entity;
using BRAMETO.IDAL;


namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Class TaiKhoanChiTietBO.
	/// Business Object Layer for Table TaiKhoanChiTiet (Object)
	/// </summary>	
	public class TaiKhoanChiTietBO
	{
		/// <summary>
		/// Created once, on first use of the class, and shared by every caller on every thread. If
		/// loading fails here, each later use of the class throws TypeInitializationException.
		/// </summary>
		private static readonly ITaiKhoanChiTiet dal = DataAccess.CreateTaiKhoanChiTiet();
	
		#region Methods
		
		/// <summary>
		/// Select all rows from database.
		/// </summary>
		public static IList<TaiKhoanChiTietEntity> SelectAll()
		{
			// Returns whatever the data access class returns; this layer adds no filtering, checks
			// or caching.
			return dal.SelectAll();
		}
		
		/// <summary>
		/// Select rows from database with where clause.
		/// </summary>
		/// <param name="whereClause">A where clause string.</param>
		/// <param name="orderBy">A Order by expression string.</param>
		public static IList<TaiKhoanChiTietEntity> SelectByCondition(String whereClause, String orderBy)
		{
			// whereClause and orderBy are passed on exactly as given. Callers own their content
			// and form.
			return dal.SelectByCondition(whereClause, orderBy);
		}
		
		/// <summary>
		/// Select rows by where clause .
		/// </summary>
		/// <param name="whereClause">A where clause string.</param>
		/// <param name="orderBy">A Order by expression string.</param>
		public static System.Data.DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			return dal.SelectTableByCondition(whereClause, orderBy);			
		}
		
				
		/// <summary>
		/// Select row by maTKCT.
		/// </summary>
		/// <param name="maTKCT">Key Param </param>
		/// <returns>A TaiKhoanChiTietEntity object.</returns>						
		public static TaiKhoanChiTietEntity GetTaiKhoanChiTiet(long maTKCT)
		{
			// Nothing here checks whether maTKCT exists; the result for an unknown key comes from
			// the data access class.
			return dal.GetTaiKhoanChiTiet(maTKCT);
		}		
		
		/// <summary>
		/// Delete row in database.
		/// </summary>
		/// <param name="maTKCT">Key Param </param>
		public static void DeleteTaiKhoanChiTiet(long maTKCT)
		{		
			dal.DeleteTaiKhoanChiTiet(maTKCT);
		}
		
		/// <summary>
		/// Delete rows in database.
		/// </summary>
		/// <param name="whereClause">String whereClause</param>
		public static void DeleteTaiKhoanChiTietByCondition(String whereClause)
		{
			// The condition goes to the data access layer unchanged, and there is no check for an
			// empty or overly broad clause here.
			dal.DeleteTaiKhoanChiTietByCondition(whereClause);
		}
		
		
		/// <summary>
		/// Save (insert new or update) row in database.
		/// </summary>
		/// <param name="entity">An TaiKhoanChiTietEntity object</param>
		public static TaiKhoanChiTietEntity SaveTaiKhoanChiTiet(TaiKhoanChiTietEntity entity)
		{
			// Use the returned entity instead of the argument, because the data access class
			// decides what a save gives back.
			return dal.SaveTaiKhoanChiTiet(entity);
		}
	
		#endregion
	}
}
