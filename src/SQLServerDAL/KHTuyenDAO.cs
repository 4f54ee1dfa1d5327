/*
 * Reads and writes KHTuyen rows through stored procedures run by SqlHelper against
 * SqlHelper.SQLConnectionString; the class keeps no instance state between calls. The three
 * reader-based selects map the same nine result columns by ordinal into KHTuyenEntity and skip
 * NULL columns, so those properties keep whatever the entity's constructor gave them. SaveKHTuyen
 * picks insert or update from whether MaKHTuyen is 0, fills a parameter array from one of the two
 * private factories, and copies the server-set output values back onto the caller's entity. The
 * factories' positional order must match the indexes SaveKHTuyen writes to.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;

using BRAMETO.IDAL;
using BRAMETO.Entity;
using BRAMETO.Common;

namespace BRAMETO.SQLServerDAL
{
    /// <summary>
	/// Data access class for table KHTuyen Table.
	/// </summary>
	public class KHTuyenDAO : IKHTuyen
    {
        #region Constructor
        /// <summary>
        /// To create SQLServer data access class for table KHTuyen Table.
        /// </summary>
        public KHTuyenDAO()
        {
        }
        #endregion

        #region Constants
        /// <summary>
        /// The two Dynamic procedures take caller-built condition text rather than typed key
        /// parameters.
        /// </summary>
        private const string SQL_KHTuyen_INSERT = "[dbo].usp_InsertKHTuyen";
        private const string SQL_KHTuyen_UPDATE = "[dbo].usp_UpdateKHTuyen";
        private const string SQL_KHTuyen_DELETE = "[dbo].usp_DeleteKHTuyen";
        private const string SQL_KHTuyen_SELECT = "[dbo].usp_SelectKHTuyen";
        private const string SQL_KHTuyen_SELECT_ALL = "[dbo].usp_SelectKHTuyensAll";
        private const string SQL_KHTuyen_SELECT_DYNAMIC = "[dbo].usp_SelectKHTuyensDynamic";
        private const string SQL_KHTuyen_DELETE_DYNAMIC = "[dbo].usp_DeleteKHTuyensDynamic";
        #endregion Constants

        #region Methods
        #region SelectAll
        /// <summary>
        /// Select all from KHTuyen Table.
        /// </summary>
        /// <returns>IList of KHTuyenEntity</returns>
        public IList<KHTuyenEntity> SelectAll()
        {
            // Stays empty, not null, when the procedure returns no rows.
            IList<KHTuyenEntity> entityList = new List<KHTuyenEntity>();
            // The null parameter array is passed because the select-all procedure takes no
            // arguments; the using block disposes the reader even if mapping throws.
            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KHTuyen_SELECT_ALL, null))
            {
                while (dr.Read())
                {
                    KHTuyenEntity entity = new KHTuyenEntity();
                    // Ordinals 0 to 8 must follow the procedure's column order, and GetInt64
                    // versus GetInt32 must match bigint versus int columns, or the getter throws
                    // InvalidCastException.
                    if (!dr.IsDBNull(0)) entity.MaKHTuyen = dr.GetInt64(0);
                    if (!dr.IsDBNull(1)) entity.MaKH = dr.GetInt64(1);
                    if (!dr.IsDBNull(2)) entity.MaTuyen = dr.GetInt32(2);
                    if (!dr.IsDBNull(3)) entity.TuNgay = dr.GetDateTime(3);
                    if (!dr.IsDBNull(4)) entity.DenNgay = dr.GetDateTime(4);
                    if (!dr.IsDBNull(5)) entity.MaNguoiTao = dr.GetInt32(5);
                    if (!dr.IsDBNull(6)) entity.NgayTao = dr.GetDateTime(6);
                    if (!dr.IsDBNull(7)) entity.MaNguoiSua = dr.GetInt32(7);
                    if (!dr.IsDBNull(8)) entity.NgaySua = dr.GetDateTime(8);
                    entityList.Add(entity);
                }
            }

            return entityList;
        }
        #endregion 'SelectAll'

        #region Select By Condition
        /// <summary>
        /// Select from dynamic by condition.
        /// </summary>
        /// <param name="whereClause">The where clause.  This should contain the entire where clause</param>
        /// <returns>IList of KHTuyenEntity</returns>
        public IList<KHTuyenEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<KHTuyenEntity> entityList = new List<KHTuyenEntity>();
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)};
            // Values go to the procedure as text in parameters sized 500 and 250 characters, so
            // longer clauses may be cut at those sizes before they reach the server.
            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;
            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KHTuyen_SELECT_DYNAMIC, parameters))
            {
                while (dr.Read()) 
                {
                    KHTuyenEntity entity = new KHTuyenEntity();
                    // Same ordinal mapping as SelectAll; a change to the result columns has to be
                    // made in all three copies.
                    if (!dr.IsDBNull(0)) entity.MaKHTuyen = dr.GetInt64(0);
                    if (!dr.IsDBNull(1)) entity.MaKH = dr.GetInt64(1);
                    if (!dr.IsDBNull(2)) entity.MaTuyen = dr.GetInt32(2);
                    if (!dr.IsDBNull(3)) entity.TuNgay = dr.GetDateTime(3);
                    if (!dr.IsDBNull(4)) entity.DenNgay = dr.GetDateTime(4);
                    if (!dr.IsDBNull(5)) entity.MaNguoiTao = dr.GetInt32(5);
                    if (!dr.IsDBNull(6)) entity.NgayTao = dr.GetDateTime(6);
                    if (!dr.IsDBNull(7)) entity.MaNguoiSua = dr.GetInt32(7);
                    if (!dr.IsDBNull(8)) entity.NgaySua = dr.GetDateTime(8);
                    entityList.Add(entity);
                }
            }

            return entityList;
        }
        #endregion 'SelectByCondition'

        #region SelectTableByCondition
        /// <summary>
        /// Runs the same dynamic procedure as SelectByCondition but returns the raw DataSet, so
        /// column names and types come straight from the procedure instead of the entity mapping.
        /// </summary>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)};
            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;
            DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KHTuyen_SELECT_DYNAMIC, parameters);

            return ds;
        }
        #endregion 'SelectTableByCondition'
        #region GetKHTuyen
        /// <summary>
        /// Get an entity KHTuyen.
        /// </summary>
        /// <returns>KHTuyenEntity.</returns>
        public KHTuyenEntity GetKHTuyen(long maKHTuyen)
        {
            // Created before the query, so when no row matches the caller still gets a fresh
            // entity with default values rather than null.
            KHTuyenEntity entity = new KHTuyenEntity();
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@MaKHTuyen", SqlDbType.BigInt)};
            parameters[0].Value = maKHTuyen;
            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, 
                                                               SQL_KHTuyen_SELECT, parameters))
            {
                // Only the first row is read; any further rows for the same key are ignored.
                if (dr.Read())
                {
                    if (!dr.IsDBNull(0)) entity.MaKHTuyen = dr.GetInt64(0);
                    if (!dr.IsDBNull(1)) entity.MaKH = dr.GetInt64(1);
                    if (!dr.IsDBNull(2)) entity.MaTuyen = dr.GetInt32(2);
                    if (!dr.IsDBNull(3)) entity.TuNgay = dr.GetDateTime(3);
                    if (!dr.IsDBNull(4)) entity.DenNgay = dr.GetDateTime(4);
                    if (!dr.IsDBNull(5)) entity.MaNguoiTao = dr.GetInt32(5);
                    if (!dr.IsDBNull(6)) entity.NgayTao = dr.GetDateTime(6);
                    if (!dr.IsDBNull(7)) entity.MaNguoiSua = dr.GetInt32(7);
                    if (!dr.IsDBNull(8)) entity.NgaySua = dr.GetDateTime(8);
                }
            }

            return entity;
        }
        #endregion 'GetKHTuyen'
        #region DeleteKHTuyen
        /// <summary>
        /// Delete an entity in KHTuyen with specified Primary Key.
        /// </summary>
        public void DeleteKHTuyen(long maKHTuyen)
        {
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@MaKHTuyen", SqlDbType.BigInt)};
            parameters[0].Value = maKHTuyen;
            // The affected-row count is not examined, so deleting a key that does not exist
            // completes without error here.
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KHTuyen_DELETE, parameters);
        }

        /// <summary>
        /// Delete entities in KHTuyen matching the specified where clause.
        /// </summary>
        public void DeleteKHTuyenByCondition(string whereClause)
        {
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)};
            // The condition text is forwarded as-is to the dynamic delete procedure, with the same
            // 500-character parameter size as the selects.
            parameters[0].Value = whereClause;
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KHTuyen_DELETE_DYNAMIC, parameters);
        }
        #endregion 'DeleteKHTuyen'
        #region SaveKHTuyen
        /// <summary>
        /// Save an entity into KHTuyen table.
        /// </summary>
        /// <param name="entity">A KHTuyenEntity object.</param>
        /// <returns>A KHTuyenEntity object.</returns>
        public KHTuyenEntity SaveKHTuyen(KHTuyenEntity entity)
        {
            // Same reference as the argument, so the caller's own object receives the output
            // values set below.
            KHTuyenEntity result = entity;
            SqlParameter[] parameters;
            // A key of 0 marks an unsaved row: an entity with MaKHTuyen 0 goes through the insert
            // procedure, while one with MaKHTuyen 42 updates row 42.
            if (entity.MaKHTuyen == 0)
            {
                parameters = GetInsertParameters();
                parameters[0].Value = entity.MaKH;
                parameters[1].Value = entity.MaTuyen;
                // DateTime.MinValue stands for "no date" and is sent as SQL NULL; it also lies
                // outside SqlDateTime's range, so casting it would throw.
                parameters[2].Value = (entity.TuNgay != DateTime.MinValue ? (SqlDateTime)entity.TuNgay : SqlDateTime.Null);
                // The end date uses DateTime.MaxValue as its "no date" marker, also sent as SQL
                // NULL.
                parameters[3].Value = (entity.DenNgay != DateTime.MaxValue ? (SqlDateTime)entity.DenNgay : SqlDateTime.Null);
                parameters[4].Value = entity.MaNguoiTao;
                // NgayTao gets no input value; the procedure sets it and returns it through this
                // output parameter.
                parameters[5].Direction = ParameterDirection.Output;
                parameters[6].Value = entity.MaNguoiSua;
                parameters[7].Direction = ParameterDirection.Output;
                parameters[8].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KHTuyen_INSERT, parameters);
                // Output values are only available after ExecuteNonQuery returns; the casts throw
                // if the procedure leaves an output as DBNull.
                result.NgayTao = (DateTime)parameters[5].Value;
                result.NgaySua = (DateTime)parameters[7].Value;
                // Writing the new key back means a second SaveKHTuyen call on the same object
                // takes the update branch instead of inserting again.
                result.MaKHTuyen = (long)parameters[8].Value;
            }
            else
            {
                // The update array puts the key first and has no NgayTao slot, so its indexes
                // differ from the insert branch.
                parameters = GetUpdateParameters();
                parameters[0].Value = entity.MaKHTuyen;
                parameters[1].Value = entity.MaKH;
                parameters[2].Value = entity.MaTuyen;
                parameters[3].Value = (entity.TuNgay != DateTime.MinValue ? (SqlDateTime)entity.TuNgay : SqlDateTime.Null);
                parameters[4].Value = (entity.DenNgay != DateTime.MaxValue ? (SqlDateTime)entity.DenNgay : SqlDateTime.Null);
                parameters[5].Value = entity.MaNguoiTao;
                parameters[6].Value = entity.MaNguoiSua;
                parameters[7].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KHTuyen_UPDATE, parameters);
                // Only NgaySua is refreshed from the server; NgayTao on the entity stays as the
                // caller supplied it.
                result.NgaySua = (DateTime)parameters[7].Value;
            }

            return result;
        }
        #endregion SaveKHTuyen

        #region GetInsertParameters
        /// <summary>
        /// Nine parameters with the generated key last; SaveKHTuyen sets values by index, so
        /// reordering here shifts every assignment in the insert branch.
        /// </summary>
        private static SqlParameter[] GetInsertParameters()
        {
            SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@MaKH", SqlDbType.BigInt, 8),
				new SqlParameter("@MaTuyen", SqlDbType.Int, 4),
				new SqlParameter("@TuNgay", SqlDbType.DateTime, 8),
				new SqlParameter("@DenNgay", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@MaKHTuyen", SqlDbType.BigInt, 8)};
            return parameters;
        }
        #endregion 'GetInsertParameters'

        #region GetUpdateParameters
        /// <summary>
        /// Eight parameters with the key first and NgaySua as the only output; the order must match
        /// the indexes used in SaveKHTuyen's update branch.
        /// </summary>
        private static SqlParameter[] GetUpdateParameters()
        {
            SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@MaKHTuyen", SqlDbType.BigInt, 8),
				new SqlParameter("@MaKH", SqlDbType.BigInt, 8),
				new SqlParameter("@MaTuyen", SqlDbType.Int, 4),
				new SqlParameter("@TuNgay", SqlDbType.DateTime, 8),
				new SqlParameter("@DenNgay", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)};
            return parameters;
        }
        #endregion 'GetUpdateParameters'
        #endregion 'Methods'
    }
}
