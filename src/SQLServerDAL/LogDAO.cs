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
    /// Lớp <c>LogDAO</c> thực hiện các thao tác tương tác cơ sở dữ liệu trên bảng <c>Log</c>
    /// </summary>
    public class LogDAO : ILog
    {
        #region Constant Stored Procedure Names
        // Phuong thuc INSERT
        private const string SQL_Log_INSERT = "[dbo].usp_InsertLog";

        // Phuong thuc UPDATE
        private const string SQL_Log_UPDATE = "[dbo].usp_UpdateLog";

        // Phuong thuc DELETE
        private const string SQL_Log_DELETE = "[dbo].usp_DeleteLog";

        // Phuong thuc SELECT
        private const string SQL_Log_SELECT = "[dbo].usp_SelectLog";

        // Phuong thuc SELECT ALL
        private const string SQL_Log_SELECT_ALL = "[dbo].usp_SelectLogsAll";

        // Phuong thuc SELECT DYNAMIC
        private const string SQL_Log_SELECT_DYNAMIC = "[dbo].usp_SelectLogsDynamic";

        // Phuong thuc DELETE DYNAMIC
        private const string SQL_Log_DELETE_DYNAMIC = "[dbo].usp_DeleteLogsDynamic";
        #endregion

        #region Public Methods

        /// <summary>
        /// Phương thức <c>SelectAll</c> lấy về <c>IList</c> chứa các <c>LogEntity</c> từ bảng <c>Log</c>
        /// </summary>
        /// <returns><c>IList</c> chứa đối tượng <c>LogEntity</c></returns>
        public IList<LogEntity> SelectAll()
        {
            // Columns are read by position: MaLogs, Ngay, NguoiDung, IP, Action, DienGiai.
            IList<LogEntity> list = new List<LogEntity>();

            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Log_SELECT_ALL, null))
            {
                while (dr.Read())
                {
                    LogEntity entity = new LogEntity();

                    // The unboxing casts need exact column types (bigint, datetime, int, then
                    // string columns), otherwise they throw InvalidCastException. A NULL leaves
                    // the field at its default.
                    if (!Convert.IsDBNull(dr[0])) entity.MaLogs = (long)dr[0];

                    if (!Convert.IsDBNull(dr[1])) entity.Ngay = (DateTime)dr[1];

                    if (!Convert.IsDBNull(dr[2])) entity.NguoiDung = (int)dr[2];

                    if (!Convert.IsDBNull(dr[3])) entity.IP = (string)dr[3];

                    if (!Convert.IsDBNull(dr[4])) entity.Action = (string)dr[4];

                    if (!Convert.IsDBNull(dr[5])) entity.DienGiai = (string)dr[5];

                    list.Add(entity);
                }
            }

            return list;
        }

        /// <summary>
        /// Phương thức <c>SelectByCondition</c> lấy về <c>IList</c> chứa các <c>LogEntity</c> xác định bởi <c>whereClause</c>
        /// và sắp xếp <c>OrderBy</c>
        /// </summary>
        /// <param name="whereClause">Điều kiện sau mệnh đề <c>Where</c>; Nhập <c>string.Empty</c> nếu không có</param>
        /// <param name="orderBy">Điều kiện sau mệnh đề <c>Order By</c>; Nhập <c>string.Empty</c> nếu không có</param> 
        /// <returns><c>IList</c> chứa đối tượng <c>LogEntity</c></returns>
        public IList<LogEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<LogEntity> list = new List<LogEntity>();

            // The filter is capped at 500 characters and the sort at 250; both are sent as text
            // for the procedure to use.
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
            };
            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;

            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Log_SELECT_DYNAMIC, parameters))
            {
                while (dr.Read())
                {
                    LogEntity entity = new LogEntity();

                    if (!Convert.IsDBNull(dr[0])) entity.MaLogs = (long)dr[0];

                    if (!Convert.IsDBNull(dr[1])) entity.Ngay = (DateTime)dr[1];

                    if (!Convert.IsDBNull(dr[2])) entity.NguoiDung = (int)dr[2];

                    if (!Convert.IsDBNull(dr[3])) entity.IP = (string)dr[3];

                    if (!Convert.IsDBNull(dr[4])) entity.Action = (string)dr[4];

                    if (!Convert.IsDBNull(dr[5])) entity.DienGiai = (string)dr[5];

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

            DataSet dataset = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Log_SELECT_DYNAMIC, parameters);

            return dataset;
        }

        /// <summary>
        /// Phương thức <c>GetLog</c> trả về đối tượng <c>LogEntity</c>
        /// </summary>
        /// <param name="maLogs">Trường <c>@MaLogs</c></param>
        /// <returns>Đối tượng <c>LogEntity</c></returns>
        public LogEntity GetLog(long maLogs)
        {
            // If no log row matches, an empty entity with MaLogs 0 is returned rather than null.
            LogEntity entity = new LogEntity();
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@MaLogs", SqlDbType.BigInt)
            };
            parameters[0].Value = maLogs;

            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Log_SELECT, parameters))
            {
                if (dr.Read())
                {
                    if (!Convert.IsDBNull(dr[0])) entity.MaLogs = (long)dr[0];

                    if (!Convert.IsDBNull(dr[1])) entity.Ngay = (DateTime)dr[1];

                    if (!Convert.IsDBNull(dr[2])) entity.NguoiDung = (int)dr[2];

                    if (!Convert.IsDBNull(dr[3])) entity.IP = (string)dr[3];

                    if (!Convert.IsDBNull(dr[4])) entity.Action = (string)dr[4];

                    if (!Convert.IsDBNull(dr[5])) entity.DienGiai = (string)dr[5];
                }
            }

            return entity;
        }

        /// <summary>
        /// Phương thức <c>DeleteLog</c> xóa bản ghi trên bảng <c>Log</c> với khóa <c>maLogs</c>
        /// </summary>
        /// <param name="maLogs">Trường <c>@MaLogs</c></param>
        public void DeleteLog(long maLogs)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@MaLogs", SqlDbType.BigInt)
            };
            parameters[0].Value = maLogs;
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Log_DELETE, parameters);
        }

        /// <summary>
        /// Phương thức <c>DeleteLogByCondition</c> xóa bản ghi trên bảng <c>Log</c> với điều kiện <c>whereClause</c>
        /// </summary>
        /// <param name="whereClause">Điều kiện sau mệnh đề <c>Where</c></param> 
        public void DeleteLogByCondition(string whereClause)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
            };
            parameters[0].Value = whereClause;
            // Deletes every row the procedure matches with the given condition text; no count is
            // reported back.
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Log_DELETE_DYNAMIC, parameters);
        }

        /// <summary>
        /// Phương thức <c>SaveLog</c> kiểm tra khóa chính <c>MaLogs</c>. Nếu bằng <c>0</c> thì phương thức <c>Insert</c>
        /// ngược lại phương thức <c>Update</c>
        /// </summary>
        /// <param name="entity">Đối tượng <c>LogEntity</c> được <c>Insert</c> hoặc <c>Update</c></param> 
        /// <returns>Đối tượng <c>LogEntity</c> đã được <c>Insert</c> hoặc <c>Update</c></returns>
        public LogEntity SaveLog(LogEntity entity)
        {
            LogEntity returnEntity = entity;
            SqlParameter[] parameters;

            // MaLogs equal to 0 selects insert; any other value selects update.
            if (entity.MaLogs == 0)
            {
                parameters = GetInsertParameters();
                parameters[0].Value = entity.Ngay;
                parameters[1].Value = entity.NguoiDung;
                // Sizes cap IP at 15 characters, Action at 200 and DienGiai at 4000; longer values
                // are truncated before they reach the server.
                parameters[2].Value = entity.IP;
                parameters[3].Value = entity.Action;
                parameters[4].Value = entity.DienGiai;
                parameters[5].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Log_INSERT, parameters);
                // The new key is read from the last parameter. Unlike ND_Quyen, no server-set
                // dates come back, so Ngay is whatever the caller set.
                returnEntity.MaLogs = (long)parameters[5].Value;
            }
            else
            {
                parameters = GetUpdateParameters();
                parameters[0].Value = entity.MaLogs;
                parameters[1].Value = entity.Ngay;
                parameters[2].Value = entity.NguoiDung;
                parameters[3].Value = entity.IP;
                parameters[4].Value = entity.Action;
                parameters[5].Value = entity.DienGiai;
                // Update returns nothing from the server; the entity is returned unchanged.
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Log_UPDATE, parameters);
            }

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
            // SaveLog sets these by index 0 to 4 and reads the output from index 5, so the order
            // here must stay fixed.
            SqlParameter[] parameters =
                        {
      new SqlParameter("@Ngay", SqlDbType.DateTime, 8),
      new SqlParameter("@NguoiDung", SqlDbType.Int, 4),
      new SqlParameter("@IP", SqlDbType.NVarChar, 15),
      new SqlParameter("@Action", SqlDbType.NVarChar, 200),
      new SqlParameter("@DienGiai", SqlDbType.NVarChar, 4000),
      new SqlParameter("@MaLogs", SqlDbType.BigInt, 8)
            };

            return parameters;
        }

        /// <summary>
        /// Phương thức <c>GetUpdateParameters</c> trả về mảng các <c>SqlParameter</c> để thực hiện phương thức <c>Update</c>
        /// </summary>
        /// <returns>Mảng <c>SqlParameter[]</c></returns>
        private static SqlParameter[] GetUpdateParameters()
        {
            // The key is first here but last in the insert array; SaveLog uses separate index maps
            // for each.
            SqlParameter[] parameters =
                        {
      new SqlParameter("@MaLogs", SqlDbType.BigInt, 8),
      new SqlParameter("@Ngay", SqlDbType.DateTime, 8),
      new SqlParameter("@NguoiDung", SqlDbType.Int, 4),
      new SqlParameter("@IP", SqlDbType.NVarChar, 15),
      new SqlParameter("@Action", SqlDbType.NVarChar, 200),
      new SqlParameter("@DienGiai", SqlDbType.NVarChar, 4000)
            };

            return parameters;
        }
        #endregion
    }
}
