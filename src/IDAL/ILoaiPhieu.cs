/*
 * Data-access contract for LoaiPhieuEntity rows keyed by int, with typed and DataSet queries,
 * keyed and conditional deletes, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface ILoaiPhieu
	{
        System.Collections.Generic.IList<BRAMETO.Entity.LoaiPhieuEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.LoaiPhieuEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		/// <summary>
		/// The MaLoaiPhieu_* constants in Const are ints, the same type as this key.
		/// </summary>
		BRAMETO.Entity.LoaiPhieuEntity GetLoaiPhieu(int maLoaiPhieu);

		void DeleteLoaiPhieu(int maLoaiPhieu);

        void DeleteLoaiPhieuByCondition(string whereClause);

		BRAMETO.Entity.LoaiPhieuEntity SaveLoaiPhieu(BRAMETO.Entity.LoaiPhieuEntity entity);
	}
}
