using System.Data;
using System.Collections;
using System.Collections.Generic;
using BRAMETO.DALFactory;
using BRAMETO.IDAL;
using BRAMETO.Entity;

namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Business logic for the [dbo].[TuyenNV] table.
	/// </summary>
	public class TuyenNVBO
	{        
		/// <summary>
		/// One data-access object is created when the class is first used and is shared by every
		/// static method here, so it must not hold per-call state.
		/// </summary>
		private static readonly ITuyenNV dal = DataAccess.CreateTuyenNV();
		
        /// <summary>
		/// Selects rows from the [dbo].[TuyenNV] table.
		/// </summary>
		/// <returns>A list of<see cref="TuyenNVEntity"/> objects.</returns> 
		public static IList<TuyenNVEntity> SelectAll()
		{
			return dal.SelectAll();
		}       
        
        
        /// <summary>
		/// Selects rows from the [dbo].[TuyenNV] table.
		/// </summary>
		/// <param name="whereClause">The search criteria.</param>
		/// <param name="orderBy">The sort expression.</param>				
		/// <returns>A list of<see cref="TuyenNVEntity"/> objects.</returns> 
		public static IList<TuyenNVEntity> SelectByCondition(string whereClause, string orderBy)
		{
			return dal.SelectByCondition(whereClause, orderBy);
		}
		
		/// <summary>
		/// Selects rows from the [dbo].[TuyenNV] table.
		/// </summary>
		/// <param name="whereClause">The search criteria.</param>
		/// <param name="orderBy">The sort expression.</param>				
		/// <returns>A<see cref="DataSet"/> holding the rows.</returns> 
		public static DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			// Returns the same selection as a DataSet rather than entities, for callers that work
			// with tables.
			return dal.SelectTableByCondition(whereClause,orderBy);
		}
		
		/// <summary>
		/// Gets a row from the [dbo].[TuyenNV] table.
		/// </summary>
		/// <param name="maTuyenNV">Primary Key.</param>
		/// <returns>A<see cref="TuyenNVEntity"/> object.</returns>
		public static TuyenNVEntity GetTuyenNV(long maTuyenNV)
		{
			return dal.GetTuyenNV(maTuyenNV);
		}
	
		/// <summary>
        /// Deletes a row from the [dbo].[TuyenNV] table.
		/// </summary>
		/// <param name="maTuyenNV">Primary Key.</param>
        public static void DeleteTuyenNV(long maTuyenNV)
		{
			dal.DeleteTuyenNV(maTuyenNV);
		}
		
		/// <summary>
		/// Delete rows from the [dbo].[TuyenNV] table.
		/// </summary>
		/// <param name="whereClause">The search criteria.</param>
		public static void DeleteTuyenNVByCondition(string whereClause)
		{
			// All rows matching whereClause are removed. The condition is passed on unchanged, so
			// its breadth is entirely the caller's choice.
			dal.DeleteTuyenNVByCondition(whereClause);
		}
		
		/// <summary>
		/// Save rows into the [dbo].[TuyenNV] table.
		/// </summary>
		/// <param name="entity"><see cref="TuyenNVEntity"/> object.</param>
		public static TuyenNVEntity SaveTuyenNV(TuyenNVEntity entity)
		{
            return dal.SaveTuyenNV(entity);
		}  
	}
}
