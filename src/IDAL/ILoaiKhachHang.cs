/*
 * Data-access contract for LoaiKhachHangEntity rows keyed by int: typed and DataSet queries by
 * filter and order strings, keyed fetch and delete, conditional delete, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface ILoaiKhachHang
	{
        System.Collections.Generic.IList<BRAMETO.Entity.LoaiKhachHangEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.LoaiKhachHangEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		/// <summary>
		/// Int key, so long ids need an explicit narrowing cast first.
		/// </summary>
		BRAMETO.Entity.LoaiKhachHangEntity GetLoaiKhachHang(int maLoaiKH);

		void DeleteLoaiKhachHang(int maLoaiKH);

        void DeleteLoaiKhachHangByCondition(string whereClause);

		BRAMETO.Entity.LoaiKhachHangEntity SaveLoaiKhachHang(BRAMETO.Entity.LoaiKhachHangEntity entity);
	}
}
