/*
 * Forwards ModuleLock queries, lookups, deletes and saves to one IModuleLock object from the
 * DataAccess factory, adding no checks or caching of its own. The where and order-by text from
 * callers reaches the data layer exactly as written, and keys are ints.
 */
using System.Collections.Generic;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;
using BRAMETO.Entity;
using System.Data;

namespace BRAMETO.BusinessLogic
{
    public class ModuleLockBO
    {
        /// <summary>
        /// Static readonly, so this one instance is fixed for the life of the process and shared by
        /// every call.
        /// </summary>
        private readonly static IModuleLock dal = DataAccess.CreateModuleLock();

	    public static IList<ModuleLockEntity> SelectAll()
        {
		    return dal.SelectAll();
        }

	    public static IList<ModuleLockEntity> SelectByCondition(string whereClause, string orderBy)
        {
		    return dal.SelectByCondition(whereClause,orderBy);
        }

	    public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
		    return dal.SelectTableByCondition(whereClause,orderBy); ;
        }

	    public static ModuleLockEntity GetModuleLock(int maModuleLock)
        {
		    return dal.GetModuleLock(maModuleLock);
        }

	    public static void DeleteModuleLock(int maModuleLock)			
        {
		    dal.DeleteModuleLock(maModuleLock);
        }

	    public static void DeleteModuleLockByCondition(string whereClause)
        {
		    dal.DeleteModuleLockByCondition(whereClause);
        }

	    public static ModuleLockEntity SaveModuleLock(ModuleLockEntity entity)
	    {
		    return dal.SaveModuleLock(entity);
	    }
    }
}
