/*
 * Static facade over the Gia data access. Each public method calls the method of the same name on
 * a single IGia instance and passes back its result untouched. Keys are typed as int here.
 */
using System.Collections.Generic;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;
using BRAMETO.Entity;
using System.Data;

namespace BRAMETO.BusinessLogic
{
    public class GiaBO
    {
        /// <summary>
        /// Created by the DataAccess factory the first time GiaBO is touched. If that call throws,
        /// the class stays unusable for the rest of the process.
        /// </summary>
        private readonly static IGia dal = DataAccess.CreateGia();

	    public static IList<GiaEntity> SelectAll()
        {
		    return dal.SelectAll();
        }

	    public static IList<GiaEntity> SelectByCondition(string whereClause, string orderBy)
        {
		    return dal.SelectByCondition(whereClause,orderBy);
        }

	    public static DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
		    return dal.SelectTableByCondition(whereClause,orderBy); ;
        }

	    public static GiaEntity GetGia(int maGia)
        {
		    return dal.GetGia(maGia);
        }

	    public static void DeleteGia(int maGia)			
        {
		    dal.DeleteGia(maGia);
        }

	    public static void DeleteGiaByCondition(string whereClause)
        {
		    dal.DeleteGiaByCondition(whereClause);
        }

	    public static GiaEntity SaveGia(GiaEntity entity)
	    {
		    return dal.SaveGia(entity);
	    }
    }
}
