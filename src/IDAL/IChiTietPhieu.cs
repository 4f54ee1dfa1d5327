/*
 * Data-access contract for ChiTietPhieuEntity rows keyed by long, offering typed and DataSet
 * queries, keyed fetch and delete, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IChiTietPhieu
	{
        System.Collections.Generic.IList<BRAMETO.Entity.ChiTietPhieuEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.ChiTietPhieuEntity> SelectByCondition(string whereClause, string orderBy);
        /// <summary>
        /// Takes the same filter and ordering inputs as SelectByCondition, but returns a DataSet
        /// instead of a typed list.
        /// </summary>
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.ChiTietPhieuEntity GetChiTietPhieu(long maCTPhieu);

		void DeleteChiTietPhieu(long maCTPhieu);

        void DeleteChiTietPhieuByCondition(string whereClause);

		BRAMETO.Entity.ChiTietPhieuEntity SaveChiTietPhieu(BRAMETO.Entity.ChiTietPhieuEntity entity);
	}
}
