/*
 * Reads, deletes and saves NhaSanXuatEntity rows through SQL Server stored procedures called with
 * SqlHelper, keyed by the 64-bit MaNhaSX. Reads map seven result columns by ordinal and assign
 * only the values that are not DBNull. Saving chooses insert when the key is 0 and update
 * otherwise, fills a positional parameter array from one of two private factory methods, and
 * writes the dates and key the procedure returns back onto the entity. Apart from constant
 * procedure names the class holds no state, so calls need no particular order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.Common;

namespace BRAMETO.SQLServerDAL
{
    public class NhaSanXuatDAO : INhaSanXuat
    {
        #region SQL
        #region SQL ENTITY BASE
        private const String SQL_NhaSanXuat_INSERT = "[dbo].usp_InsertNhaSanXuat";
        private const String SQL_NhaSanXuat_UPDATE = "[dbo].usp_UpdateNhaSanXuat";
        private const String SQL_NhaSanXuat_DELETE = "[dbo].usp_DeleteNhaSanXuat";
        private const String SQL_NhaSanXuat_SELECT = "[dbo].usp_SelectNhaSanXuat";
        private const String SQL_NhaSanXuat_SELECT_ALL = "[dbo].usp_SelectNhaSanXuatsAll";
        #endregion
        #region SQL ENTITY DYNAMICS
        private const String SQL_NhaSanXuat_SELECT_DYNAMIC = "[dbo].usp_SelectNhaSanXuatsDynamic";
        private const String SQL_NhaSanXuat_DELETE_DYNAMIC = "[dbo].usp_DeleteNhaSanXuatsDynamic";
        #endregion


        
        #endregion
		
        #region INhaSanXuat Members


        /// <summary>
        /// The ordinals are 0 MaNhaSX read with GetInt64, 1 TenSX, 2 QuocTich, 3 MaNguoiTao, 4
        /// NgayTao, 5 MaNguoiSua and 6 NgaySua; column 0 must be bigint or GetInt64 throws.
        /// </summary>
        public IList<NhaSanXuatEntity> SelectAll()
        {
            IList<NhaSanXuatEntity> Collection = new List<NhaSanXuatEntity>();
            
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaSanXuat_SELECT_ALL, null))
            {
                while(reader.Read())
                {
                    NhaSanXuatEntity entity = new NhaSanXuatEntity();
                    // The DBNull check comes before each typed getter, because those getters throw
                    // on null; a skipped column leaves the property as the constructor set it.
                    if(!reader.IsDBNull(0))
                        entity.MaNhaSX = reader.GetInt64(0);
                    if(!reader.IsDBNull(1))
                        entity.TenSX = reader.GetString(1);
                    if(!reader.IsDBNull(2))
                        entity.QuocTich = reader.GetString(2);
                    if(!reader.IsDBNull(3))
                        entity.MaNguoiTao = reader.GetInt32(3);
                    if(!reader.IsDBNull(4))
                        entity.NgayTao = reader.GetDateTime(4);
                    if(!reader.IsDBNull(5))
                        entity.MaNguoiSua = reader.GetInt32(5);
                    if(!reader.IsDBNull(6))
                        entity.NgaySua = reader.GetDateTime(6);

                    Collection.Add(entity);
                }
            }

            return Collection;
        }
        
        /// <summary>
        /// Passes the WHERE text (up to 500) and ORDER BY text (up to 250) to the dynamic
        /// procedure, then maps rows exactly as SelectAll does, so both procedures must share one
        /// column layout.
        /// </summary>
        public IList<NhaSanXuatEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<NhaSanXuatEntity> Collection = new List<NhaSanXuatEntity>();
            
            SqlParameter[] parameters = {
                                        new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                                        new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
                                        };
			parameters[0].Value = whereClause;
			parameters[1].Value = orderBy;
			
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaSanXuat_SELECT_DYNAMIC, parameters))
			{
                while(reader.Read())
                {
                    NhaSanXuatEntity entity = new NhaSanXuatEntity();

					if(!reader.IsDBNull(0))
						entity.MaNhaSX = reader.GetInt64(0);
					if(!reader.IsDBNull(1))
						entity.TenSX = reader.GetString(1);
					if(!reader.IsDBNull(2))
						entity.QuocTich = reader.GetString(2);
					if(!reader.IsDBNull(3))
						entity.MaNguoiTao = reader.GetInt32(3);
					if(!reader.IsDBNull(4))
						entity.NgayTao = reader.GetDateTime(4);
					if(!reader.IsDBNull(5))
						entity.MaNguoiSua = reader.GetInt32(5);
					if(!reader.IsDBNull(6))
						entity.NgaySua = reader.GetDateTime(6);

					Collection.Add(entity);
				}
			}
			return Collection;
        }
        
        /// <summary>
        /// Returns the dynamic procedure's raw DataSet, which is useful where callers bind tables
        /// instead of entities.
        /// </summary>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            SqlParameter[] parameters = {
                                        new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                                        new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
                                        };
			parameters[0].Value = whereClause;
			parameters[1].Value = orderBy;
			
			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaSanXuat_SELECT_DYNAMIC, parameters);
			return ds;
        }

		/// <summary>
		/// The key is sent as BigInt to match the Int64 argument. When no row comes back, the fresh
		/// entity is returned with no reader values assigned, never null.
		/// </summary>
		public NhaSanXuatEntity GetNhaSanXuat(Int64 maNhaSX)
        {
            NhaSanXuatEntity entity = new NhaSanXuatEntity();
            
			SqlParameter[] parameters = { new SqlParameter("@MaNhaSX", SqlDbType.BigInt) };
			parameters[0].Value = maNhaSX;
			
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaSanXuat_SELECT, parameters))
			{
				// Reads a single row at most; any additional rows are not consumed.
				if(reader.Read())
				{
					if(!reader.IsDBNull(0))
						entity.MaNhaSX = reader.GetInt64(0);
					if(!reader.IsDBNull(1))
						entity.TenSX = reader.GetString(1);
					if(!reader.IsDBNull(2))
						entity.QuocTich = reader.GetString(2);
					if(!reader.IsDBNull(3))
						entity.MaNguoiTao = reader.GetInt32(3);
					if(!reader.IsDBNull(4))
						entity.NgayTao = reader.GetDateTime(4);
					if(!reader.IsDBNull(5))
						entity.MaNguoiSua = reader.GetInt32(5);
					if(!reader.IsDBNull(6))
						entity.NgaySua = reader.GetDateTime(6);

				}
			}
			
			return entity;
        }
        
        public void DeleteNhaSanXuat(Int64 maNhaSX)
        {
            SqlParameter[] parameters = { 
                                        new SqlParameter("@MaNhaSX", SqlDbType.BigInt),
											};
			parameters[0].Value = maNhaSX;
			
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaSanXuat_DELETE, parameters);
        }
        
        /// <summary>
        /// Every row that matches the condition string is deleted by the dynamic procedure; no
        /// affected-row count is returned.
        /// </summary>
        public void DeleteNhaSanXuatByCondition(string whereClause)
        {
            SqlParameter[] parameters = { new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500) };
			parameters[0].Value = whereClause;
			
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaSanXuat_DELETE_DYNAMIC, parameters);
        }

		/// <summary>
		/// A MaNhaSX of 0 means the row is new and goes to insert; any nonzero key goes to update.
		/// Afterwards, tmpEntity carries the dates and, on insert, the key that the procedure
		/// produced.
		/// </summary>
		public NhaSanXuatEntity SaveNhaSanXuat(NhaSanXuatEntity entity)
		{
			NhaSanXuatEntity tmpEntity = entity;
			SqlParameter[] parameters;

			//Insert for new object
			if(entity.MaNhaSX == 0)
			{
                // The insert indexes are 0 TenSX, 1 QuocTich, 2 MaNguoiTao, 3 NgayTao, 4
                // MaNguoiSua, 5 NgaySua, 6 MaNhaSX; 3, 5 and 6 are marked Output, so reordering
                // GetInsertParameters would shift every index here.
                parameters = GetInsertParameters();

					parameters[0].Value = entity.TenSX;
					parameters[1].Value = entity.QuocTich;
					parameters[2].Value = entity.MaNguoiTao;
					parameters[3].Direction = ParameterDirection.Output;
					parameters[4].Value = entity.MaNguoiSua;
					parameters[5].Direction = ParameterDirection.Output;
					parameters[6].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaSanXuat_INSERT, parameters);

				// Each output must be set by the procedure, because a DBNull value would fail
				// these casts; the key is unboxed as Int64 to match its BigInt parameter.
				tmpEntity.NgayTao = (DateTime)parameters[3].Value;
				tmpEntity.NgaySua = (DateTime)parameters[5].Value;
				tmpEntity.MaNhaSX = (Int64)parameters[6].Value;
			}
			//Update for exists object
			else
			{
                // The update indexes are 0 MaNhaSX, 1 TenSX, 2 QuocTich, 3 MaNguoiTao, 4
                // MaNguoiSua, 5 NgaySua; NgayTao is not sent, so only the modification date
                // returns.
                parameters = GetUpdateParameters();

					parameters[0].Value = entity.MaNhaSX;
					parameters[1].Value = entity.TenSX;
					parameters[2].Value = entity.QuocTich;
					parameters[3].Value = entity.MaNguoiTao;
					parameters[4].Value = entity.MaNguoiSua;
					parameters[5].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhaSanXuat_UPDATE, parameters);

				tmpEntity.NgaySua = (DateTime)parameters[5].Value;
			}

			return tmpEntity;
		}

        #endregion
		
		/// <summary>
		/// A new array on each call keeps one save's output values from leaking into another
		/// command; the element order is the contract SaveNhaSanXuat indexes by.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			SqlParameter[] parameters = {
					new SqlParameter("@TenSX", SqlDbType.NVarChar, 200),
					new SqlParameter("@QuocTich", SqlDbType.NVarChar, 50),
					new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
					new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
					new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
					new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
					new SqlParameter("@MaNhaSX", SqlDbType.BigInt, 8)
					}; 

			return parameters;
		}

		/// <summary>
		/// Follows the same per-call array rule, but puts the key first and has NgaySua as the only
		/// output slot.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] parameters = {
					new SqlParameter("@MaNhaSX", SqlDbType.BigInt, 8),
					new SqlParameter("@TenSX", SqlDbType.NVarChar, 200),
					new SqlParameter("@QuocTich", SqlDbType.NVarChar, 50),
					new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
					new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
					new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
					}; 

			return parameters;
		}
    }
}
