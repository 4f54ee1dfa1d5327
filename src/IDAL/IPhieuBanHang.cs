/*
 * Data-access contract for PhieuBanHangEntity rows keyed by long: list, filtered query as list or
 * DataSet, fetch, delete by key or condition, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IPhieuBanHang
	{
        System.Collections.Generic.IList<BRAMETO.Entity.PhieuBanHangEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.PhieuBanHangEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.PhieuBanHangEntity GetPhieuBanHang(long maPhieuBH);

		void DeletePhieuBanHang(long maPhieuBH);

        void DeletePhieuBanHangByCondition(string whereClause);

		/// <summary>
		/// The saved entity is handed back as the return value.
		/// </summary>
		BRAMETO.Entity.PhieuBanHangEntity SavePhieuBanHang(BRAMETO.Entity.PhieuBanHangEntity entity);
	}
}
