/*
 * Maps LoaiPhieuEntity records to and from SQL Server through seven stored procedures. Each
 * procedure is named by a constant and run via SqlHelper on the shared SQLConnectionString. The
 * read methods turn each result row into an entity by column ordinals 0–9, so every select
 * procedure must return the same ten columns in the same order. SaveLoaiPhieu picks insert or
 * update by whether the key is 0. It fills positional parameter arrays built fresh by the two
 * private factories and copies output values back onto the caller's entity. The class keeps no
 * state between calls.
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
	public class LoaiPhieuDAO : ILoaiPhieu
	{
		#region Constant for Stored Procedure Name
		// Stored Procedure Name
		private const string SQL_LoaiPhieu_INSERT = "[dbo].usp_InsertLoaiPhieu";
		private const string SQL_LoaiPhieu_UPDATE = "[dbo].usp_UpdateLoaiPhieu";
		private const string SQL_LoaiPhieu_DELETE = "[dbo].usp_DeleteLoaiPhieu";
		private const string SQL_LoaiPhieu_SELECT = "[dbo].usp_SelectLoaiPhieu";
		private const string SQL_LoaiPhieu_SELECT_ALL = "[dbo].usp_SelectLoaiPhieusAll";
		/// <summary>
		/// The dynamic procedures take a WHERE condition and an ORDER BY expression as text instead
		/// of fixed key parameters; SelectByCondition and SelectTableByCondition share this one.
		/// </summary>
		private const string SQL_LoaiPhieu_SELECT_DYNAMIC = "[dbo].usp_SelectLoaiPhieusDynamic";
		private const string SQL_LoaiPhieu_DELETE_DYNAMIC = "[dbo].usp_DeleteLoaiPhieusDynamic";
		#endregion
		
		#region Select Methods
		/// <summary>
		/// Passes null for the parameters because the procedure takes none. Each row becomes a new
		/// entity. A DBNull column is skipped, leaving that property as the entity's constructor
		/// set it. An empty result gives an empty list, not null.
		/// </summary>
		public IList<LoaiPhieuEntity> SelectAll()
		{
			IList<LoaiPhieuEntity> ret = new List<LoaiPhieuEntity>();
			using (IDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LoaiPhieu_SELECT_ALL, null))
			{
				while (rdr.Read())
				{
					LoaiPhieuEntity entity = new LoaiPhieuEntity();
					// Ordinals are positional: if the procedure's column order changes, these
					// typed getters read the wrong field or throw an InvalidCastException.
					if (!rdr.IsDBNull(0)) entity.MaLoaiPhieu = rdr.GetInt32(0);
					if (!rdr.IsDBNull(1)) entity.TenLoaiPhieu = rdr.GetString(1);
					if (!rdr.IsDBNull(2)) entity.TKCO = rdr.GetString(2);
					if (!rdr.IsDBNull(3)) entity.TKNO = rdr.GetString(3);
					if (!rdr.IsDBNull(4)) entity.Code = rdr.GetString(4);
					if (!rdr.IsDBNull(5)) entity.MaNguoiTao = rdr.GetInt32(5);
					if (!rdr.IsDBNull(6)) entity.NgayTao = rdr.GetDateTime(6);
					if (!rdr.IsDBNull(7)) entity.MaNguoiSua = rdr.GetInt32(7);
					if (!rdr.IsDBNull(8)) entity.NgaySua = rdr.GetDateTime(8);
					if (!rdr.IsDBNull(9)) entity.PhieuThu = rdr.GetInt32(9);
					ret.Add(entity);
				}
			}
			return ret;
		}

		/// <summary>
		/// Uses the same row mapping as SelectAll, but sends the filter and sort text as NVarChar
		/// parameters declared at 500 and 250 characters for the dynamic procedure to apply.
		/// </summary>
		public IList<LoaiPhieuEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<LoaiPhieuEntity> ret = new List<LoaiPhieuEntity>();
			SqlParameter[] param =
			{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
					new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};
			param[0].Value = whereClause;
			param[1].Value = orderBy;
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, 
				               CommandType.StoredProcedure, 
				               SQL_LoaiPhieu_SELECT_DYNAMIC, param))
			{
				while (rdr.Read())
				{
					LoaiPhieuEntity entity = new LoaiPhieuEntity();
					if (!rdr.IsDBNull(0)) entity.MaLoaiPhieu = rdr.GetInt32(0);
					if (!rdr.IsDBNull(1)) entity.TenLoaiPhieu = rdr.GetString(1);
					if (!rdr.IsDBNull(2)) entity.TKCO = rdr.GetString(2);
					if (!rdr.IsDBNull(3)) entity.TKNO = rdr.GetString(3);
					if (!rdr.IsDBNull(4)) entity.Code = rdr.GetString(4);
					if (!rdr.IsDBNull(5)) entity.MaNguoiTao = rdr.GetInt32(5);
					if (!rdr.IsDBNull(6)) entity.NgayTao = rdr.GetDateTime(6);
					if (!rdr.IsDBNull(7)) entity.MaNguoiSua = rdr.GetInt32(7);
					if (!rdr.IsDBNull(8)) entity.NgaySua = rdr.GetDateTime(8);
					if (!rdr.IsDBNull(9)) entity.PhieuThu = rdr.GetInt32(9);
					ret.Add(entity);
				}
			}
			return ret;
		}

		/// <summary>
		/// Runs the same dynamic procedure as SelectByCondition but returns SqlHelper's DataSet as
		/// is, so callers get raw columns instead of entities.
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
			
			return SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LoaiPhieu_SELECT_DYNAMIC, param);
		}

		/// <summary>
		/// Only the first row is read. When no row matches, the method still returns the freshly
		/// constructed entity rather than null, exactly as its constructor left it, so callers must
		/// inspect its fields to tell a miss from a hit.
		/// </summary>
		public LoaiPhieuEntity GetLoaiPhieu(int maLoaiPhieu)
		{
			LoaiPhieuEntity entity = new LoaiPhieuEntity();
			SqlParameter[] param =
			{
					new SqlParameter("@MaLoaiPhieu", SqlDbType.Int)
			};
			param[0].Value = maLoaiPhieu;
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LoaiPhieu_SELECT, param))
			{
				if (rdr.Read())
				{
					if (!rdr.IsDBNull(0)) entity.MaLoaiPhieu = rdr.GetInt32(0);
					if (!rdr.IsDBNull(1)) entity.TenLoaiPhieu = rdr.GetString(1);
					if (!rdr.IsDBNull(2)) entity.TKCO = rdr.GetString(2);
					if (!rdr.IsDBNull(3)) entity.TKNO = rdr.GetString(3);
					if (!rdr.IsDBNull(4)) entity.Code = rdr.GetString(4);
					if (!rdr.IsDBNull(5)) entity.MaNguoiTao = rdr.GetInt32(5);
					if (!rdr.IsDBNull(6)) entity.NgayTao = rdr.GetDateTime(6);
					if (!rdr.IsDBNull(7)) entity.MaNguoiSua = rdr.GetInt32(7);
					if (!rdr.IsDBNull(8)) entity.NgaySua = rdr.GetDateTime(8);
					if (!rdr.IsDBNull(9)) entity.PhieuThu = rdr.GetInt32(9);
				}
			};
			return entity;
		}
		#endregion

		#region Delete Methods
		/// <summary>
		/// Deletes by key and returns nothing, so callers get no sign of whether a row matched.
		/// </summary>
		public void DeleteLoaiPhieu(int maLoaiPhieu)
		{
			SqlParameter[] param =
			{
					new SqlParameter("@MaLoaiPhieu", SqlDbType.Int)
			};
			param[0].Value = maLoaiPhieu;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LoaiPhieu_DELETE, param);
		}

		/// <summary>
		/// Hands the condition text to the dynamic delete procedure; which rows go depends on how
		/// that procedure applies it.
		/// </summary>
		public void DeleteLoaiPhieuByCondition(string whereClause)
		{
			SqlParameter[] param =
			{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
			};
			param[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, 
				                      CommandType.StoredProcedure, 
				                      SQL_LoaiPhieu_DELETE_DYNAMIC, param);
		}
		#endregion
		
		#region Save Methods
		/// <summary>
		/// A key of 0 means a new record and takes the insert path; any other value, negatives
		/// included, updates that key. ret is the same object as entity, so the caller's instance
		/// is changed in place and also returned.
		/// </summary>
		public LoaiPhieuEntity SaveLoaiPhieu(LoaiPhieuEntity entity)
		{
			LoaiPhieuEntity ret = entity;
			SqlParameter[] param;
			if (entity.MaLoaiPhieu == 0)
			{
				// Indices follow the order in GetInsertParameters: 5 (NgayTao), 7 (NgaySua) and 8
				// (MaLoaiPhieu) are outputs the procedure fills, and the rest carry entity values.
				// Reordering that array without changing these indices sends values to the wrong
				// parameters.
				param = GetInsertParameters();
				param[0].Value = entity.TenLoaiPhieu;
				param[1].Value = entity.TKCO;
				param[2].Value = entity.TKNO;
				param[3].Value = entity.Code;
				param[4].Value = entity.MaNguoiTao;
				param[5].Direction = ParameterDirection.Output;
				param[6].Value = entity.MaNguoiSua;
				param[7].Direction = ParameterDirection.Output;
				param[8].Direction = ParameterDirection.Output;
				param[9].Value = entity.PhieuThu;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LoaiPhieu_INSERT, param);
				// Outputs are read only after ExecuteNonQuery returns. The direct casts need the
				// procedure to have assigned each output, since an unassigned one comes back as
				// DBNull and the cast throws.
				ret.NgayTao = (DateTime) param[5].Value;
				ret.NgaySua = (DateTime) param[7].Value;
				ret.MaLoaiPhieu = (int) param[8].Value;
			}
			else
			{
				// The update array has no NgayTao, so the creation date is neither sent nor
				// refreshed on the entity; only NgaySua at index 7 comes back.
				param = GetUpdateParameters();
				param[0].Value = entity.MaLoaiPhieu;
				param[1].Value = entity.TenLoaiPhieu;
				param[2].Value = entity.TKCO;
				param[3].Value = entity.TKNO;
				param[4].Value = entity.Code;
				param[5].Value = entity.MaNguoiTao;
				param[6].Value = entity.MaNguoiSua;
				param[7].Direction = ParameterDirection.Output;
				param[8].Value = entity.PhieuThu;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LoaiPhieu_UPDATE, param);
				ret.NgaySua = (DateTime) param[7].Value;
			}
			return ret;
		}
		#endregion
		
		#region Private methods
		/// <summary>
		/// Builds a new array on every call because a SqlParameter can belong to only one command's
		/// collection at a time. The sizes fix the NVarChar lengths at 200, 4000, 4000 and 5.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			SqlParameter[] param = 
			{
					new SqlParameter("@TenLoaiPhieu",SqlDbType.NVarChar,200),
					new SqlParameter("@TKCO",SqlDbType.NVarChar,4000),
					new SqlParameter("@TKNO",SqlDbType.NVarChar,4000),
					new SqlParameter("@Code",SqlDbType.NVarChar,5),
					new SqlParameter("@MaNguoiTao",SqlDbType.Int,4),
					new SqlParameter("@NgayTao",SqlDbType.DateTime,8),
					new SqlParameter("@MaNguoiSua",SqlDbType.Int,4),
					new SqlParameter("@NgaySua",SqlDbType.DateTime,8),
					new SqlParameter("@MaLoaiPhieu",SqlDbType.Int,4),
					new SqlParameter("@PhieuThu",SqlDbType.Int,4)
			};
			return param;
		}
		
		/// <summary>
		/// Puts the key first as an input, whereas the insert array holds it ninth as an output.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] param = 
			{
					new SqlParameter("@MaLoaiPhieu",SqlDbType.Int,4),
					new SqlParameter("@TenLoaiPhieu",SqlDbType.NVarChar,200),
					new SqlParameter("@TKCO",SqlDbType.NVarChar,4000),
					new SqlParameter("@TKNO",SqlDbType.NVarChar,4000),
					new SqlParameter("@Code",SqlDbType.NVarChar,5),
					new SqlParameter("@MaNguoiTao",SqlDbType.Int,4),
					new SqlParameter("@MaNguoiSua",SqlDbType.Int,4),
					new SqlParameter("@NgaySua",SqlDbType.DateTime,8),
					new SqlParameter("@PhieuThu",SqlDbType.Int,4)
			};
			return param;
		}
		#endregion
	}
}
