/*
 * Reads and writes line rows through stored procedures, mapping each row to and from a
 * ChiTietNhapHangEntity. The two save methods share one rule: a key of zero means insert, and any
 * other value means update. Output values written by the procedure are copied back onto the
 * caller's entity. The Transaction variants run on the caller's SqlConnection and SqlTransaction.
 * The other methods go through SqlHelper with its connection string. The readers map result
 * columns by position, and the parameter builders fix the array order that the save methods index
 * into.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BRAMETO.Common;
using BRAMETO.IDAL;
using BRAMETO.Entity;

namespace BRAMETO.SQLServerDAL
{
    /// <summary>
    /// Summary description for ChiTietNhapHangDAO. 
    /// </summary>
    public class ChiTietNhapHangDAO: IChiTietNhapHang
    {
		/// <summary>
		/// Stored procedure names. SQL_ChiTietNhapHang_SELECT_DYNAMIC serves both SelectByCondition
		/// and SelectTableByCondition, so they return the same columns in different shapes.
		/// </summary>
		private const string SQL_ChiTietNhapHang_INSERT = "[dbo].usp_InsertChiTietNhapHang";
		private const string SQL_ChiTietNhapHang_UPDATE = "[dbo].usp_UpdateChiTietNhapHang";
		private const string SQL_ChiTietNhapHang_DELETE = "[dbo].usp_DeleteChiTietNhapHang";
		private const string SQL_ChiTietNhapHang_SELECT = "[dbo].usp_SelectChiTietNhapHang";
		private const string SQL_ChiTietNhapHang_SELECT_ALL = "[dbo].usp_SelectChiTietNhapHangsAll";
		private const string SQL_ChiTietNhapHang_SELECT_DYNAMIC = "[dbo].usp_SelectChiTietNhapHangsDynamic";
		private const string SQL_ChiTietNhapHang_DELETE_DYNAMIC = "[dbo].usp_DeleteChiTietNhapHangsDynamic";
		


        /// <summary>
        /// Save ChiTietNhapHang
        /// </summary>
		public ChiTietNhapHangEntity SaveChiTietNhapHangTransaction(ChiTietNhapHangEntity entity, SqlConnection conn, SqlTransaction ts)
		{
			// retVal is the same reference as entity, so the output values set below also change
			// the caller's object.
			ChiTietNhapHangEntity retVal = entity;

			// A zero key selects the insert path, and the procedure supplies the new key. For
			// example, an entity with MaChiTietNH 0 is inserted and comes back holding the key
			// read from prams[10].
			if (entity.MaChiTietNH == 0)
			{
				// The indexes follow the order built in GetInsertParameters. Slots 7 (@NgayTao), 9
				// (@NgaySua) and 10 (@MaChiTietNH) are outputs and get no input value. Reordering
				// that array without updating these indexes would send values to the wrong
				// parameters.
				SqlParameter[] prams = GetInsertParameters();
				prams[0].Value =(object)entity.MaNH;
				prams[1].Value =(object)entity.MaMH;
				prams[2].Value =(object)entity.MaNCC;
				prams[3].Value =(object)entity.MaDVT;
				prams[4].Value =(object)entity.SoLuong;
				prams[5].Value =(object)entity.Gia;
				prams[6].Value =(object)entity.MaNguoiTao;
				prams[7].Direction = ParameterDirection.Output;
				prams[8].Value =(object)entity.MaNguoiSua;
				prams[9].Direction = ParameterDirection.Output;
				prams[10].Direction = ParameterDirection.Output;

				// The command is bound to the caller's connection and transaction. Opening the
				// connection and committing or rolling back stay with the caller, so several saves
				// can share one transaction.
				SqlCommand cm = new SqlCommand(SQL_ChiTietNhapHang_INSERT, conn, ts);
				cm.Parameters.AddRange( prams);
				cm.CommandType = CommandType.StoredProcedure;
				cm.ExecuteNonQuery();
				// The output values can only be read after ExecuteNonQuery returns. The direct
				// casts mean a DBNull output would throw rather than leave a default.
				retVal.NgayTao = (DateTime)prams[7].Value;
				retVal.NgaySua = (DateTime)prams[9].Value;
				retVal.MaChiTietNH  = (long)prams[10].Value;
			}
			else
			{
				// The update array puts the key first and has no @NgayTao slot. On this path the
				// entity's NgayTao is left as it was, and only NgaySua is refreshed from slot 9.
				SqlParameter[] prams = GetUpdateParameters();
				prams[0].Value =(object)entity.MaChiTietNH;
				prams[1].Value =(object)entity.MaNH;
				prams[2].Value =(object)entity.MaMH;
				prams[3].Value =(object)entity.MaNCC;
				prams[4].Value =(object)entity.MaDVT;
				prams[5].Value =(object)entity.SoLuong;
				prams[6].Value =(object)entity.Gia;
				prams[7].Value =(object)entity.MaNguoiTao;
				prams[8].Value =(object)entity.MaNguoiSua;
				prams[9].Direction = ParameterDirection.Output;
				
				SqlCommand cm = new SqlCommand(SQL_ChiTietNhapHang_UPDATE, conn, ts);
				cm.Parameters.AddRange( prams);
				cm.CommandType = CommandType.StoredProcedure;
				cm.ExecuteNonQuery();
				retVal.NgaySua = (DateTime)prams[9].Value;
			}
			return retVal;
		}
		
        /// <summary>
        /// Delete ChiTietNhapHang
        /// </summary>
		public void DeleteChiTietNhapHangTransaction(long maChiTietNH, SqlConnection con, SqlTransaction ts)
		{
			// Deletes one row by key inside the caller's transaction. Unlike
			// DeleteChiTietNhapHang, this does not use SqlHelper's own connection.
			SqlParameter[] prams = new SqlParameter[]{
				new SqlParameter("@MaChiTietNH",SqlDbType.BigInt)
			};
			prams[0].Value =(object) maChiTietNH;
			SqlCommand cm = new SqlCommand(SQL_ChiTietNhapHang_DELETE, con, ts);
			cm.Parameters.AddRange( prams);
			cm.CommandType = CommandType.StoredProcedure;
			cm.ExecuteNonQuery();
		}
		
		/// <summary>
		/// Passes a null parameter array because the select-all procedure takes no arguments. The
		/// using block closes the reader even if mapping throws.
		/// </summary>
		public IList<ChiTietNhapHangEntity> SelectAll()
		{       
			IList<ChiTietNhapHangEntity> entities = new List<ChiTietNhapHangEntity>();
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietNhapHang_SELECT_ALL, (SqlParameter[])null))
			{
				while (reader.Read())
				{
					ChiTietNhapHangEntity entity = new ChiTietNhapHangEntity();
					// Columns are read by ordinal, so the procedure's column order must match
					// these indexes exactly. A DBNull column is skipped, leaving that property as
					// the new entity set it.
					if(!reader.IsDBNull(0)) entity.MaChiTietNH = reader.GetInt64(0);
					if(!reader.IsDBNull(1)) entity.MaNH = reader.GetInt64(1);
					if(!reader.IsDBNull(2)) entity.MaMH = reader.GetInt64(2);
					if(!reader.IsDBNull(3)) entity.MaNCC = reader.GetInt32(3);
					if(!reader.IsDBNull(4)) entity.MaDVT = reader.GetInt32(4);
					if(!reader.IsDBNull(5)) entity.SoLuong = reader.GetDouble(5);
					if(!reader.IsDBNull(6)) entity.Gia = reader.GetDouble(6);
					if(!reader.IsDBNull(7)) entity.MaNguoiTao = reader.GetInt32(7);
					if(!reader.IsDBNull(8)) entity.NgayTao = reader.GetDateTime(8);
					if(!reader.IsDBNull(9)) entity.MaNguoiSua = reader.GetInt32(9);
					if(!reader.IsDBNull(10)) entity.NgaySua = reader.GetDateTime(10);					
					entities.Add(entity);
				}
			}
			return entities;
		}
		
		/// <summary>
		/// The filter and sort texts go to the dynamic procedure as NVarChar parameters of size 500
		/// and 250. The list is empty when no row matches.
		/// </summary>
		public IList<ChiTietNhapHangEntity> SelectByCondition(string whereClause, string orderBy)
		{        
			IList<ChiTietNhapHangEntity> entities = new List<ChiTietNhapHangEntity>();
			SqlParameter[] prams = new SqlParameter[]
			{
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};
			prams[0].Value = (object) whereClause;
			prams[1].Value = (object) orderBy;
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietNhapHang_SELECT_DYNAMIC, prams))
			{
				while (reader.Read())
				{
					ChiTietNhapHangEntity entity = new ChiTietNhapHangEntity();
					if(!reader.IsDBNull(0)) entity.MaChiTietNH = reader.GetInt64(0);
					if(!reader.IsDBNull(1)) entity.MaNH = reader.GetInt64(1);
					if(!reader.IsDBNull(2)) entity.MaMH = reader.GetInt64(2);
					if(!reader.IsDBNull(3)) entity.MaNCC = reader.GetInt32(3);
					if(!reader.IsDBNull(4)) entity.MaDVT = reader.GetInt32(4);
					if(!reader.IsDBNull(5)) entity.SoLuong = reader.GetDouble(5);
					if(!reader.IsDBNull(6)) entity.Gia = reader.GetDouble(6);
					if(!reader.IsDBNull(7)) entity.MaNguoiTao = reader.GetInt32(7);
					if(!reader.IsDBNull(8)) entity.NgayTao = reader.GetDateTime(8);
					if(!reader.IsDBNull(9)) entity.MaNguoiSua = reader.GetInt32(9);
					if(!reader.IsDBNull(10)) entity.NgaySua = reader.GetDateTime(10);					
					entities.Add(entity);
				}
			}
			return entities;
		}

		/// <summary>
		/// Uses the same dynamic procedure as SelectByCondition but returns SqlHelper's DataSet
		/// unmapped, for callers that need a table rather than entities.
		/// </summary>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{        
			SqlParameter[] prams = new SqlParameter[]
			{
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};
			prams[0].Value = (object) whereClause;
			prams[1].Value = (object) orderBy;
			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietNhapHang_SELECT_DYNAMIC, prams);
			return ds;
		}


        /// <summary>
        /// Get ChiTietNhapHang
        /// </summary>	
		public ChiTietNhapHangEntity GetChiTietNhapHang(long maChiTietNH)
		{
			// The entity is created before the query. When no row matches, callers receive an
			// unpopulated entity rather than null.
			ChiTietNhapHangEntity entity = new ChiTietNhapHangEntity();

			SqlParameter[] prams = new SqlParameter[]{
				new SqlParameter("@MaChiTietNH",SqlDbType.BigInt)
			};
			prams[0].Value =(object) maChiTietNH;

			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietNhapHang_SELECT, prams))
			{
				// Only the first row is mapped; any further rows returned by the procedure are
				// ignored.
				if (reader.Read())
				{
					if(!reader.IsDBNull(0)) entity.MaChiTietNH = reader.GetInt64(0);
					if(!reader.IsDBNull(1)) entity.MaNH = reader.GetInt64(1);
					if(!reader.IsDBNull(2)) entity.MaMH = reader.GetInt64(2);
					if(!reader.IsDBNull(3)) entity.MaNCC = reader.GetInt32(3);
					if(!reader.IsDBNull(4)) entity.MaDVT = reader.GetInt32(4);
					if(!reader.IsDBNull(5)) entity.SoLuong = reader.GetDouble(5);
					if(!reader.IsDBNull(6)) entity.Gia = reader.GetDouble(6);
					if(!reader.IsDBNull(7)) entity.MaNguoiTao = reader.GetInt32(7);
					if(!reader.IsDBNull(8)) entity.NgayTao = reader.GetDateTime(8);
					if(!reader.IsDBNull(9)) entity.MaNguoiSua = reader.GetInt32(9);
					if(!reader.IsDBNull(10)) entity.NgaySua = reader.GetDateTime(10);
				}									
			}
			return entity;

		}
	
		/// <summary>
		/// The non-transactional delete by key; SqlHelper runs it on its own connection.
		/// </summary>
		public void DeleteChiTietNhapHang(long maChiTietNH)
		{
			SqlParameter[] prams = new SqlParameter[]{
				new SqlParameter("@MaChiTietNH",SqlDbType.BigInt)
			};
			prams[0].Value =(object) maChiTietNH;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietNhapHang_DELETE, prams);
		}
	
		/// <summary>
		/// Deletes every row that matches the given condition text through the dynamic delete
		/// procedure.
		/// </summary>
		public void DeleteChiTietNhapHangByCondition(string whereClause)
		{
			SqlParameter[] prams = new SqlParameter[]{
				new SqlParameter("@WhereCondition",SqlDbType.NVarChar, 500)
			};
			prams[0].Value =(object)  whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietNhapHang_DELETE_DYNAMIC, prams);
		}
		
		
		/// <summary>
		/// Save ChiTietNhapHang
		/// </summary>
		public ChiTietNhapHangEntity SaveChiTietNhapHang(ChiTietNhapHangEntity entity)
		{
			// Follows the same insert-or-update rule and parameter indexes as
			// SaveChiTietNhapHangTransaction, but executes through SqlHelper. The output values
			// are read back from the same prams array once the call returns.
			ChiTietNhapHangEntity retVal = entity;
			if (entity.MaChiTietNH == 0)
			{			
				SqlParameter[] prams = GetInsertParameters();
				prams[0].Value =(object)entity.MaNH;
				prams[1].Value =(object)entity.MaMH;
				prams[2].Value =(object)entity.MaNCC;
				prams[3].Value =(object)entity.MaDVT;
				prams[4].Value =(object)entity.SoLuong;
				prams[5].Value =(object)entity.Gia;
				prams[6].Value =(object)entity.MaNguoiTao;
				prams[7].Direction = ParameterDirection.Output;
				prams[8].Value =(object)entity.MaNguoiSua;
				prams[9].Direction = ParameterDirection.Output;
				prams[10].Direction = ParameterDirection.Output;

				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietNhapHang_INSERT, prams);
				retVal.NgayTao = (DateTime)prams[7].Value;
				retVal.NgaySua = (DateTime)prams[9].Value;
				retVal.MaChiTietNH = (long)prams[10].Value;
			}
			else
			{
				SqlParameter[] prams = GetUpdateParameters();
				prams[0].Value =(object)entity.MaChiTietNH;
				prams[1].Value =(object)entity.MaNH;
				prams[2].Value =(object)entity.MaMH;
				prams[3].Value =(object)entity.MaNCC;
				prams[4].Value =(object)entity.MaDVT;
				prams[5].Value =(object)entity.SoLuong;
				prams[6].Value =(object)entity.Gia;
				prams[7].Value =(object)entity.MaNguoiTao;
				prams[8].Value =(object)entity.MaNguoiSua;
				prams[9].Direction = ParameterDirection.Output;
				
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietNhapHang_UPDATE, prams);
				retVal.NgaySua = (DateTime)prams[9].Value;
			}
			return retVal;
		}


		#region parameter functions
        /// <summary>
        /// Get the insert parameters
        /// </summary>		
        /// <returns>insert parameters</returns>
		private static SqlParameter[] GetInsertParameters()
		{
			// A new array is built on each call because a SqlParameter can belong to only one
			// command's parameter collection at a time. The sizes 8 and 4 match the byte widths of
			// bigint, float, datetime and int. The output @MaChiTietNH is last, at index 10.
			SqlParameter[] prams = new SqlParameter[]{
				new SqlParameter("@MaNH",SqlDbType.BigInt, 8),
				new SqlParameter("@MaMH",SqlDbType.BigInt, 8),
				new SqlParameter("@MaNCC",SqlDbType.Int, 4),
				new SqlParameter("@MaDVT",SqlDbType.Int, 4),
				new SqlParameter("@SoLuong",SqlDbType.Float, 8),
				new SqlParameter("@Gia",SqlDbType.Float, 8),
				new SqlParameter("@MaNguoiTao",SqlDbType.Int, 4),
				new SqlParameter("@NgayTao",SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiSua",SqlDbType.Int, 4),
				new SqlParameter("@NgaySua",SqlDbType.DateTime, 8),
				new SqlParameter("@MaChiTietNH",SqlDbType.BigInt, 8)};
			return prams;
		}

        /// <summary>
        /// Get the update parameters
        /// </summary>		
        /// <returns>update parameters</returns>
		private static SqlParameter[] GetUpdateParameters()
		{
			// Key first, then the same data columns as the insert without @NgayTao. @NgaySua is
			// last, at index 9, and is the only output.
			SqlParameter[] prams = new SqlParameter[]{
				new SqlParameter("@MaChiTietNH",SqlDbType.BigInt, 8),
				new SqlParameter("@MaNH",SqlDbType.BigInt, 8),
				new SqlParameter("@MaMH",SqlDbType.BigInt, 8),
				new SqlParameter("@MaNCC",SqlDbType.Int, 4),
				new SqlParameter("@MaDVT",SqlDbType.Int, 4),
				new SqlParameter("@SoLuong",SqlDbType.Float, 8),
				new SqlParameter("@Gia",SqlDbType.Float, 8),
				new SqlParameter("@MaNguoiTao",SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua",SqlDbType.Int, 4),
				new SqlParameter("@NgaySua",SqlDbType.DateTime, 8)};
			return prams;
		}
        #endregion
    }
}
