/*
 * Data-access contract for DongKhoEntity rows keyed by long: list, filtered query as list or
 * DataSet, fetch, delete, conditional delete and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IDongKho
	{
        System.Collections.Generic.IList<BRAMETO.Entity.DongKhoEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.DongKhoEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.DongKhoEntity GetDongKho(long maDongKho);

		void DeleteDongKho(long maDongKho);

        void DeleteDongKhoByCondition(string whereClause);

		BRAMETO.Entity.DongKhoEntity SaveDongKho(BRAMETO.Entity.DongKhoEntity entity);
	}
}
