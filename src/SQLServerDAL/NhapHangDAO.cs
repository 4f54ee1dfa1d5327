/*
 * Maps NhapHang records to and from SQL Server stored procedures. It turns result rows into
 * NhapHangEntity objects and entity fields into typed parameters. Saves choose insert or update
 * from MaNH, then write output parameters back onto the entity so the caller sees the new key and
 * audit dates. The transaction save and delete run a SqlCommand on a connection and transaction
 * supplied by the caller, while the other methods go through SqlHelper with the shared connection
 * string. GetInsertParameters and GetUpdateParameters fix the parameter order that every
 * index-based assignment in the save methods depends on.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BRAMETO.IDAL;
using BRAMETO.Entity;
using BRAMETO.Common;

namespace BRAMETO.SQLServerDAL
{
    /// <summary>
    /// Data access object implementation for NhapHang (Stock Receipt)
    /// Language: C#
    /// </summary>
    public class NhapHangDAO : INhapHang
    {
        #region Stored Procedure Names
        
        /// <summary>
        /// Stored procedure names used by the methods below; the dynamic select and delete
        /// procedures take condition strings from the caller instead of typed keys.
        /// </summary>
        private const string SQL_NhapHang_INSERT = "[dbo].usp_InsertNhapHang";
        private const string SQL_NhapHang_UPDATE = "[dbo].usp_UpdateNhapHang";
        private const string SQL_NhapHang_DELETE = "[dbo].usp_DeleteNhapHang";
        private const string SQL_NhapHang_SELECT = "[dbo].usp_SelectNhapHang";
        private const string SQL_NhapHang_SELECT_ALL = "[dbo].usp_SelectNhapHangsAll";
        private const string SQL_NhapHang_SELECT_DYNAMIC = "[dbo].usp_SelectNhapHangsDynamic";
        private const string SQL_NhapHang_DELETE_DYNAMIC = "[dbo].usp_DeleteNhapHangsDynamic";
        
        #endregion
        
        #region Select Methods

        /// <summary>
        /// Returns the LoaiGhiSo lookup rows as a DataSet from a procedure named inline rather than
        /// through the constants above.
        /// </summary>
        public DataSet SelectAllLoaiGhiSo()
        {
            return SqlHelper.ExecuteDataset(
                SqlHelper.SQLConnectionString, 
                CommandType.StoredProcedure, 
                "usp_SelectAllLoaiGhiSo");
        }
        #endregion
        #region Transaction Methods
        
        /// <summary>
        /// Lưu NhapHang trong transaction VÀ TRẢ VỀ ENTITY ĐÃ SAVE (có ID)
        /// </summary>
        public NhapHangEntity SaveNhapHangTransaction(NhapHangEntity entity, SqlConnection con, SqlTransaction ts)
        {
            // savedEntity refers to the same object as entity, not a copy, so the ID and dates
            // written below also appear on the caller's instance.
            NhapHangEntity savedEntity = entity;
            
            // MaNH of 0 marks a record not yet stored and selects the insert procedure; any other
            // value is treated as an existing key to update. For example, an entity with MaNH 0 is
            // inserted and receives its new key from output index 13, so a second call with the
            // same object takes the update branch.
            if (entity.MaNH == 0)
            {
                // Values are set by index, so each index must match the order built in
                // GetInsertParameters: 0 to 9 are inputs, 10 (NgayTao), 12 (NgaySua) and 13 (MaNH)
                // are outputs, and 11 (MaNguoiSua) is an input placed between them.
                SqlParameter[] parameters = GetInsertParameters();
                parameters[0].Value = entity.NgayNhap;
                parameters[1].Value = entity.SoCTThu;
                parameters[2].Value = entity.MaHopDong;
                parameters[3].Value = entity.MaKho;
                parameters[4].Value = entity.NguoiGiao;
                parameters[5].Value = entity.DCNguoiGiao;
                parameters[6].Value = entity.LyDo;
                parameters[7].Value = entity.GhiChu;
                parameters[8].Value = entity.LoaiGhiSo;
                parameters[9].Value = entity.MaNguoiTao;
                // NgayTao is produced by the procedure, so no value is sent for it.
                parameters[10].Direction = ParameterDirection.Output;
                parameters[11].Value = entity.MaNguoiSua;
                parameters[12].Direction = ParameterDirection.Output;
                parameters[13].Direction = ParameterDirection.Output;
                
                // Passing ts binds the command to the caller's transaction on con. The caller must
                // have opened con and is left to commit or roll back, so this insert is undone
                // with the rest of the work if the transaction rolls back.
                SqlCommand cmd = new SqlCommand(SQL_NhapHang_INSERT, con, ts);
                cmd.Parameters.AddRange(parameters);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
                
                // Output values are available only after ExecuteNonQuery returns. The direct casts
                // require the procedure to set all three outputs, because a NULL comes back as
                // DBNull and the cast would throw.
                savedEntity.NgayTao = (DateTime)parameters[10].Value;
                savedEntity.NgaySua = (DateTime)parameters[12].Value;
                savedEntity.MaNH = (long)parameters[13].Value;  // ⭐ LẤY ID MỚI TẠO
            }
            else
            {
                // The update layout puts MaNH first, so every field sits one index later than in
                // the insert layout. Only NgaySua at 12 is an output, and NgayTao is neither sent
                // nor refreshed.
                SqlParameter[] parameters = GetUpdateParameters();
                parameters[0].Value = entity.MaNH;
                parameters[1].Value = entity.NgayNhap;
                parameters[2].Value = entity.SoCTThu;
                parameters[3].Value = entity.MaHopDong;
                parameters[4].Value = entity.MaKho;
                parameters[5].Value = entity.NguoiGiao;
                parameters[6].Value = entity.DCNguoiGiao;
                parameters[7].Value = entity.LyDo;
                parameters[8].Value = entity.GhiChu;
                parameters[9].Value = entity.LoaiGhiSo;
                parameters[10].Value = entity.MaNguoiTao;
                parameters[11].Value = entity.MaNguoiSua;
                parameters[12].Direction = ParameterDirection.Output;
                
                SqlCommand cmd = new SqlCommand(SQL_NhapHang_UPDATE, con, ts);
                cmd.Parameters.AddRange(parameters);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
                
                // Only the modification date is refreshed; MaNH and NgayTao on the entity keep the
                // values the caller passed in.
                savedEntity.NgaySua = (DateTime)parameters[12].Value;
            }
            
            return savedEntity;  // ⭐ TRẢ VỀ ENTITY ĐÃ SAVE
        }
        
        /// <summary>
        /// Xóa NhapHang trong transaction
        /// </summary>
        public void DeleteNhapHangTransaction(long maNH, SqlConnection con, SqlTransaction ts)
        {
            // Deletes by key inside the caller's transaction, using the same procedure as
            // DeleteNhapHang, so the removal becomes permanent only when the caller commits.
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@MaNH", SqlDbType.BigInt)
            };
            parameters[0].Value = maNH;
            
            SqlCommand cmd = new SqlCommand(SQL_NhapHang_DELETE, con, ts);
            cmd.Parameters.AddRange(parameters);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.ExecuteNonQuery();
        }
        #endregion
        
        #region Non-Transaction Methods
        
        /// <summary>
        /// Select all records from NhapHang table
        /// </summary>
        public IList<NhapHangEntity> SelectAll()
        {
            // If the procedure yields no rows, the result is an empty list, never null.
            IList<NhapHangEntity> entities = new List<NhapHangEntity>();
            
            // The cast makes the null resolve to the SqlParameter[] overload, so the procedure
            // runs with no parameters. The using block disposes the reader once every row has been
            // read.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(
                SqlHelper.SQLConnectionString, 
                CommandType.StoredProcedure, 
                SQL_NhapHang_SELECT_ALL,
                (SqlParameter[])null))
            {
                while (reader.Read())
                {
                    NhapHangEntity entity = new NhapHangEntity();
                    // Columns are read by ordinal, so the procedure must return the fields in this
                    // order and with these types: a bigint key, int warehouse and user codes, and
                    // datetime dates. A NULL column leaves the matching property as the new entity
                    // set it.
                    if (!reader.IsDBNull(0)) entity.MaNH = reader.GetInt64(0);
                    if (!reader.IsDBNull(1)) entity.NgayNhap = reader.GetDateTime(1);
                    if (!reader.IsDBNull(2)) entity.SoCTThu = reader.GetString(2);
                    if (!reader.IsDBNull(3)) entity.MaHopDong = reader.GetString(3);
                    if (!reader.IsDBNull(4)) entity.MaKho = reader.GetInt32(4);
                    if (!reader.IsDBNull(5)) entity.NguoiGiao = reader.GetString(5);
                    if (!reader.IsDBNull(6)) entity.DCNguoiGiao = reader.GetString(6);
                    if (!reader.IsDBNull(7)) entity.LyDo = reader.GetString(7);
                    if (!reader.IsDBNull(8)) entity.GhiChu = reader.GetString(8);
                    if (!reader.IsDBNull(9)) entity.LoaiGhiSo = reader.GetString(9);
                    if (!reader.IsDBNull(10)) entity.MaNguoiTao = reader.GetInt32(10);
                    if (!reader.IsDBNull(11)) entity.NgayTao = reader.GetDateTime(11);
                    if (!reader.IsDBNull(12)) entity.MaNguoiSua = reader.GetInt32(12);
                    if (!reader.IsDBNull(13)) entity.NgaySua = reader.GetDateTime(13);
                    entities.Add(entity);
                }
            }
            
            return entities;
        }
        
        /// <summary>
        /// Select by condition with dynamic WHERE clause
        /// </summary>
        public IList<NhapHangEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<NhapHangEntity> entities = new List<NhapHangEntity>();
            
            // The condition and ordering strings are sent as NVarChar parameters of size 500 and
            // 250. SqlParameter transmits at most that many characters of a longer value.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@WhereCondition",SqlDbType.NVarChar,500),
                new SqlParameter("@OrderByExpression",SqlDbType.NVarChar,250)
            };
            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;
            
            using (SqlDataReader reader = SqlHelper.ExecuteReader(
                SqlHelper.SQLConnectionString,
                 CommandType.StoredProcedure,
                 SQL_NhapHang_SELECT_DYNAMIC, 
                 parameters))
            {
                while (reader.Read())
                {
                    NhapHangEntity entity = new NhapHangEntity();
                    // This uses the same ordinal mapping as SelectAll, so both procedures must
                    // return their columns in the same order.
                    if (!reader.IsDBNull(0)) entity.MaNH = reader.GetInt64(0);
                    if (!reader.IsDBNull(1)) entity.NgayNhap = reader.GetDateTime(1);
                    if (!reader.IsDBNull(2)) entity.SoCTThu = reader.GetString(2);
                    if (!reader.IsDBNull(3)) entity.MaHopDong = reader.GetString(3);
                    if (!reader.IsDBNull(4)) entity.MaKho = reader.GetInt32(4);
                    if (!reader.IsDBNull(5)) entity.NguoiGiao = reader.GetString(5);
                    if (!reader.IsDBNull(6)) entity.DCNguoiGiao = reader.GetString(6);
                    if (!reader.IsDBNull(7)) entity.LyDo = reader.GetString(7);
                    if (!reader.IsDBNull(8)) entity.GhiChu = reader.GetString(8);
                    if (!reader.IsDBNull(9)) entity.LoaiGhiSo = reader.GetString(9);
                    if (!reader.IsDBNull(10)) entity.MaNguoiTao = reader.GetInt32(10);
                    if (!reader.IsDBNull(11)) entity.NgayTao = reader.GetDateTime(11);
                    if (!reader.IsDBNull(12)) entity.MaNguoiSua = reader.GetInt32(12);
                    if (!reader.IsDBNull(13)) entity.NgaySua = reader.GetDateTime(13);
					entities.Add(entity);
                }
            }
            
            return entities;
        }
        
        /// <summary>
        /// Select by condition, returns DataSet
        /// </summary>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            // Runs the same dynamic procedure as SelectByCondition but returns the raw DataSet, so
            // callers get the procedure's own columns rather than NhapHangEntity objects.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@WhereCondition",SqlDbType.NVarChar,500),
                new SqlParameter("@OrderByExpression",SqlDbType.NVarChar,250)
            };
            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;
            
            DataSet ds = SqlHelper.ExecuteDataset(
                SqlHelper.SQLConnectionString,
                 CommandType.StoredProcedure,
                  SQL_NhapHang_SELECT_DYNAMIC, 
                  parameters);
            
            return ds;
        }
        
        /// <summary>
        /// Select single NhapHang by primary key
        /// </summary>
        public NhapHangEntity GetNhapHang(long maNH)
        {
            // The entity is created before the query, so a key with no matching row yields this
            // unfilled entity rather than null.
            NhapHangEntity entity = new NhapHangEntity();
            
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@MaNH",SqlDbType.BigInt)
            };
            parameters[0].Value = maNH;
            
            using (SqlDataReader reader = SqlHelper.ExecuteReader(
                SqlHelper.SQLConnectionString,
                 CommandType.StoredProcedure,
                 SQL_NhapHang_SELECT,
                  parameters))
            {
                // Only the first row is read; any further rows the procedure returns are ignored.
                if (reader.Read())
                {
                    if (!reader.IsDBNull(0)) entity.MaNH = reader.GetInt64(0);
                    if (!reader.IsDBNull(1)) entity.NgayNhap = reader.GetDateTime(1);
                    if (!reader.IsDBNull(2)) entity.SoCTThu = reader.GetString(2);
                    if (!reader.IsDBNull(3)) entity.MaHopDong = reader.GetString(3);
                    if (!reader.IsDBNull(4)) entity.MaKho = reader.GetInt32(4);
                    if (!reader.IsDBNull(5)) entity.NguoiGiao = reader.GetString(5);
                    if (!reader.IsDBNull(6)) entity.DCNguoiGiao = reader.GetString(6);
                    if (!reader.IsDBNull(7)) entity.LyDo = reader.GetString(7);
                    if (!reader.IsDBNull(8)) entity.GhiChu = reader.GetString(8);
                    if (!reader.IsDBNull(9)) entity.LoaiGhiSo = reader.GetString(9);
                    if (!reader.IsDBNull(10)) entity.MaNguoiTao = reader.GetInt32(10);
                    if (!reader.IsDBNull(11)) entity.NgayTao = reader.GetDateTime(11);
                    if (!reader.IsDBNull(12)) entity.MaNguoiSua = reader.GetInt32(12);
                    if (!reader.IsDBNull(13)) entity.NgaySua = reader.GetDateTime(13);
                }
            }
            
            return entity;
        }
        
        /// <summary>
        /// Delete NhapHang by primary key
        /// </summary>
        public void DeleteNhapHang(long maNH)
        {
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@MaNH",SqlDbType.BigInt)
            };
            parameters[0].Value = maNH;
            
            // Runs through SqlHelper with the shared connection string and takes no caller
            // transaction, so this delete is not grouped with other work.
            SqlHelper.ExecuteNonQuery(
                SqlHelper.SQLConnectionString, 
                CommandType.StoredProcedure, 
                SQL_NhapHang_DELETE, 
                parameters);
        }
        
        /// <summary>
        /// Delete by condition
        /// </summary>
        public void DeleteNhapHangByCondition(string whereClause)
        {
            // whereClause is passed unchanged to the dynamic delete procedure, which decides which
            // rows are removed; at most 500 characters are transmitted because of the parameter
            // size.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@WhereCondition",SqlDbType.NVarChar,500)
            };
            parameters[0].Value = whereClause;
            
            SqlHelper.ExecuteNonQuery(
                SqlHelper.SQLConnectionString,
                 CommandType.StoredProcedure,
                  SQL_NhapHang_DELETE_DYNAMIC,
                  parameters);
        }
        
        /// <summary>
        /// Save NhapHang (insert or update based on MaNH)
        /// </summary>
        public NhapHangEntity SaveNhapHang(NhapHangEntity entity)
        {
            // Follows the same insert-or-update rule as SaveNhapHangTransaction, but each call
            // goes through SqlHelper with the shared connection string instead of a caller's
            // transaction.
            if (entity.MaNH == 0)
            {
                // The index layout and output handling match the transaction insert above,
                // including the casts that require all three outputs to be set.
                SqlParameter[] parameters = GetInsertParameters();
                parameters[0].Value = entity.NgayNhap;
                parameters[1].Value = entity.SoCTThu;
                parameters[2].Value = entity.MaHopDong;
                parameters[3].Value = entity.MaKho;
                parameters[4].Value = entity.NguoiGiao;
                parameters[5].Value = entity.DCNguoiGiao;
                parameters[6].Value = entity.LyDo;
                parameters[7].Value = entity.GhiChu;
                parameters[8].Value = entity.LoaiGhiSo;
                parameters[9].Value = entity.MaNguoiTao;
                parameters[10].Direction = ParameterDirection.Output;
                parameters[11].Value = entity.MaNguoiSua;
                parameters[12].Direction = ParameterDirection.Output;
                parameters[13].Direction = ParameterDirection.Output;
                
                SqlHelper.ExecuteNonQuery(
                    SqlHelper.SQLConnectionString, 
                    CommandType.StoredProcedure, 
                    SQL_NhapHang_INSERT, 
                    parameters);
                // Outputs are read from the same parameter objects that were passed to
                // ExecuteNonQuery, so the entity receives the new key and dates in place and is
                // also returned.
                entity.NgayTao = (DateTime)parameters[10].Value;
                entity.NgaySua = (DateTime)parameters[12].Value;
                entity.MaNH = (long)parameters[13].Value;
            }
            else
            {
                // Indices follow GetUpdateParameters, with MaNH at 0 and every other field shifted
                // one place against the insert layout.
                SqlParameter[] parameters = GetUpdateParameters();
                parameters[0].Value = entity.MaNH;
                parameters[1].Value = entity.NgayNhap;
                parameters[2].Value = entity.SoCTThu;
                parameters[3].Value = entity.MaHopDong;
                parameters[4].Value = entity.MaKho;
                parameters[5].Value = entity.NguoiGiao;
                parameters[6].Value = entity.DCNguoiGiao;
                parameters[7].Value = entity.LyDo;
                parameters[8].Value = entity.GhiChu;
                parameters[9].Value = entity.LoaiGhiSo;
                parameters[10].Value = entity.MaNguoiTao;
                parameters[11].Value = entity.MaNguoiSua;
                parameters[12].Direction = ParameterDirection.Output;
                
                SqlHelper.ExecuteNonQuery(
                    SqlHelper.SQLConnectionString, 
                    CommandType.StoredProcedure, 
                    SQL_NhapHang_UPDATE, 
                    parameters);
                // As in the transaction update, only NgaySua is copied back; the other fields stay
                // as the caller supplied them.
                entity.NgaySua = (DateTime)parameters[12].Value;
            }
            
            return entity;
        }

        #endregion
        
        #region Private Methods
        
        /// <summary>
        /// Get parameters for INSERT operation
        /// </summary>
        private static SqlParameter[] GetInsertParameters()
        {
            // The order of this array defines the indices used by both save methods. Adding,
            // removing or reordering an entry shifts every later index and sends values to the
            // wrong parameters. A fresh array is built on each call because a SqlParameter can
            // belong to only one command's parameter collection at a time.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@NgayNhap",SqlDbType.DateTime,8),
                new SqlParameter("@SoCTThu",SqlDbType.NVarChar,50),
                new SqlParameter("@MaHopDong",SqlDbType.NVarChar,50),
                new SqlParameter("@MaKho",SqlDbType.Int,4),
                new SqlParameter("@NguoiGiao",SqlDbType.NVarChar,200),
                new SqlParameter("@DCNguoiGiao",SqlDbType.NVarChar,200),
                new SqlParameter("@LyDo",SqlDbType.NVarChar,1000),
                new SqlParameter("@GhiChu",SqlDbType.NVarChar,1000),
                new SqlParameter("@LoaiGhiSo",SqlDbType.NVarChar,200),
                new SqlParameter("@MaNguoiTao",SqlDbType.Int,4),
                new SqlParameter("@NgayTao",SqlDbType.DateTime,8),
                new SqlParameter("@MaNguoiSua",SqlDbType.Int,4),
                new SqlParameter("@NgaySua",SqlDbType.DateTime,8),
                new SqlParameter("@MaNH",SqlDbType.BigInt,8)
            };
            return parameters;
        }
        
        /// <summary>
        /// Get parameters for UPDATE operation
        /// </summary>
        private static SqlParameter[] GetUpdateParameters()
        {
            // Follows the same rule as GetInsertParameters but puts MaNH first and omits NgayTao,
            // giving 13 entries at indices 0 to 12 that the update branches rely on.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@MaNH",SqlDbType.BigInt,8),
                new SqlParameter("@NgayNhap",SqlDbType.DateTime,8),
                new SqlParameter("@SoCTThu",SqlDbType.NVarChar,50),
                new SqlParameter("@MaHopDong",SqlDbType.NVarChar,50),
                new SqlParameter("@MaKho",SqlDbType.Int,4),
                new SqlParameter("@NguoiGiao",SqlDbType.NVarChar,200),
                new SqlParameter("@DCNguoiGiao",SqlDbType.NVarChar,200),
                new SqlParameter("@LyDo",SqlDbType.NVarChar,1000),
                new SqlParameter("@GhiChu",SqlDbType.NVarChar,1000),
                new SqlParameter("@LoaiGhiSo",SqlDbType.NVarChar,200),
                new SqlParameter("@MaNguoiTao",SqlDbType.Int,4),
                new SqlParameter("@MaNguoiSua",SqlDbType.Int,4),
                new SqlParameter("@NgaySua",SqlDbType.DateTime,8)
            };
            return parameters;
        }
        
        #endregion
    }
}
