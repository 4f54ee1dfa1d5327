/*
 * Reads and writes CongNoTuyen records in SQL Server, always through stored procedures invoked
 * with SqlHelper on SqlHelper.SQLConnectionString. Each reading method maps columns 0 to 6 by
 * position onto a CongNoTuyenEntity and skips database nulls, so those properties keep their
 * default values. The dynamic select and delete pass the caller's filter and sort text on to the
 * procedure as parameters. SaveCongNoTuyen decides between insert and update from the key: a zero
 * key means a new row, and the key the database assigns is copied back onto the entity. The class
 * keeps no state apart from its constant procedure names.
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
    /// Data access layer của công nợ tuyến được thực hiện bởi SQLSERVER
    /// </summary>
	public class CongNoTuyenDAO : ICongNoTuyen
	{
    
		#region Tên stored procedure
        /// <summary>
        /// Procedure names; SQL_CongNoTuyen_SELECT_DYNAMIC serves both SelectByCondition and
        /// SelectTableByCondition, so a change to it affects both the entity list and the DataSet
        /// result.
        /// </summary>
        private const string SQL_CongNoTuyen_INSERT = "[dbo].usp_InsertCongNoTuyen";
        private const string SQL_CongNoTuyen_UPDATE = "[dbo].usp_UpdateCongNoTuyen";
        private const string SQL_CongNoTuyen_DELETE = "[dbo].usp_DeleteCongNoTuyen";
        private const string SQL_CongNoTuyen_SELECT = "[dbo].usp_SelectCongNoTuyen";
        private const string SQL_CongNoTuyen_SELECT_ALL = "[dbo].usp_SelectCongNoTuyensAll";
        private const string SQL_CongNoTuyen_SELECT_DYNAMIC = "[dbo].usp_SelectCongNoTuyensDynamic";
        private const string SQL_CongNoTuyen_DELETE_DYNAMIC = "[dbo].usp_DeleteCongNoTuyensDynamic";
		#endregion
	
		#region Implementation of ICongNoTuyen
	        
		/// <summary>
		/// Lấy tất cả các công nợ tuyến
		/// </summary>
		/// <returns>IList danh sách các công nợ tuyến</returns>
 		public IList<CongNoTuyenEntity> SelectAll()
		{
			// The list is created before the query, so a table with no rows gives an empty list
			// rather than null.
			IList<CongNoTuyenEntity> lstCongNoTuyen = new List<CongNoTuyenEntity>();
			using (SqlDataReader drCongNoTuyen = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_CongNoTuyen_SELECT_ALL))
			{
				while (drCongNoTuyen.Read())
				{
					CongNoTuyenEntity congnotuyen=new CongNoTuyenEntity();
					#region Doc data tu DataReader
					// Mapping is by ordinal, so the procedure must return MaCongNoTuyen, MaTuyen,
					// Thang, DUDK, PSNO, PSCO, DUCK in this order; GetInt64 and GetDouble throw
					// InvalidCastException if a column's SQL type does not match.
					if (!drCongNoTuyen.IsDBNull(0))
						congnotuyen.MaCongNoTuyen = drCongNoTuyen.GetInt64(0);

					if (!drCongNoTuyen.IsDBNull(1))
						congnotuyen.MaTuyen = drCongNoTuyen.GetInt64(1);
					
					if (!drCongNoTuyen.IsDBNull(2))
						congnotuyen.Thang = drCongNoTuyen.GetString(2);
					
					if (!drCongNoTuyen.IsDBNull(3))
						congnotuyen.DUDK = drCongNoTuyen.GetDouble(3);
					
					if (!drCongNoTuyen.IsDBNull(4))
						congnotuyen.PSNO = drCongNoTuyen.GetDouble(4);
					
					if (!drCongNoTuyen.IsDBNull(5))
						congnotuyen.PSCO = drCongNoTuyen.GetDouble(5);
					
					if (!drCongNoTuyen.IsDBNull(6))
						congnotuyen.DUCK = drCongNoTuyen.GetDouble(6);
					#endregion
					lstCongNoTuyen.Add(congnotuyen);
				}
			}

			return lstCongNoTuyen;
		}
		
		/// <summary>
		/// Lấy công nợ tuyến theo điều kiện
		/// </summary>
 		public IList<CongNoTuyenEntity> SelectByCondition(string whereClause, string orderBy)
		{
		
            IList<CongNoTuyenEntity> lstCongNoTuyen = new List<CongNoTuyenEntity>();

            // The filter and sort strings are passed as text to the procedure, so callers write
            // them in SQL syntax, e.g. "MaTuyen=5" and "Thang"; declared sizes are 500 and 250
            // characters.
            SqlParameter[] parameterValues = new SqlParameter[]
                { new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
				    new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250) 
				};

            parameterValues[0].Value = whereClause;
            parameterValues[1].Value = orderBy;

			using (SqlDataReader drCongNoTuyen = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,CommandType.StoredProcedure, SQL_CongNoTuyen_SELECT_DYNAMIC,parameterValues))
			{
				while (drCongNoTuyen.Read())
				{
				    CongNoTuyenEntity congnotuyen=new CongNoTuyenEntity();
					
					#region Doc data tu DataReader
					// Same positional mapping as SelectAll and GetCongNoTuyen; a column change
					// must be made in all three readers.
					if (!drCongNoTuyen.IsDBNull(0))
						congnotuyen.MaCongNoTuyen = drCongNoTuyen.GetInt64(0);

					if (!drCongNoTuyen.IsDBNull(1))
						congnotuyen.MaTuyen = drCongNoTuyen.GetInt64(1);
					
					if (!drCongNoTuyen.IsDBNull(2))
						congnotuyen.Thang = drCongNoTuyen.GetString(2);
					
					if (!drCongNoTuyen.IsDBNull(3))
						congnotuyen.DUDK = drCongNoTuyen.GetDouble(3);
					
					if (!drCongNoTuyen.IsDBNull(4))
						congnotuyen.PSNO = drCongNoTuyen.GetDouble(4);
					
					if (!drCongNoTuyen.IsDBNull(5))
						congnotuyen.PSCO = drCongNoTuyen.GetDouble(5);
					
					if (!drCongNoTuyen.IsDBNull(6))
						congnotuyen.DUCK = drCongNoTuyen.GetDouble(6);
					#endregion
				
					lstCongNoTuyen.Add(congnotuyen);
				}
			}

			return lstCongNoTuyen;
		}

        /// <summary>
        /// Lấy công nợ tuyến theo điều kiện
        /// </summary>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {

            SqlParameter[] parameterValues = new SqlParameter[] 
                { new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
				    new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250) 
				};

            parameterValues[0].Value = whereClause;
            parameterValues[1].Value = orderBy;

            // Uses the same dynamic procedure as SelectByCondition but returns the raw result set,
            // so the columns appear with whatever names the procedure gives them, not mapped to
            // entity properties.
            DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_CongNoTuyen_SELECT_DYNAMIC, parameterValues);

            return ds;
        }

		/// <summary>
		/// Lấy công nợ tuyến theo khóa chính
		/// </summary>
		public CongNoTuyenEntity GetCongNoTuyen(Int64 maCongNoTuyen)
		{
            // The entity exists before the lookup, so an unknown key returns an entity with all
            // defaults (MaCongNoTuyen 0), not null; callers detect a miss by checking for key 0.
            CongNoTuyenEntity congnotuyen = new CongNoTuyenEntity();
			SqlParameter[] parameterValues = new SqlParameter[]{
				new SqlParameter("@MaCongNoTuyen", SqlDbType.BigInt)
				};
			parameterValues[0].Value = maCongNoTuyen;

			using (SqlDataReader drCongNoTuyen = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_CongNoTuyen_SELECT,parameterValues))
			{
        		// Only the first row is read; any further rows from the procedure are ignored.
        		if (drCongNoTuyen.Read())
				{
        			#region Doc data tu DataReader
					if (!drCongNoTuyen.IsDBNull(0))
						congnotuyen.MaCongNoTuyen = drCongNoTuyen.GetInt64(0);

					if (!drCongNoTuyen.IsDBNull(1))
						congnotuyen.MaTuyen = drCongNoTuyen.GetInt64(1);
					
					if (!drCongNoTuyen.IsDBNull(2))
						congnotuyen.Thang = drCongNoTuyen.GetString(2);
					
					if (!drCongNoTuyen.IsDBNull(3))
						congnotuyen.DUDK = drCongNoTuyen.GetDouble(3);
					
					if (!drCongNoTuyen.IsDBNull(4))
						congnotuyen.PSNO = drCongNoTuyen.GetDouble(4);
					
					if (!drCongNoTuyen.IsDBNull(5))
						congnotuyen.PSCO = drCongNoTuyen.GetDouble(5);
					
					if (!drCongNoTuyen.IsDBNull(6))
						congnotuyen.DUCK = drCongNoTuyen.GetDouble(6);
					#endregion
				}
			}
			return congnotuyen;
		}
		
		/// <summary>
		/// Xóa công nợ tuyến
		/// </summary>
 		public void DeleteCongNoTuyen(Int64 maCongNoTuyen)
		{
			SqlParameter[] parameterValues = new SqlParameter[]{
				new SqlParameter("@MaCongNoTuyen", SqlDbType.BigInt)
				};
			parameterValues[0].Value = maCongNoTuyen;

			// The affected-row count is discarded, so deleting a key that matches no row does not
			// raise anything here.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,CommandType.StoredProcedure, SQL_CongNoTuyen_DELETE, parameterValues);
		}
		
		/// <summary>
		/// Xóa công nợ tuyến theo điều kiện
		/// </summary>
		public void DeleteCongNoTuyenByCondition(string whereClause)
		{
            SqlParameter[] parameterValues = new SqlParameter[]{
				new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
				};
			parameterValues[0].Value = whereClause;

            // The condition text goes to the procedure unchanged; an empty condition is passed as
            // is, and its effect depends on the procedure.
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_CongNoTuyen_DELETE_DYNAMIC, parameterValues);
		}
		
		/// <summary>
		/// Khởi tạo tất cả input parameter để thêm mới công nợ tuyến
		/// </summary>
        private static SqlParameter[] GetInsertParameters()
        {
            // SaveCongNoTuyen fills this array by index, so the order matters: indexes 0 to 5 are
            // the data fields and index 6 is the key that receives the new value; reordering
            // requires changing those assignments too.
            return new SqlParameter[] { new SqlParameter("@MaTuyen",SqlDbType.BigInt,8),
			 new SqlParameter("@Thang",SqlDbType.Char,6),
			 new SqlParameter("@DUDK",SqlDbType.Float,8),
			 new SqlParameter("@PSNO",SqlDbType.Float,8),
			 new SqlParameter("@PSCO",SqlDbType.Float,8),
			 new SqlParameter("@DUCK",SqlDbType.Float,8),
			 new SqlParameter("@MaCongNoTuyen", SqlDbType.BigInt, 8)
			};
        }
		
		/// <summary>
		/// Khởi tạo tất cả input parameter để cập nhật công nợ tuyến
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
        {
            // Here the key is at index 0, ahead of the data fields, which is the reverse of the
            // insert layout; the update branch indexes it to match.
            return new SqlParameter[] { new SqlParameter("@MaCongNoTuyen",SqlDbType.BigInt,8),
			 new SqlParameter("@MaTuyen",SqlDbType.BigInt,8),
			 new SqlParameter("@Thang",SqlDbType.Char,6),
			 new SqlParameter("@DUDK",SqlDbType.Float,8),
			 new SqlParameter("@PSNO",SqlDbType.Float,8),
			 new SqlParameter("@PSCO",SqlDbType.Float,8),
			 new SqlParameter("@DUCK",SqlDbType.Float,8)
			};
        }

		/// <summary>
		/// Cập nhật thông tin công nợ tuyến
		/// </summary>
		public CongNoTuyenEntity SaveCongNoTuyen(CongNoTuyenEntity entity)
		{
            // result is the same reference as entity, so an insert writes the new key into the
            // caller's object as well.
            CongNoTuyenEntity result = entity;
            SqlParameter[] parameterValues;
		
			// Zero marks an unsaved record: an entity with MaCongNoTuyen 0 is inserted and
			// receives, say, 42 from the database; saving it again with 42 takes the update
			// branch.
			if(entity.MaCongNoTuyen == 0)
			{
				// Thêm mới
				parameterValues = GetInsertParameters();
				parameterValues[0].Value = entity.MaTuyen;
				parameterValues[1].Value = entity.Thang;
				parameterValues[2].Value = entity.DUDK;
				parameterValues[3].Value = entity.PSNO;
				parameterValues[4].Value = entity.PSCO;
				parameterValues[5].Value = entity.DUCK;
				// Marking the key parameter as Output lets the insert procedure hand back the
				// generated key after ExecuteNonQuery.
				parameterValues[6].Direction = ParameterDirection.Output;
							
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_CongNoTuyen_INSERT, parameterValues);
				// The cast requires the procedure to set a non-null bigint; a DBNull here throws
				// InvalidCastException after the row has already been inserted.
				result.MaCongNoTuyen = (Int64)parameterValues[6].Value;
			}
			else
			{
				// Cập nhật
				parameterValues = GetUpdateParameters();
				parameterValues[0].Value = entity.MaCongNoTuyen;
				parameterValues[1].Value = entity.MaTuyen;
				parameterValues[2].Value = entity.Thang;
				parameterValues[3].Value = entity.DUDK;
				parameterValues[4].Value = entity.PSNO;
				parameterValues[5].Value = entity.PSCO;
				parameterValues[6].Value = entity.DUCK;
				
				// The update does not re-read the row, so the returned entity reflects only what
				// the caller supplied.
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_CongNoTuyen_UPDATE, parameterValues);
			}
			
			// Both branches return the same object that was passed in.
			return result;
		}
		#endregion
	}
}
