using System;
using System.Data;
using System.Collections.Generic;

using BRAMETO.DALFactory;
using BRAMETO.Entity;
using BRAMETO.IDAL;

namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Object Business PendingOrderBO.
	/// </summary>
	public class PendingOrderBO
	{
		/// <summary>
		/// One shared data-access object is created when the class is first used and then reused by
		/// every static call.
		/// </summary>
		private static readonly IPendingOrder dal = DataAccess.CreatePendingOrder();
		
		#region public SelectAll, SelectByCondition, SelectTableByCondition
		/// <summary>
		/// SelectAll PendingOrder.
		/// </summary>
		/// <returns>TList PendingOrderEntity</returns>
		public static IList<PendingOrderEntity> SelectAll()
		{
			return dal.SelectAll();
		}
		
		/// <summary>
		/// Select PendingOrder by a condition.
		/// </summary>
		/// <param name="whereClause">A condition.</param>
		/// <param name="orderBy">Order by expression</param>
		/// <returns>TList PendingOrderEntity</returns>
		public static IList<PendingOrderEntity> SelectByCondition(string whereClause, string orderBy)
		{
			// The where and order-by texts are passed through unchanged to the data layer.
			return dal.SelectByCondition(whereClause, orderBy);
		}
		
		/// <summary>
		/// Select PendingOrder by a condition.
		/// </summary>
		/// <param name="whereClause">A condition.</param>
		/// <param name="orderBy">Order by expression</param>
		/// <returns>DataSet</returns>
		public static DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			return dal.SelectTableByCondition(whereClause, orderBy);
		}
		#endregion

		#region public GetPendingOrder, DeletePendingOrder
		/// <summary>
		/// Get an instance PendingOrderEntity by maPO key.
		/// </summary>
		/// <param name="maPO">The ma PO key.</param>
		/// <returns>PendingOrderEntity objects</returns>
		public static PendingOrderEntity GetPendingOrder(long maPO)
		{
			// Whatever the data layer returns for a missing key is passed back as is.
			return dal.GetPendingOrder(maPO);
		}

		/// <summary>
		/// Delete a PendingOrder row by maPO key.
		/// </summary>
		/// <param name="maPO">The ma PO key.</param>
		public static void DeletePendingOrder(long maPO)
		{
			dal.DeletePendingOrder(maPO);
		}

		/// <summary>
		/// Delete a PendingOrder by a condition.
		/// </summary>
		/// <param name="whereClause">A condition.</param>
		public static void DeletePendingOrderByCondition(string whereClause)
		{
			// Every row that matches the condition is deleted, so an overly broad condition
			// removes more rows than intended.
			dal.DeletePendingOrderByCondition(whereClause);
		}

		#endregion

		#region public SavePendingOrder
		/// <summary>
		/// Save an instance of PendingOrderEntity.
		/// </summary>
		/// <param name="entity">PendingOrderEntity object</param>
		/// <returns>PendingOrderEntity</returns>
		public static PendingOrderEntity SavePendingOrder(PendingOrderEntity entity)
		{
			// Whether this inserts or updates is decided by the data layer.
			return dal.SavePendingOrder(entity);
		}
		#endregion
	}
}
