/*
 * Data-access contract for NhomTuyenEntity rows keyed by int: typed and DataSet queries by filter
 * and order text, fetch and delete by key or condition, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
    public interface INhomTuyen
    {
        System.Collections.Generic.IList<BRAMETO.Entity.NhomTuyenEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.NhomTuyenEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

        /// <summary>
        /// Int key, the same type as the MaTuyen property of KHTuyenEntity.
        /// </summary>
        BRAMETO.Entity.NhomTuyenEntity GetNhomTuyen(int maNhomTuyen);

        void DeleteNhomTuyen(int maNhomTuyen);

        void DeleteNhomTuyenByCondition(string whereClause);

        BRAMETO.Entity.NhomTuyenEntity SaveNhomTuyen(BRAMETO.Entity.NhomTuyenEntity entity);
    }
}
