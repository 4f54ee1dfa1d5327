/*
 * Maps ModuleEntity objects to and from the database through the stored procedures named in its
 * constants, all called via SqlHelper. The select methods read six columns by position into a new
 * entity per row and leave a property at its default where the column is NULL; the DataSet variant
 * returns the dynamic result unmapped. SaveModule inserts when MaModule is 0 and updates
 * otherwise, then copies the server-set dates, and on insert the new key, back onto the same
 * entity. The private builders define the parameter positions that SaveModule fills by index, so
 * the two must stay in step.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Collections.Generic;
using BRAMETO.Common;

using BRAMETO.Entity;
using BRAMETO.IDAL;

using BRAMETO.Common;

namespace BRAMETO.SQLServerDAL
{
    public class ModuleDAO : IModule
    {
		#region Stored Procedure Names
		
        /// <summary>
        /// Each method passes one of these names with CommandType.StoredProcedure; a procedure
        /// renamed in the database needs its constant changed here.
        /// </summary>
        private const String SQL_Module_INSERT = "[dbo].usp_InsertModule";
        private const String SQL_Module_UPDATE = "[dbo].usp_UpdateModule";
        private const String SQL_Module_DELETE = "[dbo].usp_DeleteModule";
        private const String SQL_Module_SELECT = "[dbo].usp_SelectModule";
        private const String SQL_Module_SELECT_ALL = "[dbo].usp_SelectModulesAll";
        private const String SQL_Module_SELECT_DYNAMIC = "[dbo].usp_SelectModulesDynamic";
        private const String SQL_Module_DELETE_DYNAMIC = "[dbo].usp_DeleteModulesDynamic";

    
		#endregion
		#region Base Method

		#region SelectAll
        /// <summary>
        /// Reads every row from the select-all procedure with no parameters; an empty result gives
        /// an empty list, never null.
        /// </summary>
        public IList<ModuleEntity> SelectAll()
        {
            IList<ModuleEntity> lstModuleEntity = new List<ModuleEntity>();

            using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Module_SELECT_ALL, null))
            {
                while (rdr.Read())
                {
					ModuleEntity ModuleEntity = new ModuleEntity();
					
				    // Ordinals 0 to 5 must match the procedure's column order: MaModule as int,
				    // TenModule as a string, then creator id, creation date, editor id and edit
				    // date. A type mismatch throws InvalidCastException, and a NULL keeps the
				    // property's default.
				    if (!rdr.IsDBNull(0)) ModuleEntity.MaModule = rdr.GetInt32(0);
				    if (!rdr.IsDBNull(1)) ModuleEntity.TenModule = rdr.GetString(1);
				    if (!rdr.IsDBNull(2)) ModuleEntity.MaNguoiTao = rdr.GetInt32(2);
				    if (!rdr.IsDBNull(3)) ModuleEntity.NgayTao = rdr.GetDateTime(3);
				    if (!rdr.IsDBNull(4)) ModuleEntity.MaNguoiSua = rdr.GetInt32(4);
				    if (!rdr.IsDBNull(5)) ModuleEntity.NgaySua = rdr.GetDateTime(5);

				    lstModuleEntity.Add(ModuleEntity);
                }
            }

            return lstModuleEntity;
        }
		#endregion

        #region SelectByCondition
        /// <summary>
        /// Applies the same mapping as SelectAll to the dynamic procedure's result for the given
        /// filter and order text. The mapping is repeated in three methods, so a column change
        /// touches each one.
        /// </summary>
        public IList<ModuleEntity> SelectByCondition(String whereClause, String orderBy)
        {
            IList<ModuleEntity> lstModuleEntity = new List<ModuleEntity>();

            // The sizes, 500 and 250 characters, cap how much of each string is sent.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
            };

            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;

            using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Module_SELECT_DYNAMIC, parameters))
            {
                while (rdr.Read())
                {
					ModuleEntity ModuleEntity = new ModuleEntity();
					
				    if (!rdr.IsDBNull(0)) ModuleEntity.MaModule = rdr.GetInt32(0);
				    if (!rdr.IsDBNull(1)) ModuleEntity.TenModule = rdr.GetString(1);
				    if (!rdr.IsDBNull(2)) ModuleEntity.MaNguoiTao = rdr.GetInt32(2);
				    if (!rdr.IsDBNull(3)) ModuleEntity.NgayTao = rdr.GetDateTime(3);
				    if (!rdr.IsDBNull(4)) ModuleEntity.MaNguoiSua = rdr.GetInt32(4);
				    if (!rdr.IsDBNull(5)) ModuleEntity.NgaySua = rdr.GetDateTime(5);

				    lstModuleEntity.Add(ModuleEntity);
                }
            }

            return lstModuleEntity;
        }
		#endregion

		#region SelectTableByCondition
        /// <summary>
        /// Returns the dynamic result as a DataSet, with columns exactly as the procedure produces
        /// them and no entity mapping.
        /// </summary>
        public DataSet SelectTableByCondition(String whereClause, String orderBy)
        {
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500),
                new SqlParameter("@OrderByExpression", SqlDbType.NVarChar, 250)
            };

            parameters[0].Value = whereClause;
            parameters[1].Value = orderBy;

            DataSet dts = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Module_SELECT_DYNAMIC, parameters);
            return dts;
        }
		#endregion

		#region LoadEntity
        /// <summary>
        /// When no row comes back, the caller gets a new entity with constructor defaults rather
        /// than null, and only the first row is mapped.
        /// </summary>
        public ModuleEntity GetModule(Int32 maModule)
        {
            ModuleEntity entity = new ModuleEntity();

            SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@MaModule", SqlDbType.Int)
			};

            parameters[0].Value = maModule;

            using (SqlDataReader rdr = SqlHelper.ExecuteReader(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Module_SELECT, parameters))
            {
                if (rdr.Read())
                {
                    if (!rdr.IsDBNull(0)) entity.MaModule = rdr.GetInt32(0);
                    if (!rdr.IsDBNull(1)) entity.TenModule = rdr.GetString(1);
                    if (!rdr.IsDBNull(2)) entity.MaNguoiTao = rdr.GetInt32(2);
                    if (!rdr.IsDBNull(3)) entity.NgayTao = rdr.GetDateTime(3);
                    if (!rdr.IsDBNull(4)) entity.MaNguoiSua = rdr.GetInt32(4);
                    if (!rdr.IsDBNull(5)) entity.NgaySua = rdr.GetDateTime(5);
                }
            }

            return entity;
        }
		#endregion

        #region DeleteModule
        /// <summary>
        /// Deletes by key; the caller is not told whether any row matched.
        /// </summary>
        public void DeleteModule(Int32 maModule)
        {
            SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@MaModule", SqlDbType.Int)
			};

            parameters[0].Value = maModule;

            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Module_DELETE, parameters);
        }
		#endregion

		#region DeleteModuleByCondition
        /// <summary>
        /// Passes up to 500 characters of filter text to the dynamic delete procedure, which
        /// decides from it which rows are removed.
        /// </summary>
        public void DeleteModuleByCondition(String whereClause)
        {
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@WhereCondition", SqlDbType.NVarChar, 500)
            };

            parameters[0].Value = whereClause;

            SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Module_DELETE_DYNAMIC, parameters);
        }
        #endregion

		#region SaveModule
        /// <summary>
        /// Lưu đối tượng ModuleEntity xuống database (cả insert và update)
        /// </summary>
        public ModuleEntity SaveModule(ModuleEntity entity)
        {
            // This is the same object the caller passed, so the output values assigned below
            // change the caller's instance.
            ModuleEntity retEntity = entity;
			
			SqlParameter[] parameters;

			// A key of 0 selects the insert path. Example: an entity with MaModule 0 is inserted
			// and returns holding the key the procedure placed in output parameter 5; an entity
			// with MaModule 7 updates that row instead.
			if (entity.MaModule == 0)
            {
                // Insert positions are 0 @TenModule, 2 @NgayTao output, 4 @NgaySua output and 5
                // @MaModule output; these assignments depend on GetInsertParameters keeping this
                // order.
                parameters = GetInsertParameters();
                parameters[0].Value = entity.TenModule;
                parameters[1].Value = entity.MaNguoiTao;
                parameters[2].Direction = ParameterDirection.Output;
                parameters[3].Value = entity.MaNguoiSua;
                parameters[4].Direction = ParameterDirection.Output;
                parameters[5].Direction = ParameterDirection.Output;

				 SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Module_INSERT, parameters);

                // The procedure must set all three outputs, since a DBNull value would make these
                // casts throw; @MaModule must come back as int to unbox as Int32.
                retEntity.NgayTao = (System.DateTime)parameters[2].Value;
                retEntity.NgaySua = (System.DateTime)parameters[4].Value;
                retEntity.MaModule = (Int32)parameters[5].Value;
            }
            else
            {
				// Update positions are 0 key, 1 name, 2 and 3 user ids, and 4 the @NgaySua output;
				// there is no @NgayTao, so an update leaves the creation date unsent and
				// unrefreshed.
				parameters = GetUpdateParameters();
                parameters[0].Value = entity.MaModule;
                parameters[1].Value = entity.TenModule;
                parameters[2].Value = entity.MaNguoiTao;
                parameters[3].Value = entity.MaNguoiSua;
                parameters[4].Direction = ParameterDirection.Output;

                 SqlHelper.ExecuteNonQuery(SqlHelper.SQLConnectionString, CommandType.StoredProcedure, SQL_Module_UPDATE, parameters);

                // Only NgaySua is refreshed on update; other fields keep the caller's values.
                retEntity.NgaySua = (System.DateTime)parameters[4].Value;
            }
            
			return retEntity;
        }
		#endregion

		#region Method Private

        private static SqlParameter[] GetInsertParameters()
        {
            SqlParameter[] parameters = new SqlParameter[] {
				new SqlParameter("@TenModule", SqlDbType.NVarChar, 50),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@NgayTao", SqlDbType.DateTime, 8),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8),
				new SqlParameter("@MaModule", SqlDbType.Int, 4)
			};

            return parameters;
        }

        private static SqlParameter[] GetUpdateParameters()
        {
            SqlParameter[] parameters = new SqlParameter[] {
			    new SqlParameter("@MaModule", SqlDbType.Int, 4),
				new SqlParameter("@TenModule", SqlDbType.NVarChar, 50),
				new SqlParameter("@MaNguoiTao", SqlDbType.Int, 4),
				new SqlParameter("@MaNguoiSua", SqlDbType.Int, 4),
				new SqlParameter("@NgaySua", SqlDbType.DateTime, 8)
			};

            return parameters;
        }
		#endregion
   
		#endregion
    }
}
