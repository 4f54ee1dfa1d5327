using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRAMETO.Entity;

namespace BRAMETO.IDAL
{
	/// <summary>
	/// Class thao tac voi table Tuyen.
	/// Date: 10/10/2013
	/// </summary>
	public interface ITuyen
	{	
		/// <summary>
		/// Lay toan bo du lieu cua table Tuyen trong CSDL
		/// </summary>
		/// <returns>IList<TuyenEntity></returns>
		IList<TuyenEntity> SelectAll();
		
		/// <summary>
		/// Tim kiem thong tin trong CSDL theo dieu kien
		/// </summary>
		/// <param name="whereClause">Dieu kien tim kiem thong tin</param>
		/// <param name="orderBy">Dieu kien sap xep ket qua tra ve</param>
		/// <returns>IList<TuyenEntity></returns>
		IList<TuyenEntity> SelectByCondition(string whereClause, string orderBy);

		/// <summary>
		/// Lay du lieu tu CSDL theo dieu kien
		/// </summary>
		/// <param name="whereClause">Dieu kien lay thong tin</param>
		/// <param name="orderBy">Dieu kien sap xep ket qua tra ve</param>
		/// <returns>DataSet</returns>
		DataSet SelectTableByCondition(string whereClause, string orderBy);
		
		/// <summary>
		/// Lay thong tin doi tuong tu CSDL
		/// </summary>
		/// <param name="keys">Cac khoa chinh</param>
		/// <returns>TuyenEntity</returns>
		TuyenEntity GetTuyen( long maTuyen);

		/// <summary>
		/// Xoa thong tin doi tuong trong CSDL
		/// </summary>
		/// <param name="keys">Cac khoa chinh</param>
		void DeleteTuyen(long maTuyen);
		
		/// <summary>
		/// Xoa thong tin doi tuong trong CSDL theo dieu kien
		/// </summary>
		/// <param name="whereClause">Dieu kien xoa</param>
		void DeleteTuyenByCondition(string whereClause);
		
		/// <summary>
		/// Luu thong tin doi tuong xuong CSDL
		/// </summary>
		/// <param name="entity">Doi tuong can luu</param>
		/// <returns>TuyenEntity - Doi tuong vua luu</returns>
		TuyenEntity SaveTuyen(TuyenEntity entity);
	}
}
