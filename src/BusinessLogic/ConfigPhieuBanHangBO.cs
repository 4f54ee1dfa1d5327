/*
 * Exposes the data-access operations for ConfigPhieuBanHangEntity records as static methods. Each
 * method passes its arguments unchanged to one shared IConfigPhieuBanHang object and returns that
 * object's result. The class adds no validation, caching or transactions of its own.
 */
using System.Data;
using System.Collections.Generic;

using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;


namespace BRAMETO.BusinessLogic
{
	public class ConfigPhieuBanHangBO
	{
        #region BLL Methods

        /// <summary>
        /// Created once by the DataAccess factory when the class is first used, then shared by
        /// every caller. If the factory throws, the type fails to initialize and each later call to
        /// this class fails too.
        /// </summary>
        private static readonly IConfigPhieuBanHang dal = DataAccess.CreateConfigPhieuBanHang();


        public static IList<ConfigPhieuBanHangEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        public static IList<ConfigPhieuBanHangEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause, orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }

        public static ConfigPhieuBanHangEntity GetConfigPhieuBanHang(long maConfig)
        {
            return dal.GetConfigPhieuBanHang(maConfig);
        }

        public static void DeleteConfigPhieuBanHang(long maConfig)
        {
            dal.DeleteConfigPhieuBanHang(maConfig);
        }

        public static void DeleteConfigPhieuBanHangByCondition(string whereClause)
        {
            dal.DeleteConfigPhieuBanHangByCondition(whereClause);
        }

        /// <summary>
        /// Returns the entity the data layer hands back, so callers should use the returned object
        /// rather than assume their argument was updated.
        /// </summary>
        public static ConfigPhieuBanHangEntity SaveConfigPhieuBanHang(ConfigPhieuBanHangEntity entity)
        {
            return dal.SaveConfigPhieuBanHang(entity);
        }

        #endregion
    }
}
