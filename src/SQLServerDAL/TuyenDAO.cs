/*
 * Moves TuyenEntity records to and from SQL Server through seven stored procedures, passing
 * SqlHelper.SQLConnectionString to SqlHelper on every call. The three entity readers copy columns
 * 0 to 7 by position, so every select procedure must return the same column order and types.
 * SaveTuyen picks insert or update from MaTuyen. It fills a parameter array from
 * GetInsertParameters or GetUpdateParameters and writes the database-generated key and timestamps
 * back onto the caller's entity. The class keeps no state between calls.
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
	public class TuyenDAO : ITuyen
	{
        #region Constants

        private const string SQL_Tuyen_INSERT   = "[dbo].usp_InsertTuyen";
        private const string SQL_Tuyen_UPDATE   = "[dbo].usp_UpdateTuyen";
        private const string SQL_Tuyen_DELETE   = "[dbo].usp_DeleteTuyen";
        private const string SQL_Tuyen_SELECT   = "[dbo].usp_SelectTuyen";        
        private const string SQL_Tuyen_SELECT_ALL = "[dbo].usp_SelectTuyensAll";
        /// <summary>
        /// Shared by SelectByCondition and SelectTableByCondition, so both see the same filtering
        /// and sorting.
        /// </summary>
        private const string SQL_Tuyen_SELECT_DYNAMIC = "[dbo].usp_SelectTuyensDynamic";
        private const string SQL_Tuyen_DELETE_DYNAMIC = "[dbo].usp_DeleteTuyensDynamic";
        
        #endregion
        
        #region Interface Implementation

        /// <summary>
        /// Hàm trả về tất cả các TuyenEntity.
        /// </summary>
        /// <returns></returns>
        public IList<TuyenEntity> SelectAll()
        {
            // An empty result set gives an empty list, not null. The using block disposes the
            // reader even if a getter throws part way through.
            IList<TuyenEntity> result = new List<TuyenEntity>();
            // The cast to SqlParameter[] selects the overload that takes a parameter array and
            // passes no parameters.
            using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Tuyen_SELECT_ALL, (SqlParameter[])null))
            {
                while (rdr.Read())
                {
                    TuyenEntity tuyen = new TuyenEntity();
                    // Typed getters need exact column types, for example column 0 must be bigint
                    // for GetInt64. A NULL column is skipped, so that property keeps its default
                    // value.
                    if (!rdr.IsDBNull(0)) tuyen.MaTuyen = rdr.GetInt64(0);
                    if (!rdr.IsDBNull(1)) tuyen.TenTuyen = rdr.GetString(1);
                    if (!rdr.IsDBNull(2)) tuyen.MaNhanVien = rdr.GetInt32(2);
                    if (!rdr.IsDBNull(3)) tuyen.MaNhomTuyen = rdr.GetInt32(3);
                    if (!rdr.IsDBNull(4)) tuyen.MaNguoiTao = rdr.GetInt32(4);
                    if (!rdr.IsDBNull(5)) tuyen.NgayTao = rdr.GetDateTime(5);
                    if (!rdr.IsDBNull(6)) tuyen.MaNguoiSua = rdr.GetInt32(6);
                    if (!rdr.IsDBNull(7)) tuyen.NgaySua = rdr.GetDateTime(7);

                    result.Add(tuyen);
                }
            }
            return result;
        }

        /// <summary>
        /// Hàm lấy 1 tập hợp các TuyenEntity tùy theo điều kiện.
        /// </summary>
        /// <returns></returns>
        public IList<TuyenEntity> SelectByCondition(string whereClause, string orderBy)
        {
            IList<TuyenEntity> result = new List<TuyenEntity>();
            
            // The where and order-by text go to the procedure as parameters, and the procedure
            // applies them. Callers must write them in SQL that the procedure accepts.
            SqlParameter[] prm = new SqlParameter[] { 
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
											};
            prm[0].Value = whereClause;
            prm[1].Value = orderBy;
            
            using(SqlDataReader rdr = SqlHelper.ExecuteReader(
                SqlHelper.SQLConnectionString, 
                CommandType.StoredProcedure, 
                SQL_Tuyen_SELECT_DYNAMIC, prm))
            {
                while(rdr.Read())
                {
                    TuyenEntity tuyen = new TuyenEntity();
                    if (!rdr.IsDBNull(0)) tuyen.MaTuyen = rdr.GetInt64(0);
                    if (!rdr.IsDBNull(1)) tuyen.TenTuyen = rdr.GetString(1);
                    if (!rdr.IsDBNull(2)) tuyen.MaNhanVien = rdr.GetInt32(2);
                    if (!rdr.IsDBNull(3)) tuyen.MaNhomTuyen = rdr.GetInt32(3);
                    if (!rdr.IsDBNull(4)) tuyen.MaNguoiTao = rdr.GetInt32(4);
                    if (!rdr.IsDBNull(5)) tuyen.NgayTao = rdr.GetDateTime(5);
                    if (!rdr.IsDBNull(6)) tuyen.MaNguoiSua = rdr.GetInt32(6);
                    if (!rdr.IsDBNull(7)) tuyen.NgaySua = rdr.GetDateTime(7);

                    result.Add(tuyen);
                }
            }
    
            return result;
        }

        /// <summary>
        /// Hàm lấy 1 tập hợp các TuyenEntity tùy theo điều kiện (ở dạng DataSet).
        /// </summary>
        /// <returns></returns>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            SqlParameter[] prm = new SqlParameter[] { 
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
											};
            prm[0].Value = whereClause;
            prm[1].Value = orderBy;
            // Uses the same procedure and parameters as SelectByCondition, but returns the raw
            // DataSet without mapping columns to entities.
            DataSet ds = SqlHelper.ExecuteDataset(
                SqlHelper.SQLConnectionString,
                CommandType.StoredProcedure,
                SQL_Tuyen_SELECT_DYNAMIC, prm);
            return ds;
        }

        /// <summary>
        /// Hàm lấy 1 đối tượng TuyenEntity tùy theo điều kiện.
        /// </summary>
        /// <returns></returns>
        public TuyenEntity GetTuyen(long maTuyen)
        {
            // The entity is created before the query. If no row matches, the caller gets an empty
            // entity with MaTuyen 0, not null. Passing that entity to SaveTuyen would take the
            // insert branch.
            TuyenEntity tuyen = new TuyenEntity();
            SqlParameter[] prm = new SqlParameter[] { 
                new SqlParameter("@MaTuyen", SqlDbType.BigInt) };

            prm[0].Value = maTuyen;

            using(SqlDataReader rdr = SqlHelper.ExecuteReader(
                SqlHelper.SQLConnectionString, 
                CommandType.StoredProcedure, 
                SQL_Tuyen_SELECT, prm))
            {
                // Only the first row is read. Any further rows are ignored.
                if(rdr.Read())
                {
                    if (!rdr.IsDBNull(0)) tuyen.MaTuyen = rdr.GetInt64(0);
                    if (!rdr.IsDBNull(1)) tuyen.TenTuyen = rdr.GetString(1);
                    if (!rdr.IsDBNull(2)) tuyen.MaNhanVien = rdr.GetInt32(2);
                    if (!rdr.IsDBNull(3)) tuyen.MaNhomTuyen = rdr.GetInt32(3);
                    if (!rdr.IsDBNull(4)) tuyen.MaNguoiTao = rdr.GetInt32(4);
                    if (!rdr.IsDBNull(5)) tuyen.NgayTao = rdr.GetDateTime(5);
                    if (!rdr.IsDBNull(6)) tuyen.MaNguoiSua = rdr.GetInt32(6);
                    if (!rdr.IsDBNull(7)) tuyen.NgaySua = rdr.GetDateTime(7);

                }
            }
    
            return tuyen;
        }

        /// <summary>
        /// Xóa 1 đối tượng TuyenEntity.
        /// </summary>
        /// <param name="maTuyen">Mã tuyến cần xóa</param>
        public void DeleteTuyen(long maTuyen)
        {
            SqlParameter[] prm = new SqlParameter[] {
                new SqlParameter("@MaTuyen", SqlDbType.BigInt) };

            prm[0].Value = maTuyen;
           // Whatever ExecuteNonQuery returns is discarded, so deleting a key that does not exist
           // gives no signal to the caller.
           SqlHelper.ExecuteNonQuery(
                SqlHelper.SQLConnectionString, 
                CommandType.StoredProcedure, 
                SQL_Tuyen_DELETE, prm);
        }
        
        /// <summary>
		/// Xóa TuyenEntity xuống cơ sở dữ liệu theo điều kiện.
		/// </summary>
        public void DeleteTuyenByCondition(string whereClause)
        {
            SqlParameter[] prm = new SqlParameter[] {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
											};
            prm[0].Value = whereClause;
            SqlHelper.ExecuteNonQuery (
                SqlHelper.SQLConnectionString, 
                CommandType.StoredProcedure, 
                SQL_Tuyen_DELETE_DYNAMIC, prm);
        }
                
        /// <summary>
        /// Hàm lưu một đối tượng TuyenEntity xuống database.
        /// </summary>
        /// <param name="entity">Đối tượng TuyenEntity cần lưu</param>
        /// <returns>Đối tượng TuyenEntity đã lưu</returns>
        public TuyenEntity SaveTuyen(TuyenEntity entity)
        {
            // tuyen refers to the same object as entity, so the caller's object is changed and
            // returned, not copied.
            TuyenEntity tuyen = entity;
            SqlParameter[] prm;
            // MaTuyen 0 means a new record and takes the insert path. Any other value, including a
            // negative one, is treated as an existing key to update.
            if(entity.MaTuyen == 0)
            {
                // Indexes follow the order in GetInsertParameters: 0 TenTuyen, 1 MaNhanVien, 2
                // MaNhomTuyen, 3 MaNguoiTao, 4 NgayTao, 5 MaNguoiSua, 6 NgaySua, 7 MaTuyen.
                // Reordering that array breaks these assignments.
                prm = GetInsertParameters();
                prm[0].Value = entity.TenTuyen;
                prm[1].Value = entity.MaNhanVien;
                prm[2].Value = entity.MaNhomTuyen;
                prm[3].Value = entity.MaNguoiTao;
                // The entity's NgayTao, NgaySua and MaTuyen are not sent. The procedure supplies
                // them through output parameters.
                prm[4].Direction = ParameterDirection.Output;
                prm[5].Value = entity.MaNguoiSua;
                prm[6].Direction = ParameterDirection.Output;
                prm[7].Direction = ParameterDirection.Output;
                
                SqlHelper.ExecuteNonQuery(
                    SqlHelper.SQLConnectionString, 
                    CommandType.StoredProcedure, 
                    SQL_Tuyen_INSERT, prm);
                    
                // The unboxing casts require the procedure to set each output to a non-null value
                // of the exact type. After this runs, an entity saved with MaTuyen 0 holds its new
                // key, and saving it again takes the update branch.
                tuyen.NgayTao = (DateTime)prm[4].Value;
                tuyen.NgaySua = (DateTime)prm[6].Value;
                tuyen.MaTuyen = (long)prm[7].Value;
            }
            else
            {
                // Indexes follow GetUpdateParameters, where MaTuyen comes first. MaNguoiTao is
                // sent again, and NgayTao is not sent at all.
                prm = GetUpdateParameters();
                prm[0].Value = entity.MaTuyen;
                prm[1].Value = entity.TenTuyen;
                prm[2].Value = entity.MaNhanVien;
                prm[3].Value = entity.MaNhomTuyen;
                prm[4].Value = entity.MaNguoiTao;
                prm[5].Value = entity.MaNguoiSua;
                prm[6].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(
                    SqlHelper.SQLConnectionString, 
                    CommandType.StoredProcedure, 
                    SQL_Tuyen_UPDATE, prm);
                // Only NgaySua is refreshed here. The entity's NgayTao stays whatever value the
                // caller held.
                tuyen.NgaySua = (DateTime)prm[6].Value;
            }            
            return tuyen;
        }

		#endregion

        #region Private Methods

        /// <summary>
        /// Builds a new array on each call, so separate saves never share parameter objects or
        /// their output values.
        /// </summary>
        private static SqlParameter[] GetInsertParameters(){
			SqlParameter[] prm = new SqlParameter[] {
				new SqlParameter("@TenTuyen", SqlDbType.NVarChar, 50),
				new SqlParameter("@MaNhanVien", SqlDbType.Int, 4),
				new SqlParameter("@MaNhomTuyen", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@MaTuyen", SqlDbType.BigInt, 8) };
				
			return prm;

		}
		
		/// <summary>
		/// The order differs from the insert array, because MaTuyen is first and NgayTao is absent.
		/// SaveTuyen's update branch depends on exactly this order.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters(){
			SqlParameter[] prm = new SqlParameter[] {
				new SqlParameter("@MaTuyen", SqlDbType.BigInt, 8),
				new SqlParameter("@TenTuyen", SqlDbType.NVarChar, 50),
				new SqlParameter("@MaNhanVien", SqlDbType.Int, 4),
				new SqlParameter("@MaNhomTuyen", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8) };
				
			return prm;
		}
        #endregion
	}
}
