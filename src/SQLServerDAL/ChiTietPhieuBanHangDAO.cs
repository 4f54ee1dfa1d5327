/*
 * Moves sale-detail rows between SQL Server stored procedures and ChiTietPhieuBanHangEntity
 * objects, using one procedure name per operation from the constants below. Reads go through
 * SqlHelper.ExecuteReader and copy 18 result columns into an entity by ordinal, or return the
 * procedure's DataSet as is. SaveChiTietPhieuBanHang and its transactional twin insert when the
 * key MaCTPhieuBH is 0 and update otherwise. They fill a fresh parameter array by index and read
 * server-set dates and the new key back from output parameters. The Transaction methods run the
 * same procedures on a connection and transaction owned by the caller instead of SqlHelper's
 * connection string.
 */
using System; 
using System.Data; 
using System.Data.SqlClient;
using System.Collections.Generic; 
using BRAMETO.Entity; 
using BRAMETO.Common; 
using BRAMETO.IDAL;

namespace BRAMETO.SQLServerDAL
{
	/// <summary>
	/// Summary description for ChiTietPhieuBanHangDAO.
	/// </summary>
	public class ChiTietPhieuBanHangDAO : IChiTietPhieuBanHang
    {
		/// <summary>
		/// Each constant names the stored procedure one method runs, so renaming a procedure in the
		/// database means changing the matching constant.
		/// </summary>
		private const string SQL_ChiTietPhieuBanHang_INSERT = "[dbo].usp_InsertChiTietPhieuBanHang";
		private const string SQL_ChiTietPhieuBanHang_UPDATE = "[dbo].usp_UpdateChiTietPhieuBanHang";
		private const string SQL_ChiTietPhieuBanHang_DELETE = "[dbo].usp_DeleteChiTietPhieuBanHang";
		private const string SQL_ChiTietPhieuBanHang_SELECT = "[dbo].usp_SelectChiTietPhieuBanHang";
		private const string SQL_ChiTietPhieuBanHang_SELECT_ALL = "[dbo].usp_SelectChiTietPhieuBanHangsAll";
		private const string SQL_ChiTietPhieuBanHang_SELECT_DYNAMIC = "[dbo].usp_SelectChiTietPhieuBanHangsDynamic";
		private const string SQL_ChiTietPhieuBanHang_DELETE_DYNAMIC = "[dbo].usp_DeleteChiTietPhieuBanHangsDynamic";
        private const string SQL_ChiTietPhieuBanHang_SELECT_BY_MaPhieu = "[dbo].[usp_SelectChiTietPhieuBanHangsByMaPH]";
        private const string SQL_ChiTietPhieuBanHang_SELECT_Theo_Nhom_BY_MaPhieu = "[dbo].[usp_SelectChiTietPhieuBanHangsTheoNhomByMaPH]";
        private const string SQL_CTMuaHangOfKH = "[dbo].[usp_extend_CTMuaHangOfKH]";
		/// <summary>
		/// The class keeps no instance state, so any instance behaves the same and its methods can
		/// be called in any order.
		/// </summary>
		public ChiTietPhieuBanHangDAO()
		{
		}
	
        
		/// <summary>
		/// Gets the ChiTietPhieuBanHang List.
		/// </summary>
		/// <returns>List of ChiTietPhieuBanHangEntity.</returns>
		public IList<ChiTietPhieuBanHangEntity> SelectAll()
		{
			// The list starts empty and is returned even when the procedure yields no rows, so
			// callers get an empty list rather than null.
			IList<ChiTietPhieuBanHangEntity> entitysList = new List<ChiTietPhieuBanHangEntity>();
			
			//Read all recods stored in the database table via a stored procedure
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieuBanHang_SELECT_ALL))
			{
				//Iterate through the records and add to the entity list...
				while (reader.Read())
				{
					ChiTietPhieuBanHangEntity entity = new ChiTietPhieuBanHangEntity();
					
				    // Columns are read by position 0 to 17, so the procedure's select list must
				    // keep this order. A DBNull column is skipped and its property keeps the
				    // entity default. Each getter must match the SQL type: for example GetInt64
				    // needs bigint and GetDouble needs float, or the read throws
				    // InvalidCastException.
				    if (!reader.IsDBNull(0))
					    entity.MaCTPhieuBH = reader.GetInt64(0);
				    if (!reader.IsDBNull(1))
					    entity.MaPhieuBH = reader.GetInt64(1);
				    if (!reader.IsDBNull(2))
					    entity.MaMH = reader.GetInt64(2);
                    if (!reader.IsDBNull(3))
					    entity.MaKho = reader.GetInt32(3);
				    if (!reader.IsDBNull(4))
					    entity.MaGia = reader.GetInt32(4);
				    if (!reader.IsDBNull(5))
					    entity.Gia = reader.GetDouble(5);
				    if (!reader.IsDBNull(6))
					    entity.MaDVT = reader.GetInt32(6);
				    if (!reader.IsDBNull(7))
					    entity.SLDat = reader.GetDouble(7);
				    if (!reader.IsDBNull(8))
					    entity.SLBan = reader.GetDouble(8);
				    if (!reader.IsDBNull(9))
					    entity.VAT = reader.GetDouble(9);
				    if (!reader.IsDBNull(10))
					    entity.Tax = reader.GetDouble(10);
				    if (!reader.IsDBNull(11))
					    entity.LoaiCK = reader.GetInt32(11);
				    if (!reader.IsDBNull(12))
					    entity.ChietKhau = reader.GetDouble(12);
                    if (!reader.IsDBNull(13))
					    entity.MaCTKM = reader.GetInt64(13);
				    if (!reader.IsDBNull(14))
					    entity.MaNguoiTao = reader.GetInt32(14);
				    // These audit columns include the creation and modification dates that the
				    // save methods receive back as output parameters.
				    if (!reader.IsDBNull(15))
					    entity.NgayTao = reader.GetDateTime(15);
				    if (!reader.IsDBNull(16))
					    entity.MaNguoiSua = reader.GetInt32(16);
				    if (!reader.IsDBNull(17))
					    entity.NgaySua = reader.GetDateTime(17);

					entitysList.Add(entity);
				}
			}
			return entitysList;
		}

		/// <summary>
		/// Gets the ChiTietPhieuBanHang List.
		/// </summary>
		/// <param name="whereClause">The where Clause.</param>
		/// <param name="orderBy">The order By.</param>
		/// <returns>List of ChiTietPhieuBanHangEntity.</returns>
		public IList<ChiTietPhieuBanHangEntity> SelectByCondition(string whereClause, string orderBy)
		{
			IList<ChiTietPhieuBanHangEntity> entitysList = new List<ChiTietPhieuBanHangEntity>();
			// The where and order texts go to the dynamic select procedure as NVarChar parameters
			// sized 500 and 250; how they shape the query is decided inside the procedure.
			SqlParameter[] prams = {
									   new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
									   new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
								   };
			prams[0].Value = whereClause;
			prams[1].Value = orderBy;
			//Read all recods stored in the database table via a stored procedure
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieuBanHang_SELECT_DYNAMIC, prams))
			{
				//Iterate through the records and add to the entity list...
				while (reader.Read())
				{
					// The mapping below repeats SelectAll column for column, so a change to the
					// result layout must be made in SelectAll, SelectByCondition and
					// GetChiTietPhieuBanHang together.
					ChiTietPhieuBanHangEntity entity = new ChiTietPhieuBanHangEntity();
					
					if (!reader.IsDBNull(0))
					    entity.MaCTPhieuBH = reader.GetInt64(0);
				    if (!reader.IsDBNull(1))
					    entity.MaPhieuBH = reader.GetInt64(1);
				    if (!reader.IsDBNull(2))
					    entity.MaMH = reader.GetInt64(2);
                    if (!reader.IsDBNull(3))
					    entity.MaKho = reader.GetInt32(3);
				    if (!reader.IsDBNull(4))
					    entity.MaGia = reader.GetInt32(4);
				    if (!reader.IsDBNull(5))
					    entity.Gia = reader.GetDouble(5);
				    if (!reader.IsDBNull(6))
					    entity.MaDVT = reader.GetInt32(6);
				    if (!reader.IsDBNull(7))
					    entity.SLDat = reader.GetDouble(7);
				    if (!reader.IsDBNull(8))
					    entity.SLBan = reader.GetDouble(8);
				    if (!reader.IsDBNull(9))
					    entity.VAT = reader.GetDouble(9);
				    if (!reader.IsDBNull(10))
					    entity.Tax = reader.GetDouble(10);
				    if (!reader.IsDBNull(11))
					    entity.LoaiCK = reader.GetInt32(11);
				    if (!reader.IsDBNull(12))
					    entity.ChietKhau = reader.GetDouble(12);
                    if (!reader.IsDBNull(13))
					    entity.MaCTKM = reader.GetInt64(13);
				    if (!reader.IsDBNull(14))
					    entity.MaNguoiTao = reader.GetInt32(14);
				    if (!reader.IsDBNull(15))
					    entity.NgayTao = reader.GetDateTime(15);
				    if (!reader.IsDBNull(16))
					    entity.MaNguoiSua = reader.GetInt32(16);
				    if (!reader.IsDBNull(17))
					    entity.NgaySua = reader.GetDateTime(17);

					entitysList.Add(entity);
				}
			}
			return entitysList;
		}

		/// <summary>
		/// Gets a Table.
		/// </summary>		
		/// <param name="whereClause">The where Clause.</param>
		/// <param name="orderBy">The order By.</param>
		/// <returns>A Table.</returns>		
		public DataSet SelectTableByCondition(string whereClause, string orderBy)
		{			
			// Builds the same two parameters as SelectByCondition and calls the same dynamic
			// procedure, but returns the DataSet from SqlHelper.ExecuteDataset instead of mapping
			// rows to entities.
			SqlParameter[] prams = {
                                       new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                                       new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250),
									};
			prams[0].Value = whereClause;
			prams[1].Value = orderBy;
            //execute store procedure
            DataSet reader = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieuBanHang_SELECT_DYNAMIC, prams);
			return reader;
		}

        /// <summary>
		/// Gets a ChiTietPhieuBanHangEntity object.
		/// </summary>
		/// <param name="maCTPhieuBH">The MaCTPhieuBH.</param>
		/// <returns>A ChiTietPhieuBanHangEntity object.</returns>
		public ChiTietPhieuBanHangEntity GetChiTietPhieuBanHang(long maCTPhieuBH)
		{  
            // The entity is created before the query, so an id with no row returns an entity
            // holding only defaults, with MaCTPhieuBH 0, not null; callers can test the key to
            // detect a miss.
            ChiTietPhieuBanHangEntity entity = new ChiTietPhieuBanHangEntity();
			SqlParameter[] prams = {
									   new SqlParameter("@MaCTPhieuBH", SqlDbType.BigInt)
								   };
			prams[0].Value = maCTPhieuBH;
			//Read all recods stored in the database table via a stored procedure
			using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieuBanHang_SELECT, prams))
			{
				// Only the first row is read; any further rows from the procedure are ignored.
				if (reader.Read())
				{
					if (!reader.IsDBNull(0))
					    entity.MaCTPhieuBH = reader.GetInt64(0);
				    if (!reader.IsDBNull(1))
					    entity.MaPhieuBH = reader.GetInt64(1);
				    if (!reader.IsDBNull(2))
					    entity.MaMH = reader.GetInt64(2);
                    if (!reader.IsDBNull(3))
					    entity.MaKho = reader.GetInt32(3);
				    if (!reader.IsDBNull(4))
					    entity.MaGia = reader.GetInt32(4);
				    if (!reader.IsDBNull(5))
					    entity.Gia = reader.GetDouble(5);
				    if (!reader.IsDBNull(6))
					    entity.MaDVT = reader.GetInt32(6);
				    if (!reader.IsDBNull(7))
					    entity.SLDat = reader.GetDouble(7);
				    if (!reader.IsDBNull(8))
					    entity.SLBan = reader.GetDouble(8);
				    if (!reader.IsDBNull(9))
					    entity.VAT = reader.GetDouble(9);
				    if (!reader.IsDBNull(10))
					    entity.Tax = reader.GetDouble(10);
				    if (!reader.IsDBNull(11))
					    entity.LoaiCK = reader.GetInt32(11);
				    if (!reader.IsDBNull(12))
					    entity.ChietKhau = reader.GetDouble(12);
                    if (!reader.IsDBNull(13))
					    entity.MaCTKM = reader.GetInt64(13);
				    if (!reader.IsDBNull(14))
					    entity.MaNguoiTao = reader.GetInt32(14);
				    if (!reader.IsDBNull(15))
					    entity.NgayTao = reader.GetDateTime(15);
				    if (!reader.IsDBNull(16))
					    entity.MaNguoiSua = reader.GetInt32(16);
				    if (!reader.IsDBNull(17))
					    entity.NgaySua = reader.GetDateTime(17);
				}
			}
            return entity;
		}
        
		/// <summary>
		/// Deletes a ChiTietPhieuBanHangEntity object.
		/// </summary>
		/// <param name="maCTPhieuBH">The MaCTPhieuBH.</param>		
		public void DeleteChiTietPhieuBanHang(long maCTPhieuBH)
		{
			// Deletes by the bigint key alone; nothing is returned to the caller, and the
			// procedure decides what happens when no row matches.
			SqlParameter[] prams = {
									   new SqlParameter("@MaCTPhieuBH", SqlDbType.BigInt)
								   };
			prams[0].Value = maCTPhieuBH;
			//execute store procedure
            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieuBanHang_DELETE, prams);			
		}


		/// <summary>
		/// Deletes a ChiTietPhieuBanHangEntity object.
		/// </summary>
		/// <param name="whereClause">The where Clause.</param>
		public void DeleteChiTietPhieuBanHangByCondition(string whereClause)
		{
			// Passes one where text, sized 500, to the dynamic delete procedure; deletes take no
			// order parameter.
			SqlParameter[] prams = {
									   new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
								   };
			prams[0].Value = whereClause;
			//execute store procedure
			SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieuBanHang_DELETE_DYNAMIC, prams);			
		}

		/// <summary>
		/// Save a ChiTietPhieuBanHangEntity object.
		/// </summary>
		/// <param name="entity">The entity.</param>	
		public ChiTietPhieuBanHangEntity SaveChiTietPhieuBanHang(ChiTietPhieuBanHangEntity entity)
		{
            // Output values are written onto newEntity, which is assigned from the argument, and
            // newEntity is what the method returns.
            ChiTietPhieuBanHangEntity newEntity = entity;
			SqlParameter[] prams;
			// A key of 0 marks a row not yet stored. For example, an entity built in code with
			// MaCTPhieuBH 0 takes the insert path and afterwards holds the key the procedure
			// assigns, so a second save of the returned entity takes the update path.
			if (entity.MaCTPhieuBH == 0)
			{ 
				// Indices follow GetInsertParameters: 0 to 13 and 15 are inputs, while 14
				// (NgayTao), 16 (NgaySua) and 17 (MaCTPhieuBH) are outputs set by the procedure.
				prams = GetInsertParameters();
			    prams[0].Value = entity.MaPhieuBH;
			    prams[1].Value = entity.MaMH;
                prams[2].Value = entity.MaKho;
			    prams[3].Value = entity.MaGia;
			    prams[4].Value = entity.Gia;
			    prams[5].Value = entity.MaDVT;
			    prams[6].Value = entity.SLDat;
			    prams[7].Value = entity.SLBan;
			    prams[8].Value = entity.VAT;
			    prams[9].Value = entity.Tax;
			    prams[10].Value = entity.LoaiCK;
			    prams[11].Value = entity.ChietKhau;
                prams[12].Value = entity.MaCTKM;
			    prams[13].Value = entity.MaNguoiTao;
			    // Output parameters get a direction but no value, so the entity's own NgayTao is
			    // not sent.
			    prams[14].Direction = ParameterDirection.Output;
			    prams[15].Value = entity.MaNguoiSua;
			    prams[16].Direction = ParameterDirection.Output; 
			    prams[17].Direction = ParameterDirection.Output; 
				//execute store procedure
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieuBanHang_INSERT, prams);
				//update to dbobject
				newEntity.NgayTao = (System.DateTime)prams[14].Value;
			    // The casts unbox the output values; if the procedure leaves an output at NULL,
			    // its Value is DBNull and the cast throws InvalidCastException.
			    newEntity.NgaySua = (System.DateTime)prams[16].Value;
				newEntity.MaCTPhieuBH = (System.Int64)prams[17].Value;
			}
			else
			{ 
				// The update layout differs: the key comes first at index 0, NgayTao is absent,
				// and NgaySua at 16 is the only output.
				prams = GetUpdateParameters();
				prams[0].Value = entity.MaCTPhieuBH;
			    prams[1].Value = entity.MaPhieuBH;
			    prams[2].Value = entity.MaMH;
                prams[3].Value = entity.MaKho;
			    prams[4].Value = entity.MaGia;
			    prams[5].Value = entity.Gia;
			    prams[6].Value = entity.MaDVT;
			    prams[7].Value = entity.SLDat;
			    prams[8].Value = entity.SLBan;
			    prams[9].Value = entity.VAT;
			    prams[10].Value = entity.Tax;
			    prams[11].Value = entity.LoaiCK;
			    prams[12].Value = entity.ChietKhau;
                prams[13].Value = entity.MaCTKM;
			    prams[14].Value = entity.MaNguoiTao;
			    prams[15].Value = entity.MaNguoiSua;
			    prams[16].Direction = ParameterDirection.Output;
                SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieuBanHang_UPDATE, prams);
                // Only NgaySua is refreshed after an update; NgayTao and the key keep the values
                // the caller passed.
                newEntity.NgaySua = (System.DateTime)prams[16].Value;
			}
			return newEntity; 
        }			
		
		/// <summary>
		/// Gets the parameters.
		/// </summary>
		/// <returns>An array of SqlParameter objects.</returns>
		private static SqlParameter[] GetInsertParameters()
		{
			// Both save methods address these parameters by index, so reordering or inserting an
			// entry here means renumbering every prams[n] in the insert branches. A new array is
			// built on each call, which matters because one SqlParameter can belong to only one
			// command's parameter collection at a time.
			SqlParameter[] prams = {
									new SqlParameter("@MaPhieuBH", SqlDbType.BigInt, 8),
									new SqlParameter("@MaMH", SqlDbType.BigInt, 8),
                                    new SqlParameter("@MaKho", SqlDbType.Int, 4),
									new SqlParameter("@MaGia", SqlDbType.Int, 4),
									new SqlParameter("@Gia", SqlDbType.Float, 8),
									new SqlParameter("@MaDVT", SqlDbType.Int, 4),
									new SqlParameter("@SLDat", SqlDbType.Float, 4),
									new SqlParameter("@SLBan", SqlDbType.Float, 4),
									new SqlParameter("@VAT", SqlDbType.Float, 8),
									new SqlParameter("@Tax", SqlDbType.Float, 8),
									new SqlParameter("@LoaiCK", SqlDbType.Int, 4),
									new SqlParameter("@ChietKhau", SqlDbType.Float, 8),
                                    new SqlParameter("@MaCTKM", SqlDbType.BigInt, 8),
									new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
									new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
									new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
									new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
                                    new SqlParameter("@MaCTPhieuBH", SqlDbType.BigInt, 8)
			};
			return prams;
		}

		/// <summary>
		/// Gets the parameters.
		/// </summary>
		/// <returns>An array of SqlParameter objects.</returns>
		private static SqlParameter[] GetUpdateParameters()
		{
			// Seventeen parameters with @MaCTPhieuBH first; the update branches of both save
			// methods rely on this exact order.
			SqlParameter[] prams = {
									new SqlParameter("@MaCTPhieuBH", SqlDbType.BigInt, 8),
									new SqlParameter("@MaPhieuBH", SqlDbType.BigInt, 8),
									new SqlParameter("@MaMH", SqlDbType.BigInt, 8),
                                    new SqlParameter("@MaKho", SqlDbType.Int, 4),
                                    new SqlParameter("@MaGia", SqlDbType.Int, 4),
									new SqlParameter("@Gia", SqlDbType.Float, 8),
									new SqlParameter("@MaDVT", SqlDbType.Int, 4),
									new SqlParameter("@SLDat", SqlDbType.Float, 4),
									new SqlParameter("@SLBan", SqlDbType.Float, 4),
									new SqlParameter("@VAT", SqlDbType.Float, 8),
									new SqlParameter("@Tax", SqlDbType.Float, 8),
									new SqlParameter("@LoaiCK", SqlDbType.Int, 4),
									new SqlParameter("@ChietKhau", SqlDbType.Float, 8),
                                    new SqlParameter("@MaCTKM", SqlDbType.BigInt, 8),
									new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
									new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
									new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
			};
			return prams;
		}

        public DataSet SelectCTPhieuBanHangByMaPH(long maPhieu)
        {
            SqlParameter[] prams = {new SqlParameter("@MaPhieuBH", SqlDbType.BigInt)};
            prams[0].Value = maPhieu;
            DataSet data = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieuBanHang_SELECT_BY_MaPhieu, prams);
            return data;
        }

        public DataSet SelectCTPhieuBanHangTheoNhomByMaPH(long maPhieu)
        {
            SqlParameter[] prams = { new SqlParameter("@MaPhieuBH", SqlDbType.BigInt) };
            prams[0].Value = maPhieu;
            DataSet data = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_ChiTietPhieuBanHang_SELECT_Theo_Nhom_BY_MaPhieu, prams);
            return data;
        }

        /// <summary>
        /// Makes the same insert-or-update choice with the same parameter layout as
        /// SaveChiTietPhieuBanHang, but the command runs on conn inside ts. conn must already be
        /// open and ts must belong to it. Committing, rolling back and closing stay with the
        /// caller, so several details can be saved as one unit.
        /// </summary>
        public ChiTietPhieuBanHangEntity SaveChiTietPhieuBanHangTransaction(ChiTietPhieuBanHangEntity entity, SqlConnection conn, SqlTransaction ts)
        {
            ChiTietPhieuBanHangEntity newEntity = entity;
            SqlParameter[] prams;
            if (entity.MaCTPhieuBH == 0)
            {
                prams = GetInsertParameters();
                prams[0].Value = entity.MaPhieuBH;
                prams[1].Value = entity.MaMH;
                prams[2].Value = entity.MaKho;
                prams[3].Value = entity.MaGia;
                prams[4].Value = entity.Gia;
                prams[5].Value = entity.MaDVT;
                prams[6].Value = entity.SLDat;
                prams[7].Value = entity.SLBan;
                prams[8].Value = entity.VAT;
                prams[9].Value = entity.Tax;
                prams[10].Value = entity.LoaiCK;
                prams[11].Value = entity.ChietKhau;
                prams[12].Value = entity.MaCTKM;
                prams[13].Value = entity.MaNguoiTao;
                prams[14].Direction = ParameterDirection.Output;
                prams[15].Value = entity.MaNguoiSua;
                prams[16].Direction = ParameterDirection.Output;
                prams[17].Direction = ParameterDirection.Output; 
                //execute store procedure
                SqlCommand cmd = new SqlCommand();
                // Both the connection and the transaction must be bound, because SqlClient refuses
                // to run a command on a connection with a pending local transaction unless the
                // command's Transaction is set to it.
                cmd.Connection = conn;
                cmd.Transaction = ts;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = SQL_ChiTietPhieuBanHang_INSERT;
                // Parameters are added to the command one by one; the array came fresh from
                // GetInsertParameters, so none of them belongs to another command.
                foreach (SqlParameter prouParameter in prams)
                {
                    cmd.Parameters.Add(prouParameter);
                }
                // Output values are only available after ExecuteNonQuery returns, which is why the
                // entity is updated afterwards.
                cmd.ExecuteNonQuery();
                //update to dbobject
                newEntity.NgayTao = (System.DateTime)prams[14].Value;
                // If the caller later rolls back ts, these dates and the new key stay on the
                // entity even though the row is not kept.
                newEntity.NgaySua = (System.DateTime)prams[16].Value;
                newEntity.MaCTPhieuBH = (System.Int64)prams[17].Value;
            }
            else
            {
                prams = GetUpdateParameters();
                prams[0].Value = entity.MaCTPhieuBH;
                prams[1].Value = entity.MaPhieuBH;
                prams[2].Value = entity.MaMH;
                prams[3].Value = entity.MaKho;
                prams[4].Value = entity.MaGia;
                prams[5].Value = entity.Gia;
                prams[6].Value = entity.MaDVT;
                prams[7].Value = entity.SLDat;
                prams[8].Value = entity.SLBan;
                prams[9].Value = entity.VAT;
                prams[10].Value = entity.Tax;
                prams[11].Value = entity.LoaiCK;
                prams[12].Value = entity.ChietKhau;
                prams[13].Value = entity.MaCTKM;
                prams[14].Value = entity.MaNguoiTao;
                prams[15].Value = entity.MaNguoiSua;
                prams[16].Direction = ParameterDirection.Output;
                 // The update path builds its own command on the same connection and transaction;
                 // only NgaySua comes back.
                 SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.Transaction = ts;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = SQL_ChiTietPhieuBanHang_UPDATE;
                foreach (SqlParameter prouParameter in prams)
                {
                    cmd.Parameters.Add(prouParameter);
                }
                cmd.ExecuteNonQuery();
                newEntity.NgaySua = (System.DateTime)prams[16].Value;
            }
            return newEntity;
        }

        /// <summary>
        /// Deletes one detail by key inside the caller's transaction; the row is removed for good
        /// only when the caller commits ts.
        /// </summary>
        public void DeleteChiTietPhieuBanHangTransaction(long maCTPhieuBH, SqlConnection conn, SqlTransaction ts)
        {
            SqlParameter[] prams = {
									   new SqlParameter("@MaCTPhieuBH", SqlDbType.BigInt)
								   };
            prams[0].Value = maCTPhieuBH;
            //execute store procedure
            SqlCommand cmd = new SqlCommand();
            // Same binding rule as the save method: the command must carry ts when conn has an
            // open transaction.
            cmd.Connection = conn;
            cmd.Transaction = ts;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = SQL_ChiTietPhieuBanHang_DELETE;
            foreach (SqlParameter prouParameter in prams)
            {
                cmd.Parameters.Add(prouParameter);
            }
            cmd.ExecuteNonQuery();
        }
	}
}
