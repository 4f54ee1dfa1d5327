/*
 * Maps rows of the LichSuTonKho stored procedures to LichSuTonKhoEntity objects and back, with
 * every call going through SqlHelper against SqlHelper.SQLConnectionString. The three readers and
 * GetLichSuTonKho share one mapping by column ordinal 0 to 11, so the procedures' select lists
 * must keep that order and those types. SaveLichSuTonKho picks insert or update from the key,
 * fills a fresh array from GetInsertParameters or GetUpdateParameters by fixed index, and copies
 * output values back into the entity it was given.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using BRAMETO.Common;
using BRAMETO.Entity;
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL 
{
	public class LichSuTonKhoDAO : ILichSuTonKho
	{
		#region Contants
		/// <summary>
		/// Every call runs these by name with CommandType.StoredProcedure, so the schema-qualified
		/// names must match procedures in the database.
		/// </summary>
		private const string SQL_LichSuTonKho_INSERT = "[dbo].usp_InsertLichSuTonKho";
		private const string SQL_LichSuTonKho_UPDATE = "[dbo].usp_UpdateLichSuTonKho";
		private const string SQL_LichSuTonKho_DELETE = "[dbo].usp_DeleteLichSuTonKho";
		private const string SQL_LichSuTonKho_SELECT = "[dbo].usp_SelectLichSuTonKho";
		private const string SQL_LichSuTonKho_SELECT_ALL = "[dbo].usp_SelectLichSuTonKhosAll";
		private const string SQL_LichSuTonKho_SELECT_DYNAMIC = "[dbo].usp_SelectLichSuTonKhosDynamic";
		private const string SQL_LichSuTonKho_DELETE_DYNAMIC = "[dbo].usp_DeleteLichSuTonKhosDynamic";
		#endregion
		
		#region CRUD Methods
		/// <summary>
		/// Get all records
		/// </summary>
		public IList<LichSuTonKhoEntity> SelectAll() 
		{
			IList<LichSuTonKhoEntity> tmpList = new List<LichSuTonKhoEntity>();
			// The null parameter array is cast to SqlParameter[] so the call binds to the array
			// overload; the using block disposes the reader once the loop ends or throws.
			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LichSuTonKho_SELECT_ALL, (SqlParameter[])null))
			{
				while(dr.Read())
				{
					LichSuTonKhoEntity entity = new LichSuTonKhoEntity();
					// Each column is read by ordinal with a typed getter, so a NULL column is
					// skipped and the property keeps its default, while a column of another type,
					// such as int where GetInt64 expects bigint, throws InvalidCastException.
					if(!dr.IsDBNull(0))
						entity.MaLSTK = dr.GetInt64(0);
					if(!dr.IsDBNull(1))
						entity.MaMH = dr.GetInt64(1);
					if(!dr.IsDBNull(2))
						entity.Thang = dr.GetString(2);
					if(!dr.IsDBNull(3))
						entity.MaKho = dr.GetInt32(3);
					if(!dr.IsDBNull(4))
						entity.DauKy = dr.GetDouble(4);
					if(!dr.IsDBNull(5))
						entity.Nhap = dr.GetDouble(5);
					if(!dr.IsDBNull(6))
						entity.Xuat = dr.GetDouble(6);
					if(!dr.IsDBNull(7))
						entity.CuoiKy = dr.GetDouble(7);
					if(!dr.IsDBNull(8))
						entity.MaNguoiTao = dr.GetInt32(8);
					if(!dr.IsDBNull(9))
						entity.NgayTao = dr.GetDateTime(9);
					if(!dr.IsDBNull(10))
						entity.MaNguoiSua = dr.GetInt32(10);
					if(!dr.IsDBNull(11))
						entity.NgaySua = dr.GetDateTime(11);
					// No rows gives an empty list, never null.
					tmpList.Add(entity);
				}
			}
			
			return tmpList;
		}
		
		/// <summary>
		/// Get records by dynamic query
		/// </summary>
		public IList<LichSuTonKhoEntity> SelectByCondition(string whereClause, string orderBy) 
		{
			IList<LichSuTonKhoEntity> tmpList = new List<LichSuTonKhoEntity>();
			SqlParameter[] arrParam = new SqlParameter[2];
			
			// The sizes cap what is sent: a where clause over 500 characters or an order-by over
			// 250 is cut to that length.
			arrParam[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			arrParam[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
			
			// A null argument stays a null Value rather than DBNull.Value, which ADO.NET treats as
			// not supplying the parameter, so the procedure then needs a default for it.
			arrParam[0].Value = whereClause;
			arrParam[1].Value = orderBy;
			

			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LichSuTonKho_SELECT_DYNAMIC, arrParam))
			{
				while(dr.Read())
				{
					LichSuTonKhoEntity entity = new LichSuTonKhoEntity();
					if(!dr.IsDBNull(0))
						entity.MaLSTK = dr.GetInt64(0);
					if(!dr.IsDBNull(1))
						entity.MaMH = dr.GetInt64(1);
					if(!dr.IsDBNull(2))
						entity.Thang = dr.GetString(2);
					if(!dr.IsDBNull(3))
						entity.MaKho = dr.GetInt32(3);
					if(!dr.IsDBNull(4))
						entity.DauKy = dr.GetDouble(4);
					if(!dr.IsDBNull(5))
						entity.Nhap = dr.GetDouble(5);
					if(!dr.IsDBNull(6))
						entity.Xuat = dr.GetDouble(6);
					if(!dr.IsDBNull(7))
						entity.CuoiKy = dr.GetDouble(7);
					if(!dr.IsDBNull(8))
						entity.MaNguoiTao = dr.GetInt32(8);
					if(!dr.IsDBNull(9))
						entity.NgayTao = dr.GetDateTime(9);
					if(!dr.IsDBNull(10))
						entity.MaNguoiSua = dr.GetInt32(10);
					if(!dr.IsDBNull(11))
						entity.NgaySua = dr.GetDateTime(11);
					tmpList.Add(entity);
				}
			}
			
			return tmpList;
		}
		
		/// <summary>
		/// Get table by dynamic query
		/// </summary>
		public DataSet SelectTableByCondition(string whereClause, string orderBy) 
		{
			SqlParameter[] arrParam = new SqlParameter[2];
			
			arrParam[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			arrParam[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
			
			arrParam[0].Value = whereClause;
			arrParam[1].Value = orderBy;

			// Runs the same dynamic procedure as SelectByCondition but returns the unmapped
			// DataSet, so callers see the raw columns and NULLs.
			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LichSuTonKho_SELECT_DYNAMIC, arrParam);
			
			return ds;
		}
		
		/// <summary>
		/// Get one record based on LichSuTonKho entity
		/// </summary>
		public LichSuTonKhoEntity GetLichSuTonKho(long maLSTK) 
		{
			// Created before the query, so an unknown key returns an entity with MaLSTK 0 and
			// default values instead of null; only the first row is read.
			LichSuTonKhoEntity entity = new LichSuTonKhoEntity();
			SqlParameter[] arrParam = new SqlParameter[1];
			arrParam[0] = new SqlParameter("@MaLSTK", SqlDbType.BigInt);
			arrParam[0].Value = maLSTK;
			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LichSuTonKho_SELECT, arrParam))
			{
				if (dr.Read())
				{
					if(!dr.IsDBNull(0))
						entity.MaLSTK = dr.GetInt64(0);
					if(!dr.IsDBNull(1))
						entity.MaMH = dr.GetInt64(1);
					if(!dr.IsDBNull(2))
						entity.Thang = dr.GetString(2);
					if(!dr.IsDBNull(3))
						entity.MaKho = dr.GetInt32(3);
					if(!dr.IsDBNull(4))
						entity.DauKy = dr.GetDouble(4);
					if(!dr.IsDBNull(5))
						entity.Nhap = dr.GetDouble(5);
					if(!dr.IsDBNull(6))
						entity.Xuat = dr.GetDouble(6);
					if(!dr.IsDBNull(7))
						entity.CuoiKy = dr.GetDouble(7);
					if(!dr.IsDBNull(8))
						entity.MaNguoiTao = dr.GetInt32(8);
					if(!dr.IsDBNull(9))
						entity.NgayTao = dr.GetDateTime(9);
					if(!dr.IsDBNull(10))
						entity.MaNguoiSua = dr.GetInt32(10);
					if(!dr.IsDBNull(11))
						entity.NgaySua = dr.GetDateTime(11);
				}
			}
			return entity;
		}
		
		/// <summary>
		/// Delete one record based on LichSuTonKho entity
		/// </summary>
		public void DeleteLichSuTonKho(long maLSTK) 
		{
			SqlParameter[] arrParam = new SqlParameter[1];
			arrParam[0] = new SqlParameter("@MaLSTK", SqlDbType.BigInt);
			arrParam[0].Value = maLSTK;
			
			// The affected-row count is discarded, so this method gives no sign whether a row
			// matched.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LichSuTonKho_DELETE, arrParam);
		}
		
		/// <summary>
		/// Delete records based on dynamic query
		/// </summary>
		public void DeleteLichSuTonKhoByCondition(string whereClause) 
		{
			SqlParameter[] arrParam = new SqlParameter[1];
			
			arrParam[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			arrParam[0].Value = whereClause;
			
			// The condition text goes to the delete procedure as is, with the same 500-character
			// limit as the select methods.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LichSuTonKho_DELETE_DYNAMIC, arrParam);
		}

		/// <summary>
		/// Save/update entity
		/// </summary>
		public LichSuTonKhoEntity SaveLichSuTonKho(LichSuTonKhoEntity entity)
		{
			// Same reference as the argument, so the output values below are written into the
			// caller's own object.
			LichSuTonKhoEntity returnValue = entity;
			SqlParameter[] arrParam;
             
			// A key of 0, the default of a new entity, means insert; any other value updates that
			// row. After an insert the key is filled from the output, so saving the same object
			// again takes the update path.
			if (entity.MaLSTK == 0)
			{
				arrParam = GetInsertParameters();

				arrParam[0].Value = entity.MaMH;
				arrParam[1].Value = entity.Thang;
				arrParam[2].Value = entity.MaKho;
				arrParam[3].Value = entity.DauKy;
				arrParam[4].Value = entity.Nhap;
				arrParam[5].Value = entity.Xuat;
				arrParam[6].Value = entity.CuoiKy;
				arrParam[7].Value = entity.MaNguoiTao;
				// NgayTao, NgaySua and MaLSTK come back from the procedure, so whatever the entity
				// holds for them is not sent on insert.
				arrParam[8].Direction = ParameterDirection.Output;
				arrParam[9].Value = entity.MaNguoiSua;
				arrParam[10].Direction = ParameterDirection.Output;
				arrParam[11].Direction = ParameterDirection.Output;
				
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LichSuTonKho_INSERT, arrParam);
				// Read only after execution, when output values are available; the casts need the
				// procedure to set all three, since an unset output comes back as DBNull.
				returnValue.NgayTao = (System.DateTime) arrParam[8].Value;
				returnValue.NgaySua = (System.DateTime) arrParam[10].Value;
				returnValue.MaLSTK = (System.Int64) arrParam[11].Value;
			}
			else
			{
				// Update sends the key first and omits NgayTao, so the creation time is left to
				// the procedure; only NgaySua is read back.
				arrParam = GetUpdateParameters();
				
				arrParam[0].Value = entity.MaLSTK;
				arrParam[1].Value = entity.MaMH;
				arrParam[2].Value = entity.Thang;
				arrParam[3].Value = entity.MaKho;
				arrParam[4].Value = entity.DauKy;
				arrParam[5].Value = entity.Nhap;
				arrParam[6].Value = entity.Xuat;
				arrParam[7].Value = entity.CuoiKy;
				arrParam[8].Value = entity.MaNguoiTao;
				arrParam[9].Value = entity.MaNguoiSua;
				arrParam[10].Direction = ParameterDirection.Output;
				
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_LichSuTonKho_UPDATE, arrParam);
				returnValue.NgaySua = (System.DateTime) arrParam[10].Value;
			}
			return returnValue;
		}
		
		/// <summary>
		/// Get parameters
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			// A fresh array is built per call, so Direction and Value set by one save never carry
			// over to the next; this index order is the one SaveLichSuTonKho fills by position.
			SqlParameter[] arrParam = new SqlParameter[12];

			arrParam[0] = new SqlParameter("@MaMH", SqlDbType.BigInt, 8);
			// Char of size 6: a longer Thang is cut to six characters when sent.
			arrParam[1] = new SqlParameter("@Thang", SqlDbType.Char, 6);
			arrParam[2] = new SqlParameter("@MaKho", SqlDbType.Int, 4);
			arrParam[3] = new SqlParameter("@DauKy", SqlDbType.Float, 8);
			arrParam[4] = new SqlParameter("@Nhap", SqlDbType.Float, 8);
			arrParam[5] = new SqlParameter("@Xuat", SqlDbType.Float, 8);
			arrParam[6] = new SqlParameter("@CuoiKy", SqlDbType.Float, 8);
			arrParam[7] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
			arrParam[8] = new SqlParameter("@NgayTao", SqlDbType.DateTime, 8);
			arrParam[9] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
			arrParam[10] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);
			arrParam[11] = new SqlParameter("@MaLSTK", SqlDbType.BigInt, 8);
			return arrParam;
		}
		
		/// <summary>
		/// Get parameters
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			// Eleven entries: the key moves to index 0 as an input and NgayTao is absent, so every
			// later index differs from the insert array.
			SqlParameter[] arrParam = new SqlParameter[11];

			arrParam[0] = new SqlParameter("@MaLSTK", SqlDbType.BigInt, 8);
			arrParam[1] = new SqlParameter("@MaMH", SqlDbType.BigInt, 8);
			arrParam[2] = new SqlParameter("@Thang", SqlDbType.Char, 6);
			arrParam[3] = new SqlParameter("@MaKho", SqlDbType.Int, 4);
			arrParam[4] = new SqlParameter("@DauKy", SqlDbType.Float, 8);
			arrParam[5] = new SqlParameter("@Nhap", SqlDbType.Float, 8);
			arrParam[6] = new SqlParameter("@Xuat", SqlDbType.Float, 8);
			arrParam[7] = new SqlParameter("@CuoiKy", SqlDbType.Float, 8);
			arrParam[8] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
			arrParam[9] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
			arrParam[10] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);
			return arrParam;
		}
		#endregion
	}
}
