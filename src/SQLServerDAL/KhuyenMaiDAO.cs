/*
 * Reads and writes KhuyenMai rows in SQL Server, calling only stored procedures through SqlHelper
 * with its shared connection string. The three select methods and GetKhuyenMai fill
 * KhuyenMaiEntity objects by column position, so every procedure that returns rows must keep the
 * same twelve-column order. SaveKhuyenMai picks insert or update from the key value and copies the
 * values the procedure generates back onto the entity it was given. The two private builders
 * return fresh parameter arrays whose positions SaveKhuyenMai fills by index.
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
	/// Lớp thao tác trên bảng KhuyenMai trong SQL Server.
	/// </summary>
	public class KhuyenMaiDAO: IKhuyenMai
	{
		#region SQL Command
		/// <summary>
		/// Names of stored procedures, not SQL text; each call passes CommandType.StoredProcedure
		/// with one of these.
		/// </summary>
		private const string SQL_KhuyenMai_INSERT 		= "[dbo].usp_InsertKhuyenMai";
		private const string SQL_KhuyenMai_UPDATE 		= "[dbo].usp_UpdateKhuyenMai";
		private const string SQL_KhuyenMai_DELETE 		= "[dbo].usp_DeleteKhuyenMai";
		private const string SQL_KhuyenMai_SELECT 		= "[dbo].usp_SelectKhuyenMai";
		private const string SQL_KhuyenMai_SELECT_ALL 		= "[dbo].usp_SelectKhuyenMaisAll";
		private const string SQL_KhuyenMai_SELECT_DYNAMIC 	= "[dbo].usp_SelectKhuyenMaisDynamic";
		private const string SQL_KhuyenMai_DELETE_DYNAMIC 	= "[dbo].usp_DeleteKhuyenMaisDynamic";
		#endregion

		#region public SelectAll, SelectByCondition, SelectTableByCondition
		/// <summary>
		/// Selecting all KhuyenMais.
		/// </summary>
		/// <returns>List of KhuyenMaiEntity</returns>
		public IList<KhuyenMaiEntity> SelectAll()
		{
			IList<KhuyenMaiEntity> list = new List<KhuyenMaiEntity>();
			// A null parameter array is passed because the select-all procedure takes no
			// arguments; the using block closes the reader once the rows are read.
			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhuyenMai_SELECT_ALL, null))
			{
				while (dr.Read())
				{
					KhuyenMaiEntity entity = new KhuyenMaiEntity();
					// Columns are read by position: 0 MaKM, 1 TenKM, 2 MaMH, 3 MaMHKM, 4 SoLuong,
					// 5 TuNgay, 6 DenNgay, 7 ChuThich, 8 MaNguoiTao, 9 NgayTao, 10 MaNguoiSua, 11
					// NgaySua. A NULL column is skipped, so that property keeps the value the
					// entity constructor gave it.
					if (!dr.IsDBNull(0)) entity.MaKM = dr.GetInt64(0);
					if (!dr.IsDBNull(1)) entity.TenKM = dr.GetString(1);
					if (!dr.IsDBNull(2)) entity.MaMH = dr.GetInt64(2);
					if (!dr.IsDBNull(3)) entity.MaMHKM = dr.GetInt64(3);
					if (!dr.IsDBNull(4)) entity.SoLuong = dr.GetInt32(4);
					if (!dr.IsDBNull(5)) entity.TuNgay = dr.GetDateTime(5);
					if (!dr.IsDBNull(6)) entity.DenNgay = dr.GetDateTime(6);
					if (!dr.IsDBNull(7)) entity.ChuThich = dr.GetString(7);
					if (!dr.IsDBNull(8)) entity.MaNguoiTao = dr.GetInt32(8);
					if (!dr.IsDBNull(9)) entity.NgayTao = dr.GetDateTime(9);
					if (!dr.IsDBNull(10)) entity.MaNguoiSua = dr.GetInt32(10);
					if (!dr.IsDBNull(11)) entity.NgaySua = dr.GetDateTime(11);
					
					list.Add(entity);
				}
			}
			// When no rows come back, an empty list is returned, not null.
			return list;
		}
		
		/// <summary>
		/// Selecting KhuyenMai by condition.
		/// </summary>
		/// <param name="whereClause">The where clause.</param>
		/// <param name="orderBy">The order by.</param>
		/// <returns></returns>
		public IList<KhuyenMaiEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<KhuyenMaiEntity> list = new List<KhuyenMaiEntity>();
			
			// The where and order-by texts are passed whole to the dynamic procedure, which
			// applies them, so they must be written in that procedure's SQL terms.
			SqlParameter[] _params = new SqlParameter[2];
			_params[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			_params[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
			_params[0].Value = whereClause;
			_params[1].Value = orderBy;

			// Rows are mapped with the same column positions as SelectAll, so the dynamic
			// procedure must return columns in that order.
			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhuyenMai_SELECT_DYNAMIC, _params))
			{
				while (dr.Read())
				{
					KhuyenMaiEntity entity = new KhuyenMaiEntity();
					if (!dr.IsDBNull(0)) entity.MaKM = dr.GetInt64(0);
					if (!dr.IsDBNull(1)) entity.TenKM = dr.GetString(1);
					if (!dr.IsDBNull(2)) entity.MaMH = dr.GetInt64(2);
					if (!dr.IsDBNull(3)) entity.MaMHKM = dr.GetInt64(3);
					if (!dr.IsDBNull(4)) entity.SoLuong = dr.GetInt32(4);
					if (!dr.IsDBNull(5)) entity.TuNgay = dr.GetDateTime(5);
					if (!dr.IsDBNull(6)) entity.DenNgay = dr.GetDateTime(6);
					if (!dr.IsDBNull(7)) entity.ChuThich = dr.GetString(7);
					if (!dr.IsDBNull(8)) entity.MaNguoiTao = dr.GetInt32(8);
					if (!dr.IsDBNull(9)) entity.NgayTao = dr.GetDateTime(9);
					if (!dr.IsDBNull(10)) entity.MaNguoiSua = dr.GetInt32(10);
					if (!dr.IsDBNull(11)) entity.NgaySua = dr.GetDateTime(11);
					
					list.Add(entity);
				}
			}
			return list;
		}
		
		/// <summary>
		/// Selecting KhuyenMai by condition.
		/// </summary>
		/// <param name="whereClause">The where clause.</param>
		/// <param name="orderBy">The order by.</param>
		/// <returns></returns>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			SqlParameter[] _params = new SqlParameter[2];
			_params[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			_params[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
			_params[0].Value = whereClause;
			_params[1].Value = orderBy;
			
			// Uses the same dynamic procedure and parameters as SelectByCondition but returns the
			// raw DataSet instead of mapped entities.
			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhuyenMai_SELECT_DYNAMIC, _params);
			return ds;
		}
		#endregion

		#region public GetKhuyenMai, DeleteKhuyenMai
		/// <summary>
		/// Get KhuyenMai by maKM key.
		/// </summary>
		/// <param name="maKM">The ma KM.</param>
		/// <returns></returns>
		public KhuyenMaiEntity GetKhuyenMai(long maKM)
		{
			// The entity is created before the query, so a key with no matching row still returns
			// a new entity rather than null; callers must check the key or other fields to tell
			// the cases apart.
			KhuyenMaiEntity entity = new KhuyenMaiEntity();
			SqlParameter[] _params = new SqlParameter[1];
			_params[0] = new SqlParameter("@MaKM", SqlDbType.BigInt);
			_params[0].Value = maKM;
			
		    using(SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhuyenMai_SELECT, _params))
			{
				// Only the first row is read; any further rows are ignored.
				if(dr.Read())
				{
					if (!dr.IsDBNull(0)) entity.MaKM = dr.GetInt64(0);
					if (!dr.IsDBNull(1)) entity.TenKM = dr.GetString(1);
					if (!dr.IsDBNull(2)) entity.MaMH = dr.GetInt64(2);
					if (!dr.IsDBNull(3)) entity.MaMHKM = dr.GetInt64(3);
					if (!dr.IsDBNull(4)) entity.SoLuong = dr.GetInt32(4);
					if (!dr.IsDBNull(5)) entity.TuNgay = dr.GetDateTime(5);
					if (!dr.IsDBNull(6)) entity.DenNgay = dr.GetDateTime(6);
					if (!dr.IsDBNull(7)) entity.ChuThich = dr.GetString(7);
					if (!dr.IsDBNull(8)) entity.MaNguoiTao = dr.GetInt32(8);
					if (!dr.IsDBNull(9)) entity.NgayTao = dr.GetDateTime(9);
					if (!dr.IsDBNull(10)) entity.MaNguoiSua = dr.GetInt32(10);
					if (!dr.IsDBNull(11)) entity.NgaySua = dr.GetDateTime(11);
				}
			}
			return entity;
		}

		/// <summary>
		/// Deletes the KhuyenMai.
		/// </summary>
		/// <param name="maKM">The ma KM.</param>
		public void DeleteKhuyenMai(long maKM)
		{
			SqlParameter[] _params = new SqlParameter[1];
			_params[0] = new SqlParameter("@MaKM", SqlDbType.BigInt);
			_params[0].Value = maKM;

			// Runs the delete procedure for one key; a key with no row produces no error here.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhuyenMai_DELETE, _params);
		}

		/// <summary>
		/// Deletes the KhuyenMai by a condition.
		/// </summary>
		/// <param name="whereClause">A condition</param>
		public void DeleteKhuyenMaiByCondition(string whereClause)
		{
			SqlParameter[] _params = new SqlParameter[1];
			_params[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			_params[0].Value = whereClause;
			
			// The condition text goes to the dynamic delete procedure, which decides which rows it
			// removes.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhuyenMai_DELETE_DYNAMIC, _params);
		}
		#endregion

		#region public SaveKhuyenMai
		/// <summary>
		/// Inserts or updates the KhuyenMai.
		/// </summary>
		/// <param name="entity">KhuyenMaiEntity object</param>
		/// <returns>KhuyenMaiEntity</returns>
		public KhuyenMaiEntity SaveKhuyenMai(KhuyenMaiEntity entity)
		{
			// ent and entity are the same object, so the caller's instance is changed in place and
			// also returned.
			KhuyenMaiEntity ent = entity;
			SqlParameter[] _params;
	        // A key of zero means a new row: the insert path lets the procedure assign MaKM, while
	        // any other value updates the existing row with that key.
	        if (entity.MaKM == 0)
			{
		        // The index numbers below must match the parameter order built in
		        // GetInsertParameters, where MaKM is last at index 11.
		        _params = GetInsertParameters();
		        _params[0].Value = entity.TenKM;
		        _params[1].Value = entity.MaMH;
		        _params[2].Value = entity.MaMHKM;
		        _params[3].Value = entity.SoLuong;
		        _params[4].Value = entity.TuNgay;
		        _params[5].Value = entity.DenNgay;
		        _params[6].Value = entity.ChuThich;
		        _params[7].Value = entity.MaNguoiTao;
		        // Indexes 8, 10 and 11 (NgayTao, NgaySua, MaKM) are outputs, so the procedure sets
		        // them and no value is sent for them.
		        _params[8].Direction = ParameterDirection.Output;
		        _params[9].Value = entity.MaNguoiSua;
		        _params[10].Direction = ParameterDirection.Output;
		        _params[11].Direction = ParameterDirection.Output;

		        SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhuyenMai_INSERT, _params);
		        
		        // The casts need the insert procedure to set all three outputs; the new key and
		        // timestamps then go back onto the entity, so a second save of it follows the
		        // update path.
		        ent.NgayTao = (DateTime)_params[8].Value;
		        ent.NgaySua = (DateTime)_params[10].Value;
				ent.MaKM = (long)_params[11].Value;
		    }
			else
			{
				// In the update layout MaKM is first at index 0, so every other index here is one
				// higher than on the insert path up to MaNguoiTao.
				_params = GetUpdateParameters();
		        _params[0].Value = entity.MaKM;
		        _params[1].Value = entity.TenKM;
		        _params[2].Value = entity.MaMH;
		        _params[3].Value = entity.MaMHKM;
		        _params[4].Value = entity.SoLuong;
		        _params[5].Value = entity.TuNgay;
		        _params[6].Value = entity.DenNgay;
		        _params[7].Value = entity.ChuThich;
		        _params[8].Value = entity.MaNguoiTao;
		        _params[9].Value = entity.MaNguoiSua;
		        // Only NgaySua is returned on update; NgayTao is neither sent nor read back, so
		        // the entity keeps whatever value it already held.
		        _params[10].Direction = ParameterDirection.Output;

		        SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhuyenMai_UPDATE, _params);
		        
				// The cast needs the update procedure to set NgaySua.
				ent.NgaySua = (DateTime)_params[10].Value;
			}
			return ent;
		}

		/// <summary>
		/// Get parameters
		/// </summary>
		/// <returns></returns>
		private static SqlParameter[] GetInsertParameters()
		{
			// A new array is built on each call so values and directions set during one save never
			// carry into another; SaveKhuyenMai relies on this exact order when it assigns by
			// index.
			SqlParameter[] parms = new SqlParameter[] {
				                     	new SqlParameter("@TenKM", SqlDbType.NVarChar, 200), 
				                     	new SqlParameter("@MaMH", SqlDbType.BigInt,8), 
				                     	new SqlParameter("@MaMHKM", SqlDbType.BigInt,8), 
				                     	new SqlParameter("@SoLuong", SqlDbType.Int, 4), 
				                     	new SqlParameter("@TuNgay", SqlDbType.DateTime, 8), 
				                     	new SqlParameter("@DenNgay", SqlDbType.DateTime, 8), 
				                     	new SqlParameter("@ChuThich", SqlDbType.NVarChar, 4000), 
				                     	new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4), 
				                     	new SqlParameter("@NgayTao", SqlDbType.DateTime, 8), 
				                     	new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4), 
				                     	new SqlParameter("@NgaySua", SqlDbType.DateTime, 8), 
				                     	new SqlParameter("@MaKM", SqlDbType.BigInt,8)
				                     };
			return parms;
		}
		
		/// <summary>
		/// Get parameters
		/// </summary>
		/// <returns></returns>
		private static SqlParameter[] GetUpdateParameters()
		{
			// Same idea as the insert list, but with MaKM first as an input and without NgayTao,
			// giving eleven parameters with NgaySua as the only output at index 10.
			SqlParameter[] parms = new SqlParameter[] {
				                     	new SqlParameter("@MaKM", SqlDbType.BigInt, 8), 
				                     	new SqlParameter("@TenKM", SqlDbType.NVarChar, 200), 
				                     	new SqlParameter("@MaMH", SqlDbType.BigInt, 8), 
				                     	new SqlParameter("@MaMHKM", SqlDbType.BigInt, 8), 
				                     	new SqlParameter("@SoLuong", SqlDbType.Int, 4), 
				                     	new SqlParameter("@TuNgay", SqlDbType.DateTime, 8), 
				                     	new SqlParameter("@DenNgay", SqlDbType.DateTime, 8), 
				                     	new SqlParameter("@ChuThich", SqlDbType.NVarChar, 4000), 
				                     	new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4), 
				                     	new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4), 
				                     	new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
				                     };
			return parms;
		}
		#endregion
	}
}
