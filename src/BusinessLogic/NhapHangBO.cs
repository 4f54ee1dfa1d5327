/*
 * Static entry point for NhapHangEntity records. It offers the same select, get, delete and save
 * calls as the other business classes, each forwarded to one INhapHang object that the DataAccess
 * factory creates. It adds one extra lookup for the LoaiGhiSo list.
 */
using System.Data;
using System.Collections.Generic;

using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;


namespace BRAMETO.BusinessLogic
{
	public class NhapHangBO
	{
        #region BLL Methods

        private static readonly INhapHang dal = DataAccess.CreateNhapHang();

        /// <summary>
        /// Unlike the other selects, this lookup returns the data layer's DataSet as it is, not
        /// entities, so callers must read its tables and columns by name.
        /// </summary>
        public static DataSet SelectAllLoaiGhiSo()
        {
            return dal.SelectAllLoaiGhiSo();
        }
        

        public static IList<NhapHangEntity> SelectAll()
        {
            return dal.SelectAll();
        }

        public static IList<NhapHangEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause, orderBy);
        }

        public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }

        public static NhapHangEntity GetNhapHang(long maNH)
        {
            return dal.GetNhapHang(maNH);
        }

        public static void DeleteNhapHang(long maNH)
        {
            dal.DeleteNhapHang(maNH);
        }

        public static void DeleteNhapHangByCondition(string whereClause)
        {
            dal.DeleteNhapHangByCondition(whereClause);
        }

        public static NhapHangEntity SaveNhapHang(NhapHangEntity entity)
        {
            return dal.SaveNhapHang(entity);
        }

        #endregion
    }
}
