/*
 * Maps rows of a CanDoi table to and from CanDoiEntity objects by running named SQL Server stored
 * procedures through SqlHelper with SqlHelper.SQLConnectionString. The three reader-based methods
 * copy the same twelve result columns by ordinal into an entity, skipping database nulls so those
 * properties keep their defaults. The condition-based methods pass a caller-built WHERE text and
 * ORDER BY text to the dynamic procedures as parameter values. SaveCanDoi chooses insert or update
 * from the key value and builds a new parameter array on each call from one of two private
 * factories; its index assignments depend on the order each factory uses. The class keeps no state
 * between calls beyond its procedure-name constants.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using BRAMETO.Common;
using BRAMETO.Entity;
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL
{
	/// <summary>
	/// Data access object (DAO) for CanDois. This class contains all methods to access CanDois information
	/// from database.
	/// </summary>
	public class CanDoiDAO : ICanDoi
	{
		#region. Stored procedures constant .
		/// <summary>
		/// The insert procedure receives its arguments in the order GetInsertParameters builds them
		/// and returns the new key through the last one.
		/// </summary>
		private const string SQL_CanDoi_INSERT	= "[dbo].usp_InsertCanDoi";
		private const string SQL_CanDoi_UPDATE	= "[dbo].usp_UpdateCanDoi";
		private const string SQL_CanDoi_DELETE	= "[dbo].usp_DeleteCanDoi";
		private const string SQL_CanDoi_SELECT	= "[dbo].usp_SelectCanDoi";
		/// <summary>
		/// Takes no parameters; SelectAll passes a null parameter array to it.
		/// </summary>
		private const string SQL_CanDoi_SELECT_ALL	= "[dbo].usp_SelectCanDoisAll";
		/// <summary>
		/// Shared by SelectByCondition and SelectTableByCondition, which send the same two
		/// parameters and differ only in whether rows come back as entities or as a DataSet.
		/// </summary>
		private const string SQL_CanDoi_SELECT_DYNAMIC	= "[dbo].usp_SelectCanDoisDynamic";
		private const string SQL_CanDoi_DELETE_DYNAMIC	= "[dbo].usp_DeleteCanDoisDynamic";

		#endregion

        #region Methods for selecting CanDois
		/// <summary>
        /// Select all CanDois from database.
		/// </summary>
		/// <returns>List of CanDoi entity.</returns>
		public IList<CanDoiEntity> SelectAll()
		{
			// A query that returns no rows yields an empty list, never null.
			IList<CanDoiEntity> lstCanDoi = new List<CanDoiEntity>();

            // The reader is disposed when the using block ends, even if a column read throws
            // midway; in that case the partly filled list is dropped along with the exception.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, 
                                                                  SQL_CanDoi_SELECT_ALL, (SqlParameter[])null))
            {
                while (reader.Read())
                {
                    CanDoiEntity entity = new CanDoiEntity();
					// Columns are read by position, so the procedure's result set must list them
					// in this order with these SQL types: ordinal 0 bigint, 1 to 3 character data,
					// 4 to 11 float. A mismatched type makes the typed getter throw
					// InvalidCastException.
					if(!reader.IsDBNull(0)) entity.MaCanDoi = reader.GetInt64(0);
					if(!reader.IsDBNull(1)) entity.MaTK = reader.GetString(1);
					if(!reader.IsDBNull(2)) entity.MaCT = reader.GetString(2);
					if(!reader.IsDBNull(3)) entity.Thang = reader.GetString(3);
					// A null amount column leaves the property at whatever default CanDoiEntity
					// gives it, rather than storing a database null.
					if(!reader.IsDBNull(4)) entity.DUDK = reader.GetDouble(4);
					if(!reader.IsDBNull(5)) entity.PSNO = reader.GetDouble(5);
					if(!reader.IsDBNull(6)) entity.PSCO = reader.GetDouble(6);
					if(!reader.IsDBNull(7)) entity.DUCK = reader.GetDouble(7);
					if(!reader.IsDBNull(8)) entity.DUDKNT = reader.GetDouble(8);
					if(!reader.IsDBNull(9)) entity.PSNONT = reader.GetDouble(9);
					if(!reader.IsDBNull(10)) entity.PSCONT = reader.GetDouble(10);
					if(!reader.IsDBNull(11)) entity.DUCKNT = reader.GetDouble(11);

					// Rows are added in the order the procedure returns them; nothing is sorted
					// here.
					lstCanDoi.Add(entity);
                }
            }
			return lstCanDoi;
		}

        /// <summary>
        /// Select all CanDois by dynamic condition from database.
        /// </summary>
        /// <param name="whereClause">WHERE clause of SQL statement. Ex: MaNV = @MaNV AND MaPhong = @MaPhong</param>
        /// <param name="orderBy">Order expression of SQL statement. Ex: Luong DESC</param>
        /// <returns>List of CanDoi entity.</returns>
        public IList<CanDoiEntity> SelectByCondition(string whereClause, string orderBy)
        {
            // Uses the same row mapping as SelectAll; only the procedure and its parameters
            // differ.
            IList<CanDoiEntity> lstCanDoi = new List<CanDoiEntity>();

            //Pass parameter into stored procedure
            SqlParameter[] paramArr = new SqlParameter[2]
            { 
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250) 
            };
            // Both strings are sent as they are. Because each parameter has a declared size, at
            // most 500 and 250 characters are sent. Example: whereClause "MaTK = '111'" and
            // orderBy "Thang DESC" arrive at the procedure unchanged.
            paramArr[0].Value = whereClause;
            paramArr[1].Value = orderBy;

            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, 
                                                                  SQL_CanDoi_SELECT_DYNAMIC, paramArr))
            {
                while (reader.Read())
                {
                    CanDoiEntity entity = new CanDoiEntity();
					if(!reader.IsDBNull(0)) entity.MaCanDoi = reader.GetInt64(0);
					if(!reader.IsDBNull(1)) entity.MaTK = reader.GetString(1);
					if(!reader.IsDBNull(2)) entity.MaCT = reader.GetString(2);
					if(!reader.IsDBNull(3)) entity.Thang = reader.GetString(3);
					if(!reader.IsDBNull(4)) entity.DUDK = reader.GetDouble(4);
					if(!reader.IsDBNull(5)) entity.PSNO = reader.GetDouble(5);
					if(!reader.IsDBNull(6)) entity.PSCO = reader.GetDouble(6);
					if(!reader.IsDBNull(7)) entity.DUCK = reader.GetDouble(7);
					if(!reader.IsDBNull(8)) entity.DUDKNT = reader.GetDouble(8);
					if(!reader.IsDBNull(9)) entity.PSNONT = reader.GetDouble(9);
					if(!reader.IsDBNull(10)) entity.PSCONT = reader.GetDouble(10);
					if(!reader.IsDBNull(11)) entity.DUCKNT = reader.GetDouble(11);

					lstCanDoi.Add(entity);
                }
            }
            return lstCanDoi;
        }

        /// <summary>
        /// Select all CanDois by dynamic condition from database.
        /// </summary>
        /// <param name="whereClause">WHERE clause of SQL statement. Ex: MaNV = @MaNV AND MaPhong = @MaPhong</param>
        /// <param name="orderBy">Order expression of SQL statement. Ex: Luong DESC</param>
        /// <returns>DataSet contains data from database.</returns>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            //Pass parameter into stored procedure
            SqlParameter[] paramArr = new SqlParameter[2]
            { 
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250) 
            };
            paramArr[0].Value = whereClause;
            paramArr[1].Value = orderBy;

            // Runs the same procedure as SelectByCondition, but the rows come back as DataSet
            // tables under the procedure's own column names instead of being mapped into entities.
            DataSet lstCanDoi = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, 
                                        SQL_CanDoi_SELECT_DYNAMIC, paramArr);
            return lstCanDoi;
        }
		#endregion

        #region Method for get details one record
        /// <summary>
        /// Get CanDoi information from database by MaCanDoi
        /// </summary>
        /// <param name="maCanDoi">MaCanDoi to query</param>
        /// <returns>CanDoi entity</returns>
        public CanDoiEntity GetCanDoi(Int64 maCanDoi)
        {
            // Created before the query, so a key with no matching row returns this blank entity
            // instead of null. Callers detect a miss by finding its fields still at their default
            // values.
            CanDoiEntity entity = new CanDoiEntity();

            //Pass parameter into stored procedure
            SqlParameter[] paramArr = new SqlParameter[1] 
            { 
                new SqlParameter("@MaCanDoi", SqlDbType.BigInt)
            };
            // The key is sent as bigint, matching the Int64 read back at ordinal 0.
            paramArr[0].Value = maCanDoi;

            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, 
                                        SQL_CanDoi_SELECT, paramArr))
            {
                // Only the first row is read; any further rows the procedure returns are ignored.
                if (reader.Read())
                {
					if(!reader.IsDBNull(0)) entity.MaCanDoi = reader.GetInt64(0);
					if(!reader.IsDBNull(1)) entity.MaTK = reader.GetString(1);
					if(!reader.IsDBNull(2)) entity.MaCT = reader.GetString(2);
					if(!reader.IsDBNull(3)) entity.Thang = reader.GetString(3);
					if(!reader.IsDBNull(4)) entity.DUDK = reader.GetDouble(4);
					if(!reader.IsDBNull(5)) entity.PSNO = reader.GetDouble(5);
					if(!reader.IsDBNull(6)) entity.PSCO = reader.GetDouble(6);
					if(!reader.IsDBNull(7)) entity.DUCK = reader.GetDouble(7);
					if(!reader.IsDBNull(8)) entity.DUDKNT = reader.GetDouble(8);
					if(!reader.IsDBNull(9)) entity.PSNONT = reader.GetDouble(9);
					if(!reader.IsDBNull(10)) entity.PSCONT = reader.GetDouble(10);
					if(!reader.IsDBNull(11)) entity.DUCKNT = reader.GetDouble(11);

                }
            }
            // Returned even when no row matched.
            return entity;
        }
        #endregion

        #region Methods for deleting CanDoi
        /// <summary>
        /// Delete CanDoi information by MaCanDoi
        /// </summary>
        /// <param name="maCanDoi">MaCanDoi to be deleted</param>
        public void DeleteCanDoi(Int64 maCanDoi)
        {
            //Pass parameter into stored procedure
            SqlParameter[] paramArr = new SqlParameter[1] 
            { 
                new SqlParameter("@MaCanDoi", SqlDbType.BigInt)
            };
            paramArr[0].Value = maCanDoi;

		    // The result of ExecuteNonQuery is discarded, so the caller cannot tell from this
		    // method whether any row was deleted.
		    SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_CanDoi_DELETE, paramArr);
        }

        /// <summary>
        /// Delete CanDois by dynamic condition
        /// </summary>
        /// <param name="whereClause">WHERE clause of SQL statement. Ex: MaNV = @MaNV AND MaPhong = @MaPhong</param>
        public void DeleteCanDoiByCondition(string whereClause)
        {
            //Pass parameter into stored procedure
            SqlParameter[] paramArr = new SqlParameter[1]
            { 
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500) 
            };

            // At most 500 characters of the condition text are sent, because of the parameter's
            // declared size.
            paramArr[0].Value = whereClause;

            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, 
                                      SQL_CanDoi_DELETE_DYNAMIC, paramArr);
        }
        #endregion

        #region Method for inserting/updating CanDoi
        /// <summary>
        /// Save CanDoi information into database
        /// </summary>
        /// <param name="entity">Entity to be saved</param>
        /// <returns>CanDoi Entity</returns>
        public CanDoiEntity SaveCanDoi(CanDoiEntity entity)
        {
            // This is the same object the caller passed, not a copy, so the key assigned after an
            // insert is also visible through the caller's reference.
            CanDoiEntity savedCanDoi = entity;

		    SqlParameter[] commandParams;

            //Insert new record into database
            if (entity.MaCanDoi == 0)
            {
                // A key of 0 marks an unsaved entity. Example: an entity with MaCanDoi 0 is
                // inserted; if the procedure returns 57 through the output parameter, the entity's
                // MaCanDoi becomes 57, and a second SaveCanDoi on it takes the update branch. The
                // cast of that output value to Int64 throws if the procedure leaves it null.
                commandParams = GetInsertParameters();

                // Indexes 0 to 10 follow the order in GetInsertParameters, which starts at @MaTK.
                // Reordering one side without the other sends values to the wrong parameters.
                // Index 11 gets no input value; it is switched to output mode so the procedure can
                // fill it.
                commandParams[0].Value = entity.MaTK;
                commandParams[1].Value = entity.MaCT;
                commandParams[2].Value = entity.Thang;
                commandParams[3].Value = entity.DUDK;
                commandParams[4].Value = entity.PSNO;
                commandParams[5].Value = entity.PSCO;
                commandParams[6].Value = entity.DUCK;
                commandParams[7].Value = entity.DUDKNT;
                commandParams[8].Value = entity.PSNONT;
                commandParams[9].Value = entity.PSCONT;
                commandParams[10].Value = entity.DUCKNT;

                //return primary key value of inserted reccord
				commandParams[11].Direction = ParameterDirection.Output;

                //execute
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, 
                                          SQL_CanDoi_INSERT, commandParams);

				//Take the MaCanDoi of inserted record
                savedCanDoi.MaCanDoi = (Int64)commandParams[11].Value;
            }
            else //Update existed record
            {
                // In the update branch the key goes first, at index 0, because GetUpdateParameters
                // puts @MaCanDoi at the head of its array.
                commandParams = GetUpdateParameters();

                // Any nonzero key, negative included, is treated as an existing record, and the
                // update runs whether or not such a row exists.
                commandParams[0].Value = entity.MaCanDoi;
                commandParams[1].Value = entity.MaTK;
                commandParams[2].Value = entity.MaCT;
                commandParams[3].Value = entity.Thang;
                commandParams[4].Value = entity.DUDK;
                commandParams[5].Value = entity.PSNO;
                commandParams[6].Value = entity.PSCO;
                commandParams[7].Value = entity.DUCK;
                commandParams[8].Value = entity.DUDKNT;
                commandParams[9].Value = entity.PSNONT;
                commandParams[10].Value = entity.PSCONT;
                commandParams[11].Value = entity.DUCKNT;

                // There is no output parameter here, so the entity is returned with the key it
                // already had.
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, 
                                          SQL_CanDoi_UPDATE, commandParams);
             }

            // Both branches return the caller's own object.
            return savedCanDoi;
        }

        /// <summary>
        /// Generate parameter list for inserting new record
        /// </summary>
        /// <returns>Array of SqlParameter</returns>
		private static SqlParameter[] GetInsertParameters()
        {
            // A new array is built on every call because a SqlParameter can belong to only one
            // command's parameter collection at a time. The declared sizes cap how much text is
            // sent: 3 characters for @MaTK, 20 for @MaCT and 6 for the fixed-length @Thang.
            SqlParameter[] commandParams = new SqlParameter[]
                {
					new SqlParameter("@MaTK", SqlDbType.NVarChar, 3),
					new SqlParameter("@MaCT", SqlDbType.NVarChar, 20),
					new SqlParameter("@Thang", SqlDbType.Char, 6),
					new SqlParameter("@DUDK", SqlDbType.Float, 8),
					new SqlParameter("@PSNO", SqlDbType.Float, 8),
					new SqlParameter("@PSCO", SqlDbType.Float, 8),
					new SqlParameter("@DUCK", SqlDbType.Float, 8),
					new SqlParameter("@DUDKNT", SqlDbType.Float, 8),
					new SqlParameter("@PSNONT", SqlDbType.Float, 8),
					new SqlParameter("@PSCONT", SqlDbType.Float, 8),
					new SqlParameter("@DUCKNT", SqlDbType.Float, 8),
					new SqlParameter("@MaCanDoi", SqlDbType.BigInt, 8)
				};		            

            // SaveCanDoi relies on @MaCanDoi being at index 11.
            return commandParams;
        }

        /// <summary>
        /// Generate parameter list for updating record
        /// </summary>
        /// <returns>Array of SqlParameter</returns>
        private static SqlParameter[] GetUpdateParameters()
        {
            // Holds the same eleven data parameters as the insert list, shifted one place right by
            // @MaCanDoi at index 0. An update value at index n therefore matches insert index n
            // minus 1.
            SqlParameter[] commandParams = new SqlParameter[]
                {
					new SqlParameter("@MaCanDoi", SqlDbType.BigInt, 8),
					new SqlParameter("@MaTK", SqlDbType.NVarChar, 3),
					new SqlParameter("@MaCT", SqlDbType.NVarChar, 20),
					new SqlParameter("@Thang", SqlDbType.Char, 6),
					new SqlParameter("@DUDK", SqlDbType.Float, 8),
					new SqlParameter("@PSNO", SqlDbType.Float, 8),
					new SqlParameter("@PSCO", SqlDbType.Float, 8),
					new SqlParameter("@DUCK", SqlDbType.Float, 8),
					new SqlParameter("@DUDKNT", SqlDbType.Float, 8),
					new SqlParameter("@PSNONT", SqlDbType.Float, 8),
					new SqlParameter("@PSCONT", SqlDbType.Float, 8),
					new SqlParameter("@DUCKNT", SqlDbType.Float, 8)
				};
			
			// Has length 12, matching indexes 0 to 11, which SaveCanDoi's update branch fills.
			return commandParams;
        }
        #endregion
    }
}
