/*
 * Reads and writes MatHangEntity rows in SQL Server through seven stored procedures named in
 * constants, with every call going through SqlHelper and its SQLConnectionString. SelectAll,
 * SelectByCondition and GetMatHang copy the same 28 result columns by ordinal into entity fields
 * and skip NULL columns. SelectTableByCondition returns the dynamic select's raw DataSet instead.
 * SaveMatHang chooses insert or update from MaMH and fills the arrays from GetInsertParameters or
 * GetUpdateParameters by index, so each array's order must match those index assignments. No
 * instance state is kept, and each method builds its own parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRAMETO.Common;
using BRAMETO.Entity;

namespace BRAMETO.SQLServerDAL
{
	/// <summary>
	/// Implements IMatHang with no fields; the empty constructor region leaves only the implicit
	/// parameterless constructor.
	/// </summary>
	public class MatHangDAO : BRAMETO.IDAL.IMatHang
	{
		#region Constructors

		#endregion

		#region SQL
		/// <summary>
		/// Each name is run with CommandType.StoredProcedure, so these strings must match procedure
		/// names in the database.
		/// </summary>
		private const string SQL_MatHang_INSERT = "[dbo].usp_InsertMatHang";
		private const string SQL_MatHang_UPDATE = "[dbo].usp_UpdateMatHang";
		private const string SQL_MatHang_DELETE = "[dbo].usp_DeleteMatHang";
		private const string SQL_MatHang_SELECT = "[dbo].usp_SelectMatHang";
		private const string SQL_MatHang_SELECT_ALL = "[dbo].usp_SelectMatHangsAll";
		private const string SQL_MatHang_SELECT_DYNAMIC = "[dbo].usp_SelectMatHangsDynamic";
		private const string SQL_MatHang_DELETE_DYNAMIC = "[dbo].usp_DeleteMatHangsDynamic";
		#endregion
				
		#region Selects
		/// <summary>
		/// Returns every row from the select-all procedure; with no rows the result is an empty
		/// list, not null.
		/// </summary>
		public IList<MatHangEntity> SelectAll()
		{
			IList<MatHangEntity> lst=new List<MatHangEntity>();
			// The procedure takes no parameters, so a null SqlParameter array is passed; the cast
			// tells the compiler which SqlHelper overload to use.
			using (SqlDataReader reader=SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_SELECT_ALL, (SqlParameter[])null))
			{
				while(reader.Read())
				{   MatHangEntity item=new MatHangEntity();
					// Columns are read by position, not by name, so the procedure's column order
					// must match the ordinals 0 to 27. Each getter must match the column's SQL
					// type exactly: GetInt64 on an int column throws InvalidCastException. A NULL
					// column is skipped, and that field keeps whatever value a new MatHangEntity
					// starts with.
					if (!reader.IsDBNull(0)) item.MaMH = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) item.Code = reader.GetString(1);
					if (!reader.IsDBNull(2)) item.TenMH = reader.GetString(2);
					if (!reader.IsDBNull(3)) item.MaDVT = reader.GetInt32(3);
					if (!reader.IsDBNull(4)) item.MaKho = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) item.MaNhomMH = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) item.TyLeQuyDoi = reader.GetDouble(6);
					if (!reader.IsDBNull(7)) item.DatTa = reader.GetString(7);
					if (!reader.IsDBNull(8)) item.Size = reader.GetString(8);
					if (!reader.IsDBNull(9)) item.CanNang = reader.GetString(9);
					if (!reader.IsDBNull(10)) item.MauSac = reader.GetString(10);
					if (!reader.IsDBNull(11)) item.KieuMau = reader.GetString(11);
					if (!reader.IsDBNull(12)) item.MaNhaSX = reader.GetInt64(12);
					if (!reader.IsDBNull(13)) item.VAT = reader.GetDouble(13);
					if (!reader.IsDBNull(14)) item.Tax = reader.GetDouble(14);
					if (!reader.IsDBNull(15)) item.MaMHCha = reader.GetInt64(15);
					if (!reader.IsDBNull(16)) item.MaNguoiTao = reader.GetInt32(16);
					if (!reader.IsDBNull(17)) item.NgayTao = reader.GetDateTime(17);
					if (!reader.IsDBNull(18)) item.MaNguoiSua = reader.GetInt32(18);
					if (!reader.IsDBNull(19)) item.NgaySua = reader.GetDateTime(19);
					if (!reader.IsDBNull(20)) item.IsDeleted = reader.GetInt32(20);
					if (!reader.IsDBNull(21)) item.IsMetaMatHang = reader.GetInt32(21);
					if (!reader.IsDBNull(22)) item.MaDVT2 = reader.GetInt32(22);
					if (!reader.IsDBNull(23)) item.TyLeQuyDoi2 = reader.GetDouble(23);
					if (!reader.IsDBNull(24)) item.MaDVT3 = reader.GetInt32(24);
					if (!reader.IsDBNull(25)) item.TyLeQuyDoi3 = reader.GetDouble(25);
					if (!reader.IsDBNull(26)) item.MaDVT4 = reader.GetInt32(26);
					if (!reader.IsDBNull(27)) item.TyLeQuyDoi4 = reader.GetDouble(27);
					// A new entity is created for each row, so list entries never share an
					// instance.
					lst.Add(item);
				}
			}
			return lst;
		}
		
		/// <summary>
		/// Passes whereClause and orderBy as text to the dynamic select procedure, which applies
		/// them to the query.
		/// </summary>
		public IList<MatHangEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<MatHangEntity> lst=new List<MatHangEntity>();
			// @WhereCondition is declared with size 500 here, while SelectTableByCondition
			// declares 4000 for the same procedure parameter.
			SqlParameter[] prams={
									new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
									new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)};
			prams[0].Value = whereClause;
			prams[1].Value = orderBy;
			using (SqlDataReader reader=SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_SELECT_DYNAMIC, prams))
			{
				while(reader.Read())
				{   MatHangEntity item=new MatHangEntity();
					// This block is the same ordinal mapping as in SelectAll and GetMatHang, so a
					// column change must be made in all three.
					if (!reader.IsDBNull(0)) item.MaMH = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) item.Code = reader.GetString(1);
					if (!reader.IsDBNull(2)) item.TenMH = reader.GetString(2);
					if (!reader.IsDBNull(3)) item.MaDVT = reader.GetInt32(3);
					if (!reader.IsDBNull(4)) item.MaKho = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) item.MaNhomMH = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) item.TyLeQuyDoi = reader.GetDouble(6);
					if (!reader.IsDBNull(7)) item.DatTa = reader.GetString(7);
					if (!reader.IsDBNull(8)) item.Size = reader.GetString(8);
					if (!reader.IsDBNull(9)) item.CanNang = reader.GetString(9);
					if (!reader.IsDBNull(10)) item.MauSac = reader.GetString(10);
					if (!reader.IsDBNull(11)) item.KieuMau = reader.GetString(11);
					if (!reader.IsDBNull(12)) item.MaNhaSX = reader.GetInt64(12);
					if (!reader.IsDBNull(13)) item.VAT = reader.GetDouble(13);
					if (!reader.IsDBNull(14)) item.Tax = reader.GetDouble(14);
					if (!reader.IsDBNull(15)) item.MaMHCha = reader.GetInt64(15);
					if (!reader.IsDBNull(16)) item.MaNguoiTao = reader.GetInt32(16);
					if (!reader.IsDBNull(17)) item.NgayTao = reader.GetDateTime(17);
					if (!reader.IsDBNull(18)) item.MaNguoiSua = reader.GetInt32(18);
					if (!reader.IsDBNull(19)) item.NgaySua = reader.GetDateTime(19);
					if (!reader.IsDBNull(20)) item.IsDeleted = reader.GetInt32(20);
					if (!reader.IsDBNull(21)) item.IsMetaMatHang = reader.GetInt32(21);
					if (!reader.IsDBNull(22)) item.MaDVT2 = reader.GetInt32(22);
					if (!reader.IsDBNull(23)) item.TyLeQuyDoi2 = reader.GetDouble(23);
					if (!reader.IsDBNull(24)) item.MaDVT3 = reader.GetInt32(24);
					if (!reader.IsDBNull(25)) item.TyLeQuyDoi3 = reader.GetDouble(25);
					if (!reader.IsDBNull(26)) item.MaDVT4 = reader.GetInt32(26);
					if (!reader.IsDBNull(27)) item.TyLeQuyDoi4 = reader.GetDouble(27);
					lst.Add(item);
				}
			}
			return lst;
		}
		
		/// <summary>
		/// Runs the same dynamic select as SelectByCondition but returns the untyped DataSet from
		/// SqlHelper rather than mapped entities.
		/// </summary>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			SqlParameter[] prams={
    									new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 4000),
									new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)};
			prams[0].Value = whereClause;
			prams[1].Value = orderBy;
			// No using block is needed here because the DataSet holds its rows after the call
			// returns.
			DataSet ds=SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_SELECT_DYNAMIC, prams);
			return ds;
		}

		/// <summary>
		/// Looks up a single row by its MaMH key through the single-row select procedure.
		/// </summary>
		public MatHangEntity GetMatHang(long maMH)
		{
			// The entity is created before the query runs, so it is returned even when no row
			// matches. In that case no column is copied, and the caller gets an entity whose MaMH
			// was not set from the database.
			MatHangEntity item=new MatHangEntity();
			SqlParameter[] prams={
				new SqlParameter("@MaMH", SqlDbType.BigInt)};
			prams[0].Value = maMH;
			using (SqlDataReader reader=SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_SELECT, prams))
			{
				// Only the first row is read; any further rows are ignored.
				if(reader.Read())
				{
					if (!reader.IsDBNull(0)) item.MaMH = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) item.Code = reader.GetString(1);
					if (!reader.IsDBNull(2)) item.TenMH = reader.GetString(2);
					if (!reader.IsDBNull(3)) item.MaDVT = reader.GetInt32(3);
					if (!reader.IsDBNull(4)) item.MaKho = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) item.MaNhomMH = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) item.TyLeQuyDoi = reader.GetDouble(6);
					if (!reader.IsDBNull(7)) item.DatTa = reader.GetString(7);
					if (!reader.IsDBNull(8)) item.Size = reader.GetString(8);
					if (!reader.IsDBNull(9)) item.CanNang = reader.GetString(9);
					if (!reader.IsDBNull(10)) item.MauSac = reader.GetString(10);
					if (!reader.IsDBNull(11)) item.KieuMau = reader.GetString(11);
					if (!reader.IsDBNull(12)) item.MaNhaSX = reader.GetInt64(12);
					if (!reader.IsDBNull(13)) item.VAT = reader.GetDouble(13);
					if (!reader.IsDBNull(14)) item.Tax = reader.GetDouble(14);
					if (!reader.IsDBNull(15)) item.MaMHCha = reader.GetInt64(15);
					if (!reader.IsDBNull(16)) item.MaNguoiTao = reader.GetInt32(16);
					if (!reader.IsDBNull(17)) item.NgayTao = reader.GetDateTime(17);
					if (!reader.IsDBNull(18)) item.MaNguoiSua = reader.GetInt32(18);
					if (!reader.IsDBNull(19)) item.NgaySua = reader.GetDateTime(19);
					if (!reader.IsDBNull(20)) item.IsDeleted = reader.GetInt32(20);
					if (!reader.IsDBNull(21)) item.IsMetaMatHang = reader.GetInt32(21);
					if (!reader.IsDBNull(22)) item.MaDVT2 = reader.GetInt32(22);
					if (!reader.IsDBNull(23)) item.TyLeQuyDoi2 = reader.GetDouble(23);
					if (!reader.IsDBNull(24)) item.MaDVT3 = reader.GetInt32(24);
					if (!reader.IsDBNull(25)) item.TyLeQuyDoi3 = reader.GetDouble(25);
					if (!reader.IsDBNull(26)) item.MaDVT4 = reader.GetInt32(26);
					if (!reader.IsDBNull(27)) item.TyLeQuyDoi4 = reader.GetDouble(27);
				}
			}
			return item;
		}
		#endregion

		#region Delete
		/// <summary>
		/// Deletes by key; nothing is returned, so the caller cannot tell from here whether a row
		/// existed.
		/// </summary>
		public void DeleteMatHang(long maMH)
		{
			SqlParameter[] prams={
				new SqlParameter("@MaMH", SqlDbType.BigInt)};
			prams[0].Value = maMH;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_DELETE , prams);
		}
		
		/// <summary>
		/// Sends the where clause text to the dynamic delete procedure, which removes every row it
		/// matches.
		/// </summary>
		public void DeleteMatHangByCondition(string whereClause)
		{
			SqlParameter[] prams={
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)};
			prams[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_DELETE_DYNAMIC, prams);	
		}
		#endregion

		#region SaveMatHang
		/// <summary>
		/// Writes the entity and returns it with the database-generated values copied in.
		/// </summary>
		public MatHangEntity SaveMatHang(MatHangEntity entity) 
		{   MatHangEntity item = entity;
			// A MaMH of 0 means the row is new. For example, an entity with MaMH 0 is inserted and
			// gets its key from the database, while one with MaMH 15 updates row 15.
			if (entity.MaMH == 0)
			{   //INSERT
				// These indexes refer to the positions in GetInsertParameters, where @MaMH is last
				// (index 27), so every other index here is one lower than in the update branch.
				SqlParameter[] prams = GetInsertParameters();
				prams[0].Value = entity.Code;
				prams[1].Value = entity.TenMH;
				prams[2].Value = entity.MaDVT;
				prams[3].Value = entity.MaKho;
				prams[4].Value = entity.MaNhomMH;
				prams[5].Value = entity.TyLeQuyDoi;
				prams[6].Value = entity.DatTa;
				prams[7].Value = entity.Size;
				prams[8].Value = entity.CanNang;
				prams[9].Value = entity.MauSac;
				prams[10].Value = entity.KieuMau;
				prams[11].Value = entity.MaNhaSX;
				prams[12].Value = entity.VAT;
				prams[13].Value = entity.Tax;
				prams[14].Value = entity.MaMHCha;
				prams[15].Value = entity.MaNguoiTao;
				// @NgayTao and @NgaySua are output-only on insert, so the entity's NgayTao and
				// NgaySua are not sent; the procedure supplies both.
				prams[16].Direction = ParameterDirection.Output;
				prams[17].Value = entity.MaNguoiSua;
				prams[18].Direction = ParameterDirection.Output;
				prams[19].Value = entity.IsDeleted;
				prams[20].Value = entity.IsMetaMatHang;
				prams[21].Value = entity.MaDVT2;
				prams[22].Value = entity.TyLeQuyDoi2;
				prams[23].Value = entity.MaDVT3;
				prams[24].Value = entity.TyLeQuyDoi3;
				prams[25].Value = entity.MaDVT4;
				prams[26].Value = entity.TyLeQuyDoi4;
				prams[27].Direction = ParameterDirection.Output;
				// The output parameters are filled only after ExecuteNonQuery returns, so they
				// must not be read earlier.
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_INSERT, prams);
				// The direct casts require the procedure to set these outputs to real values,
				// because a DBNull output cannot be cast to DateTime or long.
				item.NgayTao = (DateTime)prams[16].Value;
				item.NgaySua = (DateTime)prams[18].Value;
				// The key generated by the database is stored on the returned entity, so saving it
				// again goes down the update branch.
				item.MaMH = (long)prams[27].Value;
			}
			else
			{	//UPDATE
				// In GetUpdateParameters, @MaMH comes first and selects the row to change, so the
				// remaining fields sit one index higher than in the insert branch.
				SqlParameter[] prams = GetUpdateParameters();
				prams[0].Value = entity.MaMH;
				prams[1].Value = entity.Code;
				prams[2].Value = entity.TenMH;
				prams[3].Value = entity.MaDVT;
				prams[4].Value = entity.MaKho;
				prams[5].Value = entity.MaNhomMH;
				prams[6].Value = entity.TyLeQuyDoi;
				prams[7].Value = entity.DatTa;
				prams[8].Value = entity.Size;
				prams[9].Value = entity.CanNang;
				prams[10].Value = entity.MauSac;
				prams[11].Value = entity.KieuMau;
				prams[12].Value = entity.MaNhaSX;
				prams[13].Value = entity.VAT;
				prams[14].Value = entity.Tax;
				prams[15].Value = entity.MaMHCha;
				prams[16].Value = entity.MaNguoiTao;
				prams[17].Value = entity.MaNguoiSua;
				// Only @NgaySua comes back on update; @NgayTao is not in the update array, so the
				// stored creation date is not sent from here.
				prams[18].Direction = ParameterDirection.Output;
				prams[19].Value = entity.IsDeleted;
				prams[20].Value = entity.IsMetaMatHang;
				prams[21].Value = entity.MaDVT2;
				prams[22].Value = entity.TyLeQuyDoi2;
				prams[23].Value = entity.MaDVT3;
				prams[24].Value = entity.TyLeQuyDoi3;
				prams[25].Value = entity.MaDVT4;
				prams[26].Value = entity.TyLeQuyDoi4;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_UPDATE, prams);
				// Only NgaySua is refreshed; every other field on the returned entity keeps the
				// value the caller supplied.
				item.NgaySua = (DateTime)prams[18].Value;
			}
			return item;
		}
		#endregion

		#region private Utility methods
		// Tao Parameters
		private static SqlParameter[] GetInsertParameters() 
		{
			// The order of this array is what SaveMatHang's insert branch depends on, from @Code
			// at 0 to @MaMH at 27. Inserting or reordering an entry shifts every index after it.
			// The sizes follow the SQL types: 4 for Int, 8 for BigInt, Float and DateTime, and
			// character lengths for NVarChar.
			SqlParameter[] prams=new SqlParameter[]{
									new SqlParameter("@Code", SqlDbType.NVarChar, 50),
									new SqlParameter("@TenMH", SqlDbType.NVarChar, 200),
									new SqlParameter("@MaDVT", SqlDbType.Int, 4),
									new SqlParameter("@MaKho", SqlDbType.Int, 4),
									new SqlParameter("@MaNhomMH", SqlDbType.Int, 4),
									new SqlParameter("@TyLeQuyDoi", SqlDbType.Float, 8),
									new SqlParameter("@DatTa", SqlDbType.NVarChar, 4000),
									new SqlParameter("@Size", SqlDbType.NVarChar, 50),
									new SqlParameter("@CanNang", SqlDbType.NVarChar, 50),
									new SqlParameter("@MauSac", SqlDbType.NVarChar, 50),
									new SqlParameter("@KieuMau", SqlDbType.NVarChar, 50),
									new SqlParameter("@MaNhaSX", SqlDbType.BigInt, 8),
									new SqlParameter("@VAT", SqlDbType.Float, 8),
									new SqlParameter("@Tax", SqlDbType.Float, 8),
									new SqlParameter("@MaMHCha", SqlDbType.BigInt, 8),
									new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
									new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
									new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
									new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
									new SqlParameter("@IsDeleted", SqlDbType.Int, 4),
									new SqlParameter("@IsMetaMatHang", SqlDbType.Int, 4),
									new SqlParameter("@MaDVT2", SqlDbType.Int, 4),
									new SqlParameter("@TyLeQuyDoi2", SqlDbType.Float, 8),
									new SqlParameter("@MaDVT3", SqlDbType.Int, 4),
									new SqlParameter("@TyLeQuyDoi3", SqlDbType.Float, 8),
									new SqlParameter("@MaDVT4", SqlDbType.Int, 4),
									new SqlParameter("@TyLeQuyDoi4", SqlDbType.Float, 8),
									new SqlParameter("@MaMH", SqlDbType.BigInt, 8)};
			return prams;
		}
		
		private static SqlParameter[] GetUpdateParameters() 
		{
			// This array has 27 entries, one fewer than the insert array, because @NgayTao is
			// absent. @MaMH is at index 0 and @NgaySua at 18, which SaveMatHang's update branch
			// marks as output.
			SqlParameter[] prams=new SqlParameter[]{
									new SqlParameter("@MaMH", SqlDbType.BigInt, 8),
									new SqlParameter("@Code", SqlDbType.NVarChar, 50),
									new SqlParameter("@TenMH", SqlDbType.NVarChar, 200),
									new SqlParameter("@MaDVT", SqlDbType.Int, 4),
									new SqlParameter("@MaKho", SqlDbType.Int, 4),
									new SqlParameter("@MaNhomMH", SqlDbType.Int, 4),
									new SqlParameter("@TyLeQuyDoi", SqlDbType.Float, 8),
									new SqlParameter("@DatTa", SqlDbType.NVarChar, 4000),
									new SqlParameter("@Size", SqlDbType.NVarChar, 50),
									new SqlParameter("@CanNang", SqlDbType.NVarChar, 50),
									new SqlParameter("@MauSac", SqlDbType.NVarChar, 50),
									new SqlParameter("@KieuMau", SqlDbType.NVarChar, 50),
									new SqlParameter("@MaNhaSX", SqlDbType.BigInt, 8),
									new SqlParameter("@VAT", SqlDbType.Float, 8),
									new SqlParameter("@Tax", SqlDbType.Float, 8),
									new SqlParameter("@MaMHCha", SqlDbType.BigInt, 8),
									new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
									new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
									new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
									new SqlParameter("@IsDeleted", SqlDbType.Int, 4),
									new SqlParameter("@IsMetaMatHang", SqlDbType.Int, 4),
									new SqlParameter("@MaDVT2", SqlDbType.Int, 4),
									new SqlParameter("@TyLeQuyDoi2", SqlDbType.Float, 8),
									new SqlParameter("@MaDVT3", SqlDbType.Int, 4),
									new SqlParameter("@TyLeQuyDoi3", SqlDbType.Float, 8),
									new SqlParameter("@MaDVT4", SqlDbType.Int, 4),
									new SqlParameter("@TyLeQuyDoi4", SqlDbType.Float, 8)};
			return prams;
		}
		#endregion
	}
}
