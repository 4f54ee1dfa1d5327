/*
 * Data-access contract for DonViTinhEntity rows keyed by int rather than long, offering typed and
 * DataSet queries, keyed and conditional deletes, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IDonViTinh
	{
        System.Collections.Generic.IList<BRAMETO.Entity.DonViTinhEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.DonViTinhEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);

		/// <summary>
		/// Keyed by int, so long ids from other tables need a narrowing cast before being passed
		/// here.
		/// </summary>
		BRAMETO.Entity.DonViTinhEntity GetDonViTinh(int maDVT);

		void DeleteDonViTinh(int maDVT);

        void DeleteDonViTinhByCondition(string whereClause);

		BRAMETO.Entity.DonViTinhEntity SaveDonViTinh(BRAMETO.Entity.DonViTinhEntity entity);
	}
}
