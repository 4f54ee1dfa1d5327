/*
 * Reads and writes LoaiKhachHang rows through stored procedures, mapping six result columns by
 * ordinal onto LoaiKhachHangEntity. Every call uses SqlHelper.SQLConnectionString, and no member
 * takes a caller's connection or transaction. Saving chooses insert or update from MaLoaiKH and
 * reads back values set by the procedure: the new key and both dates on insert, and NgaySua on
 * update. The private builders fix the parameter positions that the save method indexes into.
 */
using System;
using System.Data;
using BRAMETO.Common;
using System.Collections.Generic;
using System.Data.SqlClient;
using BRAMETO.IDAL;
using BRAMETO.Entity;

namespace BRAMETO.SQLServerDAL
{
	/// <summary>
	/// LoaiKhachHang Data Access Layer Class Of SQL.  
	/// </summary>
	public class LoaiKhachHangDAO : ILoaiKhachHang
	{			
		//Constants for Stored Procedures.	
		#region Constants for Stored Procedures.

		private const string SQL_LoaiKhachHang_INSERT = "[dbo].usp_InsertLoaiKhachHang";
		private const string SQL_LoaiKhachHang_UPDATE = "[dbo].usp_UpdateLoaiKhachHang";
		private const string SQL_LoaiKhachHang_DELETE = "[dbo].usp_DeleteLoaiKhachHang";
		private const string SQL_LoaiKhachHang_SELECT = "[dbo].usp_SelectLoaiKhachHang";
		private const string SQL_LoaiKhachHang_SELECT_ALL = "[dbo].usp_SelectLoaiKhachHangsAll";
		private const string SQL_LoaiKhachHang_SELECT_DYNAMIC = "[dbo].usp_SelectLoaiKhachHangsDynamic";
		private const string SQL_LoaiKhachHang_DELETE_DYNAMIC = "[dbo].usp_DeleteLoaiKhachHangsDynamic";

		#region ILoaiKhachHang Members

		/// <summary>
		/// Returns an empty list, not null, when no rows come back.
		/// </summary>
		public IList<LoaiKhachHangEntity> SelectAll()
		{
			IList<LoaiKhachHangEntity> Entities = new List<LoaiKhachHangEntity>();
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_LoaiKhachHang_SELECT_ALL))
			{
				while (reader.Read())
				{
					LoaiKhachHangEntity entity = new LoaiKhachHangEntity();
				
					// The expected column order is MaLoaiKH (int), TenLoaiKH (string), MaNguoiTao
					// (int), NgayTao (datetime), MaNguoiSua (int), NgaySua (datetime). A NULL
					// column leaves the property as the new entity set it, and a type mismatch
					// makes the getter throw InvalidCastException.
					if (reader.IsDBNull(0) == false)
						entity.MaLoaiKH = reader.GetInt32(0);
					if (reader.IsDBNull(1) == false)
						entity.TenLoaiKH = reader.GetString(1);
					if (reader.IsDBNull(2) == false)
						entity.MaNguoiTao = reader.GetInt32(2);
					if (reader.IsDBNull(3) == false)
						entity.NgayTao = reader.GetDateTime(3);
					if (reader.IsDBNull(4) == false)
						entity.MaNguoiSua = reader.GetInt32(4);
					if (reader.IsDBNull(5) == false)
						entity.NgaySua = reader.GetDateTime(5);
					Entities.Add(entity);
				}
			}
			return Entities;
		}

		/// <summary>
		/// Sends whereClause and orderBy as text to the dynamic procedure. The parameter sizes cap
		/// them at 500 and 250 characters.
		/// </summary>
		public IList<LoaiKhachHangEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<LoaiKhachHangEntity> Entities = new List<LoaiKhachHangEntity>();
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[2];
			//Configure parameters.
			{
				sqlParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
				sqlParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
				sqlParams[0].Value = (object)whereClause;
				sqlParams[1].Value = (object)orderBy;
			}
			
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_LoaiKhachHang_SELECT_DYNAMIC, sqlParams))
			{
				while (reader.Read())
				{
					LoaiKhachHangEntity entity = new LoaiKhachHangEntity();
					
					if (reader.IsDBNull(0) == false)
						entity.MaLoaiKH = reader.GetInt32(0);
					if (reader.IsDBNull(1) == false)
						entity.TenLoaiKH = reader.GetString(1);
					if (reader.IsDBNull(2) == false)
						entity.MaNguoiTao = reader.GetInt32(2);
					if (reader.IsDBNull(3) == false)
						entity.NgayTao = reader.GetDateTime(3);
					if (reader.IsDBNull(4) == false)
						entity.MaNguoiSua = reader.GetInt32(4);
					if (reader.IsDBNull(5) == false)
						entity.NgaySua = reader.GetDateTime(5);
					Entities.Add(entity);
				}
			}
			return Entities;
		}

		/// <summary>
		/// Uses the same procedure and parameters as SelectByCondition, but returns SqlHelper's
		/// DataSet without mapping it.
		/// </summary>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[2];
			//Configure parameters.
			{
				sqlParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
				sqlParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
				sqlParams[0].Value = (object)whereClause;
				sqlParams[1].Value = (object)orderBy;
			}

			DataSet ds = new DataSet();
			// The empty DataSet created on the previous line is discarded and replaced by the one
			// ExecuteDataset returns.
			ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_LoaiKhachHang_SELECT_DYNAMIC, sqlParams);
			return ds;
		}

		/// <summary>
		/// A missing key yields a new, unfilled entity rather than null. Only the first returned
		/// row is mapped.
		/// </summary>
		public LoaiKhachHangEntity GetLoaiKhachHang(int maLoaiKH)
		{
			LoaiKhachHangEntity entity = new LoaiKhachHangEntity();
			
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[1];
			//Configure parameters.
			{
				sqlParams[0] = new SqlParameter("@MaLoaiKH", SqlDbType.Int);
				sqlParams[0].Value = maLoaiKH;
			}
			
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_LoaiKhachHang_SELECT, sqlParams))
			{
				if (reader.Read())
				{
					if (reader.IsDBNull(0) == false)
						entity.MaLoaiKH = reader.GetInt32(0);
					if (reader.IsDBNull(1) == false)
						entity.TenLoaiKH = reader.GetString(1);
					if (reader.IsDBNull(2) == false)
						entity.MaNguoiTao = reader.GetInt32(2);
					if (reader.IsDBNull(3) == false)
						entity.NgayTao = reader.GetDateTime(3);
					if (reader.IsDBNull(4) == false)
						entity.MaNguoiSua = reader.GetInt32(4);
					if (reader.IsDBNull(5) == false)
						entity.NgaySua = reader.GetDateTime(5);
				}
			}
			return entity;
		}

		/// <summary>
		/// Nothing is returned, so deleting a key that does not exist raises nothing here.
		/// </summary>
		public void DeleteLoaiKhachHang(int maLoaiKH)
		{
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[1];
			
			//Configure parameters.
			sqlParams[0] = new SqlParameter("@MaLoaiKH", SqlDbType.Int);
			sqlParams[0].Value = maLoaiKH;

			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_LoaiKhachHang_DELETE, sqlParams);
		}

		public void DeleteLoaiKhachHangByCondition(string whereClause)
		{
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[1];
			
			//Configure parameters.
			sqlParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			sqlParams[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_LoaiKhachHang_DELETE_DYNAMIC, sqlParams);
		}

		/// <summary>
		/// Mutates and returns the caller's own entity. A MaLoaiKH of 0 selects insert, and any
		/// other value updates that key.
		/// </summary>
		public LoaiKhachHangEntity SaveLoaiKhachHang(LoaiKhachHangEntity entity)
		{
			LoaiKhachHangEntity oNewEntity = entity;
			if (entity.MaLoaiKH == 0)
			{
				#region Insert DataBase.

				//SqlParameter for stored procedure
				SqlParameter[] sqlParams = GetInsertParameters();
				sqlParams[0].Value = entity.TenLoaiKH;
				sqlParams[1].Value = entity.MaNguoiTao;
				// NgayTao, NgaySua and MaLoaiKH are output-only on insert, so the procedure sets
				// both dates and the key. MaNguoiSua is still sent as input alongside MaNguoiTao.
				sqlParams[2].Direction = ParameterDirection.Output;
				sqlParams[3].Value = entity.MaNguoiSua;
				sqlParams[4].Direction = ParameterDirection.Output;
				sqlParams[5].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_LoaiKhachHang_INSERT, sqlParams);
				
				// Each cast needs the procedure to fill its output. A NULL output is DBNull, and
				// the cast throws InvalidCastException, which leaves the entity partly updated.
				// For example, if only @MaLoaiKH came back NULL, NgayTao and NgaySua would already
				// be set when the third cast throws.
				oNewEntity.NgayTao = (DateTime)sqlParams[2].Value;
				oNewEntity.NgaySua = (DateTime)sqlParams[4].Value;
				oNewEntity.MaLoaiKH = (int)sqlParams[5].Value;
				#endregion
			}
			else
			{
				#region Update DataBase.

				//SqlParameter for stored procedure
				SqlParameter[] sqlParams = GetUpdateParameters();
				sqlParams[0].Value = entity.MaLoaiKH;
				sqlParams[1].Value = entity.TenLoaiKH;
				sqlParams[2].Value = entity.MaNguoiTao;
				sqlParams[3].Value = entity.MaNguoiSua;
				// Only NgaySua comes back on update. NgayTao is not sent, so the entity keeps
				// whatever NgayTao it already had.
				sqlParams[4].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_LoaiKhachHang_UPDATE, sqlParams);
				
				oNewEntity.NgaySua = (DateTime)sqlParams[4].Value;
				#endregion
			}
			
			return oNewEntity;
		}
		#endregion
		#endregion
		
		#region Parameters.
		
		/// <summary>
		/// Positions 2, 4 and 5 are the outputs that SaveLoaiKhachHang reads; the key sits last,
		/// and a fresh array is built on each call. TenLoaiKH is sized 50, so a longer name is cut
		/// to 50 characters when sent.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			SqlParameter[] sqlParams = new SqlParameter[]	
			{
				new SqlParameter("@TenLoaiKH", SqlDbType.NVarChar, 50),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@MaLoaiKH", SqlDbType.Int, 4)
			};
			return sqlParams; 			
		}
		
		/// <summary>
		/// Holds five parameters, omitting NgayTao, with NgaySua at index 4 as the output the
		/// update reads back.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] sqlParams = new SqlParameter[]	
			{
				new SqlParameter("@MaLoaiKH", SqlDbType.Int, 4),
				new SqlParameter("@TenLoaiKH", SqlDbType.NVarChar, 50),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
			};
			return sqlParams; 			
		}
		#endregion
	}
}
