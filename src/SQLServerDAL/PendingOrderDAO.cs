/*
 * Reads and writes PendingOrderEntity rows by calling stored procedures through SqlHelper, and
 * copies result columns onto entities by position. Most operations come in two forms. One takes a
 * SqlConnection and SqlTransaction, so it joins the caller's transaction. The other opens its own
 * connection from SqlHelper.SQLConnectionString. Both SavePendingOrder overloads insert when MaPO
 * is 0 and update otherwise. On insert, the new key is read back from an output parameter. The
 * private parameter builders return a fresh array on each call, and the Save methods fill those
 * arrays by index.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using BRAMETO.Common;
using BRAMETO.Entity;
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL
{
	/// <summary>
	/// Holds only constant procedure names and no per-instance state.
	/// </summary>
	public class PendingOrderDAO : IPendingOrder
	{

		#region private const string	
		
		private const string SQL_PendingOrder_INSERT = "[dbo].usp_InsertPendingOrder";
		private const string SQL_PendingOrder_UPDATE = "[dbo].usp_UpdatePendingOrder";
		private const string SQL_PendingOrder_DELETE = "[dbo].usp_DeletePendingOrder";
		private const string SQL_PendingOrder_SELECT = "[dbo].usp_SelectPendingOrder";
		private const string SQL_PendingOrder_SELECT_ALL = "[dbo].usp_SelectPendingOrdersAll";
		/// <summary>
		/// The two DYNAMIC procedures take the filter, and for selects the ordering, as string
		/// parameters rather than fixed keys.
		/// </summary>
		private const string SQL_PendingOrder_SELECT_DYNAMIC = "[dbo].usp_SelectPendingOrdersDynamic";
		private const string SQL_PendingOrder_DELETE_DYNAMIC = "[dbo].usp_DeletePendingOrdersDynamic";
		#endregion


		/// <summary>
		/// Runs on the caller's connection and transaction, so the delete commits or rolls back
		/// with the rest of that work. Opening and closing con stays with the caller.
		/// </summary>
		public void DeletePendingOrder(long maPO, SqlConnection con, SqlTransaction ts)
		{
			SqlParameter[] arrParam ={						
						new SqlParameter("@MaPO", SqlDbType.BigInt)
					};

			arrParam[0].Value = maPO;
			SqlHelper.ExecuteNonQuery(
					con, 
					ts,
					CommandType.StoredProcedure,
					SQL_PendingOrder_DELETE, 
					arrParam
				);
		}

		/// <summary>
		/// whereClause travels as an NVarChar(500) parameter, so text beyond 500 characters is cut
		/// by the parameter size. Which rows are removed is decided inside the procedure.
		/// </summary>
		public void DeletePendingOrderByCondition(string whereClause, SqlConnection con, SqlTransaction ts)
		{
			SqlParameter[] arrParam ={
						new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
					};
			arrParam[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(
					con, 
					ts,
					CommandType.StoredProcedure,
					SQL_PendingOrder_DELETE_DYNAMIC, 
					arrParam);
		}

		/// <summary>
		/// Returns the same object it was given, since newEntity is just another reference to it.
		/// After an insert its MaPO holds the new key; an update leaves it unchanged.
		/// </summary>
		public PendingOrderEntity SavePendingOrder(PendingOrderEntity entity, SqlConnection con, SqlTransaction ts)
		{
			PendingOrderEntity newEntity = entity;
            
			// If identity = 0, perform an insert; Otherwise, update
			if (entity.MaPO == 0)
			{
				SqlParameter[] arrParam = GetInsertParameters();
				arrParam[0].Value = entity.MaMH;
				arrParam[1].Value = entity.SL;
				// Only @MaPO is an output. After the call it carries the key the insert procedure
				// assigned.
				arrParam[2].Direction = ParameterDirection.Output;
				
				SqlHelper.ExecuteNonQuery(
					con, 
					ts,
					CommandType.StoredProcedure,
					SQL_PendingOrder_INSERT, 
					arrParam
				);
				// The cast needs the procedure to set @MaPO. If the output comes back NULL, Value
				// is DBNull and this cast throws.
				newEntity.MaPO = (long) arrParam[2].Value;
			}
			else
			{
				// The update sends all three values, so the stored MaMH and SL are overwritten
				// with the entity's current values.
				SqlParameter[] arrParam = GetUpdateParameters();
				arrParam[0].Value = entity.MaPO;
				arrParam[1].Value = entity.MaMH;
				arrParam[2].Value = entity.SL;
				SqlHelper.ExecuteNonQuery(	
					con, 
					ts,
					CommandType.StoredProcedure,
					SQL_PendingOrder_UPDATE,
					arrParam
				);
			}		
			return newEntity;		
		}
		
		/// <summary>
		/// Rows are read by position: 0 MaPO, 1 MaMH, 2 SL. A NULL column leaves that property as
		/// the new entity set it.
		/// </summary>
		public IList<PendingOrderEntity> SelectByCondition(
			string whereClause, 
			string orderBy,
			SqlConnection con, 
			SqlTransaction ts)
		{
			IList<PendingOrderEntity> entityList = new List<PendingOrderEntity>();
			
			// Sql Parameters
			SqlParameter[] arrParam ={
						new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
						new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
					};
			arrParam[0].Value = whereClause;
			arrParam[1].Value = orderBy;
			// The using block disposes the reader once every row is copied. With no matching rows,
			// the method returns an empty list, not null.
			using (SqlDataReader reader = SqlHelper.ExecuteReader(
					con,
					ts,
					CommandType.StoredProcedure,
					SQL_PendingOrder_SELECT_DYNAMIC, 
					arrParam))
			{
				while (reader.Read())
				{
					PendingOrderEntity	entity = new PendingOrderEntity();
					// Column "MaPO"
					if(!reader.IsDBNull(0)) entity.MaPO = reader.GetInt64(0);
					// Column "MaMH"
					if(!reader.IsDBNull(1)) entity.MaMH = reader.GetInt64(1);
					// Column "SL"
					if(!reader.IsDBNull(2)) entity.SL = reader.GetDouble(2);
					entityList.Add(entity);
				}
			}
			return entityList;
		}

		/// <summary>
		/// Opens its own connection from SqlHelper.SQLConnectionString and sends a null parameter
		/// array, because the procedure takes no arguments.
		/// </summary>
		public IList<PendingOrderEntity> SelectAll(){
			IList<PendingOrderEntity> entityList = new List<PendingOrderEntity>();
			
			using (SqlDataReader reader = SqlHelper.ExecuteReader(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_PendingOrder_SELECT_ALL, 
					(SqlParameter[]) null))
			{
				while (reader.Read())
				{
					PendingOrderEntity entity = new PendingOrderEntity();
					// Column "MaPO"
					if(!reader.IsDBNull(0)) entity.MaPO = reader.GetInt64(0);
					// Column "MaMH"
					if(!reader.IsDBNull(1)) entity.MaMH = reader.GetInt64(1);
					// Column "SL"
					if(!reader.IsDBNull(2)) entity.SL = reader.GetDouble(2);
					entityList.Add(entity);
				}
			}
			return entityList;
		}

		/// <summary>
		/// Same mapping as the transactional overload, but it runs on its own connection outside
		/// any caller transaction.
		/// </summary>
		public IList<PendingOrderEntity> SelectByCondition(
			string whereClause, 
			string orderBy)
		{
			IList<PendingOrderEntity> entityList = new List<PendingOrderEntity>();
			
			// Sql Parameters
			SqlParameter[] arrParam ={
						new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
						new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
					};
			arrParam[0].Value = whereClause;
			arrParam[1].Value = orderBy;
			using (SqlDataReader reader = SqlHelper.ExecuteReader(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_PendingOrder_SELECT_DYNAMIC, 
					arrParam))
			{
				while (reader.Read())
				{
					PendingOrderEntity	entity = new PendingOrderEntity();
					// Column "MaPO"
					if(!reader.IsDBNull(0)) entity.MaPO = reader.GetInt64(0);
					// Column "MaMH"
					if(!reader.IsDBNull(1)) entity.MaMH = reader.GetInt64(1);
					// Column "SL"
					if(!reader.IsDBNull(2)) entity.SL = reader.GetDouble(2);
					entityList.Add(entity);
				}
			}
			return entityList;
		}

		/// <summary>
		/// Runs the same dynamic select but returns SqlHelper's DataSet directly, without mapping
		/// rows to entities.
		/// </summary>
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			// Sql Parameters
			SqlParameter[] arrParam ={
						new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
						new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
					};
			arrParam[0].Value = whereClause;
			arrParam[1].Value = orderBy;
			return SqlHelper.ExecuteDataset(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_PendingOrder_SELECT_DYNAMIC, 
					arrParam);
		}
		
		/// <summary>
		/// If no row matches, the method returns a fresh entity instead of null. A missing order is
		/// therefore told apart only by its property values.
		/// </summary>
		public PendingOrderEntity GetPendingOrder(long maPO)
		{
			// Entity
			PendingOrderEntity entity = new PendingOrderEntity(); 

			SqlParameter[] arrParam ={						
						new SqlParameter("@MaPO", SqlDbType.BigInt)
					};

			arrParam[0].Value = maPO;		
			SqlDataReader reader = SqlHelper.ExecuteReader(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_PendingOrder_SELECT, 
					arrParam
				);
			
			// The finally block disposes the reader even if a Get call throws, for example when a
			// column type does not match GetInt64 or GetDouble.
			try
			{ 
				if (reader.Read())
				{
					// Column "MaPO"
					if(!reader.IsDBNull(0)) entity.MaPO = reader.GetInt64(0);
					// Column "MaMH"
					if(!reader.IsDBNull(1)) entity.MaMH = reader.GetInt64(1);
					// Column "SL"
					if(!reader.IsDBNull(2)) entity.SL = reader.GetDouble(2);
				}
			}
			finally
			{
				if (reader != null) reader.Dispose();
			}
			return entity;
		}
		
		/// <summary>
		/// Non-transactional form of the delete by key. It commits on its own as soon as the
		/// procedure finishes.
		/// </summary>
		public void DeletePendingOrder(long maPO)
		{
			SqlParameter[] arrParam ={						
						new SqlParameter("@MaPO", SqlDbType.BigInt)
					};

			arrParam[0].Value = maPO;
			SqlHelper.ExecuteNonQuery(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_PendingOrder_DELETE, 
					arrParam
				);
		}

		public void DeletePendingOrderByCondition(string whereClause)
		{
			SqlParameter[] arrParam ={
						new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
					};
			arrParam[0].Value = whereClause;
			SqlHelper.ExecuteNonQuery(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_PendingOrder_DELETE_DYNAMIC, 
					arrParam);
		}

		public PendingOrderEntity SavePendingOrder(PendingOrderEntity entity)
		{
			PendingOrderEntity newEntity = entity;
            
			// If identity = 0, perform an insert; Otherwise, update
			if (entity.MaPO == 0)
			{
				SqlParameter[] arrParam = GetInsertParameters();
				arrParam[0].Value = entity.MaMH;
				arrParam[1].Value = entity.SL;
				arrParam[2].Direction = ParameterDirection.Output;
				
				SqlHelper.ExecuteNonQuery(
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_PendingOrder_INSERT, 
					arrParam
				);
				newEntity.MaPO = (long) arrParam[2].Value;
			}
			else
			{
				SqlParameter[] arrParam = GetUpdateParameters();
				arrParam[0].Value = entity.MaPO;
				arrParam[1].Value = entity.MaMH;
				arrParam[2].Value = entity.SL;
				SqlHelper.ExecuteNonQuery(	
					SqlHelper.SQLConnectionString, 
					CommandType.StoredProcedure,
					SQL_PendingOrder_UPDATE,
					arrParam
				);
			}		
			return newEntity;		
		}

		// Create Parameters
		private static SqlParameter[] GetInsertParameters()
		{
			// The index order is relied on by both Save methods: 0 @MaMH, 1 @SL, 2 @MaPO, which is
			// set to Output by the caller.
			SqlParameter[] arrParam ={
														new SqlParameter("@MaMH", SqlDbType.BigInt, 8),
														new SqlParameter("@SL", SqlDbType.Float, 8),
														new SqlParameter("@MaPO", SqlDbType.BigInt, 8)
					};
			return arrParam;
		}

		// Create Parameters
		private static SqlParameter[] GetUpdateParameters()
		{
			// Here the key @MaPO is at index 0, unlike the insert array where it comes last. The
			// Save methods fill indexes 0 to 2 to match.
			SqlParameter[] arrParam ={
														new SqlParameter("@MaPO", SqlDbType.BigInt, 8),
														new SqlParameter("@MaMH", SqlDbType.BigInt, 8),
														new SqlParameter("@SL", SqlDbType.Float, 8)
					};
			return arrParam;
		}
	}
}
