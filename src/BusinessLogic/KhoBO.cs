using System.Data;
using System.Collections.Generic;

using BRAMETO.IDAL;
using BRAMETO.Entity;
using BRAMETO.DALFactory;


namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Business logic component of table dbo.ADMIN_Kho
	/// </summary>
	public class KhoBO
	{
		/// <summary>
		/// This one shared instance serves every warehouse call for the life of the process.
		/// </summary>
		private static readonly IKho dal = DataAccess.CreateKho();
			
		/// <summary>
		/// Get all record(s)
		/// </summary>
		/// <returns>Collection od record(s) of KhoEntity object</returns>
		public static IList<KhoEntity> SelectAll() 
		{
		    return dal.SelectAll();
		}

		/// <summary>
		/// Get all record(s) match specified condition
		/// </summary>
		/// <param name="whereClause">AND operator joins multiple optional conditions</param>
		/// <param name="orderBy">Order by field name & order list(ASC|DESC), which separated by comma</param>
		/// <returns>Collection od record(s) of KhoEntity object</returns>
		public static IList<KhoEntity> SelectByCondition(string whereClause, string orderBy) 
		{
		    return dal.SelectByCondition(whereClause, orderBy);
		}
		
		/// <summary>
		/// Get all record(s) match specified condition
		/// </summary>
		/// <returns>Dataset</returns>
		public static DataSet SelectTableByCondition(string whereClause, string orderBy) 
		{
		    // A DataSet is returned for binding, while SelectByCondition returns typed entities
		    // built from the same query path.
		    return dal.SelectTableByCondition(whereClause, orderBy);
		}

		/// <summary>
		/// Get info of a Kho
		/// </summary>
		/// <param name="maKho"></param>
		/// <returns></returns>
		public static KhoEntity GetKho(int maKho)
		{
			return dal.GetKho(maKho);
		}

		/// <summary>
		/// Delete a Kho
		///  - Developer is very careful when using this function 
		///  because you cannot undo after excute it.
		/// </summary>
		/// <param name="maKho"></param>
		public static void DeleteKho(int maKho)
		{
			// The warehouse key is forwarded as is; rows that refer to it, such as stock or
			// numbering settings, are not checked here.
			dal.DeleteKho(maKho);
		}

		/// <summary>
		/// Delete all record(s) match specified condition
		/// </summary>
		/// <param name="whereClause">AND operator joins multiple optional conditions</param>
		public static void DeleteKhoByCondition(string whereClause)
		{
			dal.DeleteKhoByCondition(whereClause);
		}

		/// <summary>
		/// Save info of Kho
		/// </summary>
		/// <param name="entity">Instance of Kho</param>
		/// <returns>Instance of Kho</returns>
		public static KhoEntity SaveKho(KhoEntity entity)
		{
			// An entity whose key is 0 would be inserted if the data layer follows the same
			// convention as SaveConfigPhieuBanHang.
			return dal.SaveKho(entity);
		}
	}
}
