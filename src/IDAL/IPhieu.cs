/*
 * Data-access contract for PhieuEntity rows keyed by long. It offers typed and DataSet queries,
 * fetch, deletes and save, and has two DataSet queries with identical signatures.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IPhieu
	{
        System.Collections.Generic.IList<BRAMETO.Entity.PhieuEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.PhieuEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

        BRAMETO.Entity.PhieuEntity GetPhieu(long maPhieu);

        void DeletePhieu(long maPhieu);

        void DeletePhieuByCondition(string whereClause);

        BRAMETO.Entity.PhieuEntity SavePhieu(BRAMETO.Entity.PhieuEntity entity);
        /// <summary>
        /// Has the same parameters and return type as SelectTableByCondition, so callers must pick
        /// between them by name.
        /// </summary>
        DataSet SelectTableByCondition2(string whereClause, string orderBy);


	}
}
