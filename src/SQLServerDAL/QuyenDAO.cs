/*
 * Maps QuyenEntity objects to and from SQL Server through seven stored procedures, each run via
 * SqlHelper against SqlHelper.SQLConnectionString. The read methods fill each entity by column
 * position, so the procedures must return columns in the order MaQuyen, TenQuyen, TenForm,
 * TenButton, MaModule, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua. SaveQuyen chooses insert or
 * update from MaQuyen, then copies server-set dates and the generated ID back from output
 * parameters. No state is kept between calls, and every method creates its own parameter array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BRAMETO.Entity;
using System.Data;
using System.Data.SqlClient;
using BRAMETO.Common;
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL
{
	public class QuyenDAO : IQuyen
	{
        #region SQL Statements
        /// <summary>
        /// These are executed with CommandType.StoredProcedure, so they must stay procedure names,
        /// not SQL text. The Dynamic pair takes a condition string built by the caller.
        /// </summary>
        private const string SQL_Quyen_INSERT = "[dbo].usp_InsertQuyen";
		private const string SQL_Quyen_UPDATE = "[dbo].usp_UpdateQuyen";
		private const string SQL_Quyen_DELETE  = "[dbo].usp_DeleteQuyen";
		private const string SQL_Quyen_SELECT = "[dbo].usp_SelectQuyen";
		private const string SQL_Quyen_SELECT_ALL = "[dbo].usp_SelectQuyensAll";
		private const string SQL_Quyen_SELECT_DYNAMIC = "[dbo].usp_SelectQuyensDynamic";
		private const string SQL_Quyen_DELETE_DYNAMIC = "[dbo].usp_DeleteQuyensDynamic";
		#endregion
		#region IQuyen Members

		/// <summary>
		/// Selects all Quyen
		/// </summary>
		/// <returns>A List of Quyen</returns>
        public IList<QuyenEntity> SelectAll()
		{
            IList<QuyenEntity> resultCollection = new List<QuyenEntity>();
            // The null cast selects the SqlParameter[] overload. The using block closes the reader
            // even if mapping a row throws.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Quyen_SELECT_ALL, (SqlParameter[])null))
			{
				while (reader.Read())
				{
					QuyenEntity entity = new QuyenEntity();
					// Ordinals 0 to 8 must match the procedure's column order. A DBNull column is
					// skipped, so that property keeps its default rather than making GetString or
					// GetInt32 throw.
					if (!reader.IsDBNull(0)) entity.MaQuyen = reader.GetInt32(0);
					if (!reader.IsDBNull(1)) entity.TenQuyen = reader.GetString(1);
					if (!reader.IsDBNull(2)) entity.TenForm = reader.GetString(2);
					if (!reader.IsDBNull(3)) entity.TenButton = reader.GetString(3);
					if (!reader.IsDBNull(4)) entity.MaModule = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) entity.MaNguoiTao = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) entity.NgayTao = reader.GetDateTime(6);
					if (!reader.IsDBNull(7)) entity.MaNguoiSua = reader.GetInt32(7);
					if (!reader.IsDBNull(8)) entity.NgaySua = reader.GetDateTime(8);
					resultCollection.Add(entity);
				}
			}
			return resultCollection;
		}

        /// <summary>
        /// Selects all Quyen By Where condition and order by
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="orderBy"></param>
        /// <returns>A List of Quyen</returns>
        public IList<QuyenEntity> SelectByCondition(string whereClause, string orderBy)
		{
            IList<QuyenEntity> resultCollection = new List<QuyenEntity>();
			// The condition is limited to 500 characters and the ordering to 250; SqlParameter
			// truncates longer strings to those sizes.
			SqlParameter[] parameters = new SqlParameter[] 
			{
  			new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
			new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};

			parameters[0].Value = whereClause;
			parameters[1].Value = orderBy;
            // Same enum as CommandType elsewhere in this class, written with its full namespace.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, System.Data.CommandType.StoredProcedure, SQL_Quyen_SELECT_DYNAMIC, parameters))
			{
				while (reader.Read())
				{
					QuyenEntity entity = new QuyenEntity();
					if (!reader.IsDBNull(0)) entity.MaQuyen = reader.GetInt32(0);
					if (!reader.IsDBNull(1)) entity.TenQuyen = reader.GetString(1);
					if (!reader.IsDBNull(2)) entity.TenForm = reader.GetString(2);
					if (!reader.IsDBNull(3)) entity.TenButton = reader.GetString(3);
					if (!reader.IsDBNull(4)) entity.MaModule = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) entity.MaNguoiTao = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) entity.NgayTao = reader.GetDateTime(6);
					if (!reader.IsDBNull(7)) entity.MaNguoiSua = reader.GetInt32(7);
					if (!reader.IsDBNull(8)) entity.NgaySua = reader.GetDateTime(8);
					resultCollection.Add(entity);
				}
			}
			return resultCollection;
		}

		/// <summary>
		/// Selects a DataSet of Quyen by Where condition and order by
		/// </summary>
		/// <param name="whereClause"></param>
		/// <param name="orderBy"></param>
		/// <returns>A Dataset of Quyen</returns>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			SqlParameter[] parameters = new SqlParameter[] 
			{
			new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
			new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};
			parameters[0].Value = whereClause;
			parameters[1].Value = orderBy;

      // Runs the same dynamic procedure as SelectByCondition but hands back a DataSet, so callers
      // read columns by name instead of getting QuyenEntity objects.
      DataSet resultData = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Quyen_SELECT_DYNAMIC, parameters);
			return resultData;
		}


		/// <summary>
		/// Select a QuyenEntity by Quyen ID
		/// </summary>
		/// <param name="maQuyen"></param>
		/// <returns></returns>
		public QuyenEntity GetQuyen(int maQuyen)
		{
			// Created up front, so a MaQuyen with no matching row yields an entity with every
			// field at its default, with MaQuyen 0, instead of null.
			QuyenEntity entity = new QuyenEntity();
			SqlParameter[] parameters = new SqlParameter[]
			{
			new SqlParameter("@MaQuyen", SqlDbType.Int)
			};

			parameters[0].Value = maQuyen;
      using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Quyen_SELECT, parameters))
			{
				// Reads the first row only; extra rows from the procedure are ignored.
				if (reader.Read())
				{
					if (!reader.IsDBNull(0)) entity.MaQuyen = reader.GetInt32(0);
					if (!reader.IsDBNull(1)) entity.TenQuyen = reader.GetString(1);
					if (!reader.IsDBNull(2)) entity.TenForm = reader.GetString(2);
					if (!reader.IsDBNull(3)) entity.TenButton = reader.GetString(3);
					if (!reader.IsDBNull(4)) entity.MaModule = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) entity.MaNguoiTao = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) entity.NgayTao = reader.GetDateTime(6);
					if (!reader.IsDBNull(7)) entity.MaNguoiSua = reader.GetInt32(7);
					if (!reader.IsDBNull(8)) entity.NgaySua = reader.GetDateTime(8);
				}
			}
			return entity;
		}

		/// <summary>
		/// Deletes a row from the Quyen table by Quyen ID
		/// </summary>
		/// <param name="maQuyen"></param>
		public void DeleteQuyen(int maQuyen)
		{
			SqlParameter[] parameters = new SqlParameter[]
			{
			new SqlParameter("@MaQuyen", SqlDbType.Int)
			};

			parameters[0].Value = maQuyen;
      SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Quyen_DELETE, parameters);
		}

        /// <summary>
        /// Deletes rows from the Quyen table by Where condition
        /// </summary>
        /// <param name="whereClause"></param>
        public void DeleteQuyenByCondition(string whereClause)
		{
			// Limited to 500 characters, matching the select methods. Which rows get removed is
			// decided by the stored procedure.
			SqlParameter[] parameters = new SqlParameter[]
			{
			new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
			};

			parameters[0].Value = whereClause;
      SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Quyen_DELETE_DYNAMIC, parameters);
		}
		
		/// <summary>
		/// Saves a row to the Quyen table.
		/// Returns new ID if primary key is identity.
		/// </summary>
		/// <param name="entity"></param>
		/// <returns>New ID if primary key is identity, submitted ID if otherwise.</returns>
		public QuyenEntity SaveQuyen(QuyenEntity entity)
		{
            QuyenEntity newEntity = entity;
			SqlParameter[] parameters;
			// MaQuyen 0 means insert: the entity goes through usp_InsertQuyen and MaQuyen is
			// replaced by the value the procedure outputs. Any other value, such as 7, updates
			// that row.
			if (entity.MaQuyen == 0)
			{
				parameters = GetInsertParameters();
		
				// Indexes 0 to 8 follow GetInsertParameters exactly, so both places must change
				// together.
				parameters[0].Value = entity.TenQuyen;
				parameters[1].Value = entity.TenForm;
				parameters[2].Value = entity.TenButton;
				parameters[3].Value = entity.MaModule;
				parameters[4].Value = entity.MaNguoiTao;
				// NgayTao, NgaySua and MaQuyen are outputs, so the entity's own dates are not
				// sent. The casts below require the procedure to set all three, since casting
				// DBNull to DateTime or int throws.
				parameters[5].Direction = ParameterDirection.Output;
				parameters[6].Value = entity.MaNguoiSua;
				parameters[7].Direction = ParameterDirection.Output;
				parameters[8].Direction = ParameterDirection.Output;

        SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Quyen_INSERT, parameters);

        newEntity.NgayTao = (DateTime)parameters[5].Value;
        newEntity.NgaySua = (DateTime)parameters[7].Value;
        newEntity.MaQuyen = (int)parameters[8].Value;
			}
			else
			{
				parameters = GetUpdateParameters();
		
				// The ID comes first here, and MaNguoiTao is sent again. Only NgaySua is read
				// back, so NgayTao keeps the value the caller's entity held.
				parameters[0].Value = entity.MaQuyen;
				parameters[1].Value = entity.TenQuyen;
				parameters[2].Value = entity.TenForm;
				parameters[3].Value = entity.TenButton;
				parameters[4].Value = entity.MaModule;
				parameters[5].Value = entity.MaNguoiTao;
				parameters[6].Value = entity.MaNguoiSua;
				parameters[7].Direction = ParameterDirection.Output;

        SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Quyen_UPDATE, parameters);

        newEntity.NgaySua = (DateTime)parameters[7].Value;
			}
            return newEntity;
		}		
		
		/// <summary>
		/// A fresh array is built per call, so output directions set in SaveQuyen do not persist.
		/// Size 50 is the character limit for each NVarChar field, while 4 and 8 are the byte
		/// widths of int and datetime.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			SqlParameter[] parameters = new SqlParameter[]
			{
			new SqlParameter("@TenQuyen", SqlDbType.NVarChar, 50),
			new SqlParameter("@TenForm", SqlDbType.NVarChar, 50),
			new SqlParameter("@TenButton", SqlDbType.NVarChar, 50),
			new SqlParameter("@MaModule", SqlDbType.Int, 4),
			new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
			new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
			new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
			new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
			new SqlParameter("@MaQuyen", SqlDbType.Int, 4)
			};
			return parameters;
		}
		
		/// <summary>
		/// Mirrors GetInsertParameters, minus NgayTao, with MaQuyen moved to the front as an input
		/// and NgaySua as the only output slot.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] parameters = new SqlParameter[]
			{
			new SqlParameter("@MaQuyen", SqlDbType.Int, 4),
			new SqlParameter("@TenQuyen", SqlDbType.NVarChar, 50),
			new SqlParameter("@TenForm", SqlDbType.NVarChar, 50),
			new SqlParameter("@TenButton", SqlDbType.NVarChar, 50),
			new SqlParameter("@MaModule", SqlDbType.Int, 4),
			new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
			new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
			new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
			};
			return parameters;
		}
		#endregion
	}
}
