using System.Data;
using System.Collections;
using System.Collections.Generic;
using BRAMETO.DALFactory;
using BRAMETO.IDAL;
using BRAMETO.Entity;

namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Business logic for the [dbo].[QuyDoiDVT] table.
	/// </summary>
	public class QuyDoiDVTBO
	{        
		/// <summary>
		/// A single data-access object is created on first use and shared by all calls, so it must
		/// not hold per-call state.
		/// </summary>
		private static readonly IQuyDoiDVT dal = DataAccess.CreateQuyDoiDVT();
		
        /// <summary>
		/// Selects rows from the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <returns>A list of<see cref="QuyDoiDVTEntity"/> objects.</returns> 
		public static IList<QuyDoiDVTEntity> SelectAll()
		{
			return dal.SelectAll();
		}       
        
        
        /// <summary>
		/// Selects rows from the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <param name="whereClause">The search criteria.</param>
		/// <param name="orderBy">The sort expression.</param>				
		/// <returns>A list of<see cref="QuyDoiDVTEntity"/> objects.</returns> 
		public static IList<QuyDoiDVTEntity> SelectByCondition(string whereClause, string orderBy)
		{
			return dal.SelectByCondition(whereClause, orderBy);
		}
		
		/// <summary>
		/// Selects rows from the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <param name="whereClause">The search criteria.</param>
		/// <param name="orderBy">The sort expression.</param>				
		/// <returns>A<see cref="DataSet"/> holding the rows.</returns> 
		public static DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			return dal.SelectTableByCondition(whereClause,orderBy);
		}
		
		/// <summary>
		/// Gets a row from the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <param name="maQuyDoi">Primary Key.</param>
		/// <returns>A<see cref="QuyDoiDVTEntity"/> object.</returns>
		public static QuyDoiDVTEntity GetQuyDoiDVT(long maQuyDoi)
		{
			// With QuyDoiDVTDAO, a key with no row yields an empty entity whose MaQuyDoi is 0, not
			// null, so callers should check the key rather than test for null.
			return dal.GetQuyDoiDVT(maQuyDoi);
		}
	
		/// <summary>
        /// Deletes a row from the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <param name="maQuyDoi">Primary Key.</param>
        public static void DeleteQuyDoiDVT(long maQuyDoi)
		{
			dal.DeleteQuyDoiDVT(maQuyDoi);
		}
		
		/// <summary>
		/// Delete rows from the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <param name="whereClause">The search criteria.</param>
		public static void DeleteQuyDoiDVTByCondition(string whereClause)
		{
			dal.DeleteQuyDoiDVTByCondition(whereClause);
		}
		
		/// <summary>
		/// Save rows into the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <param name="entity"><see cref="QuyDoiDVTEntity"/> object.</param>
		public static QuyDoiDVTEntity SaveQuyDoiDVT(QuyDoiDVTEntity entity)
		{
            // With QuyDoiDVTDAO, a MaQuyDoi of 0 means insert and any other value means update.
            // The returned object is the argument itself, with the key and timestamps filled in.
            return dal.SaveQuyDoiDVT(entity);
		}  
	}
}
