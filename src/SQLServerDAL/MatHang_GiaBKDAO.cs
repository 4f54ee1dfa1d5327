/*
 * Maps MatHang_GiaBKEntity objects to and from the database, using only the stored procedures
 * named in the constants and calling each one through SqlHelper. The select methods read each row
 * by column position, so every select procedure must return the fourteen columns in the order and
 * SQL types the readers expect. The DataSet variant hands back the same dynamic result without any
 * mapping. SaveMatHang_GiaBK uses the key value to choose between insert and update, and then
 * copies the values the server set back onto the entity it was given. The private parameter
 * builders fix the positions that the save method fills by index, so the two must change together.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Collections.Generic;
using BRAMETO.Common;

using BRAMETO.Entity;
using BRAMETO.IDAL;

using BRAMETO.Common;

namespace BRAMETO.SQLServerDAL
{
    /// <summary>
    /// Every method passes the connection string rather than a connection or transaction object, so
    /// callers cannot group several of these calls into one transaction through this class.
    /// </summary>
    public class MatHang_GiaBKDAO : IMatHang_GiaBK
    {
		#region Stored Procedure Names
		
        /// <summary>
        /// Each method passes one of these names with CommandType.StoredProcedure, so renaming a
        /// procedure in the database means changing the matching constant here.
        /// </summary>
        private const String SQL_MatHang_GiaBK_INSERT = "[dbo].usp_InsertMatHang_GiaBK";
        private const String SQL_MatHang_GiaBK_UPDATE = "[dbo].usp_UpdateMatHang_GiaBK";
        private const String SQL_MatHang_GiaBK_DELETE = "[dbo].usp_DeleteMatHang_GiaBK";
        private const String SQL_MatHang_GiaBK_SELECT = "[dbo].usp_SelectMatHang_GiaBK";
        private const String SQL_MatHang_GiaBK_SELECT_ALL = "[dbo].usp_SelectMatHang_GiaBKsAll";
        /// <summary>
        /// This one procedure serves both SelectByCondition and SelectTableByCondition and receives
        /// a filter text and an order text as parameters.
        /// </summary>
        private const String SQL_MatHang_GiaBK_SELECT_DYNAMIC = "[dbo].usp_SelectMatHang_GiaBKsDynamic";
        /// <summary>
        /// This procedure takes only a filter text; the procedure decides from that text which rows
        /// are removed.
        /// </summary>
        private const String SQL_MatHang_GiaBK_DELETE_DYNAMIC = "[dbo].usp_DeleteMatHang_GiaBKsDynamic";

    
		#endregion
		#region Base Method

		#region SelectAll
        /// <summary>
        /// Builds one new entity per row, in the order the procedure returns the rows; an empty
        /// result gives an empty list, never null.
        /// </summary>
        public IList<MatHang_GiaBKEntity> SelectAll()
        {
            IList<MatHang_GiaBKEntity> lstMatHang_GiaBKEntity = new List<MatHang_GiaBKEntity>();

            // No parameters are passed (null), and the using block disposes the reader when
            // reading ends or an exception escapes.
            using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_GiaBK_SELECT_ALL, null))
            {
                while (rdr.Read())
                {
					MatHang_GiaBKEntity MatHang_GiaBKEntity = new MatHang_GiaBKEntity();
					
				    // Columns are read by position, 0 through 13. A NULL column leaves the
				    // property at whatever the entity's constructor set. A column whose SQL type
				    // does not match the Get call throws InvalidCastException, for example an int
				    // column where GetInt64 expects bigint.
				    if (!rdr.IsDBNull(0)) MatHang_GiaBKEntity.MaMHGiaBK = rdr.GetInt64(0);
				    if (!rdr.IsDBNull(1)) MatHang_GiaBKEntity.MaMH = rdr.GetInt64(1);
				    if (!rdr.IsDBNull(2)) MatHang_GiaBKEntity.MaGia = rdr.GetInt32(2);
				    if (!rdr.IsDBNull(3)) MatHang_GiaBKEntity.MaTienTe = rdr.GetInt32(3);
				    if (!rdr.IsDBNull(4)) MatHang_GiaBKEntity.Gia = rdr.GetDouble(4);
				    if (!rdr.IsDBNull(5)) MatHang_GiaBKEntity.GiaQuyDoi = rdr.GetDouble(5);
				    if (!rdr.IsDBNull(6)) MatHang_GiaBKEntity.MaNguoiTao = rdr.GetInt32(6);
				    if (!rdr.IsDBNull(7)) MatHang_GiaBKEntity.NgayTao = rdr.GetDateTime(7);
				    if (!rdr.IsDBNull(8)) MatHang_GiaBKEntity.MaNguoiSua = rdr.GetInt32(8);
				    if (!rdr.IsDBNull(9)) MatHang_GiaBKEntity.NgaySua = rdr.GetDateTime(9);
				    if (!rdr.IsDBNull(10)) MatHang_GiaBKEntity.GiaQuyDoi2 = rdr.GetDouble(10);
				    if (!rdr.IsDBNull(11)) MatHang_GiaBKEntity.GiaQuyDoi3 = rdr.GetDouble(11);
				    if (!rdr.IsDBNull(12)) MatHang_GiaBKEntity.GiaQuyDoi4 = rdr.GetDouble(12);
				    if (!rdr.IsDBNull(13)) MatHang_GiaBKEntity.Nam = rdr.GetInt32(13);

				    lstMatHang_GiaBKEntity.Add(MatHang_GiaBKEntity);
                }
            }

            return lstMatHang_GiaBKEntity;
        }
		#endregion

        #region SelectByCondition
        /// <summary>
        /// Sends whereClause and orderBy to the dynamic procedure and maps the rows exactly as
        /// SelectAll does. The mapping block is repeated here and in GetMatHang_GiaBK, so a column
        /// added to the procedures must be read in all three places.
        /// </summary>
        public IList<MatHang_GiaBKEntity> SelectByCondition(String whereClause, String orderBy)
        {
            IList<MatHang_GiaBKEntity> lstMatHang_GiaBKEntity = new List<MatHang_GiaBKEntity>();

            // The declared sizes, 500 and 250 characters, cap how much of each string is sent to
            // the procedure.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
            };

            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;

            using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_GiaBK_SELECT_DYNAMIC, parameters))
            {
                while (rdr.Read())
                {
					MatHang_GiaBKEntity MatHang_GiaBKEntity = new MatHang_GiaBKEntity();
					
				    // Same layout as SelectAll: position 0 is MaMHGiaBK as bigint and position 13
				    // is Nam as int.
				    if (!rdr.IsDBNull(0)) MatHang_GiaBKEntity.MaMHGiaBK = rdr.GetInt64(0);
				    if (!rdr.IsDBNull(1)) MatHang_GiaBKEntity.MaMH = rdr.GetInt64(1);
				    if (!rdr.IsDBNull(2)) MatHang_GiaBKEntity.MaGia = rdr.GetInt32(2);
				    if (!rdr.IsDBNull(3)) MatHang_GiaBKEntity.MaTienTe = rdr.GetInt32(3);
				    if (!rdr.IsDBNull(4)) MatHang_GiaBKEntity.Gia = rdr.GetDouble(4);
				    if (!rdr.IsDBNull(5)) MatHang_GiaBKEntity.GiaQuyDoi = rdr.GetDouble(5);
				    if (!rdr.IsDBNull(6)) MatHang_GiaBKEntity.MaNguoiTao = rdr.GetInt32(6);
				    if (!rdr.IsDBNull(7)) MatHang_GiaBKEntity.NgayTao = rdr.GetDateTime(7);
				    if (!rdr.IsDBNull(8)) MatHang_GiaBKEntity.MaNguoiSua = rdr.GetInt32(8);
				    if (!rdr.IsDBNull(9)) MatHang_GiaBKEntity.NgaySua = rdr.GetDateTime(9);
				    if (!rdr.IsDBNull(10)) MatHang_GiaBKEntity.GiaQuyDoi2 = rdr.GetDouble(10);
				    if (!rdr.IsDBNull(11)) MatHang_GiaBKEntity.GiaQuyDoi3 = rdr.GetDouble(11);
				    if (!rdr.IsDBNull(12)) MatHang_GiaBKEntity.GiaQuyDoi4 = rdr.GetDouble(12);
				    if (!rdr.IsDBNull(13)) MatHang_GiaBKEntity.Nam = rdr.GetInt32(13);

				    lstMatHang_GiaBKEntity.Add(MatHang_GiaBKEntity);
                }
            }

            return lstMatHang_GiaBKEntity;
        }
		#endregion

		#region SelectTableByCondition
        /// <summary>
        /// Returns the dynamic select result as a DataSet instead of entities, so column names and
        /// types come straight from the procedure and no NULL handling or ordinal mapping happens
        /// here.
        /// </summary>
        public DataSet SelectTableByCondition(String whereClause, String orderBy)
        {
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
            };

            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;

            DataSet dts = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_GiaBK_SELECT_DYNAMIC, parameters);
            return dts;
        }
		#endregion

		#region LoadEntity
        /// <summary>
        /// Loads one row by key. When the procedure returns no row, the caller still gets a new
        /// entity holding its constructor defaults rather than null.
        /// </summary>
        public MatHang_GiaBKEntity GetMatHang_GiaBK(Int64 maMHGiaBK)
        {
            MatHang_GiaBKEntity entity = new MatHang_GiaBKEntity();

            SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@MaMHGiaBK", SqlDbType.BigInt)
			};

            parameters[0].Value = maMHGiaBK;

            using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_GiaBK_SELECT, parameters))
            {
                // This uses if, not while, so only the first row is mapped and any further rows
                // are ignored.
                if (rdr.Read())
                {
                    if (!rdr.IsDBNull(0)) entity.MaMHGiaBK = rdr.GetInt64(0);
                    if (!rdr.IsDBNull(1)) entity.MaMH = rdr.GetInt64(1);
                    if (!rdr.IsDBNull(2)) entity.MaGia = rdr.GetInt32(2);
                    if (!rdr.IsDBNull(3)) entity.MaTienTe = rdr.GetInt32(3);
                    if (!rdr.IsDBNull(4)) entity.Gia = rdr.GetDouble(4);
                    if (!rdr.IsDBNull(5)) entity.GiaQuyDoi = rdr.GetDouble(5);
                    if (!rdr.IsDBNull(6)) entity.MaNguoiTao = rdr.GetInt32(6);
                    if (!rdr.IsDBNull(7)) entity.NgayTao = rdr.GetDateTime(7);
                    if (!rdr.IsDBNull(8)) entity.MaNguoiSua = rdr.GetInt32(8);
                    if (!rdr.IsDBNull(9)) entity.NgaySua = rdr.GetDateTime(9);
                    if (!rdr.IsDBNull(10)) entity.GiaQuyDoi2 = rdr.GetDouble(10);
                    if (!rdr.IsDBNull(11)) entity.GiaQuyDoi3 = rdr.GetDouble(11);
                    if (!rdr.IsDBNull(12)) entity.GiaQuyDoi4 = rdr.GetDouble(12);
                    if (!rdr.IsDBNull(13)) entity.Nam = rdr.GetInt32(13);
                }
            }

            return entity;
        }
		#endregion

        #region DeleteMatHang_GiaBK
        /// <summary>
        /// Deletes by key through the delete procedure; nothing is returned, so the caller is not
        /// told whether a row matched.
        /// </summary>
        public void DeleteMatHang_GiaBK(Int64 maMHGiaBK)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@MaMHGiaBK", SqlDbType.BigInt)
			};

            parameters[0].Value = maMHGiaBK;

            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_GiaBK_DELETE, parameters);
        }
		#endregion

		#region DeleteMatHang_GiaBKByCondition
        /// <summary>
        /// Sends whereClause, up to 500 characters, to the dynamic delete procedure, which decides
        /// from that text which rows go.
        /// </summary>
        public void DeleteMatHang_GiaBKByCondition(String whereClause)
        {
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
            };

            parameters[0].Value = whereClause;

            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_GiaBK_DELETE_DYNAMIC, parameters);
        }
        #endregion

		#region SaveMatHang_GiaBK
        /// <summary>
        /// Lưu đối tượng MatHang_GiaBKEntity xuống database (cả insert và update)
        /// </summary>
        public MatHang_GiaBKEntity SaveMatHang_GiaBK(MatHang_GiaBKEntity entity)
        {
            // retEntity is the same object as entity, not a copy, so the output values written
            // below also change the caller's instance.
            MatHang_GiaBKEntity retEntity = entity;
			
			SqlParameter[] parameters;

			// A key of 0 means a new row: the insert path sends no key and reads the generated key
			// back, while any other value updates that row. Example: an entity with MaMHGiaBK 0
			// goes to the insert procedure and comes back holding the key the procedure placed in
			// output parameter 13.
			if (entity.MaMHGiaBK == 0)
            {
                // These indexes follow the order built by GetInsertParameters: 0 is @MaMH, 6 and 8
                // are the date outputs, and 13 is the key output. Reordering that array without
                // changing these indexes sends values to the wrong parameters.
                parameters = GetInsertParameters();
                parameters[0].Value = entity.MaMH;
                parameters[1].Value = entity.MaGia;
                parameters[2].Value = entity.MaTienTe;
                parameters[3].Value = entity.Gia;
                parameters[4].Value = entity.GiaQuyDoi;
                parameters[5].Value = entity.MaNguoiTao;
                // NgayTao and NgaySua are not taken from the entity on insert; the procedure
                // supplies them through these output parameters.
                parameters[6].Direction = ParameterDirection.Output;
                parameters[7].Value = entity.MaNguoiSua;
                parameters[8].Direction = ParameterDirection.Output;
                parameters[9].Value = entity.GiaQuyDoi2;
                parameters[10].Value = entity.GiaQuyDoi3;
                parameters[11].Value = entity.GiaQuyDoi4;
                parameters[12].Value = entity.Nam;
                parameters[13].Direction = ParameterDirection.Output;

				 SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_GiaBK_INSERT, parameters);

                // The outputs are read only after ExecuteNonQuery returns. The procedure must set
                // all three, because an unset output comes back as DBNull and these casts would
                // then throw; @MaMHGiaBK must also come back as bigint to unbox as Int64.
                retEntity.NgayTao = (System.DateTime)parameters[6].Value;
                retEntity.NgaySua = (System.DateTime)parameters[8].Value;
                retEntity.MaMHGiaBK = (Int64)parameters[13].Value;
            }
            else
            {
				// The update array puts the key first and has no @NgayTao, so an update neither
				// sends nor refreshes the creation date; index 8 is the @NgaySua output.
				parameters = GetUpdateParameters();
                parameters[0].Value = entity.MaMHGiaBK;
                parameters[1].Value = entity.MaMH;
                parameters[2].Value = entity.MaGia;
                parameters[3].Value = entity.MaTienTe;
                parameters[4].Value = entity.Gia;
                parameters[5].Value = entity.GiaQuyDoi;
                parameters[6].Value = entity.MaNguoiTao;
                parameters[7].Value = entity.MaNguoiSua;
                parameters[8].Direction = ParameterDirection.Output;
                parameters[9].Value = entity.GiaQuyDoi2;
                parameters[10].Value = entity.GiaQuyDoi3;
                parameters[11].Value = entity.GiaQuyDoi4;
                parameters[12].Value = entity.Nam;

                 SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_MatHang_GiaBK_UPDATE, parameters);

                // Only NgaySua is refreshed on update; every other field keeps the value the
                // caller sent.
                retEntity.NgaySua = (System.DateTime)parameters[8].Value;
            }
            
			return retEntity;
        }
		#endregion

		#region Method Private

        /// <summary>
        /// Builds a fresh array on each call, so every save gets its own parameter objects.
        /// SaveMatHang_GiaBK relies on the order of this array for its index assignments. The sizes
        /// given for fixed-length types such as BigInt and Float do not limit their values.
        /// </summary>
        private static SqlParameter[] GetInsertParameters()
        {
            SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@MaMH", SqlDbType.BigInt, 8),
				new SqlParameter("@MaGia", SqlDbType.Int, 4),
				new SqlParameter("@MaTienTe", SqlDbType.Int, 4),
				new SqlParameter("@Gia", SqlDbType.Float, 8),
				new SqlParameter("@GiaQuyDoi", SqlDbType.Float, 8),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@GiaQuyDoi2", SqlDbType.Float, 8),
				new SqlParameter("@GiaQuyDoi3", SqlDbType.Float, 8),
				new SqlParameter("@GiaQuyDoi4", SqlDbType.Float, 8),
				new SqlParameter("@Nam", SqlDbType.Int, 4),
				new SqlParameter("@MaMHGiaBK", SqlDbType.BigInt, 8)
			};

            return parameters;
        }

        private static SqlParameter[] GetUpdateParameters()
        {
            SqlParameter[] parameters = new SqlParameter[] {
			    new SqlParameter("@MaMHGiaBK", SqlDbType.BigInt, 8),
				new SqlParameter("@MaMH", SqlDbType.BigInt, 8),
				new SqlParameter("@MaGia", SqlDbType.Int, 4),
				new SqlParameter("@MaTienTe", SqlDbType.Int, 4),
				new SqlParameter("@Gia", SqlDbType.Float, 8),
				new SqlParameter("@GiaQuyDoi", SqlDbType.Float, 8),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@GiaQuyDoi2", SqlDbType.Float, 8),
				new SqlParameter("@GiaQuyDoi3", SqlDbType.Float, 8),
				new SqlParameter("@GiaQuyDoi4", SqlDbType.Float, 8),
				new SqlParameter("@Nam", SqlDbType.Int, 4)
			};

            return parameters;
        }
		#endregion
   
		#endregion
    }
}
