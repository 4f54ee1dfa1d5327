/*
 * Data-access contract for ConfigPhieuBanHangEntity rows keyed by long: typed-list and DataSet
 * queries by filter and order strings, fetch and delete by key, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IConfigPhieuBanHang
	{
        System.Collections.Generic.IList<BRAMETO.Entity.ConfigPhieuBanHangEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.ConfigPhieuBanHangEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.ConfigPhieuBanHangEntity GetConfigPhieuBanHang(long maConfig);

		/// <summary>
		/// Removes by a single long key; use DeleteConfigPhieuBanHangByCondition to remove by
		/// condition text.
		/// </summary>
		void DeleteConfigPhieuBanHang(long maConfig);

        void DeleteConfigPhieuBanHangByCondition(string whereClause);

		BRAMETO.Entity.ConfigPhieuBanHangEntity SaveConfigPhieuBanHang(BRAMETO.Entity.ConfigPhieuBanHangEntity entity);
	}
}
