/*
 * Data-access contract for CanDoiEntity rows keyed by long: typed-list or DataSet queries by
 * filter and order text, plus fetch, delete and bulk delete by condition.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface ICanDoi
	{
        System.Collections.Generic.IList<BRAMETO.Entity.CanDoiEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.CanDoiEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.CanDoiEntity GetCanDoi(long maCanDoi);

		void DeleteCanDoi(long maCanDoi);

        void DeleteCanDoiByCondition(string whereClause);

		BRAMETO.Entity.CanDoiEntity SaveCanDoi(BRAMETO.Entity.CanDoiEntity entity);
	}
}
