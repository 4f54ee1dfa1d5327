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
	/// Class KhoDAO cung cap phuong thuc lay du lieu tu he thong.
	/// </summary>
	public class KhoDAO : IKho
	{
		#region Constant stored procedure
		/// <summary>
		/// Stored Procedure [dbo].[usp_InsertKho]
		/// </summary>
		private const string SQL_Kho_INSERT = "[dbo].usp_InsertKho";
		/// <summary>
		/// Stored Procedure [dbo].[usp_UpdateKho]
		/// </summary>
		private const string SQL_Kho_UPDATE = "[dbo].usp_UpdateKho";
		/// <summary>
		/// Stored Procedure [dbo].[usp_DeleteKho]
		/// </summary>
		private const string SQL_Kho_DELETE = "[dbo].usp_DeleteKho";
		/// <summary>
		/// Stored Procedure [dbo].[usp_SelectKho]
		/// </summary>
		private const string SQL_Kho_SELECT = "[dbo].usp_SelectKho";
		/// <summary>
		/// Stored Procedure [dbo].[usp_SelectKhosAll]
		/// </summary>
		private const string SQL_Kho_SELECT_ALL = "[dbo].usp_SelectKhosAll";
		/// <summary>
		/// Stored Procedure [dbo].[usp_SelectKhosDynamic]
		/// </summary>
		private const string SQL_Kho_SELECT_DYNAMIC = "[dbo].usp_SelectKhosDynamic";
		/// <summary>
		/// Stored Procedure [dbo].[usp_DeleteKhosDynamic]
		/// </summary>
		private const string SQL_Kho_DELETE_DYNAMIC = "[dbo].usp_DeleteKhosDynamic";
		#endregion

		#region IKho Members

		/// <summary>
		/// Lay tat cac cac ban ghi.
		/// </summary>
		/// <returns>
		/// Danh sách Kho Entity.
		/// </returns>
		public IList<KhoEntity> SelectAll()
		{
			// Returns an empty list, never null, when the procedure gives no rows.
			IList<KhoEntity> res = new List<KhoEntity>();

			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Kho_SELECT_ALL, (SqlParameter[])null))
			{
				while (reader.Read())
				{
					KhoEntity entity = new KhoEntity();
					// Columns are read by position, so the procedure must return MaKho, TenKho,
					// MaNguoiTao, NgayTao, MaNguoiSua, NgaySua in that order. A NULL column leaves
					// the entity's default in place. GetInt32 throws InvalidCastException if the
					// column is not int.
					if (!reader.IsDBNull(0)) entity.MaKho = reader.GetInt32(0);
					if (!reader.IsDBNull(1)) entity.TenKho = reader.GetString(1);
					if (!reader.IsDBNull(2)) entity.MaNguoiTao = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) entity.NgayTao = reader.GetDateTime(3);
					if (!reader.IsDBNull(4)) entity.MaNguoiSua = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) entity.NgaySua = reader.GetDateTime(5);

					res.Add(entity);
				}
			}
			return res;
		}

		/// <summary>
		/// Lấy những bản ghi có điều khiện
		/// </summary>
		/// <param name="whereClause">Điều kiện, không sử dụng "where" trong điều kiện này.</param>
		/// <param name="orderBy">Sắp xếp, không sử dụng "order by" trong điều kiện này.</param>
		/// <returns>
		/// Danh sách Kho Entity.
		/// </returns>
		public IList<KhoEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<KhoEntity> res = new List<KhoEntity>();
			// The condition is limited to 500 characters and the order expression to 250. Longer
			// input strings are truncated to the parameter size.
			SqlParameter[] prams = new SqlParameter[] {
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250),
			};
			// A null string leaves Value null, which sends no value at all. That is not the same
			// as DBNull.Value.
			prams[0].Value = whereClause;
			prams[1].Value = orderBy;

			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Kho_SELECT_DYNAMIC, prams))
			{
				while (reader.Read())
				{
					KhoEntity entity = new KhoEntity();
					if (!reader.IsDBNull(0)) entity.MaKho = reader.GetInt32(0);
					if (!reader.IsDBNull(1)) entity.TenKho = reader.GetString(1);
					if (!reader.IsDBNull(2)) entity.MaNguoiTao = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) entity.NgayTao = reader.GetDateTime(3);
					if (!reader.IsDBNull(4)) entity.MaNguoiSua = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) entity.NgaySua = reader.GetDateTime(5);

					res.Add(entity);
				}
			}
			return res;
		}

		/// <summary>
		/// Lấy những bản ghi có điều khiện
		/// </summary>
		/// <param name="whereClause">Điều kiện, không sử dụng "where" trong điều kiện này.</param>
		/// <param name="orderBy">Sắp xếp, không sử dụng "order by" trong điều kiện này.</param>
		/// <returns>
		/// Danh sách Kho Entity.
		/// </returns>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			SqlParameter[] prams = new SqlParameter[] {
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250),
			};
			prams[0].Value = whereClause;
			prams[1].Value = orderBy;
			// Uses the same procedure as SelectByCondition but returns the raw DataSet instead of
			// entities.
			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Kho_SELECT_DYNAMIC, prams);
			return ds;
		}

		/// <summary>
		/// Lấy thông tin Kho Entity.
		/// </summary>
		/// <param name="maKho">mã Kho</param>
		/// <returns>
		/// Trả về Kho Entity
		/// </returns>
		public KhoEntity GetKho(int maKho)
		{
			// When no row matches, an empty entity with MaKho 0 comes back, never null. Check
			// MaKho to detect a miss.
			KhoEntity entity = new KhoEntity();
			SqlParameter[]  prams = new SqlParameter[] {
				new SqlParameter("@MaKho", SqlDbType.Int),
			};
			prams[0].Value = maKho;

			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Kho_SELECT, prams))
			{
				// Only the first row is read. Any further rows are ignored.
				if (reader.Read())
				{
					if (!reader.IsDBNull(0)) entity.MaKho = reader.GetInt32(0);
					if (!reader.IsDBNull(1)) entity.TenKho = reader.GetString(1);
					if (!reader.IsDBNull(2)) entity.MaNguoiTao = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) entity.NgayTao = reader.GetDateTime(3);
					if (!reader.IsDBNull(4)) entity.MaNguoiSua = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) entity.NgaySua = reader.GetDateTime(5);
				}
			}
			return entity;
		}

		/// <summary>
		/// Xóa Kho Entity.
		/// </summary>
		/// <param name="maKho">mã Kho</param>
		public void DeleteKho(int maKho)
		{
			SqlParameter[]  prams = new SqlParameter[] {
				new SqlParameter("@MaKho", SqlDbType.Int),
			};
			prams[0].Value = maKho;

			// The affected-row count is discarded, so deleting an id that does not exist is
			// silent.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Kho_DELETE, prams);
			return;
		}

		/// <summary>
		/// Xóa Kho Entity.
		/// </summary>
		/// <param name="whereClause">Điều kiện, không sử dụng "where" trong điều kiện này.</param>
		public void DeleteKhoByCondition(string whereClause)
		{
			SqlParameter[]  prams = new SqlParameter[] {
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
			};
			prams[0].Value = whereClause;

			// The count of deleted rows is discarded here as well.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Kho_DELETE_DYNAMIC, prams);
			return;
		}

		/// <summary>
		/// Thêm mới hoặc cập nhật Kho dựa vào KhoEntity.
		/// </summary>
		/// <param name="entity">Kho entity</param>
		public KhoEntity SaveKho(KhoEntity entity)
		{
			// This is the same object the caller passed, so the generated values below are written
			// onto the caller's instance.
			KhoEntity returnEntity = entity;
			SqlParameter[] prams;
			// MaKho 0 marks a new record and is inserted. Any other value updates the record with
			// that id.
			if (entity.MaKho == 0)
			{
				// The indexes must follow GetInsertParameters: 0 TenKho, 1 MaNguoiTao, 2 NgayTao,
				// 3 MaNguoiSua, 4 NgaySua, 5 MaKho.
				prams = GetInsertParameters();
				prams[0].Value = entity.TenKho;
				prams[1].Value = entity.MaNguoiTao;
				// NgayTao, NgaySua and MaKho are output-only. The database supplies them, and any
				// entity values for them are not sent.
				prams[2].Direction = ParameterDirection.Output;
				prams[3].Value = entity.MaNguoiSua;
				prams[4].Direction = ParameterDirection.Output;
				prams[5].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Kho_INSERT, prams);
				// Each cast assumes the procedure sets its output. A DBNull output would throw
				// InvalidCastException.
				returnEntity.NgayTao = (System.DateTime) prams[2].Value;
				returnEntity.NgaySua = (System.DateTime) prams[4].Value;
				returnEntity.MaKho = (int) prams[5].Value;
			}
			else
			{
				// The indexes must follow GetUpdateParameters: 0 MaKho, 1 TenKho, 2 MaNguoiTao, 3
				// MaNguoiSua, 4 NgaySua.
				prams = GetUpdateParameters();
				prams[0].Value = entity.MaKho;
				prams[1].Value = entity.TenKho;
				prams[2].Value = entity.MaNguoiTao;
				prams[3].Value = entity.MaNguoiSua;
				prams[4].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Kho_UPDATE, prams);
				// Only NgaySua comes back from an update. NgayTao keeps whatever the caller's
				// entity already held.
				returnEntity.NgaySua = (System.DateTime) prams[4].Value;

			}

			return returnEntity;
		}
		#endregion


		#region common method
		/// <summary>
		/// A new array is built on every call because a SqlParameter cannot belong to two commands'
		/// parameter collections at once.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			SqlParameter[] prams = {
				new SqlParameter("@TenKho", SqlDbType.NVarChar, 200),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@MaKho", SqlDbType.Int, 4),
				};
			return prams;
		}

		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] prams = {
				new SqlParameter("@MaKho", SqlDbType.Int, 4),
				new SqlParameter("@TenKho", SqlDbType.NVarChar, 200),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				};
			return prams;
		}
		#endregion
	}
}
