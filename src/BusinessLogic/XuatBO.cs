using System;
using System.Collections.Generic;

using BRAMETO.DALFactory;
using BRAMETO.Entity;
using BRAMETO.IDAL;


namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Class XuatBO.
	/// Business Object Layer for Table Xuat (Object)
	/// </summary>	
	public class XuatBO
	{
		/// <summary>
		/// Loaded once through DataAccess. If creation returns null, every method below throws
		/// NullReferenceException.
		/// </summary>
		private static readonly IXuat dal = DataAccess.CreateXuat();
	
		#region Methods
		
		/// <summary>
		/// Select all rows from database.
		/// </summary>
		public static IList<XuatEntity> SelectAll()
		{
			return dal.SelectAll();
		}
		
		/// <summary>
		/// Select rows from database with where clause.
		/// </summary>
		/// <param name="whereClause">A where clause string.</param>
		/// <param name="orderBy">A Order by expression string.</param>
		public static IList<XuatEntity> SelectByCondition(String whereClause, String orderBy)
		{
			// The strings are not checked or altered here; they reach the data access class as
			// given.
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
		/// Select row by maXuat.
		/// </summary>
		/// <param name="maXuat">Key Param </param>
		/// <returns>A XuatEntity object.</returns>						
		public static XuatEntity GetXuat(long maXuat)
		{
			// Key is long. What an unknown maXuat returns is up to the data access class.
			return dal.GetXuat(maXuat);
		}		
		
		/// <summary>
		/// Delete row in database.
		/// </summary>
		/// <param name="maXuat">Key Param </param>
		public static void DeleteXuat(long maXuat)
		{		
			dal.DeleteXuat(maXuat);
		}
		
		/// <summary>
		/// Delete rows in database.
		/// </summary>
		/// <param name="whereClause">String whereClause</param>
		public static void DeleteXuatByCondition(String whereClause)
		{
			// May delete many rows at once. Nothing here limits or validates the condition.
			dal.DeleteXuatByCondition(whereClause);
		}
		
		
		/// <summary>
		/// Save (insert new or update) row in database.
		/// </summary>
		/// <param name="entity">An XuatEntity object</param>
		public static XuatEntity SaveXuat(XuatEntity entity)
		{
			// Insert versus update is chosen below this layer. Return the result to callers rather
			// than reusing the argument.
			return dal.SaveXuat(entity);
		}
	
		#endregion
	}
}
