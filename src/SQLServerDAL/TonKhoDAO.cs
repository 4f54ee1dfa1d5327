/*
 * Reads and writes TonKhoEntity rows through stored procedures and copies result columns onto
 * entities by position. Most calls open their own connection from SqlHelper.SQLConnectionString.
 * TangTonKhoTransaction instead runs a procedure on the caller's connection and transaction.
 * GetMatHangTonKho looks a row up by a MaMH and MaKho pair, and its result carries an extra TenMH
 * column that shifts later positions by one. SaveTonKho inserts when MaTK is 0 and otherwise
 * updates. It takes the dates, and on insert the new key, back from output parameters filled into
 * arrays built by the two private helpers.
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
	/// Holds no instance state beyond constant procedure names.
	/// </summary>
	public class TonKhoDAO : ITonKho
	{
		#region private const string	
				/// <summary>
				/// This procedure's result has TenMH at position 2, so its reader mapping differs
				/// from the other selects, which have eight columns.
				/// </summary>
				private const string SQL_MatHang_TonKho_SELECT = "[dbo].[usp_SelectMatHangTonKho]";

		private const string SQL_TonKho_INSERT = "[dbo].usp_InsertTonKho";
		private const string SQL_TonKho_UPDATE = "[dbo].usp_UpdateTonKho";
		private const string SQL_TonKho_DELETE = "[dbo].usp_DeleteTonKho";
		private const string SQL_TonKho_SELECT = "[dbo].usp_SelectTonKho";
		private const string SQL_TonKho_SELECT_ALL = "[dbo].usp_SelectTonKhosAll";
		private const string SQL_TonKho_SELECT_DYNAMIC = "[dbo].usp_SelectTonKhosDynamic";
		private const string SQL_TonKho_DELETE_DYNAMIC = "[dbo].usp_DeleteTonKhosDynamic";
		#endregion
		/// <summary>
		/// Matches on the MaMH and MaKho pair and reads only the first row. Columns are 0 MaTK, 1
		/// MaMH, 2 TenMH, 3 MaKho, 4 SL, 5 MaNguoiTao, 6 NgayTao, 7 MaNguoiSua and 8 NgaySua. With
		/// no match, it returns a new entity rather than null.
		/// </summary>
		public TonKhoEntity GetMatHangTonKho(long maMH, int maKho)
		{
			// Entity
			TonKhoEntity entity	=	new TonKhoEntity(); 

			SqlParameter[] arrParam ={						
						new SqlParameter("@MaMH", SqlDbType.BigInt),
						new SqlParameter("@MaKho", SqlDbType.Int)
					};

			arrParam[0].Value = maMH;
			arrParam[1].Value = maKho;
			SqlDataReader reader	= SqlHelper.ExecuteReader(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_MatHang_TonKho_SELECT, 
					arrParam
				);
			 
			// The finally block disposes the reader even when a Get call throws on an unexpected
			// column type.
			try
			{ 
				if (reader.Read())
				{
					//Column "MaTK"
					if(!reader.IsDBNull(0)) entity.MaTK = reader.GetInt64(0);
					//Column "MaMH"
					if(!reader.IsDBNull(1)) entity.MaMH = reader.GetInt64(1);
					//Column "TenMH"
					if(!reader.IsDBNull(2)) entity.TenMH = reader.GetString(2);
					//Column "MaKho"
					if(!reader.IsDBNull(3)) entity.MaKho = reader.GetInt32(3);
					//Column "SL"
					if(!reader.IsDBNull(4)) entity.SL = reader.GetDouble(4);
					//Column "MaNguoiTao"
					if(!reader.IsDBNull(5)) entity.MaNguoiTao = reader.GetInt32(5);
					//Column "NgayTao"
					if(!reader.IsDBNull(6)) entity.NgayTao = reader.GetDateTime(6);
					//Column "MaNguoiSua"
					if(!reader.IsDBNull(7)) entity.MaNguoiSua = reader.GetInt32(7);
					//Column "NgaySua"
					if(!reader.IsDBNull(8)) entity.NgaySua = reader.GetDateTime(8);
				}
			}
			finally
			{
				if (reader != null) reader.Dispose();
			}
			return entity;
		}

		/// <summary>
		/// Builds its own SqlCommand instead of using SqlHelper so it can bind to con and ts. con
		/// must already be open and ts must belong to it, or ExecuteNonQuery throws. What x does to
		/// the stored quantity is decided by the procedure.
		/// </summary>
		public void TangTonKhoTransaction(long maMH, int maKho, double x, SqlConnection con, SqlTransaction ts)
		{
			string spName = "[usp_extend_TangTonKho]";

			SqlCommand dcmd = new SqlCommand(spName, con, ts);
			dcmd.CommandType = CommandType.StoredProcedure;

			// The parameter types are inferred from the values: long maps to BigInt, int to Int
			// and double to Float.
			dcmd.Parameters.Add(new SqlParameter("@MaMH", maMH));
			dcmd.Parameters.Add(new SqlParameter("@MaKho", maKho));
			dcmd.Parameters.Add(new SqlParameter("@x", x));

			// Any affected-row count is discarded, so a pair with no matching row does not raise
			// an error here.
			dcmd.ExecuteNonQuery();
		}
		
		/// <summary>
		/// No parameters are sent. Columns are read as 0 MaTK, 1 MaMH, 2 MaKho, 3 SL, 4 MaNguoiTao,
		/// 5 NgayTao, 6 MaNguoiSua and 7 NgaySua; a NULL column leaves that property at the new
		/// entity's value.
		/// </summary>
		public IList<BRAMETO.Entity.TonKhoEntity> SelectAll(){
			IList<BRAMETO.Entity.TonKhoEntity> entityList = new List<BRAMETO.Entity.TonKhoEntity>();
			
			using (SqlDataReader reader = SqlHelper.ExecuteReader(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_TonKho_SELECT_ALL, 
					(SqlParameter[]) null))
			{
				while (reader.Read())
				{
					BRAMETO.Entity.TonKhoEntity entity = new BRAMETO.Entity.TonKhoEntity();
					// Column "MaTK"
					if(!reader.IsDBNull(0)) entity.MaTK = reader.GetInt64(0);
					// Column "MaMH"
					if(!reader.IsDBNull(1)) entity.MaMH = reader.GetInt64(1);
					// Column "MaKho"
					if(!reader.IsDBNull(2)) entity.MaKho = reader.GetInt32(2);
					// Column "SL"
					if(!reader.IsDBNull(3)) entity.SL = reader.GetDouble(3);
					// Column "MaNguoiTao"
					if(!reader.IsDBNull(4)) entity.MaNguoiTao = reader.GetInt32(4);
					// Column "NgayTao"
					if(!reader.IsDBNull(5)) entity.NgayTao = reader.GetDateTime(5);
					// Column "MaNguoiSua"
					if(!reader.IsDBNull(6)) entity.MaNguoiSua = reader.GetInt32(6);
					// Column "NgaySua"
					if(!reader.IsDBNull(7)) entity.NgaySua = reader.GetDateTime(7);
					entityList.Add(entity);
				}
			}
			return entityList;
		}

		/// <summary>
		/// Filter and ordering go as NVarChar parameters of 500 and 250 characters, and longer text
		/// is cut by those sizes. The column mapping is the same as in SelectAll.
		/// </summary>
		public IList<BRAMETO.Entity.TonKhoEntity> SelectByCondition(
			string whereClause, 
			string orderBy)
		{
			IList<BRAMETO.Entity.TonKhoEntity> entityList = new List<BRAMETO.Entity.TonKhoEntity>();
			
			// Sql Parameters
			SqlParameter[] arrParam ={
						new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
						new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
					};
			arrParam[0].Value = whereClause;
			arrParam[1].Value = orderBy;
			// The using block closes the reader after the loop. With no matching rows, the method
			// returns an empty list, not null.
			using (SqlDataReader reader = SqlHelper.ExecuteReader(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_TonKho_SELECT_DYNAMIC, 
					arrParam))
			{
				while (reader.Read())
				{
					BRAMETO.Entity.TonKhoEntity	entity = new BRAMETO.Entity.TonKhoEntity();
					// Column "MaTK"
					if(!reader.IsDBNull(0)) entity.MaTK = reader.GetInt64(0);
					// Column "MaMH"
					if(!reader.IsDBNull(1)) entity.MaMH = reader.GetInt64(1);
					// Column "MaKho"
					if(!reader.IsDBNull(2)) entity.MaKho = reader.GetInt32(2);
					// Column "SL"
					if(!reader.IsDBNull(3)) entity.SL = reader.GetDouble(3);
					// Column "MaNguoiTao"
					if(!reader.IsDBNull(4)) entity.MaNguoiTao = reader.GetInt32(4);
					// Column "NgayTao"
					if(!reader.IsDBNull(5)) entity.NgayTao = reader.GetDateTime(5);
					// Column "MaNguoiSua"
					if(!reader.IsDBNull(6)) entity.MaNguoiSua = reader.GetInt32(6);
					// Column "NgaySua"
					if(!reader.IsDBNull(7)) entity.NgaySua = reader.GetDateTime(7);
					entityList.Add(entity);
				}
			}
			return entityList;
		}

		/// <summary>
		/// Uses the same dynamic procedure but returns SqlHelper's DataSet without mapping rows to
		/// entities.
		/// </summary>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			// Sql Parameters
			SqlParameter[] arrParam ={
						new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
						new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
					};
			arrParam[0].Value = whereClause;
			arrParam[1].Value = orderBy;
			return SqlHelper.ExecuteDataset(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_TonKho_SELECT_DYNAMIC, 
					arrParam);
		}
        
		/// <summary>
		/// Reads one row by the MaTK key using the eight-column layout. If the key is not found, it
		/// returns a new entity instead of null.
		/// </summary>
		public BRAMETO.Entity.TonKhoEntity GetTonKho(long maTK)
		{
			// Entity
			BRAMETO.Entity.TonKhoEntity entity = new BRAMETO.Entity.TonKhoEntity(); 

			SqlParameter[] arrParam ={						
																new SqlParameter("@MaTK", SqlDbType.BigInt)
					};

			arrParam[0].Value = maTK;		
			SqlDataReader reader = SqlHelper.ExecuteReader(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_TonKho_SELECT, 
					arrParam
				);
			
			// The reader is disposed in finally, so a failed column read does not leave it open.
			try
			{ 
				if (reader.Read())
				{
					// Column "MaTK"
					if(!reader.IsDBNull(0)) entity.MaTK = reader.GetInt64(0);
					// Column "MaMH"
					if(!reader.IsDBNull(1)) entity.MaMH = reader.GetInt64(1);
					// Column "MaKho"
					if(!reader.IsDBNull(2)) entity.MaKho = reader.GetInt32(2);
					// Column "SL"
					if(!reader.IsDBNull(3)) entity.SL = reader.GetDouble(3);
					// Column "MaNguoiTao"
					if(!reader.IsDBNull(4)) entity.MaNguoiTao = reader.GetInt32(4);
					// Column "NgayTao"
					if(!reader.IsDBNull(5)) entity.NgayTao = reader.GetDateTime(5);
					// Column "MaNguoiSua"
					if(!reader.IsDBNull(6)) entity.MaNguoiSua = reader.GetInt32(6);
					// Column "NgaySua"
					if(!reader.IsDBNull(7)) entity.NgaySua = reader.GetDateTime(7);
				}
			}
			finally
			{
				if (reader != null) reader.Dispose();
			}
			return entity;
		}
		
		/// <summary>
		/// Runs on its own connection, so the delete commits independently of any other work.
		/// </summary>
		public void DeleteTonKho(long maTK)
		{
			SqlParameter[] arrParam ={						
																new SqlParameter("@MaTK", SqlDbType.BigInt)
					};

			arrParam[0].Value = maTK;
			SqlHelper.ExecuteNonQuery(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_TonKho_DELETE, 
					arrParam
				);
		}

		/// <summary>
		/// Which rows go is decided by the procedure from whereClause, and text beyond 500
		/// characters is cut by the parameter size.
		/// </summary>
		public void DeleteTonKhoByCondition(string whereClause)
		{
			SqlParameter[] arrParam ={
						new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
					};
			arrParam[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_TonKho_DELETE_DYNAMIC, 
					arrParam);
		}

		/// <summary>
		/// MaTK 0 means insert, and any other value means update. Returns the same object it was
		/// given, with the values from the output parameters written into it. Example: an entity
		/// with MaTK 0, MaMH 12, MaKho 3 and SL 40 is inserted. The outputs then fill NgayTao,
		/// NgaySua and the new MaTK, say 101, and saving it again updates row 101.
		/// </summary>
		public BRAMETO.Entity.TonKhoEntity SaveTonKho(BRAMETO.Entity.TonKhoEntity entity)
		{
			BRAMETO.Entity.TonKhoEntity newEntity = entity;
            
			// If identity = 0, perform an insert; Otherwise, update
			if (entity.MaTK == 0)
			{
				SqlParameter[] arrParam = GetInsertParameters();
				arrParam[0].Value = entity.MaMH;
				arrParam[1].Value = entity.MaKho;
				arrParam[2].Value = entity.SL;
				arrParam[3].Value = entity.MaNguoiTao;
				// The outputs at indexes 4 (@NgayTao) and 6 (@NgaySua) sit between inputs. Any
				// NgayTao or NgaySua already on the entity is not sent, and these indexes must
				// follow GetInsertParameters' order exactly.
				arrParam[4].Direction = ParameterDirection.Output;
				arrParam[5].Value = entity.MaNguoiSua;
				arrParam[6].Direction = ParameterDirection.Output;
				arrParam[7].Direction = ParameterDirection.Output;
				
				SqlHelper.ExecuteNonQuery(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_TonKho_INSERT, 
					arrParam
				);
				// Each cast throws if the procedure leaves that output NULL, because Value is then
				// DBNull.
				newEntity.NgayTao = (DateTime) arrParam[4].Value;
				newEntity.NgaySua = (DateTime) arrParam[6].Value;
				newEntity.MaTK = (long) arrParam[7].Value;
			}
			else
			{
				// The update sends every field except NgayTao, including MaNguoiTao, so whatever
				// the entity holds there overwrites the stored value.
				SqlParameter[] arrParam = GetUpdateParameters();
				arrParam[0].Value = entity.MaTK;
				arrParam[1].Value = entity.MaMH;
				arrParam[2].Value = entity.MaKho;
				arrParam[3].Value = entity.SL;
				arrParam[4].Value = entity.MaNguoiTao;
				arrParam[5].Value = entity.MaNguoiSua;
				arrParam[6].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(	
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_TonKho_UPDATE,
					arrParam
				);
				// Only NgaySua is refreshed. NgayTao stays whatever the entity already held.
				newEntity.NgaySua = (DateTime) arrParam[6].Value;
			}		
			return newEntity;		
		}

		// Create Parameters
		private static SqlParameter[] GetInsertParameters()
		{
			// SaveTonKho relies on this order: inputs at 0, 1, 2, 3 and 5, outputs at 4, 6 and 7.
			SqlParameter[] arrParam ={
									new SqlParameter("@MaMH", SqlDbType.BigInt, 8),
									new SqlParameter("@MaKho", SqlDbType.Int, 4),
									new SqlParameter("@SL", SqlDbType.Float, 8),
									new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
									new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
									new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
									new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
									new SqlParameter("@MaTK", SqlDbType.BigInt, 8)
					};
			return arrParam;
		}

		// Create Parameters
		private static SqlParameter[] GetUpdateParameters()
		{
			// This array has no @NgayTao, and the key is at index 0. SaveTonKho fills indexes 0 to
			// 5 and reads @NgaySua back from index 6.
			SqlParameter[] arrParam ={
									new SqlParameter("@MaTK", SqlDbType.BigInt, 8),
									new SqlParameter("@MaMH", SqlDbType.BigInt, 8),
									new SqlParameter("@MaKho", SqlDbType.Int, 4),
									new SqlParameter("@SL", SqlDbType.Float, 8),
									new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
									new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
									new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
					};
			return arrParam;
		}
	}
}
