/*
 * Static facade for TyGia data. Its methods hand their arguments to one ITyGia object made by
 * DataAccess and return that object's result without change, with records keyed by long.
 */
using System.Collections.Generic;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;
using BRAMETO.Entity;
using System.Data;

namespace BRAMETO.BusinessLogic
{
    public class TyGiaBO
    {
        /// <summary>
        /// Shared by every method. It is built in the type initializer, so a factory failure
        /// surfaces as a TypeInitializationException on first use.
        /// </summary>
        private readonly static ITyGia dal = DataAccess.CreateTyGia();

	    public static IList<TyGiaEntity> SelectAll()
        {
		    return dal.SelectAll();
        }

	    public static IList<TyGiaEntity> SelectByCondition(string whereClause, string orderBy)
        {
		    return dal.SelectByCondition(whereClause,orderBy);
        }

	    public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
		    return dal.SelectTableByCondition(whereClause,orderBy); ;
        }

	    public static TyGiaEntity GetTyGia(long maTG)
        {
		    return dal.GetTyGia(maTG);
        }

	    public static void DeleteTyGia(long maTG)			
        {
		    dal.DeleteTyGia(maTG);
        }

	    public static void DeleteTyGiaByCondition(string whereClause)
        {
		    dal.DeleteTyGiaByCondition(whereClause);
        }

	    public static TyGiaEntity SaveTyGia(TyGiaEntity entity)
	    {
		    return dal.SaveTyGia(entity);
	    }
    }
}
