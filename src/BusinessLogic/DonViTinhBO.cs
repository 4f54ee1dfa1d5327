/*
 * Gives static access to DonViTinhEntity records. Each method forwards its arguments to a single
 * IDonViTinh object made by the DataAccess factory and returns what that object returns. Condition
 * and order text reach the data layer unchanged.
 */
using System.Data;
using System.Collections.Generic;

using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;


namespace BRAMETO.BusinessLogic
{
	public class DonViTinhBO
	{
        #region BLL Methods

        /// <summary>
        /// One instance, built on first use of the class, serves all calls. Keys here are int,
        /// while the sibling classes use long.
        /// </summary>
        private static readonly IDonViTinh dal = DataAccess.CreateDonViTinh();


        public static IList<DonViTinhEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        public static IList<DonViTinhEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause, orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }

        public static DonViTinhEntity GetDonViTinh(int maDVT)
        {
            return dal.GetDonViTinh(maDVT);
        }

        public static void DeleteDonViTinh(int maDVT)
        {
            dal.DeleteDonViTinh(maDVT);
        }

        public static void DeleteDonViTinhByCondition(string whereClause)
        {
            dal.DeleteDonViTinhByCondition(whereClause);
        }

        public static DonViTinhEntity SaveDonViTinh(DonViTinhEntity entity)
        {
            return dal.SaveDonViTinh(entity);
        }

        #endregion
    }
}
