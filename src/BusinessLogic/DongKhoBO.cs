/*
 * Static pass-through from callers to a data-access object for DongKho records: each method
 * forwards its arguments unchanged to the matching IDongKho method and returns its result, with no
 * checks of its own.
 */
using System.Data;
using System.Collections.Generic;
using BRAMETO.Entity;
using BRAMETO.IDAL;
namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Summary description for DongKhoBO
	/// </summary>
	public class DongKhoBO
	{
		/// <summary>
		/// Built once by DALFactory.DataAccess when the class is first used, then shared by every
		/// method here.
		/// </summary>
		private static readonly IDongKho dal = DALFactory.DataAccess.CreateDongKho();

		public static IList<DongKhoEntity> SelectAll()
		{
			return dal.SelectAll();
		}


		public static IList<DongKhoEntity> SelectByCondition(string whereClause, string orderBy)
		{
			return dal.SelectByCondition(whereClause, orderBy);
		}

		public static DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			return dal.SelectTableByCondition(whereClause, orderBy);
		}
		public static DongKhoEntity GetDongKho(long maDongKho)
		{
			return dal.GetDongKho(maDongKho);
		}
		public static void DeleteDongKho(long maDongKho)
		{
			dal.DeleteDongKho(maDongKho);
		}
		public static void DeleteDongKhoByCondition(string whereClause)
		{
			dal.DeleteDongKhoByCondition(whereClause);
		}


		public static DongKhoEntity SaveDongKho(DongKhoEntity entity)
		{
			return dal.SaveDongKho(entity);
		}
	}
}
