/*
 * Data-access contract for ModuleLockEntity rows: typed and DataSet queries, fetch and delete by
 * key, conditional delete, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
    public interface IModuleLock
    {
        System.Collections.Generic.IList<BRAMETO.Entity.ModuleLockEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.ModuleLockEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

        /// <summary>
        /// The int key matches the int MaModuleLock of ModuleLockEntity, so that value can be
        /// passed directly.
        /// </summary>
        BRAMETO.Entity.ModuleLockEntity GetModuleLock(int maModuleLock);

        void DeleteModuleLock(int maModuleLock);

        void DeleteModuleLockByCondition(string whereClause);

        BRAMETO.Entity.ModuleLockEntity SaveModuleLock(BRAMETO.Entity.ModuleLockEntity entity);
    }
}
