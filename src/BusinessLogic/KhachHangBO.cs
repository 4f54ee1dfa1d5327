/*
 * A static wrapper for KhachHang records: each method passes its arguments straight to one shared
 * IKhachHang object and returns its result unchanged.
 */
using System.Collections.Generic;
using System.Data;
using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;

namespace BRAMETO.BusinessLogic
{
	public class KhachHangBO
	{
        /// <summary>
        /// Resolved once through DataAccess.CreateKhachHang; because the field is static, all
        /// threads and callers of KhachHangBO share this one instance.
        /// </summary>
        private static readonly IKhachHang dal = DataAccess.CreateKhachHang();

        public static IList<KhachHangEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        public static IList<KhachHangEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause,orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause,orderBy);
        }
        public static KhachHangEntity GetKhachHang(long maKH)
        {
            return dal.GetKhachHang(maKH);
        }

        /// <summary>
        /// Deletes by the long key maKH, whereas DeleteKhachHangByCondition below passes a filter
        /// string through instead.
        /// </summary>
        public static void DeleteKhachHang(long maKH)
        {
            dal.DeleteKhachHang(maKH);
        }

        public static void DeleteKhachHangByCondition(string whereClause)
        {
            dal.DeleteKhachHangByCondition(whereClause);
        }

        public static KhachHangEntity SaveKhachHang(KhachHangEntity entity)
        {
            return dal.SaveKhachHang(entity);
        }
	}
}
