using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRAMETO.Entity;

namespace BRAMETO.IDAL
{
    /// <summary>
    /// Class thao tac voi table TaiKhoanChiTiet.
    /// Date: 23/04/2013
    /// </summary>
    public interface ITaiKhoanChiTiet
    {
        /// <summary>
        /// Lay toan bo du lieu cua table TaiKhoanChiTiet trong CSDL
        /// </summary>
        /// <returns>IList<TaiKhoanChiTietEntity></returns>
        IList<TaiKhoanChiTietEntity> SelectAll();

        /// <summary>
        /// Tim kiem thong tin trong CSDL theo dieu kien
        /// </summary>
        /// <param name="whereClause">Dieu kien tim kiem thong tin</param>
        /// <param name="orderBy">Dieu kien sap xep ket qua tra ve</param>
        /// <returns>IList<TaiKhoanChiTietEntity></returns>
        IList<TaiKhoanChiTietEntity> SelectByCondition(string whereClause, string orderBy);

        /// <summary>
        /// Lay du lieu tu CSDL theo dieu kien
        /// </summary>
        /// <param name="whereClause">Dieu kien lay thong tin</param>
        /// <param name="orderBy">Dieu kien sap xep ket qua tra ve</param>
        /// <returns>DataSet</returns>
        DataSet SelectTableByCondition(string whereClause, string orderBy);

        /// <summary>
        /// Lay thong tin doi tuong tu CSDL
        /// </summary>
        /// <param name="keys">Cac khoa chinh</param>
        /// <returns>TaiKhoanChiTietEntity</returns>
        TaiKhoanChiTietEntity GetTaiKhoanChiTiet(long maTKCT);

        /// <summary>
        /// Xoa thong tin doi tuong trong CSDL
        /// </summary>
        /// <param name="keys">Cac khoa chinh</param>
        void DeleteTaiKhoanChiTiet(long maTKCT);

        /// <summary>
        /// Xoa thong tin doi tuong trong CSDL theo dieu kien
        /// </summary>
        /// <param name="whereClause">Dieu kien xoa</param>
        void DeleteTaiKhoanChiTietByCondition(string whereClause);

        /// <summary>
        /// Luu thong tin doi tuong xuong CSDL
        /// </summary>
        /// <param name="entity">Doi tuong can luu</param>
        /// <returns>TaiKhoanChiTietEntity - Doi tuong vua luu</returns>
        TaiKhoanChiTietEntity SaveTaiKhoanChiTiet(TaiKhoanChiTietEntity entity);
    }
}
