/*
 * Data-access contract for NhaSanXuatEntity rows keyed by long: typed-list and DataSet queries by
 * filter and order strings, fetch, delete by key or condition, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
    public interface INhaSanXuat
    {
        System.Collections.Generic.IList<BRAMETO.Entity.NhaSanXuatEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.NhaSanXuatEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

        BRAMETO.Entity.NhaSanXuatEntity GetNhaSanXuat(long maNhaSX);

        void DeleteNhaSanXuat(long maNhaSX);

        void DeleteNhaSanXuatByCondition(string whereClause);

        /// <summary>
        /// The returned entity is the one callers should keep after saving.
        /// </summary>
        BRAMETO.Entity.NhaSanXuatEntity SaveNhaSanXuat(BRAMETO.Entity.NhaSanXuatEntity entity);
    }
}
