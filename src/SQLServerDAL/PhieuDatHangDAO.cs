/*
 * Maps PhieuDatHang records to PhieuDatHangEntity objects and back through named stored procedures
 * called via SqlHelper. Reads copy twelve columns by ordinal into a new entity per row, or return
 * a DataSet. SavePhieuDatHang inserts when MaDH is 0 and updates otherwise, writing the
 * procedure's output key and timestamps back onto the entity. Delete and save also come in
 * overloads that take a caller's SqlConnection and SqlTransaction, so those writes can run inside
 * a unit of work the caller commits or rolls back. The other overloads use the shared connection
 * string with no transaction.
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
    /// SQL Server implementation of IPhieuDatHang
    /// </summary>
    public class PhieuDatHangDAO : IPhieuDatHang
    {
        #region SQL Statements
        /// <summary>
        /// These are procedure names, not SQL text: every method here runs them with
        /// CommandType.StoredProcedure. The transactional overloads call the same procedures as the
        /// plain ones.
        /// </summary>
        private const string SQL_PhieuDatHang_INSERT = "[dbo].usp_InsertPhieuDatHang";
        private const string SQL_PhieuDatHang_UPDATE = "[dbo].usp_UpdatePhieuDatHang";
        private const string SQL_PhieuDatHang_DELETE = "[dbo].usp_DeletePhieuDatHang";
        private const string SQL_PhieuDatHang_SELECT = "[dbo].usp_SelectPhieuDatHang";
        private const string SQL_PhieuDatHang_SELECT_ALL = "[dbo].usp_SelectPhieuDatHangsAll";
        /// <summary>
        /// Shared by SelectByCondition and SelectTableByCondition, so both apply the same filter
        /// and sort handling.
        /// </summary>
        private const string SQL_PhieuDatHang_SELECT_DYNAMIC = "[dbo].usp_SelectPhieuDatHangsDynamic";
        private const string SQL_PhieuDatHang_DELETE_DYNAMIC = "[dbo].usp_DeletePhieuDatHangsDynamic";
        #endregion

        #region IPhieuDatHang Members

        /// <summary>
        /// Lấy danh sách Phiếu Đặt Hàng
        /// </summary>
        /// <returns></returns>
        public IList<PhieuDatHangEntity> SelectAll()
        {
            // An empty list, not null, is returned when no rows come back.
            IList<PhieuDatHangEntity> list = new List<PhieuDatHangEntity>();

            // Runs on the shared connection string, outside any caller transaction.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(
                SqlHelper.SQLConnectionString, 
                CommandType.StoredProcedure, 
                SQL_PhieuDatHang_SELECT_ALL))
            {
                while (reader.Read())
                {
                    PhieuDatHangEntity item = new PhieuDatHangEntity();
                    // The procedure must return columns in this order: MaDH, NgayDH, Code,
                    // MaNguoiLap, NguoiNhan, Dealer, ShipTo, GhiChu, MaNguoiTao, NgayTao,
                    // MaNguoiSua, NgaySua. GetInt64 does no conversion, so column 0 must be
                    // bigint; an int column there would throw InvalidCastException.
                    if (!reader.IsDBNull(0))
                        item.MaDH = reader.GetInt64(0);
                    if (!reader.IsDBNull(1))
                        item.NgayDH = reader.GetDateTime(1);
                    if (!reader.IsDBNull(2))
                        item.Code = reader.GetString(2);
                    if (!reader.IsDBNull(3))
                        item.MaNguoiLap = reader.GetInt32(3);
                    if (!reader.IsDBNull(4))
                        item.NguoiNhan = reader.GetString(4);
                    if (!reader.IsDBNull(5))
                        item.Dealer = reader.GetString(5);
                    if (!reader.IsDBNull(6))
                        item.ShipTo = reader.GetString(6);
                    // NULL columns are skipped. A row with NULL GhiChu leaves GhiChu at whatever
                    // value the new entity starts with.
                    if (!reader.IsDBNull(7))
                        item.GhiChu = reader.GetString(7);
                    if (!reader.IsDBNull(8))
                        item.MaNguoiTao = reader.GetInt32(8);
                    if (!reader.IsDBNull(9))
                        item.NgayTao = reader.GetDateTime(9);
                    if (!reader.IsDBNull(10))
                        item.MaNguoiSua = reader.GetInt32(10);
                    if (!reader.IsDBNull(11))
                        item.NgaySua = reader.GetDateTime(11);
                    // A fresh entity per row means list entries share no state.
                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Lấy danh sách Phiếu Đặt Hàng theo điều kiện
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public IList<PhieuDatHangEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<PhieuDatHangEntity> list = new List<PhieuDatHangEntity>();

            // The where and order-by texts travel as NVarChar parameters declared at 500 and 250.
            // How they are applied is up to the dynamic procedure.
            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            arParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
            arParams[0].Value = whereClause;
            arParams[1].Value = orderBy;

            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_PhieuDatHang_SELECT_DYNAMIC, arParams))
            {
                while (reader.Read())
                {
                    PhieuDatHangEntity item = new PhieuDatHangEntity();
                    // This mapping must stay in step with SelectAll and GetPhieuDatHang, because
                    // all three read the same ordinal layout.
                    if (!reader.IsDBNull(0))
                        item.MaDH = reader.GetInt64(0);
                    if (!reader.IsDBNull(1))
                        item.NgayDH = reader.GetDateTime(1);
                    if (!reader.IsDBNull(2))
                        item.Code = reader.GetString(2);
                    if (!reader.IsDBNull(3))
                        item.MaNguoiLap = reader.GetInt32(3);
                    if (!reader.IsDBNull(4))
                        item.NguoiNhan = reader.GetString(4);
                    if (!reader.IsDBNull(5))
                        item.Dealer = reader.GetString(5);
                    if (!reader.IsDBNull(6))
                        item.ShipTo = reader.GetString(6);
                    if (!reader.IsDBNull(7))
                        item.GhiChu = reader.GetString(7);
                    if (!reader.IsDBNull(8))
                        item.MaNguoiTao = reader.GetInt32(8);
                    if (!reader.IsDBNull(9))
                        item.NgayTao = reader.GetDateTime(9);
                    if (!reader.IsDBNull(10))
                        item.MaNguoiSua = reader.GetInt32(10);
                    if (!reader.IsDBNull(11))
                        item.NgaySua = reader.GetDateTime(11);
                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Lấy DataSet tất cả Phiếu Đặt Hàng theo điều kiện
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
            // Same procedure and parameters as SelectByCondition, but the rows come back as a
            // DataSet with no mapping to entities.
            DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_PhieuDatHang_SELECT_DYNAMIC, arParams);
            return ds;
        }

        /// <summary>
        /// Lấy PhieuDatHangEntity
        /// </summary>
        /// <param name="maDH"></param>
        /// <returns></returns>
        public PhieuDatHangEntity GetPhieuDatHang(long maDH)
        {
            // The entity is built before the query, so a MaDH with no matching row returns this
            // untouched entity rather than null.
            PhieuDatHangEntity entity = new PhieuDatHangEntity();

            SqlParameter[] arParams = new SqlParameter[1];
            // BigInt matches the long key, so keys above Int32.MaxValue pass through intact.
            arParams[0] = new SqlParameter("@MaDH", SqlDbType.BigInt);
            arParams[0].Value = maDH;

            using (SqlDataReader reader = SqlHelper.ExecuteReader(
                SqlHelper.SQLConnectionString, 
                CommandType.StoredProcedure,
                SQL_PhieuDatHang_SELECT,
                arParams))
            {
                // Only the first row is read; any extra rows are ignored.
                if (reader.Read()) 
                {
                    if (!reader.IsDBNull(0))
                        entity.MaDH = reader.GetInt64(0);
                    if (!reader.IsDBNull(1))
                        entity.NgayDH = reader.GetDateTime(1);
                    if (!reader.IsDBNull(2))
                        entity.Code = reader.GetString(2);
                    if (!reader.IsDBNull(3))
                        entity.MaNguoiLap = reader.GetInt32(3);
                    if (!reader.IsDBNull(4))
                        entity.NguoiNhan = reader.GetString(4);
                    if (!reader.IsDBNull(5))
                        entity.Dealer = reader.GetString(5);
                    if (!reader.IsDBNull(6))
                        entity.ShipTo = reader.GetString(6);
                    if (!reader.IsDBNull(7))
                        entity.GhiChu = reader.GetString(7);
                    if (!reader.IsDBNull(8))
                        entity.MaNguoiTao = reader.GetInt32(8);
                    if (!reader.IsDBNull(9))
                        entity.NgayTao = reader.GetDateTime(9);
                    if (!reader.IsDBNull(10))
                        entity.MaNguoiSua = reader.GetInt32(10);
                    if (!reader.IsDBNull(11))
                        entity.NgaySua = reader.GetDateTime(11);

                }                      
            }

            return entity;
        }

        /// <summary>
        /// Xóa Phiếu Đặt Hàng theo khóa chính
        /// </summary>
        /// <param name="maDH"></param>
        public void DeletePhieuDatHang(long maDH)
        {
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@MaDH", SqlDbType.BigInt);
            arParams[0].Value = maDH;

            // Runs with the shared connection string and no transaction. The affected-row count is
            // discarded.
            SqlHelper.ExecuteNonQuery(
                SqlHelper.SQLConnectionString,
                CommandType.StoredProcedure,
                SQL_PhieuDatHang_DELETE,
                arParams);
        }

        /// <summary>
        /// Xóa Phiếu Đặt Hàng theo điều kiện
        /// </summary>
        /// <param name="whereClause"></param>
        public void DeletePhieuDatHangByCondition(string whereClause)
        {
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            // The condition goes to the dynamic delete procedure unchanged, and that procedure
            // decides what an empty or null condition removes.
            arParams[0].Value = whereClause;

            SqlHelper.ExecuteNonQuery(
                SqlHelper.SQLConnectionString,
                CommandType.StoredProcedure,
                SQL_PhieuDatHang_DELETE_DYNAMIC,
                arParams);
        }


        /// <summary>
        /// Lưu tin Phiếu Đặt Hàng
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public PhieuDatHangEntity SavePhieuDatHang(PhieuDatHangEntity entity)
        {
            // The output values below are written to myEntity, which is what the method returns.
            PhieuDatHangEntity myEntity = entity;

            // A MaDH of 0 selects insert; any other value selects update. Example: saving a new
            // entity with MaDH 0 inserts it, and if the procedure returns 1024 in @MaDH, MaDH
            // becomes 1024, so a second save of the same entity updates that row.
            if (entity.MaDH == 0)
            {
                SqlParameter[] arParams = GetInsertParameters();

                // Value indexes follow GetInsertParameters exactly. Adding a column means changing
                // both places as well as the procedure.
                arParams[0].Value = entity.NgayDH;
                arParams[1].Value = entity.Code;
                arParams[2].Value = entity.MaNguoiLap;
                arParams[3].Value = entity.NguoiNhan;
                arParams[4].Value = entity.Dealer;
                arParams[5].Value = entity.ShipTo;
                arParams[6].Value = entity.GhiChu;
                arParams[7].Value = entity.MaNguoiTao;
                // @NgayTao, @NgaySua and @MaDH are output-only and get no value here, because the
                // procedure supplies them.
                arParams[8].Direction = ParameterDirection.Output;
                arParams[9].Value = entity.MaNguoiSua;
                arParams[10].Direction = ParameterDirection.Output;
                arParams[11].Direction = ParameterDirection.Output;   

                SqlHelper.ExecuteNonQuery(
                    SqlHelper.SQLConnectionString,
                    CommandType.StoredProcedure,
                    SQL_PhieuDatHang_INSERT,
                    arParams);

                // Read after the call completes. Each cast unboxes directly, so the types must
                // match exactly. @MaDH is BigInt and comes back as a boxed Int64, which the long
                // cast accepts. The two dates must be non-null.
                myEntity.NgayTao = (DateTime)arParams[8].Value;
                myEntity.NgaySua = (DateTime)arParams[10].Value;
                myEntity.MaDH = (long)arParams[11].Value;
            }
            else
            {
                SqlParameter[] arParams = GetUpdateParameters();

                // The update sends MaDH first, then the editable columns. NgayTao is not sent and
                // stays as the entity holds it.
                arParams[0].Value = entity.MaDH;
                arParams[1].Value = entity.NgayDH;
                arParams[2].Value = entity.Code;
                arParams[3].Value = entity.MaNguoiLap;
                arParams[4].Value = entity.NguoiNhan;
                arParams[5].Value = entity.Dealer;
                arParams[6].Value = entity.ShipTo;
                arParams[7].Value = entity.GhiChu;
                arParams[8].Value = entity.MaNguoiTao;
                arParams[9].Value = entity.MaNguoiSua;
                arParams[10].Direction = ParameterDirection.Output;			
    
                SqlHelper.ExecuteNonQuery(
                    SqlHelper.SQLConnectionString, 
                    CommandType.StoredProcedure, 
                    SQL_PhieuDatHang_UPDATE,
                    arParams);

                // Only NgaySua is returned by the update procedure, and it overwrites the entity's
                // value.
                myEntity.NgaySua = (DateTime)arParams[10].Value;
            }

            return myEntity;
        }

        /// <summary>
        /// Encapsulated helper method to create SqlParameter[].
        /// </summary>
        /// <returns></returns>
        private static SqlParameter[] GetInsertParameters()
        {            
            // Twelve parameters in the order the insert assignments index them. A new array is
            // built on every call because a SqlParameter can belong to only one command's
            // collection at a time.
            SqlParameter[] arParams = new SqlParameter[12]; 

            arParams[0] = new SqlParameter("@NgayDH", SqlDbType.DateTime, 8);
            // Code is fixed-length NChar of size 10, unlike the other strings. Those are NVarChar:
            // 200 for NguoiNhan, Dealer and ShipTo, and 1000 for GhiChu.
            arParams[1] = new SqlParameter("@Code", SqlDbType.NChar, 10);
            arParams[2] = new SqlParameter("@MaNguoiLap", SqlDbType.Int, 4);
            arParams[3] = new SqlParameter("@NguoiNhan", SqlDbType.NVarChar, 200);
            arParams[4] = new SqlParameter("@Dealer", SqlDbType.NVarChar, 200);
            arParams[5] = new SqlParameter("@ShipTo", SqlDbType.NVarChar, 200);
            arParams[6] = new SqlParameter("@GhiChu", SqlDbType.NVarChar, 1000);
            arParams[7] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
            arParams[8] = new SqlParameter("@NgayTao", SqlDbType.DateTime, 8);
            arParams[9] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
            arParams[10] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);
            // The key is last in the insert set but first in the update set, so the two arrays are
            // indexed differently.
            arParams[11] = new SqlParameter("@MaDH", SqlDbType.BigInt, 8);

            return arParams;
        }

        /// <summary>
        /// Encapsulated helper method to create SqlParameter[].
        /// </summary>
        /// <returns></returns>
        private static SqlParameter[] GetUpdateParameters()
        {            
            // Eleven parameters: the insert set minus @NgayTao, with @MaDH moved to the front as
            // an input and @NgaySua as the only output.
            SqlParameter[] arParams = new SqlParameter[11]; 

            arParams[0] = new SqlParameter("@MaDH", SqlDbType.BigInt, 8);
            arParams[1] = new SqlParameter("@NgayDH", SqlDbType.DateTime, 8);
            arParams[2] = new SqlParameter("@Code", SqlDbType.NChar, 10);
            arParams[3] = new SqlParameter("@MaNguoiLap", SqlDbType.Int, 4);
            arParams[4] = new SqlParameter("@NguoiNhan", SqlDbType.NVarChar, 200);
            arParams[5] = new SqlParameter("@Dealer", SqlDbType.NVarChar, 200);
            arParams[6] = new SqlParameter("@ShipTo", SqlDbType.NVarChar, 200);
            arParams[7] = new SqlParameter("@GhiChu", SqlDbType.NVarChar, 1000);
            arParams[8] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
            arParams[9] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
            arParams[10] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);

            return arParams;
        }


        /// <summary>
        /// Xóa Phiếu Đặt Hàng theo khóa chính
        /// </summary>
        /// <param name="maDH"></param>
        /// <param name="con"></param>
        /// <param name="ts"></param>
        public void DeletePhieuDatHang(long maDH, SqlConnection con, SqlTransaction ts)
        {
            // Same delete as the single-argument overload, but it runs on the caller's connection
            // inside the caller's transaction. This method does not commit or roll back; that
            // stays with the caller.
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@MaDH", SqlDbType.BigInt);
            arParams[0].Value = maDH;

            SqlHelper.ExecuteNonQuery(
                con, ts,
                CommandType.StoredProcedure,
                SQL_PhieuDatHang_DELETE,
                arParams);
        }

        /// <summary>
        /// Xóa Phiếu Đặt Hàng theo điều kiện
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="con"></param>
        /// <param name="ts"></param>
        public void DeletePhieuDatHangByCondition(string whereClause, SqlConnection con, SqlTransaction ts)
        {
            // Same as the other DeletePhieuDatHangByCondition, but enlisted in the caller's
            // transaction, so a rollback by the caller undoes the deletion.
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            arParams[0].Value = whereClause;

            SqlHelper.ExecuteNonQuery(
                con, ts,
                CommandType.StoredProcedure,
                SQL_PhieuDatHang_DELETE_DYNAMIC,
                arParams);
        }


        /// <summary>
        /// Lưu tin Phiếu Đặt Hàng
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="con"></param>
        /// <param name="ts"></param>
        /// <returns></returns>
        public PhieuDatHangEntity SavePhieuDatHang(PhieuDatHangEntity entity, SqlConnection con, SqlTransaction ts)
        {
            // Same insert-or-update logic as the other SavePhieuDatHang; keep the two in step when
            // columns change.
            PhieuDatHangEntity myEntity = entity;

            // A key of 0 means insert; any other value means update.
            if (entity.MaDH == 0)
            {
                SqlParameter[] arParams = GetInsertParameters();

                arParams[0].Value = entity.NgayDH;
                arParams[1].Value = entity.Code;
                arParams[2].Value = entity.MaNguoiLap;
                arParams[3].Value = entity.NguoiNhan;
                arParams[4].Value = entity.Dealer;
                arParams[5].Value = entity.ShipTo;
                arParams[6].Value = entity.GhiChu;
                arParams[7].Value = entity.MaNguoiTao;
                arParams[8].Direction = ParameterDirection.Output;
                arParams[9].Value = entity.MaNguoiSua;
                arParams[10].Direction = ParameterDirection.Output;
                arParams[11].Direction = ParameterDirection.Output;   

                // Runs on the caller's connection and transaction. The generated MaDH is read back
                // before any commit, so if the caller later rolls back, the entity still holds a
                // key for a row that was never committed.
                SqlHelper.ExecuteNonQuery(
                    con, ts,
                    CommandType.StoredProcedure,
                    SQL_PhieuDatHang_INSERT,
                    arParams);

                myEntity.NgayTao = (DateTime)arParams[8].Value;
                myEntity.NgaySua = (DateTime)arParams[10].Value;
                myEntity.MaDH = (long)arParams[11].Value;
            }
            else
            {
                SqlParameter[] arParams = GetUpdateParameters();

                arParams[0].Value = entity.MaDH;
                arParams[1].Value = entity.NgayDH;
                arParams[2].Value = entity.Code;
                arParams[3].Value = entity.MaNguoiLap;
                arParams[4].Value = entity.NguoiNhan;
                arParams[5].Value = entity.Dealer;
                arParams[6].Value = entity.ShipTo;
                arParams[7].Value = entity.GhiChu;
                arParams[8].Value = entity.MaNguoiTao;
                arParams[9].Value = entity.MaNguoiSua;
                arParams[10].Direction = ParameterDirection.Output;			
    
                // The update goes through the same connection and transaction. NgaySua comes back
                // at once, before the caller commits.
                SqlHelper.ExecuteNonQuery(
                    con, ts,
                    CommandType.StoredProcedure, 
                    SQL_PhieuDatHang_UPDATE,
                    arParams);

                myEntity.NgaySua = (DateTime)arParams[10].Value;
            }

            return myEntity;
        }
        #endregion
    }
}
