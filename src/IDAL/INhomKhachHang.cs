/*
 * Data-access contract for NhomKhachHangEntity rows keyed by int: typed and DataSet queries, keyed
 * fetch and delete, conditional delete, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface INhomKhachHang
	{
        System.Collections.Generic.IList<BRAMETO.Entity.NhomKhachHangEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.NhomKhachHangEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);
        
		/// <summary>
		/// Int key, unlike the long key of IKhachHang, so long values need narrowing before they
		/// are passed here.
		/// </summary>
		BRAMETO.Entity.NhomKhachHangEntity GetNhomKhachHang(int maNhomKH);

		void DeleteNhomKhachHang(int maNhomKH);

        void DeleteNhomKhachHangByCondition(string whereClause);

		BRAMETO.Entity.NhomKhachHangEntity SaveNhomKhachHang(BRAMETO.Entity.NhomKhachHangEntity entity);
	}
}
