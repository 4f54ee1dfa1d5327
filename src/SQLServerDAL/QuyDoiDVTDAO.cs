/*
 * Reads and writes QuyDoiDVT rows through stored procedures run by SqlHelper, turning each result
 * row into a QuyDoiDVTEntity by column position. The three readers share one eight-column mapping,
 * and a null column is skipped so the entity keeps that property's default. SaveQuyDoiDVT inserts
 * or updates depending on whether the key is 0. It fills a new parameter array from
 * GetInsertParameters or GetUpdateParameters, then copies the server-set output values back into
 * the caller's own entity. The conditional select and delete pass the caller's text to the dynamic
 * procedures as parameters.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using BRAMETO.Common;
using BRAMETO.IDAL;
using BRAMETO.Entity;

namespace BRAMETO.SQLServerDAL
{
	/// <summary>
	/// Data access for the [dbo].[QuyDoiDVT] table.
	/// </summary>
	public class QuyDoiDVTDAO : IQuyDoiDVT
	{
		#region SQL_QuyDoiDVT_INSERT.		
		/// <summary>
		/// These are procedure names, not SQL text, because every call below runs them with
		/// CommandType.StoredProcedure.
		/// </summary>
		private const string SQL_QuyDoiDVT_INSERT = "[dbo].usp_InsertQuyDoiDVT";
		#endregion SQL_QuyDoiDVT_INSERT.
		
		#region SQL_QuyDoiDVT_UPDATE.
		private const string SQL_QuyDoiDVT_UPDATE = "[dbo].usp_UpdateQuyDoiDVT";
		#endregion SQL_QuyDoiDVT_UPDATE.
		
		#region SQL_QuyDoiDVT_DELETE.
		private const string SQL_QuyDoiDVT_DELETE = "[dbo].usp_DeleteQuyDoiDVT";
		#endregion SQL_QuyDoiDVT_DELETE.
		
		#region SQL_QuyDoiDVT_SELECT.
		private const string SQL_QuyDoiDVT_SELECT = "[dbo].usp_SelectQuyDoiDVT";
		#endregion SQL_QuyDoiDVT_SELECT.
        
        #region SQL_QuyDoiDVT_SELECT_ALL.
		private const string SQL_QuyDoiDVT_SELECT_ALL = "[dbo].usp_SelectQuyDoiDVTsAll";
		#endregion SQL_QuyDoiDVT_SELECT_ALL.
        
        #region SQL_QuyDoiDVT_SELECT_DYNAMIC.
		private const string SQL_QuyDoiDVT_SELECT_DYNAMIC = "[dbo].usp_SelectQuyDoiDVTsDynamic";
		#endregion SQL_QuyDoiDVT_SELECT_DYNAMIC.
        
        #region SQL_QuyDoiDVT_DELETE_DYNAMIC.
		private const string SQL_QuyDoiDVT_DELETE_DYNAMIC = "[dbo].usp_DeleteQuyDoiDVTsDynamic";
		#endregion SQL_QuyDoiDVT_DELETE_DYNAMIC.
        
        #region SelectAll.
        /// <summary>
		/// Selects rows from the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <returns>A collection of<see cref="QuyDoiDVTEntity"/> objects.</returns> 
		public IList<QuyDoiDVTEntity> SelectAll()
		{
			// No parameters are needed here, so null is passed. The reader is disposed by the
			// using block once the list is returned.
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_QuyDoiDVT_SELECT_ALL, null))
			{
				// If the procedure returns no rows, the caller gets an empty list, not null.
				IList<QuyDoiDVTEntity> quyDoiDVTCollection = new List<QuyDoiDVTEntity>();
				while (reader.Read())
				{
					QuyDoiDVTEntity entity = new QuyDoiDVTEntity();
					// Columns are read by position, so the procedure must return, in this order: a
					// bigint key, two int unit codes, a float ratio, the creator int, the created
					// datetime, the modifier int and the modified datetime. A column of a
					// different type makes the typed getter throw.
					if (!reader.IsDBNull(0)) entity.MaQuyDoi = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) entity.MaDVT1 = reader.GetInt32(1);
					if (!reader.IsDBNull(2)) entity.MaDVT2 = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) entity.TyLeQuyDoi = reader.GetDouble(3);
					if (!reader.IsDBNull(4)) entity.MaNguoiTao = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) entity.NgayTao = reader.GetDateTime(5);
					if (!reader.IsDBNull(6)) entity.MaNguoiSua = reader.GetInt32(6);
					if (!reader.IsDBNull(7)) entity.NgaySua = reader.GetDateTime(7);
					// A new entity is made for each row, so the list never holds the same object
					// twice.
					quyDoiDVTCollection.Add(entity);
				}
				return quyDoiDVTCollection;
			}
		}
        #endregion SelectAll.
        
        #region SelectByCondition.
        /// <summary>
		/// Selects rows from the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <param name="whereClause">The search criteria.</param>
		/// <param name="orderBy">The sort expression.</param>				
		/// <returns>A collection of<see cref="QuyDoiDVTEntity"/> objects.</returns> 
		public IList<QuyDoiDVTEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<QuyDoiDVTEntity> quyDoiDVTCollection = new List<QuyDoiDVTEntity>();
            SqlParameter[] spParams = new SqlParameter[2];
			// The criteria and sort text are sent as sized NVarChar values of 500 and 250
			// characters, the same sizes used by SelectTableByCondition and the dynamic delete.
			spParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			spParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
            
            spParams[0].Value = whereClause;
			spParams[1].Value = orderBy;
            
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_QuyDoiDVT_SELECT_DYNAMIC, spParams))
			{
				while (reader.Read())
				{
					QuyDoiDVTEntity entity = new QuyDoiDVTEntity();
					// This mapping repeats the one in SelectAll and GetQuyDoiDVT, so a change to
					// the column order has to be made in all three places.
					if (!reader.IsDBNull(0)) entity.MaQuyDoi = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) entity.MaDVT1 = reader.GetInt32(1);
					if (!reader.IsDBNull(2)) entity.MaDVT2 = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) entity.TyLeQuyDoi = reader.GetDouble(3);
					if (!reader.IsDBNull(4)) entity.MaNguoiTao = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) entity.NgayTao = reader.GetDateTime(5);
					if (!reader.IsDBNull(6)) entity.MaNguoiSua = reader.GetInt32(6);
					if (!reader.IsDBNull(7)) entity.NgaySua = reader.GetDateTime(7);
					quyDoiDVTCollection.Add(entity);
				}
				return quyDoiDVTCollection;
			}			
		}
    	#endregion SelectByCondition.  
    	
    	#region SelectTableByCondition.
    	/// <summary>
		/// Selects rows from the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <param name="whereClause">The search criteria.</param>
		/// <param name="orderBy">The sort expression.</param>				
		/// <returns>A<see cref="DataSet"/> holding the rows.</returns> 
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
		    SqlParameter[] spParams = new SqlParameter[2];
			spParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);
			spParams[1] = new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250);
            
            spParams[0].Value = whereClause;
			spParams[1].Value = orderBy;
            
			// This runs the same dynamic procedure as SelectByCondition but returns the raw
			// DataSet. Columns keep the procedure's names and types, and nulls stay as DBNull
			// because nothing maps them.
			DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_QuyDoiDVT_SELECT_DYNAMIC, spParams);
			return ds;						
		}
    	#endregion SelectTableByCondition.    	
    	
		#region GetQuyDoiDVT.
        /// <summary>
		/// Gets a row from the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <param name="maQuyDoi">Primary Key.</param>
		/// <returns>A<see cref="QuyDoiDVTEntity"/> object.</returns>
		public QuyDoiDVTEntity GetQuyDoiDVT(long maQuyDoi)
		{
			// The entity is created before the query. When no row matches, callers get back this
			// unfilled entity rather than null, so they must check its fields to detect a miss.
			QuyDoiDVTEntity quyDoiDVT= new QuyDoiDVTEntity();
			SqlParameter[] spParams = new SqlParameter[1];
			spParams[0] = new SqlParameter("@MaQuyDoi", SqlDbType.BigInt);
			spParams[0].Value = maQuyDoi;
            
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_QuyDoiDVT_SELECT, spParams))
			{
				// Only the first row is read. Any further rows from the procedure are ignored.
				if (reader.Read())
				{
					if (!reader.IsDBNull(0)) quyDoiDVT.MaQuyDoi = reader.GetInt64(0);
					if (!reader.IsDBNull(1)) quyDoiDVT.MaDVT1 = reader.GetInt32(1);
					if (!reader.IsDBNull(2)) quyDoiDVT.MaDVT2 = reader.GetInt32(2);
					if (!reader.IsDBNull(3)) quyDoiDVT.TyLeQuyDoi = reader.GetDouble(3);
					if (!reader.IsDBNull(4)) quyDoiDVT.MaNguoiTao = reader.GetInt32(4);
					if (!reader.IsDBNull(5)) quyDoiDVT.NgayTao = reader.GetDateTime(5);
					if (!reader.IsDBNull(6)) quyDoiDVT.MaNguoiSua = reader.GetInt32(6);
					if (!reader.IsDBNull(7)) quyDoiDVT.NgaySua = reader.GetDateTime(7);
				}
			}
			return quyDoiDVT;
		}
        #endregion GetQuyDoiDVT.
		
		#region DeleteQuyDoiDVT.
        /// <summary>
        /// Deletes a row from the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <param name="maQuyDoi">Primary Key.</param>
        public void DeleteQuyDoiDVT(long maQuyDoi)
		{
			SqlParameter[] spParams = new SqlParameter[1];
			spParams[0] = new SqlParameter("@MaQuyDoi", SqlDbType.BigInt);
			spParams[0].Value = maQuyDoi;
            
			// Nothing is returned, so from here a key that matches no row cannot be told apart
			// from a successful delete.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_QuyDoiDVT_DELETE, spParams);
		}
		#endregion DeleteQuyDoiDVT.
        
        #region DeleteQuyDoiDVTByCondition.
		/// <summary>
		/// Delete rows from the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <param name="whereClause">The search criteria.</param>
		public void DeleteQuyDoiDVTByCondition(string whereClause)
		{
			SqlParameter[] spParams = new SqlParameter[1];
			spParams[0] = new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500);            
			spParams[0].Value = whereClause;
            
			// The whole criteria string goes to the dynamic delete procedure in one call, so it
			// decides which rows, and how many, are removed.
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_QuyDoiDVT_DELETE_DYNAMIC, spParams);
		}
		#endregion DeleteQuyDoiDVTByCondition.
		
		#region InsertQuyDoiDVT.
		/// <summary>
		/// Inserts a new row into, or updates an existing row in, the [dbo].[QuyDoiDVT] table.
		/// </summary>
		/// <param name="entity"><see cref="QuyDoiDVTEntity"/> object.</param>
		public QuyDoiDVTEntity SaveQuyDoiDVT(QuyDoiDVTEntity entity)
		{
		    // This is the same object the caller passed in, not a copy, so the keys and dates
		    // written below also change the caller's entity.
		    QuyDoiDVTEntity returnEntity = entity;
		    SqlParameter[] spParams;
			// A key of 0 means a new row. For example, MaQuyDoi 0 goes to the insert procedure,
			// while MaQuyDoi 15 updates row 15.
			if (entity.MaQuyDoi == 0)
			{
			    spParams = GetInsertParameters();
				spParams[0].Value = entity.MaDVT1;
				spParams[1].Value = entity.MaDVT2;
				spParams[2].Value = entity.TyLeQuyDoi;
				spParams[3].Value = entity.MaNguoiTao;
				// NgayTao is not sent. It is marked as output, so the server's value is read back
				// after the call.
				spParams[4].Direction = ParameterDirection.Output;
				// MaNguoiSua is sent on insert as well, together with MaNguoiTao.
				spParams[5].Value = entity.MaNguoiSua;
				spParams[6].Direction = ParameterDirection.Output;
				spParams[7].Direction = ParameterDirection.Output;
                
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_QuyDoiDVT_INSERT, spParams);
		
				// The insert procedure must set all three outputs. A DBNull left in any of them
				// would make these casts throw.
				returnEntity.NgayTao = (DateTime)spParams[4].Value;
				returnEntity.NgaySua = (DateTime)spParams[6].Value;
				// Writing the new key back means that saving the same entity again takes the
				// update path instead of inserting a duplicate.
				returnEntity.MaQuyDoi = (long)spParams[7].Value;
			}
			else
			{
			    spParams = GetUpdateParameters();
				// The indexes here follow the order built by GetUpdateParameters, where the key
				// comes first, unlike the insert array.
				spParams[0].Value = entity.MaQuyDoi;
				spParams[1].Value = entity.MaDVT1;
				spParams[2].Value = entity.MaDVT2;
				spParams[3].Value = entity.TyLeQuyDoi;
				spParams[4].Value = entity.MaNguoiTao;
				spParams[5].Value = entity.MaNguoiSua;
				// Only NgaySua comes back from an update. NgayTao on the entity keeps whatever
				// value the caller had.
				spParams[6].Direction = ParameterDirection.Output;
                
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_QuyDoiDVT_UPDATE, spParams);
				returnEntity.NgaySua = (DateTime)spParams[6].Value;
			}
			return returnEntity;
		}
		#endregion InsertQuyDoiDVT.
		
		#region GetInsertParameters.
		/// <summary>
		/// GetInsertParameters
		/// </summary>	
		private static SqlParameter[] GetInsertParameters()
		{
			// A new array is built on each call, so parameter values and directions set by one
			// save never carry into another. The index order here is the one SaveQuyDoiDVT relies
			// on, with the three output parameters at 4, 6 and 7.
			SqlParameter[] parms = new SqlParameter[8];			
			parms[0] = new SqlParameter("@MaDVT1", SqlDbType.Int, 4);
			parms[1] = new SqlParameter("@MaDVT2", SqlDbType.Int, 4);
			parms[2] = new SqlParameter("@TyLeQuyDoi", SqlDbType.Float, 8);
			parms[3] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
			parms[4] = new SqlParameter("@NgayTao", SqlDbType.DateTime, 8);
			parms[5] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
			parms[6] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);
			parms[7] = new SqlParameter("@MaQuyDoi", SqlDbType.BigInt, 8);
			return parms;
		}
		#endregion GetInsertParameters.
		
		#region GetUpdateParameters.
		/// <summary>
		/// GetUpdateParameters
		/// </summary>
		private static SqlParameter[] GetUpdateParameters()
		{
			// The update array has seven entries and no NgayTao, so an update cannot change the
			// created date from this side.
			SqlParameter[] parms = new SqlParameter[7];
			parms[0] = new SqlParameter("@MaQuyDoi", SqlDbType.BigInt, 8);
			parms[1] = new SqlParameter("@MaDVT1", SqlDbType.Int, 4);
			parms[2] = new SqlParameter("@MaDVT2", SqlDbType.Int, 4);
			parms[3] = new SqlParameter("@TyLeQuyDoi", SqlDbType.Float, 8);
			parms[4] = new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4);
			parms[5] = new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4);
			parms[6] = new SqlParameter("@NgaySua", SqlDbType.DateTime, 8);
			return parms;
		}
		#endregion GetUpdateParameters		
	}
}
