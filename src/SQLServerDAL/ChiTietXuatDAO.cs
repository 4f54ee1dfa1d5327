/*
 * Maps rows of the ChiTietXuat table to ChiTietXuatEntity objects and back, using only stored
 * procedures named in the constants below. Save methods choose insert or update from the entity
 * key, fill parameters from GetInsertParameters or GetUpdateParameters by position, and copy
 * output values back onto the same entity. Methods ending in Transaction run on a caller's open
 * connection and transaction; the rest go through SqlHelper with SqlHelper.SQLConnectionString.
 * Readers map columns by ordinal, so every select procedure must return the same eight columns in
 * the same order.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Collections;
using BRAMETO.IDAL;
using BRAMETO.Entity;
using BRAMETO.Common;

#endregion

namespace BRAMETO.SQLServerDAL
{
	/// <summary>
	/// The SQL Server 2005 implementation of the <see cref="IChiTietXuat"/> interface.
	/// </summary>
	public class ChiTietXuatDAO : IChiTietXuat
	{
		#region SQL Statements

		/// <summary>
		/// Names of the stored procedures; each public method picks one of these and always runs it
		/// as CommandType.StoredProcedure.
		/// </summary>
		private const string SQL_ChiTietXuat_INSERT = "[dbo].usp_InsertChiTietXuat";
		private const string SQL_ChiTietXuat_UPDATE = "[dbo].usp_UpdateChiTietXuat";
		private const string SQL_ChiTietXuat_DELETE = "[dbo].usp_DeleteChiTietXuat";
		private const string SQL_ChiTietXuat_SELECT = "[dbo].usp_SelectChiTietXuat";
		private const string SQL_ChiTietXuat_SELECT_ALL = "[dbo].usp_SelectChiTietXuatsAll";
		private const string SQL_ChiTietXuat_SELECT_DYNAMIC = "[dbo].usp_SelectChiTietXuatsDynamic";
		private const string SQL_ChiTietXuat_DELETE_DYNAMIC = "[dbo].usp_DeleteChiTietXuatsDynamic";

		#endregion



		#region IChiTietXuat Members

		#region SaveChiTietXuatList (transactialed)

		/// <summary>
		/// Add new and update records
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="con">Connection</param>
		/// <param name="ts">Transaction</param>
		/// <returns></returns>
		public ChiTietXuatEntity SaveChiTietXuatTransaction(ChiTietXuatEntity entity, SqlConnection con, SqlTransaction ts)
		{
			// This copies the reference, not the object, so the output values written below change
			// the caller's entity as well as the returned one.
			ChiTietXuatEntity updatedEntity = entity;
			SqlParameter[] sqlParams;
			SqlCommand cmd;
			// A key of 0 means the row is new and is inserted; any other value, negative ones
			// included, is sent as an update of that key.
			if (entity.MaChiTietXuat == 0)
			{
				// Indexes here follow the order in GetInsertParameters: 0 MaXuat, 1 MaMH, 2 SL, 3
				// MaNguoiTao, 4 NgayTao, 5 MaNguoiSua, 6 NgaySua, 7 MaChiTietXuat.
				sqlParams = GetInsertParameters();
				sqlParams[0].Value = entity.MaXuat;
				sqlParams[1].Value = entity.MaMH;
				sqlParams[2].Value = entity.SL;
				sqlParams[3].Value = entity.MaNguoiTao;
				// NgayTao, NgaySua and the new key are filled in by the procedure, so they are
				// marked as outputs and their entity values are not sent.
				sqlParams[4].Direction = ParameterDirection.Output;
				sqlParams[5].Value = entity.MaNguoiSua;
				sqlParams[6].Direction = ParameterDirection.Output;
				sqlParams[7].Direction = ParameterDirection.Output;
				// The command uses the caller's connection and transaction, so con must already be
				// open and the caller decides on commit or rollback.
				cmd = new SqlCommand(ChiTietXuatDAO.SQL_ChiTietXuat_INSERT,con,ts);
				cmd.Parameters.AddRange(sqlParams);
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.ExecuteNonQuery();
				// Outputs hold their values only after ExecuteNonQuery returns; if the procedure
				// leaves one unset it comes back as DBNull and these casts throw.
				updatedEntity.NgayTao = (System.DateTime) sqlParams[4].Value;
				updatedEntity.NgaySua = (System.DateTime) sqlParams[6].Value;
				updatedEntity.MaChiTietXuat = (System.Int64) sqlParams[7].Value;
			}
			else
			{
				// Indexes follow GetUpdateParameters: 0 is the key, 1 to 5 are inputs, and 6
				// NgaySua is the only output; NgayTao is not sent, so an update never changes it.
				sqlParams = GetUpdateParameters();
				sqlParams[0].Value = entity.MaChiTietXuat;
				sqlParams[1].Value = entity.MaXuat;
				sqlParams[2].Value = entity.MaMH;
				sqlParams[3].Value = entity.SL;
				sqlParams[4].Value = entity.MaNguoiTao;
				sqlParams[5].Value = entity.MaNguoiSua;
				sqlParams[6].Direction = ParameterDirection.Output;
				cmd = new SqlCommand(ChiTietXuatDAO.SQL_ChiTietXuat_UPDATE,con,ts);
				cmd.Parameters.AddRange(sqlParams);
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.ExecuteNonQuery();
				// Only NgaySua is refreshed; NgayTao keeps whatever value the entity already held.
				updatedEntity.NgaySua = (System.DateTime) sqlParams[6].Value;
			}
			return updatedEntity;
		}
		#endregion

		#region DeleteChiTietXuatList (transactialed)

		/// <summary>
		/// This method uses dynamic SQL to delete a set of records from the ChiTietXuat table.
		/// </summary>
		/// <param name="whereClause">Sql parameters for deleting dynamic records</param>
		public void DeleteChiTietXuatByConditionTransaction(string whereClause,SqlConnection con,SqlTransaction ts)
		{
			 
			// The where text goes to the procedure as one NVarChar(4000) value; because Size is
			// set, SqlClient truncates a longer string before sending it.
			SqlParameter[] sqlParams = new SqlParameter[]
				{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 4000)					};

			sqlParams[0].Value = whereClause;

			// Runs inside the caller's transaction, so the delete is undone if the caller rolls
			// back.
			SqlCommand cmd = new SqlCommand(ChiTietXuatDAO.SQL_ChiTietXuat_DELETE_DYNAMIC,con,ts);
			cmd.Parameters.AddRange(sqlParams);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.ExecuteNonQuery();
		}
		#endregion

		#region DeleteChiTietXuat (transactialed)

		/// <summary>
		/// This method deletes a record from the ChiTietXuat table.
		/// </summary>
		/// <param name="maChiTietXuat">key field to delete an entity.</param>
		public void DeleteChiTietXuatTransaction(System.Int64 maChiTietXuat,SqlConnection con,SqlTransaction ts)
		{
			 
			// Deletes by key within the caller's transaction; a key with no matching row simply
			// affects nothing here.
			SqlParameter[] sqlParams = new SqlParameter[]
				{
					new SqlParameter("@MaChiTietXuat", SqlDbType.BigInt)					};

			sqlParams[0].Value = maChiTietXuat;

			SqlCommand cmd = new SqlCommand(ChiTietXuatDAO.SQL_ChiTietXuat_DELETE,con,ts);
			cmd.Parameters.AddRange(sqlParams);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.ExecuteNonQuery();
		}
		#endregion

		#region SelectChiTietXuats (Select all)

		/// <summary>
		/// This method selects all records from the ChiTietXuat table and returns IList.
		/// </summary>
		public IList<ChiTietXuatEntity> SelectAll()
		{
			// Stays empty and is still returned, never null, when the procedure yields no rows.
			IList<ChiTietXuatEntity> entityList = new List<ChiTietXuatEntity>();

			// The using block disposes the reader once the loop ends or an exception is thrown.
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, ChiTietXuatDAO.SQL_ChiTietXuat_SELECT_ALL))
			{
				while (rdr.Read())
				{
                    ChiTietXuatEntity entity = new ChiTietXuatEntity();
					// Columns are read by position 0 to 7, not by name; a NULL column leaves the
					// entity's default value, for example 0 or DateTime.MinValue.
					if (!rdr.IsDBNull(0)) entity.MaChiTietXuat = rdr.GetInt64(0);
					if (!rdr.IsDBNull(1)) entity.MaXuat = rdr.GetInt64(1);
					if (!rdr.IsDBNull(2)) entity.MaMH = rdr.GetInt64(2);
					// SQL float maps to GetDouble and int to GetInt32; changing a column's type in
					// the procedure makes these typed getters throw.
					if (!rdr.IsDBNull(3)) entity.SL = rdr.GetDouble(3);
					if (!rdr.IsDBNull(4)) entity.MaNguoiTao = rdr.GetInt32(4);
					if (!rdr.IsDBNull(5)) entity.NgayTao = rdr.GetDateTime(5);
					if (!rdr.IsDBNull(6)) entity.MaNguoiSua = rdr.GetInt32(6);
					if (!rdr.IsDBNull(7)) entity.NgaySua = rdr.GetDateTime(7);
					entityList.Add(entity);
				}
			}
			return entityList;
		}
		#endregion

		#region SelectChiTietXuatsByCondition

		/// <summary>
		/// This method uses dynamic SQL to select a set of records from the ChiTietXuat table.
		/// </summary>
		/// <param name="whereClause">Sql parameters for selecting dynamic records</param>
		/// <param name="orderBy">Sql parameters for selecting dynamic records order by</param>
		public IList<ChiTietXuatEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<ChiTietXuatEntity> ChiTietXuatList = new List<ChiTietXuatEntity>();

			// The where text is capped at 500 characters and the order text at 250, smaller than
			// the 4000 used by the dynamic delete; longer strings are truncated.
			SqlParameter[] sqlParams = new SqlParameter[]
				{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
					new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)					};

			sqlParams[0].Value = whereClause;
			sqlParams[1].Value = orderBy;

			// Same ordinal mapping as SelectAll, applied to the filtered and ordered result of the
			// dynamic select procedure.
			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, ChiTietXuatDAO.SQL_ChiTietXuat_SELECT_DYNAMIC, sqlParams))
			{
				while (dr.Read())
				{
                    ChiTietXuatEntity ChiTietXuat = new ChiTietXuatEntity();
					if (!dr.IsDBNull(0)) ChiTietXuat.MaChiTietXuat = dr.GetInt64(0);
					if (!dr.IsDBNull(1)) ChiTietXuat.MaXuat = dr.GetInt64(1);
					if (!dr.IsDBNull(2)) ChiTietXuat.MaMH = dr.GetInt64(2);
					if (!dr.IsDBNull(3)) ChiTietXuat.SL = dr.GetDouble(3);
					if (!dr.IsDBNull(4)) ChiTietXuat.MaNguoiTao = dr.GetInt32(4);
					if (!dr.IsDBNull(5)) ChiTietXuat.NgayTao = dr.GetDateTime(5);
					if (!dr.IsDBNull(6)) ChiTietXuat.MaNguoiSua = dr.GetInt32(6);
					if (!dr.IsDBNull(7)) ChiTietXuat.NgaySua = dr.GetDateTime(7);
					ChiTietXuatList.Add(ChiTietXuat);
				}
			}
			return ChiTietXuatList;
		}
		
		/// <summary>
		/// This method uses dynamic SQL to select a set of records from the ChiTietXuat table.
		/// </summary>
		/// <param name="whereClause">Sql parameters for selecting dynamic records</param>
		///<param name="orderBy">Sql parameters for selecting dynamic records order by</param>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			// Same procedure and parameters as SelectByCondition, but the rows are returned
			// untyped in a DataSet instead of being mapped to entities.
			SqlParameter[] sqlParams = new SqlParameter[]
				{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
					new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)				};

			sqlParams[0].Value = whereClause;
			sqlParams[1].Value = orderBy;

            DataSet dataSet = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, ChiTietXuatDAO.SQL_ChiTietXuat_SELECT_DYNAMIC, sqlParams);

            return dataSet;
		}
		#endregion

		#region GetChiTietXuat

		/// <summary>
		/// This method gets one record from the ChiTietXuat table.
		/// </summary>
		/// <param name="maChiTietXuat">key field to filter</param>
		public ChiTietXuatEntity GetChiTietXuat(System.Int64 maChiTietXuat)
		{
			// Created before the query, so when no row matches the caller gets an entity with all
			// default values, MaChiTietXuat 0 included, instead of null.
			ChiTietXuatEntity entity = new ChiTietXuatEntity();
			SqlParameter[] sqlParams = new SqlParameter[]
				{
					new SqlParameter("@MaChiTietXuat", SqlDbType.BigInt)					};
			sqlParams[0].Value = maChiTietXuat;	
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, ChiTietXuatDAO.SQL_ChiTietXuat_SELECT, sqlParams))
			{
				// Only the first row is read; any further rows the procedure returns are ignored.
				if (rdr.Read())
				{
					if (!rdr.IsDBNull(0)) entity.MaChiTietXuat = rdr.GetInt64(0);
					if (!rdr.IsDBNull(1)) entity.MaXuat = rdr.GetInt64(1);
					if (!rdr.IsDBNull(2)) entity.MaMH = rdr.GetInt64(2);
					if (!rdr.IsDBNull(3)) entity.SL = rdr.GetDouble(3);
					if (!rdr.IsDBNull(4)) entity.MaNguoiTao = rdr.GetInt32(4);
					if (!rdr.IsDBNull(5)) entity.NgayTao = rdr.GetDateTime(5);
					if (!rdr.IsDBNull(6)) entity.MaNguoiSua = rdr.GetInt32(6);
					if (!rdr.IsDBNull(7)) entity.NgaySua = rdr.GetDateTime(7);
				}
			}
			return entity;
		}
		#endregion

		#region DeleteChiTietXuat

		/// <summary>
		/// This method deletes a record from the ChiTietXuat table.
		/// </summary>
		/// <param name="maChiTietXuat">key field to delete an entity.</param>
		public void DeleteChiTietXuat(System.Int64 maChiTietXuat)
		{
			 
			// Non-transactional form of DeleteChiTietXuatTransaction; it runs through SqlHelper on
			// its own connection, so it cannot be rolled back together with other work.
			SqlParameter[] sqlParams = new SqlParameter[]
				{
					new SqlParameter("@MaChiTietXuat", SqlDbType.BigInt)					};

			sqlParams[0].Value = maChiTietXuat;

			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, ChiTietXuatDAO.SQL_ChiTietXuat_DELETE, sqlParams);
		}
		#endregion

		#region DeleteChiTietXuatByCondition

		/// <summary>
		/// This method uses dynamic SQL to delete a set of records from the ChiTietXuat table.
		/// </summary>
		/// <param name="whereClause">Sql parameters for deleting dynamic records</param>
		public void DeleteChiTietXuatByCondition(string whereClause)
		{
			 
			// Non-transactional form of DeleteChiTietXuatByConditionTransaction with the same
			// 4000-character limit on the where text.
			SqlParameter[] sqlParams = new SqlParameter[]
				{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 4000)					};

			sqlParams[0].Value = whereClause;

			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, ChiTietXuatDAO.SQL_ChiTietXuat_DELETE_DYNAMIC, sqlParams);
		}
		#endregion

		#region SaveChiTietXuat

		/// <summary>
		///This method inserts a record into the ChiTietXuat table.
		// If a record already exists it will update instead
		/// </summary>
		public ChiTietXuatEntity SaveChiTietXuat(ChiTietXuatEntity entity)
		{
			// Same insert-or-update logic as SaveChiTietXuatTransaction, but each call runs
			// through SqlHelper on its own connection; the output values still reach this entity
			// by reference.
			ChiTietXuatEntity updatedEntity = entity;
			SqlParameter[] sqlParams;
			if (entity.MaChiTietXuat == 0)
			{
				sqlParams = GetInsertParameters();
				sqlParams[0].Value = entity.MaXuat;
				sqlParams[1].Value = entity.MaMH;
				sqlParams[2].Value = entity.SL;
				sqlParams[3].Value = entity.MaNguoiTao;
				sqlParams[4].Direction = ParameterDirection.Output;
				sqlParams[5].Value = entity.MaNguoiSua;
				sqlParams[6].Direction = ParameterDirection.Output;
				sqlParams[7].Direction = ParameterDirection.Output;
				// The output values are read from these same parameter objects after the call, so
				// the array passed in must be the one read on the next lines.
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, ChiTietXuatDAO.SQL_ChiTietXuat_INSERT, sqlParams);
				updatedEntity.NgayTao = (System.DateTime) sqlParams[4].Value;
				updatedEntity.NgaySua = (System.DateTime) sqlParams[6].Value;
				updatedEntity.MaChiTietXuat = (System.Int64) sqlParams[7].Value;
			}
			else
			{
				sqlParams = GetUpdateParameters();
				sqlParams[0].Value = entity.MaChiTietXuat;
				sqlParams[1].Value = entity.MaXuat;
				sqlParams[2].Value = entity.MaMH;
				sqlParams[3].Value = entity.SL;
				sqlParams[4].Value = entity.MaNguoiTao;
				sqlParams[5].Value = entity.MaNguoiSua;
				sqlParams[6].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, ChiTietXuatDAO.SQL_ChiTietXuat_UPDATE, sqlParams);
				updatedEntity.NgaySua = (System.DateTime) sqlParams[6].Value;
			}
            return updatedEntity;
        }
		#endregion

		#endregion

		/// <summary>
		/// Generate insert params
		/// </summary>
		/// <returns>Built argument</returns>
		private static SqlParameter[] GetInsertParameters()
		{
			// A new array is built on every call, so no parameter objects are shared between
			// commands. The order is fixed because the save methods address entries by index: 4, 6
			// and 7 become outputs, and inserting or moving an entry shifts every index.
			SqlParameter[] sqlParams = new SqlParameter[] {
				
					new SqlParameter("@MaXuat", SqlDbType.BigInt, 8)
					,
					new SqlParameter("@MaMH", SqlDbType.BigInt, 8)
					,
					new SqlParameter("@SL", SqlDbType.Float, 8)
					,
					new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4)
					,
					new SqlParameter("@NgayTao", SqlDbType.DateTime, 8)
					,
					new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4)
					,
					new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
					,
					new SqlParameter("@MaChiTietXuat", SqlDbType.BigInt, 8)						};
			return sqlParams;
		}

		/// <summary>
		/// Generate update params
		/// </summary>
		/// <returns>Built argument</returns>
		private static SqlParameter[] GetUpdateParameters()
		{
			// Unlike the insert list, the key comes first as an input and NgayTao is left out;
			// index 6, NgaySua, is the only output.
			SqlParameter[] sqlParams = new SqlParameter[] {
					new SqlParameter("@MaChiTietXuat", SqlDbType.BigInt, 8)
					,
					new SqlParameter("@MaXuat", SqlDbType.BigInt, 8)
					,
					new SqlParameter("@MaMH", SqlDbType.BigInt, 8)
					,
					new SqlParameter("@SL", SqlDbType.Float, 8)
					,
					new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4)
					,
					new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4)
					,
					new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)						};
			return sqlParams;
		}
	}
}
