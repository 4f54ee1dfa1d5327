/*
 * Static pass-through layer for CanDoi records. Each method forwards its arguments unchanged to
 * one data-access object that DataAccess supplies, and returns that object's result as is.
 * Filtering text, key lookups, deletes and saves are therefore all carried out in the data layer,
 * with long keys.
 */
using System.Collections.Generic;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;
using BRAMETO.Entity;
using System.Data;

namespace BRAMETO.BusinessLogic
{
    public class CanDoiBO
    {
        /// <summary>
        /// Built once when the type is initialized and shared by all callers and threads. If the
        /// factory throws, every later use of the class fails with TypeInitializationException.
        /// </summary>
        private readonly static ICanDoi dal = DataAccess.CreateCanDoi();

	    public static IList<CanDoiEntity> SelectAll()
        {
		    return dal.SelectAll();
        }

	    public static IList<CanDoiEntity> SelectByCondition(string whereClause, string orderBy)
        {
		    return dal.SelectByCondition(whereClause,orderBy);
        }

	    public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
		    return dal.SelectTableByCondition(whereClause,orderBy); ;
        }

	    public static CanDoiEntity GetCanDoi(long maCanDoi)
        {
		    return dal.GetCanDoi(maCanDoi);
        }

	    public static void DeleteCanDoi(long maCanDoi)			
        {
		    dal.DeleteCanDoi(maCanDoi);
        }

	    public static void DeleteCanDoiByCondition(string whereClause)
        {
		    dal.DeleteCanDoiByCondition(whereClause);
        }

	    public static CanDoiEntity SaveCanDoi(CanDoiEntity entity)
	    {
		    return dal.SaveCanDoi(entity);
	    }
    }
}
