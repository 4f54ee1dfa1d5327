/*
 * Data-access contract for KhuyenMaiEntity rows keyed by long: list, filtered query as list or
 * DataSet, fetch, delete, conditional delete and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IKhuyenMai
	{
        System.Collections.Generic.IList<BRAMETO.Entity.KhuyenMaiEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.KhuyenMaiEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.KhuyenMaiEntity GetKhuyenMai(long maKM);

		void DeleteKhuyenMai(long maKM);

        void DeleteKhuyenMaiByCondition(string whereClause);

		/// <summary>
		/// Returns an entity that callers can use in place of the one passed in.
		/// </summary>
		BRAMETO.Entity.KhuyenMaiEntity SaveKhuyenMai(BRAMETO.Entity.KhuyenMaiEntity entity);
	}
}
