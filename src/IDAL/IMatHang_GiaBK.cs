/*
 * Data-access contract for MatHang_GiaBKEntity rows keyed by long: typed and DataSet queries,
 * keyed and conditional deletes, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IMatHang_GiaBK
	{
        System.Collections.Generic.IList<BRAMETO.Entity.MatHang_GiaBKEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.MatHang_GiaBKEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		/// <summary>
		/// Unlike IMatHang_Gia, this contract has no lookup by maMH, so reads by that field go
		/// through the condition-text queries.
		/// </summary>
		BRAMETO.Entity.MatHang_GiaBKEntity GetMatHang_GiaBK(long maMHGiaBK);

		void DeleteMatHang_GiaBK(long maMHGiaBK);

        void DeleteMatHang_GiaBKByCondition(string whereClause);

		BRAMETO.Entity.MatHang_GiaBKEntity SaveMatHang_GiaBK(BRAMETO.Entity.MatHang_GiaBKEntity entity);
	}
}
