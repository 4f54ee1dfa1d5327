using System.Data;
using System.Collections;
using System.Collections.Generic;
using BRAMETO.DALFactory;
using BRAMETO.IDAL;
using BRAMETO.Entity;

namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Business logic for the [dbo].[MatHang_GiaBK] table.
	/// </summary>
	public class MatHang_GiaBKBO
	{        
		/// <summary>
		/// One data-access object is created when the class is first used and is shared by every
		/// static method here, so it must not hold per-call state.
		/// </summary>
		private static readonly IMatHang_GiaBK dal = DataAccess.CreateMatHang_GiaBK();
		
        /// <summary>
		/// Selects rows from the [dbo].[MatHang_GiaBK] table.
		/// </summary>
		/// <returns>A list of<see cref="MatHang_GiaBKEntity"/> objects.</returns> 
		public static IList<MatHang_GiaBKEntity> SelectAll()
		{
			return dal.SelectAll();
		}       
        
        
        /// <summary>
		/// Selects rows from the [dbo].[MatHang_GiaBK] table.
		/// </summary>
		/// <param name="whereClause">The search criteria.</param>
		/// <param name="orderBy">The sort expression.</param>				
		/// <returns>A list of<see cref="MatHang_GiaBKEntity"/> objects.</returns> 
		public static IList<MatHang_GiaBKEntity> SelectByCondition(string whereClause, string orderBy)
		{
			// whereClause and orderBy are forwarded unchanged, so their syntax is whatever the
			// data layer's query expects.
			return dal.SelectByCondition(whereClause, orderBy);
		}
		
		/// <summary>
		/// Selects rows from the [dbo].[MatHang_GiaBK] table.
		/// </summary>
		/// <param name="whereClause">The search criteria.</param>
		/// <param name="orderBy">The sort expression.</param>				
		/// <returns>A<see cref="DataSet"/> holding the rows.</returns> 
		public static DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			return dal.SelectTableByCondition(whereClause,orderBy);
		}
		
		/// <summary>
		/// Gets a row from the [dbo].[MatHang_GiaBK] table.
		/// </summary>
		/// <param name="maMHGiaBK">Primary Key.</param>
		/// <returns>A<see cref="MatHang_GiaBKEntity"/> object.</returns>
		public static MatHang_GiaBKEntity GetMatHang_GiaBK(long maMHGiaBK)
		{
			return dal.GetMatHang_GiaBK(maMHGiaBK);
		}
	
		/// <summary>
        /// Deletes a row from the [dbo].[MatHang_GiaBK] table.
		/// </summary>
		/// <param name="maMHGiaBK">Primary Key.</param>
        public static void DeleteMatHang_GiaBK(long maMHGiaBK)
		{
			dal.DeleteMatHang_GiaBK(maMHGiaBK);
		}
		
		/// <summary>
		/// Delete rows from the [dbo].[MatHang_GiaBK] table.
		/// </summary>
		/// <param name="whereClause">The search criteria.</param>
		public static void DeleteMatHang_GiaBKByCondition(string whereClause)
		{
			// Every row matching whereClause is removed in one call. The text is forwarded as
			// given, so the caller's condition alone decides how many rows are affected.
			dal.DeleteMatHang_GiaBKByCondition(whereClause);
		}
		
		/// <summary>
		/// Save rows into the [dbo].[MatHang_GiaBK] table.
		/// </summary>
		/// <param name="entity"><see cref="MatHang_GiaBKEntity"/> object.</param>
		public static MatHang_GiaBKEntity SaveMatHang_GiaBK(MatHang_GiaBKEntity entity)
		{
            return dal.SaveMatHang_GiaBK(entity);
		}  
	}
}
