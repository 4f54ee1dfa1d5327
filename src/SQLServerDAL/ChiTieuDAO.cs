/*
 * Maps rows returned by the ChiTieu stored procedures onto ChiTieuEntity objects, and sends entity
 * fields back to the database as stored-procedure parameters. Every method builds a SqlParameter
 * array and passes it to SqlHelper with a procedure name. The read methods then copy six result
 * columns by ordinal into a fresh entity. There are two parallel sets of members: one takes a
 * SqlConnection and SqlTransaction so several calls can share the caller's transaction, and the
 * other passes SqlHelper.SQLConnectionString so each call runs on its own. Saving chooses insert
 * or update from the key, and the private builders fix the parameter order that the save methods
 * index into.
 */
using System.Data;
using BRAMETO.Common;
using System.Collections.Generic;
using System.Data.SqlClient;
using BRAMETO.IDAL;
using BRAMETO.Entity;

namespace BRAMETO.SQLServerDAL
{
	/// <summary>
	/// ChiTieu Data Access Layer Class Of SQL.  
	/// </summary>
	public class ChiTieuDAO : IChiTieu
	{			
		//Constants for Stored Procedures.	
		#region Constants for Stored Procedures.

		private const string SQL_ChiTieu_INSERT = "[dbo].usp_InsertChiTieu";
		private const string SQL_ChiTieu_UPDATE = "[dbo].usp_UpdateChiTieu";
		private const string SQL_ChiTieu_DELETE = "[dbo].usp_DeleteChiTieu";
		private const string SQL_ChiTieu_SELECT = "[dbo].usp_SelectChiTieu";
		private const string SQL_ChiTieu_SELECT_ALL = "[dbo].usp_SelectChiTieusAll";
		/// <summary>
		/// The two Dynamic procedures take caller-supplied condition text instead of typed key
		/// values. Both the select-by-condition and delete-by-condition methods go through them.
		/// </summary>
		private const string SQL_ChiTieu_SELECT_DYNAMIC = "[dbo].usp_SelectChiTieusDynamic";
		private const string SQL_ChiTieu_DELETE_DYNAMIC = "[dbo].usp_DeleteChiTieusDynamic";

		#region IChiTieu Members

		/// <summary>
		/// Returns an empty list, not null, when the procedure yields no rows. It runs on the
		/// caller's connection and transaction, so it belongs to whatever unit of work that
		/// transaction covers.
		/// </summary>
		public IList<ChiTieuEntity> SelectAll(SqlConnection con, SqlTransaction ts)
		{
			IList<ChiTieuEntity> Entities = new List<ChiTieuEntity>();
			using (SqlDataReader reader = SqlHelper.ExecuteReader(con, ts, CommandType.StoredProcedure , SQL_ChiTieu_SELECT_ALL))
			{
				while (reader.Read())
				{
					ChiTieuEntity entity = new ChiTieuEntity();
				
					// Columns are read by position, so the procedure must return MaChiTieu,
					// LoaiChiTieu, MaDoiTuong, Thang, Nam and ChiTieu in that order, as bigint,
					// int, bigint, int, int and float. A NULL column leaves that property as the
					// new ChiTieuEntity set it. A type mismatch throws InvalidCastException, for
					// example GetInt64 on an int column.
					if (reader.IsDBNull(0) == false)
						entity.MaChiTieu = reader.GetInt64(0);
					if (reader.IsDBNull(1) == false)
						entity.LoaiChiTieu = reader.GetInt32(1);
					if (reader.IsDBNull(2) == false)
						entity.MaDoiTuong = reader.GetInt64(2);
					if (reader.IsDBNull(3) == false)
						entity.Thang = reader.GetInt32(3);
					if (reader.IsDBNull(4) == false)
						entity.Nam = reader.GetInt32(4);
					if (reader.IsDBNull(5) == false)
						entity.ChiTieu = reader.GetDouble(5);
					Entities.Add(entity);
				}
			}
			return Entities;
		}

		/// <summary>
		/// Sends whereClause and orderBy as text to the dynamic procedure, and maps every returned
		/// row the same way as SelectAll.
		/// </summary>
		public IList<ChiTieuEntity> SelectByCondition(string whereClause, string orderBy, SqlConnection con, SqlTransaction ts)
		{
			IList<ChiTieuEntity> Entities = new List<ChiTieuEntity>();
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[2];
			//Configure parameters.
			{
				// The fixed sizes bound the text that is sent: a where condition longer than 500
				// characters, or an order expression longer than 250, is cut to that length before
				// it reaches the procedure.
				sqlParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
				sqlParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
				sqlParams[0].Value = (object)whereClause;
				sqlParams[1].Value = (object)orderBy;
			}
			using (SqlDataReader reader = SqlHelper.ExecuteReader(con, ts, CommandType.StoredProcedure , SQL_ChiTieu_SELECT_DYNAMIC, sqlParams))
			{
				while (reader.Read())
				{
					ChiTieuEntity entity = new ChiTieuEntity();
					
					if (reader.IsDBNull(0) == false)
						entity.MaChiTieu = reader.GetInt64(0);
					if (reader.IsDBNull(1) == false)
						entity.LoaiChiTieu = reader.GetInt32(1);
					if (reader.IsDBNull(2) == false)
						entity.MaDoiTuong = reader.GetInt64(2);
					if (reader.IsDBNull(3) == false)
						entity.Thang = reader.GetInt32(3);
					if (reader.IsDBNull(4) == false)
						entity.Nam = reader.GetInt32(4);
					if (reader.IsDBNull(5) == false)
						entity.ChiTieu = reader.GetDouble(5);
					Entities.Add(entity);
				}
			}
			return Entities;
		}

		/// <summary>
		/// Returns a new ChiTieuEntity even when no row matches. A missing key therefore reaches
		/// the caller as an unfilled entity, not as null.
		/// </summary>
		public ChiTieuEntity GetChiTieu(long maChiTieu, SqlConnection con, SqlTransaction ts)
		{
			ChiTieuEntity entity = new ChiTieuEntity();
			
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[1];
			//Configure parameters.
			{
				sqlParams[0] = new SqlParameter("@MaChiTieu", SqlDbType.BigInt);
				sqlParams[0].Value = maChiTieu;
			}
			using (SqlDataReader reader = SqlHelper.ExecuteReader(con, ts, CommandType.StoredProcedure , SQL_ChiTieu_SELECT, sqlParams))
			{
				// If the procedure returns several rows, only the first is mapped and the rest are
				// discarded when the reader is disposed.
				if (reader.Read())
				{
					if (reader.IsDBNull(0) == false)
						entity.MaChiTieu = reader.GetInt64(0);
					if (reader.IsDBNull(1) == false)
						entity.LoaiChiTieu = reader.GetInt32(1);
					if (reader.IsDBNull(2) == false)
						entity.MaDoiTuong = reader.GetInt64(2);
					if (reader.IsDBNull(3) == false)
						entity.Thang = reader.GetInt32(3);
					if (reader.IsDBNull(4) == false)
						entity.Nam = reader.GetInt32(4);
					if (reader.IsDBNull(5) == false)
						entity.ChiTieu = reader.GetDouble(5);
				}
			}
			return entity;
		}

		/// <summary>
		/// Deletes by key within the caller's transaction. Nothing is returned, so a key that
		/// matches no row goes unnoticed here.
		/// </summary>
		public void DeleteChiTieu(long maChiTieu, SqlConnection con, SqlTransaction ts)
		{
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[1];
			
			//Configure parameters.
			sqlParams[0] = new SqlParameter("@MaChiTieu", SqlDbType.BigInt);
			sqlParams[0].Value = maChiTieu;

			SqlHelper.ExecuteNonQuery(con, ts, CommandType.StoredProcedure , SQL_ChiTieu_DELETE, sqlParams);
		}

		/// <summary>
		/// Uses the same condition text and 500-character limit as SelectByCondition, but applies
		/// it to a delete.
		/// </summary>
		public void DeleteChiTieuByCondition(string whereClause, SqlConnection con, SqlTransaction ts)
		{
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[1];
			
			//Configure parameters.
			sqlParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			sqlParams[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(con, ts, CommandType.StoredProcedure , SQL_ChiTieu_DELETE_DYNAMIC, sqlParams);
		}

		/// <summary>
		/// Returns the same object it was given, not a copy. On insert, the generated key is
		/// written into the caller's own entity.
		/// </summary>
		public ChiTieuEntity SaveChiTieu(ChiTieuEntity entity, SqlConnection con, SqlTransaction ts)
		{
			ChiTieuEntity oNewEntity = entity;
			// A MaChiTieu of 0 means the entity has not been stored yet. Any other value,
			// including a negative one, is sent as an update of that key.
			if (entity.MaChiTieu == 0)
			{
				#region Insert DataBase.

				//SqlParameter for stored procedure
				SqlParameter[] sqlParams = GetInsertParameters();
				sqlParams[0].Value = entity.LoaiChiTieu;
				sqlParams[1].Value = entity.MaDoiTuong;
				sqlParams[2].Value = entity.Thang;
				sqlParams[3].Value = entity.Nam;
				sqlParams[4].Value = entity.ChiTieu;
				// Index 5 is @MaChiTieu, the last entry in GetInsertParameters. It carries no
				// input value and only receives the key the procedure assigns.
				sqlParams[5].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(con, ts, CommandType.StoredProcedure , SQL_ChiTieu_INSERT, sqlParams);
				
				// Output values can be read only after ExecuteNonQuery returns. If the procedure
				// leaves @MaChiTieu NULL, Value is DBNull and the unboxing cast throws
				// InvalidCastException.
				oNewEntity.MaChiTieu = (long)sqlParams[5].Value;
				#endregion
			}
			else
			{
				#region Update DataBase.

				//SqlParameter for stored procedure
				SqlParameter[] sqlParams = GetUpdateParameters();
				sqlParams[0].Value = entity.MaChiTieu;
				sqlParams[1].Value = entity.LoaiChiTieu;
				sqlParams[2].Value = entity.MaDoiTuong;
				sqlParams[3].Value = entity.Thang;
				sqlParams[4].Value = entity.Nam;
				sqlParams[5].Value = entity.ChiTieu;
				// The update sends no output parameter, so the returned entity carries exactly the
				// values that were passed in.
				SqlHelper.ExecuteNonQuery(con, ts, CommandType.StoredProcedure , SQL_ChiTieu_UPDATE, sqlParams);
				
				#endregion
			}
			
			return oNewEntity;
		}
		#endregion

		#region IChiTieu Members

		/// <summary>
		/// Uses the same mapping as the transactional SelectAll, but each call runs on
		/// SqlHelper.SQLConnectionString outside any caller transaction.
		/// </summary>
		public IList<ChiTieuEntity> SelectAll()
		{
			IList<ChiTieuEntity> Entities = new List<ChiTieuEntity>();
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_ChiTieu_SELECT_ALL))
			{
				while (reader.Read())
				{
					ChiTieuEntity entity = new ChiTieuEntity();
				
					if (reader.IsDBNull(0) == false)
						entity.MaChiTieu = reader.GetInt64(0);
					if (reader.IsDBNull(1) == false)
						entity.LoaiChiTieu = reader.GetInt32(1);
					if (reader.IsDBNull(2) == false)
						entity.MaDoiTuong = reader.GetInt64(2);
					if (reader.IsDBNull(3) == false)
						entity.Thang = reader.GetInt32(3);
					if (reader.IsDBNull(4) == false)
						entity.Nam = reader.GetInt32(4);
					if (reader.IsDBNull(5) == false)
						entity.ChiTieu = reader.GetDouble(5);
					Entities.Add(entity);
				}
			}
			return Entities;
		}

		public IList<ChiTieuEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<ChiTieuEntity> Entities = new List<ChiTieuEntity>();
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[2];
			//Configure parameters.
			{
				sqlParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
				sqlParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
				sqlParams[0].Value = (object)whereClause;
				sqlParams[1].Value = (object)orderBy;
			}
			
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_ChiTieu_SELECT_DYNAMIC, sqlParams))
			{
				while (reader.Read())
				{
					ChiTieuEntity entity = new ChiTieuEntity();
					
					if (reader.IsDBNull(0) == false)
						entity.MaChiTieu = reader.GetInt64(0);
					if (reader.IsDBNull(1) == false)
						entity.LoaiChiTieu = reader.GetInt32(1);
					if (reader.IsDBNull(2) == false)
						entity.MaDoiTuong = reader.GetInt64(2);
					if (reader.IsDBNull(3) == false)
						entity.Thang = reader.GetInt32(3);
					if (reader.IsDBNull(4) == false)
						entity.Nam = reader.GetInt32(4);
					if (reader.IsDBNull(5) == false)
						entity.ChiTieu = reader.GetDouble(5);
					Entities.Add(entity);
				}
			}
			return Entities;
		}

		/// <summary>
		/// Runs the same dynamic procedure as SelectByCondition but returns SqlHelper's DataSet
		/// unmapped, so callers work with raw columns instead of entities.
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
			// The empty DataSet created on the previous line is replaced by the one ExecuteDataset
			// returns.
			ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_ChiTieu_SELECT_DYNAMIC, sqlParams);
			return ds;
		}

		/// <summary>
		/// Non-transactional counterpart of the GetChiTieu overload that takes a connection. It
		/// gives the same unfilled-entity result when no row is found.
		/// </summary>
		public ChiTieuEntity GetChiTieu(long maChiTieu)
		{
			ChiTieuEntity entity = new ChiTieuEntity();
			
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[1];
			//Configure parameters.
			{
				sqlParams[0] = new SqlParameter("@MaChiTieu", SqlDbType.BigInt);
				sqlParams[0].Value = maChiTieu;
			}
			
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_ChiTieu_SELECT, sqlParams))
			{
				if (reader.Read())
				{
					if (reader.IsDBNull(0) == false)
						entity.MaChiTieu = reader.GetInt64(0);
					if (reader.IsDBNull(1) == false)
						entity.LoaiChiTieu = reader.GetInt32(1);
					if (reader.IsDBNull(2) == false)
						entity.MaDoiTuong = reader.GetInt64(2);
					if (reader.IsDBNull(3) == false)
						entity.Thang = reader.GetInt32(3);
					if (reader.IsDBNull(4) == false)
						entity.Nam = reader.GetInt32(4);
					if (reader.IsDBNull(5) == false)
						entity.ChiTieu = reader.GetDouble(5);
				}
			}
			return entity;
		}

		public void DeleteChiTieu(long maChiTieu)
		{
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[1];
			
			//Configure parameters.
			sqlParams[0] = new SqlParameter("@MaChiTieu", SqlDbType.BigInt);
			sqlParams[0].Value = maChiTieu;

			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_ChiTieu_DELETE, sqlParams);
		}

		public void DeleteChiTieuByCondition(string whereClause)
		{
			//SqlParameter for stored procedure
			SqlParameter[] sqlParams = new SqlParameter[1];
			
			//Configure parameters.
			sqlParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			sqlParams[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_ChiTieu_DELETE_DYNAMIC, sqlParams);
		}

		/// <summary>
		/// Makes the same insert-or-update choice on MaChiTieu == 0 as the transactional
		/// SaveChiTieu, with each call made on SQLConnectionString.
		/// </summary>
		public ChiTieuEntity SaveChiTieu(ChiTieuEntity entity)
		{
			ChiTieuEntity oNewEntity = entity;
			if (entity.MaChiTieu == 0)
			{
				#region Insert DataBase.

				//SqlParameter for stored procedure
				SqlParameter[] sqlParams = GetInsertParameters();
				sqlParams[0].Value = entity.LoaiChiTieu;
				sqlParams[1].Value = entity.MaDoiTuong;
				sqlParams[2].Value = entity.Thang;
				sqlParams[3].Value = entity.Nam;
				sqlParams[4].Value = entity.ChiTieu;
				sqlParams[5].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_ChiTieu_INSERT, sqlParams);
				
				// As in the transactional overload, the caller's entity receives the new key, and
				// a NULL output makes this cast throw.
				oNewEntity.MaChiTieu = (long)sqlParams[5].Value;
				#endregion
			}
			else
			{
				#region Update DataBase.

				//SqlParameter for stored procedure
				SqlParameter[] sqlParams = GetUpdateParameters();
				sqlParams[0].Value = entity.MaChiTieu;
				sqlParams[1].Value = entity.LoaiChiTieu;
				sqlParams[2].Value = entity.MaDoiTuong;
				sqlParams[3].Value = entity.Thang;
				sqlParams[4].Value = entity.Nam;
				sqlParams[5].Value = entity.ChiTieu;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure , SQL_ChiTieu_UPDATE, sqlParams);
				
				#endregion
			}
			
			return oNewEntity;
		}
		#endregion

		#endregion
		
		#region Parameters.
		
		/// <summary>
		/// Builds a new array on each call, so no SqlParameter object is reused between commands.
		/// The save methods write into fixed indexes of this array, so reordering these entries
		/// means changing those assignments too. The key comes last because it is output-only on
		/// insert.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			SqlParameter[] sqlParams = new SqlParameter[]	
			{
				new SqlParameter("@LoaiChiTieu", SqlDbType.Int, 4),
				new SqlParameter("@MaDoiTuong", SqlDbType.BigInt, 8),
				new SqlParameter("@Thang", SqlDbType.Int, 4),
				new SqlParameter("@Nam", SqlDbType.Int, 4),
				new SqlParameter("@ChiTieu", SqlDbType.Float, 8),
				new SqlParameter("@MaChiTieu", SqlDbType.BigInt, 8)
			};
			return sqlParams; 			
		}
		
		/// <summary>
		/// The key comes first here, unlike the insert layout, and all six parameters stay input
		/// parameters.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] sqlParams = new SqlParameter[]	
			{
				new SqlParameter("@MaChiTieu", SqlDbType.BigInt, 8),
				new SqlParameter("@LoaiChiTieu", SqlDbType.Int, 4),
				new SqlParameter("@MaDoiTuong", SqlDbType.BigInt, 8),
				new SqlParameter("@Thang", SqlDbType.Int, 4),
				new SqlParameter("@Nam", SqlDbType.Int, 4),
				new SqlParameter("@ChiTieu", SqlDbType.Float, 8)
			};
			return sqlParams; 			
		}
		#endregion
	}
}
