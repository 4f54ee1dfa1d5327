#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using BRAMETO.Common;
using BRAMETO.Entity;
using BRAMETO.IDAL;    

#endregion

namespace BRAMETO.SQLServerDAL
{
	
    /// <summary>
    /// Lớp này thao tác trên bảng Gia trong CSDL
    /// </summary>
    public class GiaDAO : IGia
    {		
    #region Định nghĩa các hằng giá trị    
    
    /// <summary>
    /// Thực thi thủ tục chèn vào csdl.
    /// </summary>
    private const string SQL_Gia_INSERT = "[dbo].usp_InsertGia";
		
    /// <summary>
    /// Thực thi thủ tục viết lại trong csdl.
    /// </summary>
    private const string SQL_Gia_UPDATE = "[dbo].usp_UpdateGia";
		
    /// <summary>
    /// Thực thi thủ tục xóa trong csdl.
    /// </summary>
    private const string SQL_Gia_DELETE = "[dbo].usp_DeleteGia";
		
    /// <summary>
    /// Thực thi thủ tục lựa chọn trong csdl.
    /// </summary>
    private const string SQL_Gia_SELECT = "[dbo].usp_SelectGia";
		
    /// <summary>
    /// Thực thi thủ tục lựa chọn tất cả các Gia trong csdl
    /// </summary>
    private const string SQL_Gia_SELECT_ALL = "[dbo].usp_SelectGiasAll";
        
    /// <summary>
    /// Thực thi thủ tục lựa chọn động trong csdl
    /// </summary>
    private const string SQL_Gia_SELECT_DYNAMIC = "[dbo].usp_SelectGiasDynamic";
        
    /// <summary>
    /// Thực thi thủ tục xóa động trong csdl
    /// </summary>
    private const string SQL_Gia_DELETE_DYNAMIC = "[dbo].usp_DeleteGiasDynamic";
		    

    #endregion

    #region Chức năng trả về tất cả các GiaEntity
    /// <summary>
    /// Chức năng Select tất cả trả về danh sách
    /// <returns> Trả về danh sách GiaEntity</returns>
    /// </summary>
    public IList<GiaEntity> SelectAll()
    {
        IList<GiaEntity> entityList = new List<GiaEntity>();
        using (SqlDataReader rdr =
            SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,
                CommandType.StoredProcedure, SQL_Gia_SELECT_ALL, (SqlParameter[])null))
        {
            while (rdr.Read())
            {
                GiaEntity entity = new GiaEntity();
                // Ordinals 0 to 5 must match the column order of the procedure's result set. A
                // NULL column leaves that property at the GiaEntity default.
                if (!rdr.IsDBNull(0)) 
					entity.MaGia = rdr.GetInt32(0);			
				if (!rdr.IsDBNull(1)) 
					entity.TenGia = rdr.GetString(1);			
				if (!rdr.IsDBNull(2)) 
					entity.MaNguoiTao = rdr.GetInt32(2);			
				if (!rdr.IsDBNull(3)) 
					entity.NgayTao = rdr.GetDateTime(3);			
				if (!rdr.IsDBNull(4)) 
					entity.MaNguoiSua = rdr.GetInt32(4);			
				if (!rdr.IsDBNull(5)) 
					entity.NgaySua = rdr.GetDateTime(5);			
                
				entityList.Add(entity);                
            }
        }
        return entityList;
    }  
		
    #endregion
    #region Chức năng trả về các GiaEntity lựa chọn với điều kiện
    /// <summary>
    /// <para>Chức năng select thủ tục với các tham số động</para>
    /// <para>tham số thứ nhất chỉ rõ tiêu chuẩn được chèn trong mệnh đề WHERE</para>
    /// <para>mà thủ tục sẽ chèn tiêu thức này vào. nếu không rõ tham số thì</para>
    /// <para>nó có thể là một chỗi rỗng hoặc giá trị null</para>
    /// <para>tham số thứ hai chỉ đến mệnh đề sắp xếp.</para>
    /// <para>Hàm select trả về danh sách Gia.</para>
    /// </summary>
    /// <param name="whereClause">Điều kiện truy vấn Where</param>
    /// <param name="orderBy">Sắp xếp</param>
    public IList<GiaEntity> SelectByCondition(string whereClause, string orderBy)
    {
        IList<GiaEntity> entityList = new List<GiaEntity>();

        SqlParameter[] p =
            {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar,500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar,250)
            };
        // A null whereClause or orderBy is not DBNull, so ADO.NET sends no value and the
        // procedure's own default applies. Text longer than the declared 500 or 250 characters is
        // truncated when sent.
        p[0].Value = whereClause;
        p[1].Value = orderBy;

        SqlDataReader rdr =
            SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,
                                 CommandType.StoredProcedure,
                                 SQL_Gia_SELECT_DYNAMIC, p);
        try
        {
            while (rdr.Read())
            {
                GiaEntity entity = new GiaEntity();
                if (!rdr.IsDBNull(0)) 
					entity.MaGia = rdr.GetInt32(0);			
				if (!rdr.IsDBNull(1)) 
					entity.TenGia = rdr.GetString(1);			
				if (!rdr.IsDBNull(2)) 
					entity.MaNguoiTao = rdr.GetInt32(2);			
				if (!rdr.IsDBNull(3)) 
					entity.NgayTao = rdr.GetDateTime(3);			
				if (!rdr.IsDBNull(4)) 
					entity.MaNguoiSua = rdr.GetInt32(4);			
				if (!rdr.IsDBNull(5)) 
					entity.NgaySua = rdr.GetDateTime(5);			
                entityList.Add(entity);
            }
        }
        finally
        {
            // The reader is disposed even when a read or a conversion throws part way through the
            // rows.
            if ((rdr != null))
            {
                rdr.Dispose();
            }
        }
        return entityList;
    }

    /// <summary>
    /// <para>Chức năng select thủ tục với các tham số động, trả về DataSet</para>
    /// <para>tham số thứ nhất chỉ rõ tiêu chuẩn được chèn trong mệnh đề WHERE</para>
    /// <para>mà thủ tục sẽ chèn tiêu thức này vào. nếu không rõ tham số thì</para>
    /// <para>nó có thể là một chỗi rỗng hoặc giá trị null</para>
    /// <para>tham số thứ hai chỉ đến mệnh đề sắp xếp.</para>
    /// </summary>
    /// <param name="whereClause">Điều kiện truy vấn Where</param>
    /// <param name="orderBy">Sắp xếp</param>
    /// <returns>DataSet</returns>
    public DataSet SelectTableByCondition(string whereClause, string orderBy)
    {
        SqlParameter[] p =
            {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar,500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar,250)
            };
        // These are the same parameters and limits as SelectByCondition; here the result comes
        // back as a DataSet instead of entities.
        p[0].Value = whereClause;
        p[1].Value = orderBy;

        DataSet ds =
            SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString,
                                 CommandType.StoredProcedure,
                                 SQL_Gia_SELECT_DYNAMIC, p);
        return ds;
    }
    #endregion
		
    #region Chức năng lấy một GiaEntity bởi khóa chính
    /// <summary>
    /// <para>Chức năng này lựa chọn một GiaEntity dựa trên các khóa chính sau:</para>
    /// <para>maGia của loại int</para>
    /// </summary>
    /// <param name="maGia">maGia của loại int.</param>
    /// <returns>
    /// Trả về một đối tượng GiaEntity.
    /// </returns>
    public GiaEntity GetGia(int maGia)
    {
        GiaEntity entity = new GiaEntity();        
        
        SqlParameter[] prams =
            {
                 new SqlParameter("@MaGia", SqlDbType.Int)
            }; 
        
        prams[0].Value = maGia;
        
        SqlDataReader reader =
            SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,
                                 CommandType.StoredProcedure,
                                 SQL_Gia_SELECT, prams);
        try
        {
            // Only the first row is read. If there is no row, a blank entity is returned rather
            // than null.
            if (reader.Read())
            {
                
                if (!reader.IsDBNull(0)) 
					entity.MaGia = reader.GetInt32(0);			
				if (!reader.IsDBNull(1)) 
					entity.TenGia = reader.GetString(1);			
				if (!reader.IsDBNull(2)) 
					entity.MaNguoiTao = reader.GetInt32(2);			
				if (!reader.IsDBNull(3)) 
					entity.NgayTao = reader.GetDateTime(3);			
				if (!reader.IsDBNull(4)) 
					entity.MaNguoiSua = reader.GetInt32(4);			
				if (!reader.IsDBNull(5)) 
					entity.NgaySua = reader.GetDateTime(5);			
                
            }
        }
        finally
        {
            if ((reader != null))
            {
                reader.Dispose();
            }
        }
        
        return entity;
    }
		
    #endregion
		
    #region Chức năng xóa Gia bởi khóa chính
    /// <summary>
    /// <para>Chức năng này Xóa một GiaEntity dựa trên các khóa chính sau:</para>
    /// <para>maGia của loại int.</para>
    /// </summary>
    /// <param name="maGia">maGia của loại int.</param>
    public void DeleteGia(int maGia)
    {
        SqlParameter[] prams =
            {
                 new SqlParameter("@MaGia", SqlDbType.Int)
            };
		
        prams[0].Value = maGia;
		
        SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,
            CommandType.StoredProcedure, SQL_Gia_DELETE, prams);
    }
		
    /// <summary>
    /// Hàm @DeleteGiaByCondition dùng để xóa thông tin @GiaEntity với điều kiện (@whereCondition)
    /// </summary>
    /// <param name="whereClause">
    /// Điều kiện truy vấn Where, tương đương tham số [WHERE] trong khối lệnh SQL SELECT [WHERE][ORDER BY].
    /// </param>
    public void DeleteGiaByCondition(string whereClause)
    {
        SqlParameter[] p =
            {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar,500)                
            };
        p[0].Value = whereClause;        

        SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,
                                 CommandType.StoredProcedure,
                                 SQL_Gia_DELETE_DYNAMIC, p);
    }

    #endregion
    #region Lưu  GiaEntity (Thêm mới,Chỉnh sửa)
		
    /// <summary>
    /// Lưu GiaEntity
    ///  Insert,Update tự động dựa vào khóa chính
    /// 	NẾU khóa chính bằng 0
    ///  Inserting thực thi
    /// 	ELSE
    ///  Updating thực thi
    /// </summary>
    /// <param name="entity">Một GiaEntity chuẩn bị để update/insert.</param>
    public GiaEntity SaveGia(GiaEntity entity)
    {       
        // tmpEntity is the same object as entity, so the caller's instance gets the new key and
        // dates written into it as well as receiving it back.
        GiaEntity tmpEntity = entity;
        SqlParameter[] prams;
        
        // A MaGia of 0 is the only signal for an insert, so an entity returned by GetGia for a key
        // that has no row (MaGia still 0) would be inserted here as a new row.
        if (entity.MaGia == 0)
        {
            //Insert Gia
            prams = GetInsertParameters();
            // These indexes follow the order in GetInsertParameters: 0 TenGia, 1 MaNguoiTao, 2
            // NgayTao, 3 MaNguoiSua, 4 NgaySua, 5 MaGia. Reordering that array without updating
            // these lines assigns values to the wrong parameters.
            prams[0].Value = entity.TenGia;
		    prams[1].Value = entity.MaNguoiTao;
		    // NgayTao and NgaySua are outputs only, so the procedure sets both dates and any
		    // values on the entity are ignored.
		    prams[2].Direction = ParameterDirection.Output;
		    prams[3].Value = entity.MaNguoiSua;
		    prams[4].Direction = ParameterDirection.Output;
		    prams[5].Direction = ParameterDirection.Output;
		
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,
                CommandType.StoredProcedure, SQL_Gia_INSERT, prams);		    

            // The output casts assume the procedure always sets NgayTao, NgaySua and MaGia; a
            // DBNull left in any of them makes the cast throw after the row has already been
            // inserted.
            tmpEntity.NgayTao = (DateTime) prams[2].Value;
			tmpEntity.NgaySua = (DateTime) prams[4].Value;
			tmpEntity.MaGia = (int) prams[5].Value;
			
		}
		else
		{
			//Update Gia
			prams = GetUpdateParameters();
			// These indexes follow the order in GetUpdateParameters: 0 MaGia, 1 TenGia, 2
			// MaNguoiTao, 3 MaNguoiSua, 4 NgaySua. NgayTao is not sent, so an update leaves the
			// creation date as it is.
			prams[0].Value = entity.MaGia;
			prams[1].Value = entity.TenGia;
			prams[2].Value = entity.MaNguoiTao;
			prams[3].Value = entity.MaNguoiSua;
			// NgaySua is returned by the procedure, so the entity ends up with the modification
			// time the database stored.
			prams[4].Direction = ParameterDirection.Output;
			
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString,
				CommandType.StoredProcedure, SQL_Gia_UPDATE, prams);
			
			tmpEntity.NgaySua = (DateTime) prams[4].Value;						
		}	
        
		return tmpEntity;
    }
		
    /// <summary>
    /// Tham số của thủ tục ánh xạ trên entity Gia
    /// Chèn
    /// </summary>
    private static SqlParameter[] GetInsertParameters()
    {		
        // A new array is built on every call because a SqlParameter can belong to only one
        // command's parameter collection at a time.
        SqlParameter[] prams = new SqlParameter[] {
					new SqlParameter("@TenGia", SqlDbType.NVarChar, 50),
					new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
					new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
					new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
					new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
					new SqlParameter("@MaGia", SqlDbType.Int, 4)
        };        
		
        return prams;
    }
		
    /// <summary>
    /// Tham số của thủ tục ánh xạ trên entity Gia
    /// Cập nhật
    /// </summary>
    private static SqlParameter[] GetUpdateParameters()
    {		
        SqlParameter[] prams = new SqlParameter[] {
				new SqlParameter("@MaGia", SqlDbType.Int, 4),
				new SqlParameter("@TenGia", SqlDbType.NVarChar, 50),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
        };
        
        return prams;
    }
    
    #endregion

    }
}
