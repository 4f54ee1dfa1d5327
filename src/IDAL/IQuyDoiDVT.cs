/*
 * Data-access contract for QuyDoiDVTEntity rows keyed by long: typed and DataSet queries, fetch,
 * delete by key or condition, and save.
 */
using System.Data;

namespace BRAMETO.IDAL
{
	public interface IQuyDoiDVT
	{
        System.Collections.Generic.IList<BRAMETO.Entity.QuyDoiDVTEntity> SelectAll();
        System.Collections.Generic.IList<BRAMETO.Entity.QuyDoiDVTEntity> SelectByCondition(string whereClause, string orderBy);
        DataSet SelectTableByCondition(string whereClause, string orderBy);
        
		/// <summary>
		/// This key is long, while IDonViTinh uses an int key.
		/// </summary>
		BRAMETO.Entity.QuyDoiDVTEntity GetQuyDoiDVT(long maQuyDoi);

		void DeleteQuyDoiDVT(long maQuyDoi);

        void DeleteQuyDoiDVTByCondition(string whereClause);

		BRAMETO.Entity.QuyDoiDVTEntity SaveQuyDoiDVT(BRAMETO.Entity.QuyDoiDVTEntity entity);
	}
}
