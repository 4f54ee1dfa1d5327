/*
 * Maps Xuat records to XuatEntity objects and back by calling stored procedures. Most methods go
 * through SqlHelper with SqlHelper.SQLConnectionString; the transaction methods run on a
 * connection and transaction that the caller supplies. Reads fill entities column by column from a
 * data reader or return a raw DataSet. SaveXuat and SaveXuatTransaction choose insert or update
 * from the key and share GetInsertParameters and GetUpdateParameters, so the index layout of those
 * arrays binds both save paths.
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
  /// Holds only constants, so instances carry no state between calls; transactional callers pass
  /// their connection in explicitly.
  /// </summary>
  public class XuatDAO : IXuat
  {
    #region SQL String
    /// <summary>
    /// INSERT, UPDATE and DELETE are used both by the SqlHelper methods and by the transaction
    /// methods below. SELECT_DYNAMIC serves both SelectByCondition and SelectTableByCondition.
    /// </summary>
    private const string SQL_Xuat_INSERT           = "[dbo].usp_InsertXuat";
    private const string SQL_Xuat_UPDATE           = "[dbo].usp_UpdateXuat";
    private const string SQL_Xuat_DELETE           = "[dbo].usp_DeleteXuat";
    private const string SQL_Xuat_SELECT           = "[dbo].usp_SelectXuat";
    private const string SQL_Xuat_SELECT_ALL       = "[dbo].usp_SelectXuatsAll";
    private const string SQL_Xuat_SELECT_DYNAMIC   = "[dbo].usp_SelectXuatsDynamic";
    private const string SQL_Xuat_DELETE_DYNAMIC   = "[dbo].usp_DeleteXuatsDynamic";
    #endregion

    #region Public Methods

    /// <summary>
    /// Returns one entity per row the procedure yields. An empty result gives an empty list, never
    /// null.
    /// </summary>
    public IList<XuatEntity> SelectAll()
    {
      IList<XuatEntity> lstXuat = new List<XuatEntity>();        

      using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Xuat_SELECT_ALL, (SqlParameter[])null))
      {
        while (reader.Read())
        {              
          XuatEntity entity = new XuatEntity();
          // Columns are read by ordinal. The procedure must return MaXuat (bigint), Code (string),
          // Ngay (datetime), TuKho, DenKho (int), DienGiai (string), MaNguoiTao (int), NgayTao
          // (datetime), MaNguoiSua (int) and NgaySua (datetime) in that order. A DBNull leaves the
          // property as the constructor set it. SelectByCondition and GetXuat repeat this mapping,
          // so all three must change together.
          if (!reader.IsDBNull(0)) entity.MaXuat = reader.GetInt64(0);
          if (!reader.IsDBNull(1)) entity.Code = reader.GetString(1);
          if (!reader.IsDBNull(2)) entity.Ngay = reader.GetDateTime(2);
          if (!reader.IsDBNull(3)) entity.TuKho = reader.GetInt32(3);
          if (!reader.IsDBNull(4)) entity.DenKho = reader.GetInt32(4);
          if (!reader.IsDBNull(5)) entity.DienGiai = reader.GetString(5);
          if (!reader.IsDBNull(6)) entity.MaNguoiTao = reader.GetInt32(6);
          if (!reader.IsDBNull(7)) entity.NgayTao = reader.GetDateTime(7);
          if (!reader.IsDBNull(8)) entity.MaNguoiSua = reader.GetInt32(8);
          if (!reader.IsDBNull(9)) entity.NgaySua = reader.GetDateTime(9);          
          lstXuat.Add(entity);                  
        }        
      }
      return lstXuat;
    }

    /// <summary>
    /// Sends both strings unchanged to the dynamic select procedure, which decides how they are
    /// applied.
    /// </summary>
    public IList<XuatEntity> SelectByCondition(string whereClause, string orderBy)
    {
      IList<XuatEntity> lstXuat = new List<XuatEntity>();

      // SqlClient truncates a string value to the declared size. WHERE text beyond 500 characters,
      // or ORDER BY text beyond 250, arrives cut short.
      SqlParameter[] parames = new SqlParameter[]
      {
        new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
        new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
      };
      parames[0].Value = whereClause;
      parames[1].Value = orderBy;


      using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Xuat_SELECT_DYNAMIC, parames))
      {
        while (reader.Read())
        {
          XuatEntity entity = new XuatEntity();
          if (!reader.IsDBNull(0)) entity.MaXuat = reader.GetInt64(0);
          if (!reader.IsDBNull(1)) entity.Code = reader.GetString(1);
          if (!reader.IsDBNull(2)) entity.Ngay = reader.GetDateTime(2);
          if (!reader.IsDBNull(3)) entity.TuKho = reader.GetInt32(3);
          if (!reader.IsDBNull(4)) entity.DenKho = reader.GetInt32(4);
          if (!reader.IsDBNull(5)) entity.DienGiai = reader.GetString(5);
          if (!reader.IsDBNull(6)) entity.MaNguoiTao = reader.GetInt32(6);
          if (!reader.IsDBNull(7)) entity.NgayTao = reader.GetDateTime(7);
          if (!reader.IsDBNull(8)) entity.MaNguoiSua = reader.GetInt32(8);
          if (!reader.IsDBNull(9)) entity.NgaySua = reader.GetDateTime(9);
          lstXuat.Add(entity);
        }
      }
      return lstXuat;
    }

    /// <summary>
    /// Runs the same procedure as SelectByCondition but returns a DataSet. Every returned column is
    /// kept as delivered, not only the ten mapped properties.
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

      DataSet dsXuat = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Xuat_SELECT_DYNAMIC, parames);
      return dsXuat;
    }

    /// <summary>
    /// Returns a new entity even when no row matches, with no property set from the database, so
    /// callers cannot detect a miss by checking for null. If several rows come back, only the first
    /// is read.
    /// </summary>
    public XuatEntity GetXuat(Int64 maXuat)
    {
      XuatEntity entity = new XuatEntity();

      SqlParameter[] parames = new SqlParameter[]
      {
        new SqlParameter("@MaXuat", SqlDbType.BigInt)
      };
      parames[0].Value = maXuat;

      using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Xuat_SELECT, parames))
      {
        if (reader.Read())
        {
          if (!reader.IsDBNull(0)) entity.MaXuat = reader.GetInt64(0);
          if (!reader.IsDBNull(1)) entity.Code = reader.GetString(1);
          if (!reader.IsDBNull(2)) entity.Ngay = reader.GetDateTime(2);
          if (!reader.IsDBNull(3)) entity.TuKho = reader.GetInt32(3);
          if (!reader.IsDBNull(4)) entity.DenKho = reader.GetInt32(4);
          if (!reader.IsDBNull(5)) entity.DienGiai = reader.GetString(5);
          if (!reader.IsDBNull(6)) entity.MaNguoiTao = reader.GetInt32(6);
          if (!reader.IsDBNull(7)) entity.NgayTao = reader.GetDateTime(7);
          if (!reader.IsDBNull(8)) entity.MaNguoiSua = reader.GetInt32(8);
          if (!reader.IsDBNull(9)) entity.NgaySua = reader.GetDateTime(9);
        }        
      }
      return entity;
    }

    /// <summary>
    /// Returns nothing, so the caller is not told whether a row with that key existed.
    /// </summary>
    public void DeleteXuat(Int64 maXuat)
    {
      SqlParameter[] parames = new SqlParameter[]
      {            
        new SqlParameter("@MaXuat", SqlDbType.BigInt)
      };
      parames[0].Value = maXuat;

      SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Xuat_DELETE, parames);
      return;

    }

    /// <summary>
    /// Which rows are deleted depends entirely on the condition text, which is capped at 500
    /// characters like the dynamic select's.
    /// </summary>
    public void DeleteXuatByCondition(string whereClause)
    {
      SqlParameter[] parames = new SqlParameter[]
      {
        new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
      };
      parames[0].Value = whereClause;

      SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Xuat_DELETE_DYNAMIC, parames);
      return;
      
    }

    /// <summary>
    /// A key of 0 means insert. The generated key and both dates are written into the passed
    /// object, which is also the return value. Any other key means update, which refreshes only
    /// NgaySua.
    /// </summary>
    public XuatEntity SaveXuat(XuatEntity entity)
    {
      XuatEntity returnEntity = entity;

      if (entity.MaXuat == 0)
      {
        // These indexes must match GetInsertParameters. Indexes 6, 8 and 9 are outputs for
        // NgayTao, NgaySua and MaXuat, so the entity's own dates are not sent on insert.
        SqlParameter[] parames = GetInsertParameters();

        parames[0].Value = entity.Code;
        parames[1].Value = entity.Ngay;
        parames[2].Value = entity.TuKho;
        parames[3].Value = entity.DenKho;
        parames[4].Value = entity.DienGiai;
        parames[5].Value = entity.MaNguoiTao;
        parames[6].Direction = ParameterDirection.Output;
        parames[7].Value = entity.MaNguoiSua;
        parames[8].Direction = ParameterDirection.Output;
        parames[9].Direction = ParameterDirection.Output;

        SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Xuat_INSERT, parames);

        // The casts need the procedure to set every output to a non-null datetime or bigint. The
        // values are readable only after the call returns.
        returnEntity.NgayTao = (DateTime)parames[6].Value;
        returnEntity.NgaySua = (DateTime)parames[8].Value;
        returnEntity.MaXuat = (Int64)parames[9].Value;

      }
      else
      {
        // The key is sent at index 0 and only NgaySua comes back, at index 8. NgayTao is not sent,
        // so an update cannot change it.
        SqlParameter[] parames = GetUpdateParameters();

        parames[0].Value = entity.MaXuat;
        parames[1].Value = entity.Code;
        parames[2].Value = entity.Ngay;
        parames[3].Value = entity.TuKho;
        parames[4].Value = entity.DenKho;
        parames[5].Value = entity.DienGiai;
        parames[6].Value = entity.MaNguoiTao;
        parames[7].Value = entity.MaNguoiSua;
        parames[8].Direction = ParameterDirection.Output;

        SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Xuat_UPDATE, parames);

        returnEntity.NgaySua = (DateTime)parames[8].Value;
      }
      return returnEntity;
    }

    #endregion

    #region Private Methods
  
    /// <summary>
    /// A new array is needed on each call because SaveXuatTransaction adds these parameters to a
    /// SqlCommand's collection. SqlClient rejects a SqlParameter that already belongs to another
    /// collection.
    /// </summary>
    private static SqlParameter[] GetInsertParameters()
    {
      // Code is capped at 50 characters and DienGiai at 200; longer strings are truncated by
      // SqlClient before they reach the procedure.
      SqlParameter[] parames = new SqlParameter[]
      {
        new SqlParameter("@Code", SqlDbType.NVarChar, 50),
        new SqlParameter("@Ngay", SqlDbType.DateTime, 8),
        new SqlParameter("@TuKho", SqlDbType.Int, 4),
        new SqlParameter("@DenKho", SqlDbType.Int, 4),
        new SqlParameter("@DienGiai", SqlDbType.NVarChar, 200),
        new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
        new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
        new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
        new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
        new SqlParameter("@MaXuat", SqlDbType.BigInt, 8)
      };
      return parames;
    }

    /// <summary>
    /// The order must match the indexes in the update branches of both SaveXuat and
    /// SaveXuatTransaction; reordering here means editing both.
    /// </summary>
    private static SqlParameter[] GetUpdateParameters()
    {
      SqlParameter[] parames = new SqlParameter[]
      {
        new SqlParameter("@MaXuat", SqlDbType.BigInt, 8),
        new SqlParameter("@Code", SqlDbType.NVarChar, 50),
        new SqlParameter("@Ngay", SqlDbType.DateTime, 8),
        new SqlParameter("@TuKho", SqlDbType.Int, 4),
        new SqlParameter("@DenKho", SqlDbType.Int, 4),
        new SqlParameter("@DienGiai", SqlDbType.NVarChar, 200),
        new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
        new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
        new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
      };
      return parames;

    }
    #endregion

    #region Transaction

    /// <summary>
    /// Uses the same insert-or-update rule and parameter layout as SaveXuat, but runs on the
    /// caller's open connection inside the caller's transaction. The write therefore commits or
    /// rolls back with the caller's other work; this method neither commits nor closes anything.
    /// </summary>
    public XuatEntity SaveXuatTransaction(XuatEntity entity, SqlConnection con, SqlTransaction ts)
    {
      XuatEntity returnEntity = entity;

      if (entity.MaXuat == 0)
      {
        SqlParameter[] parames = GetInsertParameters();

        parames[0].Value = entity.Code;
        parames[1].Value = entity.Ngay;
        parames[2].Value = entity.TuKho;
        parames[3].Value = entity.DenKho;
        parames[4].Value = entity.DienGiai;
        parames[5].Value = entity.MaNguoiTao;
        parames[6].Direction = ParameterDirection.Output;
        parames[7].Value = entity.MaNguoiSua;
        parames[8].Direction = ParameterDirection.Output;
        parames[9].Direction = ParameterDirection.Output;

        // SqlClient requires ts to be the pending transaction on con. A transaction from another
        // connection, or one already completed, makes the command throw when it runs.
        SqlCommand cmd = new SqlCommand(SQL_Xuat_INSERT, con, ts);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddRange(parames);
        cmd.ExecuteNonQuery();

        // Outputs are read before the caller commits. If the caller later rolls back, the entity
        // still holds the key and dates of a row that was never kept.
        returnEntity.NgayTao = (DateTime)parames[6].Value;
        returnEntity.NgaySua = (DateTime)parames[8].Value;
        returnEntity.MaXuat = (Int64)parames[9].Value;

      }
      else
      {
        SqlParameter[] parames = GetUpdateParameters();

        parames[0].Value = entity.MaXuat;
        parames[1].Value = entity.Code;
        parames[2].Value = entity.Ngay;
        parames[3].Value = entity.TuKho;
        parames[4].Value = entity.DenKho;
        parames[5].Value = entity.DienGiai;
        parames[6].Value = entity.MaNguoiTao;
        parames[7].Value = entity.MaNguoiSua;
        parames[8].Direction = ParameterDirection.Output;

        // Same update layout as SaveXuat: the key at index 0, and NgaySua read back from index 8
        // once the command has run.
        SqlCommand cmd = new SqlCommand(SQL_Xuat_UPDATE, con, ts);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddRange(parames);
        cmd.ExecuteNonQuery();

        returnEntity.NgaySua = (DateTime)parames[8].Value;
      }
      return returnEntity;
    }

    /// <summary>
    /// Deletes by key inside the caller's transaction. The delete becomes permanent only when the
    /// caller commits ts, and nothing reports whether a row matched.
    /// </summary>
    public void DeleteXuatTransaction(Int64 maXuat, SqlConnection con, SqlTransaction ts)
    {
      SqlParameter[] parames = new SqlParameter[]
      {            
        new SqlParameter("@MaXuat", SqlDbType.BigInt)
      };
      parames[0].Value = maXuat;

      SqlCommand cmd = new SqlCommand(SQL_Xuat_DELETE, con, ts);
      cmd.CommandType = CommandType.StoredProcedure;
      cmd.Parameters.AddRange(parames);
      cmd.ExecuteNonQuery();

    }

    #endregion
  }
}
