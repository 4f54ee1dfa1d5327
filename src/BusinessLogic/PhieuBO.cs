/*
 * Static wrapper for Phieu data: every member delegates to one IPhieu instance from DataAccess and
 * returns its result unchanged, with long keys. Besides the usual select, get, delete and save
 * calls it exposes a second DataSet query, SelectTableByCondition2, which takes the same two text
 * arguments.
 */
using System.Collections.Generic;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;
using BRAMETO.Entity;
using System.Data;

namespace BRAMETO.BusinessLogic
{
    public class PhieuBO
    {

        /// <summary>
        /// One shared instance, created when the class is first used.
        /// </summary>
        private readonly static IPhieu dal = DataAccess.CreatePhieu();

        /// <summary>
        /// Goes to a separate data-layer method from SelectTableByCondition, though it takes the
        /// same two arguments.
        /// </summary>
        public static DataSet SelectTableByCondition2(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition2(whereClause, orderBy);
        }

        public static IList<PhieuEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        public static IList<PhieuEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause, orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy); ;
        }

        public static PhieuEntity GetPhieu(long maPhieu)
        {
            return dal.GetPhieu(maPhieu);
        }

        public static void DeletePhieu(long maPhieu)
        {
            dal.DeletePhieu(maPhieu);
        }

        public static void DeletePhieuByCondition(string whereClause)
        {
            dal.DeletePhieuByCondition(whereClause);
        }

        public static PhieuEntity SavePhieu(PhieuEntity entity)
        {
            return dal.SavePhieu(entity);
        }
    }
}
