/*
 * Voucher-type records are read, deleted and saved through static pass-through methods, each a
 * single call on one shared data-access object. Nothing is checked here, so results and exceptions
 * from the data layer reach the caller unchanged.
 */
using System.Collections.Generic;
using System.Data;
using BRAMETO.Entity;

namespace BRAMETO.BusinessLogic
{
    public class LoaiPhieuBO
    {
        private static readonly BRAMETO.IDAL.ILoaiPhieu dal = BRAMETO.DALFactory.DataAccess.CreateLoaiPhieu();
        /// <summary>
        /// Return all voucher types
        /// </summary>
        /// <returns></returns>
        public static IList<LoaiPhieuEntity> SelectAll()
        {
            return dal.SelectAll();
        }
        /// <summary>
        /// Lấy danh sách phiếu
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public static IList<LoaiPhieuEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause, orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            // Takes the same where and order-by text as SelectByCondition but returns the result
            // as a DataSet instead of an entity list.
            return dal.SelectTableByCondition(whereClause, orderBy);
        }

        /// <summary>
        /// Keys here are int, while the detail and log records use long keys.
        /// </summary>
        public static LoaiPhieuEntity GetLoaiPhieu(int maLoaiPhieu)
        {
            return dal.GetLoaiPhieu(maLoaiPhieu);
        }

        public static void DeleteLoaiPhieu(int maLoaiPhieu)
        {
            dal.DeleteLoaiPhieu(maLoaiPhieu);
        }

        /// <summary>
        /// How many rows go depends entirely on the condition text, which the data layer receives
        /// unchanged.
        /// </summary>
        public static void DeleteLoaiPhieuByCondition(string whereClause)
        {
            dal.DeleteLoaiPhieuByCondition(whereClause);
        }

        public static LoaiPhieuEntity SaveLoaiPhieu(LoaiPhieuEntity entity)
        {
            return dal.SaveLoaiPhieu(entity);
        }

    }
}
