/*
 * Data-access contract for KHTuyenEntity rows: typed and DataSet queries by filter and order text,
 * fetch and delete by key, conditional delete, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
    public interface IKHTuyen
    {
        System.Collections.Generic.IList<BRAMETO.Entity.KHTuyenEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.KHTuyenEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

        /// <summary>
        /// The long key matches the Int64 MaKHTuyen of KHTuyenEntity.
        /// </summary>
        BRAMETO.Entity.KHTuyenEntity GetKHTuyen(long maKHTuyen);

        void DeleteKHTuyen(long maKHTuyen);

        void DeleteKHTuyenByCondition(string whereClause);

        BRAMETO.Entity.KHTuyenEntity SaveKHTuyen(BRAMETO.Entity.KHTuyenEntity entity);
    }
}
