/*
 * Data-access contract for KhachHangEntity rows keyed by long: list all, filtered list or DataSet,
 * fetch, delete by key or condition, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IKhachHang
	{
        System.Collections.Generic.IList<BRAMETO.Entity.KhachHangEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.KhachHangEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.KhachHangEntity GetKhachHang(long maKH);

		void DeleteKhachHang(long maKH);

        void DeleteKhachHangByCondition(string whereClause);

		/// <summary>
		/// The saved entity comes back as the return value.
		/// </summary>
		BRAMETO.Entity.KhachHangEntity SaveKhachHang(BRAMETO.Entity.KhachHangEntity entity);
	}
}
