/*
 * Data-access contract for LogEntity rows keyed by long, offering typed and DataSet queries, keyed
 * fetch and delete, conditional delete and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface ILog
	{
        System.Collections.Generic.IList<BRAMETO.Entity.LogEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.LogEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.LogEntity GetLog(long maLogs);

		void DeleteLog(long maLogs);

        void DeleteLogByCondition(string whereClause);

		BRAMETO.Entity.LogEntity SaveLog(BRAMETO.Entity.LogEntity entity);
	}
}
