using System.Data;
using System.Collections.Generic;

using BRAMETO.IDAL;
using BRAMETO.Entity;
using BRAMETO.DALFactory;


namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Business logic component of table dbo.ADMIN_ND_Quyen
	/// </summary>
	public class ND_QuyenBO
	{
		/// <summary>
		/// The data access object is created once per process when the class is first used and is
		/// shared by every call, so its implementation must tolerate concurrent use.
		/// </summary>
		private static readonly IND_Quyen dal = DataAccess.CreateND_Quyen();
			
		/// <summary>
		/// Get all record(s)
		/// </summary>
		/// <returns>Collection od record(s) of ND_QuyenEntity object</returns>
		public static IList<ND_QuyenEntity> SelectAll() 
		{
			// Each method passes straight through with no checks; validation and errors come from
			// the implementation the factory supplies.
			return dal.SelectAll();
		}

		/// <summary>
		/// Get all record(s) match specified condition
		/// </summary>
		/// <param name="whereClause">AND operator joins multiple optional conditions</param>
		/// <param name="orderBy">Order by field name & order list(ASC|DESC), which separated by comma</param>
		/// <returns>Collection od record(s) of ND_QuyenEntity object</returns>
		public static IList<ND_QuyenEntity> SelectByCondition(string whereClause, string orderBy) 
		{
			// The where and order text reaches the data layer unchanged, so the caller is
			// responsible for its content.
			return dal.SelectByCondition(whereClause, orderBy);
		}
		
		/// <summary>
		/// Get all record(s) match specified condition
		/// </summary>
		/// <returns>Dataset</returns>
		public static DataSet SelectTableByCondition(string whereClause, string orderBy) 
		{
			return dal.SelectTableByCondition(whereClause, orderBy);
		}

		/// <summary>
		/// Get info of a ND_Quyen
		/// </summary>
		/// <param name="maNDQ"></param>
		/// <returns></returns>
		public static ND_QuyenEntity GetND_Quyen(long maNDQ)
		{
			return dal.GetND_Quyen(maNDQ);
		}

		/// <summary>
		/// Delete a ND_Quyen
		///  - Developer is very careful when using this function 
		///  because you cannot undo after excute it.
		/// </summary>
		/// <param name="maNDQ"></param>
		public static void DeleteND_Quyen(long maNDQ)
		{
			// The delete is forwarded without any existence or dependency check at this level.
			dal.DeleteND_Quyen(maNDQ);
		}

		/// <summary>
		/// Delete all record(s) match specified condition
		/// </summary>
		/// <param name="whereClause">AND operator joins multiple optional conditions</param>
		public static void DeleteND_QuyenByCondition(string whereClause)
		{
			dal.DeleteND_QuyenByCondition(whereClause);
		}

		/// <summary>
		/// Save info of ND_Quyen
		/// </summary>
		/// <param name="entity">Instance of ND_Quyen</param>
		/// <returns>Instance of ND_Quyen</returns>
		public static ND_QuyenEntity SaveND_Quyen(ND_QuyenEntity entity)
		{
			// Whether this inserts or updates, and what is returned, is decided by the data layer.
			return dal.SaveND_Quyen(entity);
		}
	}
}
