/*
 * Reads and writes MatHang_GiaEntity rows through SQL Server stored procedures, using SqlHelper
 * calls against SqlHelper.SQLConnectionString. Reading methods either turn each result row into an
 * entity by column positions 0 to 12 or return the raw DataSet. SaveMatHang_Gia picks insert or
 * update from the key, builds its parameter array with GetInsertParameters or GetUpdateParameters,
 * and copies output values back into the entity. The class holds only constant procedure names, so
 * its calls do not depend on one another's order.
 */
using System;
using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.Common;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
namespace BRAMETO.SQLServerDAL
{	
	public class MatHang_GiaDAO:IMatHang_Gia
	{
		/// <summary>
		/// Each constant names the stored procedure that one method runs, so renaming a procedure
		/// in the database means changing the matching string here.
		/// </summary>
		private const string SQL_MatHang_Gia_INSERT="[dbo].usp_InsertMatHang_Gia";
		private const string SQL_MatHang_Gia_UPDATE="[dbo].usp_UpdateMatHang_Gia";
		private const string SQL_MatHang_Gia_DELETE="[dbo].usp_DeleteMatHang_Gia";
		private const string SQL_MatHang_Gia_SELECT="[dbo].usp_SelectMatHang_Gia";
		private const string SQL_MatHang_Gia_SELECT_ALL="[dbo].usp_SelectMatHang_GiasAll";
		private const string SQL_MatHang_Gia_SELECT_DYNAMIC="[dbo].usp_SelectMatHang_GiasDynamic";
		private const string SQL_MatHang_Gia_DELETE_DYNAMIC="[dbo].usp_DeleteMatHang_GiasDynamic";
		private const string SQL_MatHang_Gia_SELECT_BY_MAMH = "[dbo].[usp_SelectMatHang_GiasByMaMH]";
		#region Implement Methods
		/// <summary>
		/// Runs the select-all procedure with no parameters and builds one entity per row until the
		/// reader is exhausted; an empty result gives an empty list, not null.
		/// </summary>
		public IList<MatHang_GiaEntity> SelectAll()
		{
			IList<MatHang_GiaEntity> listToReturn=new List<MatHang_GiaEntity>();
			using (SqlDataReader rd=SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_MatHang_Gia_SELECT_ALL,(SqlParameter[])null))
			{
				while(rd.Read())
				{
					MatHang_GiaEntity entity=new MatHang_GiaEntity();
					// Columns are read by position, so the procedure must return them in this
					// order and with matching SQL types: bigint for GetInt64, int for GetInt32,
					// float for GetDouble and datetime for GetDateTime. A NULL column is skipped,
					// and its property keeps its default.
					if (!rd.IsDBNull(0)) entity.MaMHGia=rd.GetInt64(0);
                     if (!rd.IsDBNull(1)) entity.MaMH=rd.GetInt64(1);
                     if (!rd.IsDBNull(2)) entity.MaGia=rd.GetInt32(2);
                     if (!rd.IsDBNull(3)) entity.MaTienTe=rd.GetInt32(3);
                     if (!rd.IsDBNull(4)) entity.Gia=rd.GetDouble(4);
                     if (!rd.IsDBNull(5)) entity.GiaQuyDoi=rd.GetDouble(5);
                     if (!rd.IsDBNull(6)) entity.MaNguoiTao=rd.GetInt32(6);
                     if (!rd.IsDBNull(7)) entity.NgayTao=rd.GetDateTime(7);
                     if (!rd.IsDBNull(8)) entity.MaNguoiSua=rd.GetInt32(8);
                     if (!rd.IsDBNull(9)) entity.NgaySua=rd.GetDateTime(9);
                     if (!rd.IsDBNull(10)) entity.GiaQuyDoi2=rd.GetDouble(10);
                     if (!rd.IsDBNull(11)) entity.GiaQuyDoi3=rd.GetDouble(11);
                     if (!rd.IsDBNull(12)) entity.GiaQuyDoi4=rd.GetDouble(12);

				    listToReturn.Add(entity);
				}
			}
			return listToReturn;
		}
		/// <summary>
		/// Same row mapping as SelectAll, but the filter and sort text go to the dynamic procedure
		/// as parameters; what is done with that text is decided in the database, not here.
		/// </summary>
		public IList<MatHang_GiaEntity> SelectByCondition(string whereClause,string orderBy)
		{
			IList<MatHang_GiaEntity> listToReturn=new List<MatHang_GiaEntity>();
			// With a declared size, SqlClient sends at most 500 characters of the filter and 250
			// of the sort text, so longer values are cut off.
			SqlParameter[] parameters=new SqlParameter[]{
				new SqlParameter("@WhereCondition",SqlDbType.NVarChar,500),
				new SqlParameter("@OrderByExpression",SqlDbType.NVarChar,250)};
			parameters[0].Value=whereClause;
			parameters[1].Value=orderBy;
			using (SqlDataReader rd=SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_MatHang_Gia_SELECT_DYNAMIC,parameters))
			{
				while(rd.Read())
				{
					MatHang_GiaEntity entity=new MatHang_GiaEntity();
					// Same column positions and types as SelectAll; a change to the column order
					// has to be made in all three mappings in this class.
					if (!rd.IsDBNull(0)) entity.MaMHGia=rd.GetInt64(0);
                     if (!rd.IsDBNull(1)) entity.MaMH=rd.GetInt64(1);
                     if (!rd.IsDBNull(2)) entity.MaGia=rd.GetInt32(2);
                     if (!rd.IsDBNull(3)) entity.MaTienTe=rd.GetInt32(3);
                     if (!rd.IsDBNull(4)) entity.Gia=rd.GetDouble(4);
                     if (!rd.IsDBNull(5)) entity.GiaQuyDoi=rd.GetDouble(5);
                     if (!rd.IsDBNull(6)) entity.MaNguoiTao=rd.GetInt32(6);
                     if (!rd.IsDBNull(7)) entity.NgayTao=rd.GetDateTime(7);
                     if (!rd.IsDBNull(8)) entity.MaNguoiSua=rd.GetInt32(8);
                     if (!rd.IsDBNull(9)) entity.NgaySua=rd.GetDateTime(9);
                     if (!rd.IsDBNull(10)) entity.GiaQuyDoi2=rd.GetDouble(10);
                     if (!rd.IsDBNull(11)) entity.GiaQuyDoi3=rd.GetDouble(11);
                     if (!rd.IsDBNull(12)) entity.GiaQuyDoi4=rd.GetDouble(12);

					listToReturn.Add(entity);
				}
			}
			return listToReturn;
		}
		
		/// <summary>
		/// Runs the same dynamic procedure as SelectByCondition but returns the DataSet from
		/// SqlHelper.ExecuteDataset unmapped, with the columns as the procedure returns them.
		/// </summary>
		public DataSet SelectTableByCondition(string whereClause,string orderBy)
		{
			SqlParameter[] parameters=new SqlParameter[]{
				new SqlParameter("@WhereCondition",SqlDbType.NVarChar,500),
				new SqlParameter("@OrderByExpression",SqlDbType.NVarChar,250)};
			parameters[0].Value=whereClause;
			parameters[1].Value=orderBy;
			DataSet dsToReturn=SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_MatHang_Gia_SELECT_DYNAMIC,parameters);
			return dsToReturn;
		}
		
		/// <summary>
		/// Reads at most the first row. If the key matches nothing, the result is a new entity
		/// whose MaMHGia is still 0, so a miss shows up as that value rather than as null.
		/// </summary>
		public MatHang_GiaEntity GetMatHang_Gia(long maMHGia)
		{
			MatHang_GiaEntity entityToReturn=new MatHang_GiaEntity();
			SqlParameter[] parameters=new SqlParameter[]{
				new SqlParameter("@MaMHGia",SqlDbType.BigInt)};
			parameters[0].Value=maMHGia;
			using (SqlDataReader rd=SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_MatHang_Gia_SELECT,parameters))
			{
				if (rd.Read())
				{
					if (!rd.IsDBNull(0)) entityToReturn.MaMHGia=rd.GetInt64(0);
                     if (!rd.IsDBNull(1)) entityToReturn.MaMH=rd.GetInt64(1);
                     if (!rd.IsDBNull(2)) entityToReturn.MaGia=rd.GetInt32(2);
                     if (!rd.IsDBNull(3)) entityToReturn.MaTienTe=rd.GetInt32(3);
                     if (!rd.IsDBNull(4)) entityToReturn.Gia=rd.GetDouble(4);
                     if (!rd.IsDBNull(5)) entityToReturn.GiaQuyDoi=rd.GetDouble(5);
                     if (!rd.IsDBNull(6)) entityToReturn.MaNguoiTao=rd.GetInt32(6);
                     if (!rd.IsDBNull(7)) entityToReturn.NgayTao=rd.GetDateTime(7);
                     if (!rd.IsDBNull(8)) entityToReturn.MaNguoiSua=rd.GetInt32(8);
                     if (!rd.IsDBNull(9)) entityToReturn.NgaySua=rd.GetDateTime(9);
                     if (!rd.IsDBNull(10)) entityToReturn.GiaQuyDoi2=rd.GetDouble(10);
                     if (!rd.IsDBNull(11)) entityToReturn.GiaQuyDoi3=rd.GetDouble(11);
                     if (!rd.IsDBNull(12)) entityToReturn.GiaQuyDoi4=rd.GetDouble(12);
				}
			}
			return entityToReturn;
		}
		
		/// <summary>
		/// Sends the key to the delete procedure and returns nothing, so a key with no matching row
		/// is not reported.
		/// </summary>
		public void DeleteMatHang_Gia(long maMHGia)
		{
			SqlParameter[] parameters=new SqlParameter[]{
				new SqlParameter("@MaMHGia",SqlDbType.BigInt)};
			parameters[0].Value=maMHGia;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_MatHang_Gia_DELETE,parameters);
		}
		
		/// <summary>
		/// Passes the filter text, cut to 500 characters, to the dynamic delete procedure; which
		/// rows are removed is decided entirely by that text.
		/// </summary>
		public void DeleteMatHang_GiaByCondition(string whereClause)
		{
			SqlParameter[] parameters=new SqlParameter[]{
				new SqlParameter("@WhereCondition",SqlDbType.NVarChar,500)};
			parameters[0].Value=whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_MatHang_Gia_DELETE_DYNAMIC,parameters);
		}
		
		/// <summary>
		/// Chooses insert or update from MaMHGia and returns the entity after filling in values the
		/// procedure sends back. For example, an entity with MaMHGia 0 is inserted and comes back
		/// carrying the new key, while one with MaMHGia 15 updates key 15 and only its NgaySua
		/// changes.
		/// </summary>
		public MatHang_GiaEntity SaveMatHang_Gia(MatHang_GiaEntity entity)
		{
			MatHang_GiaEntity entityToReturn=entity;
			
			if (entity.MaMHGia==0)
			{
				//Insert a new entity
				SqlParameter[] parameters=GetInsertParameters();
				// These indexes must line up with the order in GetInsertParameters. Indexes 0 to
				// 5, 7 and 9 to 11 are inputs, while 6 (NgayTao), 8 (NgaySua) and 12 (MaMHGia) are
				// outputs set by the procedure.
				parameters[0].Value=entity.MaMH;
				parameters[1].Value=entity.MaGia;
				parameters[2].Value=entity.MaTienTe;
				parameters[3].Value=entity.Gia;
				parameters[4].Value=entity.GiaQuyDoi;
				parameters[5].Value=entity.MaNguoiTao;
				parameters[6].Direction=ParameterDirection.Output;
				parameters[7].Value=entity.MaNguoiSua;
				parameters[8].Direction=ParameterDirection.Output;
				parameters[9].Value=entity.GiaQuyDoi2;
				parameters[10].Value=entity.GiaQuyDoi3;
				parameters[11].Value=entity.GiaQuyDoi4;
				parameters[12].Direction=ParameterDirection.Output;
				
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_MatHang_Gia_INSERT,parameters);
				// Output values are read only after ExecuteNonQuery returns; the casts expect the
				// procedure to have set a datetime for both times and a bigint key.
				entityToReturn.NgayTao=(DateTime)parameters[6].Value;
				entityToReturn.NgaySua=(DateTime)parameters[8].Value;
				entityToReturn.MaMHGia=(long)parameters[12].Value;
			}
			else
			{
				//Update an existing entity
				SqlParameter[] parameters=GetUpdateParameters();
				// Order follows GetUpdateParameters: the key comes first, NgayTao is not sent, and
				// only index 8 (NgaySua) comes back as an output.
				parameters[0].Value=entity.MaMHGia;
				parameters[1].Value=entity.MaMH;
				parameters[2].Value=entity.MaGia;
				parameters[3].Value=entity.MaTienTe;
				parameters[4].Value=entity.Gia;
				parameters[5].Value=entity.GiaQuyDoi;
				parameters[6].Value=entity.MaNguoiTao;
				parameters[7].Value=entity.MaNguoiSua;
				parameters[8].Direction=ParameterDirection.Output;
				parameters[9].Value=entity.GiaQuyDoi2;
				parameters[10].Value=entity.GiaQuyDoi3;
				parameters[11].Value=entity.GiaQuyDoi4;
				
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_MatHang_Gia_UPDATE,parameters);
				// Only the edit time is refreshed; NgayTao and the key stay as the caller passed
				// them.
				entityToReturn.NgaySua=(DateTime)parameters[8].Value;
			}
			return entityToReturn;
		}
		#endregion
		
		#region Helper Methods
		private static SqlParameter[] GetInsertParameters()
		{
			    SqlParameter[] parameters=new SqlParameter[]{
					new SqlParameter("@MaMH",SqlDbType.BigInt,8),
					new SqlParameter("@MaGia",SqlDbType.Int,4),
					new SqlParameter("@MaTienTe",SqlDbType.Int,4),
					new SqlParameter("@Gia",SqlDbType.Float,8),
					new SqlParameter("@GiaQuyDoi",SqlDbType.Float,8),
					new SqlParameter("@MaNguoiTao",SqlDbType.Int,4),
					new SqlParameter("@NgayTao",SqlDbType.DateTime,8),
					new SqlParameter("@MaNguoiSua",SqlDbType.Int,4),
					new SqlParameter("@NgaySua",SqlDbType.DateTime,8),
					new SqlParameter("@GiaQuyDoi2",SqlDbType.Float,8),
					new SqlParameter("@GiaQuyDoi3",SqlDbType.Float,8),
					new SqlParameter("@GiaQuyDoi4",SqlDbType.Float,8),
					new SqlParameter("@MaMHGia",SqlDbType.BigInt,8)};
			    return parameters;
	    }
		
		private static SqlParameter[] GetUpdateParameters()
		{
			    SqlParameter[] parameters=new SqlParameter[]{
					new SqlParameter("@MaMHGia",SqlDbType.BigInt,8),
					new SqlParameter("@MaMH",SqlDbType.BigInt,8),
					new SqlParameter("@MaGia",SqlDbType.Int,4),
					new SqlParameter("@MaTienTe",SqlDbType.Int,4),
					new SqlParameter("@Gia",SqlDbType.Float,8),
					new SqlParameter("@GiaQuyDoi",SqlDbType.Float,8),
					new SqlParameter("@MaNguoiTao",SqlDbType.Int,4),
					new SqlParameter("@MaNguoiSua",SqlDbType.Int,4),
					new SqlParameter("@NgaySua",SqlDbType.DateTime,8),
					new SqlParameter("@GiaQuyDoi2",SqlDbType.Float,8),
					new SqlParameter("@GiaQuyDoi3",SqlDbType.Float,8),
					new SqlParameter("@GiaQuyDoi4",SqlDbType.Float,8)};
			    return parameters;
	    }
		
		#endregion
		#region L?y c?u h?ng theo mã m?t hàng
		/// <summary>
		/// Returns the raw DataSet of the by-MaMH procedure without mapping it to entities; the
		/// argument is sent as bigint.
		/// </summary>
		public DataSet SelectMatHang_GiasByMaMH(long maMH)
		{
			SqlParameter[] parameters=new SqlParameter[]{
				new SqlParameter("@MaMH",SqlDbType.BigInt)};			
			 parameters[0].Value=maMH;			
			DataSet dsToReturn=SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_MatHang_Gia_SELECT_BY_MAMH,parameters);
			return dsToReturn;
		}
		#endregion
	}
}
