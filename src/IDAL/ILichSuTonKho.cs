/*
 * Data-access contract for LichSuTonKhoEntity rows keyed by long, with typed-list and DataSet
 * queries, single and conditional deletes, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface ILichSuTonKho
	{
        System.Collections.Generic.IList<BRAMETO.Entity.LichSuTonKhoEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.LichSuTonKhoEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.LichSuTonKhoEntity GetLichSuTonKho(long maLSTK);

		void DeleteLichSuTonKho(long maLSTK);

        /// <summary>
        /// Takes only condition text, so the caller's string alone sets which rows are removed.
        /// </summary>
        void DeleteLichSuTonKhoByCondition(string whereClause);

		BRAMETO.Entity.LichSuTonKhoEntity SaveLichSuTonKho(BRAMETO.Entity.LichSuTonKhoEntity entity);
	}
}
