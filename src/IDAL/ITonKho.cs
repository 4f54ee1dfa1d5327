using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRAMETO.Entity;

namespace BRAMETO.IDAL
{
    /// <summary>
    /// Class thao tac voi table TonKho.
    /// Date: 8/6/2013
    /// </summary>
    public interface ITonKho
    {
        /// <summary>
        /// Fetches the stock row for one item in one warehouse, keyed by the pair of item code and
        /// warehouse code. Unlike GetTonKho, which takes the table's own key, this lookup goes by
        /// that pair, so callers that know only the item and the warehouse use it. The interface
        /// does not say what comes back when no row matches the pair, so callers should check the
        /// result before reading from it. Both codes keep the numeric types of their own tables.
        /// </summary>
        TonKhoEntity GetMatHangTonKho(long maMH, int maKho);

        /// <summary>
        /// Lay toan bo du lieu cua table TonKho trong CSDL
        /// </summary>
        /// <returns>IList<TonKhoEntity></returns>
        IList<TonKhoEntity> SelectAll();

        /// <summary>
        /// Tim kiem thong tin trong CSDL theo dieu kien
        /// </summary>
        /// <param name="whereClause">Dieu kien tim kiem thong tin</param>
        /// <param name="orderBy">Dieu kien sap xep ket qua tra ve</param>
        /// <returns>IList<TonKhoEntity></returns>
        IList<TonKhoEntity> SelectByCondition(string whereClause, string orderBy);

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
        /// <returns>TonKhoEntity</returns>
        TonKhoEntity GetTonKho(long maTK);

        /// <summary>
        /// Xoa thong tin doi tuong trong CSDL
        /// </summary>
        /// <param name="keys">Cac khoa chinh</param>
        void DeleteTonKho(long maTK);

        /// <summary>
        /// Xoa thong tin doi tuong trong CSDL theo dieu kien
        /// </summary>
        /// <param name="whereClause">Dieu kien xoa</param>
        void DeleteTonKhoByCondition(string whereClause);
        
        /// <summary>
        /// Luu thong tin doi tuong xuong CSDL
        /// </summary>
        /// <param name="entity">Doi tuong can luu</param>
        /// <returns>TonKhoEntity - Doi tuong vua luu</returns>
        TonKhoEntity SaveTonKho(TonKhoEntity entity);
    }
}
