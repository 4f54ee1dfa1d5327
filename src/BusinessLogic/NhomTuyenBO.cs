using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BRAMETO.Entity;
using BRAMETO.IDAL;



namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Static pass-through over a single INhomTuyen. Every method forwards its arguments unchanged
	/// and adds no checks, so results for missing ids or empty conditions come from the data layer.
	/// </summary>
	public class NhomTuyenBO
	{ 
		// Read-only field
		private static readonly INhomTuyen dal = BRAMETO.DALFactory.DataAccess.CreateNhomTuyen();

		#region INhomTuyen Members

		/// <summary>
		/// Select a list NhomTuyenEntity 
		/// </summary>
		/// <returns>Ilist<NhomTuyenEntity></returns>
		public static IList<NhomTuyenEntity> SelectAll()
		{
			return dal.SelectAll();
		} 

		/// <summary>
		/// Select a list NhomTuyenEntity 
		/// </summary>
		public static IList<NhomTuyenEntity> SelectByCondition(string whereClause, string orderBy)
		{
			return dal.SelectByCondition(whereClause, orderBy);
		} 
		/// <summary>
		/// Select a list NhomTuyen: Records trả về dạng DataSet
		/// </summary>
		public static DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			return dal.SelectTableByCondition(whereClause, orderBy);

		}
		/// <summary>
		/// Find a NhomTuyenEntity
		/// </summary>
		/// <returns>NhomTuyenEntity</returns>
		public static BRAMETO.Entity.NhomTuyenEntity GetNhomTuyen(int maNhomTuyen)
		{
			return dal.GetNhomTuyen(maNhomTuyen);
		} 

		/// <summary>
		/// Delete NhomTuyen
		/// </summary>
		public static void DeleteNhomTuyen(int maNhomTuyen)
		{
			dal.DeleteNhomTuyen(maNhomTuyen);	
		}
		/// <summary>
		/// Delete các NhomTuyen theo điều kiện
		/// </summary>
		public static void DeleteNhomTuyenByCondition(string whereClause)
		{
			dal.DeleteNhomTuyenByCondition(whereClause);	
		}
		/// <summary>
		/// Save NhomTuyen: Insert or Update
		/// </summary>
		/// <returns>NhomTuyenEntity</returns>
		public static BRAMETO.Entity.NhomTuyenEntity SaveNhomTuyen(BRAMETO.Entity.NhomTuyenEntity entity)
		{

			return dal.SaveNhomTuyen(entity);
		}
		#endregion
		
	} // End class

}
