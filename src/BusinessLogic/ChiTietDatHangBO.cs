/*
 * Static pass-through layer: each method forwards its arguments unchanged to one shared
 * data-access object and returns that object's result as it is. Nulls, empty results and
 * exceptions therefore come straight from the data layer. The where and order-by strings are
 * handed on untouched, so their expected format is whatever that layer accepts.
 */
using System.Collections.Generic;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;
using BRAMETO.Entity;
using System.Transactions;
using System.Data;

namespace BRAMETO.BusinessLogic
{
    public class ChiTietDatHangBO
    {
        /// <summary>
        /// Created once, when the class is first used, and then shared by every caller on every
        /// thread for the life of the process.
        /// </summary>
        private static readonly IChiTietDatHang
            dal = DataAccess.CreateChiTietDatHang();

        public static IList<ChiTietDatHangEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        public static IList<ChiTietDatHangEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause, orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }

        public static ChiTietDatHangEntity GetChiTietDatHang(long maChiTietDH)
        {
            return dal.GetChiTietDatHang(maChiTietDH);
        }

        public static void DeleteChiTietDatHang(long maChiTietDH)
        {
            dal.DeleteChiTietDatHang(maChiTietDH);
        }

        public static void DeleteChiTietDatHangByCondition(string whereClause)
        {
            dal.DeleteChiTietDatHangByCondition(whereClause);
        }

        /// <summary>
        /// Whatever the data layer sends back is returned; this method adds no checks of its own
        /// before or after the call.
        /// </summary>
        public static ChiTietDatHangEntity SaveChiTietDatHang(ChiTietDatHangEntity entity)
        {
            return dal.SaveChiTietDatHang(entity);
        }
    }
}
