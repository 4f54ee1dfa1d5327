/*
 * Data-access contract for MatHang_GiaEntity rows keyed by long, with the usual query, fetch,
 * delete and save members.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IMatHang_Gia
	{
        System.Collections.Generic.IList<BRAMETO.Entity.MatHang_GiaEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.MatHang_GiaEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);
        
        BRAMETO.Entity.MatHang_GiaEntity GetMatHang_Gia(long maMHGia);

        void DeleteMatHang_Gia(long maMHGia);

        void DeleteMatHang_GiaByCondition(string whereClause);

        BRAMETO.Entity.MatHang_GiaEntity SaveMatHang_Gia(BRAMETO.Entity.MatHang_GiaEntity entity);

        /// <summary>
        /// A direct lookup that takes a long maMH instead of condition text and returns untyped
        /// rows in a DataSet.
        /// </summary>
        DataSet SelectMatHang_GiasByMaMH(long maMH);
    }
}
