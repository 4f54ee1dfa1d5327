/*
 * Maps NhomMatHang records to NhomMatHangEntity objects and back by calling named stored
 * procedures through SqlHelper with the shared connection string. Reads either stream rows through
 * a SqlDataReader, copying columns by ordinal into a new entity per row, or hand back a DataSet.
 * SaveNhomMatHang picks insert or update from the key: a key of 0 means a new row, and the
 * procedure's output parameters then write the generated key and timestamps back onto the entity.
 * Each call builds its own parameter array, so no state is shared between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BRAMETO.Entity;
using BRAMETO.Common;
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL
{
    /// <summary>
    /// SQL Server implementation of INhomMatHang
    /// </summary>
    public class NhomMatHangDAO : INhomMatHang
    { 
        #region SQL Statements
        /// <summary>
        /// Every command in this class runs with CommandType.StoredProcedure, so these constants
        /// are procedure names rather than SQL text. The insert and update procedures must declare
        /// the parameters built by GetInsertParameters and GetUpdateParameters.
        /// </summary>
        private const string SQL_NhomMatHang_INSERT = "[dbo].usp_InsertNhomMatHang";
        private const string SQL_NhomMatHang_UPDATE = "[dbo].usp_UpdateNhomMatHang";
        private const string SQL_NhomMatHang_DELETE = "[dbo].usp_DeleteNhomMatHang";
        private const string SQL_NhomMatHang_SELECT = "[dbo].usp_SelectNhomMatHang";
        private const string SQL_NhomMatHang_SELECT_ALL = "[dbo].usp_SelectNhomMatHangsAll";
        /// <summary>
        /// The dynamic select serves both SelectByCondition and SelectTableByCondition. The dynamic
        /// delete takes only a where condition.
        /// </summary>
        private const string SQL_NhomMatHang_SELECT_DYNAMIC = "[dbo].usp_SelectNhomMatHangsDynamic";
        private const string SQL_NhomMatHang_DELETE_DYNAMIC = "[dbo].usp_DeleteNhomMatHangsDynamic";
        #endregion

        #region INhomMatHang Members

        /// <summary>
        /// Lấy danh sách Nhóm Mặt Hàng
        /// </summary>
        /// <returns></returns>
        public IList<NhomMatHangEntity> SelectAll()
        {
            // The list starts empty, so a procedure that returns no rows yields an empty list
            // rather than null.
            IList<NhomMatHangEntity> list = new List<NhomMatHangEntity>();

            // The using block disposes the reader when reading ends or when an exception escapes
            // the loop.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(
                SqlHelper.SQLConnectionString, 
                CommandType.StoredProcedure, 
                SQL_NhomMatHang_SELECT_ALL))
            {
                while (reader.Read())
                {
                    NhomMatHangEntity item = new NhomMatHangEntity();
                    // Columns are read by ordinal, so the procedure must return them in this
                    // order: MaNhomMH, Code, TenNhomMH, MaNhomMHCha, MaNguoiTao, NgayTao,
                    // MaNguoiSua, NgaySua. A NULL column is skipped and its property keeps the
                    // value the new entity started with. For example, a row with NULL in column 3
                    // leaves MaNhomMHCha at its initial value.
                    if (!reader.IsDBNull(0))
                        item.MaNhomMH = reader.GetInt32(0);
                    if (!reader.IsDBNull(1))
                        item.Code = reader.GetString(1);
                    if (!reader.IsDBNull(2))
                        item.TenNhomMH = reader.GetString(2);
                    if (!reader.IsDBNull(3))
                        item.MaNhomMHCha = reader.GetInt32(3);
                    if (!reader.IsDBNull(4))
                        item.MaNguoiTao = reader.GetInt32(4);
                    if (!reader.IsDBNull(5))
                        item.NgayTao = reader.GetDateTime(5);
                    if (!reader.IsDBNull(6))
                        item.MaNguoiSua = reader.GetInt32(6);
                    if (!reader.IsDBNull(7))
                        item.NgaySua = reader.GetDateTime(7);
                    // Each row gets its own entity instance, so list entries never share state.
                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Lấy danh sách Nhóm Mặt Hàng theo điều kiện
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public IList<NhomMatHangEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<NhomMatHangEntity> list = new List<NhomMatHangEntity>();

            // The where and order-by texts are passed as parameters, and the dynamic procedure
            // decides how to apply them. Sizes 500 and 250 set the declared length of each
            // parameter.
            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            arParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
            arParams[0].Value = whereClause;
            arParams[1].Value = orderBy;

            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomMatHang_SELECT_DYNAMIC, arParams))
            {
                while (reader.Read())
                {
                    NhomMatHangEntity item = new NhomMatHangEntity();
                    // Same column order and NULL handling as SelectAll. Both methods depend on the
                    // two procedures returning identical column layouts.
                    if (!reader.IsDBNull(0))
                        item.MaNhomMH = reader.GetInt32(0);
                    if (!reader.IsDBNull(1))
                        item.Code = reader.GetString(1);
                    if (!reader.IsDBNull(2))
                        item.TenNhomMH = reader.GetString(2);
                    if (!reader.IsDBNull(3))
                        item.MaNhomMHCha = reader.GetInt32(3);
                    if (!reader.IsDBNull(4))
                        item.MaNguoiTao = reader.GetInt32(4);
                    if (!reader.IsDBNull(5))
                        item.NgayTao = reader.GetDateTime(5);
                    if (!reader.IsDBNull(6))
                        item.MaNguoiSua = reader.GetInt32(6);
                    if (!reader.IsDBNull(7))
                        item.NgaySua = reader.GetDateTime(7);
                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Lấy DataSet tất cả Nhóm Mặt Hàng theo điều kiện
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            arParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
            arParams[0].Value = whereClause;
            arParams[1].Value = orderBy;
            // Runs the same dynamic procedure as SelectByCondition but returns the result as a
            // DataSet, leaving column mapping to the caller.
            DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomMatHang_SELECT_DYNAMIC, arParams);
            return ds;
        }

        /// <summary>
        /// Lấy NhomMatHangEntity
        /// </summary>
        /// <param name="maNhomMH"></param>
        /// <returns></returns>
        public NhomMatHangEntity GetNhomMatHang(int maNhomMH)
        {
            // The entity is created before the query, so the method returns an entity even when no
            // row matches. Callers cannot test for null to detect a missing row.
            NhomMatHangEntity entity = new NhomMatHangEntity();

            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@MaNhomMH", SqlDbType.Int);
            arParams[0].Value = maNhomMH;

            using (SqlDataReader reader = SqlHelper.ExecuteReader(
                SqlHelper.SQLConnectionString, 
                CommandType.StoredProcedure,
                SQL_NhomMatHang_SELECT,
                arParams))
            {
                // Reads at most one row; any further rows returned by the procedure are ignored.
                if (reader.Read()) 
                {
                    if (!reader.IsDBNull(0))
                        entity.MaNhomMH = reader.GetInt32(0);
                    if (!reader.IsDBNull(1))
                        entity.Code = reader.GetString(1);
                    if (!reader.IsDBNull(2))
                        entity.TenNhomMH = reader.GetString(2);
                    if (!reader.IsDBNull(3))
                        entity.MaNhomMHCha = reader.GetInt32(3);
                    if (!reader.IsDBNull(4))
                        entity.MaNguoiTao = reader.GetInt32(4);
                    if (!reader.IsDBNull(5))
                        entity.NgayTao = reader.GetDateTime(5);
                    if (!reader.IsDBNull(6))
                        entity.MaNguoiSua = reader.GetInt32(6);
                    if (!reader.IsDBNull(7))
                        entity.NgaySua = reader.GetDateTime(7);
                }                      
            }

            return entity;
        }

        /// <summary>
        /// Xóa Nhóm Mặt Hàng theo khóa chính
        /// </summary>
        /// <param name="maNhomMH"></param>
        public void DeleteNhomMatHang(int maNhomMH)
        {
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@MaNhomMH", SqlDbType.Int);
            arParams[0].Value = maNhomMH;

            // The affected-row count is not read, so the caller learns nothing about how many rows
            // were removed.
            SqlHelper.ExecuteNonQuery(
                SqlHelper.SQLConnectionString,
                CommandType.StoredProcedure,
                SQL_NhomMatHang_DELETE,
                arParams);
        }

        /// <summary>
        /// Xóa Nhóm Mặt Hàng theo điều kiện
        /// </summary>
        /// <param name="whereClause"></param>
        public void DeleteNhomMatHangByCondition(string whereClause)
        {
            // Only a where condition is sent. What an empty or null condition deletes is decided
            // by the stored procedure, not here.
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            arParams[0].Value = whereClause;

            SqlHelper.ExecuteNonQuery(
                SqlHelper.SQLConnectionString,
                CommandType.StoredProcedure,
                SQL_NhomMatHang_DELETE_DYNAMIC,
                arParams);
        }


        /// <summary>
        /// Lưu tin Nhóm Mặt Hàng
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public NhomMatHangEntity SaveNhomMatHang(NhomMatHangEntity entity)
        {
            // The output values below are written to myEntity, which is what the method returns.
            NhomMatHangEntity myEntity = entity;

            // A key of 0 selects insert; any other value selects update. Example: a new entity
            // with MaNhomMH 0 is inserted, and if the procedure returns 15 in @MaNhomMH, MaNhomMH
            // becomes 15, so saving the same entity again goes down the update branch.
            if (entity.MaNhomMH == 0)
            {
                SqlParameter[] arParams = GetInsertParameters();

                // These indexes match the order built in GetInsertParameters. Reordering either
                // side sends values to the wrong procedure parameters.
                arParams[0].Value = entity.Code;
                arParams[1].Value = entity.TenNhomMH;
                arParams[2].Value = entity.MaNhomMHCha;
                arParams[3].Value = entity.MaNguoiTao;
                // @NgayTao, @NgaySua and @MaNhomMH are output-only and get no value here, because
                // the procedure fills them. MaNguoiTao and MaNguoiSua are both sent as inputs.
                arParams[4].Direction = ParameterDirection.Output;
                arParams[5].Value = entity.MaNguoiSua;
                arParams[6].Direction = ParameterDirection.Output;
                arParams[7].Direction = ParameterDirection.Output;   

                SqlHelper.ExecuteNonQuery(
                    SqlHelper.SQLConnectionString,
                    CommandType.StoredProcedure,
                    SQL_NhomMatHang_INSERT,
                    arParams);

                // Output values are read only after ExecuteNonQuery returns. The casts unbox
                // directly, so the procedure must set non-null values of the declared types:
                // DateTime for the two dates and int for the Int key.
                myEntity.NgayTao = (DateTime)arParams[4].Value;
                myEntity.NgaySua = (DateTime)arParams[6].Value;
                myEntity.MaNhomMH = (int)arParams[7].Value;
            }
            else
            {
                SqlParameter[] arParams = GetUpdateParameters();

                // The update sends the key plus every editable column, including MaNguoiTao.
                // NgayTao is not sent, and the entity's NgayTao is left unchanged.
                arParams[0].Value = entity.MaNhomMH;
                arParams[1].Value = entity.Code;
                arParams[2].Value = entity.TenNhomMH;
                arParams[3].Value = entity.MaNhomMHCha;
                arParams[4].Value = entity.MaNguoiTao;
                arParams[5].Value = entity.MaNguoiSua;
                arParams[6].Direction = ParameterDirection.Output;			
    
                SqlHelper.ExecuteNonQuery(
                    SqlHelper.SQLConnectionString, 
                    CommandType.StoredProcedure, 
                    SQL_NhomMatHang_UPDATE,
                    arParams);

                // Only NgaySua comes back from the update procedure, and it replaces the entity's
                // value.
                myEntity.NgaySua = (DateTime)arParams[6].Value;
            }

            return myEntity;
        }

        /// <summary>
        /// Encapsulated helper method to create SqlParameter[].
        /// </summary>
        /// <returns></returns>
        private static SqlParameter[] GetInsertParameters()
        {            
            // A new array is built on every call so SqlParameter objects are never reused across
            // commands. A parameter can belong to only one command's parameter collection at a
            // time.
            SqlParameter[] arParams = new SqlParameter[8]; 

            // Both strings are NVarChar with size 50. The sizes given for Int and DateTime follow
            // from their fixed-length types.
            arParams[0] = new SqlParameter("@Code", SqlDbType.NVarChar, 50);
            arParams[1] = new SqlParameter("@TenNhomMH", SqlDbType.NVarChar, 50);
            arParams[2] = new SqlParameter("@MaNhomMHCha", SqlDbType.Int, 4);
            arParams[3] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
            arParams[4] = new SqlParameter("@NgayTao", SqlDbType.DateTime, 8);
            arParams[5] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
            arParams[6] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);
            // The key comes last here but first in GetUpdateParameters, so the two arrays are
            // indexed differently.
            arParams[7] = new SqlParameter("@MaNhomMH", SqlDbType.Int, 4);

            return arParams;
        }

        /// <summary>
        /// Encapsulated helper method to create SqlParameter[].
        /// </summary>
        /// <returns></returns>
        private static SqlParameter[] GetUpdateParameters()
        {            
            // Seven parameters: the insert set minus @NgayTao, with @MaNhomMH moved to the front
            // as an input and @NgaySua left as the only output.
            SqlParameter[] arParams = new SqlParameter[7]; 

            arParams[0] = new SqlParameter("@MaNhomMH", SqlDbType.Int, 4);
            arParams[1] = new SqlParameter("@Code", SqlDbType.NVarChar, 50);
            arParams[2] = new SqlParameter("@TenNhomMH", SqlDbType.NVarChar, 50);
            arParams[3] = new SqlParameter("@MaNhomMHCha", SqlDbType.Int, 4);
            arParams[4] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
            arParams[5] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
            arParams[6] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);

            return arParams;
        }
        #endregion
    }
}
