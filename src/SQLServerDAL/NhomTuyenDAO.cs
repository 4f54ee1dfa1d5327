/*
 * Maps NhomTuyenEntity objects to and from SQL Server through seven stored procedures, each run
 * via SqlHelper against SqlHelper.SQLConnectionString. The read methods fill each entity by column
 * position, so the procedures must return columns in the order MaNhomTuyen, TenNhomTuyen,
 * MaNhomTuyenCha, MaNguoiTao, NgayTao, MaNguoiSua, NgaySua. SaveNhomTuyen chooses insert or update
 * from the entity's ID, then copies server-set values back from the output parameters built by
 * GetInsertParameters or GetUpdateParameters. No state is kept between calls, and every method
 * builds its own parameter array.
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
	public class NhomTuyenDAO : INhomTuyen
	{
        #region SQL Statements
        /// <summary>
        /// These are run with CommandType.StoredProcedure, so they must stay procedure names rather
        /// than SQL text. The two Dynamic procedures receive condition strings built by the caller.
        /// </summary>
        private const string SQL_NhomTuyen_INSERT = "[dbo].usp_InsertNhomTuyen";
		private const string SQL_NhomTuyen_UPDATE = "[dbo].usp_UpdateNhomTuyen";
		private const string SQL_NhomTuyen_DELETE  = "[dbo].usp_DeleteNhomTuyen";
		private const string SQL_NhomTuyen_SELECT = "[dbo].usp_SelectNhomTuyen";
		private const string SQL_NhomTuyen_SELECT_ALL = "[dbo].usp_SelectNhomTuyensAll";
		private const string SQL_NhomTuyen_SELECT_DYNAMIC = "[dbo].usp_SelectNhomTuyensDynamic";
		private const string SQL_NhomTuyen_DELETE_DYNAMIC = "[dbo].usp_DeleteNhomTuyensDynamic";
		#endregion
		#region INhomTuyen Members

		/// <summary>
		/// Selects all NhomTuyen
		/// </summary>
		/// <returns>A List of NhomTuyen</returns>
        public IList<NhomTuyenEntity> SelectAll()
		{
            IList<NhomTuyenEntity> resultCollection = new List<NhomTuyenEntity>();
            // Casting null to SqlParameter[] picks the array overload of ExecuteReader. The using
            // block disposes the reader when the loop ends or throws.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomTuyen_SELECT_ALL, (SqlParameter[])null))
			{
				while (reader.Read())
				{
					NhomTuyenEntity entity = new NhomTuyenEntity();
					// Columns are read by ordinal 0 to 6. A DBNull column is skipped, so that
					// property keeps its default instead of GetInt32 or GetDateTime throwing.
					if (!reader.IsDBNull(0)) entity.MaNhomTuyen = reader.GetInt32(0);
					if (!reader.IsDBNull(1)) entity.TenNhomTuyen = reader.GetString(1);
					if (!reader.IsDBNull(2)) entity.MaNhomTuyenCha = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) entity.MaNguoiTao = reader.GetInt32(3);
					if (!reader.IsDBNull(4)) entity.NgayTao = reader.GetDateTime(4);
					if (!reader.IsDBNull(5)) entity.MaNguoiSua = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) entity.NgaySua = reader.GetDateTime(6);
					resultCollection.Add(entity);
				}
			}
			return resultCollection;
		}

        /// <summary>
        /// Selects all NhomTuyen By Where condition and order by
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="orderBy"></param>
        /// <returns>A List of NhomTuyen</returns>
        public IList<NhomTuyenEntity> SelectByCondition(string whereClause, string orderBy)
		{
            IList<NhomTuyenEntity> resultCollection = new List<NhomTuyenEntity>();
			// The sizes cap the text that is sent: 500 characters for the condition and 250 for
			// the ordering. SqlParameter truncates longer input to that size.
			SqlParameter[] parameters = new SqlParameter[] 
			{
  			new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
			new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};

			parameters[0].Value = whereClause;
			parameters[1].Value = orderBy;
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomTuyen_SELECT_DYNAMIC, parameters))
			{
				while (reader.Read())
				{
					NhomTuyenEntity entity = new NhomTuyenEntity();
					if (!reader.IsDBNull(0)) entity.MaNhomTuyen = reader.GetInt32(0);
					if (!reader.IsDBNull(1)) entity.TenNhomTuyen = reader.GetString(1);
					if (!reader.IsDBNull(2)) entity.MaNhomTuyenCha = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) entity.MaNguoiTao = reader.GetInt32(3);
					if (!reader.IsDBNull(4)) entity.NgayTao = reader.GetDateTime(4);
					if (!reader.IsDBNull(5)) entity.MaNguoiSua = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) entity.NgaySua = reader.GetDateTime(6);
					resultCollection.Add(entity);
				}
			}
			return resultCollection;
		}

		/// <summary>
		/// Selects a DataSet of NhomTuyen by Where condition and order by
		/// </summary>
		/// <param name="whereClause"></param>
		/// <param name="orderBy"></param>
		/// <returns>A Dataset of NhomTuyen</returns>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			SqlParameter[] parameters = new SqlParameter[] 
			{
			new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
			new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};
			parameters[0].Value = whereClause;
			parameters[1].Value = orderBy;

      // Uses the same dynamic procedure as SelectByCondition, but returns a DataSet instead of
      // mapping rows to entities, so callers see column names rather than ordinals.
      DataSet resultData = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomTuyen_SELECT_DYNAMIC, parameters);
			return resultData;
		}


		/// <summary>
		/// Select a NhomTuyenEntity by NhomTuyen ID
		/// </summary>
		/// <param name="maNhomTuyen"></param>
		/// <returns></returns>
		public NhomTuyenEntity GetNhomTuyen(int maNhomTuyen)
		{
			// The entity is created before the query runs. When no row matches, the method returns
			// an entity whose fields all keep their defaults, with MaNhomTuyen still 0, rather
			// than null.
			NhomTuyenEntity entity = new NhomTuyenEntity();
			SqlParameter[] parameters = new SqlParameter[]
			{
			new SqlParameter("@MaNhomTuyen", SqlDbType.Int)
			};

			parameters[0].Value = maNhomTuyen;
      using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomTuyen_SELECT, parameters))
			{
				// Only the first row is read; any further rows are ignored.
				if (reader.Read())
				{
					if (!reader.IsDBNull(0)) entity.MaNhomTuyen = reader.GetInt32(0);
					if (!reader.IsDBNull(1)) entity.TenNhomTuyen = reader.GetString(1);
					if (!reader.IsDBNull(2)) entity.MaNhomTuyenCha = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) entity.MaNguoiTao = reader.GetInt32(3);
					if (!reader.IsDBNull(4)) entity.NgayTao = reader.GetDateTime(4);
					if (!reader.IsDBNull(5)) entity.MaNguoiSua = reader.GetInt32(5);
					if (!reader.IsDBNull(6)) entity.NgaySua = reader.GetDateTime(6);
				}
			}
			return entity;
		}

		/// <summary>
		/// Deletes a row from the NhomTuyen table by NhomTuyen ID
		/// </summary>
		/// <param name="maNhomTuyen"></param>
		public void DeleteNhomTuyen(int maNhomTuyen)
		{
			SqlParameter[] parameters = new SqlParameter[]
			{
			new SqlParameter("@MaNhomTuyen", SqlDbType.Int)
			};

			parameters[0].Value = maNhomTuyen;
      SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomTuyen_DELETE, parameters);
		}

        /// <summary>
        /// Deletes rows from the NhomTuyen table by Where condition
        /// </summary>
        /// <param name="whereClause"></param>
        public void DeleteNhomTuyenByCondition(string whereClause)
		{
			// The condition is capped at 500 characters, as in the select methods, and the stored
			// procedure decides which rows it matches.
			SqlParameter[] parameters = new SqlParameter[]
			{
			new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
			};

			parameters[0].Value = whereClause;
      SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomTuyen_DELETE_DYNAMIC, parameters);
		}
		
		/// <summary>
		/// Saves a row to the NhomTuyen table.
		/// Returns new ID if primary key is identity.
		/// </summary>
		/// <param name="entity"></param>
		/// <returns>New ID if primary key is identity, submitted ID if otherwise.</returns>
		public NhomTuyenEntity SaveNhomTuyen(NhomTuyenEntity entity)
		{
            NhomTuyenEntity newEntity = entity;
			SqlParameter[] parameters;
			// An ID of 0 marks a new row. An entity with MaNhomTuyen 0 goes to usp_InsertNhomTuyen
			// and comes back holding the generated ID. An entity with MaNhomTuyen 12 is updated
			// under that ID.
			if (entity.MaNhomTuyen == 0)
			{
				parameters = GetInsertParameters();
		
				// These indexes follow the order built in GetInsertParameters; reordering that
				// array without changing these lines sends values to the wrong parameters.
				parameters[0].Value = entity.TenNhomTuyen;
				parameters[1].Value = entity.MaNhomTuyenCha;
				parameters[2].Value = entity.MaNguoiTao;
				// NgayTao, NgaySua and the ID are outputs, so the entity's own dates are not sent.
				// The casts after the call need the procedure to set all three, because casting
				// DBNull to DateTime or int throws.
				parameters[3].Direction = ParameterDirection.Output;
				parameters[4].Value = entity.MaNguoiSua;
				parameters[5].Direction = ParameterDirection.Output;
				parameters[6].Direction = ParameterDirection.Output;

        SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomTuyen_INSERT, parameters);

        newEntity.NgayTao = (DateTime)parameters[3].Value;
        newEntity.NgaySua = (DateTime)parameters[5].Value;
        newEntity.MaNhomTuyen = (int)parameters[6].Value;
			}
			else
			{
				parameters = GetUpdateParameters();
		
				// The update still sends MaNguoiTao but reads back NgaySua alone, so NgayTao keeps
				// whatever value the caller's entity held.
				parameters[0].Value = entity.MaNhomTuyen;
				parameters[1].Value = entity.TenNhomTuyen;
				parameters[2].Value = entity.MaNhomTuyenCha;
				parameters[3].Value = entity.MaNguoiTao;
				parameters[4].Value = entity.MaNguoiSua;
				parameters[5].Direction = ParameterDirection.Output;

        SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_NhomTuyen_UPDATE, parameters);

        newEntity.NgaySua = (DateTime)parameters[5].Value;
			}
            return newEntity;
		}		
		
		/// <summary>
		/// A fresh array is built on each call, so the Direction changes made in SaveNhomTuyen
		/// never carry over to a later save. Sizes 4 and 8 are the byte widths of int and datetime,
		/// and 50 is the character limit for TenNhomTuyen.
		/// </summary>
		private static SqlParameter[] GetInsertParameters()
		{
			SqlParameter[] parameters = new SqlParameter[]
			{
			new SqlParameter("@TenNhomTuyen", SqlDbType.NVarChar, 50),
			new SqlParameter("@MaNhomTuyenCha", SqlDbType.Int, 4),
			new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
			new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
			new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
			new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
			new SqlParameter("@MaNhomTuyen", SqlDbType.Int, 4)
			};
			return parameters;
		}
		
		/// <summary>
		/// Same layout idea as GetInsertParameters, but the ID comes first as an input and NgaySua
		/// is the only output slot.
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			SqlParameter[] parameters = new SqlParameter[]
			{
			new SqlParameter("@MaNhomTuyen", SqlDbType.Int, 4),
			new SqlParameter("@TenNhomTuyen", SqlDbType.NVarChar, 50),
			new SqlParameter("@MaNhomTuyenCha", SqlDbType.Int, 4),
			new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
			new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
			new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
			};
			return parameters;
		}
		#endregion
	}
}
