/*
 * Maps rows to DongKhoEntity objects through stored procedures that SqlHelper runs against
 * SqlHelper.SQLConnectionString. Three read paths either load entities column by column or return
 * a DataSet. Two delete paths remove rows by key or by condition text. SaveDongKho inserts when
 * the key is zero and updates otherwise. It fills parameter arrays from two helpers by position,
 * so each helper's order must match those indexes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using BRAMETO.IDAL;
using BRAMETO.Entity;
using BRAMETO.Common;
using System.Collections;

namespace BRAMETO.SQLServerDAL
{
	/// <summary>
	/// Object: DongKhoDAO
	/// </summary>
	public class DongKhoDAO : IDongKho
	{
		#region SQL String
		/// <summary>
		/// Insert DongKho
		/// </summary>
		private const string SQL_DongKho_INSERT = "[dbo].usp_InsertDongKho";
		/// <summary>
		/// Update DongKho
		/// </summary>
		private const string SQL_DongKho_UPDATE = "[dbo].usp_UpdateDongKho";
		/// <summary>
		/// Delete DongKho by PK
		/// </summary>
		private const string SQL_DongKho_DELETE = "[dbo].usp_DeleteDongKho";
		/// <summary>
        /// Select DongKho by PK
		/// </summary>
		private const string SQL_DongKho_SELECT = "[dbo].usp_SelectDongKho";
		/// <summary>
		/// Select all DongKho
		/// </summary>
		private const string SQL_DongKho_SELECT_ALL = "[dbo].usp_SelectDongKhosAll";
		/// <summary>
		/// Select DongKho by condition
		/// </summary>
        private const string SQL_DongKho_SELECT_DYNAMIC = "[dbo].usp_SelectDongKhosDynamic";
        /// <summary>
        /// Delete DongKho by condition
        /// </summary>
        private const string SQL_DongKho_DELETE_DYNAMIC = "[dbo].usp_DeleteDongKhosDynamic";
		#endregion
		#region Select 
		/// <summary>
        /// Get all DongKho
		/// </summary>
		/// <returns></returns>
		public IList<DongKhoEntity> SelectAll()
		{
			IList<DongKhoEntity> lst = new List<DongKhoEntity>();
			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DongKho_SELECT_ALL, null))
			{
				while (dr.Read())
				{
					DongKhoEntity entity = new DongKhoEntity();
					// Columns are read by position, so the procedure must return MaDongKho, Thang,
					// TuNgay and DenNgay in that order as bigint, string, datetime and datetime. A
					// NULL column leaves the entity's default.
					if (!dr.IsDBNull(0)) entity.MaDongKho = dr.GetInt64(0);
					if (!dr.IsDBNull(1)) entity.Thang = dr.GetString(1);
					if (!dr.IsDBNull(2)) entity.TuNgay = dr.GetDateTime(2);
					if (!dr.IsDBNull(3)) entity.DenNgay = dr.GetDateTime(3);
					lst.Add(entity);
				}
			}
			return (lst);
		}

		/// <summary>
		/// Get DongKho by condition
		/// </summary>
		/// <returns></returns>
		public IList<DongKhoEntity> SelectByCondition(string whereClause, string orderBy)
		{
            IList<DongKhoEntity> lst = new List<DongKhoEntity>();
			// Both texts are sent as parameters, with declared sizes of 500 and 250, to the
			// dynamic select procedure, which applies them.
			SqlParameter[] sqlParams =
				{ 
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500), 
					new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
				};
			sqlParams[0].Value = whereClause;
			sqlParams[1].Value = orderBy;
			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DongKho_SELECT_DYNAMIC, sqlParams))
			{
				while (dr.Read())
				{
					DongKhoEntity entity = new DongKhoEntity();
					if (!dr.IsDBNull(0)) entity.MaDongKho = dr.GetInt64(0);
					if (!dr.IsDBNull(1)) entity.Thang = dr.GetString(1);
					if (!dr.IsDBNull(2)) entity.TuNgay = dr.GetDateTime(2);
					if (!dr.IsDBNull(3)) entity.DenNgay = dr.GetDateTime(3);
					lst.Add(entity);
				}
			}
			return (lst);
		}
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            SqlParameter[] sqlParams =
				{ 
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500), 
					new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
				};
            sqlParams[0].Value = whereClause;
            sqlParams[1].Value = orderBy;
            // Uses the same procedure and parameters as SelectByCondition, but the rows come back
            // as a DataSet and not as entities.
            DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DongKho_SELECT_DYNAMIC, sqlParams);

            return ds;
        }
		/// <summary>
        /// Get DongKho by Pk
		/// </summary>
		/// <returns></returns>
		public DongKhoEntity GetDongKho(long maDongKho)
		{
			// Created before the query, so a key with no row returns an entity whose MaDongKho is
			// still 0, not null, and callers test the key to detect a missing row.
			DongKhoEntity entity = new DongKhoEntity();
			SqlParameter[] sqlParams =
				{
					new SqlParameter("@MaDongKho", SqlDbType.BigInt)
				};
			sqlParams[0].Value = maDongKho;
			using (SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DongKho_SELECT, sqlParams))
			{
				// Only the first row is read, and any further rows are ignored.
				if (dr.Read())
				{
					if (!dr.IsDBNull(0)) entity.MaDongKho = dr.GetInt64(0);
					if (!dr.IsDBNull(1)) entity.Thang = dr.GetString(1);
					if (!dr.IsDBNull(2)) entity.TuNgay = dr.GetDateTime(2);
					if (!dr.IsDBNull(3)) entity.DenNgay = dr.GetDateTime(3);
				}
			}
			return (entity);
		}
		#endregion
		#region Delete
		/// <summary>
        /// Delete DongKho by PK
		/// </summary>
		/// <returns></returns>
		public void DeleteDongKho(long maDongKho)
		{
			SqlParameter[] sqlParams =
				{
					new SqlParameter("@MaDongKho", SqlDbType.BigInt)
				};
			sqlParams[0].Value = maDongKho;
			// The returned row count is not read, so this gives no sign of whether a row was
			// removed.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DongKho_DELETE, sqlParams);
		}
		/// <summary>
        /// Delete DongKho by WhereClause
		/// </summary>
		/// <returns></returns>
		public void DeleteDongKhoByCondition(string whereClause)
		{
			SqlParameter[] sqlParams =
				{
					new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
				};
			sqlParams[0].Value = whereClause;
			// The condition goes to the dynamic delete procedure as text, and how many rows it
			// removes depends entirely on that text.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DongKho_DELETE_DYNAMIC, sqlParams);
		}
		#endregion
		#region Insert - Update

		/// <summary>
        /// Save DongKhoEntity
		/// </summary>
		/// <returns></returns>
		public DongKhoEntity SaveDongKho(DongKhoEntity entity)
		{
			// ret is the same object as entity, so the insert writes the new key back into the
			// caller's instance.
			DongKhoEntity ret = entity;
			// A zero key marks a new record: a fresh entity with MaDongKho 0 is inserted and comes
			// back with the database's id, while MaDongKho 12 updates row 12.
			if (entity.MaDongKho == 0)
			{
				#region Insert rows
				SqlParameter[] sqlParams = GetInsertParameters();
				sqlParams[0].Value = entity.Thang;
				sqlParams[1].Value = entity.TuNgay;
				sqlParams[2].Value = entity.DenNgay;
				// Index 3 is @MaDongKho, set as output so the procedure can return the generated
				// key.
				sqlParams[3].Direction = ParameterDirection.Output;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DongKho_INSERT, sqlParams);
				// The unboxing cast needs a non-null bigint in the output, and it throws if the
				// procedure leaves the output NULL.
				ret.MaDongKho = (long)sqlParams[3].Value;
				#endregion
			}
			else
			{
				#region Update rows
				SqlParameter[] sqlParams = GetUpdateParameters();
				// The key comes first here, unlike the insert array where it is last, and these
				// indexes follow GetUpdateParameters.
				sqlParams[0].Value = entity.MaDongKho;
				sqlParams[1].Value = entity.Thang;
				sqlParams[2].Value = entity.TuNgay;
				sqlParams[3].Value = entity.DenNgay;
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_DongKho_UPDATE, sqlParams);
				#endregion
			}
			return ret;
		}
		/// <summary>		
		/// GetInsertParameters
		/// </summary>
		/// <returns></returns>
		private static SqlParameter[] GetInsertParameters()
		{
			// A new array is built on each call, so commands never share parameter objects, and
			// SaveDongKho's insert indexes rely on this order.
			SqlParameter[] sqlParams =
				{
					new SqlParameter("@Thang", SqlDbType.NVarChar, 6),
					new SqlParameter("@TuNgay", SqlDbType.DateTime, 8),
					new SqlParameter("@DenNgay", SqlDbType.DateTime, 8),
					new SqlParameter("@MaDongKho", SqlDbType.BigInt, 8)
				};
			return sqlParams;
		}

		/// <summary>
		/// GetUpdateParameters
		/// </summary>
		/// <returns></returns>
		private static SqlParameter[] GetUpdateParameters()
		{
			// Holds the same fields as the insert array, but with the key first and as a plain
			// input.
			SqlParameter[] sqlParams =
				{
					new SqlParameter("@MaDongKho", SqlDbType.BigInt, 8),
					new SqlParameter("@Thang", SqlDbType.NVarChar, 6),
					new SqlParameter("@TuNgay", SqlDbType.DateTime, 8),
					new SqlParameter("@DenNgay", SqlDbType.DateTime, 8)
				};
			return sqlParams;
		}
		#endregion
	}
}
