using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using BRAMETO.Common;
using BRAMETO.Entity;
using BRAMETO.IDAL;
using System.Transactions;

namespace BRAMETO.SQLServerDAL
{
	/// <summary>
	/// Lớp truy xuất cơ sở dữ liệu bảng ChiTietDatHang
	/// </summary>
	public class ChiTietDatHangDAO : IChiTietDatHang
	{
		#region Stored Procedure
		/// <summary>
		/// These are the stored procedure names. Each method's parameter names and positions must
		/// match the procedure it calls.
		/// </summary>
		private const string SQL_ChiTietDatHang_INSERT = "[dbo].usp_InsertChiTietDatHang";
		private const string SQL_ChiTietDatHang_UPDATE = "[dbo].usp_UpdateChiTietDatHang";
		private const string SQL_ChiTietDatHang_DELETE = "[dbo].usp_DeleteChiTietDatHang";
		private const string SQL_ChiTietDatHang_SELECT = "[dbo].usp_SelectChiTietDatHang";
		private const string SQL_ChiTietDatHang_SELECT_ALL = "[dbo].usp_SelectChiTietDatHangsAll";
		private const string SQL_ChiTietDatHang_SELECT_DYNAMIC = "[dbo].usp_SelectChiTietDatHangsDynamic";
		private const string SQL_ChiTietDatHang_DELETE_DYNAMIC = "[dbo].usp_DeleteChiTietDatHangsDynamic";
		#endregion

		// Stand-alone method
		/// <summary>
		/// Xóa đối tượng chi tiết đặt hàng thao tác trên Connection + Transaction chỉ định.
		/// </summary>
		/// <param name="maChiTietDH">Giá trị khóa chính của bảng ChiTietDatHang cần xóa</param>
		/// <param name="con">Kết nối đến cơ sở dữ liệu cần xóa</param>
		/// <param name="ts">Đối tượng giao dịch của ADO.NET</param>
		public void DeleteChiTietDatHang(long maChiTietDH, SqlConnection con, SqlTransaction ts)
		{
			// The caller owns con and ts. The delete runs inside ts, so it commits or rolls back
			// together with the caller's other steps.
			SqlParameter[] paras = new SqlParameter[]{
				new SqlParameter("@MaChiTietDH", SqlDbType.BigInt),
			};
			paras[0].Value = maChiTietDH;
			SqlHelper.ExecuteNonQuery(con, ts, CommandType.StoredProcedure, SQL_ChiTietDatHang_DELETE, paras);
		}

		// Stand-alone method
		/// <summary>
		/// Xóa đối tượng chi tiết đặt hàng thao tác trên Connection + Transaction chỉ định cấu trúc điều kiện xóa chỉ định.
		/// </summary>
		/// <param name="whereClause">Điều kiện lựa chọn (Không bao gồm chữ WHERE)</param>
		/// <param name="con">Kết nối đến cơ sở dữ liệu cần xóa</param>
		/// <param name="ts">Đối tượng giao dịch của ADO.NET</param>
		public void DeleteChiTietDatHangByCondition(string whereClause, SqlConnection con, SqlTransaction ts)
		{
			// The condition is sent as text capped at 500 characters. SqlParameter truncates a
			// longer value before sending, so the condition that runs can differ from the one
			// given.
			SqlParameter[] paras = new SqlParameter[]{
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
			};
			paras[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(con, ts, CommandType.StoredProcedure, SQL_ChiTietDatHang_DELETE_DYNAMIC, paras);
		}

		/// <summary>
		/// Lưu thông tin chi tiết đặt hàng xuống cơ sở dữ liệu thao tác trên Connection + Transaction chỉ định.
		/// - Nếu giá trị entity.MaChiTietDH = 0 (thiết lập bởi entity khi tạo mới). Hàm tạo và thực thi stored procedure với chức năng Insert
		/// - Nếu giá trị entity.MaChiTietDH khác 0 (do user cung cấp hoặc lấy từ DB), hàm tạo và thực thi stored procedure với chức năng update
		/// </summary>
		/// <param name="entity">Đối tượng Chi tiết đặt hàng cần cập nhật xuống cơ sở dữ liệu</param>
		/// <param name="con">Kết nối đến cơ sở dữ liệu cần thao tác</param>
		/// <param name="ts">Đối tượng giao dịch của ADO.NET</param>
		/// <returns>Đối tượng chi tiết đặt hàng</returns>
		public ChiTietDatHangEntity SaveChiTietDatHang(ChiTietDatHangEntity entity, SqlConnection con, SqlTransaction ts)
		{
			// ret is the same object as entity, so the caller's instance is filled in place and
			// also returned.
			ChiTietDatHangEntity ret = entity;
			SqlParameter[] paras;
			// 0 is the default for a new entity, so a key of 0 means insert. Any other value sends
			// an update for that key.
			if (entity.MaChiTietDH == 0)
			{
				// Stored procedure Insert
				paras = GetInsertParameters();
				// Indexes follow GetInsertParameters. Positions 0–7 and 9 are inputs, and 8, 10
				// and 11 are outputs (@NgayTao, @NgaySua, @MaChiTietDH). Reordering that array
				// breaks these assignments.
				paras[0].Value = entity.MaDH;
				paras[1].Value = entity.MaMH;
				paras[2].Value = entity.SoLuong;
				paras[3].Value = entity.Gia;
				paras[4].Value = entity.DangShip;
				paras[5].Value = entity.DaNhan;
				paras[6].Value = entity.HKMargin;
				paras[7].Value = entity.MaNguoiTao;
				paras[8].Direction = ParameterDirection.Output;
				paras[9].Value = entity.MaNguoiSua;
				paras[10].Direction = ParameterDirection.Output;
				paras[11].Direction = ParameterDirection.Output;

				SqlHelper.ExecuteNonQuery(con, ts, CommandType.StoredProcedure, SQL_ChiTietDatHang_INSERT, paras);
				// These casts throw if an output comes back as DBNull, so the insert procedure
				// must set all three. Writing the new key back means a second save of the same
				// object becomes an update.
				ret.NgayTao = (DateTime)paras[8].Value;
				ret.NgaySua = (DateTime)paras[10].Value;
				ret.MaChiTietDH = (long)paras[11].Value;
			}
			else
			{
				// Stored procedure Update
				paras = GetUpdateParameters();
				// Indexes follow GetUpdateParameters. NgayTao is not sent, and the entity keeps
				// the NgayTao it already had.
				paras[0].Value = entity.MaChiTietDH;
				paras[1].Value = entity.MaDH;
				paras[2].Value = entity.MaMH;
				paras[3].Value = entity.SoLuong;
				paras[4].Value = entity.Gia;
				paras[5].Value = entity.DangShip;
				paras[6].Value = entity.DaNhan;
				paras[7].Value = entity.HKMargin;
				paras[8].Value = entity.MaNguoiTao;
				paras[9].Value = entity.MaNguoiSua;
				paras[10].Direction = ParameterDirection.Output;

				SqlHelper.ExecuteNonQuery(con, ts, CommandType.StoredProcedure, SQL_ChiTietDatHang_UPDATE, paras);
				// Only the modified date comes back, and the cast requires the procedure to set
				// @NgaySua.
				ret.NgaySua = (DateTime)paras[10].Value;
			}
			return ret;
		}

		/// <summary>
		/// Lấy toàn bộ danh sách chi tiết đặt hàng.
		/// </summary>
		///<remarks>
		/// Bạn cần xem xét khi sử dụng hàm này, nếu lượng dữ liệu lớn, bạn cần lấy dữ liệu phân trang.
		///</remarks>
		/// <returns>Danh sách chi tiết đặt hàng</returns>
		public IList<ChiTietDatHangEntity> SelectAll()
		{
			// Every row is loaded into one in-memory list. An empty table yields an empty list,
			// never null.
			IList<ChiTietDatHangEntity> results = new List<ChiTietDatHangEntity>();
			
			// null is passed because this procedure takes no parameters.
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietDatHang_SELECT_ALL, null))
			{
				while (reader.Read())
				{
					ChiTietDatHangEntity entity = new ChiTietDatHangEntity();
					// Ordinals 0–11 must match the column order the procedure returns. A NULL
					// column leaves the entity default (0 or DateTime.MinValue), so NULL and zero
					// read back the same.
					if (!reader.IsDBNull(0)) entity.MaChiTietDH = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) entity.MaDH = reader.GetInt64(1);
					if (!reader.IsDBNull(2)) entity.MaMH = reader.GetInt64(2);
					if (!reader.IsDBNull(3)) entity.SoLuong = reader.GetInt32(3);
					if (!reader.IsDBNull(4)) entity.Gia = reader.GetDouble(4);
					if (!reader.IsDBNull(5)) entity.DangShip = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) entity.DaNhan = reader.GetInt32(6);
					if (!reader.IsDBNull(7)) entity.HKMargin = reader.GetDouble(7);
					if (!reader.IsDBNull(8)) entity.MaNguoiTao = reader.GetInt32(8);
					if (!reader.IsDBNull(9)) entity.NgayTao = reader.GetDateTime(9);
					if (!reader.IsDBNull(10)) entity.MaNguoiSua = reader.GetInt32(10);
					if (!reader.IsDBNull(11)) entity.NgaySua = reader.GetDateTime(11);
					results.Add(entity);
				}
			}
			return results;
		}

		/// <summary>
		/// Lấy danh sách chi tiết đặt hàng, có lựa chọn theo điều kiện tùy ý và sắp xếp theo định dạng cho trước.
		/// </summary>
		/// <param name="whereClause">Điều kiện lựa chọn  (Không bao gồm chữ WHERE)</param>
		/// <param name="orderBy">Điều kiện sắp xếp  (Không bao gồm chữ ORDER BY)</param>
		/// <returns>Danh sách Chi tiết đặt hàng thỏa mãn điều kiện truy vấn</returns>
		public IList<ChiTietDatHangEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<ChiTietDatHangEntity> results = new List<ChiTietDatHangEntity>();

			// Sizes 500 and 250 cap the condition and ordering text. Longer values are truncated
			// before sending.
			SqlParameter[] paras = new SqlParameter[] {
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250),
			};
			paras[0].Value = whereClause;
			paras[1].Value = orderBy;

			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietDatHang_SELECT_DYNAMIC, paras))
			{
				while (reader.Read())
				{
					ChiTietDatHangEntity entity = new ChiTietDatHangEntity();
					// This uses the same column mapping as SelectAll, so both procedures must
					// return the columns in the same order.
					if (!reader.IsDBNull(0)) entity.MaChiTietDH = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) entity.MaDH = reader.GetInt64(1);
					if (!reader.IsDBNull(2)) entity.MaMH = reader.GetInt64(2);
					if (!reader.IsDBNull(3)) entity.SoLuong = reader.GetInt32(3);
					if (!reader.IsDBNull(4)) entity.Gia = reader.GetDouble(4);
					if (!reader.IsDBNull(5)) entity.DangShip = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) entity.DaNhan = reader.GetInt32(6);
					if (!reader.IsDBNull(7)) entity.HKMargin = reader.GetDouble(7);
					if (!reader.IsDBNull(8)) entity.MaNguoiTao = reader.GetInt32(8);
					if (!reader.IsDBNull(9)) entity.NgayTao = reader.GetDateTime(9);
					if (!reader.IsDBNull(10)) entity.MaNguoiSua = reader.GetInt32(10);
					if (!reader.IsDBNull(11)) entity.NgaySua = reader.GetDateTime(11);
					results.Add(entity);
				}
			}
			return results;
		}

		/// <summary>
		/// Lấy danh sách chi tiết đặt hàng, có lựa chọn theo điều kiện tùy ý và sắp xếp theo định dạng cho trước.
		/// Trả về DataSet thay vì IList&lt;ChiTietDatHangEntity&gt;
		/// </summary>
		/// <param name="whereClause">Điều kiện lựa chọn (Không bao gồm chữ WHERE)</param>
		/// <param name="orderBy">Điều kiện sắp xếp (Không bao gồm chữ ORDER BY)</param>
		/// <returns>Danh sách Chi tiết đặt hàng thỏa mãn điều kiện truy vấn</returns>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			SqlParameter[] paras = new SqlParameter[] {
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250),
			};
			paras[0].Value = whereClause;
			paras[1].Value = orderBy;

			// This calls the same procedure as SelectByCondition, but the columns stay as
			// returned. DBNull is kept here rather than turned into defaults.
			DataSet ret = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietDatHang_SELECT_DYNAMIC, paras);
			return ret;
		}

		/// <summary>
		/// Lấy đối tượng chi tiết đặt hàng theo khóa chính.
		/// </summary>
		/// <param name="maChiTietDH">Giá trị khóa chính của bảng ChiTietDatHang cần truy vấn</param>
		/// <returns>Đối tượng có khóa chính tương ứng</returns>
		public ChiTietDatHangEntity GetChiTietDatHang(long maChiTietDH)
		{
			// The entity is created before reading, so a missing key returns an entity with
			// MaChiTietDH 0 instead of null. Callers test that key to detect absence, and saving
			// such an entity would insert.
			ChiTietDatHangEntity entity = new ChiTietDatHangEntity();
			SqlParameter[] paras = new SqlParameter[]{
				new SqlParameter("@MaChiTietDH", SqlDbType.BigInt),
			};
			paras[0].Value = maChiTietDH;

			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietDatHang_SELECT, paras))
			{
				// Only the first row is read, and any further rows are ignored.
				if (reader.Read())
				{
					if (!reader.IsDBNull(0)) entity.MaChiTietDH = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) entity.MaDH = reader.GetInt64(1);
					if (!reader.IsDBNull(2)) entity.MaMH = reader.GetInt64(2);
					if (!reader.IsDBNull(3)) entity.SoLuong = reader.GetInt32(3);
					if (!reader.IsDBNull(4)) entity.Gia = reader.GetDouble(4);
					if (!reader.IsDBNull(5)) entity.DangShip = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) entity.DaNhan = reader.GetInt32(6);
					if (!reader.IsDBNull(7)) entity.HKMargin = reader.GetDouble(7);
					if (!reader.IsDBNull(8)) entity.MaNguoiTao = reader.GetInt32(8);
					if (!reader.IsDBNull(9)) entity.NgayTao = reader.GetDateTime(9);
					if (!reader.IsDBNull(10)) entity.MaNguoiSua = reader.GetInt32(10);
					if (!reader.IsDBNull(11)) entity.NgaySua = reader.GetDateTime(11);
				}
			}
			return entity;
		}

		/// <summary>
		/// Xóa đối tượng chi tiết đặt hàng theo giá trị khóa chính.
		/// </summary>
		/// <param name="maChiTietDH">Giá trị khóa chính của bảng ChiTietDatHang cần xóa</param>
		public void DeleteChiTietDatHang(long maChiTietDH)
		{
			// This runs on a connection built from SqlHelper.SQLConnectionString, outside any
			// caller's transaction.
			SqlParameter[] paras = new SqlParameter[]{
				new SqlParameter("@MaChiTietDH", SqlDbType.BigInt),
			};
			paras[0].Value = maChiTietDH;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietDatHang_DELETE, paras);
		}

		/// <summary>
		/// Xóa đối tượng chi tiết đặt hàng thao tác cấu trúc điều kiện xóa chỉ định.
		/// </summary>
		/// <param name="whereClause">Điều kiện lựa chọn (Không bao gồm chữ WHERE)</param>
		public void DeleteChiTietDatHangByCondition(string whereClause)
		{
			SqlParameter[] paras = new SqlParameter[]{
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
			};
			paras[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietDatHang_DELETE_DYNAMIC, paras);
		}

		/// <summary>
		/// Lưu thông tin chi tiết đặt hàng xuống cơ sở dữ liệu.
		/// - Nếu giá trị entity.MaChiTietDH = 0 (thiết lập bởi entity khi tạo mới). Hàm tạo và thực thi stored procedure với chức năng Insert
		/// - Nếu giá trị entity.MaChiTietDH khác 0 (do user cung cấp hoặc lấy từ DB), hàm tạo và thực thi stored procedure với chức năng update
		/// </summary>
		/// <param name="entity">Đối tượng Chi tiết đặt hàng cần cập nhật xuống cơ sở dữ liệu</param>
		/// <returns>Đối tượng chi tiết đặt hàng</returns>
		public ChiTietDatHangEntity SaveChiTietDatHang(ChiTietDatHangEntity entity)
		{
			// The insert/update logic is the same as the overload taking con and ts, but without a
			// caller transaction. Keep both overloads in step when the parameters change.
			ChiTietDatHangEntity ret = entity;
			SqlParameter[] paras;
			if (entity.MaChiTietDH == 0)
			{
				// Stored procedure Insert
				paras = GetInsertParameters();
				paras[0].Value = entity.MaDH;
				paras[1].Value = entity.MaMH;
				paras[2].Value = entity.SoLuong;
				paras[3].Value = entity.Gia;
				paras[4].Value = entity.DangShip;
				paras[5].Value = entity.DaNhan;
				paras[6].Value = entity.HKMargin;
				paras[7].Value = entity.MaNguoiTao;
				paras[8].Direction = ParameterDirection.Output;
				paras[9].Value = entity.MaNguoiSua;
				paras[10].Direction = ParameterDirection.Output;
				paras[11].Direction = ParameterDirection.Output;

				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietDatHang_INSERT, paras);
				ret.NgayTao = (DateTime)paras[8].Value;
				ret.NgaySua = (DateTime)paras[10].Value;
				ret.MaChiTietDH = (long)paras[11].Value;
			}
			else
			{
				// Stored procedure Update
				paras = GetUpdateParameters();
				paras[0].Value = entity.MaChiTietDH;
				paras[1].Value = entity.MaDH;
				paras[2].Value = entity.MaMH;
				paras[3].Value = entity.SoLuong;
				paras[4].Value = entity.Gia;
				paras[5].Value = entity.DangShip;
				paras[6].Value = entity.DaNhan;
				paras[7].Value = entity.HKMargin;
				paras[8].Value = entity.MaNguoiTao;
				paras[9].Value = entity.MaNguoiSua;
				paras[10].Direction = ParameterDirection.Output;

				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietDatHang_UPDATE, paras);
				ret.NgaySua = (DateTime)paras[10].Value;
			}
			return ret;
		}

		/// <summary>
		/// Tạo các tham số cho stored procedure thực hiện chức năng chèn bản ghi mới để lưu thông ChiTietDatHang.
		/// </summary>
		/// <returns>Danh sách tham số</returns>
		private static SqlParameter[] GetInsertParameters()
		{
			// The order is part of the contract, because SaveChiTietDatHang addresses these by
			// index. The sizes are byte widths of fixed types: BigInt 8, Int 4, Float 8, DateTime
			// 8.
			SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@MaDH", SqlDbType.BigInt, 8),
				new SqlParameter("@MaMH", SqlDbType.BigInt, 8),
				new SqlParameter("@SoLuong", SqlDbType.Int, 4),
				new SqlParameter("@Gia", SqlDbType.Float, 8),
				new SqlParameter("@DangShip", SqlDbType.Int, 4),
				new SqlParameter("@DaNhan", SqlDbType.Int, 4),
				new SqlParameter("@HKMargin", SqlDbType.Float, 8),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@MaChiTietDH", SqlDbType.BigInt, 8),
				};
			return parameters;
		}

		/// <summary>
		/// Tạo các tham số cho stored procedure thực hiện chức năng cập nhật dữ liệu cho bảng ChiTietDatHang.
		/// </summary>
		/// <returns>Danh sách tham số</returns>
		private static SqlParameter[] GetUpdateParameters()
		{
			// There are eleven entries, with @MaChiTietDH first and no @NgayTao.
			// SaveChiTietDatHang sets indexes 0–9 and reads @NgaySua at 10.
			SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@MaChiTietDH", SqlDbType.BigInt, 8),
				new SqlParameter("@MaDH", SqlDbType.BigInt, 8),
				new SqlParameter("@MaMH", SqlDbType.BigInt, 8),
				new SqlParameter("@SoLuong", SqlDbType.Int, 4),
				new SqlParameter("@Gia", SqlDbType.Float, 8),
				new SqlParameter("@DangShip", SqlDbType.Int, 4),
				new SqlParameter("@DaNhan", SqlDbType.Int, 4),
				new SqlParameter("@HKMargin", SqlDbType.Float, 8),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				};
			return parameters;
		}
	}
}
