/*
 * Reads, deletes and saves DonViTinhEntity rows by calling SQL Server stored procedures through
 * SqlHelper, always with SqlHelper.SQLConnectionString. The read methods copy result columns by
 * ordinal into a new entity and skip DBNull columns, so those properties keep their initial
 * values. SaveDonViTinh picks insert or update from the key and fills a positional parameter array
 * from GetInsertParameters or GetUpdateParameters. It then copies the values the procedure returns
 * through output parameters back onto the entity. The class keeps no state besides constant
 * procedure names, so its methods can be called in any order.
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
    public class DonViTinhDAO : IDonViTinh
    {
        #region SQL
        #region SQL ENTITY BASE
        private const String SQL_DonViTinh_INSERT = "[dbo].usp_InsertDonViTinh";
        private const String SQL_DonViTinh_UPDATE = "[dbo].usp_UpdateDonViTinh";
        private const String SQL_DonViTinh_DELETE = "[dbo].usp_DeleteDonViTinh";
        private const String SQL_DonViTinh_SELECT = "[dbo].usp_SelectDonViTinh";
        private const String SQL_DonViTinh_SELECT_ALL = "[dbo].usp_SelectDonViTinhsAll";
        #endregion
        #region SQL ENTITY DYNAMICS
        private const String SQL_DonViTinh_SELECT_DYNAMIC = "[dbo].usp_SelectDonViTinhsDynamic";
        private const String SQL_DonViTinh_DELETE_DYNAMIC = "[dbo].usp_DeleteDonViTinhsDynamic";
        #endregion


        
        #endregion
		
        #region IDonViTinh Members


        /// <summary>
        /// Reads every row, taking ordinals 0 to 5 as MaDVT, TenDVT, MaNguoiTao, NgayTao,
        /// MaNguoiSua and NgaySua, so the procedure's column order must match; an empty result
        /// yields an empty list, not null.
        /// </summary>
        public IList<DonViTinhEntity> SelectAll()
        {
            IList<DonViTinhEntity> Collection = new List<DonViTinhEntity>();
            
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DonViTinh_SELECT_ALL, null))
            {
                while(reader.Read())
                {
                    DonViTinhEntity entity = new DonViTinhEntity();
                    // Each column is tested for DBNull first, because GetInt32, GetString and
                    // GetDateTime throw on a null column.
                    if(!reader.IsDBNull(0))
                        entity.MaDVT = reader.GetInt32(0);
                    if(!reader.IsDBNull(1))
                        entity.TenDVT = reader.GetString(1);
                    if(!reader.IsDBNull(2))
                        entity.MaNguoiTao = reader.GetInt32(2);
                    if(!reader.IsDBNull(3))
                        entity.NgayTao = reader.GetDateTime(3);
                    if(!reader.IsDBNull(4))
                        entity.MaNguoiSua = reader.GetInt32(4);
                    if(!reader.IsDBNull(5))
                        entity.NgaySua = reader.GetDateTime(5);

                    Collection.Add(entity);
                }
            }

            return Collection;
        }
        
        /// <summary>
        /// Both strings go unchanged to the dynamic select procedure, and its rows are mapped with
        /// the same ordinals as SelectAll, so that procedure must return the same column order.
        /// </summary>
        public IList<DonViTinhEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<DonViTinhEntity> Collection = new List<DonViTinhEntity>();
            
            SqlParameter[] parameters = {
                                        new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                                        new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
                                        };
			parameters[0].Value = whereClause;
			parameters[1].Value = orderBy;
			
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DonViTinh_SELECT_DYNAMIC, parameters))
			{
                while(reader.Read())
                {
                    DonViTinhEntity entity = new DonViTinhEntity();

					if(!reader.IsDBNull(0))
						entity.MaDVT = reader.GetInt32(0);
					if(!reader.IsDBNull(1))
						entity.TenDVT = reader.GetString(1);
					if(!reader.IsDBNull(2))
						entity.MaNguoiTao = reader.GetInt32(2);
					if(!reader.IsDBNull(3))
						entity.NgayTao = reader.GetDateTime(3);
					if(!reader.IsDBNull(4))
						entity.MaNguoiSua = reader.GetInt32(4);
					if(!reader.IsDBNull(5))
						entity.NgaySua = reader.GetDateTime(5);

					Collection.Add(entity);
				}
			}
			return Collection;
        }
        
        /// <summary>
        /// Uses the same procedure and parameters as SelectByCondition but hands back the raw
        /// DataSet instead of entities.
        /// </summary>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            SqlParameter[] parameters = {
                                        new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                                        new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
                                        };
			parameters[0].Value = whereClause;
			parameters[1].Value = orderBy;
			
			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DonViTinh_SELECT_DYNAMIC, parameters);
			return ds;
        }

		/// <summary>
		/// If the procedure returns no row, the method returns a fresh entity that has no reader
		/// values assigned instead of null, so callers must detect a miss from its fields.
		/// </summary>
		public DonViTinhEntity GetDonViTinh(int maDVT)
        {
            DonViTinhEntity entity = new DonViTinhEntity();
            
			SqlParameter[] parameters = { new SqlParameter("@MaDVT", SqlDbType.Int) };
			parameters[0].Value = maDVT;
			
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DonViTinh_SELECT, parameters))
			{
				// Only the first row is read; any further rows are ignored.
				if(reader.Read())
				{
					if(!reader.IsDBNull(0))
						entity.MaDVT = reader.GetInt32(0);
					if(!reader.IsDBNull(1))
						entity.TenDVT = reader.GetString(1);
					if(!reader.IsDBNull(2))
						entity.MaNguoiTao = reader.GetInt32(2);
					if(!reader.IsDBNull(3))
						entity.NgayTao = reader.GetDateTime(3);
					if(!reader.IsDBNull(4))
						entity.MaNguoiSua = reader.GetInt32(4);
					if(!reader.IsDBNull(5))
						entity.NgaySua = reader.GetDateTime(5);
				}
			}
			
			return entity;
        }
        
        public void DeleteDonViTinh(int maDVT)
        {
            SqlParameter[] parameters = { 
                                        new SqlParameter("@MaDVT", SqlDbType.Int),
											};
			parameters[0].Value = maDVT;
			
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DonViTinh_DELETE, parameters);
        }
        
        public void DeleteDonViTinhByCondition(string whereClause)
        {
            SqlParameter[] parameters = { new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500) };
			parameters[0].Value = whereClause;
			
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DonViTinh_DELETE_DYNAMIC, parameters);
        }

		public DonViTinhEntity SaveDonViTinh(DonViTinhEntity entity)
		{
			DonViTinhEntity tmpEntity = entity;
			SqlParameter[] parameters;

			//Insert for new object
			if(entity.MaDVT == 0)
			{
                // The indexes follow GetInsertParameters: 0 TenDVT, 1 MaNguoiTao, 2 NgayTao, 3
                // MaNguoiSua, 4 NgaySua, 5 MaDVT; indexes 2, 4 and 5 are marked Output and get no
                // input value.
                parameters = GetInsertParameters();

					parameters[0].Value = entity.TenDVT;
					parameters[1].Value = entity.MaNguoiTao;
					parameters[2].Direction = ParameterDirection.Output;
					parameters[3].Value = entity.MaNguoiSua;
					parameters[4].Direction = ParameterDirection.Output;
					parameters[5].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DonViTinh_INSERT, parameters);

				// These casts need the procedure to set each output; a DBNull output would fail
				// the cast.
				tmpEntity.NgayTao = (DateTime)parameters[2].Value;
				tmpEntity.NgaySua = (DateTime)parameters[4].Value;
				tmpEntity.MaDVT = (int)parameters[5].Value;
			}
			//Update for exists object
			else
			{
                // The update order is 0 MaDVT, 1 TenDVT, 2 MaNguoiTao, 3 MaNguoiSua, 4 NgaySua;
                // NgayTao is not sent, and only NgaySua is read back.
                parameters = GetUpdateParameters();

					parameters[0].Value = entity.MaDVT;
					parameters[1].Value = entity.TenDVT;
					parameters[2].Value = entity.MaNguoiTao;
					parameters[3].Value = entity.MaNguoiSua;
					parameters[4].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DonViTinh_UPDATE, parameters);

				tmpEntity.NgaySua = (DateTime)parameters[4].Value;
			}

			return tmpEntity;
		}

        #endregion
		
		/// <summary>
		/// A new array is built on each call so that parameter objects and their output values are
		/// not shared between commands; the element order is the index contract SaveDonViTinh
		/// relies on.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			SqlParameter[] parameters = {
					new SqlParameter("@TenDVT", SqlDbType.NVarChar, 50),
					new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
					new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
					new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
					new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
					new SqlParameter("@MaDVT", SqlDbType.Int, 4)
					}; 

			return parameters;
		}

		/// <summary>
		/// Follows the same fresh-array rule as GetInsertParameters, but puts the key first and has
		/// NgaySua as its only output.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] parameters = {
					new SqlParameter("@MaDVT", SqlDbType.Int, 4),
					new SqlParameter("@TenDVT", SqlDbType.NVarChar, 50),
					new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
					new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
					new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
					}; 

			return parameters;
		}
    }
}
