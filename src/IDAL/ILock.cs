/*
 * Data-access contract for LockEntity rows keyed by long: list, filtered list or DataSet, fetch,
 * delete by key or condition, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface ILock
	{
        System.Collections.Generic.IList<BRAMETO.Entity.LockEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.LockEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);
        
		BRAMETO.Entity.LockEntity GetLock(long maLock);

		void DeleteLock(long maLock);

        void DeleteLockByCondition(string whereClause);

		/// <summary>
		/// Callers get the saved entity back.
		/// </summary>
		BRAMETO.Entity.LockEntity SaveLock(BRAMETO.Entity.LockEntity entity);
	}
}
