/*
 * Static facade for detail records. Each method forwards its arguments unchanged to one
 * IChiTietPhieu object created by DataAccess.CreateChiTietPhieu and returns that object's result.
 * It adds no checks, caching or conversion, so what happens on null conditions, missing keys or
 * failures is decided by the data layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using BRAMETO.Entity;
using SqlHelper = BRAMETO.Common.SqlHelper;
using BRAMETO.DALFactory;
using BRAMETO.IDAL;

namespace BRAMETO.BusinessLogic
{
    public class ChiTietPhieuBO
    {
        /// <summary>
        /// Set once by the static initializer the first time the class is used, then shared by
        /// every caller and thread, so the object it holds receives concurrent calls.
        /// </summary>
        private static readonly IChiTietPhieu dal
             = DataAccess.CreateChiTietPhieu();

        public static IList<ChiTietPhieuEntity> SelectAll()
        {
            return dal.SelectAll();
        }
        public static IList<ChiTietPhieuEntity> SelectByCondition(String whereClause, String orderBy)
        {
            return dal.SelectByCondition(whereClause, orderBy);
        }
        public static DataSet SelectTableByCondition(String whereClause, String orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }
        public static ChiTietPhieuEntity GetChiTietPhieu(Int64 maCTPhieu)
        {
            return dal.GetChiTietPhieu(maCTPhieu);
        }
        public static void DeleteChiTietPhieu(Int64 maCTPhieu)
        {
            dal.DeleteChiTietPhieu(maCTPhieu);
        }
        public static void DeleteChiTietPhieuByCondition(String whereClause)
        {
            dal.DeleteChiTietPhieuByCondition(whereClause);
        }
        public static ChiTietPhieuEntity SaveChiTietPhieu(ChiTietPhieuEntity entity)
        {
            return dal.SaveChiTietPhieu(entity);
        }
    }
}
