/*
 * Reads and writes TuyenNV rows through SQL Server stored procedures, mapping nine columns onto
 * TuyenNVEntity by ordinal: a bigint key, two int ids, a TuNgay to DenNgay date range and four
 * audit fields. The list and single-row reads share one column order and leave a property at its
 * default where its column is DBNull. SaveTuyenNV inserts when MaTuyenNV is 0 and updates
 * otherwise. It fills a fresh parameter array by index and takes the server-set dates, and on
 * insert the new key, from output parameters. Condition-based reads and deletes pass the caller's
 * text to the dynamic procedures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using BRAMETO.Entity;
using SqlHelper = BRAMETO.Common.SqlHelper;
using BRAMETO.IDAL;


namespace BRAMETO.SQLServerDAL
{
	public class TuyenNVDAO : ITuyenNV
	{
		private const String SQL_TuyenNV_INSERT = "[dbo].usp_InsertTuyenNV";
		private const String SQL_TuyenNV_UPDATE = "[dbo].usp_UpdateTuyenNV";
		private const String SQL_TuyenNV_DELETE = "[dbo].usp_DeleteTuyenNV";
		private const String SQL_TuyenNV_SELECT = "[dbo].usp_SelectTuyenNV";
		private const String SQL_TuyenNV_SELECT_ALL = "[dbo].usp_SelectTuyenNVsAll";
		private const String SQL_TuyenNV_SELECT_DYNAMIC = "[dbo].usp_SelectTuyenNVsDynamic";
		private const String SQL_TuyenNV_DELETE_DYNAMIC = "[dbo].usp_DeleteTuyenNVsDynamic";
		
		public IList<TuyenNVEntity> SelectAll()
		{
			IList<TuyenNVEntity> listTuyenNV = new List<TuyenNVEntity>();
			// The null is cast to SqlParameter[] so the call binds to the overload taking a
			// parameter array; the procedure receives no parameters.
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TuyenNV_SELECT_ALL, (SqlParameter[])null))
			{
				while (reader.Read())
				{
					TuyenNVEntity tuyenNV = new TuyenNVEntity();
					// Ordinals 0 to 8 must follow the procedure's select order, with the date
					// range at 3 and 4 and the audit fields at 5 to 8. GetInt64 at 0 needs a
					// bigint column, and GetInt32 at 1 and 2 needs int.
					if (!reader.IsDBNull(0)) tuyenNV.MaTuyenNV = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) tuyenNV.MaTuyen = reader.GetInt32(1);
					if (!reader.IsDBNull(2)) tuyenNV.MaNV = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) tuyenNV.TuNgay = reader.GetDateTime(3);
					if (!reader.IsDBNull(4)) tuyenNV.DenNgay = reader.GetDateTime(4);
					if (!reader.IsDBNull(5)) tuyenNV.MaNguoiTao = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) tuyenNV.NgayTao = reader.GetDateTime(6);
					if (!reader.IsDBNull(7)) tuyenNV.MaNguoiSua = reader.GetInt32(7);
					if (!reader.IsDBNull(8)) tuyenNV.NgaySua = reader.GetDateTime(8);
					listTuyenNV.Add(tuyenNV);
				}
			}
			return listTuyenNV;
		}
		
		public IList<TuyenNVEntity> SelectByCondition(String whereClause, String orderBy)
		{
			IList<TuyenNVEntity> listTuyenNV = new List<TuyenNVEntity>();
			// The where and order texts are sent as NVarChar 500 and 250, the same pair that
			// SelectTableByCondition uses.
			SqlParameter[] parameterValues = 
			{  
  				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),  
  				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250),  
			};
			parameterValues[0].Value = whereClause;
			parameterValues[1].Value = orderBy;
			
			using(SqlDataReader reader = SqlHelper.ExecuteReader (SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TuyenNV_SELECT_DYNAMIC, parameterValues))
			{
				while (reader.Read())
				{
					TuyenNVEntity tuyenNV = new TuyenNVEntity();
					if (!reader.IsDBNull(0)) tuyenNV.MaTuyenNV = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) tuyenNV.MaTuyen = reader.GetInt32(1);
					if (!reader.IsDBNull(2)) tuyenNV.MaNV = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) tuyenNV.TuNgay = reader.GetDateTime(3);
					if (!reader.IsDBNull(4)) tuyenNV.DenNgay = reader.GetDateTime(4);
					if (!reader.IsDBNull(5)) tuyenNV.MaNguoiTao = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) tuyenNV.NgayTao = reader.GetDateTime(6);
					if (!reader.IsDBNull(7)) tuyenNV.MaNguoiSua = reader.GetInt32(7);
					if (!reader.IsDBNull(8)) tuyenNV.NgaySua = reader.GetDateTime(8);
					listTuyenNV.Add(tuyenNV);
				}
			}
			return listTuyenNV;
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
			
			DataSet dataSet = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TuyenNV_SELECT_DYNAMIC, parameterValues);
			// Returns the dynamic procedure's DataSet without mapping, so callers read its tables
			// directly rather than getting entities.
			return dataSet;
		}
		
		public TuyenNVEntity GetTuyenNV(Int64 maTuyenNV)
		{
			// Created before the query, so a missing key returns an entity with MaTuyenNV 0 rather
			// than null.
			TuyenNVEntity tuyenNV = new TuyenNVEntity();
			SqlParameter[] parameterValues = { new SqlParameter("@MaTuyenNV", SqlDbType.BigInt) };
			parameterValues[0].Value = maTuyenNV;
			using(SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TuyenNV_SELECT, parameterValues))
			{
				if (reader.Read())
				{
					if (!reader.IsDBNull(0)) tuyenNV.MaTuyenNV = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) tuyenNV.MaTuyen = reader.GetInt32(1);
					if (!reader.IsDBNull(2)) tuyenNV.MaNV = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) tuyenNV.TuNgay = reader.GetDateTime(3);
					if (!reader.IsDBNull(4)) tuyenNV.DenNgay = reader.GetDateTime(4);
					if (!reader.IsDBNull(5)) tuyenNV.MaNguoiTao = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) tuyenNV.NgayTao = reader.GetDateTime(6);
					if (!reader.IsDBNull(7)) tuyenNV.MaNguoiSua = reader.GetInt32(7);
					if (!reader.IsDBNull(8)) tuyenNV.NgaySua = reader.GetDateTime(8);
				}
			}
			return tuyenNV;
			}
		
		public void DeleteTuyenNV(Int64 maTuyenNV)
		{
			// Deletes by the bigint key and returns nothing, so a key with no row looks the same
			// to the caller as a successful delete.
			SqlParameter[] parameterValues = { new SqlParameter("@MaTuyenNV", SqlDbType.BigInt) };
			parameterValues[0].Value = maTuyenNV;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TuyenNV_DELETE, parameterValues);
		}
		
		public void DeleteTuyenNVByCondition(String whereClause)
		{
			// Only a where text of up to 500 characters is passed; deletes take no order
			// parameter.
			SqlParameter[] parameterValues = { new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500) };
			parameterValues[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TuyenNV_DELETE_DYNAMIC, parameterValues);
		}
		
		public TuyenNVEntity SaveTuyenNV(TuyenNVEntity entity)
		{
			TuyenNVEntity ret = entity;
			SqlParameter[] parameterValues;
			// A key of 0 marks an unsaved assignment: an entity with MaTuyenNV 0 is inserted and
			// comes back holding the key from output 8, so saving it again updates that row.
			if (entity.MaTuyenNV == 0)
			{
				// Insert indices: 0 MaTuyen, 1 MaNV, 2 TuNgay, 3 DenNgay, 4 creator and 6 modifier
				// are inputs; 5 NgayTao, 7 NgaySua and 8 MaTuyenNV are outputs.
				parameterValues = GetInsertParameters();
				parameterValues[0].Value = entity.MaTuyen;
				parameterValues[1].Value = entity.MaNV;
				parameterValues[2].Value = entity.TuNgay;
				parameterValues[3].Value = entity.DenNgay;
				parameterValues[4].Value = entity.MaNguoiTao;
				parameterValues[5].Direction = ParameterDirection.Output;
				parameterValues[6].Value = entity.MaNguoiSua;
				parameterValues[7].Direction = ParameterDirection.Output;
				parameterValues[8].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TuyenNV_INSERT, parameterValues);				
				// These are unboxing casts, so a NULL output would arrive as DBNull and make the
				// cast throw InvalidCastException.
				ret.NgayTao = (DateTime)parameterValues[5].Value;
				ret.NgaySua = (DateTime)parameterValues[7].Value;
				ret.MaTuyenNV = (Int64)parameterValues[8].Value;
			}
			else
			{
				// The update puts the key first at 0, omits NgayTao, and has NgaySua at 7 as its
				// only output; the date range can be changed here.
				parameterValues = GetUpdateParameters();
				parameterValues[0].Value = entity.MaTuyenNV;
				parameterValues[1].Value = entity.MaTuyen;
				parameterValues[2].Value = entity.MaNV;
				parameterValues[3].Value = entity.TuNgay;
				parameterValues[4].Value = entity.DenNgay;
				parameterValues[5].Value = entity.MaNguoiTao;
				parameterValues[6].Value = entity.MaNguoiSua;
				parameterValues[7].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TuyenNV_UPDATE, parameterValues);
				// NgayTao and the key on the entity are left as passed.
				ret.NgaySua = (DateTime)parameterValues[7].Value;
			}
			return ret;
		}
		
		#region Private Utility Methods
		
		/// <summary>
		/// Array order is the index contract for SaveTuyenNV's insert branch, and building a new
		/// array per call keeps parameters from being shared between commands.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			SqlParameter[] parameterValues = 
			{
 				new SqlParameter("@MaTuyen", SqlDbType.Int, 4), 
 				new SqlParameter("@MaNV", SqlDbType.Int, 4), 
 				new SqlParameter("@TuNgay", SqlDbType.DateTime, 8), 
 				new SqlParameter("@DenNgay", SqlDbType.DateTime, 8), 
 				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4), 
 				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8), 
 				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4), 
 				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8), 
 				new SqlParameter("@MaTuyenNV", SqlDbType.BigInt, 8), 
			};
			return parameterValues;
		}
		
		/// <summary>
		/// Eight parameters, key first, in the order the update branch fills them.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] parameterValues = 
			{
 				new SqlParameter("@MaTuyenNV", SqlDbType.BigInt, 8), 
 				new SqlParameter("@MaTuyen", SqlDbType.Int, 4), 
 				new SqlParameter("@MaNV", SqlDbType.Int, 4), 
 				new SqlParameter("@TuNgay", SqlDbType.DateTime, 8), 
 				new SqlParameter("@DenNgay", SqlDbType.DateTime, 8), 
 				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4), 
 				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4), 
 				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8), 
			};
			return parameterValues;
		}

		#endregion

	}
}
