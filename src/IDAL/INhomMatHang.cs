/*
 * Data-access contract for NhomMatHangEntity rows keyed by int, offering list, filtered list or
 * DataSet, fetch, deletes and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface INhomMatHang
	{
        System.Collections.Generic.IList<BRAMETO.Entity.NhomMatHangEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.NhomMatHangEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		/// <summary>
		/// The int key differs from the long key of IMatHang.
		/// </summary>
		BRAMETO.Entity.NhomMatHangEntity GetNhomMatHang(int maNhomMH);

		void DeleteNhomMatHang(int maNhomMH);

        void DeleteNhomMatHangByCondition(string whereClause);

		BRAMETO.Entity.NhomMatHangEntity SaveNhomMatHang(BRAMETO.Entity.NhomMatHangEntity entity);
	}
}
