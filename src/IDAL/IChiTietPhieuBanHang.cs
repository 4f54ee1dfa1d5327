/*
 * Data-access contract for ChiTietPhieuBanHangEntity rows keyed by long. Beyond the usual query,
 * fetch, delete and save members, it adds two DataSet lookups that take a parent id.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IChiTietPhieuBanHang
	{
        System.Collections.Generic.IList<BRAMETO.Entity.ChiTietPhieuBanHangEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.ChiTietPhieuBanHangEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);
        
		BRAMETO.Entity.ChiTietPhieuBanHangEntity GetChiTietPhieuBanHang(long maCTPhieuBH);

		void DeleteChiTietPhieuBanHang(long maCTPhieuBH);

        void DeleteChiTietPhieuBanHangByCondition(string whereClause);

		BRAMETO.Entity.ChiTietPhieuBanHangEntity SaveChiTietPhieuBanHang(BRAMETO.Entity.ChiTietPhieuBanHangEntity entity);

        /// <summary>
        /// Takes a long maPhieu rather than condition text and returns untyped rows in a DataSet.
        /// </summary>
        DataSet SelectCTPhieuBanHangByMaPH(long maPhieu);

        /// <summary>
        /// Same long argument as the method above, but a separate query whose row shape callers
        /// read from the returned DataSet.
        /// </summary>
        DataSet SelectCTPhieuBanHangTheoNhomByMaPH(long maPhieu);
	}
}
