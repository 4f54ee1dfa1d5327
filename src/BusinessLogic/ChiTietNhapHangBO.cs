/*
 * Static methods hand goods-receipt detail lines to callers, each by forwarding straight to one
 * shared data-access object. Reads return an entity list, one entity or a DataSet, and writes
 * delete by key, delete by condition text or save. No validation, transaction or caching happens
 * here, so whatever the data layer returns or throws reaches the caller unchanged.
 */
using System.Collections.Generic;
using BRAMETO.Entity;
using System.Data;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;
using System.Transactions;
using BRAMETO.Common;

namespace BRAMETO.BusinessLogic
{
    public class ChiTietNhapHangBO
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by every call, so all the static
        /// methods reach the same data-access instance.
        /// </summary>
        private static readonly IChiTietNhapHang dal = DataAccess.CreateChiTietNhapHang();
        /// <summary>
        /// Return all goods-receipt detail lines
        /// </summary>
        /// <returns></returns>
        public static IList<ChiTietNhapHangEntity> SelectAll()
        {
            return dal.SelectAll();
        }
        /// <summary>
        /// Lấy danh sách phiếu nhập chi tiết
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public static IList<ChiTietNhapHangEntity> SelectByCondition(string whereClause, string orderBy)
        {
            // The filter and sort text pass unchanged to the data layer, which decides how they
            // are applied.
            return dal.SelectByCondition(whereClause, orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }

        public static ChiTietNhapHangEntity GetChiTietNhapHang(long maChiTietNH)
        {
            return dal.GetChiTietNhapHang(maChiTietNH);
        }

        public static void DeleteChiTietNhapHang(long maChiTietNH)
        {
            dal.DeleteChiTietNhapHang(maChiTietNH);
        }

        public static void DeleteChiTietNhapHangByCondition(string whereClause)
        {
            dal.DeleteChiTietNhapHangByCondition(whereClause);
        }

        public static ChiTietNhapHangEntity SaveChiTietNhapHang(ChiTietNhapHangEntity entity)
        {
            return dal.SaveChiTietNhapHang(entity);
        }

    }
}
