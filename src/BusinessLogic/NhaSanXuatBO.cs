/*
 * Business-layer facade for NhaSanXuat records with the same shape as KhuyenMaiBO: each static
 * method hands its arguments to a single INhaSanXuat instance and returns whatever that instance
 * returns. It does no validation, caching or transaction handling.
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
    public class NhaSanXuatBO
    {
        #region General Methods
        #region SelectAll Method
        /// <summary>
        /// DataAccess.CreateNhaSanXuat builds this once, on first use of the class, and every
        /// method reads and writes through this shared instance.
        /// </summary>
        private readonly static INhaSanXuat dal = DataAccess.CreateNhaSanXuat();
        public static IList<NhaSanXuatEntity> SelectAll()
        {
            return dal.SelectAll();
        }
        #endregion

        #region SelectByCondition Method
        public static IList<NhaSanXuatEntity> SelectByCondition(string whereClause, string orderBy)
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

        #region GetNhaSanXuat Method
        public static NhaSanXuatEntity GetNhaSanXuat(long maNhaSX)
        {
            return dal.GetNhaSanXuat(maNhaSX);
        }
        #endregion

        #region DeleteNhaSanXuat Method
        public static void DeleteNhaSanXuat(long maNhaSX)
        {
            dal.DeleteNhaSanXuat(maNhaSX);
        }
        #endregion

        #region DeleteNhaSanXuatByCondition Method
        public static void DeleteNhaSanXuatByCondition(string whereClause)
        {
            dal.DeleteNhaSanXuatByCondition(whereClause);
        }
        #endregion

        #region SaveNhaSanXuat Method
        /// <summary>
        /// Callers should keep the returned entity rather than the one they passed in, since the
        /// returned one is the data layer's result of the save.
        /// </summary>
        public static NhaSanXuatEntity SaveNhaSanXuat(NhaSanXuatEntity entity)
        {
            return dal.SaveNhaSanXuat(entity);
        }
        #endregion

        #endregion

    }
}
