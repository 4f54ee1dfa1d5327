/*
 * Reads and writes customer rows in SQL Server through named stored procedures, calling SqlHelper
 * with SqlHelper.SQLConnectionString for every database call. The three reader-based queries map
 * each row into a KhachHangEntity by column position 0 to 21, so they depend on the procedures
 * returning columns in exactly that order. The DataSet query returns the rows unmapped instead.
 * SaveKhachHang chooses between insert and update from MaKH and takes its parameter array from one
 * of two private factories, whose element order must match the indices it assigns. The class holds
 * no instance fields, and every call builds its own parameter objects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using BRAMETO.Entity;
using BRAMETO.Common;
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL
{
	public class KhachHangDAO : IKhachHang
	{

		#region Constants
		
		// Database stored procedures
		private const string SQL_KhachHang_INSERT = "[dbo].usp_InsertKhachHang";
		private const string SQL_KhachHang_UPDATE = "[dbo].usp_UpdateKhachHang";
		private const string SQL_KhachHang_DELETE = "[dbo].usp_DeleteKhachHang";
		private const string SQL_KhachHang_SELECT = "[dbo].usp_SelectKhachHang";
		private const string SQL_KhachHang_SELECT_ALL = "[dbo].usp_SelectKhachHangsAll";
		/// <summary>
		/// Shared by SelectByCondition and SelectTableByCondition; the filter and order texts reach
		/// the procedure as parameters and are never concatenated into SQL here.
		/// </summary>
		private const string SQL_KhachHang_SELECT_DYNAMIC = "[dbo].usp_SelectKhachHangsDynamic";
		/// <summary>
		/// Used by DeleteKhachHangByCondition, which passes only a filter text and no order text.
		/// </summary>
		private const string SQL_KhachHang_DELETE_DYNAMIC = "[dbo].usp_DeleteKhachHangsDynamic";
		#endregion		
		#region Methods
		/// <summary>
		/// Execute stored procedure usp_SelectKhachHangsAll to select data from database.
		/// 
		/// </summary>
		/// <returns>Data fill to list KhachHangEntity.</returns>
		public IList <KhachHangEntity> SelectAll()
		{
			// Starts empty, so a procedure that returns no rows yields an empty list rather than
			// null.
			IList <KhachHangEntity> Items = new List <KhachHangEntity>();
			// The cast gives the null a definite array type, so the call resolves to the
			// SqlParameter[] overload; the using block disposes the reader when the loop ends or
			// throws.
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhachHang_SELECT_ALL, (SqlParameter[])null))
			{
				while (rdr.Read())
				{
					KhachHangEntity Item = new KhachHangEntity();
					// Columns are read by ordinal. Each IsDBNull check leaves the entity's default
					// value in place for a NULL column instead of throwing. The typed getter must
					// match the SQL type exactly, for example GetInt64 for a bigint, or it throws
					// InvalidCastException.
					if (!rdr.IsDBNull(0)) Item.MaKH = rdr.GetInt64(0);
					if (!rdr.IsDBNull(1)) Item.Code = rdr.GetString(1);
					if (!rdr.IsDBNull(2)) Item.TenKH = rdr.GetString(2);
					if (!rdr.IsDBNull(3)) Item.DiaChi = rdr.GetString(3);
					if (!rdr.IsDBNull(4)) Item.Quan = rdr.GetString(4);
					if (!rdr.IsDBNull(5)) Item.TP = rdr.GetString(5);
					if (!rdr.IsDBNull(6)) Item.Tel = rdr.GetString(6);
					if (!rdr.IsDBNull(7)) Item.Fax = rdr.GetString(7);
					// GetDouble expects a SQL float column; a decimal column here would throw
					// instead of converting.
					if (!rdr.IsDBNull(8)) Item.HanMucNo = rdr.GetDouble(8);
					if (!rdr.IsDBNull(9)) Item.MaSoThue = rdr.GetString(9);
					if (!rdr.IsDBNull(10)) Item.MaGia = rdr.GetInt32(10);
					if (!rdr.IsDBNull(11)) Item.MaTuyen = rdr.GetInt64(11);
					if (!rdr.IsDBNull(12)) Item.MaNhomKH = rdr.GetInt32(12);
					if (!rdr.IsDBNull(13)) Item.MaLoaiKH = rdr.GetInt32(13);
					if (!rdr.IsDBNull(14)) Item.DuocChietKhau = rdr.GetInt32(14);
					if (!rdr.IsDBNull(15)) Item.MaNguoiTao = rdr.GetInt32(15);
					if (!rdr.IsDBNull(16)) Item.NgayTao = rdr.GetDateTime(16);
					if (!rdr.IsDBNull(17)) Item.MaNguoiSua = rdr.GetInt32(17);
					if (!rdr.IsDBNull(18)) Item.NgaySua = rdr.GetDateTime(18);
					if (!rdr.IsDBNull(19)) Item.IsDeleted = rdr.GetInt32(19);
					if (!rdr.IsDBNull(20)) Item.MaKHCha = rdr.GetInt64(20);
					if (!rdr.IsDBNull(21)) Item.CodeMoi = rdr.GetString(21);
					// A new entity is created per row, so list entries never share an object.
					Items.Add(Item);
				}
			}
			return Items;
		}

		/// <summary>
		/// Execute stored procedure usp_SelectKhachHangsDynamic to select data from database with condition.
		/// 
		/// </summary>
		/// <param name="whereClause">Filter Expression.</param>
		/// <param name="orderBy">Order Expression.</param>
		/// <returns>Data fill to list KhachHangEntity.</returns>
		public IList <KhachHangEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList <KhachHangEntity> Items = new List <KhachHangEntity>();
			SqlParameter[] paramArr = new SqlParameter[2]{
			new SqlParameter("@WhereCondition",SqlDbType.NVarChar,500),
			new SqlParameter("@OrderByExpression",SqlDbType.NVarChar,250)};

			// Both texts are sent as NVarChar parameters declared with sizes of 500 and 250
			// characters.
			paramArr[0].Value = whereClause;
			paramArr[1].Value = orderBy;
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhachHang_SELECT_DYNAMIC, paramArr))
			{
				while(rdr.Read())
				{
					KhachHangEntity Item = new KhachHangEntity();
					// Same ordinal mapping as SelectAll and GetKhachHang; any change to the
					// procedure's column list must be applied to all three readers.
					if (!rdr.IsDBNull(0)) Item.MaKH = rdr.GetInt64(0);
					if (!rdr.IsDBNull(1)) Item.Code = rdr.GetString(1);
					if (!rdr.IsDBNull(2)) Item.TenKH = rdr.GetString(2);
					if (!rdr.IsDBNull(3)) Item.DiaChi = rdr.GetString(3);
					if (!rdr.IsDBNull(4)) Item.Quan = rdr.GetString(4);
					if (!rdr.IsDBNull(5)) Item.TP = rdr.GetString(5);
					if (!rdr.IsDBNull(6)) Item.Tel = rdr.GetString(6);
					if (!rdr.IsDBNull(7)) Item.Fax = rdr.GetString(7);
					if (!rdr.IsDBNull(8)) Item.HanMucNo = rdr.GetDouble(8);
					if (!rdr.IsDBNull(9)) Item.MaSoThue = rdr.GetString(9);
					if (!rdr.IsDBNull(10)) Item.MaGia = rdr.GetInt32(10);
					if (!rdr.IsDBNull(11)) Item.MaTuyen = rdr.GetInt64(11);
					if (!rdr.IsDBNull(12)) Item.MaNhomKH = rdr.GetInt32(12);
					if (!rdr.IsDBNull(13)) Item.MaLoaiKH = rdr.GetInt32(13);
					if (!rdr.IsDBNull(14)) Item.DuocChietKhau = rdr.GetInt32(14);
					if (!rdr.IsDBNull(15)) Item.MaNguoiTao = rdr.GetInt32(15);
					if (!rdr.IsDBNull(16)) Item.NgayTao = rdr.GetDateTime(16);
					if (!rdr.IsDBNull(17)) Item.MaNguoiSua = rdr.GetInt32(17);
					if (!rdr.IsDBNull(18)) Item.NgaySua = rdr.GetDateTime(18);
					if (!rdr.IsDBNull(19)) Item.IsDeleted = rdr.GetInt32(19);
					if (!rdr.IsDBNull(20)) Item.MaKHCha = rdr.GetInt64(20);
					if (!rdr.IsDBNull(21)) Item.CodeMoi = rdr.GetString(21);
					Items.Add(Item);
				}
			}
			return Items;
		}
		
		/// <summary>
		/// Execute stored procedure usp_SelectKhachHangsDynamic to select data from database with condition.
		/// 
		/// </summary>
		/// <param name="whereClause">Filter Expression.</param>
		/// <param name="orderBy">Order Expression.</param>
		/// <returns>Data fill to Datatable.</returns>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			SqlParameter[] paramArr = new SqlParameter[2]{
			new SqlParameter("@WhereCondition",SqlDbType.NVarChar,500),
			new SqlParameter("@OrderByExpression",SqlDbType.NVarChar,250)};

			paramArr[0].Value = whereClause;
			paramArr[1].Value = orderBy;
			// Unlike SelectByCondition, the rows are not mapped to entities; callers receive
			// whatever result set the procedure produces inside the DataSet.
			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhachHang_SELECT_DYNAMIC, paramArr);
			return ds;
		}
		
		/// <summary>
		/// Execute stored procedure usp_SelectKhachHang to select data from database.
		/// 
		/// </summary>
		/// <param name="maKH">KhachHang Primarykey.</param>
		/// <returns>Data fill to KhachHangEntity.</returns>
		public KhachHangEntity GetKhachHang(long maKH)
		{
			// Created up front, so an unknown maKH returns this entity with no field assigned from
			// the database rather than null; callers must inspect its fields to detect a miss.
			KhachHangEntity Item = new KhachHangEntity();
			SqlParameter[] paramArr = new SqlParameter[1]{
			new SqlParameter("@MaKH",SqlDbType.BigInt)};

			paramArr[0].Value = maKH;
			using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhachHang_SELECT, paramArr))
			{
				// This is an if, not a while: only the first row is mapped, and any further rows
				// are ignored.
				if (rdr.Read())
				{
					if (!rdr.IsDBNull(0)) Item.MaKH = rdr.GetInt64(0);
					if (!rdr.IsDBNull(1)) Item.Code = rdr.GetString(1);
					if (!rdr.IsDBNull(2)) Item.TenKH = rdr.GetString(2);
					if (!rdr.IsDBNull(3)) Item.DiaChi = rdr.GetString(3);
					if (!rdr.IsDBNull(4)) Item.Quan = rdr.GetString(4);
					if (!rdr.IsDBNull(5)) Item.TP = rdr.GetString(5);
					if (!rdr.IsDBNull(6)) Item.Tel = rdr.GetString(6);
					if (!rdr.IsDBNull(7)) Item.Fax = rdr.GetString(7);
					if (!rdr.IsDBNull(8)) Item.HanMucNo = rdr.GetDouble(8);
					if (!rdr.IsDBNull(9)) Item.MaSoThue = rdr.GetString(9);
					if (!rdr.IsDBNull(10)) Item.MaGia = rdr.GetInt32(10);
					if (!rdr.IsDBNull(11)) Item.MaTuyen = rdr.GetInt64(11);
					if (!rdr.IsDBNull(12)) Item.MaNhomKH = rdr.GetInt32(12);
					if (!rdr.IsDBNull(13)) Item.MaLoaiKH = rdr.GetInt32(13);
					if (!rdr.IsDBNull(14)) Item.DuocChietKhau = rdr.GetInt32(14);
					if (!rdr.IsDBNull(15)) Item.MaNguoiTao = rdr.GetInt32(15);
					if (!rdr.IsDBNull(16)) Item.NgayTao = rdr.GetDateTime(16);
					if (!rdr.IsDBNull(17)) Item.MaNguoiSua = rdr.GetInt32(17);
					if (!rdr.IsDBNull(18)) Item.NgaySua = rdr.GetDateTime(18);
					if (!rdr.IsDBNull(19)) Item.IsDeleted = rdr.GetInt32(19);
					if (!rdr.IsDBNull(20)) Item.MaKHCha = rdr.GetInt64(20);
					if (!rdr.IsDBNull(21)) Item.CodeMoi = rdr.GetString(21);
				}
			}
			return Item;
		}

		/// <summary>
		/// Execute stored procedure usp_DeleteKhachHang to delete data from database.
		/// 
		/// </summary>
		/// <param name="maKH">KhachHang Primarykey.</param>
		public void DeleteKhachHang(long maKH)
		{
			SqlParameter[] paramArr = new SqlParameter[1]{
			new SqlParameter("@MaKH",SqlDbType.BigInt)};

			paramArr[0].Value = maKH;
			// Any result of ExecuteNonQuery is discarded, so the caller gets no indication of how
			// many rows were removed, including none.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhachHang_DELETE, paramArr);
		}
		
		/// <summary>
		/// Execute stored procedure usp_DeleteKhachHangsDynamic to delete data from database.
		/// 
		/// </summary>
		/// <param name="whereClause">Filter Expression.</param>
		public void DeleteKhachHangByCondition(string whereClause)
		{
			SqlParameter[] paramArr = new SqlParameter[1]{
			new SqlParameter("@WhereCondition",SqlDbType.NVarChar,500)};

			// The filter text goes in a single NVarChar parameter declared with a size of 500
			// characters.
			paramArr[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhachHang_DELETE_DYNAMIC, paramArr);
		}

		/// <summary>
		/// Save data to Database.
		/// </summary>
		/// <param name="entity">KhachHang Entity for Save.</param>
		/// <returns>KhachHangEntity after save to database, should be display the CreateDate and ModifiedDate range from database table server.</returns>
		public KhachHangEntity SaveKhachHang(KhachHangEntity entity)
		{		
			// Starts from the input entity; after execution, the procedure's output values are
			// written onto it and it is returned.
			KhachHangEntity resultEntity = entity;
			SqlParameter[] paramArr;
			#region Prepare Parameters	
			// A MaKH of exactly 0 selects insert; any other value, including a negative one, is
			// sent as an update of that key.
			if(entity.MaKH == 0)
			{
				paramArr = GetInsertParameters();
				// Insert indices are one lower than the reader ordinals because @MaKH sits last in
				// this array. For example, Code is ordinal 1 but index 0, and Tel is ordinal 6 but
				// index 5.
				paramArr[0].Value = entity.Code;
				paramArr[1].Value = entity.TenKH;
				paramArr[2].Value = entity.DiaChi;
				paramArr[3].Value = entity.Quan;
				paramArr[4].Value = entity.TP;
				paramArr[5].Value = entity.Tel;
				paramArr[6].Value = entity.Fax;
				paramArr[7].Value = entity.HanMucNo;
				paramArr[8].Value = entity.MaSoThue;
				paramArr[9].Value = entity.MaGia;
				paramArr[10].Value = entity.MaTuyen;
				paramArr[11].Value = entity.MaNhomKH;
				paramArr[12].Value = entity.MaLoaiKH;
				paramArr[13].Value = entity.DuocChietKhau;
				paramArr[14].Value = entity.MaNguoiTao;
				// NgayTao, NgaySua and MaKH are output parameters, so their final values come from
				// the procedure, not from the entity.
				paramArr[15].Direction = ParameterDirection.Output;
				paramArr[16].Value = entity.MaNguoiSua;
				paramArr[17].Direction = ParameterDirection.Output;
				paramArr[18].Value = entity.IsDeleted;
				paramArr[19].Value = entity.MaKHCha;
				paramArr[20].Value = entity.CodeMoi;
				paramArr[21].Direction = ParameterDirection.Output;
				#endregion
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhachHang_INSERT, paramArr);
				// Output values can only be read after ExecuteNonQuery returns. If the procedure
				// leaves one NULL, Value holds DBNull and this cast throws InvalidCastException.
				resultEntity.NgayTao = (DateTime)paramArr[15].Value;
				resultEntity.NgaySua = (DateTime)paramArr[17].Value;
				// The (long) cast unboxes, which works only because @MaKH is declared BigInt and
				// comes back as a boxed Int64; after this line the entity carries its new key.
				resultEntity.MaKH = (long)paramArr[21].Value;
			}
			else
			{
				paramArr = GetUpdateParameters();
				// The update array keeps @MaKH first, so indices here match reader ordinals up to
				// MaNguoiTao (Tel is index 6, ordinal 6). From MaNguoiSua on, they are one lower,
				// because @NgayTao has no entry.
				paramArr[0].Value = entity.MaKH;
				paramArr[1].Value = entity.Code;
				paramArr[2].Value = entity.TenKH;
				paramArr[3].Value = entity.DiaChi;
				paramArr[4].Value = entity.Quan;
				paramArr[5].Value = entity.TP;
				paramArr[6].Value = entity.Tel;
				paramArr[7].Value = entity.Fax;
				paramArr[8].Value = entity.HanMucNo;
				paramArr[9].Value = entity.MaSoThue;
				paramArr[10].Value = entity.MaGia;
				paramArr[11].Value = entity.MaTuyen;
				paramArr[12].Value = entity.MaNhomKH;
				paramArr[13].Value = entity.MaLoaiKH;
				paramArr[14].Value = entity.DuocChietKhau;
				paramArr[15].Value = entity.MaNguoiTao;
				paramArr[16].Value = entity.MaNguoiSua;
				// Only NgaySua is an output on update; the entity's NgayTao is neither sent nor
				// refreshed and stays as the caller supplied it.
				paramArr[17].Direction = ParameterDirection.Output;
				paramArr[18].Value = entity.IsDeleted;
				paramArr[19].Value = entity.MaKHCha;
				paramArr[20].Value = entity.CodeMoi;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_KhachHang_UPDATE, paramArr);
				resultEntity.NgaySua = (DateTime)paramArr[17].Value;
			}
			return resultEntity;
		}
		
		/// <summary>
		/// Get parameters array of stored procedure usp_InsertKhachHang.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{		
			// Builds a fresh array on every call, so no parameter object is reused across
			// commands. Its element order is the index contract SaveKhachHang relies on: 22
			// entries with @MaKH last.
			SqlParameter[] paramArr = new SqlParameter[]{								 
				new SqlParameter("@Code", SqlDbType.NVarChar, 50),
				new SqlParameter("@TenKH", SqlDbType.NVarChar, 200),
				new SqlParameter("@DiaChi", SqlDbType.NVarChar, 200),
				new SqlParameter("@Quan", SqlDbType.NVarChar, 100),
				new SqlParameter("@TP", SqlDbType.NVarChar, 50),
				new SqlParameter("@Tel", SqlDbType.NVarChar, 200),
				new SqlParameter("@Fax", SqlDbType.NVarChar, 50),
				new SqlParameter("@HanMucNo", SqlDbType.Float, 8),
				new SqlParameter("@MaSoThue", SqlDbType.NVarChar, 100),
				new SqlParameter("@MaGia", SqlDbType.Int, 4),
				new SqlParameter("@MaTuyen", SqlDbType.BigInt, 8),
				new SqlParameter("@MaNhomKH", SqlDbType.Int, 4),
				new SqlParameter("@MaLoaiKH", SqlDbType.Int, 4),
				new SqlParameter("@DuocChietKhau", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@IsDeleted", SqlDbType.Int, 4),
				new SqlParameter("@MaKHCha", SqlDbType.BigInt, 8),
				new SqlParameter("@CodeMoi", SqlDbType.NVarChar, 50),
				new SqlParameter("@MaKH", SqlDbType.BigInt, 8)};
			// The caller fills values and directions by position, so inserting or reordering an
			// entry here shifts every later index in SaveKhachHang.
			return paramArr;			
		}
		/// <summary>
		/// Get parameters array of stored procedure usp_UpdateKhachHang.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{		
			// Has 21 entries: @MaKH comes first and there is no @NgayTao, so the creation
			// timestamp is never sent on update.
			SqlParameter[] paramArr = new SqlParameter[]{								 
				new SqlParameter("@MaKH", SqlDbType.BigInt, 8),
				new SqlParameter("@Code", SqlDbType.NVarChar, 50),
				new SqlParameter("@TenKH", SqlDbType.NVarChar, 200),
				new SqlParameter("@DiaChi", SqlDbType.NVarChar, 200),
				new SqlParameter("@Quan", SqlDbType.NVarChar, 100),
				new SqlParameter("@TP", SqlDbType.NVarChar, 50),
				new SqlParameter("@Tel", SqlDbType.NVarChar, 200),
				new SqlParameter("@Fax", SqlDbType.NVarChar, 50),
				new SqlParameter("@HanMucNo", SqlDbType.Float, 8),
				new SqlParameter("@MaSoThue", SqlDbType.NVarChar, 100),
				new SqlParameter("@MaGia", SqlDbType.Int, 4),
				new SqlParameter("@MaTuyen", SqlDbType.BigInt, 8),
				new SqlParameter("@MaNhomKH", SqlDbType.Int, 4),
				new SqlParameter("@MaLoaiKH", SqlDbType.Int, 4),
				new SqlParameter("@DuocChietKhau", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@IsDeleted", SqlDbType.Int, 4),
				new SqlParameter("@MaKHCha", SqlDbType.BigInt, 8),
				new SqlParameter("@CodeMoi", SqlDbType.NVarChar, 50)};
			// The same positional contract applies: SaveKhachHang's update branch addresses these
			// entries by index 0 through 20.
			return paramArr;			
		}
		#endregion
  	}
}
