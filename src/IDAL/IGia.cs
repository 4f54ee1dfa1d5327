/*
 * Data-access contract for GiaEntity rows keyed by int, with typed and DataSet queries, fetch,
 * deletes and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IGia
	{
        System.Collections.Generic.IList<BRAMETO.Entity.GiaEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.GiaEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		/// <summary>
		/// The int key means a long value must be narrowed before lookup.
		/// </summary>
		BRAMETO.Entity.GiaEntity GetGia(int maGia);

		void DeleteGia(int maGia);

        void DeleteGiaByCondition(string whereClause);

		BRAMETO.Entity.GiaEntity SaveGia(BRAMETO.Entity.GiaEntity entity);
	}
}
