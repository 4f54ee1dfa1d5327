using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BRAMETO.Entity;

namespace BRAMETO.IDAL
{
	/// <summary>
	/// Class thao tac voi table TuyenNV.
	/// Date: 3/11/2013
	/// </summary>
	public interface ITuyenNV
	{	
		/// <summary>
		/// Lay toan bo du lieu cua table TuyenNV trong CSDL
		/// </summary>
		/// <returns>IList<TuyenNVEntity></returns>
		IList<TuyenNVEntity> SelectAll();
		
		/// <summary>
		/// Tim kiem thong tin trong CSDL theo dieu kien
		/// </summary>
		/// <param name="whereClause">Dieu kien tim kiem thong tin</param>
		/// <param name="orderBy">Dieu kien sap xep ket qua tra ve</param>
		/// <returns>IList<TuyenNVEntity></returns>
		IList<TuyenNVEntity> SelectByCondition(string whereClause, string orderBy);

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
		/// <returns>TuyenNVEntity</returns>
		TuyenNVEntity GetTuyenNV(long maTuyenNV);

		/// <summary>
		/// Xoa thong tin doi tuong trong CSDL
		/// </summary>
		/// <param name="keys">Cac khoa chinh</param>		
		void DeleteTuyenNV(long maTuyenNV);

		/// <summary>
		/// Xoa thong tin doi tuong trong CSDL theo dieu kien
		/// </summary>
		/// <param name="whereClause">Dieu kien xoa</param>
		void DeleteTuyenNVByCondition(string whereClause);
		
		/// <summary>
		/// Luu thong tin doi tuong xuong CSDL
		/// </summary>
		/// <param name="entity">Doi tuong can luu</param>
		/// <returns>TuyenNVEntity - Doi tuong vua luu</returns>
		TuyenNVEntity SaveTuyenNV(TuyenNVEntity entity);
	}
}
