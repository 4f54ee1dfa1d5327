using System;
using System.Collections.Generic;

using BRAMETO.DALFactory;
using BRAMETO.Entity;
using BRAMETO.IDAL;


namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Class LichSuTonKhoBO.
	/// Business Object Layer for Table LichSuTonKho (Object)
	/// </summary>	
	public class LichSuTonKhoBO
	{
		/// <summary>
		/// One shared data access instance per process, built on first use of this class.
		/// </summary>
		private static readonly ILichSuTonKho dal = DataAccess.CreateLichSuTonKho();
	
		#region Methods
		
		/// <summary>
		/// Select all rows from database.
		/// </summary>
		public static IList<LichSuTonKhoEntity> SelectAll()
		{
			return dal.SelectAll();
		}
		
		/// <summary>
		/// Select rows from database with where clause.
		/// </summary>
		/// <param name="whereClause">A where clause string.</param>
		/// <param name="orderBy">A Order by expression string.</param>
		public static IList<LichSuTonKhoEntity> SelectByCondition(String whereClause, String orderBy)
		{
			// Both arguments reach the data access class exactly as given.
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
		/// Select row by maLSTK.
		/// </summary>
		/// <param name="maLSTK">Key Param </param>
		/// <returns>A LichSuTonKhoEntity object.</returns>						
		public static LichSuTonKhoEntity GetLichSuTonKho(long maLSTK)
		{
			// Key is long. Behaviour for an unknown maLSTK is defined below this layer.
			return dal.GetLichSuTonKho(maLSTK);
		}		
		
		/// <summary>
		/// Delete row in database.
		/// </summary>
		/// <param name="maLSTK">Key Param </param>
		public static void DeleteLichSuTonKho(long maLSTK)
		{		
			dal.DeleteLichSuTonKho(maLSTK);
		}
		
		/// <summary>
		/// Delete rows in database.
		/// </summary>
		/// <param name="whereClause">String whereClause</param>
		public static void DeleteLichSuTonKhoByCondition(String whereClause)
		{
			// Deletes every history row matching the condition, with no check here on how broad
			// the clause is.
			dal.DeleteLichSuTonKhoByCondition(whereClause);
		}
		
		
		/// <summary>
		/// Save (insert new or update) row in database.
		/// </summary>
		/// <param name="entity">An LichSuTonKhoEntity object</param>
		public static LichSuTonKhoEntity SaveLichSuTonKho(LichSuTonKhoEntity entity)
		{
			// Insert versus update is decided by the data access class. The returned entity is the
			// one to keep.
			return dal.SaveLichSuTonKho(entity);
		}
	
		#endregion
	}
}
