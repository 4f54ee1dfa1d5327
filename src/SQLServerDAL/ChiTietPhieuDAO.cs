/*
 * Stores voucher detail lines in SQL Server through seven stored procedures and maps each result
 * row to a ChiTietPhieuEntity. Writes come in two forms: one opens its own connection through
 * SqlHelper with the shared connection string, and a Transaction variant runs on the caller's open
 * connection and transaction so several writes commit or roll back together. Saving inserts when
 * the key is 0 and updates otherwise, then copies server-set timestamps, and on insert the new
 * key, back into the same entity. Readers map columns by position, so each procedure's column
 * order must match the indexes used here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRAMETO.Entity;
using BRAMETO.Common;
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL
{
	/// <summary>
	/// Implements IChiTietPhieu; the Transaction methods are extra public members outside that
	/// interface region.
	/// </summary>
	public class ChiTietPhieuDAO : IChiTietPhieu
	{ 
		#region Ten Stored Procedues
		/// <summary>
		/// Procedure names; the dynamic select and delete take condition text as a parameter rather
		/// than typed values.
		/// </summary>
		private const string SQL_ChiTietPhieu_INSERT = "[dbo].usp_InsertChiTietPhieu";
		private const string SQL_ChiTietPhieu_UPDATE = "[dbo].usp_UpdateChiTietPhieu";
		private const string SQL_ChiTietPhieu_DELETE = "[dbo].usp_DeleteChiTietPhieu";
		private const string SQL_ChiTietPhieu_SELECT = "[dbo].usp_SelectChiTietPhieu";
		private const string SQL_ChiTietPhieu_SELECT_ALL = "[dbo].usp_SelectChiTietPhieusAll";
		private const string SQL_ChiTietPhieu_SELECT_DYNAMIC = "[dbo].usp_SelectChiTietPhieusDynamic";
		private const string SQL_ChiTietPhieu_DELETE_DYNAMIC = "[dbo].usp_DeleteChiTietPhieusDynamic";
		#endregion
		
		#region Internal method for using Transaction
		/// <summary>
		/// Delete ChiTietPhieu
		/// </summary>
		public void DeleteChiTietPhieuTransaction(long maCTPhieu, SqlConnection conn, SqlTransaction ts)
		{
			#region Declare create parameter array of SqlParameter
				// Deletes one row by key inside the caller's transaction; the caller owns the
				// connection and transaction, and nothing here commits or closes them.
				SqlParameter[] sqlParams = new SqlParameter[] 
				{
					new SqlParameter("@MaCTPhieu", SqlDbType.BigInt)
				};

			#endregion

			#region Add value to a parameter array
				sqlParams[0].Value = maCTPhieu;
			#endregion

			#region  Create Command object
				SqlCommand command = new SqlCommand();
				command.Connection = conn;
				// Enlisting is required: ADO.NET refuses to run a command on a connection with a
				// pending local transaction unless the command carries that transaction.
				command.Transaction = ts;
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = SQL_ChiTietPhieu_DELETE;
				foreach (SqlParameter sqlParam in sqlParams)
				{
					command.Parameters.Add(sqlParam);
				}
			#endregion

			#region  Execute a parameter list
			// Runs at once, but the delete only becomes permanent when the caller commits ts.
			command.ExecuteNonQuery();
			#endregion
	

		}
		/// <summary>
		/// Delete các ChiTietPhieu theo điều kiện
		/// </summary>
		public void DeleteChiTietPhieuByConditionTransaction(string whereClause, SqlConnection conn, SqlTransaction ts)
		{
			#region Declare create parameter array of SqlParameter
				// The caller builds the condition as SQL text and must escape quotes in any values
				// itself; the parameter size of 500 cuts off longer text.
				SqlParameter[] sqlParams = new SqlParameter[] 
				{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
				};

			#endregion

			#region Add value to a parameter array
				sqlParams[0].Value = whereClause;
			#endregion

			#region  Create Command object
				SqlCommand command = new SqlCommand();
				command.Connection = conn;
				command.Transaction = ts;
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = SQL_ChiTietPhieu_DELETE_DYNAMIC;
				foreach (SqlParameter sqlParam in sqlParams)
				{
					command.Parameters.Add(sqlParam);
				}
			#endregion

			#region  Execute a parameter list
			command.ExecuteNonQuery();
			#endregion
	

		}
		/// <summary>
		/// Save ChiTietPhieu: Insert or Update
		/// </summary>
		public BRAMETO.Entity.ChiTietPhieuEntity SaveChiTietPhieuTransaction(BRAMETO.Entity.ChiTietPhieuEntity entity, SqlConnection conn, SqlTransaction ts)
		{
			// objEntity is the same object as entity, not a copy, so the caller's instance
			// receives the new key and timestamps.
			BRAMETO.Entity.ChiTietPhieuEntity objEntity = entity;
			#region 
		// A key of 0 marks a new row; any other value, negative ones included, goes to update.
		if(entity.MaCTPhieu == 0)
		{
		#region Declare create parameter array of SqlParameter for Insert
		// Values are assigned by position to match GetInsertParameters; indexes 7, 9 and 10 are
		// outputs for created time, edited time and the new key, so no input value is given for
		// them.
		SqlParameter[] sqlParams = GetInsertParameters();
		#endregion	
			#region Add value to a parameter array for Insert
			sqlParams[0].Value = entity.MaPhieu;
			sqlParams[1].Value = entity.DienGiai;
			sqlParams[2].Value = entity.GiaTri;
			sqlParams[3].Value = entity.TyGia;
			sqlParams[4].Value = entity.TKCO;
			sqlParams[5].Value = entity.TKNO;
			sqlParams[6].Value = entity.MaNguoiTao;
			sqlParams[7].Direction = ParameterDirection.Output;
			sqlParams[8].Value = entity.MaNguoiSua;
			sqlParams[9].Direction = ParameterDirection.Output;
			sqlParams[10].Direction = ParameterDirection.Output;
			#endregion
		
			#region Create Command object for Insert
				SqlCommand command = new SqlCommand();
				command.Connection = conn;
				command.Transaction = ts;
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = SQL_ChiTietPhieu_INSERT;
				foreach (SqlParameter sqlParam in sqlParams)
				{
					command.Parameters.Add(sqlParam);
				}
			#endregion
		
			#region Execute Insert by the parameter list
				command.ExecuteNonQuery();
			#endregion

			// These casts need the procedure to set all three outputs; a DBNull left in any of
			// them makes the cast throw after the insert has already run.
			objEntity.NgayTao = (DateTime) sqlParams[7].Value;
			objEntity.NgaySua = (DateTime) sqlParams[9].Value;
			objEntity.MaCTPhieu = (long) sqlParams[10].Value;
		}
		else
		{
		#region Declare create parameter array of SqlParameter for Update
		// Update sends the key first and reads back only the edit time at index 9, so the entity
		// keeps whatever NgayTao it already held.
		SqlParameter[] sqlParams = GetUpdateParameters();
		#endregion	
			#region Add value to a parameter array for Update
			sqlParams[0].Value = entity.MaCTPhieu;
			sqlParams[1].Value = entity.MaPhieu;
			sqlParams[2].Value = entity.DienGiai;
			sqlParams[3].Value = entity.GiaTri;
			sqlParams[4].Value = entity.TyGia;
			sqlParams[5].Value = entity.TKCO;
			sqlParams[6].Value = entity.TKNO;
			sqlParams[7].Value = entity.MaNguoiTao;
			sqlParams[8].Value = entity.MaNguoiSua;
			sqlParams[9].Direction = ParameterDirection.Output;
			#endregion
		
			#region Create Command object for Update
				SqlCommand command = new SqlCommand();
				command.Connection = conn;
				command.Transaction = ts;

				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = SQL_ChiTietPhieu_UPDATE;
				foreach (SqlParameter sqlParam in sqlParams)
				{
					command.Parameters.Add(sqlParam);
				}
			#endregion
		
			#region Execute Update by the parameter list
				command.ExecuteNonQuery();
			#endregion
			objEntity.NgaySua = (DateTime) sqlParams[9].Value;
		}
			#endregion
				
			return objEntity;



		}
		#endregion

		#region IChiTietPhieu Members

		/// <summary>
		/// Select a list ChiTietPhieuEntity 
		/// </summary>
		public IList<ChiTietPhieuEntity> SelectAll()
		{
			// Null columns are skipped, leaving each property at the value a new entity has.
			IList<ChiTietPhieuEntity> listChiTietPhieu = new List<ChiTietPhieuEntity>();

			#region  Execute the SqlDataReader
			// Null means the procedure runs with no parameters; the using block disposes the
			// reader when the loop ends or throws.
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieu_SELECT_ALL, null))
			{
				// Read all record
				while(rdr.Read())
				{
					ChiTietPhieuEntity chitietphieu = new ChiTietPhieuEntity();
					// Columns are fixed by position: 0 MaCTPhieu, 1 MaPhieu, 2 DienGiai, 3 GiaTri,
					// 4 TyGia, 5 TKCO, 6 TKNO, 7 MaNguoiTao, 8 NgayTao, 9 MaNguoiSua, 10 NgaySua;
					// a typed getter throws if the column's SQL type differs, e.g. GetInt64 on an
					// int column.
					if (!rdr.IsDBNull(0)) chitietphieu.MaCTPhieu = rdr.GetInt64(0);
					if (!rdr.IsDBNull(1)) chitietphieu.MaPhieu = rdr.GetInt64(1);
					if (!rdr.IsDBNull(2)) chitietphieu.DienGiai = rdr.GetString(2);
					if (!rdr.IsDBNull(3)) chitietphieu.GiaTri = rdr.GetDouble(3);
					if (!rdr.IsDBNull(4)) chitietphieu.TyGia = rdr.GetDouble(4);
					if (!rdr.IsDBNull(5)) chitietphieu.TKCO = rdr.GetString(5);
					if (!rdr.IsDBNull(6)) chitietphieu.TKNO = rdr.GetString(6);
					if (!rdr.IsDBNull(7)) chitietphieu.MaNguoiTao = rdr.GetInt32(7);
					if (!rdr.IsDBNull(8)) chitietphieu.NgayTao = rdr.GetDateTime(8);
					if (!rdr.IsDBNull(9)) chitietphieu.MaNguoiSua = rdr.GetInt32(9);
					if (!rdr.IsDBNull(10)) chitietphieu.NgaySua = rdr.GetDateTime(10);
					listChiTietPhieu.Add(chitietphieu);
				
				}
			}
			#endregion
			return listChiTietPhieu;
		} 

		/// <summary>
		/// Select a list ChiTietPhieuEntity 
		/// </summary>
		public IList<ChiTietPhieuEntity> SelectByCondition(string whereClause, string orderBy)
		{
			// Same mapping as SelectAll, but rows come from the dynamic procedure with the given
			// condition and ordering text.
			IList<ChiTietPhieuEntity> listChiTietPhieu = new List<ChiTietPhieuEntity>();

			#region Declare create parameter array of SqlParameter
			SqlParameter[] sqlParams = new SqlParameter[] 
				{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
					new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
				};

			#endregion
			#region Add value to a parameter array
				sqlParams[0].Value = whereClause;
				sqlParams[1].Value = orderBy;
			#endregion
			#region  Execute the SqlDataReader		
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieu_SELECT_DYNAMIC, sqlParams))
			{
				// Read all record
				while(rdr.Read())
				{
					ChiTietPhieuEntity chitietphieu = new ChiTietPhieuEntity();
					if (!rdr.IsDBNull(0)) chitietphieu.MaCTPhieu = rdr.GetInt64(0);
					if (!rdr.IsDBNull(1)) chitietphieu.MaPhieu = rdr.GetInt64(1);
					if (!rdr.IsDBNull(2)) chitietphieu.DienGiai = rdr.GetString(2);
					if (!rdr.IsDBNull(3)) chitietphieu.GiaTri = rdr.GetDouble(3);
					if (!rdr.IsDBNull(4)) chitietphieu.TyGia = rdr.GetDouble(4);
					if (!rdr.IsDBNull(5)) chitietphieu.TKCO = rdr.GetString(5);
					if (!rdr.IsDBNull(6)) chitietphieu.TKNO = rdr.GetString(6);
					if (!rdr.IsDBNull(7)) chitietphieu.MaNguoiTao = rdr.GetInt32(7);
					if (!rdr.IsDBNull(8)) chitietphieu.NgayTao = rdr.GetDateTime(8);
					if (!rdr.IsDBNull(9)) chitietphieu.MaNguoiSua = rdr.GetInt32(9);
					if (!rdr.IsDBNull(10)) chitietphieu.NgaySua = rdr.GetDateTime(10);
					listChiTietPhieu.Add(chitietphieu);
				
				}
			}
			#endregion
			return listChiTietPhieu;
		} 
		/// <summary>
		/// Select a list ChiTietPhieu: Records trả về dạng DataSet
		/// </summary>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
				
			#region Declare create parameter array of SqlParameter
			// Same parameters as SelectByCondition, but the result set is returned unmapped, so
			// column names and types are whatever the procedure returns.
			SqlParameter[] sqlParams = new SqlParameter[] 
				{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
					new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
				};

			#endregion
			#region Add value to a parameter array
				sqlParams[0].Value = whereClause;
				sqlParams[1].Value = orderBy;
			#endregion
			#region Execute the DataSet
			
			DataSet	ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieu_SELECT_DYNAMIC, sqlParams);

			#endregion
			return ds;
		}
		/// <summary>
		/// Find a ChiTietPhieuEntity
		/// </summary>
		public BRAMETO.Entity.ChiTietPhieuEntity GetChiTietPhieu(long maCTPhieu)
		{
			// The entity is created before the query, so an unknown key returns an empty entity
			// with MaCTPhieu 0 rather than null; callers test the key to see whether a row was
			// found.
			BRAMETO.Entity.ChiTietPhieuEntity objEntity = new BRAMETO.Entity.ChiTietPhieuEntity();
			#region Declare create parameter array of SqlParameter
				SqlParameter[] sqlParams = new SqlParameter[] 
				{
					new SqlParameter("@MaCTPhieu", SqlDbType.BigInt)
				};

			#endregion

			#region Add value to a parameter array
				sqlParams[0].Value = maCTPhieu;
			#endregion


			#region  Execute a parameter list
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieu_SELECT, sqlParams))
			{
				// Read
				if (rdr.Read())
				{
					if (!rdr.IsDBNull(0)) objEntity.MaCTPhieu = rdr.GetInt64(0);
					if (!rdr.IsDBNull(1)) objEntity.MaPhieu = rdr.GetInt64(1);
					if (!rdr.IsDBNull(2)) objEntity.DienGiai = rdr.GetString(2);
					if (!rdr.IsDBNull(3)) objEntity.GiaTri = rdr.GetDouble(3);
					if (!rdr.IsDBNull(4)) objEntity.TyGia = rdr.GetDouble(4);
					if (!rdr.IsDBNull(5)) objEntity.TKCO = rdr.GetString(5);
					if (!rdr.IsDBNull(6)) objEntity.TKNO = rdr.GetString(6);
					if (!rdr.IsDBNull(7)) objEntity.MaNguoiTao = rdr.GetInt32(7);
					if (!rdr.IsDBNull(8)) objEntity.NgayTao = rdr.GetDateTime(8);
					if (!rdr.IsDBNull(9)) objEntity.MaNguoiSua = rdr.GetInt32(9);
					if (!rdr.IsDBNull(10)) objEntity.NgaySua = rdr.GetDateTime(10);
				}
			}
			#endregion
			return objEntity;
		} 


		/// <summary>
		/// Delete ChiTietPhieu
		/// </summary>
		public void DeleteChiTietPhieu(long maCTPhieu)
		{
			#region Declare create parameter array of SqlParameter
				SqlParameter[] sqlParams = new SqlParameter[] 
				{
					new SqlParameter("@MaCTPhieu", SqlDbType.BigInt)
				};

			#endregion

			#region Add value to a parameter array
				sqlParams[0].Value = maCTPhieu;
			#endregion

			#region  Execute a parameter list
				// Runs on its own connection, outside any caller's transaction;
				// DeleteChiTietPhieuTransaction is the form that joins one.
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieu_DELETE, sqlParams);
			#endregion
	

		}
		/// <summary>
		/// Delete các ChiTietPhieu theo điều kiện
		/// </summary>
		public void DeleteChiTietPhieuByCondition(string whereClause)
		{
			#region Declare create parameter array of SqlParameter
				SqlParameter[] sqlParams = new SqlParameter[] 
				{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
				};

			#endregion

			#region Add value to a parameter array
				sqlParams[0].Value = whereClause;
			#endregion

			#region  Execute a parameter list
				// The condition text is passed unchanged to the dynamic delete procedure, so every
				// row it matches is removed.
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieu_DELETE_DYNAMIC, sqlParams);
			#endregion
	

		}
		/// <summary>
		/// Save ChiTietPhieu: Insert or Update
		/// </summary>
		public BRAMETO.Entity.ChiTietPhieuEntity SaveChiTietPhieu(BRAMETO.Entity.ChiTietPhieuEntity entity)
		{
			// Same insert-or-update logic as SaveChiTietPhieuTransaction, but each call opens its
			// own connection through SqlHelper and so runs outside any caller's transaction.
			BRAMETO.Entity.ChiTietPhieuEntity objEntity = entity;
			#region 
		if(entity.MaCTPhieu == 0)
		{
		#region Declare create parameter array of SqlParameter for Insert
		SqlParameter[] sqlParams = GetInsertParameters();
		#endregion	
			#region Add value to a parameter array for Insert
			sqlParams[0].Value = entity.MaPhieu;
			sqlParams[1].Value = entity.DienGiai;
			sqlParams[2].Value = entity.GiaTri;
			sqlParams[3].Value = entity.TyGia;
			sqlParams[4].Value = entity.TKCO;
			sqlParams[5].Value = entity.TKNO;
			sqlParams[6].Value = entity.MaNguoiTao;
			sqlParams[7].Direction = ParameterDirection.Output;
			sqlParams[8].Value = entity.MaNguoiSua;
			sqlParams[9].Direction = ParameterDirection.Output;
			sqlParams[10].Direction = ParameterDirection.Output;
			#endregion
		
			#region Execute Insert by the parameter list
				// Output values are read from these same parameter objects after the call, so the
				// array passed here must be the one read below.
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieu_INSERT, sqlParams);
			#endregion

			objEntity.NgayTao = (DateTime) sqlParams[7].Value;
			objEntity.NgaySua = (DateTime) sqlParams[9].Value;
			objEntity.MaCTPhieu = (long) sqlParams[10].Value;
		}
		else
		{
		#region Declare create parameter array of SqlParameter for Update
		SqlParameter[] sqlParams = GetUpdateParameters();
		#endregion	
			#region Add value to a parameter array for Update
			sqlParams[0].Value = entity.MaCTPhieu;
			sqlParams[1].Value = entity.MaPhieu;
			sqlParams[2].Value = entity.DienGiai;
			sqlParams[3].Value = entity.GiaTri;
			sqlParams[4].Value = entity.TyGia;
			sqlParams[5].Value = entity.TKCO;
			sqlParams[6].Value = entity.TKNO;
			sqlParams[7].Value = entity.MaNguoiTao;
			sqlParams[8].Value = entity.MaNguoiSua;
			sqlParams[9].Direction = ParameterDirection.Output;
			#endregion
		
			#region Execute Update by the parameter list
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieu_UPDATE, sqlParams);
			#endregion
			// Worked case: saving an entity with MaCTPhieu 42 takes this branch, sets NgaySua from
			// index 9 and leaves MaCTPhieu at 42.
			objEntity.NgaySua = (DateTime) sqlParams[9].Value;
		}
			#endregion
				
			return objEntity;



		}
		#endregion

		#region private utility methods & constructors
		
		/// <summary>
		/// Builds a fresh array on each call; a SqlParameter cannot belong to two commands'
		/// collections at once, so one shared array reused across saves would throw.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			// DienGiai holds up to 4000 characters and each account code up to 20; the order here
			// fixes the indexes the save methods assign.
			SqlParameter[] sqlParams = new SqlParameter[] 
				{
					new SqlParameter("@MaPhieu", SqlDbType.BigInt, 8),
					new SqlParameter("@DienGiai", SqlDbType.NVarChar, 4000),
					new SqlParameter("@GiaTri", SqlDbType.Float, 8),
					new SqlParameter("@TyGia", SqlDbType.Float, 8),
					new SqlParameter("@TKCO", SqlDbType.NVarChar, 20),
					new SqlParameter("@TKNO", SqlDbType.NVarChar, 20),
					new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
					new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
					new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
					new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
					new SqlParameter("@MaCTPhieu", SqlDbType.BigInt, 8)
				};
			return 	sqlParams;
		}
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] sqlParams = new SqlParameter[] 
				{
					new SqlParameter("@MaCTPhieu", SqlDbType.BigInt, 8),
					new SqlParameter("@MaPhieu", SqlDbType.BigInt, 8),
					new SqlParameter("@DienGiai", SqlDbType.NVarChar, 4000),
					new SqlParameter("@GiaTri", SqlDbType.Float, 8),
					new SqlParameter("@TyGia", SqlDbType.Float, 8),
					new SqlParameter("@TKCO", SqlDbType.NVarChar, 20),
					new SqlParameter("@TKNO", SqlDbType.NVarChar, 20),
					new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
					new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
					new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
				};
			return 	sqlParams;
		}

		#endregion
	} // End class

}
