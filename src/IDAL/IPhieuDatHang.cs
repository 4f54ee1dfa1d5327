/*
 * Data-access contract for PhieuDatHangEntity rows keyed by long, with typed-list and DataSet
 * queries by filter and order strings, deletes and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IPhieuDatHang
	{
        System.Collections.Generic.IList<BRAMETO.Entity.PhieuDatHangEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.PhieuDatHangEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.PhieuDatHangEntity GetPhieuDatHang(long maDH);

		void DeletePhieuDatHang(long maDH);

        /// <summary>
        /// Takes condition text only, not a key.
        /// </summary>
        void DeletePhieuDatHangByCondition(string whereClause);

		BRAMETO.Entity.PhieuDatHangEntity SavePhieuDatHang(BRAMETO.Entity.PhieuDatHangEntity entity);
	}
}
