/*
 * Maps rows of the NhomKhachHang table to NhomKhachHangEntity objects and back through stored
 * procedures run by SqlHelper. The readers fill entities by column position, 0 MaNhomKH, 1
 * TenNhomKH, 2 MaNhomKHCha, 3 MaNguoiTao, 4 NgayTao, 5 MaNguoiSua, 6 NgaySua, and the select
 * procedures must keep that order. SaveNhomKhachHang inserts or updates depending on whether
 * MaNhomKH is 0. It fills parameter arrays from two private factories by fixed index, then writes
 * the procedure's output values back onto the same entity it was given. Apart from the constant
 * procedure names, the class holds no state, so each method stands on its own.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BRAMETO.Common;
using BRAMETO.Entity;
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL
{
	/// <summary>
	/// Data access object cho table NhomKhachHang.
	/// </summary>
	public class NhomKhachHangDAO: INhomKhachHang
	{
		#region Constants
		
		// Stored procedure for insert.
		private const string SQL_NhomKhachHang_INSERT = "[dbo].usp_InsertNhomKhachHang";
		
		// Stored procedure for update.
		private const string SQL_NhomKhachHang_UPDATE = "[dbo].usp_UpdateNhomKhachHang";
		
		// Stored procedure for delete.
		private const string SQL_NhomKhachHang_DELETE = "[dbo].usp_DeleteNhomKhachHang";
		
		// Stored procedure for select.
		private const string SQL_NhomKhachHang_SELECT = "[dbo].usp_SelectNhomKhachHang";
		
		// Stored procedure for select all
		private const string SQL_NhomKhachHang_SELECT_ALL = "[dbo].usp_SelectNhomKhachHangsAll";
		
		// Stored procedure for dynamic select by condition.
		private const string SQL_NhomKhachHang_SELECT_DYNAMIC = "[dbo].usp_SelectNhomKhachHangsDynamic";
		
		// Stored procedure for dynamic delete by condition.
		private const string SQL_NhomKhachHang_DELETE_DYNAMIC = "[dbo].usp_DeleteNhomKhachHangsDynamic";
		
		#endregion
		
		#region Select
		/// <summary>
		/// Select tất cả các row từ table NhomKhachHang.
		/// </summary>
		/// <returns>IList<NhomKhachHangEntity></returns>		
		public IList<NhomKhachHangEntity> SelectAll()
		{
			// The list starts empty, so a table with no rows gives an empty list rather than null.
			IList<NhomKhachHangEntity> listNhomKhachHang = new List<NhomKhachHangEntity>();
			// No parameters are needed, so null is passed; disposing the reader at the end of the
			// using block also runs if mapping a row throws.
			using(SqlDataReader dataReader= SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomKhachHang_SELECT_ALL, null))
			{
				while(dataReader.Read())
				{
					NhomKhachHangEntity nhomKhachHang = new NhomKhachHangEntity();
					// A NULL column leaves its property at the entity default. MaNhomKHCha sits at
					// position 2, which shifts every later column by one compared with a table
					// that lacks it.
					if(!dataReader.IsDBNull(0)) nhomKhachHang.MaNhomKH = dataReader.GetInt32(0);
					if(!dataReader.IsDBNull(1)) nhomKhachHang.TenNhomKH = dataReader.GetString(1);
					if(!dataReader.IsDBNull(2)) nhomKhachHang.MaNhomKHCha = dataReader.GetInt32(2);
					if(!dataReader.IsDBNull(3)) nhomKhachHang.MaNguoiTao = dataReader.GetInt32(3);
					if(!dataReader.IsDBNull(4)) nhomKhachHang.NgayTao = dataReader.GetDateTime(4);
					if(!dataReader.IsDBNull(5)) nhomKhachHang.MaNguoiSua = dataReader.GetInt32(5);
					if(!dataReader.IsDBNull(6)) nhomKhachHang.NgaySua = dataReader.GetDateTime(6);
					
					listNhomKhachHang.Add(nhomKhachHang);
				}
			}
			return listNhomKhachHang;
		}
		
		/// <summary>
		/// Lấy các NhomKhachHang theo điều kiện.
		/// </summary>
		/// <param name="whereClause">Điều kiện lọc</param>
		/// <param name="orderBy">Điều kiện sắp xếp</param>
		/// <returns>IList<NhomKhachHangEntity></returns>	
		public IList<NhomKhachHangEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<NhomKhachHangEntity> listNhomKhachHang = new List<NhomKhachHangEntity>();
			// whereClause and orderBy travel as NVarChar parameters of size 500 and 250; the
			// dynamic procedure decides how it applies them.
			SqlParameter[] parameters = new SqlParameter[] 
			{                                          
                                          new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                                          new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)};
			                              parameters[0].Value = whereClause;
			                              parameters[1].Value = orderBy;
			// Same column-by-position mapping as SelectAll and GetNhomKhachHang; a change to the
			// procedure's column order must be made in all three loops.
			using(SqlDataReader dataReader= SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomKhachHang_SELECT_DYNAMIC, parameters))
			{
				while(dataReader.Read())
				{
					NhomKhachHangEntity nhomKhachHang = new NhomKhachHangEntity();
					if(!dataReader.IsDBNull(0)) nhomKhachHang.MaNhomKH = dataReader.GetInt32(0);
					if(!dataReader.IsDBNull(1)) nhomKhachHang.TenNhomKH = dataReader.GetString(1);
					if(!dataReader.IsDBNull(2)) nhomKhachHang.MaNhomKHCha = dataReader.GetInt32(2);
					if(!dataReader.IsDBNull(3)) nhomKhachHang.MaNguoiTao = dataReader.GetInt32(3);
					if(!dataReader.IsDBNull(4)) nhomKhachHang.NgayTao = dataReader.GetDateTime(4);
					if(!dataReader.IsDBNull(5)) nhomKhachHang.MaNguoiSua = dataReader.GetInt32(5);
					if(!dataReader.IsDBNull(6)) nhomKhachHang.NgaySua = dataReader.GetDateTime(6);
					
					listNhomKhachHang.Add(nhomKhachHang);
				}
			}
			return listNhomKhachHang;
		}
		
		/// <summary>
		/// Lấy các DataSet theo điều kiện.
		/// </summary>
		/// <param name="whereClause">Điều kiện lọc</param>
		/// <param name="orderBy">Điều kiện sắp xếp</param>
		/// <returns>DataSet/returns>	
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			// Shares the dynamic select procedure with SelectByCondition but hands back a DataSet,
			// so callers see database NULLs instead of entity defaults.
			SqlParameter[] prams = new SqlParameter[]
			{
			new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
			new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};
			prams[0].Value = whereClause; 
			prams[1].Value = orderBy;
			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomKhachHang_SELECT_DYNAMIC, prams);
			return ds;
		}
		
		#endregion	
		
		#region Get 
		/// <summary>
		/// Lấy một NhomKhachHangEntity theo khóa chính.
		/// </summary>
		/// <param name="maNhomKH">Mã nhóm khách hàng</param>
		/// <returns>NhomKhachHangEntity</returns>	
		public NhomKhachHangEntity GetNhomKhachHang(int maNhomKH)
		{
			// Created up front and returned even when the key matches nothing, so the result is
			// never null; a missing row shows up only as default property values.
			NhomKhachHangEntity nhomKhachHang = new NhomKhachHangEntity();
			SqlParameter[] parameters = new SqlParameter[] 
			{                                          
                                          new SqlParameter("@MaNhomKH", SqlDbType.Int)};
			                              parameters[0].Value = maNhomKH;
			using (SqlDataReader dataReader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomKhachHang_SELECT, parameters))
			{
				// Only one row is read; extra rows from the procedure are not looked at.
				if(dataReader.Read())
				{
					if(!dataReader.IsDBNull(0)) nhomKhachHang.MaNhomKH = dataReader.GetInt32(0);
					if(!dataReader.IsDBNull(1)) nhomKhachHang.TenNhomKH = dataReader.GetString(1);
					if(!dataReader.IsDBNull(2)) nhomKhachHang.MaNhomKHCha = dataReader.GetInt32(2);
					if(!dataReader.IsDBNull(3)) nhomKhachHang.MaNguoiTao = dataReader.GetInt32(3);
					if(!dataReader.IsDBNull(4)) nhomKhachHang.NgayTao = dataReader.GetDateTime(4);
					if(!dataReader.IsDBNull(5)) nhomKhachHang.MaNguoiSua = dataReader.GetInt32(5);
					if(!dataReader.IsDBNull(6)) nhomKhachHang.NgaySua = dataReader.GetDateTime(6);
				}
			}
			return nhomKhachHang;
		}
		#endregion
		
		#region Delete
		/// <summary>
		/// Xóa NhomKhachHang theo khóa chính.
		/// </summary>
		/// <param name="maNhomKH">Mã nhóm khách hàng</param>	
		public void DeleteNhomKhachHang( int maNhomKH)
		{
			// Returns nothing and ignores the affected-row count, so deleting a key that does not
			// exist looks the same as a successful delete.
			SqlParameter[] prams = new SqlParameter[] 
			{                                          
                                          new SqlParameter("@MaNhomKH", SqlDbType.Int)};
			                              prams[0].Value = maNhomKH;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomKhachHang_DELETE, prams);
		}
		
		/// <summary>
		/// Xóa NhomKhachHang theo điều kiện.
		/// </summary>
		/// <param name="whereClause">Điều kiện filter</param>	
		public void DeleteNhomKhachHangByCondition(string whereClause)
		{
			// The whole filter goes as a single NVarChar(500) parameter; which rows are removed is
			// settled by the dynamic delete procedure.
			SqlParameter[] prams = new SqlParameter[] 
			{                                          
                                          new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)};
			                              prams[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomKhachHang_DELETE_DYNAMIC, prams);
		}
		
		#endregion
		
		#region Save
		
		public NhomKhachHangEntity SaveNhomKhachHang(NhomKhachHangEntity entity)
		{
			NhomKhachHangEntity nhomKhachHang = entity;
			SqlParameter[]      prams;
			if (entity.MaNhomKH==0)
			{
				// Indexes match GetInsertParameters: 0 TenNhomKH, 1 MaNhomKHCha, 2 MaNguoiTao, 3
				// NgayTao, 4 MaNguoiSua, 5 NgaySua, 6 MaNhomKH. Positions 3, 5 and 6 are outputs
				// and get no input value.
				prams = GetInsertParameters();
				prams[0].Value = entity.TenNhomKH;
				prams[1].Value = entity.MaNhomKHCha;
				prams[2].Value = entity.MaNguoiTao;
				prams[3].Direction = ParameterDirection.Output;
				prams[4].Value = entity.MaNguoiSua;
				prams[5].Direction = ParameterDirection.Output;
				prams[6].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomKhachHang_INSERT, prams);
				// These reads only work after ExecuteNonQuery has run. Each cast needs the
				// procedure to have set that output to a non-NULL value of the matching type, or
				// the assignment throws.
				nhomKhachHang.NgayTao  = (DateTime) prams[3].Value;
				nhomKhachHang.NgaySua  = (DateTime) prams[5].Value;
				nhomKhachHang.MaNhomKH = (int) prams[6].Value;
			}
			else
			{
				// Indexes match GetUpdateParameters: 0 MaNhomKH, 1 TenNhomKH, 2 MaNhomKHCha, 3
				// MaNguoiTao, 4 MaNguoiSua, 5 NgaySua. NgayTao is not part of the update, so the
				// entity keeps whatever NgayTao it already had.
				prams = GetUpdateParameters();
				prams[0].Value = entity.MaNhomKH;
				prams[1].Value = entity.TenNhomKH;
				prams[2].Value = entity.MaNhomKHCha;
				prams[3].Value = entity.MaNguoiTao;
				prams[4].Value = entity.MaNguoiSua;
				prams[5].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomKhachHang_UPDATE, prams);
				nhomKhachHang.NgaySua  = (DateTime) prams[5].Value;
			}
			return nhomKhachHang;
		}
        /// <summary>
        /// A fresh array on each call keeps output Direction and returned values from leaking
        /// between saves. Parameter names must match the insert procedure, and the order defines
        /// the indexes used in SaveNhomKhachHang.
        /// </summary>
        private static SqlParameter[] GetInsertParameters()
        {
            SqlParameter[] prams = new SqlParameter[]
            { 
                                      
				new SqlParameter("@TenNhomKH", SqlDbType.NVarChar, 50),
				new SqlParameter("@MaNhomKHCha", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNhomKH", SqlDbType.Int, 4)};
	
			return prams;
		}
		/// <summary>
		/// The update layout puts the key MaNhomKH first as input and NgaySua last as the single
		/// output; SaveNhomKhachHang reads NgaySua from index 5.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] prams = new SqlParameter[]
			{ 
                                      
				new SqlParameter("@MaNhomKH", SqlDbType.Int, 4),
				new SqlParameter("@TenNhomKH", SqlDbType.NVarChar, 50),
				new SqlParameter("@MaNhomKHCha", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)};
	
			return prams;
		}
		#endregion
		
	}
}
