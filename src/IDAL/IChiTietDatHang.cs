/*
 * Data-access contract for ChiTietDatHangEntity rows keyed by long, with typed-list and DataSet
 * queries driven by filter and order strings.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IChiTietDatHang
	{
        System.Collections.Generic.IList<BRAMETO.Entity.ChiTietDatHangEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.ChiTietDatHangEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

        BRAMETO.Entity.ChiTietDatHangEntity GetChiTietDatHang(long maChiTietDH);

        void DeleteChiTietDatHang(long maChiTietDH);

        void DeleteChiTietDatHangByCondition(string whereClause);

        /// <summary>
        /// Returns an entity rather than void, so callers can use the instance handed back in place
        /// of the one they passed in.
        /// </summary>
        BRAMETO.Entity.ChiTietDatHangEntity SaveChiTietDatHang(BRAMETO.Entity.ChiTietDatHangEntity entity);
	}
}
