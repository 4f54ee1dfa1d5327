/*
 * A static pass-through over one IChiTietXuat data-access object: each method forwards its
 * arguments unchanged to that object and returns its result, with no checks of its own.
 */
using System.Collections.Generic;
using System.Data;
using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;

namespace BRAMETO.BusinessLogic
{
	public class ChiTietXuatBO
	{
        /// <summary>
        /// Built once, by DataAccess.CreateChiTietXuat, when the class is first touched; if that
        /// factory call throws, every later use of the class fails with a
        /// TypeInitializationException.
        /// </summary>
        private static readonly IChiTietXuat dal = DataAccess.CreateChiTietXuat();

        public static IList<ChiTietXuatEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        public static IList<ChiTietXuatEntity> SelectByCondition(string whereClause, string orderBy)
        {
            // whereClause and orderBy reach the data layer exactly as given.
            return dal.SelectByCondition(whereClause,orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause,orderBy);
        }
        public static ChiTietXuatEntity GetChiTietXuat(long maChiTietXuat)
        {
            return dal.GetChiTietXuat(maChiTietXuat);
        }

        public static void DeleteChiTietXuat(long maChiTietXuat)
        {
            dal.DeleteChiTietXuat(maChiTietXuat);
        }

        public static void DeleteChiTietXuatByCondition(string whereClause)
        {
            dal.DeleteChiTietXuatByCondition(whereClause);
        }

        public static ChiTietXuatEntity SaveChiTietXuat(ChiTietXuatEntity entity)
        {
            return dal.SaveChiTietXuat(entity);
        }
	}
}
