/*
 * Maps ModuleLockQuyen records to ModuleLockQuyenEntity objects and back by calling stored
 * procedures through SqlHelper with the shared SqlHelper.SQLConnectionString. Reads either fill a
 * list of entities column by column from a data reader or return a raw DataSet. Writes go through
 * SaveModuleLockQuyen, which picks insert or update from the key and writes server-set values back
 * into the entity it was given. Apart from the constant procedure names, nothing is kept between
 * calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using BRAMETO.Entity;
using BRAMETO.Common;
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL
{
  /// <summary>
  /// Holds only constants, so instances carry no state from one call to the next.
  /// </summary>
  public class ModuleLockQuyenDAO : IModuleLockQuyen
  {
    #region SQL String
    /// <summary>
    /// Each public method calls exactly one of these procedures, except SaveModuleLockQuyen, which
    /// calls INSERT or UPDATE. SelectByCondition and SelectTableByCondition both use
    /// SELECT_DYNAMIC.
    /// </summary>
    private const string SQL_ModuleLockQuyen_INSERT           = "[dbo].usp_InsertModuleLockQuyen";
    private const string SQL_ModuleLockQuyen_UPDATE           = "[dbo].usp_UpdateModuleLockQuyen";
    private const string SQL_ModuleLockQuyen_DELETE           = "[dbo].usp_DeleteModuleLockQuyen";
    private const string SQL_ModuleLockQuyen_SELECT           = "[dbo].usp_SelectModuleLockQuyen";
    private const string SQL_ModuleLockQuyen_SELECT_ALL       = "[dbo].usp_SelectModuleLockQuyensAll";
    private const string SQL_ModuleLockQuyen_SELECT_DYNAMIC   = "[dbo].usp_SelectModuleLockQuyensDynamic";
    private const string SQL_ModuleLockQuyen_DELETE_DYNAMIC   = "[dbo].usp_DeleteModuleLockQuyensDynamic";
    #endregion

    #region Public Methods

    /// <summary>
    /// Returns one entity per row the procedure yields. An empty result gives an empty list, never
    /// null.
    /// </summary>
    public IList<ModuleLockQuyenEntity> SelectAll()
    {
      IList<ModuleLockQuyenEntity> lstModuleLockQuyen = new List<ModuleLockQuyenEntity>();        

      using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLockQuyen_SELECT_ALL, (SqlParameter[])null))
      {
        while (reader.Read())
        {              
          ModuleLockQuyenEntity entity = new ModuleLockQuyenEntity();
          // Columns are read by ordinal. The procedure must return MaModuleLockQuyen (bigint),
          // MaModuleLock, MaQuyen, MaNguoiTao (int), NgayTao (datetime), MaNguoiSua (int) and
          // NgaySua (datetime) in that order. A DBNull leaves the property as the entity's
          // constructor set it. The same mapping is repeated in SelectByCondition and
          // GetModuleLockQuyen, so a column change must be made in all three.
          if (!reader.IsDBNull(0)) entity.MaModuleLockQuyen = reader.GetInt64(0);
          if (!reader.IsDBNull(1)) entity.MaModuleLock = reader.GetInt32(1);
          if (!reader.IsDBNull(2)) entity.MaQuyen = reader.GetInt32(2);
          if (!reader.IsDBNull(3)) entity.MaNguoiTao = reader.GetInt32(3);
          if (!reader.IsDBNull(4)) entity.NgayTao = reader.GetDateTime(4);
          if (!reader.IsDBNull(5)) entity.MaNguoiSua = reader.GetInt32(5);
          if (!reader.IsDBNull(6)) entity.NgaySua = reader.GetDateTime(6);          
          lstModuleLockQuyen.Add(entity);                  
        }        
      }
      return lstModuleLockQuyen;
    }

    /// <summary>
    /// Passes both strings unchanged to the dynamic select procedure, which decides how they are
    /// applied. This method does not inspect them.
    /// </summary>
    public IList<ModuleLockQuyenEntity> SelectByCondition(string whereClause, string orderBy)
    {
      IList<ModuleLockQuyenEntity> lstModuleLockQuyen = new List<ModuleLockQuyenEntity>();

      // SqlClient truncates a string value to the declared size. A WHERE text longer than 500
      // characters, or ORDER BY text longer than 250, reaches the procedure cut short.
      SqlParameter[] parames = new SqlParameter[]
      {
        new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
        new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
      };
      parames[0].Value = whereClause;
      parames[1].Value = orderBy;


      using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLockQuyen_SELECT_DYNAMIC, parames))
      {
        while (reader.Read())
        {
          ModuleLockQuyenEntity entity = new ModuleLockQuyenEntity();
          if (!reader.IsDBNull(0)) entity.MaModuleLockQuyen = reader.GetInt64(0);
          if (!reader.IsDBNull(1)) entity.MaModuleLock = reader.GetInt32(1);
          if (!reader.IsDBNull(2)) entity.MaQuyen = reader.GetInt32(2);
          if (!reader.IsDBNull(3)) entity.MaNguoiTao = reader.GetInt32(3);
          if (!reader.IsDBNull(4)) entity.NgayTao = reader.GetDateTime(4);
          if (!reader.IsDBNull(5)) entity.MaNguoiSua = reader.GetInt32(5);
          if (!reader.IsDBNull(6)) entity.NgaySua = reader.GetDateTime(6);
          lstModuleLockQuyen.Add(entity);
        }
      }
      return lstModuleLockQuyen;
    }

    /// <summary>
    /// Uses the same procedure and parameters as SelectByCondition, but returns a DataSet. Every
    /// column the procedure returns is kept under its own name, instead of only the seven mapped
    /// properties.
    /// </summary>
    public DataSet SelectTableByCondition(string whereClause, string orderBy)
    {
      SqlParameter[] parames = new SqlParameter[]
      {
        new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
        new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
      };
      parames[0].Value = whereClause;
      parames[1].Value = orderBy;

      DataSet dsModuleLockQuyen = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLockQuyen_SELECT_DYNAMIC, parames);
      return dsModuleLockQuyen;
    }

    /// <summary>
    /// Returns a new entity even when no row matches, and then no property is set from the
    /// database, so a null check cannot detect a miss. If the procedure returns several rows, only
    /// the first is read.
    /// </summary>
    public ModuleLockQuyenEntity GetModuleLockQuyen(Int64 maModuleLockQuyen)
    {
      ModuleLockQuyenEntity entity = new ModuleLockQuyenEntity();

      SqlParameter[] parames = new SqlParameter[]
      {
        new SqlParameter("@MaModuleLockQuyen", SqlDbType.BigInt)
      };
      parames[0].Value = maModuleLockQuyen;

      using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLockQuyen_SELECT, parames))
      {
        if (reader.Read())
        {
          if (!reader.IsDBNull(0)) entity.MaModuleLockQuyen = reader.GetInt64(0);
          if (!reader.IsDBNull(1)) entity.MaModuleLock = reader.GetInt32(1);
          if (!reader.IsDBNull(2)) entity.MaQuyen = reader.GetInt32(2);
          if (!reader.IsDBNull(3)) entity.MaNguoiTao = reader.GetInt32(3);
          if (!reader.IsDBNull(4)) entity.NgayTao = reader.GetDateTime(4);
          if (!reader.IsDBNull(5)) entity.MaNguoiSua = reader.GetInt32(5);
          if (!reader.IsDBNull(6)) entity.NgaySua = reader.GetDateTime(6);
        }        
      }
      return entity;
    }

    /// <summary>
    /// Returns nothing, so the caller is not told whether any row matched the key.
    /// </summary>
    public void DeleteModuleLockQuyen(Int64 maModuleLockQuyen)
    {
      SqlParameter[] parames = new SqlParameter[]
      {            
        new SqlParameter("@MaModuleLockQuyen", SqlDbType.BigInt)
      };
      parames[0].Value = maModuleLockQuyen;

      SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLockQuyen_DELETE, parames);
      return;

    }

    /// <summary>
    /// Sends the condition text to the dynamic delete procedure with the same 500-character cap as
    /// the dynamic select. Which rows are removed depends entirely on that text.
    /// </summary>
    public void DeleteModuleLockQuyenByCondition(string whereClause)
    {
      SqlParameter[] parames = new SqlParameter[]
      {
        new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
      };
      parames[0].Value = whereClause;

      SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLockQuyen_DELETE_DYNAMIC, parames);
      return;
      
    }

    /// <summary>
    /// A key of 0 means a new record. It is inserted, and the generated key and both dates are
    /// written into the same object that was passed in, which is also the return value. Any other
    /// key updates that row and refreshes only NgaySua.
    /// </summary>
    public ModuleLockQuyenEntity SaveModuleLockQuyen(ModuleLockQuyenEntity entity)
    {
      ModuleLockQuyenEntity returnEntity = entity;

      if (entity.MaModuleLockQuyen == 0)
      {
        // These indexes must match the positions in GetInsertParameters. Indexes 3, 5 and 6 are
        // outputs for NgayTao, NgaySua and the new key, so the entity's own NgayTao and NgaySua
        // are not sent on insert.
        SqlParameter[] parames = GetInsertParameters();

        parames[0].Value = entity.MaModuleLock;
        parames[1].Value = entity.MaQuyen;
        parames[2].Value = entity.MaNguoiTao;
        parames[3].Direction = ParameterDirection.Output;
        parames[4].Value = entity.MaNguoiSua;
        parames[5].Direction = ParameterDirection.Output;
        parames[6].Direction = ParameterDirection.Output;

        SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLockQuyen_INSERT, parames);

        // These casts require the procedure to set all three outputs to non-null datetime and
        // bigint values. The values can only be read after ExecuteNonQuery has returned.
        returnEntity.NgayTao = (DateTime)parames[3].Value;
        returnEntity.NgaySua = (DateTime)parames[5].Value;
        returnEntity.MaModuleLockQuyen = (Int64)parames[6].Value;

      }
      else
      {
        // The update sends the key at index 0 and reads only NgaySua back, from index 5. NgayTao
        // is not sent, so an update cannot change it.
        SqlParameter[] parames = GetUpdateParameters();

        parames[0].Value = entity.MaModuleLockQuyen;
        parames[1].Value = entity.MaModuleLock;
        parames[2].Value = entity.MaQuyen;
        parames[3].Value = entity.MaNguoiTao;
        parames[4].Value = entity.MaNguoiSua;
        parames[5].Direction = ParameterDirection.Output;

        SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ModuleLockQuyen_UPDATE, parames);

        returnEntity.NgaySua = (DateTime)parames[5].Value;
      }
      return returnEntity;
    }

    #endregion

    #region Private Methods
  
    /// <summary>
    /// Builds a new array on each call, so values and directions set during one save never carry
    /// into another.
    /// </summary>
    private static SqlParameter[] GetInsertParameters()
    {
      SqlParameter[] parames = new SqlParameter[]
      {
        new SqlParameter("@MaModuleLock", SqlDbType.Int, 4),
        new SqlParameter("@MaQuyen", SqlDbType.Int, 4),
        new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
        new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
        new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
        new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
        new SqlParameter("@MaModuleLockQuyen", SqlDbType.BigInt, 8)
      };
      return parames;
    }

    /// <summary>
    /// The order must match the indexes used in the update branch of SaveModuleLockQuyen.
    /// Reordering entries here means changing those indexes too.
    /// </summary>
    private static SqlParameter[] GetUpdateParameters()
    {
      SqlParameter[] parames = new SqlParameter[]
      {
        new SqlParameter("@MaModuleLockQuyen", SqlDbType.BigInt, 8),
        new SqlParameter("@MaModuleLock", SqlDbType.Int, 4),
        new SqlParameter("@MaQuyen", SqlDbType.Int, 4),
        new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
        new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
        new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
      };
      return parames;

    }
    #endregion

  }
}
