using System.Collections.Generic;
using BRAMETO.Entity;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;
using BRAMETO.Common;

namespace BRAMETO.BusinessLogic
{
    /// <summary>
    /// Static facade over the product-group data access object. The DAL instance is created once by
    /// the factory and shared by all callers.
    /// </summary>
    public class NhomMatHangBO
    {
        private static readonly BRAMETO.IDAL.INhomMatHang dal = BRAMETO.DALFactory.DataAccess.CreateNhomMatHang();
        /// <summary>
        /// Return all product groups
        /// </summary>
        /// <returns></returns>
        public static IList<NhomMatHangEntity> SelectAll()
        {
            return dal.SelectAll();
        }
        /// <summary>
        /// Lấy danh sách nhóm hàng
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public static IList<NhomMatHangEntity> SelectByCondition(string whereClause, string orderBy)
        {
            // whereClause and orderBy are handed to the DAL unchanged. Callers must pass SQL
            // fragments that the DAL's dynamic procedure accepts.
            return dal.SelectByCondition(whereClause, orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }

        public static NhomMatHangEntity GetNhomMatHang(int maNhomMH)
        {
            return dal.GetNhomMatHang(maNhomMH);
        }

        public static void DeleteNhomMatHang(int maNhomMH)
        {
            dal.DeleteNhomMatHang(maNhomMH);
        }

        public static void DeleteNhomMatHangByCondition(string whereClause)
        {
            // Deletes every group matching the raw whereClause. An empty clause may match all
            // rows, depending on the procedure.
            dal.DeleteNhomMatHangByCondition(whereClause);
        }

        public static NhomMatHangEntity SaveNhomMatHang(NhomMatHangEntity entity)
        {
            return dal.SaveNhomMatHang(entity);
        }

        /// <summary>
        /// Xóa danh sách nhóm mặt hàng
        /// </summary>
        /// <param name="lst"></param>
        public static void DeleteNhomMHList(IList<NhomMatHangEntity> lst)
        {
            // The TransactionScope makes the whole list delete atomic. If any delete throws,
            // Complete is never reached and all earlier deletes roll back.
            try
            {
                using (TransactionScope tran = new TransactionScope())
                {
                    // The manager's transaction is opened inside the scope, so the connection it
                    // uses enlists in the ambient transaction. Keep this order.
                    SQLConnectionManager.BeginTransaction();
                    // An empty list commits an empty transaction. A null list throws before any
                    // delete runs.
                    foreach (NhomMatHangEntity item in lst)
                        dal.DeleteNhomMatHang(item.MaNhomMH);

                    tran.Complete();
                }
            }
            finally
            {
                // Closed only once the scope has committed or rolled back (Mono's SqlClient fails
                // the commit of a connection closed earlier), and also after a failed delete.
                SQLConnectionManager.EndTransaction();
            }
        }

    }
}
