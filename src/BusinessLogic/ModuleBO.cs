using System;
using System.Collections.Generic;
using BRAMETO.DALFactory;
using BRAMETO.Entity;
using BRAMETO.IDAL;


namespace BRAMETO.BusinessLogic
{
	/// <summary>
	/// Class ModuleBO.
	/// Business Object Layer for Table Module (Object)
	/// </summary>	
	public class ModuleBO
	{
		/// <summary>
		/// Shared static instance created on first access to ModuleBO and never replaced.
		/// </summary>
		private static readonly IModule dal = DataAccess.CreateModule();
	
		#region Methods
		
		/// <summary>
		/// Select all rows from database.
		/// </summary>
		public static IList<ModuleEntity> SelectAll()
		{
			return dal.SelectAll();
		}
		
		/// <summary>
		/// Select rows from database with where clause.
		/// </summary>
		/// <param name="whereClause">A where clause string.</param>
		/// <param name="orderBy">A Order by expression string.</param>
		public static IList<ModuleEntity> SelectByCondition(String whereClause, String orderBy)
		{
			// Forwards both strings without changes or checks.
			return dal.SelectByCondition(whereClause, orderBy);
		}
		
		/// <summary>
		/// Select rows by where clause .
		/// </summary>
		/// <param name="whereClause">A where clause string.</param>
		/// <param name="orderBy">A Order by expression string.</param>
		public static System.Data.DataSet SelectTableByCondition(string whereClause, string orderBy)
		{
			return dal.SelectTableByCondition(whereClause, orderBy);			
		}
		
				
		/// <summary>
		/// Select row by maModule.
		/// </summary>
		/// <param name="maModule">Key Param </param>
		/// <returns>A ModuleEntity object.</returns>						
		public static ModuleEntity GetModule(int maModule)
		{
			// maModule is an int, unlike the long keys of Xuat, Lock and LichSuTonKho.
			return dal.GetModule(maModule);
		}		
		
		/// <summary>
		/// Delete row in database.
		/// </summary>
		/// <param name="maModule">Key Param </param>
		public static void DeleteModule(int maModule)
		{		
			dal.DeleteModule(maModule);
		}
		
		/// <summary>
		/// Delete rows in database.
		/// </summary>
		/// <param name="whereClause">String whereClause</param>
		public static void DeleteModuleByCondition(String whereClause)
		{
			// Removes all rows that match, with no guard on an empty or wide clause in this layer.
			dal.DeleteModuleByCondition(whereClause);
		}
		
		
		/// <summary>
		/// Save (insert new or update) row in database.
		/// </summary>
		/// <param name="entity">An ModuleEntity object</param>
		public static ModuleEntity SaveModule(ModuleEntity entity)
		{
			// The data access class decides insert or update. Callers should keep the returned
			// entity.
			return dal.SaveModule(entity);
		}
	
		#endregion
	}
}
