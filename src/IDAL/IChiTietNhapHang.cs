/*
 * Data-access contract for ChiTietNhapHangEntity rows keyed by long: list, filtered query, fetch,
 * delete and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IChiTietNhapHang
	{
        System.Collections.Generic.IList<BRAMETO.Entity.ChiTietNhapHangEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.ChiTietNhapHangEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.ChiTietNhapHangEntity GetChiTietNhapHang(long maChiTietNH);

		void DeleteChiTietNhapHang(long maChiTietNH);

        /// <summary>
        /// Unlike the keyed delete, this takes only condition text and no key, so the caller's
        /// string decides which rows are affected.
        /// </summary>
        void DeleteChiTietNhapHangByCondition(string whereClause);

		BRAMETO.Entity.ChiTietNhapHangEntity SaveChiTietNhapHang(BRAMETO.Entity.ChiTietNhapHangEntity entity);
	}
}
