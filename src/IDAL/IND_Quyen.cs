/*
 * Data-access contract for ND_QuyenEntity rows keyed by long, with typed and DataSet queries,
 * keyed and conditional deletes, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IND_Quyen
	{
        System.Collections.Generic.IList<BRAMETO.Entity.ND_QuyenEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.ND_QuyenEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		BRAMETO.Entity.ND_QuyenEntity GetND_Quyen(long maNDQ);

		void DeleteND_Quyen(long maNDQ);

        void DeleteND_QuyenByCondition(string whereClause);

		BRAMETO.Entity.ND_QuyenEntity SaveND_Quyen(BRAMETO.Entity.ND_QuyenEntity entity);
	}
}
