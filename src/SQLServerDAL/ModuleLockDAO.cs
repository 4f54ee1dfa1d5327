/*
 * Moves ModuleLockEntity records between SQL Server and the application through seven stored
 * procedures run via SqlHelper on the shared SQLConnectionString. The reads map result columns 0–5
 * by ordinal onto a new entity per row, so each select procedure must return those six columns in
 * one fixed order. SaveModuleLock chooses insert when MaModuleLock is 0 and update otherwise. It
 * fills positional arrays from the two private factories and writes output values back onto the
 * passed-in entity. No state is held between calls.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using BRAMETO.Entity;
using BRAMETO.Common;
using BRAMETO.IDAL;
#endregion

namespace BRAMETO.SQLServerDAL
{ 
	/// <summary>
	///  DataAccessObject
	/// </summary>
	public class ModuleLockDAO : IModuleLock
	{
		#region Constant for Stored Procedure Name
		// Stored Procedure Name
		private const string SQL_ModuleLock_INSERT = "[dbo].usp_InsertModuleLock";
		private const string SQL_ModuleLock_UPDATE = "[dbo].usp_UpdateModuleLock";
		private const string SQL_ModuleLock_DELETE = "[dbo].usp_DeleteModuleLock";
		private const string SQL_ModuleLock_SELECT = "[dbo].usp_SelectModuleLock";
		private const string SQL_ModuleLock_SELECT_ALL = "[dbo].usp_SelectModuleLocksAll";
		/// <summary>
		/// The dynamic select takes filter and sort text rather than a key and serves both
		/// SelectByCondition and SelectTableByCondition.
		/// </summary>
		private const string SQL_ModuleLock_SELECT_DYNAMIC = "[dbo].usp_SelectModuleLocksDynamic";
		private const string SQL_ModuleLock_DELETE_DYNAMIC = "[dbo].usp_DeleteModuleLocksDynamic";
		#endregion
		
		#region Select Methods
		/// <summary>
		/// Calls with a null parameter array, builds one entity per row and returns an empty list,
		/// never null, when no rows come back. A DBNull column is skipped, so that property keeps
		/// its constructed value.
		/// </summary>
		public IList<ModuleLockEntity> SelectAll()
		{
			IList<ModuleLockEntity> ret = new List<ModuleLockEntity>();
			using (IDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLock_SELECT_ALL, null))
			{
				while (rdr.Read())
				{
					ModuleLockEntity entity = new ModuleLockEntity();
					// Reading by ordinal ties this code to the procedure's column order; a
					// reordered column breaks the typed getter.
					if (!rdr.IsDBNull(0)) entity.MaModuleLock = rdr.GetInt32(0);
					if (!rdr.IsDBNull(1)) entity.TenModuleLock = rdr.GetString(1);
					if (!rdr.IsDBNull(2)) entity.MaNguoiTao = rdr.GetInt32(2);
					if (!rdr.IsDBNull(3)) entity.NgayTao = rdr.GetDateTime(3);
					if (!rdr.IsDBNull(4)) entity.MaNguoiSua = rdr.GetInt32(4);
					if (!rdr.IsDBNull(5)) entity.NgaySua = rdr.GetDateTime(5);
					ret.Add(entity);
				}
			}
			return ret;
		}

		/// <summary>
		/// Uses the same mapping as SelectAll, with the WHERE and ORDER BY text sent as NVarChar
		/// parameters declared at 500 and 250 characters.
		/// </summary>
		public IList<ModuleLockEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<ModuleLockEntity> ret = new List<ModuleLockEntity>();
			SqlParameter[] param =
			{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
					new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};
			param[0].Value = whereClause;
			param[1].Value = orderBy;
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, 
				               CommandType.StoredProcedure, 
				               SQL_ModuleLock_SELECT_DYNAMIC, param))
			{
				while (rdr.Read())
				{
					ModuleLockEntity entity = new ModuleLockEntity();
					if (!rdr.IsDBNull(0)) entity.MaModuleLock = rdr.GetInt32(0);
					if (!rdr.IsDBNull(1)) entity.TenModuleLock = rdr.GetString(1);
					if (!rdr.IsDBNull(2)) entity.MaNguoiTao = rdr.GetInt32(2);
					if (!rdr.IsDBNull(3)) entity.NgayTao = rdr.GetDateTime(3);
					if (!rdr.IsDBNull(4)) entity.MaNguoiSua = rdr.GetInt32(4);
					if (!rdr.IsDBNull(5)) entity.NgaySua = rdr.GetDateTime(5);
					ret.Add(entity);
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns the dynamic procedure's result as an untouched DataSet instead of mapped
		/// entities.
		/// </summary>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			SqlParameter[] param =
			{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
					new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};
			param[0].Value = whereClause;
			param[1].Value = orderBy;
			
			return SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLock_SELECT_DYNAMIC, param);
		}

		/// <summary>
		/// Reads at most one row. A missing key still yields the constructed entity, not null, so
		/// callers must check its fields.
		/// </summary>
		public ModuleLockEntity GetModuleLock(int maModuleLock)
		{
			ModuleLockEntity entity = new ModuleLockEntity();
			SqlParameter[] param =
			{
					new SqlParameter("@MaModuleLock", SqlDbType.Int)
			};
			param[0].Value = maModuleLock;
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLock_SELECT, param))
			{
				if (rdr.Read())
				{
					if (!rdr.IsDBNull(0)) entity.MaModuleLock = rdr.GetInt32(0);
					if (!rdr.IsDBNull(1)) entity.TenModuleLock = rdr.GetString(1);
					if (!rdr.IsDBNull(2)) entity.MaNguoiTao = rdr.GetInt32(2);
					if (!rdr.IsDBNull(3)) entity.NgayTao = rdr.GetDateTime(3);
					if (!rdr.IsDBNull(4)) entity.MaNguoiSua = rdr.GetInt32(4);
					if (!rdr.IsDBNull(5)) entity.NgaySua = rdr.GetDateTime(5);
				}
			};
			return entity;
		}
		#endregion

		#region Delete Methods
		/// <summary>
		/// Deletes by key; nothing is returned to show whether a row matched.
		/// </summary>
		public void DeleteModuleLock(int maModuleLock)
		{
			SqlParameter[] param =
			{
					new SqlParameter("@MaModuleLock", SqlDbType.Int)
			};
			param[0].Value = maModuleLock;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLock_DELETE, param);
		}

		/// <summary>
		/// The rows deleted depend on how the dynamic procedure applies the condition text.
		/// </summary>
		public void DeleteModuleLockByCondition(string whereClause)
		{
			SqlParameter[] param =
			{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
			};
			param[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, 
				                      CommandType.StoredProcedure, 
				                      SQL_ModuleLock_DELETE_DYNAMIC, param);
		}
		#endregion
		
		#region Save Methods
		/// <summary>
		/// A zero key inserts and any other key updates. ret and entity are one object, so the
		/// caller's instance is updated in place.
		/// </summary>
		public ModuleLockEntity SaveModuleLock(ModuleLockEntity entity)
		{
			ModuleLockEntity ret = entity;
			SqlParameter[] param;
			if (entity.MaModuleLock == 0)
			{
				// Index 2 (NgayTao), 4 (NgaySua) and 5 (MaModuleLock) are outputs. The indices
				// must match the order in GetInsertParameters.
				param = GetInsertParameters();
				param[0].Value = entity.TenModuleLock;
				param[1].Value = entity.MaNguoiTao;
				param[2].Direction = ParameterDirection.Output;
				param[3].Value = entity.MaNguoiSua;
				param[4].Direction = ParameterDirection.Output;
				param[5].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLock_INSERT, param);
				// The casts require the procedure to set each output; a DBNull output would make
				// them throw.
				ret.NgayTao = (DateTime) param[2].Value;
				ret.NgaySua = (DateTime) param[4].Value;
				ret.MaModuleLock = (int) param[5].Value;
			}
			else
			{
				// On update only NgaySua, at index 4, is returned, and NgayTao is left as the
				// entity already held it.
				param = GetUpdateParameters();
				param[0].Value = entity.MaModuleLock;
				param[1].Value = entity.TenModuleLock;
				param[2].Value = entity.MaNguoiTao;
				param[3].Value = entity.MaNguoiSua;
				param[4].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLock_UPDATE, param);
				ret.NgaySua = (DateTime) param[4].Value;
			}
			return ret;
		}
		#endregion
		
		#region Private methods
		/// <summary>
		/// A fresh array per call keeps each SqlParameter in a single command's collection.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			SqlParameter[] param = 
			{
					new SqlParameter("@TenModuleLock",SqlDbType.NVarChar,200),
					new SqlParameter("@MaNguoiTao",SqlDbType.Int,4),
					new SqlParameter("@NgayTao",SqlDbType.DateTime,8),
					new SqlParameter("@MaNguoiSua",SqlDbType.Int,4),
					new SqlParameter("@NgaySua",SqlDbType.DateTime,8),
					new SqlParameter("@MaModuleLock",SqlDbType.Int,4)
			};
			return param;
		}
		
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] param = 
			{
					new SqlParameter("@MaModuleLock",SqlDbType.Int,4),
					new SqlParameter("@TenModuleLock",SqlDbType.NVarChar,200),
					new SqlParameter("@MaNguoiTao",SqlDbType.Int,4),
					new SqlParameter("@MaNguoiSua",SqlDbType.Int,4),
					new SqlParameter("@NgaySua",SqlDbType.DateTime,8)
			};
			return param;
		}
		#endregion
	}
}
