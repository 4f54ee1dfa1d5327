/*
 * Data-access contract for NguoiDungEntity rows keyed by int: list all, filtered list or DataSet,
 * fetch, delete and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface INguoiDung
	{
        System.Collections.Generic.IList<BRAMETO.Entity.NguoiDungEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.NguoiDungEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		/// <summary>
		/// The int key has the same type as the MaNguoiTao and MaNguoiSua fields of the entity
		/// classes.
		/// </summary>
		BRAMETO.Entity.NguoiDungEntity GetNguoiDung(int maND);

		void DeleteNguoiDung(int maND);

        void DeleteNguoiDungByCondition(string whereClause);

		BRAMETO.Entity.NguoiDungEntity SaveNguoiDung(BRAMETO.Entity.NguoiDungEntity entity);
	}
}
