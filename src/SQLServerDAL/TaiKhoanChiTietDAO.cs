/*
 * Reads and writes TaiKhoanChiTiet rows through the stored procedures named below, with SqlHelper
 * and its SQLConnectionString used for every call. The select methods map each row by column
 * position into TaiKhoanChiTietEntity objects or return a DataSet, and GetTaiKhoanChiTiet returns
 * a default entity when no row matches. SaveTaiKhoanChiTiet chooses insert or update from MaTKCT,
 * builds a fresh parameter array and copies the procedure's output values back into the entity.
 * Apart from constants the class holds no fields, so no state carries between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.Common;

namespace BRAMETO.SQLServerDAL
{
    public class TaiKhoanChiTietDAO : ITaiKhoanChiTiet
    {
        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public TaiKhoanChiTietDAO()
        {
        }
        #endregion

        #region SQL
        /// <summary>
        /// Each constant is sent as command text with CommandType.StoredProcedure, so it must name
        /// a procedure rather than contain a SQL statement.
        /// </summary>
        private const string SQL_TaiKhoanChiTiet_INSERT = "[dbo].usp_InsertTaiKhoanChiTiet";
        private const string SQL_TaiKhoanChiTiet_UPDATE = "[dbo].usp_UpdateTaiKhoanChiTiet";
        private const string SQL_TaiKhoanChiTiet_DELETE = "[dbo].usp_DeleteTaiKhoanChiTiet";
        private const string SQL_TaiKhoanChiTiet_SELECT = "[dbo].usp_SelectTaiKhoanChiTiet";
        private const string SQL_TaiKhoanChiTiet_SELECT_ALL = "[dbo].usp_SelectTaiKhoanChiTietsAll";
        /// <summary>
        /// Shared by SelectByCondition and SelectTableByCondition, whereas DELETE_DYNAMIC below
        /// takes only the where text.
        /// </summary>
        private const string SQL_TaiKhoanChiTiet_SELECT_DYNAMIC = "[dbo].usp_SelectTaiKhoanChiTietsDynamic";
        private const string SQL_TaiKhoanChiTiet_DELETE_DYNAMIC = "[dbo].usp_DeleteTaiKhoanChiTietsDynamic";
        #endregion


        /// <summary>
        /// Selects all and returns an IList of TaiKhoanChiTietEntity objects.
        /// Uses System.Data.SqlClient.SqlDataReader for retrieving the rows.
        /// </summary>
        /// <returns>Returns System.Collections.Generic.IList of TaiKhoanChiTietEntity</returns>
        public IList<TaiKhoanChiTietEntity> SelectAll()
        {
            // Created before the query, so a result with no rows yields an empty list rather than
            // null.
            IList<TaiKhoanChiTietEntity> list = new List<TaiKhoanChiTietEntity>();
            // The using block closes the reader after the last row or on an exception; null is
            // passed because this procedure takes no parameters.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure
                , SQL_TaiKhoanChiTiet_SELECT_ALL, null))
            {
				while (reader.Read())
				{
					TaiKhoanChiTietEntity entity = new TaiKhoanChiTietEntity();
					// Columns are read by ordinal 0 to 7, so the procedure must return them in
					// exactly this order and with these types; a NULL column leaves that property
					// as the new entity set it.
					if (!reader.IsDBNull(0)) entity.MaTKCT = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) entity.MaTK = reader.GetString(1);
					if (!reader.IsDBNull(2)) entity.MaCT = reader.GetString(2);
					if (!reader.IsDBNull(3)) entity.TenTKCT = reader.GetString(3);
					if (!reader.IsDBNull(4)) entity.MaNguoiTao = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) entity.NgayTao = reader.GetDateTime(5);
					if (!reader.IsDBNull(6)) entity.MaNguoiSua = reader.GetInt32(6);
					if (!reader.IsDBNull(7)) entity.NgaySua = reader.GetDateTime(7);
                    list.Add(entity);
                }
            }
            return list;
        }

        /// <summary>
        /// Selects rows from TaiKhoanChiTiet table by a condition.
        /// </summary>
        /// <returns>Returns System.Collections.Generic.IList of TaiKhoanChiTietEntity</returns>
        public IList<TaiKhoanChiTietEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<TaiKhoanChiTietEntity> list = new List<TaiKhoanChiTietEntity>();
            SqlParameter[] arParams = new SqlParameter[2];
            // The filter and sort text travel as NVarChar parameters sized at 500 and 250
            // characters, and the caller must build that text.
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            arParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);

            arParams[0].Value = whereClause;
            arParams[1].Value = orderBy;

            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure
                , SQL_TaiKhoanChiTiet_SELECT_DYNAMIC, arParams))
            {
				while (reader.Read())
				{
					TaiKhoanChiTietEntity entity = new TaiKhoanChiTietEntity();
					// Uses the same ordinal mapping as SelectAll and GetTaiKhoanChiTiet, so a
					// change to the column list must be made in all three readers.
					if (!reader.IsDBNull(0)) entity.MaTKCT = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) entity.MaTK = reader.GetString(1);
					if (!reader.IsDBNull(2)) entity.MaCT = reader.GetString(2);
					if (!reader.IsDBNull(3)) entity.TenTKCT = reader.GetString(3);
					if (!reader.IsDBNull(4)) entity.MaNguoiTao = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) entity.NgayTao = reader.GetDateTime(5);
					if (!reader.IsDBNull(6)) entity.MaNguoiSua = reader.GetInt32(6);
					if (!reader.IsDBNull(7)) entity.NgaySua = reader.GetDateTime(7);
                    list.Add(entity);
                }
            }
            return list;
        }

        /// <summary>
        /// Selects rows from TaiKhoanChiTiet table.
        /// </summary>
        /// <returns><see cref="System.Data.DataSet"/></returns>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
            arParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);

            arParams[0].Value = whereClause;
            arParams[1].Value = orderBy;


            // Runs the same procedure with the same parameters as SelectByCondition but returns
            // the raw rows in a DataSet, so column names and types come from the procedure, not
            // the entity.
            DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoanChiTiet_SELECT_DYNAMIC, arParams);
            return ds;
        }




        /// <summary>
        /// Gets a row from TaiKhoanChiTiet table.
        /// </summary>
        /// <param name="maTKCT">MaTKCT</param>
        /// <returns><see cref="BRAMETO.Entity.TaiKhoanChiTietEntity"/></returns>
        public TaiKhoanChiTietEntity GetTaiKhoanChiTiet(long maTKCT)
        {
            // Created before the query and returned even when no row matches, so a missing record
            // comes back as a default entity with MaTKCT 0 rather than null.
            TaiKhoanChiTietEntity entity = new TaiKhoanChiTietEntity();
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@MaTKCT", SqlDbType.BigInt);

            arParams[0].Value = maTKCT;

            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure
                , SQL_TaiKhoanChiTiet_SELECT, arParams))
            {
                // Only the first row is read; any further rows are ignored.
                if (reader.Read())
                {
					if (!reader.IsDBNull(0)) entity.MaTKCT = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) entity.MaTK = reader.GetString(1);
					if (!reader.IsDBNull(2)) entity.MaCT = reader.GetString(2);
					if (!reader.IsDBNull(3)) entity.TenTKCT = reader.GetString(3);
					if (!reader.IsDBNull(4)) entity.MaNguoiTao = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) entity.NgayTao = reader.GetDateTime(5);
					if (!reader.IsDBNull(6)) entity.MaNguoiSua = reader.GetInt32(6);
					if (!reader.IsDBNull(7)) entity.NgaySua = reader.GetDateTime(7);
                }
            }
            return entity;
        }



        /// <summary>
        /// Deletes a record from TaiKhoanChiTiet table.
        /// </summary>
        /// <param name="maTKCT">MaTKCT</param>
        public void DeleteTaiKhoanChiTiet(long maTKCT)
        {
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@MaTKCT", SqlDbType.BigInt);

            arParams[0].Value = maTKCT;

            // The return value of ExecuteNonQuery is discarded, so this method reports nothing
            // about how many rows were removed.
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoanChiTiet_DELETE, arParams);
        }


        /// <summary>
        /// Deletes record(s) from TaiKhoanChiTiet table by a condition
        /// </summary>
        /// <param name="whereClause">WHERE Clause of the query</param>
        public void DeleteTaiKhoanChiTietByCondition(string whereClause)
        {
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);

            arParams[0].Value = whereClause;

            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoanChiTiet_DELETE_DYNAMIC, arParams);
        }


        /// <summary>
        /// Inserts or updates a row in the TaiKhoanChiTiet table.
        /// </summary>
        /// <param name="entity">entity</param>
        /// <returns>Returns <see cref="BRAMETO.Entity.TaiKhoanChiTietEntity"/>TaiKhoanChiTietEntity object</returns>
        public TaiKhoanChiTietEntity SaveTaiKhoanChiTiet(TaiKhoanChiTietEntity entity)
        {
            TaiKhoanChiTietEntity temp = entity;
            SqlParameter[] arParams;

            // A MaTKCT of 0 means the row is not yet stored: a new entity with MaTKCT 0 is
            // inserted and receives its generated key, so saving the same object again takes the
            // update branch.
            if (entity.MaTKCT == 0)
            {
                // Values are assigned by index, so these indexes must match the order in
                // GetInsertParameters; indexes 4 (@NgayTao), 6 (@NgaySua) and 7 (@MaTKCT) are
                // outputs and get no value.
                arParams = GetInsertParameters();
                    arParams[0].Value = entity.MaTK;
                    arParams[1].Value = entity.MaCT;
                    arParams[2].Value = entity.TenTKCT;
                    arParams[3].Value = entity.MaNguoiTao;
                    arParams[4].Direction = ParameterDirection.Output;
                    arParams[5].Value = entity.MaNguoiSua;
                    arParams[6].Direction = ParameterDirection.Output;
                    arParams[7].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoanChiTiet_INSERT, arParams);
                // The output values are read only after ExecuteNonQuery returns; the casts expect
                // the procedure to set all three, and an output left as DBNull makes the cast
                // throw InvalidCastException.
                temp.NgayTao = (DateTime)arParams[4].Value;
                temp.NgaySua = (DateTime)arParams[6].Value;
                // Writing the new key back is what sends a later save of this same object to the
                // update branch.
                temp.MaTKCT = (long)arParams[7].Value;
            }
            else
            {
                arParams = GetUpdateParameters();
                    // The key travels at index 0; NgayTao is neither sent nor refreshed.
                    arParams[0].Value = entity.MaTKCT;
                    arParams[1].Value = entity.MaTK;
                    arParams[2].Value = entity.MaCT;
                    arParams[3].Value = entity.TenTKCT;
                    arParams[4].Value = entity.MaNguoiTao;
                    arParams[5].Value = entity.MaNguoiSua;
                    arParams[6].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_TaiKhoanChiTiet_UPDATE, arParams);
                // Only NgaySua is copied back, and the other properties keep the values the caller
                // supplied.
                temp.NgaySua = (DateTime)arParams[6].Value;
            }
            return temp;
        }

        /// <summary>
        /// Gets the insert parameters.
        /// </summary>
        private static SqlParameter[] GetInsertParameters()
        {
            // A new array is built on every save, so values and directions from one call never
            // carry into the next.
            SqlParameter[] arParams;
            arParams = new SqlParameter[8];
                // For variable-length types, Size caps how much is sent: at most 3 characters of
                // MaTK, 20 of MaCT and 200 of TenTKCT.
                arParams[0] = new SqlParameter("@MaTK", SqlDbType.NVarChar, 3);
                arParams[1] = new SqlParameter("@MaCT", SqlDbType.NVarChar, 20);
                arParams[2] = new SqlParameter("@TenTKCT", SqlDbType.NVarChar, 200);
                arParams[3] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
                arParams[4] = new SqlParameter("@NgayTao", SqlDbType.DateTime, 8);
                arParams[5] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
                arParams[6] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);
                // @MaTKCT comes last here, while GetUpdateParameters puts it first as the key
                // input; the index assignments in SaveTaiKhoanChiTiet rely on both orders.
                arParams[7] = new SqlParameter("@MaTKCT", SqlDbType.BigInt, 8);

            return arParams;
        }

        /// <summary>
        /// Gets the update parameters.
        /// </summary>
        private static SqlParameter[] GetUpdateParameters()
        {
            SqlParameter[] arParams;
            // Seven parameters with no @NgayTao; @NgaySua at index 6 is the only output.
            arParams = new SqlParameter[7];
                arParams[0] = new SqlParameter("@MaTKCT", SqlDbType.BigInt, 8);
                arParams[1] = new SqlParameter("@MaTK", SqlDbType.NVarChar, 3);
                arParams[2] = new SqlParameter("@MaCT", SqlDbType.NVarChar, 20);
                arParams[3] = new SqlParameter("@TenTKCT", SqlDbType.NVarChar, 200);
                arParams[4] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
                arParams[5] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
                arParams[6] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);
            return arParams;
        }
    }
}
