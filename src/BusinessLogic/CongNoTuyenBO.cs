using System.Collections.Generic;
using System.Data;
using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;

namespace BRAMETO.BusinessLogic
{
	public class CongNoTuyenBO
	{
        /// <summary>
        /// All callers share this one instance for the life of the application domain, because it
        /// is a static readonly field set during type initialization.
        /// </summary>
        private static readonly ICongNoTuyen dal = DataAccess.CreateCongNoTuyen();

        /// <summary>
        /// A static facade for CongNoTuyen records that hands each call, with its arguments
        /// unchanged, to a single ICongNoTuyen instance and returns whatever that instance returns.
        /// </summary>
        public static IList<CongNoTuyenEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        public static IList<CongNoTuyenEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause,orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            // Takes the same filter arguments as SelectByCondition, but returns the result as a
            // DataSet instead of entity objects.
            return dal.SelectTableByCondition(whereClause,orderBy);
        }
        public static CongNoTuyenEntity GetCongNoTuyen(long maCongNoTuyen)
        {
            return dal.GetCongNoTuyen(maCongNoTuyen);
        }

        public static void DeleteCongNoTuyen(long maCongNoTuyen)
        {
            dal.DeleteCongNoTuyen(maCongNoTuyen);
        }

        public static void DeleteCongNoTuyenByCondition(string whereClause)
        {
            dal.DeleteCongNoTuyenByCondition(whereClause);
        }

        public static CongNoTuyenEntity SaveCongNoTuyen(CongNoTuyenEntity entity)
        {
            return dal.SaveCongNoTuyen(entity);
        }
	}
}
