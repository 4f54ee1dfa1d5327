/*
 * A static pass-through for TaiKhoan records: each method calls the same ITaiKhoan object with the
 * caller's arguments and returns its result untouched.
 */
using System.Collections.Generic;
using System.Data;
using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;

namespace BRAMETO.BusinessLogic
{
	public class TaiKhoanBO
	{
        /// <summary>
        /// Created once by DataAccess.CreateTaiKhoan when TaiKhoanBO is first used, then shared by
        /// all of its methods.
        /// </summary>
        private static readonly ITaiKhoan dal = DataAccess.CreateTaiKhoan();

        public static IList<TaiKhoanEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        public static IList<TaiKhoanEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause,orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause,orderBy);
        }
        /// <summary>
        /// The key maTK is a string, so the lookup and the delete take text keys rather than
        /// numbers.
        /// </summary>
        public static TaiKhoanEntity GetTaiKhoan(string maTK)
        {
            return dal.GetTaiKhoan(maTK);
        }

        public static void DeleteTaiKhoan(string maTK)
        {
            dal.DeleteTaiKhoan(maTK);
        }

        public static void DeleteTaiKhoanByCondition(string whereClause)
        {
            dal.DeleteTaiKhoanByCondition(whereClause);
        }

        public static TaiKhoanEntity SaveTaiKhoan(TaiKhoanEntity entity)
        {
            return dal.SaveTaiKhoan(entity);
        }
	}
}
