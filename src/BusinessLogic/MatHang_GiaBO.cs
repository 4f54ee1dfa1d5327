/*
 * Static pass-through to an IMatHang_Gia data-access object, plus one calculation: GetGiaQuyDoi
 * loads the owning MatHang through MatHangBO and compares a unit with its four unit fields to
 * choose one of the entry's four converted prices.
 */
using System.Data;
using System.Collections.Generic;
using BRAMETO.Entity;
using BRAMETO.IDAL;
namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Summary description for MatHang_GiaBO
	/// </summary>
	public class MatHang_GiaBO
	{
		private static readonly IMatHang_Gia dal = DALFactory.DataAccess.CreateMatHang_Gia();
		public static DataSet SelectMatHang_GiasByMaMH(long  maMH)
		{
			return dal.SelectMatHang_GiasByMaMH(maMH);
		}

		/// <summary>
		/// Checks MaDVT, MaDVT2, MaDVT3 and MaDVT4 in that order and returns the GiaQuyDoi value
		/// paired with the first match. For example, a maDVT equal to MaDVT3 but not to MaDVT or
		/// MaDVT2 gives GiaQuyDoi3. If no unit matches, it returns 0.
		/// </summary>
		public static double GetGiaQuyDoi(MatHang_GiaEntity en, int maDVT)
		{
			MatHangEntity matHang = MatHangBO.GetMatHang(en.MaMH);
			if (maDVT==matHang.MaDVT)
				return en.GiaQuyDoi;
			else
				if (maDVT==matHang.MaDVT2)
					return en.GiaQuyDoi2;
			else
				if (maDVT==matHang.MaDVT3)
					return en.GiaQuyDoi3;
			else
				if (maDVT==matHang.MaDVT4)
					return en.GiaQuyDoi4;
			else 
				return 0;

		}
		public static IList<MatHang_GiaEntity> SelectAll()
		{
			return dal.SelectAll();
		}


		public static IList<MatHang_GiaEntity> SelectByCondition(string whereClause, string orderBy)
		{
			return dal.SelectByCondition(whereClause, orderBy);
		}

		public static DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			return dal.SelectTableByCondition(whereClause, orderBy);
		}
		public static MatHang_GiaEntity GetMatHang_Gia(long maMHGia)
		{
			return dal.GetMatHang_Gia(maMHGia);
		}
		public static void DeleteMatHang_Gia(long maMHGia)
		{
			dal.DeleteMatHang_Gia(maMHGia);
		}
		public static void DeleteMatHang_GiaByCondition(string whereClause)
		{
			dal.DeleteMatHang_GiaByCondition(whereClause);
		}


		public static MatHang_GiaEntity SaveMatHang_Gia(MatHang_GiaEntity entity)
		{
			return dal.SaveMatHang_Gia(entity);
		}
	}
}
