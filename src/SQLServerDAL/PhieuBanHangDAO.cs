/*
 * Reads and writes rows of the PHIEUBANHANG table through stored procedures, and saves a whole
 * sales document with its detail lines and a linked accounting voucher inside one SQL transaction.
 * The read methods map reader columns 0 to 13 by position onto PhieuBanHangEntity. The save
 * methods insert when MaPhieuBH is zero and update otherwise, then copy the procedures' output
 * values back onto the entity they were given. SaveFullPhieuBanHangTransaction first checks stock
 * and the customer's debt limit. It then opens one connection and transaction, shares them with
 * other DAO objects' Transaction methods, and reports progress and handled failures through its
 * three events.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BRAMETO.Entity;
using BRAMETO.Common;
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL
{
    /// <summary>
    /// Class phục vụ truy xuất dữ liệu cho table PHIEUBANHANG
    /// </summary>
    public class PhieuBanHangDAO : IPhieuBanHang
    {		
        // Stored procedure name:
        private const string SQL_PhieuBanHang_INSERT =		"[dbo].usp_InsertPhieuBanHang";
        private const string SQL_PhieuBanHang_UPDATE =			"[dbo].usp_UpdatePhieuBanHang";
        private const string SQL_PhieuBanHang_DELETE =		"[dbo].usp_DeletePhieuBanHang";
        private const string SQL_PhieuBanHang_SELECT =			"[dbo].usp_SelectPhieuBanHang";
        private const string SQL_PhieuBanHang_SELECT_ALL =		"[dbo].usp_SelectPhieuBanHangsAll";		
        /// <summary>
        /// SelectByCondition and SelectTableByCondition both use this procedure, passing the where
        /// and order-by text as parameters.
        /// </summary>
        private const string SQL_PhieuBanHang_SELECT_DYNAMIC =	"[dbo].usp_SelectPhieuBanHangsDynamic";		
        private const string SQL_PhieuBanHang_DELETE_DYNAMIC =	"[dbo].usp_DeletePhieuBanHangsDynamic";	
		
        /// <summary>
        /// Đặt giá trị cho các parameters trong store procedure INSERT table PHIEUBANHANG	
        /// </summary>
        /// <returns>array SqlParameter</returns>
        private static SqlParameter[] GetInsertParameters()
        {
            // SavePhieuBanHang and SavePhieuBanHangTransaction set these by index: 0 is Code, 8 is
            // NgayTao (output), 10 is NgaySua (output) and 13 is MaPhieuBH (output). Reordering
            // the array silently shifts every value, so keep it in step with those index
            // assignments and with the procedure's parameters.
            SqlParameter[] prameters = {
				new SqlParameter("@Code", SqlDbType.NVarChar, 20),
				new SqlParameter("@Ngay", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiLap", SqlDbType.Int, 4),
				new SqlParameter("@MaKH", SqlDbType.BigInt, 8),
				new SqlParameter("@MoTa", SqlDbType.NVarChar, 1000),
				new SqlParameter("@MaTienTe", SqlDbType.Int, 4),
				new SqlParameter("@TyGia", SqlDbType.Float, 8),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@Mua", SqlDbType.Float, 8),
				new SqlParameter("@No", SqlDbType.Float, 8),
				new SqlParameter("@MaPhieuBH", SqlDbType.BigInt, 8)
				};
			
			return prameters;
        }
        
        /// <summary>
        /// Đặt giá trị cho các parameters trong store procedure UPDATE table PHIEUBANHANG	
        /// </summary>
        /// <returns>array SqlParameter</returns>
        private static SqlParameter[] GetUpdateParameters()
        {
            // Unlike the insert array, MaPhieuBH comes first and there is no NgayTao. Here index
            // 10 is NgaySua, the only output, and there are 13 entries. The save methods fill it
            // by index, so the order must not change.
            SqlParameter[] prameters = {
				new SqlParameter("@MaPhieuBH", SqlDbType.BigInt, 8),
				new SqlParameter("@Code", SqlDbType.NVarChar, 20),
				new SqlParameter("@Ngay", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiLap", SqlDbType.Int, 4),
				new SqlParameter("@MaKH", SqlDbType.BigInt, 8),
				new SqlParameter("@MoTa", SqlDbType.NVarChar, 1000),
				new SqlParameter("@MaTienTe", SqlDbType.Int, 4),
				new SqlParameter("@TyGia", SqlDbType.Float, 8),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@Mua", SqlDbType.Float, 8),
				new SqlParameter("@No", SqlDbType.Float, 8)
				};
			
			return prameters;
        }		

        /// <summary>
        /// Lấy về tất cả các PhieuBanHangEntity trong table PHIEUBANHANG
        /// </summary>
        /// <returns>Trả về 1 IList PhieuBanHangEntity</returns>
        public IList<PhieuBanHangEntity> SelectAll()
        {		
            // With no rows the list is returned empty, never null.
            IList<PhieuBanHangEntity> lst = new List<PhieuBanHangEntity>();
            // The using block disposes the reader after the loop. Columns are read by ordinal, so
            // the procedure must return them in this order with matching types; for example,
            // column 0 must be bigint for GetInt64, or the read throws InvalidCastException.
            using(SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_PhieuBanHang_SELECT_ALL))
            {
                while(dr.Read())
                {
                    PhieuBanHangEntity temp = new PhieuBanHangEntity();
                    // A NULL column is skipped, so that property keeps whatever value the
                    // PhieuBanHangEntity constructor gave it.
                    if(!dr.IsDBNull(0)) temp.MaPhieuBH = dr.GetInt64(0);
                    if(!dr.IsDBNull(1)) temp.Code = dr.GetString(1);
                    if(!dr.IsDBNull(2)) temp.Ngay = dr.GetDateTime(2);
                    if(!dr.IsDBNull(3)) temp.MaNguoiLap = dr.GetInt32(3);
                    if(!dr.IsDBNull(4)) temp.MaKH = dr.GetInt64(4);
                    if(!dr.IsDBNull(5)) temp.MoTa = dr.GetString(5);
                    if(!dr.IsDBNull(6)) temp.MaTienTe = dr.GetInt32(6);
                    if(!dr.IsDBNull(7)) temp.TyGia = dr.GetDouble(7);
                    if(!dr.IsDBNull(8)) temp.MaNguoiTao = dr.GetInt32(8);
                    if(!dr.IsDBNull(9)) temp.NgayTao = dr.GetDateTime(9);
                    if(!dr.IsDBNull(10)) temp.MaNguoiSua = dr.GetInt32(10);
                    if(!dr.IsDBNull(11)) temp.NgaySua = dr.GetDateTime(11);
                    if(!dr.IsDBNull(12)) temp.Mua = dr.GetDouble(12);
                    if(!dr.IsDBNull(13)) temp.No = dr.GetDouble(13);
                    lst.Add(temp);
                }
            }
            return lst;
        }

        /// <summary>
		/// Lấy về IList PhieuBanHangEntity từ table PHIEUBANHANG với điều kiện where và order by
        /// </summary>
        /// <param name="whereClause">Điều kiện where</param>
        /// <param name="orderBy">Biểu thức order by</param>
        /// <returns>Trả về 1 tập hợp PhieuBanHangEntity</returns>
        public IList<PhieuBanHangEntity> SelectByCondition(string whereClause, string orderBy)
        {		
            IList<PhieuBanHangEntity> result = new List<PhieuBanHangEntity>();
            SqlParameter[] prams = {  new SqlParameter("@WhereCondition",SqlDbType.NVarChar, 500),
                                       new SqlParameter("@OrderByExpression",SqlDbType.NVarChar, 250) };
            // The two strings are passed as text to the procedure, which decides how they filter
            // and sort.
            prams[0].Value = whereClause;
            prams[1].Value = orderBy;
            using(SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_PhieuBanHang_SELECT_DYNAMIC, prams))
            {
                // The column-to-property mapping is the same as in SelectAll, so a change to the
                // result set must be made in all three readers.
                while(dr.Read())
                {
                    PhieuBanHangEntity temp = new PhieuBanHangEntity();
                    if(!dr.IsDBNull(0)) temp.MaPhieuBH = dr.GetInt64(0);
                    if(!dr.IsDBNull(1)) temp.Code = dr.GetString(1);
                    if(!dr.IsDBNull(2)) temp.Ngay = dr.GetDateTime(2);
                    if(!dr.IsDBNull(3)) temp.MaNguoiLap = dr.GetInt32(3);
                    if(!dr.IsDBNull(4)) temp.MaKH = dr.GetInt64(4);
                    if(!dr.IsDBNull(5)) temp.MoTa = dr.GetString(5);
                    if(!dr.IsDBNull(6)) temp.MaTienTe = dr.GetInt32(6);
                    if(!dr.IsDBNull(7)) temp.TyGia = dr.GetDouble(7);
                    if(!dr.IsDBNull(8)) temp.MaNguoiTao = dr.GetInt32(8);
                    if(!dr.IsDBNull(9)) temp.NgayTao = dr.GetDateTime(9);
                    if(!dr.IsDBNull(10)) temp.MaNguoiSua = dr.GetInt32(10);
                    if(!dr.IsDBNull(11)) temp.NgaySua = dr.GetDateTime(11);
                    if(!dr.IsDBNull(12)) temp.Mua = dr.GetDouble(12);
                    if(!dr.IsDBNull(13)) temp.No = dr.GetDouble(13);
                    result.Add(temp);
                }
            }
            return result;			
        }

        /// <summary>
		/// Lấy về DataSet PhieuBanHangEntity từ table PHIEUBANHANG với điều kiện where và order by
        /// </summary>
        /// <param name="whereClause">Điều kiện where</param>
        /// <param name="orderBy">Biểu thức order by</param>
        /// <returns>Trả về 1 tập hợp PhieuBanHangEntity</returns>
        public DataSet SelectTableByCondition(string whereClause, string orderBy)
        {		
            SqlParameter[] prams = {  new SqlParameter("@WhereCondition",SqlDbType.NVarChar, 500),
                                       new SqlParameter("@OrderByExpression",SqlDbType.NVarChar, 250) };
            prams[0].Value = whereClause;
            prams[1].Value = orderBy;
            // This returns the same rows as SelectByCondition, but as a DataSet of raw columns
            // instead of entities.
            return SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_PhieuBanHang_SELECT_DYNAMIC, prams);
        }
		
        /// <summary>
		/// Lấy về PhieuBanHangEntity dựa vào Khóa Chính
        /// </summary>
        /// <param name="maPhieuBH">Khóa Chính (long)</param> 
        /// <returns>Trả về PhieuBanHangEntity</returns>
        public PhieuBanHangEntity GetPhieuBanHang(long maPhieuBH)
        {		
            // The entity is created before the query, so when no row matches, a
            // default-constructed entity is returned rather than null.
            PhieuBanHangEntity result = new PhieuBanHangEntity();
            SqlParameter[] prams ={ new SqlParameter("@MaPhieuBH", SqlDbType.BigInt)};
            prams[0].Value = maPhieuBH;
            using(SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString,CommandType.StoredProcedure,  SQL_PhieuBanHang_SELECT, prams))
            {
                // Only the first row is read; any further rows from the procedure are ignored.
                if (dr.Read())
                {
                    if(!dr.IsDBNull(0)) result.MaPhieuBH = dr.GetInt64(0);
                    if(!dr.IsDBNull(1)) result.Code = dr.GetString(1);
                    if(!dr.IsDBNull(2)) result.Ngay = dr.GetDateTime(2);
                    if(!dr.IsDBNull(3)) result.MaNguoiLap = dr.GetInt32(3);
                    if(!dr.IsDBNull(4)) result.MaKH = dr.GetInt64(4);
                    if(!dr.IsDBNull(5)) result.MoTa = dr.GetString(5);
                    if(!dr.IsDBNull(6)) result.MaTienTe = dr.GetInt32(6);
                    if(!dr.IsDBNull(7)) result.TyGia = dr.GetDouble(7);
                    if(!dr.IsDBNull(8)) result.MaNguoiTao = dr.GetInt32(8);
                    if(!dr.IsDBNull(9)) result.NgayTao = dr.GetDateTime(9);
                    if(!dr.IsDBNull(10)) result.MaNguoiSua = dr.GetInt32(10);
                    if(!dr.IsDBNull(11)) result.NgaySua = dr.GetDateTime(11);
                    if(!dr.IsDBNull(12)) result.Mua = dr.GetDouble(12);
                    if(!dr.IsDBNull(13)) result.No = dr.GetDouble(13);
                }
            }
            return result;
        }	
		
        /// <summary>
		/// Xóa 1 PhieuBanHangEntity trong table PHIEUBANHANG
        /// </summary>
        /// <param name="maPhieuBH">Khóa Chính (long)</param> 
        public void DeletePhieuBanHang(long maPhieuBH)
        {
            SqlParameter[] prams =  {new SqlParameter("@MaPhieuBH", SqlDbType.BigInt)};
            prams[0].Value = maPhieuBH;
            // Deletes by primary key. If no row has that key, the call finishes without any
            // signal.
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_PhieuBanHang_DELETE,  prams);					
        }

        /// <summary>
		/// Xóa các PhieuBanHangEntity trong table PHIEUBANHANG với điều kiện where
        /// </summary>
        /// <param name="whereClause">Điều kiện where</param>
        public void DeletePhieuBanHangByCondition(string whereClause)
        {
            SqlParameter[] prams = {  new SqlParameter("@WhereCondition",SqlDbType.NVarChar, 500) };
            // The whole where text goes to the procedure, which decides which rows it removes.
            prams[0].Value = whereClause;
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_PhieuBanHang_DELETE_DYNAMIC, prams);			
        }				
        /// <summary>
		/// Lưu một PhieuBanHangEntity trong table PHIEUBANHANG
        /// </summary>
        /// <param name="entity">entity</param> entity
        /// <returns>PhieuBanHangEntity</returns>
        public PhieuBanHangEntity SavePhieuBanHang(PhieuBanHangEntity entity)
        {
            // entity1 is the same object as entity, so the caller's instance gets the new key and
            // dates and is also what is returned.
            PhieuBanHangEntity entity1 = entity;
            // Only a key of exactly 0 means a new row; any other value, negative ones included,
            // takes the update path.
            if(entity.MaPhieuBH == 0)
            {
                SqlParameter[] prams = GetInsertParameters();
                prams[0].Value = entity.Code;
                prams[1].Value = entity.Ngay;
                prams[2].Value = entity.MaNguoiLap;
                prams[3].Value = entity.MaKH;
                prams[4].Value = entity.MoTa;
                prams[5].Value = entity.MaTienTe;
                prams[6].Value = entity.TyGia;
                prams[7].Value = entity.MaNguoiTao;
                // entity.NgayTao is not sent. Instead, the procedure supplies it through this
                // output parameter.
                prams[8].Direction = ParameterDirection.Output;
                prams[9].Value = entity.MaNguoiSua;
                prams[10].Direction = ParameterDirection.Output;
                prams[11].Value = entity.Mua;
                prams[12].Value = entity.No;
                prams[13].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_PhieuBanHang_INSERT, prams);
                // The outputs are read after execution. If the procedure leaves one NULL, its
                // value is DBNull and the cast throws InvalidCastException.
                entity1.NgayTao = (DateTime)prams[8].Value;
                entity1.NgaySua = (DateTime)prams[10].Value;
                entity1.MaPhieuBH = (Int64)prams[13].Value;
            }
            else
            {
                // The update path sends no NgayTao, so the entity's NgayTao stays unchanged; only
                // NgaySua comes back.
                SqlParameter[] prams = GetUpdateParameters();
                prams[0].Value = entity.MaPhieuBH;
                prams[1].Value = entity.Code;
                prams[2].Value = entity.Ngay;
                prams[3].Value = entity.MaNguoiLap;
                prams[4].Value = entity.MaKH;
                prams[5].Value = entity.MoTa;
                prams[6].Value = entity.MaTienTe;
                prams[7].Value = entity.TyGia;
                prams[8].Value = entity.MaNguoiTao;
                prams[9].Value = entity.MaNguoiSua;
                prams[10].Direction = ParameterDirection.Output;
                prams[11].Value = entity.Mua;
                prams[12].Value = entity.No;
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_PhieuBanHang_UPDATE, prams);
                entity1.NgaySua = (DateTime)prams[10].Value;
            }
            return entity1;
        }

        /// <summary>
        /// Hàm UpdateCapNhatChiTiet
        /// </summary>
        /// <param name="sender">Đối tượng gửi sự kiện</param>
        /// <param name="e">Đối tượng tham số gửi kèm</param>
        public event UpdateChiTietComplete AfterUpdateChiTiet;

        /// <summary>
        /// Hàm UpdateCapNhatComplete
        /// </summary>
        /// <param name="sender">Đối tượng gửi sự kiện</param>
        /// <param name="e">Đối tượng tham số gửi kèm</param>
        public event UpdateBanHangComplete AfterUpdate;

        /// <summary>
        /// Hàm UpdateCapNhatError
        /// </summary>
        /// <param name="sender">Đối tượng gửi sự kiện</param>
        /// <param name="e">Đối tượng tham số gửi kèm</param>
        public event UpdateBanHangError ErrorUpdate;

        /// <summary>
        /// Lưu một PhieuBanHangEntity trong table PHIEUBANHANG
        /// </summary>
        /// <param name="entity">entity</param> entity
        /// <returns>PhieuBanHangEntity</returns>
        public PhieuBanHangEntity SavePhieuBanHangTransaction(PhieuBanHangEntity entity,SqlConnection conn,SqlTransaction ts)
        {
            // This does the same as SavePhieuBanHang, but runs on the caller's open connection and
            // transaction, so its write commits or rolls back with the caller's other work. ts
            // must belong to conn.
            PhieuBanHangEntity entity1 = entity;
            if(entity.MaPhieuBH == 0)
            {
                SqlParameter[] prams = GetInsertParameters();
                prams[0].Value = entity.Code;
                prams[1].Value = entity.Ngay;
                prams[2].Value = entity.MaNguoiLap;
                prams[3].Value = entity.MaKH;
                prams[4].Value = entity.MoTa;
                prams[5].Value = entity.MaTienTe;
                prams[6].Value = entity.TyGia;
                prams[7].Value = entity.MaNguoiTao;
                prams[8].Direction = ParameterDirection.Output;
                prams[9].Value = entity.MaNguoiSua;
                prams[10].Direction = ParameterDirection.Output;
                prams[11].Value = entity.Mua;
                prams[12].Value = entity.No;
                prams[13].Direction = ParameterDirection.Output;
                // The command is tied to ts because SqlCommand refuses to run on a connection that
                // has a pending transaction unless the command is enlisted in it.
                SqlCommand cmdInsert = new SqlCommand();
                cmdInsert.Connection = conn;
                cmdInsert.Transaction = ts;
                cmdInsert.CommandType = CommandType.StoredProcedure;
                cmdInsert.CommandText = SQL_PhieuBanHang_INSERT;
                // GetInsertParameters builds a new array on every call. That matters because a
                // SqlParameter can belong to only one command's parameter collection.
                foreach (SqlParameter sp in prams)
                    cmdInsert.Parameters.Add(sp);
                cmdInsert.ExecuteNonQuery();
                // The output values are read only after ExecuteNonQuery; the same DBNull cast rule
                // as in SavePhieuBanHang applies.
                entity1.NgayTao = (DateTime)prams[8].Value;
                entity1.NgaySua = (DateTime)prams[10].Value;
                entity1.MaPhieuBH = (Int64)prams[13].Value;
            }
            else
            {
                SqlParameter[] prams = GetUpdateParameters();
                prams[0].Value = entity.MaPhieuBH;
                prams[1].Value = entity.Code;
                prams[2].Value = entity.Ngay;
                prams[3].Value = entity.MaNguoiLap;
                prams[4].Value = entity.MaKH;
                prams[5].Value = entity.MoTa;
                prams[6].Value = entity.MaTienTe;
                prams[7].Value = entity.TyGia;
                prams[8].Value = entity.MaNguoiTao;
                prams[9].Value = entity.MaNguoiSua;
                prams[10].Direction = ParameterDirection.Output;
                prams[11].Value = entity.Mua;
                prams[12].Value = entity.No;
                // This command runs the update procedure even though the variable is named
                // cmdInsert.
                SqlCommand cmdInsert = new SqlCommand();
                cmdInsert.Connection = conn;
                cmdInsert.Transaction = ts;
                cmdInsert.CommandType = CommandType.StoredProcedure;
                cmdInsert.CommandText = SQL_PhieuBanHang_UPDATE;
                foreach (SqlParameter sp in prams)
                    cmdInsert.Parameters.Add(sp);
                cmdInsert.ExecuteNonQuery();
                entity1.NgaySua = (DateTime)prams[10].Value;
            }
            return entity1;
        }
        /// <summary>
        /// Hàm SaveFullPhieuBanHangTransaction
        /// </summary>
        /// <param name="o">Tham số gửi kèm vào thread</param>
        public void SaveFullPhieuBanHangTransaction(object o)
        {
            // This overload takes a single object, so it can be a thread start method. o must be a
            // List<object> holding the entity at 0, the detail DataTable at 1 and the list of
            // lines to delete at 2; otherwise the casts or indexing throw.
            List<object> lstObj = (List<object>)o;
            this.SaveFullPhieuBanHangTransaction((PhieuBanHangEntity)lstObj[0], (DataTable)lstObj[1],(IList<ChiTietPhieuBanHangEntity>) lstObj[2]);
        }

        /// <summary>
        /// Hàm SaveFullPhieuBanHangTransaction
        /// </summary>
        /// <param name="entity">Đối tượng PhieuBanHangEntity</param>
        /// <param name="dtChiTiet">DataTable danh sách ChiTietPhieuBanHangEntity cần lưu</param>
        /// <param name="lstChiTietDel">List các ChiTietPhieuBanHang cần xóa</param>
        public void SaveFullPhieuBanHangTransaction(PhieuBanHangEntity entity,DataTable dtChiTiet, IList<ChiTietPhieuBanHangEntity> lstChiTietDel)
        {
            // Each call creates its own DAO instances; they share nothing but the connection and
            // transaction passed to them below.
            ChiTietPhieuBanHangDAO ctPhieuBanHangDAO = new ChiTietPhieuBanHangDAO();
            MatHangDAO mhDAO = new MatHangDAO();
            KhachHangDAO khDAO = new KhachHangDAO();
            PhieuDAO phieuDAO = new PhieuDAO();
            ChiTietPhieuDAO ctPhieuDAO = new ChiTietPhieuDAO();

            // Loads the lines already stored for this document. For a new document the condition
            // is MaPhieuBH=0.
            DataTable tableCT = ctPhieuBanHangDAO.SelectTableByCondition("MaPhieuBH="+entity.MaPhieuBH,"").Tables[0];
            double tongtien = 0;
            // The stock check and the total are computed only for a new document or one with no
            // stored lines. When editing a document that already has lines, tongtien stays 0 here.
            if (entity.MaPhieuBH == 0 || tableCT.Rows.Count <= 0)
            {
                string ghichu = "";
                List<ChiTietPhieuBanHangEntity> lstCTSai=new List<ChiTietPhieuBanHangEntity>();
                // Each row of dtChiTiet must have an Object column; rows where it is DBNull are
                // skipped, and any other value must be a ChiTietPhieuBanHangEntity.
                foreach (DataRow dr in dtChiTiet.Rows)
                {
                    if (dr["Object"] != DBNull.Value)
                    {
                        ChiTietPhieuBanHangEntity ctEntity = (ChiTietPhieuBanHangEntity)dr["Object"];
                        // The line's SLBan times Rate is compared with tonKho. For example, SLBan
                        // 3 with Rate 12 needs 36, so a tonKho of 30 flags the line.
                        double Rate = GeneralDAL.GetTyLeQuyDoi(ctEntity.MaMH,ctEntity.MaDVT);
                        double tonKho = GeneralDAL.GetTonKho(ctEntity.MaMH, ctEntity.MaKho);
                        if (tonKho < ctEntity.SLBan * Rate)
                        {
                            MatHangEntity entityMH =mhDAO.GetMatHang(ctEntity.MaMH);
                            // Each flagged line appends one text line with the item's Code, the
                            // stock, the quantity and the rate, and the line is also collected in
                            // lstCTSai.
                            ghichu += string.Format("{0} Ton Kho = {1} Ban = {2}*{3} \n", entityMH.Code, tonKho, ctEntity.SLBan, Rate);
                            lstCTSai.Add(ctEntity);
                        }
                        // The line total is Gia*SLBan*(1+Tax) minus the discount. With LoaiCK 0,
                        // ChietKhau is a fraction of Gia*SLBan; otherwise it is an amount. For Gia
                        // 100, SLBan 2 and Tax 0.1: ChietKhau 0.05 with LoaiCK 0 gives 220-10=210,
                        // and ChietKhau 15 with LoaiCK 1 gives 205. Flagged lines are included in
                        // the sum.
                        tongtien += ctEntity.Gia * ctEntity.SLBan * (1 + ctEntity.Tax) - (ctEntity.LoaiCK == 0 ? ctEntity.Gia * ctEntity.SLBan * ctEntity.ChietKhau : ctEntity.ChietKhau);
                    }
                }
                // Any flagged line stops the save before anything is written. ErrorUpdate gets the
                // collected text plus the flagged lines, with a null sender.
                if (ghichu != "")
                {
                    EventArgsError er = new EventArgsError(ghichu);
                    er.ChiTietSai = lstCTSai;
                    if (ErrorUpdate != null)
                    {
                        ErrorUpdate(null, er);
                    }
                    return ;
                }
            }
            // A VND total is divided by TyGia to bring it to the scale compared with No. For
            // example, 2,300,000 divided by 23,000 gives 100. A TyGia of 0 turns a positive total
            // into Infinity, which then fails the limit check.
            if (entity.MaTienTe == Const.MaTienTeVND)
                tongtien /= entity.TyGia;
            KhachHangEntity khEntity = khDAO.GetKhachHang(entity.MaKH);
            double No = GeneralDAL.GetNoUSDKH(khEntity.MaKH);
            
                // The limit is checked only for new documents. With HanMucNo 1000, No 950 and
                // tongtien 100, the sum 1050 exceeds the limit and the save is refused; a sum
                // exactly equal to HanMucNo is allowed.
                if (entity.MaPhieuBH == 0 && khEntity.HanMucNo < No+tongtien)
                {
                    EventArgsError er = new EventArgsError( "Nợ khách hàng quá hạn mức. Không thể xuất bán hàng.");
                    if (ErrorUpdate != null)
                    {
                        ErrorUpdate(null, er);
                    }
                    return;
                }
           
            //Insert
            SqlConnection conn = new SqlConnection(SqlHelper.SQLConnectionString);
            // Every write below goes through this one connection and transaction, so the header,
            // lines, deletions and voucher commit or roll back together.
            conn.Open();
            SqlTransaction ts = conn.BeginTransaction();
            try
            {
                // The header is saved first because, for a new document, this sets
                // entity.MaPhieuBH, which the lines and the voucher below need.
                SavePhieuBanHangTransaction(entity, conn, ts);
                foreach (DataRow dr in dtChiTiet.Rows)
                {
                    if (dr["Object"] != DBNull.Value)
                    {
                        ChiTietPhieuBanHangEntity ctEntity = (ChiTietPhieuBanHangEntity)dr["Object"];
                        // Each line is stamped with the header key, so lines in a new document get
                        // the key just generated.
                        ctEntity.MaPhieuBH = entity.MaPhieuBH;
                        ctPhieuBanHangDAO.SaveChiTietPhieuBanHangTransaction(ctEntity, conn, ts);
                        // The event fires per line before commit. If a later step fails, a line
                        // already reported here is rolled back.
                        if (AfterUpdateChiTiet != null)
                        {
                            EventArgsChiTiet e = new EventArgsChiTiet("Cập nhật CT",ctEntity);
                            AfterUpdateChiTiet(null, e);
                        }
                    }
                    
                }
                // Removes the lines the caller marked for deletion within the same transaction. A
                // null list throws, which the catch turns into a rollback and an ErrorUpdate.
                foreach (ChiTietPhieuBanHangEntity ctp in lstChiTietDel)
                {
                    ctPhieuBanHangDAO.DeleteChiTietPhieuBanHangTransaction(ctp.MaCTPhieuBH, conn, ts);
                }
                // Voucher detail rows from an earlier save of this document (MaCTLienQuan equal to
                // the key, MaLoaiPhieu 0, Code starting with X) are removed before their vouchers.
                // This way, saving again regenerates the voucher instead of adding a second one.
                ctPhieuDAO.DeleteChiTietPhieuByConditionTransaction("MaPhieu in (Select MaPhieu from Phieu where MaCTLienQuan="+entity.MaPhieuBH+" AND MaLoaiPhieu=0 AND Left(Code,1)='X')" , conn, ts);
                // Removes the voucher whose Code is X followed by the document Code; single quotes
                // are doubled so the code stays one SQL string literal, and a null Code matches
                // just X.
                phieuDAO.DeletePhieuByConditionTransaction("Code='X"+(entity.Code ?? "").Replace("'", "''")+"'" , conn, ts);
                // A new voucher is built from the header's customer, currency, rate and date, with
                // Code X plus the document Code and MaCTLienQuan pointing back at this document.
                PhieuEntity ph = new PhieuEntity();
                ph.Code = "X" + entity.Code;
                ph.DienGiai = "";
                ph.MaCTLienQuan = entity.MaPhieuBH;
                ph.MaKH = entity.MaKH;
                ph.MaLoaiPhieu = 0;
                ph.MaTienTe = entity.MaTienTe;
                ph.Ngay = entity.Ngay;
                ph.TyGia = entity.TyGia;
                phieuDAO.SavePhieuTrasaction(ph, conn, ts);

                // For each line, two voucher rows are written: the amount without VAT, and the VAT
                // part.
                foreach (DataRow dr in dtChiTiet.Rows)
                {
                    
                    if (dr["Object"] != DBNull.Value)
                    {
                        ChiTietPhieuBanHangEntity ctEntity = (ChiTietPhieuBanHangEntity)dr["Object"];
                        //Tao Ke Toan Phieu

                        double TienCK = ctEntity.LoaiCK == 0 ? ctEntity.SLBan * ctEntity.Gia * ctEntity.ChietKhau : ctEntity.ChietKhau;
                        // tongtien is reused here as the per-line amount in the document's own
                        // currency, so the earlier division by TyGia does not apply.
                        tongtien = ctEntity.SLBan * ctEntity.Gia * (1 + ctEntity.Tax) - TienCK;
                        // The VAT part is taken out of the gross amount. For a gross of 220 with
                        // VAT 0.1, tien is 220*0.1/1.1=20, leaving 200 for the first row.
                        double tien = tongtien * ctEntity.VAT / (1 + ctEntity.VAT);
                        tongtien -= tien;
                        ChiTietPhieuEntity ctPhieu = new ChiTietPhieuEntity();
                        ctPhieu.DienGiai = "";
                        ctPhieu.GiaTri = tongtien;
                        // Both rows link to ph.MaPhieu as it stands after SavePhieuTrasaction
                        // above.
                        ctPhieu.MaPhieu = ph.MaPhieu;
                        // The account codes are fixed in code. Both rows share TKNO and differ
                        // only in TKCO, and each uses the voucher's TyGia.
                        ctPhieu.TKCO = "5111";
                        ctPhieu.TKNO = "1311";
                        ctPhieu.TyGia = ph.TyGia;
                        ctPhieuDAO.SaveChiTietPhieuTransaction(ctPhieu, conn, ts);
                        ChiTietPhieuEntity ctPhieuVAT = new ChiTietPhieuEntity();
                        ctPhieuVAT.DienGiai = "";
                        ctPhieuVAT.GiaTri = tien;
                        ctPhieuVAT.MaPhieu = ph.MaPhieu;
                        ctPhieuVAT.TKCO = "3331";
                        ctPhieuVAT.TKNO = "1311";
                        ctPhieuVAT.TyGia = ph.TyGia;
                        ctPhieuDAO.SaveChiTietPhieuTransaction(ctPhieuVAT, conn, ts);
                        
                        // A second per-line event, sent after the line's voucher rows are written
                        // and still before commit.
                        if (AfterUpdateChiTiet != null)
                        {
                            EventArgsChiTiet e = new EventArgsChiTiet("Cập nhật Kế Toán CT", ctEntity);
                            AfterUpdateChiTiet(null, e);
                        }
                    }

                }
                // AfterUpdate is raised only after Commit returns without error.
                ts.Commit();
                if (AfterUpdate != null)
                {
                    AfterUpdate(null, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                // Any exception inside the try rolls back every write, and only ex.Message reaches
                // ErrorUpdate. The entity can still hold the MaPhieuBH and dates set by the insert
                // that was rolled back.
                ts.Rollback();
                EventArgsError er = new EventArgsError(ex.Message);
                if (ErrorUpdate != null)
                {
                    ErrorUpdate(null, er);
                }
            }
            finally
            {
                // The transaction is disposed whether the work committed, rolled back or threw.
                ts.Dispose();
            }
            // The connection is closed only after the try/catch/finally has finished.
            conn.Close();
        }
    }
}
