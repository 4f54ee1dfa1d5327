/*
 * Data-access contract for NhapHangEntity rows keyed by long, with the usual query, fetch, delete
 * and save members plus one query that takes no arguments.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface INhapHang
	{
        System.Collections.Generic.IList<BRAMETO.Entity.NhapHangEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.NhapHangEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.NhapHangEntity GetNhapHang(long maNH);

		void DeleteNhapHang(long maNH);

        void DeleteNhapHangByCondition(string whereClause);

		BRAMETO.Entity.NhapHangEntity SaveNhapHang(BRAMETO.Entity.NhapHangEntity entity);

        /// <summary>
        /// Takes no filter or order text and returns its rows as a DataSet.
        /// </summary>
        DataSet SelectAllLoaiGhiSo();
	}
}
