/*
 * Data-access contract for ModuleLockQuyenEntity rows keyed by long: list, filtered query as list
 * or DataSet, fetch, delete by key or condition, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IModuleLockQuyen
	{
        System.Collections.Generic.IList<BRAMETO.Entity.ModuleLockQuyenEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.ModuleLockQuyenEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		/// <summary>
		/// This key is long, while the related IModuleLock contract uses an int key.
		/// </summary>
		BRAMETO.Entity.ModuleLockQuyenEntity GetModuleLockQuyen(long maModuleLockQuyen);

		void DeleteModuleLockQuyen(long maModuleLockQuyen);

        void DeleteModuleLockQuyenByCondition(string whereClause);

		BRAMETO.Entity.ModuleLockQuyenEntity SaveModuleLockQuyen(BRAMETO.Entity.ModuleLockQuyenEntity entity);
	}
}
