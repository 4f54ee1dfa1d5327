/*
 * Static pass-through for ModuleLockQuyen records: every method hands its arguments unchanged to
 * one shared IModuleLockQuyen object and returns what that object returns, so all filtering,
 * deleting and saving rules live there.
 */
using System.Data;
using System.Collections.Generic;
using BRAMETO.Entity;
using BRAMETO.IDAL;
namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Summary description for ModuleLockQuyenBO
	/// </summary>
	public class ModuleLockQuyenBO
	{
		/// <summary>
		/// Created once by DALFactory.DataAccess when the type is initialized; because it is
		/// readonly, every call goes through this same instance.
		/// </summary>
		private static readonly IModuleLockQuyen dal = DALFactory.DataAccess.CreateModuleLockQuyen();

		public static IList<ModuleLockQuyenEntity> SelectAll()
		{
			return dal.SelectAll();
		}


		public static IList<ModuleLockQuyenEntity> SelectByCondition(string whereClause, string orderBy)
		{
			return dal.SelectByCondition(whereClause, orderBy);
		}

		public static DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			return dal.SelectTableByCondition(whereClause, orderBy);
		}
		public static ModuleLockQuyenEntity GetModuleLockQuyen(long maModuleLockQuyen)
		{
			return dal.GetModuleLockQuyen(maModuleLockQuyen);
		}
		public static void DeleteModuleLockQuyen(long maModuleLockQuyen)
		{
			dal.DeleteModuleLockQuyen(maModuleLockQuyen);
		}
		public static void DeleteModuleLockQuyenByCondition(string whereClause)
		{
			dal.DeleteModuleLockQuyenByCondition(whereClause);
		}


		public static ModuleLockQuyenEntity SaveModuleLockQuyen(ModuleLockQuyenEntity entity)
		{
			return dal.SaveModuleLockQuyen(entity);
		}
	}
}
