/*
 * Forwards list, lookup, delete and save requests for KHTuyen records to one IKHTuyen object
 * obtained from DataAccess, with no validation or caching in between.
 */
using System.Collections.Generic;
using System.Data;
using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;

namespace BRAMETO.BusinessLogic
{
	public class KHTuyenBO
	{
        /// <summary>
        /// Created by DataAccess.CreateKHTuyen at type initialization and never replaced, because
        /// the field is readonly.
        /// </summary>
        private static readonly IKHTuyen dal = DataAccess.CreateKHTuyen();

        public static IList<KHTuyenEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        public static IList<KHTuyenEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause,orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause,orderBy);
        }
        public static KHTuyenEntity GetKHTuyen(long maKHTuyen)
        {
            return dal.GetKHTuyen(maKHTuyen);
        }

        public static void DeleteKHTuyen(long maKHTuyen)
        {
            dal.DeleteKHTuyen(maKHTuyen);
        }

        public static void DeleteKHTuyenByCondition(string whereClause)
        {
            dal.DeleteKHTuyenByCondition(whereClause);
        }

        /// <summary>
        /// Returns the data layer's result as it is; this class neither copies nor alters the
        /// entity.
        /// </summary>
        public static KHTuyenEntity SaveKHTuyen(KHTuyenEntity entity)
        {
            return dal.SaveKHTuyen(entity);
        }
	}
}
