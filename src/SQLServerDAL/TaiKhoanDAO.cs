/*
 * Reads and writes account rows through SQL Server stored procedures, mapping six columns onto
 * TaiKhoanEntity by ordinal. The key MaTK is a string the caller supplies, not one the database
 * generates, so SaveTaiKhoan cannot use the key to tell new rows from stored ones and treats an
 * unset NgayTao as new instead. Inserts send MaTK as an input and get NgayTao and NgaySua back as
 * outputs, while updates get only NgaySua back. Condition queries either map rows to entities or
 * return the procedure's DataSet unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using BRAMETO.Entity;
using SqlHelper = BRAMETO.Common.SqlHelper;
using BRAMETO.IDAL;


namespace BRAMETO.SQLServerDAL
{
	public class TaiKhoanDAO : ITaiKhoan
	{
		private const String SQL_TaiKhoan_INSERT = "[dbo].usp_InsertTaiKhoan";
		private const String SQL_TaiKhoan_UPDATE = "[dbo].usp_UpdateTaiKhoan";
		private const String SQL_TaiKhoan_DELETE = "[dbo].usp_DeleteTaiKhoan";
		private const String SQL_TaiKhoan_SELECT = "[dbo].usp_SelectTaiKhoan";
		private const String SQL_TaiKhoan_SELECT_ALL = "[dbo].usp_SelectTaiKhoansAll";
		private const String SQL_TaiKhoan_SELECT_DYNAMIC = "[dbo].usp_SelectTaiKhoansDynamic";
		private const String SQL_TaiKhoan_DELETE_DYNAMIC = "[dbo].usp_DeleteTaiKhoansDynamic";
		
		public IList<TaiKhoanEntity> SelectAll()
		{
			IList<TaiKhoanEntity> listTaiKhoan = new List<TaiKhoanEntity>();
			// The null is cast to SqlParameter[] so the call binds to the overload taking a
			// parameter array; the procedure runs with no parameters.
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoan_SELECT_ALL, (SqlParameter[])null))
			{
				while (reader.Read())
				{
					TaiKhoanEntity taiKhoan = new TaiKhoanEntity();
					// Ordinals 0 to 5 are MaTK, TenTK, creator, creation date, modifier and
					// modification date. A DBNull leaves its property at the default, and the same
					// order is repeated in SelectByCondition and GetTaiKhoan.
					if (!reader.IsDBNull(0)) taiKhoan.MaTK = reader.GetString(0);
					if (!reader.IsDBNull(1)) taiKhoan.TenTK = reader.GetString(1);
					if (!reader.IsDBNull(2)) taiKhoan.MaNguoiTao = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) taiKhoan.NgayTao = reader.GetDateTime(3);
					if (!reader.IsDBNull(4)) taiKhoan.MaNguoiSua = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) taiKhoan.NgaySua = reader.GetDateTime(5);
					listTaiKhoan.Add(taiKhoan);
				}
			}
			return listTaiKhoan;
		}
		
		public IList<TaiKhoanEntity> SelectByCondition(String whereClause, String orderBy)
		{
			IList<TaiKhoanEntity> listTaiKhoan = new List<TaiKhoanEntity>();
			// Uses the same where and order parameters, sized 500 and 250, as
			// SelectTableByCondition and sends them to the same dynamic procedure.
			SqlParameter[] parameterValues = 
			{  
  				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),  
  				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250),  
			};
			parameterValues[0].Value = whereClause;
			parameterValues[1].Value = orderBy;
			
			using(SqlDataReader reader = SqlHelper.ExecuteReader (SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoan_SELECT_DYNAMIC, parameterValues))
			{
				while (reader.Read())
				{
					TaiKhoanEntity taiKhoan = new TaiKhoanEntity();
					if (!reader.IsDBNull(0)) taiKhoan.MaTK = reader.GetString(0);
					if (!reader.IsDBNull(1)) taiKhoan.TenTK = reader.GetString(1);
					if (!reader.IsDBNull(2)) taiKhoan.MaNguoiTao = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) taiKhoan.NgayTao = reader.GetDateTime(3);
					if (!reader.IsDBNull(4)) taiKhoan.MaNguoiSua = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) taiKhoan.NgaySua = reader.GetDateTime(5);
					listTaiKhoan.Add(taiKhoan);
				}
			}
			return listTaiKhoan;
		}
		
		public DataSet SelectTableByCondition(String whereClause, String orderBy)
		{
			SqlParameter[] parameterValues = 
			{  
  				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),  
  				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250),  
			};
			parameterValues[0].Value = whereClause;
			parameterValues[1].Value = orderBy;
			
			DataSet dataSet = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoan_SELECT_DYNAMIC, parameterValues);
			return dataSet;
		}
		
		public TaiKhoanEntity GetTaiKhoan(String maTK)
		{
			// A code with no matching row returns this blank entity, whose MaTK stays at its
			// default, rather than null.
			TaiKhoanEntity taiKhoan = new TaiKhoanEntity();
			// @MaTK is declared without a size here, while the save parameters fix it at 3
			// characters.
			SqlParameter[] parameterValues = { new SqlParameter("@MaTK", SqlDbType.NVarChar) };
			parameterValues[0].Value = maTK;
			using(SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoan_SELECT, parameterValues))
			{
				// Only the first row is mapped.
				if (reader.Read())
				{
					if (!reader.IsDBNull(0)) taiKhoan.MaTK = reader.GetString(0);
					if (!reader.IsDBNull(1)) taiKhoan.TenTK = reader.GetString(1);
					if (!reader.IsDBNull(2)) taiKhoan.MaNguoiTao = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) taiKhoan.NgayTao = reader.GetDateTime(3);
					if (!reader.IsDBNull(4)) taiKhoan.MaNguoiSua = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) taiKhoan.NgaySua = reader.GetDateTime(5);
				}
			}
			return taiKhoan;
			}
		
		public void DeleteTaiKhoan(String maTK)
		{
			SqlParameter[] parameterValues = { new SqlParameter("@MaTK", SqlDbType.NVarChar) };
			parameterValues[0].Value = maTK;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoan_DELETE, parameterValues);
		}
		
		public void DeleteTaiKhoanByCondition(String whereClause)
		{
			SqlParameter[] parameterValues = { new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500) };
			parameterValues[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoan_DELETE_DYNAMIC, parameterValues);
		}
		
		public TaiKhoanEntity SaveTaiKhoan(TaiKhoanEntity entity)
		{
			TaiKhoanEntity ret = entity;
			SqlParameter[] parameterValues;
			// DateTime.MinValue is the default of an unsaved entity, so it selects the insert
			// path. For example, a new entity with MaTK set and NgayTao untouched is inserted and
			// then holds the server's NgayTao, so saving the same entity again runs the update. An
			// entity read from a row whose NgayTao was NULL also keeps MinValue and takes the
			// insert path.
			if (entity.NgayTao == DateTime.MinValue)
			{
				// Insert indices: 0 TenTK, 1 creator, 3 modifier and 5 MaTK are inputs; 2 and 4
				// are the output dates.
				parameterValues = GetInsertParameters();
				parameterValues[0].Value = entity.TenTK;
				parameterValues[1].Value = entity.MaNguoiTao;
				parameterValues[2].Direction = ParameterDirection.Output;
				parameterValues[3].Value = entity.MaNguoiSua;
				parameterValues[4].Direction = ParameterDirection.Output;
				parameterValues[5].Value = entity.MaTK;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoan_INSERT, parameterValues);				
				// The key is not read back because the caller already supplied it.
				ret.NgayTao = (DateTime)parameterValues[2].Value;
				ret.NgaySua = (DateTime)parameterValues[4].Value;
			}
			else
			{
				// The update layout puts MaTK first and returns only NgaySua at index 4; NgayTao
				// on the entity is left unchanged.
				parameterValues = GetUpdateParameters();
				parameterValues[0].Value = entity.MaTK;
				parameterValues[1].Value = entity.TenTK;
				parameterValues[2].Value = entity.MaNguoiTao;
				parameterValues[3].Value = entity.MaNguoiSua;
				parameterValues[4].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoan_UPDATE, parameterValues);
				ret.NgaySua = (DateTime)parameterValues[4].Value;
			}
			return ret;
		}
		
		#region Private Utility Methods
		
		/// <summary>
		/// Order must match the indices used in SaveTaiKhoan's insert branch; MaTK is last and
		/// limited to 3 characters, TenTK to 200.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			SqlParameter[] parameterValues = 
			{
 				new SqlParameter("@TenTK", SqlDbType.NVarChar, 200), 
 				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4), 
 				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8), 
 				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4), 
 				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8), 
 				new SqlParameter("@MaTK", SqlDbType.NVarChar, 3), 
			};
			return parameterValues;
		}
		
		/// <summary>
		/// Order must match the indices in SaveTaiKhoan's update branch, with MaTK first.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] parameterValues = 
			{
 				new SqlParameter("@MaTK", SqlDbType.NVarChar, 3), 
 				new SqlParameter("@TenTK", SqlDbType.NVarChar, 200), 
 				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4), 
 				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4), 
 				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8), 
			};
			return parameterValues;
		}

		#endregion

	}
}
