/*
 * Static pass-through for Tuyen records: each method forwards its arguments unchanged to the
 * shared ITuyen object and returns its result.
 */
using System.Data;
using System.Collections.Generic;
using BRAMETO.Entity;
using BRAMETO.IDAL;
namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Summary description for TuyenBO
	/// </summary>
	public class TuyenBO
	{
		/// <summary>
		/// Obtained once from DALFactory.DataAccess at type initialization and reused by all calls.
		/// </summary>
		private static readonly ITuyen dal = DALFactory.DataAccess.CreateTuyen();

		public static IList<TuyenEntity> SelectAll()
		{
			return dal.SelectAll();
		}


		public static IList<TuyenEntity> SelectByCondition(string whereClause, string orderBy)
		{
			return dal.SelectByCondition(whereClause, orderBy);
		}

		public static DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			return dal.SelectTableByCondition(whereClause, orderBy);
		}
		public static TuyenEntity GetTuyen(long maTuyen)
		{
			return dal.GetTuyen(maTuyen);
		}
		public static void DeleteTuyen(long maTuyen)
		{
			dal.DeleteTuyen(maTuyen);
		}
		/// <summary>
		/// Forwards whereClause as given, with no check for null or empty.
		/// </summary>
		public static void DeleteTuyenByCondition(string whereClause)
		{
			dal.DeleteTuyenByCondition(whereClause);
		}


		public static TuyenEntity SaveTuyen(TuyenEntity entity)
		{
			return dal.SaveTuyen(entity);
		}
	}
}
