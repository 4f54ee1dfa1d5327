/*
 * Static facade for sale-detail records. Each method passes its arguments unchanged to one
 * IChiTietPhieuBanHang object from DataAccess.CreateChiTietPhieuBanHang and returns its result,
 * with no validation or caching. Besides the generic select, get, delete and save calls, it offers
 * two queries that return DataSets for one receipt id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using BRAMETO.Entity;
using SqlHelper = BRAMETO.Common.SqlHelper;
using BRAMETO.DALFactory;
using BRAMETO.IDAL;


namespace BRAMETO.BusinessLogic
{
    public class ChiTietPhieuBanHangBO
    {
        /// <summary>
        /// Built by the static initializer the first time the class is used, then shared by all
        /// calls and threads.
        /// </summary>
        private static readonly IChiTietPhieuBanHang dal
             = DataAccess.CreateChiTietPhieuBanHang();

        public static IList<ChiTietPhieuBanHangEntity> SelectAll()
        {
            return dal.SelectAll();
        }
        public static IList<ChiTietPhieuBanHangEntity> SelectByCondition(String whereClause, String orderBy)
        {
            return dal.SelectByCondition(whereClause, orderBy);
        }
        public static DataSet SelectTableByCondition(String whereClause, String orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }
        public static ChiTietPhieuBanHangEntity GetChiTietPhieuBanHang(Int64 maCTPhieuBH)
        {
            return dal.GetChiTietPhieuBanHang(maCTPhieuBH);
        }
        public static void DeleteChiTietPhieuBanHang(Int64 maCTPhieuBH)
        {
            dal.DeleteChiTietPhieuBanHang(maCTPhieuBH);
        }
        public static void DeleteChiTietPhieuBanHangByCondition(String whereClause)
        {
            dal.DeleteChiTietPhieuBanHangByCondition(whereClause);
        }
        /// <summary>
        /// Whether this inserts or updates, and which fields come back filled, is decided by the
        /// data layer from the entity it receives.
        /// </summary>
        public static ChiTietPhieuBanHangEntity SaveChiTietPhieuBanHang(ChiTietPhieuBanHangEntity entity)
        {
            return dal.SaveChiTietPhieuBanHang(entity);
        }
        /// <summary>
        /// maPhieu is a receipt id, not a detail id; the grouped variant below takes the same
        /// value.
        /// </summary>
        public static DataSet SelectCTPhieuBanHangByMaPH(Int64 maPhieu)
        {
            return dal.SelectCTPhieuBanHangByMaPH(maPhieu);
        }
        public static DataSet SelectCTPhieuBanHangTheoNhomByMaPH(Int64 maPhieu)
        {
            return dal.SelectCTPhieuBanHangTheoNhomByMaPH(maPhieu);
        }
    }
}
