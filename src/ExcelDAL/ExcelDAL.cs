/*
 * Reads order, stock-movement and stock data from Excel workbooks through an OLE DB connection,
 * each method selecting every row of one named worksheet of the given file. The four order and
 * movement imports only return that sheet as a DataTable. The stock import also rebuilds the stock
 * table: it reads three sheets, clears every existing stock row, then for each sheet row looks up
 * the item by its code and saves a stock record under a warehouse number fixed per sheet. Codes
 * with no matching item are not saved and are returned joined by semicolons.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using TTN.Database;

namespace BRAMETO.ExcelDAL
{
    /// <summary>
    /// Class liên quan đến kết nối excel
    /// </summary>
    public class ExcelDAL
    {
        /// <summary>
        /// Import dữ liệu đặt hàng
        /// </summary>
        /// <param name="fileName">Đường dẫn file excel</param>
        /// <returns>DataTable</returns>
        public static DataTable ImportDatHang(string fileName)
        {
            // A bracketed sheet name ending in a dollar sign is how an OLE DB query names an Excel
            // worksheet; the same pattern repeats in each import below.
            DatabaseInterface db = DatabaseFactory.CreateDatabase(DBMS.OLEDB);
            DataTable result = db.ExecuteDataTable("select * from [DatHang$]", CommandType.Text, fileName, 60, "DatHang", new object[0]);
            return result;
        }
        /// <summary>
        /// Import dữ liệu nhập hàng
        /// </summary>
        /// <param name="fileName">Đường dẫn file excel</param>
        /// <returns>DataTable</returns>
        public static DataTable ImportNhapHang(string fileName)
        {
            DatabaseInterface db = DatabaseFactory.CreateDatabase(DBMS.OLEDB);
            DataTable result = db.ExecuteDataTable("select * from [NhapHang$]", CommandType.Text, fileName, 60, "NhapHang", new object[0]);
            return result;
        }

        /// <summary>
        /// Import dữ liệu Xuất hàng
        /// </summary>
        /// <param name="fileName">Đường dẫn file excel</param>
        /// <returns>DataTable</returns>
        public static DataTable ImportXuatHang(string fileName)
        {
            DatabaseInterface db = DatabaseFactory.CreateDatabase(DBMS.OLEDB);
            DataTable result = db.ExecuteDataTable("select * from [XuatHang$]", CommandType.Text, fileName, 60, "XuatHang", new object[0]);
            return result;
        }

        /// <summary>
        /// Import dữ liệu Bán hàng
        /// </summary>
        /// <param name="fileName">Đường dẫn file excel</param>
        /// <returns>DataTable</returns>
        public static DataTable ImportBanHang(string fileName)
        {
            DatabaseInterface db = DatabaseFactory.CreateDatabase(DBMS.OLEDB);
            DataTable result = db.ExecuteDataTable("select * from [BanHang$]", CommandType.Text, fileName, 60, "BanHang", new object[0]);
            return result;

        }

        /// <summary>
        /// Import dữ liệu tồn kho
        /// </summary>
        /// <param name="fileName">Đường dẫn file excel</param>
        /// <returns>string</returns>
        public static string ImportTonKho(string fileName)
        {
            // Collects codes that match no item; an empty result means every row of all three
            // sheets was saved.
            string strRetValue = "";

            DatabaseInterface db = DatabaseFactory.CreateDatabase(DBMS.OLEDB);
            // All three sheets are read before anything is deleted, so a missing sheet or
            // unreadable file throws while the old stock rows are still in place.
            DataTable result = db.ExecuteDataTable("select * from [KhoClinic$]", CommandType.Text, fileName, 60,"TonKho" , new object[0]);
            DataTable resultLab = db.ExecuteDataTable("select * from [Lab$]", CommandType.Text, fileName, 60, "TonKho", new object[0]);
            DataTable resultHaNoi = db.ExecuteDataTable("select * from [KhoHaNoi$]", CommandType.Text, fileName, 60, "TonKho", new object[0]);

            // The condition 1=1 matches every row, so the table is emptied and then holds only
            // what the loops below save.
            BusinessLogic.TonKhoBO.DeleteTonKhoByCondition("1=1"); // Xóa Table tồn kho


            //Kho Chính
            foreach (DataRow drv in result.Rows)
            {
                string strCode = drv["Code"].ToString();
                // The quantity is read as text and parsed by the shared helper, so the cell's type
                // in the sheet does not matter here.
                double dTonKho = Common.Common.ParseDouble(drv["TonKho"].ToString() + "");

                // Single quotes in the code are doubled so the value stays inside the SQL string
                // literal, e.g. AB'1 becomes AB''1; if several items share the code, only the
                // first one found is used.
                IList<Entity.MatHangEntity> listMH = BusinessLogic.MatHangBO.SelectByCondition("MatHang.Code='" + strCode.Replace("'", "''") +"'", "");
                if (listMH.Count > 0)
                {
                    // Add vào Table Kho 
                    BRAMETO.Entity.TonKhoEntity objEntityKho = new BRAMETO.Entity.TonKhoEntity();

                    objEntityKho.MaMH = listMH[0].MaMH;
                    // Rows of the KhoClinic sheet go to warehouse 1; the Lab sheet below uses 2
                    // and the KhoHaNoi sheet the shared constant MaKhoHN.
                    objEntityKho.MaKho = 1;
                    objEntityKho.SL = dTonKho ;

                    BusinessLogic.TonKhoBO.SaveTonKho(objEntityKho); // Add  Kho
                }
                else
                {
                    // Each unmatched code gets a trailing semicolon, e.g. codes X and Y give
                    // "X;Y;"; a code missing in several sheets appears once per sheet.
                    strRetValue +=  strCode + ";";
                }
            }


            //Kho Lab
            result = resultLab;
            foreach (DataRow drv in result.Rows)
            {
                string strCode = drv["Code"].ToString();
                double dTonKho = Common.Common.ParseDouble(drv["TonKho"].ToString() + "");

                IList<Entity.MatHangEntity> listMH = BusinessLogic.MatHangBO.SelectByCondition("MatHang.Code='" + strCode.Replace("'", "''") + "'", "");
                if (listMH.Count > 0)
                {
                    // Add vào Table Kho 
                    BRAMETO.Entity.TonKhoEntity objEntityKho = new BRAMETO.Entity.TonKhoEntity();

                    objEntityKho.MaMH = listMH[0].MaMH;
                    objEntityKho.MaKho = 2;
                    objEntityKho.SL = dTonKho;

                    BusinessLogic.TonKhoBO.SaveTonKho(objEntityKho); // Add  Kho
                }
                else
                {
                    strRetValue += strCode + ";";
                }

            }

            //Kho Hanoi
            result = resultHaNoi;
            foreach (DataRow drv in result.Rows)
            {
                string strCode = drv["Code"].ToString();
                double dTonKho = Common.Common.ParseDouble(drv["TonKho"].ToString() + "");

                IList<Entity.MatHangEntity> listMH = BusinessLogic.MatHangBO.SelectByCondition("MatHang.Code='" + strCode.Replace("'", "''") + "'", "");
                if (listMH.Count > 0)
                {
                    // Add vào Table Kho 
                    BRAMETO.Entity.TonKhoEntity objEntityKho = new BRAMETO.Entity.TonKhoEntity();

                    objEntityKho.MaMH = listMH[0].MaMH;
                    objEntityKho.MaKho = Common.Const.MaKhoHN;
                    objEntityKho.SL = dTonKho;

                    BusinessLogic.TonKhoBO.SaveTonKho(objEntityKho); // Add  Kho
                }
                else
                {
                    strRetValue += strCode + ";";
                }

            }

            return strRetValue;

        }


    }
}
