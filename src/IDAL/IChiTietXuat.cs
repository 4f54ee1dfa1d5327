/*
 * Data-access contract for ChiTietXuatEntity rows keyed by long: list all, query by filter and
 * order text, fetch, delete and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IChiTietXuat
	{
        System.Collections.Generic.IList<BRAMETO.Entity.ChiTietXuatEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.ChiTietXuatEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.ChiTietXuatEntity GetChiTietXuat(long maChiTietXuat);

		void DeleteChiTietXuat(long maChiTietXuat);

        void DeleteChiTietXuatByCondition(string whereClause);

		/// <summary>
		/// The returned entity is the value callers should keep after saving.
		/// </summary>
		BRAMETO.Entity.ChiTietXuatEntity SaveChiTietXuat(BRAMETO.Entity.ChiTietXuatEntity entity);
	}
}
