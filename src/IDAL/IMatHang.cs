/*
 * Data-access contract for MatHangEntity rows keyed by long: list all, query by filter and order
 * text as a list or DataSet, fetch, delete and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
    public interface IMatHang
    {
        System.Collections.Generic.IList<BRAMETO.Entity.MatHangEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.MatHangEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

        BRAMETO.Entity.MatHangEntity GetMatHang(long maMH);

        void DeleteMatHang(long maMH);

        /// <summary>
        /// Removes by condition text instead of by a key.
        /// </summary>
        void DeleteMatHangByCondition(string whereClause);

        BRAMETO.Entity.MatHangEntity SaveMatHang(BRAMETO.Entity.MatHangEntity entity);
    }
}
