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
	/// Data access object of table dbo.ADMIN_ConfigPhieuBanHang
	/// </summary>
	public class ConfigPhieuBanHangDAO : IConfigPhieuBanHang 
	{
		#region Private constants for database stored procedure
		// Storedprocedure name
		private const string SQL_ConfigPhieuBanHang_INSERT				= "[dbo].usp_InsertConfigPhieuBanHang";
		/// <summary>
		/// The procedure names must match the database exactly, since every call passes them as
		/// CommandType.StoredProcedure.
		/// </summary>
		private const string SQL_ConfigPhieuBanHang_UPDATE				= "[dbo].usp_UpdateConfigPhieuBanHang";
		private const string SQL_ConfigPhieuBanHang_DELETE				= "[dbo].usp_DeleteConfigPhieuBanHang";
		private const string SQL_ConfigPhieuBanHang_SELECT				= "[dbo].usp_SelectConfigPhieuBanHang";
		private const string SQL_ConfigPhieuBanHang_SELECT_ALL			= "[dbo].usp_SelectConfigPhieuBanHangsAll";
		private const string SQL_ConfigPhieuBanHang_SELECT_DYNAMIC		= "[dbo].usp_SelectConfigPhieuBanHangsDynamic";
		private const string SQL_ConfigPhieuBanHang_DELETE_DYNAMIC		= "[dbo].usp_DeleteConfigPhieuBanHangsDynamic";
		#endregion	

		/// <summary>
		/// Get all record(s)
		/// </summary>
		/// <returns>Collection od record(s) of ConfigPhieuBanHangEntity object</returns>
		public IList<ConfigPhieuBanHangEntity> SelectAll() 
		{
			// The list starts empty, so a table with no rows gives an empty list rather than null.
			IList<ConfigPhieuBanHangEntity> collection = new List<ConfigPhieuBanHangEntity>();
			
			// A null parameter array means the procedure is called with no arguments; the using
			// block closes the reader when reading ends or throws.
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ConfigPhieuBanHang_SELECT_ALL, (SqlParameter[])null)) 
			{
				while (reader.Read())
				{
					ConfigPhieuBanHangEntity entity = new ConfigPhieuBanHangEntity();
					// Columns are read by position: 0 MaConfig (bigint), 1 MaKho (int), 2 MaND
					// (int), 3 Prefix (string). A change to the procedure's column order breaks
					// these reads.
					if (!reader.IsDBNull(0)) entity.MaConfig = reader.GetInt64(0);
					// A DBNull column is skipped, so the property keeps its default: 0 for
					// numbers, the field's initial value for Prefix.
					if (!reader.IsDBNull(1)) entity.MaKho = reader.GetInt32(1);
					if (!reader.IsDBNull(2)) entity.MaND = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) entity.Prefix = reader.GetString(3);
					collection.Add(entity);
				}	//end while
			}	//end using

			return collection;
		}

		/// <summary>
		/// Get all record(s) match specified condition
		/// </summary>
		/// <param name="whereClause">AND operator joins multiple optional conditions</param>
		/// <param name="orderBy">Order by field name & order list(ASC|DESC), which separated by comma</param>
		/// <returns>Collection od record(s) of ConfigPhieuBanHangEntity object</returns>
		public IList<ConfigPhieuBanHangEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<ConfigPhieuBanHangEntity> collection = new List<ConfigPhieuBanHangEntity>();
			// Both values are passed as text to the dynamic procedure, limited to 500 and 250
			// characters by the declared sizes.
			SqlParameter[] paramArr = new SqlParameter[]
			{
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};
			paramArr[0].Value = whereClause;
			paramArr[1].Value = orderBy;
			
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure,
				SQL_ConfigPhieuBanHang_SELECT_DYNAMIC, paramArr))
			{
				while (reader.Read())
				{
					ConfigPhieuBanHangEntity entity = new ConfigPhieuBanHangEntity();
					// These are the same positional reads as in SelectAll, so both methods must
					// change together.
					if (!reader.IsDBNull(0)) entity.MaConfig = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) entity.MaKho = reader.GetInt32(1);
					if (!reader.IsDBNull(2)) entity.MaND = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) entity.Prefix = reader.GetString(3);
					collection.Add(entity);
				}	//end while
			}	//end using

			return collection;
		}

		/// <summary>
		/// Get all record(s) match specified condition
		/// </summary>
		/// <returns>Dataset</returns>
		public DataSet SelectTableByCondition(string whereClause, string orderBy) 
		{
			SqlParameter[] paramArr = new SqlParameter[]
			{
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
				new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
			};
			paramArr[0].Value = whereClause;
			paramArr[1].Value = orderBy;

			// This uses the same dynamic procedure as SelectByCondition but returns the raw
			// DataSet, so callers see the procedure's columns as they are.
			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure,
				SQL_ConfigPhieuBanHang_SELECT_DYNAMIC, paramArr);
			return ds;
		}

		/// <summary>
		/// Get info of a ConfigPhieuBanHang
		/// </summary>
		/// <param name="maConfig"></param>
		/// <returns></returns>
		public ConfigPhieuBanHangEntity GetConfigPhieuBanHang(long maConfig)
		{
			// The entity is created before the query, so an unknown key returns an empty entity
			// with MaConfig 0, not null.
			ConfigPhieuBanHangEntity entity = new ConfigPhieuBanHangEntity();
		    
			// Set the parameters values
			SqlParameter[] paramArr = new SqlParameter[]
				{
						new SqlParameter("@MaConfig", SqlDbType.BigInt)
				};
			paramArr[0].Value = maConfig;

			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ConfigPhieuBanHang_SELECT, paramArr))
			{
				// Only the first row is read; any further rows are ignored.
				if (reader.Read())
				{
					if (!reader.IsDBNull(0)) entity.MaConfig = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) entity.MaKho = reader.GetInt32(1);
					if (!reader.IsDBNull(2)) entity.MaND = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) entity.Prefix = reader.GetString(3);
				}
			}

			return entity;
		}

		/// <summary>
		/// Delete a ConfigPhieuBanHang
		///  - Developer is very careful when using this function 
		///  because you cannot undo after excute it.
		/// </summary>
		/// <param name="maConfig"></param>
		public void DeleteConfigPhieuBanHang(long maConfig)
		{
			SqlParameter[] paramArr = new SqlParameter[]
				{
						new SqlParameter("@MaConfig", SqlDbType.BigInt)
				};
			paramArr[0].Value = maConfig;

			// The row is removed through the procedure and nothing here asks for confirmation.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure,
				SQL_ConfigPhieuBanHang_DELETE, paramArr);
		}

		/// <summary>
		/// Delete all record(s) match specified condition
		/// </summary>
		/// <param name="whereClause">AND operator joins multiple optional conditions</param>
		public void DeleteConfigPhieuBanHangByCondition(string whereClause)
		{
			SqlParameter[] paramArr = new SqlParameter[]
			{
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
			};
			paramArr[0].Value = whereClause;

			// Every row matching the text condition is deleted in one call.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure,
				SQL_ConfigPhieuBanHang_DELETE_DYNAMIC, paramArr);
		}

		/// <summary>
		/// Save info of ConfigPhieuBanHang
		/// </summary>
		/// <param name="entity">Instance of ConfigPhieuBanHang</param>
		/// <returns>Instance of ConfigPhieuBanHang</returns>
		public ConfigPhieuBanHangEntity SaveConfigPhieuBanHang(ConfigPhieuBanHangEntity entity)
		{
			// The caller's own object is returned, so on insert the new key also appears on the
			// instance that was passed in.
			ConfigPhieuBanHangEntity result = entity;
			SqlParameter[] paramArr;

			// ConfigPhieuBanHang does not exist
			if (entity.MaConfig == 0)
			{
				// To add new a ConfigPhieuBanHang
				paramArr = GetInsertParameters();
				
				// Set the parameters values
				paramArr[0].Value = entity.MaKho;
				// The value order must match the array built by GetInsertParameters: MaKho, MaND,
				// Prefix, then the output key.
				paramArr[1].Value = entity.MaND;
				paramArr[2].Value = entity.Prefix;
				// The procedure writes the new key into @MaConfig, which is read back after the
				// call.
				paramArr[3].Direction = ParameterDirection.Output;
				
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure,
					SQL_ConfigPhieuBanHang_INSERT, paramArr);
				// This cast expects the output to be a bigint; a DBNull output would make the cast
				// throw.
				result.MaConfig = (Int64)paramArr[3].Value;
			}
			else
			{
				// Update information of the entity
				paramArr = GetUpdateParameters();
				
				// Set the parameters values
				paramArr[0].Value = entity.MaConfig;
				// The order here follows GetUpdateParameters, where MaConfig comes first, unlike
				// the insert array.
				paramArr[1].Value = entity.MaKho;
				paramArr[2].Value = entity.MaND;
				paramArr[3].Value = entity.Prefix;

				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure,
					SQL_ConfigPhieuBanHang_UPDATE, paramArr);
			}	//end if
			
			return result;
		}

        #region CreateParameters
        /// <summary>
        /// A new array is built on every call, so parameter objects are never shared between
        /// commands.
        /// </summary>
        private static SqlParameter[] GetInsertParameters()
        {
            SqlParameter[] paraArr = new SqlParameter[]
            {
				new SqlParameter("@MaKho", SqlDbType.Int, 4),
				new SqlParameter("@MaND", SqlDbType.Int, 4),
				new SqlParameter("@Prefix", SqlDbType.NVarChar, 1),
				new SqlParameter("@MaConfig", SqlDbType.BigInt, 8)
            };
            return paraArr; 
        }

        /// <summary>
        /// Any column change must be made in this array, the insert array and the positional reads
        /// above together.
        /// </summary>
        private static SqlParameter[] GetUpdateParameters()
        {
            SqlParameter[] paraArr = new SqlParameter[]
            {
				new SqlParameter("@MaConfig", SqlDbType.BigInt, 8),
				new SqlParameter("@MaKho", SqlDbType.Int, 4),
				new SqlParameter("@MaND", SqlDbType.Int, 4),
				new SqlParameter("@Prefix", SqlDbType.NVarChar, 1)
            };
            return paraArr; 
        }
        #endregion	
	}
}
