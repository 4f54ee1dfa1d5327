using System;
using System.Data;
using System.Collections.Generic;

using BRAMETO.DALFactory;
using BRAMETO.Entity;
using BRAMETO.IDAL;

namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Object Business NhaCungCapBO.
	/// </summary>
	public class NhaCungCapBO
	{
		/// <summary>
		/// One shared data-access object is created when the class is first used and then reused by
		/// every static call.
		/// </summary>
		private static readonly INhaCungCap dal = DataAccess.CreateNhaCungCap();
		
		#region public SelectAll, SelectByCondition, SelectTableByCondition
		/// <summary>
		/// SelectAll NhaCungCap.
		/// </summary>
		/// <returns>TList NhaCungCapEntity</returns>
		public static IList<NhaCungCapEntity> SelectAll()
		{
			return dal.SelectAll();
		}
		
		/// <summary>
		/// Select NhaCungCap by a condition.
		/// </summary>
		/// <param name="whereClause">A condition.</param>
		/// <param name="orderBy">Order by expression</param>
		/// <returns>TList NhaCungCapEntity</returns>
		public static IList<NhaCungCapEntity> SelectByCondition(string whereClause, string orderBy)
		{
			// The where and order-by texts are passed through unchanged to the data layer.
			return dal.SelectByCondition(whereClause, orderBy);
		}
		
		/// <summary>
		/// Select NhaCungCap by a condition.
		/// </summary>
		/// <param name="whereClause">A condition.</param>
		/// <param name="orderBy">Order by expression</param>
		/// <returns>DataSet</returns>
		public static DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			return dal.SelectTableByCondition(whereClause, orderBy);
		}
		#endregion

		#region public GetNhaCungCap, DeleteNhaCungCap
		/// <summary>
		/// Get an instance NhaCungCapEntity by maNCC key.
		/// </summary>
		/// <param name="maNCC">The maNCC key.</param>
		/// <returns>NhaCungCapEntity objects</returns>
		public static NhaCungCapEntity GetNhaCungCap(int maNCC)
		{
			// The supplier key is an int, unlike the long keys of the other business objects.
			return dal.GetNhaCungCap(maNCC);
		}

		/// <summary>
		/// Delete a NhaCungCap row by maNCC key.
		/// </summary>
		/// <param name="maNCC">The maNCC key.</param>
		public static void DeleteNhaCungCap(int maNCC)
		{
			dal.DeleteNhaCungCap(maNCC);
		}

		/// <summary>
		/// Delete a NhaCungCap by a condition.
		/// </summary>
		/// <param name="whereClause">A condition.</param>
		public static void DeleteNhaCungCapByCondition(string whereClause)
		{
			// Every row that matches the condition is deleted, so an overly broad condition
			// removes more rows than intended.
			dal.DeleteNhaCungCapByCondition(whereClause);
		}

		#endregion

		#region public SaveNhaCungCap
		/// <summary>
		/// Save an instance of NhaCungCapEntity.
		/// </summary>
		/// <param name="entity">NhaCungCapEntity object</param>
		/// <returns>NhaCungCapEntity</returns>
		public static NhaCungCapEntity SaveNhaCungCap(NhaCungCapEntity entity)
		{
			// Whether this inserts or updates is decided by the data layer.
			return dal.SaveNhaCungCap(entity);
		}
		#endregion
	}
}
