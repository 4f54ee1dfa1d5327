/*
 * Data-access contract for KhoEntity rows keyed by int, with typed and DataSet queries, keyed
 * fetch and delete, conditional delete and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IKho
	{
        System.Collections.Generic.IList<BRAMETO.Entity.KhoEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.KhoEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		/// <summary>
		/// Const.MaKhoHN is an int, the same type as this key.
		/// </summary>
		BRAMETO.Entity.KhoEntity GetKho(int maKho);

		void DeleteKho(int maKho);

        void DeleteKhoByCondition(string whereClause);

		BRAMETO.Entity.KhoEntity SaveKho(BRAMETO.Entity.KhoEntity entity);
	}
}
