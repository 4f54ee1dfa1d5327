/*
 * Business-layer facade for KhuyenMai records: each public static method passes its arguments
 * unchanged to one data-access object and returns that object's result. It adds no checks, caching
 * or transactions of its own.
 */
using System.Data;
using System.Collections.Generic;
using System.Transactions;
using BRAMETO.DALFactory;
using BRAMETO.IDAL;
using BRAMETO.Entity;
using TTN.Database;

namespace BRAMETO.BusinessLogic
{
    public class KhuyenMaiBO
    {
        #region General Methods
        #region SelectAll Method
        /// <summary>
        /// The DataAccess factory creates this once, when the class is first used, and every method
        /// shares it; changing the data source means changing what the factory returns, not this
        /// class.
        /// </summary>
        private readonly static IKhuyenMai dal = DataAccess.CreateKhuyenMai();

        public static IList<KhuyenMaiEntity> SelectAll()
        {
            return dal.SelectAll();
        }
        #endregion

        #region SelectByCondition Method
        /// <summary>
        /// whereClause and orderBy go through untouched; the data-access implementation decides how
        /// they are applied.
        /// </summary>
        public static IList<KhuyenMaiEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause, orderBy);
        }
        #endregion

        #region SelectTableByCondition Method
        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }
        #endregion

        #region GetKhuyenMai Method
        public static KhuyenMaiEntity GetKhuyenMai(long maKM)
        {
            return dal.GetKhuyenMai(maKM);
        }
        #endregion

        #region DeleteKhuyenMai Method
        public static void DeleteKhuyenMai(long maKM)
        {
            dal.DeleteKhuyenMai(maKM);
        }
        #endregion

        #region DeleteKhuyenMaiByCondition Method
        /// <summary>
        /// The filter is forwarded as given, so the data layer alone decides which rows this
        /// removes.
        /// </summary>
        public static void DeleteKhuyenMaiByCondition(string whereClause)
        {
            dal.DeleteKhuyenMaiByCondition(whereClause);
        }
        #endregion

        #region SaveKhuyenMai Method
        public static KhuyenMaiEntity SaveKhuyenMai(KhuyenMaiEntity entity)
        {
            return dal.SaveKhuyenMai(entity);
        }
        #endregion


        #endregion

    }
}
