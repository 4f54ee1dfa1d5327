/*
 * Static pass-through for TonKho records: each method forwards to one ITonKho instance obtained
 * from DataAccess and returns its result. Besides the long-keyed get and delete, it offers
 * GetMatHangTonKho, a lookup by a pair of keys: a long maMH and an int maKho.
 */
using System.Collections.Generic;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;
using BRAMETO.Entity;
using System.Data;

namespace BRAMETO.BusinessLogic
{
    public class TonKhoBO
    {
        /// <summary>
        /// Created once on first use of the class and shared by all calls.
        /// </summary>
        private readonly static ITonKho dal = DataAccess.CreateTonKho();

	    public static IList<TonKhoEntity> SelectAll()
        {
		    return dal.SelectAll();
        }

	    public static IList<TonKhoEntity> SelectByCondition(string whereClause, string orderBy)
        {
		    return dal.SelectByCondition(whereClause,orderBy);
        }

	    public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
		    return dal.SelectTableByCondition(whereClause,orderBy); ;
        }

	    public static TonKhoEntity GetTonKho(long maTK)
        {
		    return dal.GetTonKho(maTK);
        }

	    public static void DeleteTonKho(long maTK)			
        {
		    dal.DeleteTonKho(maTK);
        }

	    public static void DeleteTonKhoByCondition(string whereClause)
        {
		    dal.DeleteTonKhoByCondition(whereClause);
        }

	    public static TonKhoEntity SaveTonKho(TonKhoEntity entity)
	    {
		    return dal.SaveTonKho(entity);
	    }

        /// <summary>
        /// Both values reach the data layer unchanged, and the result is whatever it returns for
        /// that pair.
        /// </summary>
        public static TonKhoEntity GetMatHangTonKho(long maMH, int maKho)
        {
            return dal.GetMatHangTonKho(maMH, maKho);
        }

    }
}
