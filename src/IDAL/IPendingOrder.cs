/*
 * Data-access contract for PendingOrderEntity rows keyed by long, with typed and DataSet queries,
 * keyed and conditional deletes, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IPendingOrder
	{
        System.Collections.Generic.IList<BRAMETO.Entity.PendingOrderEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.PendingOrderEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

	BRAMETO.Entity.PendingOrderEntity GetPendingOrder(long maPO);

	void DeletePendingOrder(long maPO);

	void DeletePendingOrderByCondition(string whereClause);

	/// <summary>
	/// Returns an entity for callers to keep in place of the one they passed.
	/// </summary>
	BRAMETO.Entity.PendingOrderEntity SavePendingOrder(BRAMETO.Entity.PendingOrderEntity entity);
	}
}
