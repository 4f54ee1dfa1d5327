/*
 * Reads and writes TienTeEntity rows through SQL Server stored procedures by way of SqlHelper, in
 * the same pattern as MatHang_GiaDAO. Readers map columns 0 to 5 by position, and the dynamic
 * methods pass filter and sort text as parameters. SaveTienTe picks insert or update from MaTienTe
 * and copies the procedure's output values back into the entity. Only constant procedure names are
 * held, so no state carries between calls.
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
	public class TienTeDAO:ITienTe
	{
		private const string SQL_TienTe_INSERT="[dbo].usp_InsertTienTe";
		private const string SQL_TienTe_UPDATE="[dbo].usp_UpdateTienTe";
		private const string SQL_TienTe_DELETE="[dbo].usp_DeleteTienTe";
		private const string SQL_TienTe_SELECT="[dbo].usp_SelectTienTe";
		private const string SQL_TienTe_SELECT_ALL="[dbo].usp_SelectTienTesAll";
		private const string SQL_TienTe_SELECT_DYNAMIC="[dbo].usp_SelectTienTesDynamic";
		private const string SQL_TienTe_DELETE_DYNAMIC="[dbo].usp_DeleteTienTesDynamic";
		#region Implement Methods
		/// <summary>
		/// Builds one entity per row of the select-all result; no rows give an empty list rather
		/// than null.
		/// </summary>
		public IList<TienTeEntity> SelectAll()
		{
			IList<TienTeEntity> listToReturn=new List<TienTeEntity>();
			using (SqlDataReader rd=SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_TienTe_SELECT_ALL,(SqlParameter[])null))
			{
				while(rd.Read())
				{
					TienTeEntity entity=new TienTeEntity();
					// Position and type must match the procedure's output: int, a string column,
					// int, datetime, int, datetime. NULL columns leave the defaults in place, such
					// as an empty TenTienTe.
					if (!rd.IsDBNull(0)) entity.MaTienTe=rd.GetInt32(0);
                     if (!rd.IsDBNull(1)) entity.TenTienTe=rd.GetString(1);
                     if (!rd.IsDBNull(2)) entity.MaNguoiTao=rd.GetInt32(2);
                     if (!rd.IsDBNull(3)) entity.NgayTao=rd.GetDateTime(3);
                     if (!rd.IsDBNull(4)) entity.MaNguoiSua=rd.GetInt32(4);
                     if (!rd.IsDBNull(5)) entity.NgaySua=rd.GetDateTime(5);

				    listToReturn.Add(entity);
				}
			}
			return listToReturn;
		}
		/// <summary>
		/// Sends the filter and sort text, cut to 500 and 250 characters, to the dynamic select
		/// procedure and maps the rows exactly as SelectAll does.
		/// </summary>
		public IList<TienTeEntity> SelectByCondition(string whereClause,string orderBy)
		{
			IList<TienTeEntity> listToReturn=new List<TienTeEntity>();
			SqlParameter[] parameters=new SqlParameter[]{
				new SqlParameter("@WhereCondition",SqlDbType.NVarChar,500),
				new SqlParameter("@OrderByExpression",SqlDbType.NVarChar,250)};
			parameters[0].Value=whereClause;
			parameters[1].Value=orderBy;
			using (SqlDataReader rd=SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_TienTe_SELECT_DYNAMIC,parameters))
			{
				while(rd.Read())
				{
					TienTeEntity entity=new TienTeEntity();
					if (!rd.IsDBNull(0)) entity.MaTienTe=rd.GetInt32(0);
                     if (!rd.IsDBNull(1)) entity.TenTienTe=rd.GetString(1);
                     if (!rd.IsDBNull(2)) entity.MaNguoiTao=rd.GetInt32(2);
                     if (!rd.IsDBNull(3)) entity.NgayTao=rd.GetDateTime(3);
                     if (!rd.IsDBNull(4)) entity.MaNguoiSua=rd.GetInt32(4);
                     if (!rd.IsDBNull(5)) entity.NgaySua=rd.GetDateTime(5);

				    listToReturn.Add(entity);
				}
			}
			return listToReturn;
		}
		
		/// <summary>
		/// Same dynamic procedure and parameters as SelectByCondition, returning SqlHelper's
		/// DataSet unmapped.
		/// </summary>
		public DataSet SelectTableByCondition(string whereClause,string orderBy)
		{
			SqlParameter[] parameters=new SqlParameter[]{
				new SqlParameter("@WhereCondition",SqlDbType.NVarChar,500),
				new SqlParameter("@OrderByExpression",SqlDbType.NVarChar,250)};
			parameters[0].Value=whereClause;
			parameters[1].Value=orderBy;
			DataSet dsToReturn=SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_TienTe_SELECT_DYNAMIC,parameters);
			return dsToReturn;
		}
		
		/// <summary>
		/// Maps only the first row; an unknown key gives a fresh entity with MaTienTe 0 and an
		/// empty name, not null.
		/// </summary>
		public TienTeEntity GetTienTe(int maTienTe)
		{
			TienTeEntity entityToReturn=new TienTeEntity();
			SqlParameter[] parameters=new SqlParameter[]{
				new SqlParameter("@MaTienTe",SqlDbType.Int)};
			parameters[0].Value=maTienTe;
			using (SqlDataReader rd=SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_TienTe_SELECT,parameters))
			{
				if (rd.Read())
				{
					if (!rd.IsDBNull(0)) entityToReturn.MaTienTe=rd.GetInt32(0);
                     if (!rd.IsDBNull(1)) entityToReturn.TenTienTe=rd.GetString(1);
                     if (!rd.IsDBNull(2)) entityToReturn.MaNguoiTao=rd.GetInt32(2);
                     if (!rd.IsDBNull(3)) entityToReturn.NgayTao=rd.GetDateTime(3);
                     if (!rd.IsDBNull(4)) entityToReturn.MaNguoiSua=rd.GetInt32(4);
                     if (!rd.IsDBNull(5)) entityToReturn.NgaySua=rd.GetDateTime(5);
				}
			}
			return entityToReturn;
		}
		
		/// <summary>
		/// Deletes by int key without reporting whether a row existed.
		/// </summary>
		public void DeleteTienTe(int maTienTe)
		{
			SqlParameter[] parameters=new SqlParameter[]{
				new SqlParameter("@MaTienTe",SqlDbType.Int)};
			parameters[0].Value=maTienTe;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_TienTe_DELETE,parameters);
		}
		
		/// <summary>
		/// Which rows are deleted depends wholly on the filter text given to the dynamic delete
		/// procedure.
		/// </summary>
		public void DeleteTienTeByCondition(string whereClause)
		{
			SqlParameter[] parameters=new SqlParameter[]{
				new SqlParameter("@WhereCondition",SqlDbType.NVarChar,500)};
			parameters[0].Value=whereClause;
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_TienTe_DELETE_DYNAMIC,parameters);
		}
		
		/// <summary>
		/// MaTienTe 0 means insert, and any other value means update of that key. For example,
		/// saving a new entity returns it with MaTienTe, NgayTao and NgaySua set from outputs,
		/// while saving MaTienTe 3 sends 3 as the first parameter and refreshes only NgaySua.
		/// </summary>
		public TienTeEntity SaveTienTe(TienTeEntity entity)
		{
			TienTeEntity entityToReturn=entity;
			
			if (entity.MaTienTe==0)
			{
				//Insert a new entity
				SqlParameter[] parameters=GetInsertParameters();
				// Positions follow GetInsertParameters: 0, 1 and 3 are inputs, while 2 (NgayTao),
				// 4 (NgaySua) and 5 (MaTienTe) are filled in by the procedure.
				parameters[0].Value=entity.TenTienTe;
				parameters[1].Value=entity.MaNguoiTao;
				parameters[2].Direction=ParameterDirection.Output;
				parameters[3].Value=entity.MaNguoiSua;
				parameters[4].Direction=ParameterDirection.Output;
				parameters[5].Direction=ParameterDirection.Output;
				
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_TienTe_INSERT,parameters);
				// Outputs are read only after the procedure has run; the casts assume it set a
				// datetime for both times and an int key.
				entityToReturn.NgayTao=(DateTime)parameters[2].Value;
				entityToReturn.NgaySua=(DateTime)parameters[4].Value;
				entityToReturn.MaTienTe=(int)parameters[5].Value;
			}
			else
			{
				//Update an existing entity
				SqlParameter[] parameters=GetUpdateParameters();
				// Positions follow GetUpdateParameters, which has no @NgayTao, so the creation
				// time cannot be changed through this path.
				parameters[0].Value=entity.MaTienTe;
				parameters[1].Value=entity.TenTienTe;
				parameters[2].Value=entity.MaNguoiTao;
				parameters[3].Value=entity.MaNguoiSua;
				parameters[4].Direction=ParameterDirection.Output;
				
				SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,SQL_TienTe_UPDATE,parameters);
				entityToReturn.NgaySua=(DateTime)parameters[4].Value;
			}
			return entityToReturn;
		}
		#endregion
		
		#region Helper Methods
		private static SqlParameter[] GetInsertParameters()
		{
			    SqlParameter[] parameters=new SqlParameter[]{
					new SqlParameter("@TenTienTe",SqlDbType.NVarChar,50),
					new SqlParameter("@MaNguoiTao",SqlDbType.Int,4),
					new SqlParameter("@NgayTao",SqlDbType.DateTime,8),
					new SqlParameter("@MaNguoiSua",SqlDbType.Int,4),
					new SqlParameter("@NgaySua",SqlDbType.DateTime,8),
					new SqlParameter("@MaTienTe",SqlDbType.Int,4)};
			    return parameters;
	    }
		
		private static SqlParameter[] GetUpdateParameters()
		{
			    SqlParameter[] parameters=new SqlParameter[]{
					new SqlParameter("@MaTienTe",SqlDbType.Int,4),
					new SqlParameter("@TenTienTe",SqlDbType.NVarChar,50),
					new SqlParameter("@MaNguoiTao",SqlDbType.Int,4),
					new SqlParameter("@MaNguoiSua",SqlDbType.Int,4),
					new SqlParameter("@NgaySua",SqlDbType.DateTime,8)};
			    return parameters;
	    }
		
		#endregion
	}
}
