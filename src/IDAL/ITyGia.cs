using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRAMETO.Entity;

namespace BRAMETO.IDAL
{
    /// <summary>
    /// Class thao tac voi table TyGia.
    /// Date: 5/6/2013
    /// </summary>
    public interface ITyGia
    {
        /// <summary>
        /// Lay toan bo du lieu cua table TyGia trong CSDL
        /// </summary>
        /// <returns>IList<TyGiaEntity></returns>
        IList<TyGiaEntity> SelectAll();

        /// <summary>
        /// Tim kiem thong tin trong CSDL theo dieu kien
        /// </summary>
        /// <param name="whereClause">Dieu kien tim kiem thong tin</param>
        /// <param name="orderBy">Dieu kien sap xep ket qua tra ve</param>
        /// <returns>IList<TyGiaEntity></returns>
        IList<TyGiaEntity> SelectByCondition(string whereClause, string orderBy);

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
        /// <returns>TyGiaEntity</returns>
        TyGiaEntity GetTyGia(long maTG);

        /// <summary>
        /// Xoa thong tin doi tuong trong CSDL
        /// </summary>
        /// <param name="keys">Cac khoa chinh</param>
        void DeleteTyGia(long maTG);

        /// <summary>
        /// Xoa thong tin doi tuong trong CSDL theo dieu kien
        /// </summary>
        /// <param name="whereClause">Dieu kien xoa</param>
        void DeleteTyGiaByCondition(string whereClause);

        /// <summary>
        /// Luu thong tin doi tuong xuong CSDL
        /// </summary>
        /// <param name="entity">Doi tuong can luu</param>
        /// <returns>TyGiaEntity - Doi tuong vua luu</returns>
        TyGiaEntity SaveTyGia(TyGiaEntity entity);
    }
}
