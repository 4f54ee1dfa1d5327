using System;
using System.Collections.Generic;

using BRAMETO.DALFactory;
using BRAMETO.Entity;
using BRAMETO.IDAL;


namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Class QuyenBO.
	/// Business Object Layer for Table Quyen (Object)
	/// </summary>	
	public class QuyenBO
	{
		/// <summary>
		/// Built once per process through DataAccess and reused by all static methods of this
		/// class.
		/// </summary>
		private static readonly IQuyen dal = DataAccess.CreateQuyen();
	
		#region Methods
		
		/// <summary>
		/// Select all rows from database.
		/// </summary>
		public static IList<QuyenEntity> SelectAll()
		{
			return dal.SelectAll();
		}
		
		/// <summary>
		/// Select rows from database with where clause.
		/// </summary>
		/// <param name="whereClause">A where clause string.</param>
		/// <param name="orderBy">A Order by expression string.</param>
		public static IList<QuyenEntity> SelectByCondition(String whereClause, String orderBy)
		{
			// The clause strings are forwarded unchanged; this class adds no validation.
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
		/// Select row by maQuyen.
		/// </summary>
		/// <param name="maQuyen">Key Param </param>
		/// <returns>A QuyenEntity object.</returns>						
		public static QuyenEntity GetQuyen(int maQuyen)
		{
			// maQuyen is an int key, while several other tables here use long keys.
			return dal.GetQuyen(maQuyen);
		}		
		
		/// <summary>
		/// Delete row in database.
		/// </summary>
		/// <param name="maQuyen">Key Param </param>
		public static void DeleteQuyen(int maQuyen)
		{		
			dal.DeleteQuyen(maQuyen);
		}
		
		/// <summary>
		/// Delete rows in database.
		/// </summary>
		/// <param name="whereClause">String whereClause</param>
		public static void DeleteQuyenByCondition(String whereClause)
		{
			// Every row matching the condition is removed in one call, with no guard on the clause
			// here.
			dal.DeleteQuyenByCondition(whereClause);
		}
		
		
		/// <summary>
		/// Save (insert new or update) row in database.
		/// </summary>
		/// <param name="entity">An QuyenEntity object</param>
		public static QuyenEntity SaveQuyen(QuyenEntity entity)
		{
			// Whether this inserts or updates is decided by the data access class. Callers should
			// keep the returned entity.
			return dal.SaveQuyen(entity);
		}
	
		#endregion
	}
}
