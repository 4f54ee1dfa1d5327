/*
 * Maps rows of the Phieu table to and from PhieuEntity objects by calling a fixed set of stored
 * procedures. Read methods run a select procedure and copy columns 0 to 13 by position into new
 * entities, or hand back an unmapped DataSet. SavePhieu chooses between the insert and update
 * procedures by whether MaPhieu is zero, then copies output parameters back onto the same entity.
 * The methods ending in Transaction do the same work on a caller-supplied connection and
 * transaction instead of the SqlHelper connection string.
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
    /// Holds no instance state besides the procedure names, so each call builds its own parameter
    /// array and reader or command.
    /// </summary>
    public class PhieuDAO:  IPhieu
    {
        #region "Private constants"
        /// <summary>
        /// The insert, update and single-row procedures take their arguments in the order built by
        /// GetInsertParameters and GetUpdateParameters.
        /// </summary>
        private const string SQL_Phieu_INSERT = "[dbo].usp_InsertPhieu";
        private const string SQL_Phieu_UPDATE = "[dbo].usp_UpdatePhieu";
        private const string SQL_Phieu_DELETE = "[dbo].usp_DeletePhieu";
        private const string SQL_Phieu_SELECT = "[dbo].usp_SelectPhieu";
        private const string SQL_Phieu_SELECT_ALL = "[dbo].usp_SelectPhieusAll";
        /// <summary>
        /// Shared by SelectByCondition and SelectTableByCondition, which differ only in returning
        /// entities or a DataSet.
        /// </summary>
        private const string SQL_Phieu_SELECT_DYNAMIC = "[dbo].usp_SelectPhieusDynamic";
        private const string SQL_Phieu_DELETE_DYNAMIC = "[dbo].usp_DeletePhieusDynamic";
        /// <summary>
        /// Used only by SelectTableByCondition2, whose result columns this class does not map.
        /// </summary>
        private const string SQL_Phieu_SELECT_DYNAMIC2 = "[dbo].[usp_SelectPhieusDynamic2]";

        #endregion
        #region "IBaseDataOperator Members"

        /// <summary>
        /// Select all table Phieu records
        /// </summary>
        public IList<PhieuEntity> SelectAll()
        {
            // Starts empty, so a procedure that returns no rows yields an empty list, not null.
            IList<PhieuEntity> collection = new List<PhieuEntity>();
            // The using block disposes the reader when the loop ends or a read throws.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Phieu_SELECT_ALL))
            {

                while (reader.Read())
                {
                    PhieuEntity entity = new PhieuEntity();
                   
                    // Columns are read by ordinal, so the procedure must return MaPhieu, Code,
                    // Ngay and the rest in exactly this order. The typed getters do not convert,
                    // so column 0 must be bigint, column 9 float, and so on. A NULL column is
                    // skipped and leaves the entity's property at its default value.
                    if (!reader.IsDBNull(0))
                        entity.MaPhieu = reader.GetInt64(0);
                    if (!reader.IsDBNull(1))
                        entity.Code = reader.GetString(1);
                    if (!reader.IsDBNull(2))
                        entity.Ngay = reader.GetDateTime(2);
                    if (!reader.IsDBNull(3))
                        entity.MaKH = reader.GetInt64(3);
                    if (!reader.IsDBNull(4))
                        entity.TenNguoiNopNhan = reader.GetString(4);
                    if (!reader.IsDBNull(5))
                        entity.DienGiai = reader.GetString(5);
                    if (!reader.IsDBNull(6))
                        entity.MaLoaiPhieu = reader.GetInt32(6);
                    if (!reader.IsDBNull(7))
                        entity.MaTienTe = reader.GetInt32(7);
                    if (!reader.IsDBNull(8))
                        entity.MaCTLienQuan = reader.GetInt64(8);
                    if (!reader.IsDBNull(9))
                        entity.TyGia = reader.GetDouble(9);
                    if (!reader.IsDBNull(10))
                        entity.MaNguoiTao = reader.GetInt32(10);
                    if (!reader.IsDBNull(11))
                        entity.NgayTao = reader.GetDateTime(11);
                    if (!reader.IsDBNull(12))
                        entity.MaNguoiSua = reader.GetInt32(12);
                    if (!reader.IsDBNull(13))
                        entity.NgaySua = reader.GetDateTime(13);


                    // Each row gets its own entity, so the list holds one object per returned row.
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Dynamic select table Phieu
        /// </summary>
        public IList<PhieuEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<PhieuEntity> collection = new List<PhieuEntity>();
            // Both filter strings go to the procedure as parameters and are not interpreted here.
            // Text longer than the declared sizes of 500 and 250 characters is sized to fit by the
            // parameter.
            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            arParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);

            arParams[0].Value = whereClause;
            arParams[1].Value = orderBy;

            // Same column mapping as SelectAll, applied to the filtered and ordered rows.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Phieu_SELECT_DYNAMIC, arParams))
            {

                while (reader.Read())
                {
                    PhieuEntity entity = new PhieuEntity();
                   
                    if (!reader.IsDBNull(0))
                        entity.MaPhieu = reader.GetInt64(0);
                    if (!reader.IsDBNull(1))
                        entity.Code = reader.GetString(1);
                    if (!reader.IsDBNull(2))
                        entity.Ngay = reader.GetDateTime(2);
                    if (!reader.IsDBNull(3))
                        entity.MaKH = reader.GetInt64(3);
                    if (!reader.IsDBNull(4))
                        entity.TenNguoiNopNhan = reader.GetString(4);
                    if (!reader.IsDBNull(5))
                        entity.DienGiai = reader.GetString(5);
                    if (!reader.IsDBNull(6))
                        entity.MaLoaiPhieu = reader.GetInt32(6);
                    if (!reader.IsDBNull(7))
                        entity.MaTienTe = reader.GetInt32(7);
                    if (!reader.IsDBNull(8))
                        entity.MaCTLienQuan = reader.GetInt64(8);
                    if (!reader.IsDBNull(9))
                        entity.TyGia = reader.GetDouble(9);
                    if (!reader.IsDBNull(10))
                        entity.MaNguoiTao = reader.GetInt32(10);
                    if (!reader.IsDBNull(11))
                        entity.NgayTao = reader.GetDateTime(11);
                    if (!reader.IsDBNull(12))
                        entity.MaNguoiSua = reader.GetInt32(12);
                    if (!reader.IsDBNull(13))
                        entity.NgaySua = reader.GetDateTime(13);


                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Dynamic select table Phieu
        /// </summary>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            arParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);

            arParams[0].Value = whereClause;
            arParams[1].Value = orderBy;

            DataSet ds;
            // The DataSet keeps whatever columns the dynamic procedure returns, unlike
            // SelectByCondition, which maps only the first 14.
            ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Phieu_SELECT_DYNAMIC, arParams);

            return ds;
        }



        
        /// <summary>
        /// Get Phieu by id
        /// </summary>
        public PhieuEntity GetPhieu(long maPhieu)
        {
            // Created before the query runs, so when no row matches the id the caller receives
            // this empty entity with MaPhieu left at its default, not null.
            PhieuEntity entity = new PhieuEntity();
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@MaPhieu", SqlDbType.BigInt);
			
            arParams[0].Value = maPhieu;
	
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Phieu_SELECT, arParams))
            {

                // Only the first row is read, and any further rows are ignored.
                if (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                        entity.MaPhieu = reader.GetInt64(0);
                    if (!reader.IsDBNull(1))
                        entity.Code = reader.GetString(1);
                    if (!reader.IsDBNull(2))
                        entity.Ngay = reader.GetDateTime(2);
                    if (!reader.IsDBNull(3))
                        entity.MaKH = reader.GetInt64(3);
                    if (!reader.IsDBNull(4))
                        entity.TenNguoiNopNhan = reader.GetString(4);
                    if (!reader.IsDBNull(5))
                        entity.DienGiai = reader.GetString(5);
                    if (!reader.IsDBNull(6))
                        entity.MaLoaiPhieu = reader.GetInt32(6);
                    if (!reader.IsDBNull(7))
                        entity.MaTienTe = reader.GetInt32(7);
                    if (!reader.IsDBNull(8))
                        entity.MaCTLienQuan = reader.GetInt64(8);
                    if (!reader.IsDBNull(9))
                        entity.TyGia = reader.GetDouble(9);
                    if (!reader.IsDBNull(10))
                        entity.MaNguoiTao = reader.GetInt32(10);
                    if (!reader.IsDBNull(11))
                        entity.NgayTao = reader.GetDateTime(11);
                    if (!reader.IsDBNull(12))
                        entity.MaNguoiSua = reader.GetInt32(12);
                    if (!reader.IsDBNull(13))
                        entity.NgaySua = reader.GetDateTime(13);
                }
            }

            return entity; 
        }



        /// <summary>
        /// Delete Phieu
        /// </summary>
        public void DeletePhieu(long maPhieu)
        {
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@MaPhieu", SqlDbType.BigInt);
			
            arParams[0].Value = maPhieu;
	
            // Runs the same delete procedure as DeletePhieuTransaction, but on a connection that
            // SqlHelper makes from its connection string.
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Phieu_DELETE, arParams);
        }



        /// <summary>
        /// Dynamic delete table Phieu
        /// </summary>
        public void DeletePhieuByCondition(string whereClause)
        {
            SqlParameter[] arParams = new SqlParameter[1];
            // The condition text is passed unchanged to the dynamic delete procedure. What it
            // removes depends on how that procedure applies the condition.
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            arParams[0].Value = whereClause;
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Phieu_DELETE_DYNAMIC,
                arParams);
        }


        /// <summary>
        /// Save Phieu
        /// </summary>
        public PhieuEntity SavePhieu(PhieuEntity entity)
        {
            // retEntity is the same object as entity, so the caller's instance is changed in place
            // and also returned.
            PhieuEntity retEntity = entity;
            SqlParameter[] arParams;
            // A MaPhieu of 0 means the row has never been saved. For example, an entity with
            // MaPhieu 0 is inserted and receives its new id from output parameter 13, while one
            // with MaPhieu 57 updates row 57.
            if (entity.MaPhieu == 0)
            {
                // Indexes below follow the array layout in GetInsertParameters. @MaPhieu is last
                // and is an output, not an input.
                arParams = GetInsertParameters();
			
                arParams[0].Value = entity.Code;
                arParams[1].Value = entity.Ngay;
                arParams[2].Value = entity.MaKH;
                arParams[3].Value = entity.TenNguoiNopNhan;
                arParams[4].Value = entity.DienGiai;
                arParams[5].Value = entity.MaLoaiPhieu;
                arParams[6].Value = entity.MaTienTe;
                arParams[7].Value = entity.MaCTLienQuan;
                arParams[8].Value = entity.TyGia;
                arParams[9].Value = entity.MaNguoiTao;
                // @NgayTao is filled by the procedure, so MaNguoiTao at index 9 and MaNguoiSua at
                // index 11 are the only audit inputs.
                arParams[10].Direction = ParameterDirection.Output;
                arParams[11].Value = entity.MaNguoiSua;
                arParams[12].Direction = ParameterDirection.Output;
                arParams[13].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Phieu_INSERT, arParams);
                // The casts need the procedure to set all three outputs. A DBNull left in any of
                // them makes the cast throw after the insert has already run.
                retEntity.NgayTao = (DateTime)(arParams[10].Value);
                retEntity.NgaySua = (DateTime)(arParams[12].Value);
                // The new key is written back last, so the entity takes the update branch on its
                // next save.
                retEntity.MaPhieu = (long)(arParams[13].Value);
                
            }
            else
            {
                // The update array has no @NgayTao, so NgayTao and MaNguoiTao on the entity are
                // sent or kept as they are, and no creation time is returned.
                arParams = GetUpdateParameters();
			
                arParams[0].Value = entity.MaPhieu;
                arParams[1].Value = entity.Code;
                arParams[2].Value = entity.Ngay;
                arParams[3].Value = entity.MaKH;
                arParams[4].Value = entity.TenNguoiNopNhan;
                arParams[5].Value = entity.DienGiai;
                arParams[6].Value = entity.MaLoaiPhieu;
                arParams[7].Value = entity.MaTienTe;
                arParams[8].Value = entity.MaCTLienQuan;
                arParams[9].Value = entity.TyGia;
                arParams[10].Value = entity.MaNguoiTao;
                arParams[11].Value = entity.MaNguoiSua;
                // Only the modification time comes back from the update procedure, and MaPhieu
                // stays unchanged.
                arParams[12].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Phieu_UPDATE, arParams);
                retEntity.NgaySua = (DateTime)(arParams[12].Value);
                
            }
            return retEntity;
        }


        /// <summary>
        /// Creates a new array on each call, because every SqlParameter is tied to one command's
        /// parameter collection. The indexes here are the contract used by both save methods.
        /// </summary>
        private static SqlParameter[] GetInsertParameters()
        {
            // 14 slots: 12 entity values plus the outputs @NgayTao, @NgaySua and @MaPhieu, with
            // @NgayTao and @NgaySua interleaved among the inputs.
            SqlParameter[] arParams = new SqlParameter[14];
            arParams[0] = new SqlParameter("@Code", SqlDbType.NVarChar, 20);
            arParams[1] = new SqlParameter("@Ngay", SqlDbType.DateTime, 8);
            arParams[2] = new SqlParameter("@MaKH", SqlDbType.BigInt, 8);
            arParams[3] = new SqlParameter("@TenNguoiNopNhan", SqlDbType.NVarChar, 200);
            arParams[4] = new SqlParameter("@DienGiai", SqlDbType.NVarChar, 4000);
            arParams[5] = new SqlParameter("@MaLoaiPhieu", SqlDbType.Int, 4);
            arParams[6] = new SqlParameter("@MaTienTe", SqlDbType.Int, 4);
            arParams[7] = new SqlParameter("@MaCTLienQuan", SqlDbType.BigInt, 8);
            arParams[8] = new SqlParameter("@TyGia", SqlDbType.Float, 8);
            arParams[9] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
            arParams[10] = new SqlParameter("@NgayTao", SqlDbType.DateTime, 8);
            arParams[11] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
            arParams[12] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);
            arParams[13] = new SqlParameter("@MaPhieu", SqlDbType.BigInt, 8);
            
            return arParams;
        }


        private static SqlParameter[] GetUpdateParameters()
        {
            SqlParameter[] arParams = new SqlParameter[13];
            arParams[0] = new SqlParameter("@MaPhieu", SqlDbType.BigInt, 8);
            arParams[1] = new SqlParameter("@Code", SqlDbType.NVarChar, 20);
            arParams[2] = new SqlParameter("@Ngay", SqlDbType.DateTime, 8);
            arParams[3] = new SqlParameter("@MaKH", SqlDbType.BigInt, 8);
            arParams[4] = new SqlParameter("@TenNguoiNopNhan", SqlDbType.NVarChar, 200);
            arParams[5] = new SqlParameter("@DienGiai", SqlDbType.NVarChar, 4000);
            arParams[6] = new SqlParameter("@MaLoaiPhieu", SqlDbType.Int, 4);
            arParams[7] = new SqlParameter("@MaTienTe", SqlDbType.Int, 4);
            arParams[8] = new SqlParameter("@MaCTLienQuan", SqlDbType.BigInt, 8);
            arParams[9] = new SqlParameter("@TyGia", SqlDbType.Float, 8);
            arParams[10] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
            arParams[11] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
            arParams[12] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);
            
            return arParams;
        }
        #endregion



        /// <summary>
        /// Dynamic select table Phieu
        /// </summary>
        public DataSet SelectTableByCondition2(string whereClause, string orderBy)
        {
            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            arParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);

            arParams[0].Value = whereClause;
            arParams[1].Value = orderBy;

            DataSet ds;
            // Takes the same filter and order parameters as SelectTableByCondition, but runs the
            // second dynamic select procedure.
            ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Phieu_SELECT_DYNAMIC2, arParams);

            return ds;
        }

        /// <summary>
        /// Delete Phieu
        /// </summary>
        public void DeletePhieuTransaction(long maPhieu, SqlConnection conn, SqlTransaction ts)
        {
            // Same single bigint parameter as DeletePhieu, so both run identical procedure calls
            // and differ only in how the connection is obtained.
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@MaPhieu", SqlDbType.BigInt);
			
            arParams[0].Value = maPhieu;


            // The caller owns conn and ts. conn must already be open and enlisted in ts, and this
            // method neither opens, commits, rolls back nor closes them.
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn; cmd.Transaction = ts;
            cmd.CommandType = CommandType.StoredProcedure; cmd.CommandText = SQL_Phieu_DELETE;

            // The freshly built parameters are attached one by one because this path does not go
            // through SqlHelper.
            foreach (SqlParameter p in arParams)
                cmd.Parameters.Add(p);

            // Any error from the procedure propagates to the caller, which decides whether to roll
            // back ts.
            cmd.ExecuteNonQuery();
        }



        /// <summary>
        /// Dynamic delete table Phieu
        /// </summary>
        public void DeletePhieuByConditionTransaction(string whereClause, SqlConnection conn, SqlTransaction ts)
        {
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            arParams[0].Value = whereClause;

            // Same pattern as DeletePhieuTransaction, so the dynamic delete joins whatever else
            // the caller runs in ts.
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn; cmd.Transaction = ts;
            cmd.CommandType = CommandType.StoredProcedure; cmd.CommandText = SQL_Phieu_DELETE_DYNAMIC;

            foreach (SqlParameter p in arParams)
                cmd.Parameters.Add(p);

            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Save Phieu
        /// </summary>
        public PhieuEntity SavePhieuTrasaction(PhieuEntity entity, SqlConnection conn, SqlTransaction ts)
        {
            PhieuEntity retEntity = entity;
            SqlParameter[] arParams;
            // Same zero-means-new rule and parameter layout as SavePhieu, so changes to one save
            // path must be mirrored in the other.
            if (entity.MaPhieu == 0)
            {
                arParams = GetInsertParameters();
			
                arParams[0].Value = entity.Code;
                arParams[1].Value = entity.Ngay;
                arParams[2].Value = entity.MaKH;
                arParams[3].Value = entity.TenNguoiNopNhan;
                arParams[4].Value = entity.DienGiai;
                arParams[5].Value = entity.MaLoaiPhieu;
                arParams[6].Value = entity.MaTienTe;
                arParams[7].Value = entity.MaCTLienQuan;
                arParams[8].Value = entity.TyGia;
                arParams[9].Value = entity.MaNguoiTao;
                arParams[10].Direction = ParameterDirection.Output;
                arParams[11].Value = entity.MaNguoiSua;
                arParams[12].Direction = ParameterDirection.Output;
                arParams[13].Direction = ParameterDirection.Output;
                // The command runs inside ts, so the inserted row and the generated MaPhieu become
                // permanent only if the caller commits.
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn; cmd.Transaction = ts;
                cmd.CommandType = CommandType.StoredProcedure; cmd.CommandText = SQL_Phieu_INSERT;

                foreach (SqlParameter p in arParams)
                    cmd.Parameters.Add(p);

                cmd.ExecuteNonQuery();

                // The output values are copied onto the entity before commit. If the caller later
                // rolls back, the entity still holds a MaPhieu and timestamps for a row that no
                // longer exists.
                retEntity.NgayTao = (DateTime)(arParams[10].Value);
                retEntity.NgaySua = (DateTime)(arParams[12].Value);
                retEntity.MaPhieu = (long)(arParams[13].Value);

            }
            else
            {
                // Update path on the caller's transaction, using the 13-slot layout from
                // GetUpdateParameters.
                arParams = GetUpdateParameters();

                arParams[0].Value = entity.MaPhieu;
                arParams[1].Value = entity.Code;
                arParams[2].Value = entity.Ngay;
                arParams[3].Value = entity.MaKH;
                arParams[4].Value = entity.TenNguoiNopNhan;
                arParams[5].Value = entity.DienGiai;
                arParams[6].Value = entity.MaLoaiPhieu;
                arParams[7].Value = entity.MaTienTe;
                arParams[8].Value = entity.MaCTLienQuan;
                arParams[9].Value = entity.TyGia;
                arParams[10].Value = entity.MaNguoiTao;
                arParams[11].Value = entity.MaNguoiSua;
                arParams[12].Direction = ParameterDirection.Output;
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn; cmd.Transaction = ts;
                cmd.CommandType = CommandType.StoredProcedure; cmd.CommandText = SQL_Phieu_UPDATE;

                foreach (SqlParameter p in arParams)
                    cmd.Parameters.Add(p);

                cmd.ExecuteNonQuery();
                
                // As in SavePhieu, the cast requires the procedure to set @NgaySua, otherwise it
                // throws after the update has run inside ts.
                retEntity.NgaySua = (DateTime)(arParams[12].Value);

            }
            // Returns the same instance that was passed in, now carrying the generated or
            // refreshed values.
            return retEntity;
        }
    }

}
