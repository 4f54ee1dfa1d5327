/*
 * Maps rows of the NhaCungCap table to NhaCungCapEntity objects and back, running stored
 * procedures through SqlHelper against SqlHelper.SQLConnectionString. The read methods build
 * entities from a SqlDataReader by column position, 0 MaNCC through 5 NgaySua, so every select
 * procedure used here must return its columns in that order. Saving picks insert or update from
 * MaNCC, fills a parameter array from one of two private factories by index, and copies output
 * values back onto the caller's entity. The class keeps no state between calls apart from its
 * constant procedure names.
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
	/// Data access object cho table NhaCungCap.
	/// </summary>
	public class NhaCungCapDAO: INhaCungCap
	{
		#region Constants
		
		// Stored procedure for insert.
		private const string SQL_NhaCungCap_INSERT = "[dbo].usp_InsertNhaCungCap";
		
		// Stored procedure for update.
		private const string SQL_NhaCungCap_UPDATE = "[dbo].usp_UpdateNhaCungCap";
		
		// Stored procedure for delete.
		private const string SQL_NhaCungCap_DELETE = "[dbo].usp_DeleteNhaCungCap";
		
		// Stored procedure for select.
		private const string SQL_NhaCungCap_SELECT = "[dbo].usp_SelectNhaCungCap";
		
		// Stored procedure for select all
		private const string SQL_NhaCungCap_SELECT_ALL = "[dbo].usp_SelectNhaCungCapsAll";
		
		// Stored procedure for dynamic select by condition.
		private const string SQL_NhaCungCap_SELECT_DYNAMIC = "[dbo].usp_SelectNhaCungCapsDynamic";
		
		// Stored procedure for dynamic delete by condition.
		private const string SQL_NhaCungCap_DELETE_DYNAMIC = "[dbo].usp_DeleteNhaCungCapsDynamic";
		
		#endregion
		
		#region Select
		/// <summary>
		/// Select tất cả các row từ table NhaCungCap.
		/// </summary>
		/// <returns>IList<NhaCungCapEntity></returns>		
		public IList<NhaCungCapEntity> SelectAll()
		{
			// The list starts empty, so a query that returns no rows yields an empty list, not
			// null.
			IList<NhaCungCapEntity> listNhaCungCap = new List<NhaCungCapEntity>();
			// The procedure takes no parameters, hence null; the using block disposes the reader
			// whether the loop finishes or throws.
			using(SqlDataReader dataReader= SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaCungCap_SELECT_ALL, null))
			{
				while(dataReader.Read())
				{
					NhaCungCapEntity nhaCungCap = new NhaCungCapEntity();
					// Each column is read by position and skipped when NULL, which leaves that
					// property at the entity's default; GetInt32, GetString and GetDateTime throw
					// if the column at that position has another type.
					if(!dataReader.IsDBNull(0)) nhaCungCap.MaNCC = dataReader.GetInt32(0);
					if(!dataReader.IsDBNull(1)) nhaCungCap.TenNCC = dataReader.GetString(1);
					if(!dataReader.IsDBNull(2)) nhaCungCap.MaNguoiTao = dataReader.GetInt32(2);
					if(!dataReader.IsDBNull(3)) nhaCungCap.NgayTao = dataReader.GetDateTime(3);
					if(!dataReader.IsDBNull(4)) nhaCungCap.MaNguoiSua = dataReader.GetInt32(4);
					if(!dataReader.IsDBNull(5)) nhaCungCap.NgaySua = dataReader.GetDateTime(5);
					
					listNhaCungCap.Add(nhaCungCap);
				}
			}
			return listNhaCungCap;
		}
		
		/// <summary>
		/// Lấy các NhaCungCap theo điều kiện.
		/// </summary>
		/// <param name="whereClause">Điều kiện lọc</param>
		/// <param name="orderBy">Điều kiện sắp xếp</param>
		/// <returns>IList<NhaCungCapEntity></returns>	
		public IList<NhaCungCapEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<NhaCungCapEntity> listNhaCungCap = new List<NhaCungCapEntity>();
			// The filter and sort text go to the dynamic procedure as NVarChar parameters sized
			// 500 and 250; what they select and how they sort is decided inside that procedure.
			SqlParameter[] parameters = new SqlParameter[] 
			{                                          
                                          new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                                          new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)};
			                              parameters[0].Value = whereClause;
			                              parameters[1].Value = orderBy;
			// This mapping repeats SelectAll column for column, and GetNhaCungCap repeats it as
			// well, so a change to the column layout has to be made in all three places.
			using(SqlDataReader dataReader= SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaCungCap_SELECT_DYNAMIC, parameters))
			{
				while(dataReader.Read())
				{
					NhaCungCapEntity nhaCungCap = new NhaCungCapEntity();
					if(!dataReader.IsDBNull(0)) nhaCungCap.MaNCC = dataReader.GetInt32(0);
					if(!dataReader.IsDBNull(1)) nhaCungCap.TenNCC = dataReader.GetString(1);
					if(!dataReader.IsDBNull(2)) nhaCungCap.MaNguoiTao = dataReader.GetInt32(2);
					if(!dataReader.IsDBNull(3)) nhaCungCap.NgayTao = dataReader.GetDateTime(3);
					if(!dataReader.IsDBNull(4)) nhaCungCap.MaNguoiSua = dataReader.GetInt32(4);
					if(!dataReader.IsDBNull(5)) nhaCungCap.NgaySua = dataReader.GetDateTime(5);
					
					listNhaCungCap.Add(nhaCungCap);
				}
			}
			return listNhaCungCap;
		}
		
		/// <summary>
		/// Lấy các DataSet theo điều kiện.
		/// </summary>
		/// <param name="whereClause">Điều kiện lọc</param>
		/// <param name="orderBy">Điều kiện sắp xếp</param>
		/// <returns>DataSet/returns>	
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			// Runs the same dynamic procedure with the same two parameters as SelectByCondition
			// but returns the result as a DataSet, so none of the NULL-to-default mapping used for
			// entities happens here.
			SqlParameter[] prams = new SqlParameter[]
			{
			new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
			new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};
			prams[0].Value = whereClause; 
			prams[1].Value = orderBy;
			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaCungCap_SELECT_DYNAMIC, prams);
			return ds;
		}
		
		#endregion	
		
		#region Get 
		/// <summary>
		/// Lấy một NhaCungCapEntity theo khóa chính.
		/// </summary>
		/// <param name="maNCC">Mã nhà cung cấp</param>
		/// <returns>NhaCungCapEntity</returns>	
		public NhaCungCapEntity GetNhaCungCap(int maNCC)
		{
			// The entity is created before the query and returned even when no row matches, so a
			// missing key gives an entity whose properties keep their defaults rather than null.
			NhaCungCapEntity nhaCungCap = new NhaCungCapEntity();
			SqlParameter[] parameters = new SqlParameter[] 
			{                                          
                                          new SqlParameter("@MaNCC", SqlDbType.Int)};
			                              parameters[0].Value = maNCC;
			using (SqlDataReader dataReader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaCungCap_SELECT, parameters))
			{
				// Only the first row is read; any further rows the procedure returns are ignored.
				if(dataReader.Read())
				{
					if(!dataReader.IsDBNull(0)) nhaCungCap.MaNCC = dataReader.GetInt32(0);
					if(!dataReader.IsDBNull(1)) nhaCungCap.TenNCC = dataReader.GetString(1);
					if(!dataReader.IsDBNull(2)) nhaCungCap.MaNguoiTao = dataReader.GetInt32(2);
					if(!dataReader.IsDBNull(3)) nhaCungCap.NgayTao = dataReader.GetDateTime(3);
					if(!dataReader.IsDBNull(4)) nhaCungCap.MaNguoiSua = dataReader.GetInt32(4);
					if(!dataReader.IsDBNull(5)) nhaCungCap.NgaySua = dataReader.GetDateTime(5);
				}
			}
			return nhaCungCap;
		}
		#endregion
		
		#region Delete
		/// <summary>
		/// Xóa NhaCungCap theo khóa chính.
		/// </summary>
		/// <param name="maNCC">Mã nhà cung cấp</param>	
		public void DeleteNhaCungCap( int maNCC)
		{
			// The affected-row count from ExecuteNonQuery is discarded, so a key that matches no
			// row gives the caller no signal.
			SqlParameter[] prams = new SqlParameter[] 
			{                                          
                                          new SqlParameter("@MaNCC", SqlDbType.Int)};
			                              prams[0].Value = maNCC;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaCungCap_DELETE, prams);
		}
		
		/// <summary>
		/// Xóa NhaCungCap theo điều kiện.
		/// </summary>
		/// <param name="whereClause">Điều kiện filter</param>	
		public void DeleteNhaCungCapByCondition(string whereClause)
		{
			// whereClause is passed whole as one NVarChar(500) parameter; which rows are removed
			// depends on the dynamic delete procedure.
			SqlParameter[] prams = new SqlParameter[] 
			{                                          
                                          new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)};
			                              prams[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaCungCap_DELETE_DYNAMIC, prams);
		}
		
		#endregion
		
		#region Save
		
		/// <summary>
		/// Inserts when MaNCC is 0 and updates otherwise. For example, MaNCC 0 runs
		/// usp_InsertNhaCungCap and comes back holding the new key, while MaNCC 7 updates row 7.
		/// The returned object is the same instance as entity, changed in place.
		/// </summary>
		public NhaCungCapEntity SaveNhaCungCap(NhaCungCapEntity entity)
		{
			NhaCungCapEntity nhaCungCap = entity;
			SqlParameter[]   prams;
			if (entity.MaNCC==0)
			{
				// Indexes follow GetInsertParameters: 0 TenNCC, 1 MaNguoiTao, 2 NgayTao, 3
				// MaNguoiSua, 4 NgaySua, 5 MaNCC. NgayTao, NgaySua and MaNCC are outputs, so the
				// entity's own values for them are not sent.
				prams = GetInsertParameters();
				prams[0].Value = entity.TenNCC;
				prams[1].Value = entity.MaNguoiTao;
				prams[2].Direction = ParameterDirection.Output;
				prams[3].Value = entity.MaNguoiSua;
				prams[4].Direction = ParameterDirection.Output;
				prams[5].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaCungCap_INSERT, prams);
				// Output values exist only after ExecuteNonQuery returns, so these reads must
				// follow the call; each cast needs the procedure to set that output to a non-NULL
				// value of that type.
				nhaCungCap.NgayTao = (DateTime) prams[2].Value;
				nhaCungCap.NgaySua = (DateTime) prams[4].Value;
				nhaCungCap.MaNCC   = (int) prams[5].Value;
			}
			else
			{
				// Indexes follow GetUpdateParameters: 0 MaNCC, 1 TenNCC, 2 MaNguoiTao, 3
				// MaNguoiSua, 4 NgaySua. NgayTao is neither sent nor read back, so the entity's
				// NgayTao is left as it was.
				prams = GetUpdateParameters();
				prams[0].Value = entity.MaNCC;
				prams[1].Value = entity.TenNCC;
				prams[2].Value = entity.MaNguoiTao;
				prams[3].Value = entity.MaNguoiSua;
				prams[4].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaCungCap_UPDATE, prams);
				nhaCungCap.NgaySua = (DateTime) prams[4].Value;
			}
			return nhaCungCap;
		}
        /// <summary>
        /// A new array is built on each call, so the Direction and Value set by one save never
        /// carry into the next. The names must match the insert procedure's parameters, and the
        /// positions are the indexes SaveNhaCungCap relies on.
        /// </summary>
        private static SqlParameter[] GetInsertParameters()
        {
            SqlParameter[] prams = new SqlParameter[]
            { 
                                      
				new SqlParameter("@TenNCC", SqlDbType.NVarChar, 50),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNCC", SqlDbType.Int, 4)};
	
			return prams;
		}
		/// <summary>
		/// Same pattern for update: MaNCC comes first as the input key, and NgaySua comes last as
		/// the only output.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] prams = new SqlParameter[]
			{ 
                                      
				new SqlParameter("@MaNCC", SqlDbType.Int, 4),
				new SqlParameter("@TenNCC", SqlDbType.NVarChar, 50),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)};
	
			return prams;
		}
		#endregion
		
	}
}
