using System;
using System.Collections.Generic;

using BRAMETO.DALFactory;
using BRAMETO.Entity;
using BRAMETO.IDAL;


namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Class LockBO.
	/// Business Object Layer for Table Lock (Object)
	/// </summary>	
	public class LockBO
	{
		/// <summary>
		/// Created once and shared. A configuration or load failure surfaces as
		/// TypeInitializationException on first use.
		/// </summary>
		private static readonly ILock dal = DataAccess.CreateLock();
	
		#region Methods
		
		/// <summary>
		/// Select all rows from database.
		/// </summary>
		public static IList<LockEntity> SelectAll()
		{
			return dal.SelectAll();
		}
		
		/// <summary>
		/// Select rows from database with where clause.
		/// </summary>
		/// <param name="whereClause">A where clause string.</param>
		/// <param name="orderBy">A Order by expression string.</param>
		public static IList<LockEntity> SelectByCondition(String whereClause, String orderBy)
		{
			// Conditions are passed through unchanged, and their form is the caller's
			// responsibility.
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
		/// Select row by maLock.
		/// </summary>
		/// <param name="maLock">Key Param </param>
		/// <returns>A LockEntity object.</returns>						
		public static LockEntity GetLock(long maLock)
		{
			// Key is long. The result for a missing row comes from the data access class.
			return dal.GetLock(maLock);
		}		
		
		/// <summary>
		/// Delete row in database.
		/// </summary>
		/// <param name="maLock">Key Param </param>
		public static void DeleteLock(long maLock)
		{		
			dal.DeleteLock(maLock);
		}
		
		/// <summary>
		/// Delete rows in database.
		/// </summary>
		/// <param name="whereClause">String whereClause</param>
		public static void DeleteLockByCondition(String whereClause)
		{
			// One call can delete many lock rows. This layer does not restrict the clause.
			dal.DeleteLockByCondition(whereClause);
		}
		
		
		/// <summary>
		/// Save (insert new or update) row in database.
		/// </summary>
		/// <param name="entity">An LockEntity object</param>
		public static LockEntity SaveLock(LockEntity entity)
		{
			// Use the returned entity, which reflects what the data access class stored.
			return dal.SaveLock(entity);
		}
	
		#endregion
	}
}
