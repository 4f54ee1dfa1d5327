/*
 * Builds two report DataSets from data-access calls. DoanhThuMH merges group revenue rows into the
 * item revenue table and puts a computed total row at the top. CTMuaHangOfKH runs one stored
 * procedure for a customer and reads two result tables. It matches rows of the first table to each
 * row of the second by MaPhieuBH, then adds a summary table of values, amounts paid and balances
 * in VND and USD.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BRAMETO.Common;
using BRAMETO.Entity;
using BRAMETO.IDAL;
using BRAMETO.SQLServerDAL;

namespace BRAMETO.SQLServerDAL
{
    public class ReportDAL
    {
        /// <summary>
        /// The group query and the item query take separate filter strings, so the two sets of rows
        /// only agree if the caller passes matching filters.
        /// </summary>
        public static DataSet DoanhThuMH(string where, int maNhomMH, string finalWhere)
        {
            DataSet nhomMH = GeneralDAL.Report_DoanhThuNhomMH(maNhomMH, where, "");
            DataSet mh = GeneralDAL.Report_DoanhThuMH(finalWhere, "M.Code asc");

            // Item rows keep Loai as null, which reads back as an empty string. The total loop
            // relies on this to tell item rows from group rows.
            mh.Tables[0].Columns.Add("Loai", System.Type.GetType("System.String"));
            foreach (DataRow r in nhomMH.Tables[0].Rows)
            {
                DataRow dr = mh.Tables[0].NewRow();
                dr["Loai"] = "Nhóm MH";
                dr["MaMH"] = r["MaNhomMH"];
                dr["Code"] = r["Code"];
                dr["TenMH"] = r["TenNhomMH"];
                dr["DoanhThu"] = r["DoanhThu"];

                // Each group row is inserted at index 0, so group rows end up above all item rows
                // in reverse of the order the query returned them.
                mh.Tables[0].Rows.InsertAt(dr, 0);
            }
            DataRow tongCong = mh.Tables[0].NewRow();
            tongCong["Code"] = "";
            tongCong["TenMH"] = "*Tổng cộng*";
            tongCong["DoanhThu"] = 0;
            // The total adds item rows only; group rows are skipped. Example: group 100 with its
            // items 60 and 40 gives 100.
            foreach (DataRow r in mh.Tables[0].Rows)
            {
                if (r["Loai"].ToString() != "") continue;
                // A null revenue converts to an empty string and counts as 0. Any other value is
                // cast straight to double, so the column must hold doubles.
                double t = r["DoanhThu"].ToString() == "" ? 0 : (double)r["DoanhThu"];
                tongCong["DoanhThu"] = (double)tongCong["DoanhThu"] + t;
            }
            // Inserted last at index 0, the total row sits above the group rows.
            mh.Tables[0].Rows.InsertAt(tongCong, 0);

            return mh;
        }

        /// <summary>
        /// The procedure's first result table is filtered per row of its second table, and the
        /// summary table is appended as a third table of the returned DataSet.
        /// </summary>
        public static DataSet CTMuaHangOfKH(long maKH)
        {
            DataSet ds = SqlHelper.ExecuteDataset(SqlHelper.SQLConnectionString
                                        , CommandType.StoredProcedure
                                        , "usp_extend_CTMuaHangOfKH"
                                        , new SqlParameter("@MaKH", maKH));

            DataTable dtsum = new DataTable("CTMuaHang");
            dtsum.Columns.Add("STT", typeof (int));
            dtsum.Columns.Add("Code", typeof (string));
            dtsum.Columns.Add("Ngay", typeof (string));
            dtsum.Columns.Add("TriGiaVND", typeof (double));
            dtsum.Columns.Add("TriGiaUSD", typeof(double));
            dtsum.Columns.Add("TraVND", typeof (double));
            dtsum.Columns.Add("TraUSD", typeof(double));
            dtsum.Columns.Add("ConVND", typeof (double));
            dtsum.Columns.Add("ConUSd", typeof(double));
            dtsum.Columns.Add("NgayCham", typeof(string));
            dtsum.Columns.Add("GhiChu", typeof(string));

            int k = 0;
            // One view is reused and its RowFilter is replaced on each pass, so it only shows rows
            // with the current MaPhieuBH.
            DataView dv = ds.Tables[0].DefaultView;
            foreach (DataRow r in ds.Tables[1].Rows)
            {
                k++;
                long MaPhieuBH = (long) r["MaPhieuBH"];
                int MaTienTe= (int) r["MaTienTe"];
                string code = (string)r["Code"];
                DateTime ngay = (DateTime) r["Ngay"];
                double tyGia = (double) r["TyGia"];
                double tv = (double) r["GiaTri"];

                dv.RowFilter = "MaPhieuBH=" + (long)MaPhieuBH;
                double trathuVND = 0;
                double trathuVNDUSD = 0;
                double trathuUSD = 0;
                double trathuUSDVND = 0;
                foreach (DataRowView drv in dv)
                {
                    int mt = (int) drv["MaTienTe"];
                    double ty = (double) drv["TyGia"];
                    double tra = (double)drv["Tra"];
                    // Any currency other than VND is counted as a USD amount here.
                    if (mt == Const.MaTienTeVND)
                    {
                        trathuVND += tra;
                        if (MaTienTe == Const.MaTienTeUSD) // trả VND cho công nợ USD
                        {
                            // Example: 2,300,000 VND at a rate of 23,000 clears 100 USD of a USD
                            // balance.
                            trathuVNDUSD += tra / ty;
                        } 
                    } else
                    {
                        trathuUSD += tra;
                        if (MaTienTe == Const.MaTienTeVND) // trả USD cho in VND
                        {
                            trathuUSDVND += tra*ty;
                        }
                    }
                }

                double conVND = 0;
                double conUSD = 0;

                // The balance is computed only in the row's own currency. A payment in the other
                // currency is converted at that payment's own rate.
                if (MaTienTe == Const.MaTienTeVND)
                {
                    conVND = tv - trathuVND - trathuUSDVND;
                } else
                {
                    conUSD = tv - trathuUSD - trathuVNDUSD;
                }

                DataRow r1 = dtsum.NewRow();
                r1["STT"] = k;
                r1["Code"] = code;
                r1["Ngay"] = BRAMETO.Common.Common.GetDateString(ngay);
                r1["TriGiaVND"] = MaTienTe == Const.MaTienTeVND ? tv : 0;
                r1["TriGiaUSD"] = MaTienTe == Const.MaTienTeUSD ? tv : 0;
                // TraVND and TraUSD show the raw sums in each currency, without conversion.
                r1["TraVND"] = trathuVND;
                r1["TraUSD"] = trathuUSD;
                r1["ConVND"] = conVND;
                r1["ConUSd"] = conUSD;

                dtsum.Rows.Add(r1);
            }

            ds.Tables.Add(dtsum);
            return ds;
        }
    }
}
