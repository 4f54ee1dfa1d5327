/*
 * Data-access contract for ModuleEntity rows keyed by int, with typed-list and DataSet queries by
 * filter and order strings, fetch, deletes and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
    public interface IModule
    {
        System.Collections.Generic.IList<BRAMETO.Entity.ModuleEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.ModuleEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);
        
        /// <summary>
        /// Int key, so callers holding a long must narrow it first.
        /// </summary>
        BRAMETO.Entity.ModuleEntity GetModule(int maModule);

        void DeleteModule(int maModule);

        void DeleteModuleByCondition(string whereClause);

        BRAMETO.Entity.ModuleEntity SaveModule(BRAMETO.Entity.ModuleEntity entity);
    }
}
