/*
 * Data-access contract for CongNoTuyenEntity rows: queries returning typed lists or a DataSet,
 * keyed fetch and delete, conditional delete, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
    public interface ICongNoTuyen
    {
        System.Collections.Generic.IList<BRAMETO.Entity.CongNoTuyenEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.CongNoTuyenEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);
        
        /// <summary>
        /// The long key matches the Int64 MaCongNoTuyen property of the entity, so it can be passed
        /// without conversion.
        /// </summary>
        BRAMETO.Entity.CongNoTuyenEntity GetCongNoTuyen(long maCongNoTuyen);

        void DeleteCongNoTuyen(long maCongNoTuyen);

        void DeleteCongNoTuyenByCondition(string whereClause);

        BRAMETO.Entity.CongNoTuyenEntity SaveCongNoTuyen(BRAMETO.Entity.CongNoTuyenEntity entity);
    }
}
