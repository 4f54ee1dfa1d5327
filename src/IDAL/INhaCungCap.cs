/*
 * Data-access contract for NhaCungCapEntity rows keyed by int, with typed and DataSet queries,
 * keyed fetch and delete, conditional delete, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface INhaCungCap
	{
        System.Collections.Generic.IList<BRAMETO.Entity.NhaCungCapEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.NhaCungCapEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		/// <summary>
		/// Const.MaNCCHK and Const.MaNCCReturn are ints, the same type as this key.
		/// </summary>
		BRAMETO.Entity.NhaCungCapEntity GetNhaCungCap(int maNCC);

		void DeleteNhaCungCap(int maNCC);

        void DeleteNhaCungCapByCondition(string whereClause);

		BRAMETO.Entity.NhaCungCapEntity SaveNhaCungCap(BRAMETO.Entity.NhaCungCapEntity entity);
	}
}
