/*
 * Implements ITyGia against SQL Server by calling stored procedures by name through SqlHelper on
 * SqlHelper.SQLConnectionString. Every read maps result columns 0 to 8 by position into a
 * TyGiaEntity, so each procedure must return columns in that exact order and type.
 * SelectByCondition and SelectTableByCondition share one dynamic procedure, returning either
 * entities or a raw DataSet. SaveTyGia inserts when MaTG is 0 and updates otherwise, then copies
 * server-set values from output parameters back onto the entity it was given.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using BRAMETO.IDAL;
using BRAMETO.Entity;
using BRAMETO.Common;

namespace BRAMETO.SQLServerDAL
{
    public class TyGiaDAO : ITyGia
    {
        /// <summary>
        /// Each name is run with CommandType.StoredProcedure, so these hold procedure names, not
        /// SQL text.
        /// </summary>
        private const string SQL_TyGia_INSERT = "[dbo].usp_InsertTyGia";
        private const string SQL_TyGia_UPDATE = "[dbo].usp_UpdateTyGia";
        private const string SQL_TyGia_DELETE = "[dbo].usp_DeleteTyGia";
        private const string SQL_TyGia_SELECT = "[dbo].usp_SelectTyGia";
        private const string SQL_TyGia_SELECT_ALL = "[dbo].usp_SelectTyGiasAll";
        private const string SQL_TyGia_SELECT_DYNAMIC = "[dbo].usp_SelectTyGiasDynamic";
        private const string SQL_TyGia_DELETE_DYNAMIC = "[dbo].usp_DeleteTyGiasDynamic";

        #region ITyGia Members
        public IList<TyGiaEntity> SelectAll()
        {
            IList<TyGiaEntity> entityList = new List<TyGiaEntity>();

            // A null parameter array is passed because this procedure takes no arguments; the
            // using block disposes the reader even if mapping a row throws.
            using (SqlDataReader dataReader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TyGia_SELECT_ALL, null))
            {
                while (dataReader.Read())
                {
                    TyGiaEntity entity = new TyGiaEntity();

                    // A NULL column is skipped, leaving that property at 0 or DateTime.MinValue; a
                    // column of another type makes the typed getter throw InvalidCastException.
                    if (!dataReader.IsDBNull(0)) entity.MaTG = dataReader.GetInt64(0);
                    if (!dataReader.IsDBNull(1)) entity.MaTienTe1 = dataReader.GetInt32(1);
                    if (!dataReader.IsDBNull(2)) entity.MaTienTe2 = dataReader.GetInt32(2);
                    if (!dataReader.IsDBNull(3)) entity.Ngay = dataReader.GetDateTime(3);
                    if (!dataReader.IsDBNull(4)) entity.TyLe = dataReader.GetDouble(4);
                    if (!dataReader.IsDBNull(5)) entity.MaNguoiTao = dataReader.GetInt32(5);
                    if (!dataReader.IsDBNull(6)) entity.NgayTao = dataReader.GetDateTime(6);
                    if (!dataReader.IsDBNull(7)) entity.MaNguoiSua = dataReader.GetInt32(7);
                    if (!dataReader.IsDBNull(8)) entity.NgaySua = dataReader.GetDateTime(8);
                    
                    entityList.Add(entity);
                }
            }

            // No rows gives an empty list, never null.
            return entityList;
        }

        public IList<TyGiaEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<TyGiaEntity> entityList = new List<TyGiaEntity>();

            // Sizes 500 and 250 are character limits; longer condition or order text is cut to
            // that length before it is sent.
            SqlParameter[] parameters ={
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)               
            };

            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;

            // Same column-by-position mapping as SelectAll, so both must change together if the
            // procedure's columns change.
            using (SqlDataReader dataReader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TyGia_SELECT_DYNAMIC, parameters))
            {
                while (dataReader.Read())
                {
                    TyGiaEntity entity = new TyGiaEntity();

                    if (!dataReader.IsDBNull(0)) entity.MaTG = dataReader.GetInt64(0);
                    if (!dataReader.IsDBNull(1)) entity.MaTienTe1 = dataReader.GetInt32(1);
                    if (!dataReader.IsDBNull(2)) entity.MaTienTe2 = dataReader.GetInt32(2);
                    if (!dataReader.IsDBNull(3)) entity.Ngay = dataReader.GetDateTime(3);
                    if (!dataReader.IsDBNull(4)) entity.TyLe = dataReader.GetDouble(4);
                    if (!dataReader.IsDBNull(5)) entity.MaNguoiTao = dataReader.GetInt32(5);
                    if (!dataReader.IsDBNull(6)) entity.NgayTao = dataReader.GetDateTime(6);
                    if (!dataReader.IsDBNull(7)) entity.MaNguoiSua = dataReader.GetInt32(7);
                    if (!dataReader.IsDBNull(8)) entity.NgaySua = dataReader.GetDateTime(8);
                    
                    entityList.Add(entity);
                }
            }
            return entityList;
        }

        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            SqlParameter[] parameters ={
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)               
            };
            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;

            // Uses the same procedure as SelectByCondition but returns its columns untyped, with
            // DB nulls kept as DBNull.
            DataSet dataSet = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TyGia_SELECT_DYNAMIC, parameters);

            return dataSet;
        }

        public TyGiaEntity GetTyGia(long maTG)
        {
            // Created before the query, so a key with no row returns a blank entity with MaTG 0
            // instead of null; for example GetTyGia(42) on a missing row yields MaTG 0, and
            // passing that to SaveTyGia would insert a new row.
            TyGiaEntity entity = new TyGiaEntity();

            SqlParameter[] parameters ={
                new SqlParameter("@MaTG", SqlDbType.BigInt)
            };
            parameters[0].Value = maTG;

            using (SqlDataReader dataReader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TyGia_SELECT, parameters))
            {
                // Only the first row is read; any further rows are ignored.
                if (dataReader.Read())
                {
                    if (!dataReader.IsDBNull(0)) entity.MaTG = dataReader.GetInt64(0);
                    if (!dataReader.IsDBNull(1)) entity.MaTienTe1 = dataReader.GetInt32(1);
                    if (!dataReader.IsDBNull(2)) entity.MaTienTe2 = dataReader.GetInt32(2);
                    if (!dataReader.IsDBNull(3)) entity.Ngay = dataReader.GetDateTime(3);
                    if (!dataReader.IsDBNull(4)) entity.TyLe = dataReader.GetDouble(4);
                    if (!dataReader.IsDBNull(5)) entity.MaNguoiTao = dataReader.GetInt32(5);
                    if (!dataReader.IsDBNull(6)) entity.NgayTao = dataReader.GetDateTime(6);
                    if (!dataReader.IsDBNull(7)) entity.MaNguoiSua = dataReader.GetInt32(7);
                    if (!dataReader.IsDBNull(8)) entity.NgaySua = dataReader.GetDateTime(8);
                    
                }
            }
            return entity;
        }

        public void DeleteTyGia(long maTG)
        {
            SqlParameter[] parameters ={
                new SqlParameter("@MaTG", SqlDbType.BigInt)
            };
            parameters[0].Value = maTG;

            // Nothing is returned, so deleting a key that does not exist raises no error from this
            // code.
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TyGia_DELETE, parameters);
        }

        public void DeleteTyGiaByCondition(string whereClause)
        {
            SqlParameter[] parameters ={
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
            };
            parameters[0].Value = whereClause;

            // The condition goes to the procedure as text limited to 500 characters.
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TyGia_DELETE_DYNAMIC, parameters);
        }
        public TyGiaEntity SaveTyGia(TyGiaEntity entity)
        {
            // Same reference as entity, so the caller's object is changed in place as well as
            // returned.
            TyGiaEntity result = entity;
            //insert
            if (entity.MaTG == 0)
            {
                // A MaTG of 0 is the only signal for a new row; any other value, negative
                // included, takes the update path.
                SqlParameter[] parameters = GetInsertParameters();

                // Indexes must match GetInsertParameters: 0 MaTienTe1, 1 MaTienTe2, 2 Ngay, 3
                // TyLe, 4 MaNguoiTao, 5 NgayTao, 6 MaNguoiSua, 7 NgaySua, 8 MaTG.
                parameters[0].Value = entity.MaTienTe1;
                parameters[1].Value = entity.MaTienTe2;
                parameters[2].Value = entity.Ngay;
                parameters[3].Value = entity.TyLe;
                parameters[4].Value = entity.MaNguoiTao;
                // NgayTao, NgaySua and MaTG are output only, so any values already on the entity
                // for them are not sent.
                parameters[5].Direction = ParameterDirection.Output;
                parameters[6].Value = entity.MaNguoiSua;
                parameters[7].Direction = ParameterDirection.Output;
                parameters[8].Direction = ParameterDirection.Output;

                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TyGia_INSERT, parameters);


                // Unboxing casts: if the procedure leaves an output NULL, Value is DBNull and the
                // cast throws InvalidCastException after the row may already be written.
                result.NgayTao = (DateTime)parameters[5].Value;
                result.NgaySua = (DateTime)parameters[7].Value;

                // The new key is copied last; from here on a second SaveTyGia with this entity
                // takes the update path.
                result.MaTG = (long)parameters[8].Value;
            }
            else //update
            {
                SqlParameter[] parameters = GetUpdateParameters();
        
                // Indexes follow GetUpdateParameters, where MaTG comes first; NgayTao is not sent,
                // so an update from here cannot change it.
                parameters[0].Value = entity.MaTG;
                parameters[1].Value = entity.MaTienTe1;
                parameters[2].Value = entity.MaTienTe2;
                parameters[3].Value = entity.Ngay;
                parameters[4].Value = entity.TyLe;
                parameters[5].Value = entity.MaNguoiTao;
                parameters[6].Value = entity.MaNguoiSua;
                parameters[7].Direction = ParameterDirection.Output;

                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TyGia_UPDATE, parameters);
                // Only NgaySua is refreshed after an update; other fields keep the values the
                // caller supplied.
                result.NgaySua = (DateTime)parameters[7].Value;
            }

            return result;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// A fresh array is built per call because a SqlParameter can belong to only one command's
        /// collection at a time; the sizes on fixed-length types do not limit the values.
        /// </summary>
        private static SqlParameter[] GetInsertParameters()
        {
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@MaTienTe1",SqlDbType.Int,4),
                new SqlParameter("@MaTienTe2",SqlDbType.Int,4),
                new SqlParameter("@Ngay",SqlDbType.DateTime,8),
                new SqlParameter("@TyLe",SqlDbType.Float,8),
                new SqlParameter("@MaNguoiTao",SqlDbType.Int,4),
                new SqlParameter("@NgayTao",SqlDbType.DateTime,8),
                new SqlParameter("@MaNguoiSua",SqlDbType.Int,4),
                new SqlParameter("@NgaySua",SqlDbType.DateTime,8),
                new SqlParameter("@MaTG",SqlDbType.BigInt,8)
            };

            return parameters;
        }

        /// <summary>
        /// Differs from the insert set: MaTG is an input placed first, NgayTao is absent, and only
        /// NgaySua is output.
        /// </summary>
        private static SqlParameter[] GetUpdateParameters()
        {
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@MaTG",SqlDbType.BigInt,8),
                new SqlParameter("@MaTienTe1",SqlDbType.Int,4),
                new SqlParameter("@MaTienTe2",SqlDbType.Int,4),
                new SqlParameter("@Ngay",SqlDbType.DateTime,8),
                new SqlParameter("@TyLe",SqlDbType.Float,8),
                new SqlParameter("@MaNguoiTao",SqlDbType.Int,4),
                new SqlParameter("@MaNguoiSua",SqlDbType.Int,4),
                new SqlParameter("@NgaySua",SqlDbType.DateTime,8)
            };

            return parameters;
        }
        #endregion
    }
}
