/*
 * Moves LockEntity objects to and from the Lock stored procedures through SqlHelper, using the
 * shared SqlHelper.SQLConnectionString. SelectAll, SelectByCondition and GetLock map columns 0 to
 * 9 by ordinal into the same ten properties, so the procedures must return them in that order and
 * with matching types. SaveLock inserts when MaLock is 0 and updates otherwise, binding values by
 * array index and writing output parameters back into the entity passed in.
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
	public class LockDAO : ILock
	{
		#region Contants
		/// <summary>
		/// Executed by name as stored procedures; the dynamic pair take caller-built where and
		/// order-by text.
		/// </summary>
		private const string SQL_Lock_INSERT = "[dbo].usp_InsertLock";
		private const string SQL_Lock_UPDATE = "[dbo].usp_UpdateLock";
		private const string SQL_Lock_DELETE = "[dbo].usp_DeleteLock";
		private const string SQL_Lock_SELECT = "[dbo].usp_SelectLock";
		private const string SQL_Lock_SELECT_ALL = "[dbo].usp_SelectLocksAll";
		private const string SQL_Lock_SELECT_DYNAMIC = "[dbo].usp_SelectLocksDynamic";
		private const string SQL_Lock_DELETE_DYNAMIC = "[dbo].usp_DeleteLocksDynamic";
		#endregion
		
		#region CRUD Methods
		/// <summary>
		/// Get all records
		/// </summary>
		public IList<LockEntity> SelectAll() 
		{
			IList<LockEntity> tmpList = new List<LockEntity>();
			// The reader is disposed by the using block, which also closes it if mapping a row
			// throws.
			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Lock_SELECT_ALL, (SqlParameter[])null))
			{
				while(dr.Read())
				{
					LockEntity entity = new LockEntity();
					if(!dr.IsDBNull(0))
						entity.MaLock = dr.GetInt64(0);
					if(!dr.IsDBNull(1))
						entity.TenLock = dr.GetString(1);
					// MaModuleLock and Active are read with GetInt32, so the columns must be int;
					// a NULL leaves the property at its default.
					if(!dr.IsDBNull(2))
						entity.MaModuleLock = dr.GetInt32(2);
					// TuNgay and DenNgay are copied as stored; nothing here checks that one
					// precedes the other.
					if(!dr.IsDBNull(3))
						entity.TuNgay = dr.GetDateTime(3);
					if(!dr.IsDBNull(4))
						entity.DenNgay = dr.GetDateTime(4);
					if(!dr.IsDBNull(5))
						entity.Active = dr.GetInt32(5);
					if(!dr.IsDBNull(6))
						entity.MaNguoiTao = dr.GetInt32(6);
					if(!dr.IsDBNull(7))
						entity.NgayTao = dr.GetDateTime(7);
					if(!dr.IsDBNull(8))
						entity.MaNguoiSua = dr.GetInt32(8);
					if(!dr.IsDBNull(9))
						entity.NgaySua = dr.GetDateTime(9);
					// An empty result returns an empty list.
					tmpList.Add(entity);
				}
			}
			
			return tmpList;
		}
		
		/// <summary>
		/// Get records by dynamic query
		/// </summary>
		public IList<LockEntity> SelectByCondition(string whereClause, string orderBy) 
		{
			IList<LockEntity> tmpList = new List<LockEntity>();
			SqlParameter[] arrParam = new SqlParameter[2];
			
			// The sizes cap the text sent: 500 characters of condition and 250 of ordering, with
			// longer input cut.
			arrParam[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			arrParam[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
			
			arrParam[0].Value = whereClause;
			arrParam[1].Value = orderBy;
			

			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Lock_SELECT_DYNAMIC, arrParam))
			{
				while(dr.Read())
				{
					LockEntity entity = new LockEntity();
					if(!dr.IsDBNull(0))
						entity.MaLock = dr.GetInt64(0);
					if(!dr.IsDBNull(1))
						entity.TenLock = dr.GetString(1);
					if(!dr.IsDBNull(2))
						entity.MaModuleLock = dr.GetInt32(2);
					if(!dr.IsDBNull(3))
						entity.TuNgay = dr.GetDateTime(3);
					if(!dr.IsDBNull(4))
						entity.DenNgay = dr.GetDateTime(4);
					if(!dr.IsDBNull(5))
						entity.Active = dr.GetInt32(5);
					if(!dr.IsDBNull(6))
						entity.MaNguoiTao = dr.GetInt32(6);
					if(!dr.IsDBNull(7))
						entity.NgayTao = dr.GetDateTime(7);
					if(!dr.IsDBNull(8))
						entity.MaNguoiSua = dr.GetInt32(8);
					if(!dr.IsDBNull(9))
						entity.NgaySua = dr.GetDateTime(9);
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

			// Same procedure and parameters as SelectByCondition, but the DataSet is returned
			// unmapped, NULLs included.
			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Lock_SELECT_DYNAMIC, arrParam);
			
			return ds;
		}
		
		/// <summary>
		/// Get one record based on Lock entity
		/// </summary>
		public LockEntity GetLock(long maLock) 
		{
			// Returned even when no row matches, so callers must test MaLock for 0 rather than
			// null to detect a missing lock.
			LockEntity entity = new LockEntity();
			SqlParameter[] arrParam = new SqlParameter[1];
			arrParam[0] = new SqlParameter("@MaLock", SqlDbType.BigInt);
			arrParam[0].Value = maLock;
			// Only the first row is mapped; any further rows from the procedure are ignored.
			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Lock_SELECT, arrParam))
			{
				if (dr.Read())
				{
					if(!dr.IsDBNull(0))
						entity.MaLock = dr.GetInt64(0);
					if(!dr.IsDBNull(1))
						entity.TenLock = dr.GetString(1);
					if(!dr.IsDBNull(2))
						entity.MaModuleLock = dr.GetInt32(2);
					if(!dr.IsDBNull(3))
						entity.TuNgay = dr.GetDateTime(3);
					if(!dr.IsDBNull(4))
						entity.DenNgay = dr.GetDateTime(4);
					if(!dr.IsDBNull(5))
						entity.Active = dr.GetInt32(5);
					if(!dr.IsDBNull(6))
						entity.MaNguoiTao = dr.GetInt32(6);
					if(!dr.IsDBNull(7))
						entity.NgayTao = dr.GetDateTime(7);
					if(!dr.IsDBNull(8))
						entity.MaNguoiSua = dr.GetInt32(8);
					if(!dr.IsDBNull(9))
						entity.NgaySua = dr.GetDateTime(9);
				}
			}
			return entity;
		}
		
		/// <summary>
		/// Delete one record based on Lock entity
		/// </summary>
		public void DeleteLock(long maLock) 
		{
			SqlParameter[] arrParam = new SqlParameter[1];
			arrParam[0] = new SqlParameter("@MaLock", SqlDbType.BigInt);
			arrParam[0].Value = maLock;
			
			// The row count from ExecuteNonQuery is dropped, so a key with no row gives no error
			// from this method.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Lock_DELETE, arrParam);
		}
		
		/// <summary>
		/// Delete records based on dynamic query
		/// </summary>
		public void DeleteLockByCondition(string whereClause) 
		{
			SqlParameter[] arrParam = new SqlParameter[1];
			
			arrParam[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			// The condition is sent unchanged to the delete procedure, capped at 500 characters
			// like the select methods.
			arrParam[0].Value = whereClause;
			
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Lock_DELETE_DYNAMIC, arrParam);
		}

		/// <summary>
		/// Save/update entity
		/// </summary>
		public LockEntity SaveLock(LockEntity entity)
		{
			// Alias of the argument: the outputs below update the caller's object in place.
			LockEntity returnValue = entity;
			SqlParameter[] arrParam;
             
			// A zero key, as on a newly constructed entity, means insert; for example, a new lock
			// saved once gets its key from @MaLock, and a second save then runs the update
			// procedure.
			if (entity.MaLock == 0)
			{
				arrParam = GetInsertParameters();

				arrParam[0].Value = entity.TenLock;
				arrParam[1].Value = entity.MaModuleLock;
				arrParam[2].Value = entity.TuNgay;
				arrParam[3].Value = entity.DenNgay;
				arrParam[4].Value = entity.Active;
				arrParam[5].Value = entity.MaNguoiTao;
				// Indexes 6, 8 and 9 are outputs, so the entity's NgayTao, NgaySua and MaLock are
				// not sent on insert.
				arrParam[6].Direction = ParameterDirection.Output;
				arrParam[7].Value = entity.MaNguoiSua;
				arrParam[8].Direction = ParameterDirection.Output;
				arrParam[9].Direction = ParameterDirection.Output;
				
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Lock_INSERT, arrParam);
				// These casts run after execution and expect the procedure to assign every output;
				// an unassigned one arrives as DBNull and cannot be cast.
				returnValue.NgayTao = (System.DateTime) arrParam[6].Value;
				returnValue.NgaySua = (System.DateTime) arrParam[8].Value;
				returnValue.MaLock = (System.Int64) arrParam[9].Value;
			}
			else
			{
				// The update array puts MaLock first as an input and has no NgayTao, so only
				// NgaySua comes back.
				arrParam = GetUpdateParameters();
				
				arrParam[0].Value = entity.MaLock;
				arrParam[1].Value = entity.TenLock;
				arrParam[2].Value = entity.MaModuleLock;
				arrParam[3].Value = entity.TuNgay;
				arrParam[4].Value = entity.DenNgay;
				arrParam[5].Value = entity.Active;
				arrParam[6].Value = entity.MaNguoiTao;
				arrParam[7].Value = entity.MaNguoiSua;
				// NgaySua is the only output on update; whatever NgaySua the entity held is
				// overwritten by it.
				arrParam[8].Direction = ParameterDirection.Output;
				
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Lock_UPDATE, arrParam);
				returnValue.NgaySua = (System.DateTime) arrParam[8].Value;
			}
			return returnValue;
		}
		
		/// <summary>
		/// Get parameters
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			// Ten parameters in the exact order SaveLock indexes; inserting or reordering one
			// means changing every index used there.
			SqlParameter[] arrParam = new SqlParameter[10];

			// NVarChar 200: a TenLock longer than 200 characters is cut when sent.
			arrParam[0] = new SqlParameter("@TenLock", SqlDbType.NVarChar, 200);
			arrParam[1] = new SqlParameter("@MaModuleLock", SqlDbType.Int, 4);
			arrParam[2] = new SqlParameter("@TuNgay", SqlDbType.DateTime, 8);
			arrParam[3] = new SqlParameter("@DenNgay", SqlDbType.DateTime, 8);
			arrParam[4] = new SqlParameter("@Active", SqlDbType.Int, 4);
			arrParam[5] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
			arrParam[6] = new SqlParameter("@NgayTao", SqlDbType.DateTime, 8);
			arrParam[7] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
			arrParam[8] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);
			arrParam[9] = new SqlParameter("@MaLock", SqlDbType.BigInt, 8);
			return arrParam;
		}
		
		/// <summary>
		/// Get parameters
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			// Nine parameters; each save gets a new array, so output directions from a previous
			// call never linger.
			SqlParameter[] arrParam = new SqlParameter[9];

			arrParam[0] = new SqlParameter("@MaLock", SqlDbType.BigInt, 8);
			arrParam[1] = new SqlParameter("@TenLock", SqlDbType.NVarChar, 200);
			arrParam[2] = new SqlParameter("@MaModuleLock", SqlDbType.Int, 4);
			arrParam[3] = new SqlParameter("@TuNgay", SqlDbType.DateTime, 8);
			arrParam[4] = new SqlParameter("@DenNgay", SqlDbType.DateTime, 8);
			arrParam[5] = new SqlParameter("@Active", SqlDbType.Int, 4);
			arrParam[6] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
			arrParam[7] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
			arrParam[8] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);
			return arrParam;
		}
		#endregion
	}
}
