using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using BRAMETO.Common;
using BRAMETO.IDAL;
using BRAMETO.Entity;

namespace BRAMETO.SQLServerDAL
{
    /// <summary>
    /// Lớp <c>ND_QuyenDAO</c> thực hiện các thao tác tương tác cơ sở dữ liệu trên bảng <c>ND_Quyen</c>
    /// </summary>
    public class ND_QuyenDAO : IND_Quyen
    {
        #region Constant Stored Procedure Names
        // Phuong thuc INSERT
        private const string SQL_ND_Quyen_INSERT = "[dbo].usp_InsertND_Quyen";

        // Phuong thuc UPDATE
        private const string SQL_ND_Quyen_UPDATE = "[dbo].usp_UpdateND_Quyen";

        // Phuong thuc DELETE
        private const string SQL_ND_Quyen_DELETE = "[dbo].usp_DeleteND_Quyen";

        // Phuong thuc SELECT
        private const string SQL_ND_Quyen_SELECT = "[dbo].usp_SelectND_Quyen";

        // Phuong thuc SELECT ALL
        private const string SQL_ND_Quyen_SELECT_ALL = "[dbo].usp_SelectND_QuyensAll";

        // Phuong thuc SELECT DYNAMIC
        private const string SQL_ND_Quyen_SELECT_DYNAMIC = "[dbo].usp_SelectND_QuyensDynamic";

        // Phuong thuc DELETE DYNAMIC
        private const string SQL_ND_Quyen_DELETE_DYNAMIC = "[dbo].usp_DeleteND_QuyensDynamic";
        #endregion

        #region Public Methods

        /// <summary>
        /// Phương thức <c>SelectAll</c> lấy về <c>IList</c> chứa các <c>ND_QuyenEntity</c> từ bảng <c>ND_Quyen</c>
        /// </summary>
        /// <returns><c>IList</c> chứa đối tượng <c>ND_QuyenEntity</c></returns>
        public IList<ND_QuyenEntity> SelectAll()
        {
            // Rows are read by ordinal, so the stored procedure must return MaNDQ, MaND, MaQuyen,
            // MaNguoiTao, NgayTao, MaNguoiSua, NgaySua in this order.
            IList<ND_QuyenEntity> list = new List<ND_QuyenEntity>();

            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ND_Quyen_SELECT_ALL, null))
            {
                while (dr.Read())
                {
                    ND_QuyenEntity entity = new ND_QuyenEntity();

                    // Each cast is unboxing, so the column type must match exactly: a bigint key
                    // read as int, or an int read as long, throws InvalidCastException. A NULL
                    // column leaves the entity's default value in place.
                    if (!Convert.IsDBNull(dr[0])) entity.MaNDQ = (long)dr[0];

                    if (!Convert.IsDBNull(dr[1])) entity.MaND = (long)dr[1];

                    if (!Convert.IsDBNull(dr[2])) entity.MaQuyen = (int)dr[2];

                    if (!Convert.IsDBNull(dr[3])) entity.MaNguoiTao = (int)dr[3];

                    if (!Convert.IsDBNull(dr[4])) entity.NgayTao = (DateTime)dr[4];

                    if (!Convert.IsDBNull(dr[5])) entity.MaNguoiSua = (int)dr[5];

                    if (!Convert.IsDBNull(dr[6])) entity.NgaySua = (DateTime)dr[6];

                    list.Add(entity);
                }
            }

            return list;
        }

        /// <summary>
        /// Phương thức <c>SelectByCondition</c> lấy về <c>IList</c> chứa các <c>ND_QuyenEntity</c> xác định bởi <c>whereClause</c>
        /// và sắp xếp <c>OrderBy</c>
        /// </summary>
        /// <param name="whereClause">Điều kiện sau mệnh đề <c>Where</c>; Nhập <c>string.Empty</c> nếu không có</param>
        /// <param name="orderBy">Điều kiện sau mệnh đề <c>Order By</c>; Nhập <c>string.Empty</c> nếu không có</param> 
        /// <returns><c>IList</c> chứa đối tượng <c>ND_QuyenEntity</c></returns>
        public IList<ND_QuyenEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<ND_QuyenEntity> list = new List<ND_QuyenEntity>();

            // The filter and sort texts go to the procedure as plain strings and are limited to
            // 500 and 250 characters by these sizes; longer text is cut off before it reaches the
            // server.
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
            };
            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;

            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ND_Quyen_SELECT_DYNAMIC, parameters))
            {
                while (dr.Read())
                {
                    ND_QuyenEntity entity = new ND_QuyenEntity();

                    if (!Convert.IsDBNull(dr[0])) entity.MaNDQ = (long)dr[0];

                    if (!Convert.IsDBNull(dr[1])) entity.MaND = (long)dr[1];

                    if (!Convert.IsDBNull(dr[2])) entity.MaQuyen = (int)dr[2];

                    if (!Convert.IsDBNull(dr[3])) entity.MaNguoiTao = (int)dr[3];

                    if (!Convert.IsDBNull(dr[4])) entity.NgayTao = (DateTime)dr[4];

                    if (!Convert.IsDBNull(dr[5])) entity.MaNguoiSua = (int)dr[5];

                    if (!Convert.IsDBNull(dr[6])) entity.NgaySua = (DateTime)dr[6];

                    list.Add(entity);
                }
            }

            return list;
        }
        
        /// <summary>
        /// Phương thức <c>SelectTableByCondition</c> lấy về <c>DataSet</c> chứa các bản ghi xác định bởi <c>whereClause</c>
        /// và sắp xếp <c>OrderBy</c>
        /// </summary>
        /// <param name="whereClause">Điều kiện sau mệnh đề <c>Where</c>; Nhập <c>string.Empty</c> nếu không có</param>
        /// <param name="orderBy">Điều kiện sau mệnh đề <c>Order By</c>; Nhập <c>string.Empty</c> nếu không có</param> 
        /// <returns><c>DataSet</c> chứa các bản ghi</returns>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
            };
            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;

            // Same procedure as SelectByCondition, but the rows come back untyped in a DataSet
            // instead of being mapped to entities.
            DataSet dataset = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ND_Quyen_SELECT_DYNAMIC, parameters);

            return dataset;
        }

        /// <summary>
        /// Phương thức <c>GetND_Quyen</c> trả về đối tượng <c>ND_QuyenEntity</c>
        /// </summary>
        /// <param name="maNDQ">Trường <c>@MaNDQ</c></param>
        /// <returns>Đối tượng <c>ND_QuyenEntity</c></returns>
        public ND_QuyenEntity GetND_Quyen(long maNDQ)
        {
            // When no row matches, this empty entity is still returned, so callers see MaNDQ equal
            // to 0 instead of null.
            ND_QuyenEntity entity = new ND_QuyenEntity();
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@MaNDQ", SqlDbType.BigInt)
            };
            parameters[0].Value = maNDQ;

            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ND_Quyen_SELECT, parameters))
            {
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr[0])) entity.MaNDQ = (long)dr[0];

                    if (!Convert.IsDBNull(dr[1])) entity.MaND = (long)dr[1];

                    if (!Convert.IsDBNull(dr[2])) entity.MaQuyen = (int)dr[2];

                    if (!Convert.IsDBNull(dr[3])) entity.MaNguoiTao = (int)dr[3];

                    if (!Convert.IsDBNull(dr[4])) entity.NgayTao = (DateTime)dr[4];

                    if (!Convert.IsDBNull(dr[5])) entity.MaNguoiSua = (int)dr[5];

                    if (!Convert.IsDBNull(dr[6])) entity.NgaySua = (DateTime)dr[6];
                }
            }

            return entity;
        }

        /// <summary>
        /// Phương thức <c>DeleteND_Quyen</c> xóa bản ghi trên bảng <c>ND_Quyen</c> với khóa <c>maNDQ</c>
        /// </summary>
        /// <param name="maNDQ">Trường <c>@MaNDQ</c></param>
        public void DeleteND_Quyen(long maNDQ)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@MaNDQ", SqlDbType.BigInt)
            };
            parameters[0].Value = maNDQ;
            // No row count is returned, so deleting a key that does not exist looks the same as a
            // successful delete.
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ND_Quyen_DELETE, parameters);
        }

        /// <summary>
        /// Phương thức <c>DeleteND_QuyenByCondition</c> xóa bản ghi trên bảng <c>ND_Quyen</c> với điều kiện <c>whereClause</c>
        /// </summary>
        /// <param name="whereClause">Điều kiện sau mệnh đề <c>Where</c></param> 
        public void DeleteND_QuyenByCondition(string whereClause)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
            };
            // The whole WHERE text is passed through; what an empty string deletes depends on the
            // stored procedure.
            parameters[0].Value = whereClause;
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ND_Quyen_DELETE_DYNAMIC, parameters);
        }

        /// <summary>
        /// Phương thức <c>SaveND_Quyen</c> kiểm tra khóa chính <c>MaNDQ</c>. Nếu bằng <c>0</c> thì phương thức <c>Insert</c>
        /// ngược lại phương thức <c>Update</c>
        /// </summary>
        /// <param name="entity">Đối tượng <c>ND_QuyenEntity</c> được <c>Insert</c> hoặc <c>Update</c></param> 
        /// <returns>Đối tượng <c>ND_QuyenEntity</c> đã được <c>Insert</c> hoặc <c>Update</c></returns>
        public ND_QuyenEntity SaveND_Quyen(ND_QuyenEntity entity)
        {
            ND_QuyenEntity returnEntity = entity;
            SqlParameter[] parameters;

            // A key of 0 means a new row. Any other value is treated as existing and updated, even
            // if no such row exists.
            if (entity.MaNDQ == 0)
            {
                parameters = GetInsertParameters();
                parameters[0].Value = entity.MaND;
                parameters[1].Value = entity.MaQuyen;
                parameters[2].Value = entity.MaNguoiTao;
                // The server supplies NgayTao, NgaySua and the new key through output parameters;
                // the values held on the entity for these fields are not sent.
                parameters[3].Direction = ParameterDirection.Output;
                parameters[4].Value = entity.MaNguoiSua;
                parameters[5].Direction = ParameterDirection.Output;
                parameters[6].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ND_Quyen_INSERT, parameters);
                // The reads use the same array indexes as GetInsertParameters, so reordering that
                // array breaks these casts. A DBNull output would throw here.
                returnEntity.NgayTao = (DateTime)parameters[3].Value;
                returnEntity.NgaySua = (DateTime)parameters[5].Value;
                returnEntity.MaNDQ = (long)parameters[6].Value;
            }
            else
            {
                // Only NgaySua comes back on update; NgayTao on the entity stays whatever the
                // caller had.
                parameters = GetUpdateParameters();
                parameters[0].Value = entity.MaNDQ;
                parameters[1].Value = entity.MaND;
                parameters[2].Value = entity.MaQuyen;
                parameters[3].Value = entity.MaNguoiTao;
                parameters[4].Value = entity.MaNguoiSua;
                parameters[5].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ND_Quyen_UPDATE, parameters);
                returnEntity.NgaySua = (DateTime)parameters[5].Value;
            }

            // This is the same object that was passed in, now changed in place with the server
            // values.
            return returnEntity;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Phương thức <c>GetInsertParameters</c> trả về mảng các <c>SqlParameter</c> để thực hiện phương thức <c>Insert</c>
        /// </summary>
        /// <returns>Mảng <c>SqlParameter[]</c></returns>
        private static SqlParameter[] GetInsertParameters()
        {
            // Array order is relied on by index in SaveND_Quyen; the last three outputs sit at
            // indexes 3, 5 and 6.
            SqlParameter[] parameters =
                        {
      new SqlParameter("@MaND", SqlDbType.BigInt, 8),
      new SqlParameter("@MaQuyen", SqlDbType.Int, 4),
      new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
      new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
      new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
      new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
      new SqlParameter("@MaNDQ", SqlDbType.BigInt, 8)
            };

            return parameters;
        }

        /// <summary>
        /// Phương thức <c>GetUpdateParameters</c> trả về mảng các <c>SqlParameter</c> để thực hiện phương thức <c>Update</c>
        /// </summary>
        /// <returns>Mảng <c>SqlParameter[]</c></returns>
        private static SqlParameter[] GetUpdateParameters()
        {
            // Index 0 is the key and index 5 is the NgaySua output, matching the assignments in
            // SaveND_Quyen.
            SqlParameter[] parameters =
                        {
      new SqlParameter("@MaNDQ", SqlDbType.BigInt, 8),
      new SqlParameter("@MaND", SqlDbType.BigInt, 8),
      new SqlParameter("@MaQuyen", SqlDbType.Int, 4),
      new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
      new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
      new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
            };

            return parameters;
        }
        #endregion
    }
}
