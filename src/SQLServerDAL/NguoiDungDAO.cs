/*
 * Reads and writes NguoiDung rows in SQL Server only through the stored procedures named in the
 * constants, calling SqlHelper with the configured connection string each time. The three reading
 * methods map result columns to entity properties by ordinals 0 to 14 and skip nulls, so the
 * procedures must return columns in that order. SaveNguoiDung chooses insert or update from the
 * key and fills a parameter array from GetInsertParameters or GetUpdateParameters by index. It
 * then copies the output parameters back onto the entity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BRAMETO.Common;
using BRAMETO.Entity;
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL
{
    /// <summary>
    /// Has no fields apart from constants, so one instance can serve any number of calls.
    /// </summary>
    public class NguoiDungDAO: INguoiDung
    {
        #region Constants
        /// <summary>
        /// SELECT_DYNAMIC and DELETE_DYNAMIC take a caller-written where clause, plus an order-by
        /// for the select, as text parameters.
        /// </summary>
        private const string SQL_NguoiDung_INSERT = "[dbo].usp_InsertNguoiDung";
        private const string SQL_NguoiDung_UPDATE = "[dbo].usp_UpdateNguoiDung";
        private const string SQL_NguoiDung_DELETE = "[dbo].usp_DeleteNguoiDung";
        private const string SQL_NguoiDung_SELECT = "[dbo].usp_SelectNguoiDung";
        private const string SQL_NguoiDung_SELECT_ALL = "[dbo].usp_SelectNguoiDungsAll";
        private const string SQL_NguoiDung_SELECT_DYNAMIC = "[dbo].usp_SelectNguoiDungsDynamic";
        private const string SQL_NguoiDung_DELETE_DYNAMIC = "[dbo].usp_DeleteNguoiDungsDynamic";
        #endregion
        #region General Methods

        #region SelectAll
        public IList<NguoiDungEntity> SelectAll()
        {
            IList<NguoiDungEntity> lstNguoiDung = new List<NguoiDungEntity>();            

            // No parameters are passed; the using block disposes the reader when the loop ends or
            // throws.
            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,
                CommandType.StoredProcedure, SQL_NguoiDung_SELECT_ALL, null))
            {

                 while (dr.Read())
                 {
                    NguoiDungEntity nguoidung = new NguoiDungEntity();
					// Column 0 must be an int, columns 1 to 7 and 9 to 10 strings, columns 8, 12
					// and 14 dates, and columns 11 and 13 ints. A different type makes the Get
					// call throw, and a null column leaves that property at the entity's own
					// default.
					if (!dr.IsDBNull(0)) nguoidung.MaND = dr.GetInt32(0);
					if (!dr.IsDBNull(1)) nguoidung.TenDangNhap = dr.GetString(1);
					if (!dr.IsDBNull(2)) nguoidung.MatMa = dr.GetString(2);
					if (!dr.IsDBNull(3)) nguoidung.Ten = dr.GetString(3);
					if (!dr.IsDBNull(4)) nguoidung.ChucVu = dr.GetString(4);
					if (!dr.IsDBNull(5)) nguoidung.DienThoai = dr.GetString(5);
					if (!dr.IsDBNull(6)) nguoidung.DiaChi = dr.GetString(6);
					if (!dr.IsDBNull(7)) nguoidung.TP = dr.GetString(7);
					if (!dr.IsDBNull(8)) nguoidung.NgayBatDauLam = dr.GetDateTime(8);
					if (!dr.IsDBNull(9)) nguoidung.TaiKhoanNganHang = dr.GetString(9);
					if (!dr.IsDBNull(10)) nguoidung.NganHang = dr.GetString(10);
					if (!dr.IsDBNull(11)) nguoidung.MaNguoiTao = dr.GetInt32(11);
					if (!dr.IsDBNull(12)) nguoidung.NgayTao = dr.GetDateTime(12);
					if (!dr.IsDBNull(13)) nguoidung.MaNguoiSua = dr.GetInt32(13);
					if (!dr.IsDBNull(14)) nguoidung.NgaySua = dr.GetDateTime(14);
					
					
                    // Adds one entity per row, so an empty result gives an empty list, not null.
                    lstNguoiDung.Add(nguoidung);
                 }
             }

            return lstNguoiDung;
        }
        #endregion

        
        #region SelectByCondition
        public IList<NguoiDungEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<NguoiDungEntity> lstNguoiDung = new List<NguoiDungEntity>();
            
			// The where clause goes in an NVarChar(500) parameter and the order-by in an
			// NVarChar(250) one, and both reach the procedure as written.
			SqlParameter[] paras = new SqlParameter[] {
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
            };
            paras[0].Value = whereClause;
            paras[1].Value = orderBy;
            

            using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,
                CommandType.StoredProcedure, SQL_NguoiDung_SELECT_DYNAMIC, paras))
            {

                 // Uses the same column mapping as SelectAll; a change to the procedure's columns
                 // must be made in all three readers.
                 while (dr.Read())
                 {
                    NguoiDungEntity nguoidung = new NguoiDungEntity();
					if (!dr.IsDBNull(0)) nguoidung.MaND = dr.GetInt32(0);
					if (!dr.IsDBNull(1)) nguoidung.TenDangNhap = dr.GetString(1);
					if (!dr.IsDBNull(2)) nguoidung.MatMa = dr.GetString(2);
					if (!dr.IsDBNull(3)) nguoidung.Ten = dr.GetString(3);
					if (!dr.IsDBNull(4)) nguoidung.ChucVu = dr.GetString(4);
					if (!dr.IsDBNull(5)) nguoidung.DienThoai = dr.GetString(5);
					if (!dr.IsDBNull(6)) nguoidung.DiaChi = dr.GetString(6);
					if (!dr.IsDBNull(7)) nguoidung.TP = dr.GetString(7);
					if (!dr.IsDBNull(8)) nguoidung.NgayBatDauLam = dr.GetDateTime(8);
					if (!dr.IsDBNull(9)) nguoidung.TaiKhoanNganHang = dr.GetString(9);
					if (!dr.IsDBNull(10)) nguoidung.NganHang = dr.GetString(10);
					if (!dr.IsDBNull(11)) nguoidung.MaNguoiTao = dr.GetInt32(11);
					if (!dr.IsDBNull(12)) nguoidung.NgayTao = dr.GetDateTime(12);
					if (!dr.IsDBNull(13)) nguoidung.MaNguoiSua = dr.GetInt32(13);
					if (!dr.IsDBNull(14)) nguoidung.NgaySua = dr.GetDateTime(14);
					
					
                    lstNguoiDung.Add(nguoidung);

                }
            }

            return lstNguoiDung;
        }
        #endregion

        #region SelectTableByCondition

        /// <summary>
        /// Runs the same dynamic select procedure but returns SqlHelper's DataSet instead of
        /// entities, so column names and types come straight from the procedure.
        /// </summary>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
			SqlParameter[] paras = new SqlParameter[] {
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
            };
            paras[0].Value = whereClause;
            paras[1].Value = orderBy;

			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString,
				CommandType.StoredProcedure, SQL_NguoiDung_SELECT_DYNAMIC, paras);

			return ds;
        }

        #endregion
        
        #region GetNguoiDung
        /// <summary>
        /// Returns a new entity even when no row matches, with nothing assigned from the reader; a
        /// null check cannot tell a miss from a hit.
        /// </summary>
        public NguoiDungEntity GetNguoiDung(int maND)
        {
            NguoiDungEntity nguoidung = new NguoiDungEntity();

			SqlParameter[] paras = new SqlParameter[] {
				new SqlParameter("@MaND", SqlDbType.Int)				
			};
			paras[0].Value = maND;

			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,
                CommandType.StoredProcedure, SQL_NguoiDung_SELECT, paras))
            {

                // Reads only the first row and ignores any further rows.
                if (dr.Read())
                {
                    if (!dr.IsDBNull(0)) nguoidung.MaND = dr.GetInt32(0);
					if (!dr.IsDBNull(1)) nguoidung.TenDangNhap = dr.GetString(1);
					if (!dr.IsDBNull(2)) nguoidung.MatMa = dr.GetString(2);
					if (!dr.IsDBNull(3)) nguoidung.Ten = dr.GetString(3);
					if (!dr.IsDBNull(4)) nguoidung.ChucVu = dr.GetString(4);
					if (!dr.IsDBNull(5)) nguoidung.DienThoai = dr.GetString(5);
					if (!dr.IsDBNull(6)) nguoidung.DiaChi = dr.GetString(6);
					if (!dr.IsDBNull(7)) nguoidung.TP = dr.GetString(7);
					if (!dr.IsDBNull(8)) nguoidung.NgayBatDauLam = dr.GetDateTime(8);
					if (!dr.IsDBNull(9)) nguoidung.TaiKhoanNganHang = dr.GetString(9);
					if (!dr.IsDBNull(10)) nguoidung.NganHang = dr.GetString(10);
					if (!dr.IsDBNull(11)) nguoidung.MaNguoiTao = dr.GetInt32(11);
					if (!dr.IsDBNull(12)) nguoidung.NgayTao = dr.GetDateTime(12);
					if (!dr.IsDBNull(13)) nguoidung.MaNguoiSua = dr.GetInt32(13);
					if (!dr.IsDBNull(14)) nguoidung.NgaySua = dr.GetDateTime(14);
					
                }
            }

            return nguoidung;
        }
        #endregion

        #region DeleteNguoiDung
        /// <summary>
        /// The result of ExecuteNonQuery is discarded, so deleting a key that does not exist raises
        /// nothing here.
        /// </summary>
        public void DeleteNguoiDung(int maND)
        {
			SqlParameter[] paras = new SqlParameter[] {
				new SqlParameter("@MaND", SqlDbType.Int)				
			};
			paras[0].Value = maND;

			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,
                CommandType.StoredProcedure, SQL_NguoiDung_DELETE, paras);
        }
        #endregion

        #region DeleteNguoiDungByCondition
        /// <summary>
        /// Passes the caller's where clause to the dynamic delete procedure, which decides which
        /// rows go.
        /// </summary>
        public void DeleteNguoiDungByCondition(string whereClause)
        {
			SqlParameter[] paras = new SqlParameter[] {
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
            };
            paras[0].Value = whereClause;
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,
				CommandType.StoredProcedure, SQL_NguoiDung_DELETE_DYNAMIC, paras);
        }
        #endregion

        #region SaveNguoiDung
        public NguoiDungEntity SaveNguoiDung(NguoiDungEntity entity)
        {
            NguoiDungEntity nguoidung = entity;
            SqlParameter[] paras;
            // A MaND of 0 marks a new user and runs the insert; any other value, negatives
            // included, runs the update for that key.
            if (entity.MaND == 0)
            {
                // Each call returns a fresh array, so these indexes must follow its order: 0 to 10
                // are inputs, 11 is the NgayTao output, 12 is MaNguoiSua, 13 is the NgaySua output
                // and 14 is the new MaND output.
                paras = GetInsertParameters();

				paras[0].Value = entity.TenDangNhap;
				paras[1].Value = entity.MatMa;
				paras[2].Value = entity.Ten;
				paras[3].Value = entity.ChucVu;
				paras[4].Value = entity.DienThoai;
				paras[5].Value = entity.DiaChi;
				paras[6].Value = entity.TP;
				paras[7].Value = entity.NgayBatDauLam;
				paras[8].Value = entity.TaiKhoanNganHang;
				paras[9].Value = entity.NganHang;
				paras[10].Value = entity.MaNguoiTao;
				// The procedure produces NgayTao, NgaySua and the new MaND; their Values are read
				// only after it runs.
				paras[11].Direction = ParameterDirection.Output;
				paras[12].Value = entity.MaNguoiSua;
				paras[13].Direction = ParameterDirection.Output;
				paras[14].Direction = ParameterDirection.Output;

                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,
				CommandType.StoredProcedure, SQL_NguoiDung_INSERT, paras);

				// The casts expect every output to be set, and a DBNull output makes them throw
				// InvalidCastException. For example, if the insert returns key 42, MaND on the
				// returned entity becomes 42.
				nguoidung.NgayTao = (DateTime)paras[11].Value;
				nguoidung.NgaySua = (DateTime)paras[13].Value;
				nguoidung.MaND = (int)paras[14].Value;
            }
            else
            {
                // The update array puts MaND first and has no NgayTao, so entity fields sit one
                // index later than in the insert path: indexes 1 to 11 here match insert indexes 0
                // to 10, followed by MaNguoiSua at 12 and NgaySua at 13.
                paras = GetUpdateParameters();

				paras[0].Value = entity.MaND;
				paras[1].Value = entity.TenDangNhap;
				paras[2].Value = entity.MatMa;
				paras[3].Value = entity.Ten;
				paras[4].Value = entity.ChucVu;
				paras[5].Value = entity.DienThoai;
				paras[6].Value = entity.DiaChi;
				paras[7].Value = entity.TP;
				paras[8].Value = entity.NgayBatDauLam;
				paras[9].Value = entity.TaiKhoanNganHang;
				paras[10].Value = entity.NganHang;
				paras[11].Value = entity.MaNguoiTao;

				paras[12].Value = entity.MaNguoiSua;
				paras[13].Direction = ParameterDirection.Output;

                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,
				CommandType.StoredProcedure, SQL_NguoiDung_UPDATE, paras);

				// Only the modification time comes back from an update; NgayTao keeps whatever
				// value the entity already held.
				nguoidung.NgaySua = (DateTime)paras[13].Value;
            }

            return nguoidung;
        }
        #endregion
        #endregion

        #region InsertParameters
        /// <summary>
        /// Names, types and sizes must match the insert procedure's parameters, and the order must
        /// match the indexes SaveNguoiDung assigns.
        /// </summary>
        private static SqlParameter[] GetInsertParameters()
        {
            SqlParameter[] paras = new SqlParameter[] {
					new SqlParameter("@TenDangNhap", SqlDbType.NVarChar, 50),
					new SqlParameter("@MatMa", SqlDbType.NVarChar, 50),
					new SqlParameter("@Ten", SqlDbType.NVarChar, 200),
					new SqlParameter("@ChucVu", SqlDbType.NVarChar, 50),
					new SqlParameter("@DienThoai", SqlDbType.NVarChar, 50),
					new SqlParameter("@DiaChi", SqlDbType.NVarChar, 200),
					new SqlParameter("@TP", SqlDbType.NVarChar, 50),
					new SqlParameter("@NgayBatDauLam", SqlDbType.DateTime),
					new SqlParameter("@TaiKhoanNganHang", SqlDbType.NVarChar, 20),
					new SqlParameter("@NganHang", SqlDbType.NVarChar, 50),
					new SqlParameter("@MaNguoiTao", SqlDbType.Int),
					new SqlParameter("@NgayTao", SqlDbType.DateTime),
					new SqlParameter("@MaNguoiSua", SqlDbType.Int),
					new SqlParameter("@NgaySua", SqlDbType.DateTime),
					new SqlParameter("@MaND", SqlDbType.Int)
			};            

            return paras;
        }
        #endregion

        #region UpdateParameters
        /// <summary>
        /// Holds the insert set without NgayTao, with MaND moved to the front as the key input and
        /// NgaySua as the only output.
        /// </summary>
        private static SqlParameter[] GetUpdateParameters()
        {
            SqlParameter[] paras = new SqlParameter[] {
					new SqlParameter("@MaND", SqlDbType.Int),
					new SqlParameter("@TenDangNhap", SqlDbType.NVarChar, 50),
					new SqlParameter("@MatMa", SqlDbType.NVarChar, 50),
					new SqlParameter("@Ten", SqlDbType.NVarChar, 200),
					new SqlParameter("@ChucVu", SqlDbType.NVarChar, 50),
					new SqlParameter("@DienThoai", SqlDbType.NVarChar, 50),
					new SqlParameter("@DiaChi", SqlDbType.NVarChar, 200),
					new SqlParameter("@TP", SqlDbType.NVarChar, 50),
					new SqlParameter("@NgayBatDauLam", SqlDbType.DateTime),
					new SqlParameter("@TaiKhoanNganHang", SqlDbType.NVarChar, 20),
					new SqlParameter("@NganHang", SqlDbType.NVarChar, 50),
					new SqlParameter("@MaNguoiTao", SqlDbType.Int),					
					new SqlParameter("@MaNguoiSua", SqlDbType.Int),
					new SqlParameter("@NgaySua", SqlDbType.DateTime)
			};            
            return paras;
        }
        #endregion
    }
}
