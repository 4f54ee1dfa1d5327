/*
 * Log entries are stored and read through static calls on one shared data-access object, and
 * WriteLog turns a stored-procedure call into a log entry. It builds the action from the procedure
 * name and a description from the parameters, then saves the entry through SaveLog. It records
 * nothing until the static current-user field is set.
 */
using System;
using System.Collections.Generic;
using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.DALFactory;
using System.Data.SqlClient;

namespace BRAMETO.BusinessLogic
{
    public class LogBO
    {
        private static readonly ILog dal = DataAccess.CreateLog();
        /// <summary>
        /// Return all log entries
        /// </summary>
        /// <returns></returns>
        public static IList<LogEntity> SelectAll()
        {
            return dal.SelectAll();
        }
        /// <summary>
        /// Lấy danh sách log
        /// </summary>
        /// <param name="whereClause"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public static IList<LogEntity> SelectByCondition(string whereClause, string orderBy)
        {
            return dal.SelectByCondition(whereClause, orderBy);
        }

        public static System.Data.DataSet SelectTableByCondition(string whereClause, string orderBy)
        {
            return dal.SelectTableByCondition(whereClause, orderBy);
        }

        public static LogEntity GetLog(long maLogs)
        {
            return dal.GetLog(maLogs);
        }

        public static void DeleteLog(long maLogs)
        {
            dal.DeleteLog(maLogs);
        }

        public static void DeleteLogByCondition(string whereClause)
        {
            dal.DeleteLogByCondition(whereClause);
        }

        public static LogEntity SaveLog(LogEntity entity)
        {
            return dal.SaveLog(entity);
        }

        /// <summary>
        /// Static, so one value is shared by every caller in the process, and its MaND becomes the
        /// user on each entry written.
        /// </summary>
        public static NguoiDungEntity NguoiDung = null;
        public static void WriteLog(string commandText, SqlParameter[] pars)
        {
            if (NguoiDung == null)
                return;
            // Calls to the log-insert procedure itself are not recorded.
            if (commandText == "[dbo].usp_InsertLog")
                return;
            // Example: "[dbo].usp_UpdateDongKho" gives the action "UpdateDongKho".
            string action = commandText.Replace("[dbo].usp_", "");
            string dienGiai = "";
            if (pars != null)
                foreach (SqlParameter par in pars)
                {
                    // Pairs are joined by semicolons with no trailing separator: @MaDongKho=5 and
                    // @Thang=012024 give "@MaDongKho=5;@Thang=012024". A null array adds no pairs.
                    if (dienGiai == "")
                        dienGiai = string.Format("{0}={1}", par.ParameterName, par.Value);
                    else
                        dienGiai += string.Format(";{0}={1}", par.ParameterName, par.Value);

                }
            LogEntity log = new LogEntity();
            // The entry time is the local clock at the moment of logging.
            log.Ngay = DateTime.Now;
            if (NguoiDung != null)
                log.NguoiDung = NguoiDung.MaND;
            log.IP = "";
            log.Action = action;
            log.DienGiai = dienGiai;
            SaveLog(log);
        }
    }
}
