/*
 * Passes NhomKhachHang queries, deletes and saves through to one static INhomKhachHang object and
 * returns its results as they are.
 */
using System.Collections.Generic;
using System.Data;
using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;

namespace BRAMETO.BusinessLogic
{
	public class NhomKhachHangBO
	{
        /// <summary>
        /// Assigned once during type initialization from DataAccess.CreateNhomKhachHang; if that
        /// fails, the first call to any method raises a TypeInitializationException.
        /// </summary>
        private static readonly INhomKhachHang dal = DataAccess.CreateNhomKhachHang();

        public static IList<NhomKhachHangEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        public static IList<NhomKhachHangEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause,orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause,orderBy);
        }
        /// <summary>
        /// The key here is an int, not a long, so both the lookup and the delete take int values.
        /// </summary>
        public static NhomKhachHangEntity GetNhomKhachHang(int maNhomKH)
        {
            return dal.GetNhomKhachHang(maNhomKH);
        }

        public static void DeleteNhomKhachHang(int maNhomKH)
        {
            dal.DeleteNhomKhachHang(maNhomKH);
        }

        public static void DeleteNhomKhachHangByCondition(string whereClause)
        {
            dal.DeleteNhomKhachHangByCondition(whereClause);
        }

        public static NhomKhachHangEntity SaveNhomKhachHang(NhomKhachHangEntity entity)
        {
            return dal.SaveNhomKhachHang(entity);
        }
	}
}
