/*
 * Data-access contract for ChiTieuEntity rows keyed by long, with typed and DataSet queries, keyed
 * and conditional deletes, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IChiTieu
	{
        System.Collections.Generic.IList<BRAMETO.Entity.ChiTieuEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.ChiTieuEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.ChiTieuEntity GetChiTieu(long maChiTieu);

		void DeleteChiTieu(long maChiTieu);

        void DeleteChiTieuByCondition(string whereClause);

		BRAMETO.Entity.ChiTieuEntity SaveChiTieu(BRAMETO.Entity.ChiTieuEntity entity);
	}
}
