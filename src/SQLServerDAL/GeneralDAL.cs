/*
 * Static data-access helpers that run stored procedures, scalar SQL functions or short
 * parameterized statements through SqlHelper against SqlHelper.SQLConnectionString, most returning
 * the raw DataSet or one parsed value. A smaller group reshapes results in memory: per-month rows
 * are pivoted into one wide row per MaDoiTuong, month cells are compared as truncated percentages,
 * group paths are built by walking MaNhomMHCha links with GetChuoiCap, and group totals are rolled
 * up by calling the same procedure again for each returned MaNhomMH. No state is kept between
 * calls. Within a call, tables are filtered through their DefaultView, so each read that depends
 * on a filter sets RowFilter just before it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BRAMETO.Common;
using System.Collections.Generic;
using BRAMETO.Entity;
using BRAMETO.BusinessLogic;

namespace BRAMETO.SQLServerDAL
{
    /// <summary>
    /// Holds no fields. Each method works from its arguments, the database and, in a few cases, the
    /// system clock, and reads SqlHelper.SQLConnectionString afresh on every call.
    /// </summary>
    public class GeneralDAL
    {
        /// <summary>
        /// Edits dt in place. In every column whose DataType is exactly double, cells equal to zero
        /// become DBNull; non-zero values and existing DBNull cells stay as they are. Columns of
        /// other numeric types, such as decimal, single or int, are not touched. Assigning DBNull
        /// needs the column to allow nulls, and ADO.NET throws on the assignment when AllowDBNull
        /// is false. Example: a double column holding 0, 3.5 and DBNull ends as DBNull, 3.5,
        /// DBNull.
        /// </summary>
        public static void FilterTableZeroValue(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                foreach (DataColumn col in dt.Columns)
                {
                    if (col.DataType == typeof(double))
                    {
                        // The DBNull test runs first because unboxing DBNull.Value as double
                        // throws InvalidCastException, so the cast below only sees filled cells.
                        if (row[col.ColumnName] != DBNull.Value)
                            if ((double)row[col.ColumnName] == 0)
                            {
                                row[col.ColumnName] = DBNull.Value;
                            }
                    }

                }
            }
        }

        /// <summary>
        /// Edits dt in place, choosing columns by name rather than type. A name containing VND (a
        /// case-sensitive substring test) clears cells below 100, a name containing USD clears
        /// cells below 0.1, and a name containing both gets both tests. Any value under the limit,
        /// negative amounts included, becomes DBNull. Example: in a column named NoVND, 99.99 and
        /// -500 are cleared while 100 stays; in a column named TienUSD, 0.05 is cleared while 0.1
        /// stays.
        /// </summary>
        public static void FilterCongNoTableZeroValue(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                foreach (DataColumn col in dt.Columns)
                {
                    if (col.ColumnName.IndexOf("VND") >= 0)
                    {
                        // Appending an empty string turns DBNull into "" and any other value into
                        // its ToString text, so ParseDouble receives a string whatever the column
                        // type.
                        double value = Common.Common.ParseDouble(row[col.ColumnName] + "");
                        if (value < 100)
                        {
                            row[col.ColumnName] = DBNull.Value;
                        }
                    }
                    if (col.ColumnName.IndexOf("USD") >= 0)
                    {
                        double value = Common.Common.ParseDouble(row[col.ColumnName] + "");
                        if (value < 0.1)
                        {
                            row[col.ColumnName] = DBNull.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside the N'...' literals of the condition
        /// strings built in the report methods; appending "" turns a null argument into an empty
        /// string. Example: it's becomes it''s. Only quotes are rewritten, so % and _ in the value
        /// still act as LIKE wildcards in those conditions.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value + "").Replace("'", "''");
        }

        public static DataSet SelectAllQuanOfTP(string tp)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
new SqlParameter("@TP" , tp),
};
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_SelectAllQuanOfTP", parameters);
        }

        /// <summary>
        /// Parameterless wrapper; the DataSet comes back exactly as the procedure produced it.
        /// </summary>
        public static DataSet SelectAllLoaiGhiSo()
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_SelectAllLoaiGhiSo");
        }

        public static DataSet SelectAllTPNguoiDung()
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_SelectAllTPNguoiDung");
        }
        public static DataSet SelectAllTPKH()
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_SelectAllTPKH");
        }
        public static DataSet SelectTyGiaVND(int maTienTe)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
new SqlParameter("@MaTienTe" , maTienTe),
};
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_SelectTyGiaVND", parameters);
        }
        public static DataSet SelectTyGiaDoi(int maTienTe1, int maTienTe2)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@MaTienTe1" , maTienTe1),
                new SqlParameter("@MaTienTe2" , maTienTe2),
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_SelectTyGiaDoi", parameters);
        }

        /// <summary>
        /// Reads TyLeQuyDoi from the first row of the first result table. A DBNull value
        /// stringifies to "" and yields -1, which callers have to treat as no ratio. Any other
        /// value is unboxed as double, so the column has to arrive as SQL float. An empty result
        /// has no row 0 and throws before either check runs.
        /// </summary>
        public static double SelectTyLeQuyDoi(int maDVT1, int maDVT2)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@MaDVT1" , maDVT1),
                new SqlParameter("@MaDVT2" , maDVT2),
            };
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_Ex_GetTyLeQuyDoi]", parameters);

            if (ds.Tables[0].Rows[0]["TyLeQuyDoi"].ToString() == "") return -1;
            return (double)ds.Tables[0].Rows[0]["TyLeQuyDoi"];
        }

        /// <summary>
        /// Returns the procedure's two tables renamed NhomMH and MatHang, after writing each
        /// group's ancestry into its Cap columns and copying Cap1 to Cap3 from the group onto every
        /// item row of that group. Example: group A1 under root A (parent 0) gets the path "A -
        /// x;A1 - y", so Cap1 is "A - x" and Cap2 is "A1 - y". Both tables have to carry the Cap
        /// columns the loops write, and a path with more parts than the table has Cap columns fails
        /// on the missing column name.
        /// </summary>
        public static DataSet SelectNhomMHMHs(int maNhomMH)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
new SqlParameter("@MaNhomMH" , maNhomMH),
};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_SelectNhomMHMHs]", parameters);

            // dv is the group table's DefaultView, the same view GetChuoiCap filters while walking
            // parents. Its filter is overwritten throughout the first loop, so the second loop
            // sets its own RowFilter before each read.
            DataView dv = ds.Tables[0].DefaultView;

            string strCapPhanCap;
            string[] strCaps;

            // Iterates Rows rather than the view, so the filters GetChuoiCap applies do not change
            // which rows are visited.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                strCapPhanCap = GetChuoiCap(row, ds.Tables[0]);
                strCaps = strCapPhanCap.Split(';');

                // strCaps[0] is the root, so Cap1 holds the top-level group and higher numbers go
                // deeper. AddNhomMH uses the reverse order.
                for (int i = 1; i <= strCaps.Length; i++)
                    row["Cap" + i] = strCaps[i - 1];
            }

            foreach (DataRow row in ds.Tables[1].Rows)
            {
                // The (int) unbox needs MaNhomMH in the item table to be an int column with no
                // DBNull.
                int nhomMH = (int)row["MaNhomMH"];
                dv.RowFilter = "MaNhomMH=" + nhomMH;
                // Items whose group is missing from the group table keep their Cap values as
                // returned, and only the first matching group row is used.
                if (dv.Count > 0)
                {
                    row["Cap1"] = dv[0]["Cap1"];
                    row["Cap2"] = dv[0]["Cap2"];
                    row["Cap3"] = dv[0]["Cap3"];
                }
            }
            // The names are set last, after all index-based access, so callers can address the
            // tables as NhomMH and MatHang.
            ds.Tables[0].TableName = "NhomMH";

            ds.Tables[1].TableName = "MatHang";
            return ds;
        }

        /// <summary>
        /// Returns the procedure's DataSet as is; AddNhomMH takes its first table as the set of
        /// groups to label.
        /// </summary>
        public static DataSet SelectAllNhomMHCon(int maNhomMH)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
new SqlParameter("@MaNhomMH" , maNhomMH),
};
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_SelectAllNhomMHCon", parameters);
        }
        public static DataSet ChiTietPhieu(string code)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
new SqlParameter("@Code" , code),
};
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_ChiTietPhieu]", parameters);
        }

        /// <summary>
        /// Pivots usp_extend_SelectChiTieu rows, one per MaDoiTuong and Thang, into one row per
        /// MaDoiTuong with the ChiTieu values in columns T1 to T12. Output rows follow the order in
        /// which each MaDoiTuong first appears. Months without data stay DBNull, and when two
        /// source rows share a month the later one wins. Example: rows (5, 1, 100), (5, 3, 250) and
        /// (7, 1, 80) give row 5 with T1 100 and T3 250, and row 7 with T1 80.
        /// </summary>
        public static DataTable SelectChiTieu(int nam, int loaiChiTieu, string code, string ten)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
new SqlParameter("@Nam" , nam),
new SqlParameter("@LoaiChiTieu" , loaiChiTieu),
new SqlParameter("@Code" , code),
new SqlParameter("@Ten" , ten),
};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_SelectChiTieu", parameters);
            DataTable dt = ds.Tables[0];

            DataTable dtViewTarget = new DataTable();
            dtViewTarget.Columns.Add("MaDoiTuong", typeof(long));
            dtViewTarget.Columns.Add("Code", typeof(string));
            dtViewTarget.Columns.Add("Ten", typeof(string));
            for (int i = 1; i <= 12; i++)
            {
                dtViewTarget.Columns.Add("T" + i, typeof(double));
            }

            DataView dvViewTarget = dtViewTarget.DefaultView;

            // The first pass only creates the distinct rows. Rows just added to dtViewTarget show
            // in its DefaultView at once, so the filter count detects an id that was added earlier
            // in the same loop.
            foreach (DataRow row in dt.Rows)
            {
                // The id is pasted into a DataView expression, so it has to be a non-null numeric
                // value; a DBNull id would leave nothing after the equals sign.
                dvViewTarget.RowFilter = "MaDoiTuong=" + row["MaDoiTuong"];
                if (dvViewTarget.Count <= 0)
                {
                    DataRow rvt = dtViewTarget.NewRow();
                    rvt["MaDoiTuong"] = row["MaDoiTuong"];
                    rvt["Code"] = row["Code"];
                    rvt["Ten"] = row["Ten"];

                    dtViewTarget.Rows.Add(rvt);
                }
            }

            // In the second pass, dvTarget filters the source table to one id at a time, so each
            // output row reads only its own source rows.
            DataView dvTarget = dt.DefaultView;

            foreach (DataRow rvt in dtViewTarget.Rows)
            {
                long maDoiTuong = Common.Common.ParseLong(rvt["MaDoiTuong"] + "");

                dvTarget.RowFilter = "MaDoiTuong=" + rvt["MaDoiTuong"];

                for (int j = 0; j < dvTarget.Count; j++)
                {
                    int thang = Common.Common.ParseInt(dvTarget[j]["Thang"] + "");
                    // A Thang that parses to 0 or below is skipped. A Thang above 12 has no T
                    // column to write to, so the source has to keep months within 1 to 12.
                    if (thang > 0)
                    {
                        rvt["T" + thang] = Common.Common.ParseDouble(dvTarget[j]["ChiTieu"] + "");
                    }
                }
            }
            // The view's filter still holds the last id from the first pass. Clearing it lets a
            // caller bound to dtViewTarget.DefaultView see every row.
            dvViewTarget.RowFilter = "";
            return dtViewTarget;
        }

        /// <summary>
        /// Builds one row per entity with, for each month i, the target CTi, the actual ACi from a
        /// yearly sales procedure, and PCi as the whole-percent ratio of the two. Entities come
        /// from dtOption, chosen by loaiChiTieu. Any MaDoiTuong that has sales but is not in
        /// dtOption is appended with its id copied into Code and Ten. Example: CT3 200 and AC3 150
        /// give 150 / 200 * 100 = 75, stored as "75%"; a month with a target but no sales gives
        /// "0%".
        /// </summary>
        public static DataTable SelectChiTieuVSDoanhThu(int loaiGia, int nam, int loaiChiTieu, string code, string ten)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
new SqlParameter("@Nam" , nam),
new SqlParameter("@LoaiChiTieu" , loaiChiTieu),
new SqlParameter("@Code" , code),
new SqlParameter("@Ten" , ten),
};
            DataTable dtTarget =
                SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_SelectChiTieu", parameters).Tables[0];

            DataTable dtRevenue = null;
            // loaiGia 1 selects usp_extend_DoanhThuNam. Every other value selects the CIF
            // procedure, with the same year passed as both @Nam1 and @Nam2. Both results are read
            // below through the same MaDoiTuong, Thang and Sale columns.
            if (loaiGia == 1)
            {
                // A fresh array is built rather than reusing the first one, since ADO.NET refuses
                // to add a SqlParameter that another command's collection still holds.
                parameters = new SqlParameter[]{
new SqlParameter("@Nam" , nam),
new SqlParameter("@LoaiChiTieu" , loaiChiTieu),
new SqlParameter("@Code" , code),
new SqlParameter("@Ten" , ten),
};
                dtRevenue = SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_DoanhThuNam]", parameters).Tables[0];
            }
            else
            {
                parameters = new SqlParameter[]{
new SqlParameter("@Nam1" , nam),
new SqlParameter("@Nam2" , nam),
new SqlParameter("@LoaiChiTieu" , loaiChiTieu),
new SqlParameter("@Code" , code),
new SqlParameter("@Ten" , ten),
};
                dtRevenue = SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_DoanhThuNamCIF]", parameters).Tables[0];
            }

            DataTable dtOption = null;
            // Each branch loads the candidate entities through a business-object query, then
            // renames its key and name columns to MaDoiTuong and Ten so the shared loops below
            // read one set of names. MatHang keeps only groups with MaNhomMHCha 0, matching Code
            // by prefix and TenNhomMH by substring. KhachHang matches Code by prefix and TenKH by
            // substring.
            if (loaiChiTieu == (int)LoaiChiTieu.MatHang)
            {
                dtOption = NhomMatHangBO.SelectTableByCondition(string.Format("Code like N'{0}%' AND TenNhomMH like N'%{1}%' And MaNhomMHCha=0",
                    SqlText(code), SqlText(ten)), "").Tables[0];
                dtOption.Columns["MaNhomMH"].ColumnName = "MaDoiTuong";
                dtOption.Columns["TenNhomMH"].ColumnName = "Ten";
            }
            else if (loaiChiTieu == (int)LoaiChiTieu.KhachHang)
            {
                dtOption = KhachHangBO.SelectTableByCondition(string.Format("K.Code like N'{0}%' AND K.TenKH like N'%{1}%'",
                    SqlText(code), SqlText(ten)), "").Tables[0];
                dtOption.Columns["MaKH"].ColumnName = "MaDoiTuong";
                dtOption.Columns["TenKH"].ColumnName = "Ten";
            }
            else
            {
                // Any other loaiChiTieu uses TuyenBO rows. Only ten filters them; code is ignored.
                // A plain Code column is added and filled from TenTuyen before the renames, so the
                // TuyenBO result must not already have a Code column, or Columns.Add throws
                // DuplicateNameException.
                dtOption = TuyenBO.SelectTableByCondition(string.Format("T.TenTuyen like N'%{0}%'",
                    SqlText(ten)), "").Tables[0];
                dtOption.Columns.Add("Code", typeof(string));
                foreach (DataRow row in dtOption.Rows)
                {
                    row["Code"] = row["TenTuyen"];
                }
                dtOption.Columns["MaTuyen"].ColumnName = "MaDoiTuong";
                dtOption.Columns["TenTuyen"].ColumnName = "Ten";
            }


            // Three columns per month are laid out as CT1, AC1, PC1, CT2 and so on. CT and AC are
            // double, and PC holds text ending in a percent sign.
            DataTable dtViewTarget = new DataTable();
            dtViewTarget.Columns.Add("MaDoiTuong", typeof(long));
            dtViewTarget.Columns.Add("Code", typeof(string));
            dtViewTarget.Columns.Add("Ten", typeof(string));
            for (int i = 1; i <= 12; i++)
            {
                dtViewTarget.Columns.Add("CT" + i, typeof(double));
                dtViewTarget.Columns.Add("AC" + i, typeof(double));
                dtViewTarget.Columns.Add("PC" + i, typeof(string));
            }

            DataView dvViewTarget = dtViewTarget.DefaultView;

            foreach (DataRow row in dtOption.Rows)
            {
                DataRow rvt = dtViewTarget.NewRow();
                rvt["MaDoiTuong"] = row["MaDoiTuong"];
                rvt["Code"] = row["Code"];
                rvt["Ten"] = row["Ten"];

                dtViewTarget.Rows.Add(rvt);
            }

            // Sales rows whose MaDoiTuong is not among the options get a placeholder row. The
            // numeric id is written into the string Code and Ten columns and stored as its text,
            // so such rows show the id instead of a name. A second sales row for the same id finds
            // the placeholder and adds nothing.
            foreach (DataRow row in dtRevenue.Rows)
            {
                DataRow[] rowsOptions = dtViewTarget.Select(string.Format("MaDoiTuong={0}", row["MaDoiTuong"]));
                if (rowsOptions.Length <= 0)
                {
                    DataRow rvt = dtViewTarget.NewRow();
                    rvt["MaDoiTuong"] = row["MaDoiTuong"];
                    rvt["Code"] = row["MaDoiTuong"];
                    rvt["Ten"] = row["MaDoiTuong"];

                    dtViewTarget.Rows.Add(rvt);
                }
            }

            // From here on, both source tables are filtered per output row. The two views belong
            // to different tables, so setting one filter does not disturb the other.
            DataView dvTarget = dtTarget.DefaultView;
            DataView dvRevenue = dtRevenue.DefaultView;

            foreach (DataRow rvt in dtViewTarget.Rows)
            {
                long maDoiTuong = Common.Common.ParseLong(rvt["MaDoiTuong"] + "");

                dvTarget.RowFilter = "MaDoiTuong=" + rvt["MaDoiTuong"];

                for (int j = 0; j < dvTarget.Count; j++)
                {
                    int thang = Common.Common.ParseInt(dvTarget[j]["Thang"] + "");
                    if (thang > 0)
                    {
                        rvt["CT" + thang] = Common.Common.ParseDouble(dvTarget[j]["ChiTieu"] + "");
                    }
                }

                // AC columns are filled the same way from the Sale column, with the same
                // later-row-wins rule for repeated months.
                dvRevenue.RowFilter = "MaDoiTuong=" + rvt["MaDoiTuong"];

                for (int j = 0; j < dvRevenue.Count; j++)
                {
                    int thang = Common.Common.ParseInt(dvRevenue[j]["Thang"] + "");
                    if (thang > 0)
                    {
                        rvt["AC" + thang] = Common.Common.ParseDouble(dvRevenue[j]["Sale"] + "");
                    }
                }

                // A month whose CT is empty or zero is skipped, which avoids a division by zero
                // and leaves PCj as DBNull rather than a percentage.
                for (int j = 1; j <= 12; j++)
                {
                    if (Common.Common.ParseDouble(rvt["CT" + j] + "") == 0)
                        continue;
                    // The (int) cast truncates toward zero. AC 2 and CT 3 give 66.67, stored as
                    // "66%", and a ratio of -0.4 percent becomes "0%".
                    rvt["PC" + j] = (int)(Common.Common.ParseDouble(rvt["AC" + j] + "") / Common.Common.ParseDouble(rvt["CT" + j] + "") * 100) + "%";
                }

            }
            dvViewTarget.RowFilter = "";
            return dtViewTarget;
        }

        /// <summary>
        /// Builds a one-month scorecard per entity: this month's sales (ThisMonth) set against the
        /// month's target (ChiTieu) and against the average of earlier months in two windows (P3MA,
        /// P6MA), each ratio also written as a truncated percent string. Sales are requested from
        /// six months before thang through thang, crossing the year boundary when needed. Unlike
        /// SelectChiTieuVSDoanhThu, entities come only from dtOption, and sales for ids outside it
        /// are ignored.
        /// </summary>
        public static DataTable SelectDoanhThuThang(int nam, int thang, int loaiChiTieu, string code, string ten)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
new SqlParameter("@Nam" , nam),
new SqlParameter("@Thang" , thang),
new SqlParameter("@LoaiChiTieu" , loaiChiTieu),
new SqlParameter("@Code" , code),
new SqlParameter("@Ten" , ten),
};
            DataTable dtTarget = SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_SelectChiTieuThang", parameters).Tables[0];

            // Works out the start month six months back. Example: thang 8 gives iMonth 2 in year
            // nam. Thang 3 gives -3, which wraps to 9 in year nam - 1, and thang 6 gives 0, which
            // wraps to 12 of the previous year.
            int iMonth = thang - 6;
            int iYear = nam;
            if (iMonth <= 0)
            {
                iMonth = 12 + iMonth;
                iYear = nam - 1;
            }

            parameters = new SqlParameter[]{
                new SqlParameter("@Nam1" , iYear),
                new SqlParameter("@Thang1" , iMonth),
                new SqlParameter("@Nam2" , nam),
                new SqlParameter("@Thang2" , thang),
                new SqlParameter("@LoaiChiTieu" , loaiChiTieu),
                new SqlParameter("@Code" , code),
                new SqlParameter("@Ten" , ten),
            };
            // The CIF procedure receives the window start from above as @Nam1 and @Thang1, and the
            // report month as @Nam2 and @Thang2.
            DataTable dtRevenue = SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_DoanhThuThangCIF]", parameters).Tables[0];

            DataTable dtOption = null;
            if (loaiChiTieu == (int)LoaiChiTieu.MatHang)
            {
                dtOption = NhomMatHangBO.SelectTableByCondition(string.Format("Code like N'{0}%' AND TenNhomMH like N'%{1}%' And MaNhomMHCha=0",
                    SqlText(code), SqlText(ten)), "").Tables[0];
                dtOption.Columns["MaNhomMH"].ColumnName = "MaDoiTuong";
                dtOption.Columns["TenNhomMH"].ColumnName = "Ten";
            }
            else if (loaiChiTieu == (int)LoaiChiTieu.KhachHang)
            {
                dtOption = KhachHangBO.SelectTableByCondition(string.Format("K.Code like N'{0}%' AND K.TenKH like N'%{1}%'",
                    SqlText(code), SqlText(ten)), "").Tables[0];
                dtOption.Columns["MaKH"].ColumnName = "MaDoiTuong";
                dtOption.Columns["TenKH"].ColumnName = "Ten";
            }
            else
            {
                dtOption = TuyenBO.SelectTableByCondition(string.Format("T.TenTuyen like N'%{0}%'",
                    SqlText(ten)), "").Tables[0];
                dtOption.Columns["MaTuyen"].ColumnName = "MaDoiTuong";
                dtOption.Columns["TenTuyen"].ColumnName = "Ten";
                // Here Code is an expression column over Ten, so it follows Ten and cannot be
                // assigned. It is added after the rename so that the expression finds a column
                // named Ten.
                dtOption.Columns.Add("Code", typeof(string), "Ten");
            }


            DataTable dtViewTarget = new DataTable();
            dtViewTarget.Columns.Add("MaDoiTuong", typeof(long));
            dtViewTarget.Columns.Add("Code", typeof(string));
            dtViewTarget.Columns.Add("Ten", typeof(string));
            dtViewTarget.Columns.Add("ThisMonth", typeof(double));
            dtViewTarget.Columns.Add("ChiTieu", typeof(double));
            dtViewTarget.Columns.Add("PCThisMonth", typeof(string));
            dtViewTarget.Columns.Add("P6MA", typeof(double));
            dtViewTarget.Columns.Add("P3MA", typeof(double));
            dtViewTarget.Columns.Add("PCP6MA", typeof(string));
            dtViewTarget.Columns.Add("PCP3MA", typeof(string));

            DataView dvViewTarget = dtViewTarget.DefaultView;

            // Only dtOption rows produce output. A MaDoiTuong found only in the sales or target
            // tables gets no row here.
            foreach (DataRow row in dtOption.Rows)
            {
                DataRow rvt = dtViewTarget.NewRow();
                rvt["MaDoiTuong"] = row["MaDoiTuong"];
                rvt["Code"] = row["Code"];
                rvt["Ten"] = row["Ten"];

                dtViewTarget.Rows.Add(rvt);
            }

            DataView dvTarget = dtTarget.DefaultView;
            DataView dvRevenue = dtRevenue.DefaultView;

            // These are window bounds on the shifted month scale. With thang 3, thang3MA is 0 and
            // thang6MA is -3, values that previous-year months reach only after the shift in the
            // loop below.
            int thang3MA = thang - 3;

            int thang6MA = thang - 6;

            foreach (DataRow rvt in dtViewTarget.Rows)
            {
                long maDoiTuong = Common.Common.ParseLong(rvt["MaDoiTuong"] + "");

                double thisMonth = 0;
                double threeMA = 0;
                int count3 = 0;
                double sixMA = 0;
                int count6 = 0;

                dvRevenue.RowFilter = "MaDoiTuong=" + rvt["MaDoiTuong"];

                dvTarget.RowFilter = "MaDoiTuong=" + rvt["MaDoiTuong"];

                double revenueTarget = 0;

                // Only the first target row for the entity is read. With none, ChiTieu stays
                // DBNull and revenueTarget stays 0, which later suppresses PCThisMonth.
                if (dvTarget.Count > 0)
                {
                    revenueTarget = Common.Common.ParseDouble(dvTarget[0]["ChiTieu"] + "");
                    rvt["ChiTieu"] = revenueTarget;
                }

                for (int j = 0; j < dvRevenue.Count; j++)
                {
                    // Maps each sales month onto one scale ending at thang: any month above thang
                    // is treated as the previous year's and moved 12 lower. Example with thang 3:
                    // December becomes 0 and September becomes -3, while January to March keep 1
                    // to 3.
                    int thangRevenue = Common.Common.ParseInt(dvRevenue[j]["Thang"] + "");
                    if (thangRevenue > thang)
                        thangRevenue -= 12; // tháng của năm trước
                    double revenue = Common.Common.ParseDouble(dvRevenue[j]["Sale"] + "");

                    // The current month goes only into thisMonth, while earlier months can fall
                    // into both windows. With thang 3, months 0 to 2 (December to February) feed
                    // the three-month sum, and months -3 to 2 (September to February) feed the
                    // six-month sum.
                    if (thangRevenue == thang)
                    {
                        thisMonth += revenue;
                    }
                    else
                    {
                        if (thangRevenue >= thang3MA)
                        {
                            threeMA += revenue;
                            count3++;
                        }
                        if (thangRevenue >= thang6MA)
                        {
                            sixMA += revenue;
                            count6++;
                        }
                    }
                }
                // The averages divide by the number of sales rows counted, not by a fixed 3 or 6.
                // A month with no row lowers the divisor and a month with two rows raises it.
                // Example: rows of 90 and 60 in the three-month window give P3MA 75.
                if (count3 > 0)
                    threeMA = threeMA / count3;
                if (count6 > 0)
                    sixMA = sixMA / count6;
                rvt["ThisMonth"] = thisMonth;
                rvt["P3MA"] = threeMA;
                rvt["P6MA"] = sixMA;
                // Each percentage is written only when its divisor is non-zero, so an entity
                // without a target or without history keeps DBNull in that column. Example:
                // ThisMonth 120 against P3MA 80 gives 150, stored as "150%".
                if (revenueTarget != 0)
                    rvt["PCThisMonth"] = (int)(thisMonth / revenueTarget * 100) + "%";

                if (threeMA != 0)
                    rvt["PCP3MA"] = (int)(thisMonth / threeMA * 100) + "%";

                if (sixMA != 0)
                    rvt["PCP6MA"] = (int)(thisMonth / sixMA * 100) + "%";

            }
            dvViewTarget.RowFilter = "";
            return dtViewTarget;
        }

        /// <summary>
        /// Compares two years month by month per entity. NTi holds month i of year nam - 1, NNi
        /// holds month i of nam, and PCi holds their whole-percent ratio. Year-to-date sums go into
        /// NTYTD and NNYTD, with their ratio in PCYTD. Both years come from one call to the CIF
        /// procedure, so its result has to carry a Nam column for the per-year filters.
        /// </summary>
        public static DataTable SelectDoanhThuNamTruoc(int nam, int loaiChiTieu, string code, string ten)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
new SqlParameter("@Nam1" , nam - 1),
new SqlParameter("@Nam2" , nam),
new SqlParameter("@LoaiChiTieu" , loaiChiTieu),
new SqlParameter("@Code" , code),
new SqlParameter("@Ten" , ten),
};
            // Both years are requested in one call, the previous year as @Nam1 and nam as @Nam2,
            // and are told apart later by the Nam column.
            DataTable dtRevenue = SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_DoanhThuNamCIF]", parameters).Tables[0];

            DataTable dtOption = null;
            if (loaiChiTieu == (int)LoaiChiTieu.MatHang)
            {
                dtOption = NhomMatHangBO.SelectTableByCondition(string.Format("Code like N'{0}%' AND TenNhomMH like N'%{1}%' And MaNhomMHCha=0",
                    SqlText(code), SqlText(ten)), "").Tables[0];
                dtOption.Columns["MaNhomMH"].ColumnName = "MaDoiTuong";
                dtOption.Columns["TenNhomMH"].ColumnName = "Ten";
            }
            else if (loaiChiTieu == (int)LoaiChiTieu.KhachHang)
            {
                dtOption = KhachHangBO.SelectTableByCondition(string.Format("K.Code like N'{0}%' AND K.TenKH like N'%{1}%'",
                    SqlText(code), SqlText(ten)), "").Tables[0];
                dtOption.Columns["MaKH"].ColumnName = "MaDoiTuong";
                dtOption.Columns["TenKH"].ColumnName = "Ten";
            }
            else
            {
                dtOption = TuyenBO.SelectTableByCondition(string.Format("T.TenTuyen like N'%{0}%'",
                    SqlText(ten)), "").Tables[0];
                dtOption.Columns["MaTuyen"].ColumnName = "MaDoiTuong";
                dtOption.Columns["TenTuyen"].ColumnName = "Ten";
                // As in SelectDoanhThuThang, Code is an expression column over Ten, added after
                // the rename so that the expression resolves.
                dtOption.Columns.Add("Code", typeof(string), "Ten");
            }


            DataTable dtViewTarget = new DataTable();
            dtViewTarget.Columns.Add("MaDoiTuong", typeof(long));
            dtViewTarget.Columns.Add("Code", typeof(string));
            dtViewTarget.Columns.Add("Ten", typeof(string));
            for (int i = 1; i <= 12; i++)
            {
                dtViewTarget.Columns.Add("NT" + i, typeof(double));
                dtViewTarget.Columns.Add("NN" + i, typeof(double));
                dtViewTarget.Columns.Add("PC" + i, typeof(string));
            }
            dtViewTarget.Columns.Add("NTYTD", typeof(double));
            dtViewTarget.Columns.Add("NNYTD", typeof(double));
            dtViewTarget.Columns.Add("PCYTD", typeof(string));

            DataView dvViewTarget = dtViewTarget.DefaultView;

            foreach (DataRow row in dtOption.Rows)
            {
                DataRow rvt = dtViewTarget.NewRow();
                rvt["MaDoiTuong"] = row["MaDoiTuong"];
                rvt["Code"] = row["Code"];
                rvt["Ten"] = row["Ten"];

                dtViewTarget.Rows.Add(rvt);
            }

            DataView dvRevenue = dtRevenue.DefaultView;

            // The year-to-date cut-off is the current month of the local clock when nam is the
            // current year, and 12 otherwise. Example: called in April for the current year, both
            // YTD sums take months 1 to 4, while the monthly columns still show every month
            // present.
            int thangMax = 12;
            if (DateTime.Now.Year == nam)
                thangMax = DateTime.Now.Month;

            foreach (DataRow rvt in dtViewTarget.Rows)
            {
                long maDoiTuong = Common.Common.ParseLong(rvt["MaDoiTuong"] + "");

                double totalLastYTD = 0;

                // One view serves both years. The filter combines MaDoiTuong and Nam and is
                // replaced before the second year is read.
                dvRevenue.RowFilter = "MaDoiTuong=" + rvt["MaDoiTuong"] + " AND Nam=" + (nam - 1);
                for (int j = 0; j < dvRevenue.Count; j++)
                {
                    int thang = Common.Common.ParseInt(dvRevenue[j]["Thang"] + "");
                    if (thang > 0)
                    {
                        // Monthly cells are overwritten per row, so a repeated month keeps its
                        // last value, while the YTD sum adds every qualifying row.
                        rvt["NT" + thang] = Common.Common.ParseDouble(dvRevenue[j]["Sale"] + "");

                        if (thang <= thangMax)
                            totalLastYTD += Common.Common.ParseDouble(dvRevenue[j]["Sale"] + "");
                    }
                }
                rvt["NTYTD"] = totalLastYTD;

                double totalCurrYTD = 0;

                dvRevenue.RowFilter = "MaDoiTuong=" + rvt["MaDoiTuong"] + " AND Nam=" + nam;
                for (int j = 0; j < dvRevenue.Count; j++)
                {
                    int thang = Common.Common.ParseInt(dvRevenue[j]["Thang"] + "");
                    if (thang > 0)
                    {
                        rvt["NN" + thang] = Common.Common.ParseDouble(dvRevenue[j]["Sale"] + "");

                        if (thang <= thangMax)
                            totalCurrYTD += Common.Common.ParseDouble(dvRevenue[j]["Sale"] + "");
                    }
                }
                rvt["NNYTD"] = totalCurrYTD;

                // As in the target report, a zero or empty previous-year month is skipped and its
                // PC cell stays DBNull. Example: NT5 400 and NN5 500 give "125%".
                for (int j = 1; j <= 12; j++)
                {
                    if (Common.Common.ParseDouble(rvt["NT" + j] + "") == 0)
                        continue;
                    rvt["PC" + j] = (int)(Common.Common.ParseDouble(rvt["NN" + j] + "") / Common.Common.ParseDouble(rvt["NT" + j] + "") * 100) + "%";
                }


                // PCYTD stays DBNull when the previous year's YTD sum is zero.
                if (totalLastYTD != 0)
                    rvt["PCYTD"] = (int)(totalCurrYTD / totalLastYTD * 100) + "%";
            }
            dvViewTarget.RowFilter = "";
            return dtViewTarget;
        }

        /// <summary>
        /// Quarterly form of SelectDoanhThuNamTruoc. The data and YTD rules are the same, but month
        /// values are summed into four quarter columns, NT1 to NT4 and NN1 to NN4, with PC1 to PC4
        /// as their ratios.
        /// </summary>
        public static DataTable SelectDoanhThuQuyNamTruoc(int nam, int loaiChiTieu, string code, string ten)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
new SqlParameter("@Nam1" , nam - 1),
new SqlParameter("@Nam2" , nam),
new SqlParameter("@LoaiChiTieu" , loaiChiTieu),
new SqlParameter("@Code" , code),
new SqlParameter("@Ten" , ten),
};
            DataTable dtRevenue = SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_DoanhThuNamCIF]", parameters).Tables[0];

            DataTable dtOption = null;
            if (loaiChiTieu == (int)LoaiChiTieu.MatHang)
            {
                dtOption = NhomMatHangBO.SelectTableByCondition(string.Format("Code like N'{0}%' AND TenNhomMH like N'%{1}%' And MaNhomMHCha=0",
                    SqlText(code), SqlText(ten)), "").Tables[0];
                dtOption.Columns["MaNhomMH"].ColumnName = "MaDoiTuong";
                dtOption.Columns["TenNhomMH"].ColumnName = "Ten";
            }
            else if (loaiChiTieu == (int)LoaiChiTieu.KhachHang)
            {
                dtOption = KhachHangBO.SelectTableByCondition(string.Format("K.Code like N'{0}%' AND K.TenKH like N'%{1}%'",
                    SqlText(code), SqlText(ten)), "").Tables[0];
                dtOption.Columns["MaKH"].ColumnName = "MaDoiTuong";
                dtOption.Columns["TenKH"].ColumnName = "Ten";
            }
            else
            {
                dtOption = TuyenBO.SelectTableByCondition(string.Format("T.TenTuyen like N'%{0}%'",
                    SqlText(ten)), "").Tables[0];
                dtOption.Columns["MaTuyen"].ColumnName = "MaDoiTuong";
                dtOption.Columns["TenTuyen"].ColumnName = "Ten";
                dtOption.Columns.Add("Code", typeof(string), "Ten");
            }


            DataTable dtViewTarget = new DataTable();
            dtViewTarget.Columns.Add("MaDoiTuong", typeof(long));
            dtViewTarget.Columns.Add("Code", typeof(string));
            dtViewTarget.Columns.Add("Ten", typeof(string));
            for (int i = 1; i <= 4; i++)
            {
                dtViewTarget.Columns.Add("NT" + i, typeof(double));
                dtViewTarget.Columns.Add("NN" + i, typeof(double));
                dtViewTarget.Columns.Add("PC" + i, typeof(string));
            }
            dtViewTarget.Columns.Add("NTYTD", typeof(double));
            dtViewTarget.Columns.Add("NNYTD", typeof(double));
            dtViewTarget.Columns.Add("PCYTD", typeof(string));

            DataView dvViewTarget = dtViewTarget.DefaultView;

            foreach (DataRow row in dtOption.Rows)
            {
                DataRow rvt = dtViewTarget.NewRow();
                rvt["MaDoiTuong"] = row["MaDoiTuong"];
                rvt["Code"] = row["Code"];
                rvt["Ten"] = row["Ten"];

                dtViewTarget.Rows.Add(rvt);
            }

            DataView dvRevenue = dtRevenue.DefaultView;

            int thangMax = 12;
            if (DateTime.Now.Year == nam)
                thangMax = DateTime.Now.Month;

            foreach (DataRow rvt in dtViewTarget.Rows)
            {
                long maDoiTuong = Common.Common.ParseLong(rvt["MaDoiTuong"] + "");

                double totalLastYTD = 0;

                int quy;
                dvRevenue.RowFilter = "MaDoiTuong=" + rvt["MaDoiTuong"] + " AND Nam=" + (nam - 1);
                for (int j = 0; j < dvRevenue.Count; j++)
                {
                    int thang = Common.Common.ParseInt(dvRevenue[j]["Thang"] + "");
                    // Integer division maps months to quarters: months 1 to 3 give quarter 1, 4 to
                    // 6 give 2, 7 to 9 give 3, and 10 to 12 give 4. For example, month 8 gives (8
                    // - 1) / 3 + 1 = 3.
                    quy = (thang - 1) / 3 + 1;
                    if (quy > 0)
                    {
                        // Adds to the cell instead of assigning, since up to three months share
                        // one quarter cell. The cell is read back through the same
                        // string-and-ParseDouble route used for the sales value.
                        rvt["NT" + quy] = Common.Common.ParseDouble(rvt["NT" + quy] + "") + Common.Common.ParseDouble(dvRevenue[j]["Sale"] + "");

                        // The YTD cut-off compares months, not quarters. A partly elapsed quarter
                        // counts toward the YTD sums only up to thangMax, while its quarter column
                        // holds every month present.
                        if (thang <= thangMax)
                        {
                            totalLastYTD += Common.Common.ParseDouble(dvRevenue[j]["Sale"] + "");
                        }
                    }
                }
                rvt["NTYTD"] = totalLastYTD;

                double totalCurrYTD = 0;

                dvRevenue.RowFilter = "MaDoiTuong=" + rvt["MaDoiTuong"] + " AND Nam=" + nam;
                for (int j = 0; j < dvRevenue.Count; j++)
                {
                    int thang = Common.Common.ParseInt(dvRevenue[j]["Thang"] + "");
                    quy = (thang - 1) / 3 + 1;
                    if (quy > 0)
                    {
                        rvt["NN" + quy] = Common.Common.ParseDouble(rvt["NN" + quy] + "") + Common.Common.ParseDouble(dvRevenue[j]["Sale"] + "");

                        if (thang <= thangMax)
                            totalCurrYTD += Common.Common.ParseDouble(dvRevenue[j]["Sale"] + "");
                    }
                }
                rvt["NNYTD"] = totalCurrYTD;

                for (int j = 1; j <= 4; j++)
                {
                    if (Common.Common.ParseDouble(rvt["NT" + j] + "") == 0)
                        continue;
                    rvt["PC" + j] = (int)(Common.Common.ParseDouble(rvt["NN" + j] + "") / Common.Common.ParseDouble(rvt["NT" + j] + "") * 100) + "%";
                }


                if (totalLastYTD != 0)
                    rvt["PCYTD"] = (int)(totalCurrYTD / totalLastYTD * 100) + "%";
            }
            dvViewTarget.RowFilter = "";
            return dtViewTarget;
        }

        /// <summary>
        /// Labels item rows with their group ancestry. It fetches the child groups of maNhomMH and
        /// adds Total and Cap4 to Cap1 columns to both that table and dtMH. It then writes each
        /// group's path from GetChuoiCap, looked up in dtAllNhomMH, into the Cap columns, and
        /// copies them onto every dtMH row whose MaNhomMH matches. dtMH is changed in place and
        /// must not already have any of these columns, because Columns.Add throws
        /// DuplicateNameException. Total is added but not filled here.
        /// </summary>
        public static void AddNhomMH(DataTable dtMH, DataTable dtAllNhomMH, int maNhomMH)
        {
            DataSet ds = SelectAllNhomMHCon(maNhomMH);
            DataTable dtNhomMH = ds.Tables[0];
            DataView dv = dtNhomMH.DefaultView;
            dtNhomMH.Columns.Add("Total", typeof(string));
            dtNhomMH.Columns.Add("Cap4", typeof(string));
            dtNhomMH.Columns.Add("Cap3", typeof(string));
            dtNhomMH.Columns.Add("Cap2", typeof(string));
            dtNhomMH.Columns.Add("Cap1", typeof(string));

            string strCapPhanCap;
            string[] strCaps;
            foreach (DataRow row in dtNhomMH.Rows)
            {
                strCapPhanCap = GetChuoiCap(row, dtAllNhomMH);
                strCaps = strCapPhanCap.Split(';');
                // Paths fill from Cap4 downward. Four parts map the root to Cap4 and the leaf to
                // Cap1, three parts fill Cap4 to Cap2, and two fill Cap4 and Cap3. Example:
                // "A;B;C" gives Cap4 A, Cap3 B and Cap2 C, and leaves Cap1 empty. A single-part
                // path, or one with more than four parts, writes nothing.
                if (strCaps.Length == 4)
                {
                    for (int i = 0; i < strCaps.Length; i++)
                        row["Cap" + (4 - i)] = strCaps[i];
                }
                else if (strCaps.Length == 3)
                {
                    row["Cap4"] = strCaps[0];
                    row["Cap3"] = strCaps[1];
                    row["Cap2"] = strCaps[2];
                }
                else if (strCaps.Length == 2)
                {
                    row["Cap4"] = strCaps[0];
                    row["Cap3"] = strCaps[1];
                }
            }
            dtMH.Columns.Add("Total", typeof(string));
            dtMH.Columns.Add("Cap4", typeof(string));
            dtMH.Columns.Add("Cap3", typeof(string));
            dtMH.Columns.Add("Cap2", typeof(string));
            dtMH.Columns.Add("Cap1", typeof(string));
            foreach (DataRow row in dtMH.Rows)
            {
                // ParseInt on the stringified value accepts MaNhomMH of any numeric type here,
                // unlike the unbox in SelectNhomMHMHs.
                int nhomMH = Common.Common.ParseInt(row["MaNhomMH"] + "");
                dv.RowFilter = "MaNhomMH=" + nhomMH;
                if (dv.Count > 0)
                {
                    row["Cap4"] = dv[0]["Cap4"];
                    row["Cap3"] = dv[0]["Cap3"];
                    row["Cap2"] = dv[0]["Cap2"];
                    row["Cap1"] = dv[0]["Cap1"];
                }
            }
        }

        /// <summary>
        /// Builds a group's ancestry string as "Code - TenNhomMH" pieces joined by ';', root first,
        /// by finding the parent row in dt and recursing. A parent id of 0, empty or DBNull ends
        /// the walk. So does a parent id with no row in dt, which makes the current row the start
        /// of the path. Example: group C under B under root A yields "A - a;B - b;C - c". The walk
        /// ends only at one of those stop cases, so the parent links in dt must not form a loop.
        /// </summary>
        private static string GetChuoiCap(DataRow rowNhomMH, DataTable dt)
        {
            DataView dv = dt.DefaultView;
            if (((rowNhomMH["MaNhomMHCha"] + "") == "0" || (rowNhomMH["MaNhomMHCha"] + "") == ""))
            {
                return rowNhomMH["Code"] + " - " + rowNhomMH["TenNhomMH"];
            }
            // Sets dt.DefaultView.RowFilter as a side effect, so any caller holding that view sees
            // the last parent filter. dv[0].Row is taken before the recursive call filters the
            // same view again, which is why the row, not the view, is passed down.
            dv.RowFilter = "MaNhomMH=" + rowNhomMH["MaNhomMHCha"];
            if (dv.Count > 0)
            {
                return GetChuoiCap(dv[0].Row, dt) + ";" + rowNhomMH["Code"] + " - " + rowNhomMH["TenNhomMH"];
            }
            else
            {
                return rowNhomMH["Code"] + " - " + rowNhomMH["TenNhomMH"];
            }
        }

        /// <summary>
        /// thang is passed as a string, in whatever format usp_Ex_CanDoi_Select expects.
        /// </summary>
        public static DataSet CanDoi_Select(string thang)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
new SqlParameter("@Thang" , thang),
};
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_Ex_CanDoi_Select", parameters);
        }

        public static DataSet CanDoi_SelectChiTiet(string thang, string matk, string tenTKCT)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
new SqlParameter("@Thang" , thang),
new SqlParameter("@MaTK" , matk),
new SqlParameter("@TenTKCT" , tenTKCT),
};
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_Ex_CanDoi_SelectChiTiet", parameters);
        }

        public static DataSet CanDoi_PhieuBHThu(DateTime ngay)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Ngay", ngay)
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_PhieuBHThu", parameters);
        }

        /// <summary>
        /// whereCodition and order go in as parameter values, not as SQL text of this command; how
        /// they are applied is decided inside the procedure.
        /// </summary>
        public static DataSet CanDoi_CTMuaHang(DateTime ngay, string whereCodition, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Ngay", ngay),
            new SqlParameter("@WhereCondition",whereCodition),
            new SqlParameter("@OrderByExpression",order),
        };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_CTMuaHang", parameters);
        }

        public static DataSet Report_DoanhThuMH(string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuMatHang", parameters);
        }

        /// <summary>
        /// mode and numOfPeriods are forwarded without checks, so any range rule for them lives in
        /// the procedure.
        /// </summary>
        public static DataSet Report_DoanhThuMHTheoKy(int mode, int numOfPeriods, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Mode",mode),
            new SqlParameter("@NumOfPeriods",numOfPeriods),
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuMHTheoKy", parameters);
        }

        public static DataSet Report_DoanhThuKHTheoKy(int mode, int numOfPeriods, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                        new SqlParameter("@Mode",mode),
            new SqlParameter("@NumOfPeriods",numOfPeriods),
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuKHTheoKy", parameters);
        }

        public static DataSet Report_DoanhThuTuyenTheoKy(int mode, int numOfPeriods, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Mode",mode),
            new SqlParameter("@NumOfPeriods",numOfPeriods),
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuTuyenTheoKy", parameters);
        }

        /// <summary>
        /// Rolls up DoanhThu recursively. For every returned row, the method calls itself with that
        /// row's MaNhomMH and adds the DoanhThu of all rows that call returns, which have already
        /// been rolled up the same way. The recursion stops where a call returns no rows and costs
        /// one database round trip per row at every level. Example: row 2 holds 10, its call
        /// returns row 4 holding 7, and row 4's call returns nothing, so row 2 ends at 17.
        /// </summary>
        public static DataSet Report_DoanhThuNhomMH(long maNhomMH, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@MaNhomMH",maNhomMH),
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuNhomMH", parameters);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                long maNhomMHCon = long.Parse(row["MaNhomMH"].ToString());
                // The child call runs before the row's own value is read. If a call returned a row
                // with the same MaNhomMH it was called with, the recursion would not end.
                DataSet dsCon = Report_DoanhThuNhomMH(maNhomMHCon, where, order);
                // The (double) unbox needs DoanhThu to come back as non-null SQL float, in this
                // table and in the child tables.
                double revenue = (double)row["DoanhThu"];

                foreach (DataRow rowCon in dsCon.Tables[0].Rows)
                {
                    revenue += (double)rowCon["DoanhThu"];
                }
                row["DoanhThu"] = revenue;
            }

            return ds;
        }

        /// <summary>
        /// The same roll-up as Report_DoanhThuNhomMH, applied to DoanhThu, DoanhThuBan and
        /// DoanhThuStandard at once. All three have to come back as non-null SQL float for the
        /// casts.
        /// </summary>
        public static DataSet Report_DoanhThuNhomMHCIF(long maNhomMH, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@MaNhomMH",maNhomMH),
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuNhomMHCIF", parameters);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                long maNhomMHCon = long.Parse(row["MaNhomMH"].ToString());
                DataSet dsCon = Report_DoanhThuNhomMHCIF(maNhomMHCon, where, order);
                double doanhthu = (double)row["DoanhThu"];
                double doanhthuban = (double)row["DoanhThuBan"];
                double dtstd = (double)row["DoanhThuStandard"];

                foreach (DataRow rowCon in dsCon.Tables[0].Rows)
                {
                    doanhthu += (double)rowCon["DoanhThu"];
                    doanhthuban += (double)rowCon["DoanhThuBan"];
                    dtstd += (double)rowCon["DoanhThuStandard"];
                }
                row["DoanhThu"] = doanhthu;
                row["DoanhThuBan"] = doanhthuban;
                row["DoanhThuStandard"] = dtstd;
            }

            return ds;
        }

        /// <summary>
        /// Month-split roll-up. Rows are per MaNhomMH and Thang, so a group appears once per month.
        /// The recursive call runs once per distinct group, and each row it returns is added into
        /// the row of ds with the same group and Thang. Child months with no matching row in ds are
        /// dropped, and only DoanhThu and SLBan are rolled up. Example: a group with January 50,
        /// whose call returns January rows of 20 and 5, ends at 75.
        /// </summary>
        public static DataSet Report_DoanhThuNhomMHCIFTrongNam(long maNhomMH, string nam, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@MaNhomMH",maNhomMH),
            new SqlParameter("@Nam",nam),
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuNhomMHCIFTrongNam", parameters);

            List<long> nhomMHs = new List<long>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                long maNhomMHCon = long.Parse(row["MaNhomMH"].ToString());
                // Without this check, a group listed for several months would have its child rows
                // added once per listing, multiplying the totals.
                if (nhomMHs.IndexOf(maNhomMHCon) < 0)
                {
                    nhomMHs.Add(maNhomMHCon);
                    DataSet dsCon = Report_DoanhThuNhomMHCIFTrongNam(maNhomMHCon, nam, where, order);
                    foreach (DataRow rowCon in dsCon.Tables[0].Rows)
                    {
                        string thang = rowCon["Thang"].ToString();
                        double doanhthu = (double)rowCon["DoanhThu"];
                        double soluongban = (double)rowCon["SLBan"];

                        // Thang is matched as the quoted text taken from the child row's ToString.
                        // Only the first matching row receives the child's values.
                        DataRow[] rowMH = ds.Tables[0].Select(string.Format("MaNhomMH={0} AND Thang='{1}'", maNhomMHCon, thang));
                        if (rowMH.Length > 0)
                        {
                            rowMH[0]["DoanhThu"] = (double)rowMH[0]["DoanhThu"] + doanhthu;
                            rowMH[0]["SLBan"] = (double)rowMH[0]["SLBan"] + soluongban;
                        }
                    }
                }
            }


            return ds;
        }

        public static DataSet Report_DoanhThuMHCIF(string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuMatHangCIF", parameters);
        }

        public static DataSet Report_DoanhThuMHCIFTrongNam(string nam, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Nam",nam),
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuMatHangCIFTrongNam", parameters);
        }

        public static DataSet Report_DoanhThuKH(string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuKhachHang", parameters);
        }

        public static DataSet Report_DoanhThuKHCIFTrongNam(string nam, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Nam",nam),
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuKHCIFTrongNam", parameters);
        }

        public static DataSet Report_DoanhThuKHCIF(string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuKhachHangCIF", parameters);
        }

        public static DataSet Report_DoanhThuTuyen(string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuTuyen", parameters);
        }

        public static DataSet Report_DoanhThuTuyenCIF(string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuTuyenCIF", parameters);
        }

        public static DataSet Report_DoanhThuTuyenCIFTrongNam(string nam, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Nam",nam),
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_DoanhThuTuyenCIFTrongNam", parameters);
        }

        public static DataSet Report_CongNo(string thang, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Thang", thang),            
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_CongNo", parameters);
        }

        public static DataSet Report_CongNoTuyen(string thang, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Thang", thang),            
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_CongNoTuyen", parameters);
        }

        /// <summary>
        /// All four filters are passed even when empty, and the procedure decides how an empty
        /// value filters.
        /// </summary>
        public static DataSet Report_TuoiNo(int maNhomKH, string code, string tenKH, string tenTuyen)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@MaNhomKH", maNhomKH),            
            new SqlParameter("@Code",code),
            new SqlParameter("@TenKH",tenKH),
            new SqlParameter("@TenTuyen",tenTuyen),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_TuoiNo", parameters);
        }

        /// <summary>
        /// whereNhomMH and whereSLDat are passed as parameter values, and congThuc is forwarded as
        /// an int without any check here.
        /// </summary>
        public static DataSet SaleForecast(string whereNhomMH, string whereSLDat, string code, string tenMH, int congThuc)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@WhereNhomMH", whereNhomMH),
            new SqlParameter("@WhereSLDat", whereSLDat),
            new SqlParameter("@Code", code),
            new SqlParameter("@TenMH", tenMH), 
            new SqlParameter("@CongThuc", congThuc),                        
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_Forecast", parameters);
        }

        public static DataSet Report_TuoiNoTuyen(string tenTuyen)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@TenTuyen",tenTuyen),
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_TuoiNoTuyen", parameters);
        }

        public static DataSet Report_ChiTietBanHang(string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_ChiTietBanHang", parameters);
        }

        public static DataSet Report_NhapHang(string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_BaoCaoNhapHang", parameters);
        }

        public static DataSet Report_ChiTietBanHangCIF(string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_ChiTietBanHangCIF", parameters);
        }

        public static DataSet Report_ChiTietBanHangTheoKy(int nbOfPeriods, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@NumOfPeriods",nbOfPeriods),
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_ChiTietBanHangTheoKy", parameters);
        }

        public static DataSet Report_TonKho(DateTime tu, DateTime den, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Tu",tu),
            new SqlParameter("@Den",den),
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_Report_TonKho", parameters);
        }

        public static DataSet DongKho(DateTime ngay, DateTime tu, DateTime den)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@Ngay",ngay),
                new SqlParameter("@Tu",tu), 
                new SqlParameter("@Den", den),};
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "usp_extend_UpdateLichSuTonKhoTheoThang", parameters);
        }

        public static DataSet XemLichSuTonKhoTheoThang(DateTime tu, DateTime den, string where, string order)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Tu",tu),
            new SqlParameter("@Den",den),
            new SqlParameter("@WhereCondition",where),
            new SqlParameter("@OrderByExpression",order),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_XemLichSuTonKhoTheoThang]", parameters);
        }

        public static DataSet XemTheKho(long maMH, int maKho, DateTime tu, DateTime den)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@MaMH",maMH),
            new SqlParameter("@MaKho",maKho),
            new SqlParameter("@Tu",tu),
            new SqlParameter("@Den",den),            
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_XemTheKho]", parameters);
        }

        /// <summary>
        /// Builds the full name of a customer group, root first and joined by " - ". It loads each
        /// parent with NhomKhachHangBO.GetNhomKhachHang and recurses until MaNhomKHCha is 0.
        /// Example: C under B under root A gives "A - B - C". One database lookup is made per
        /// ancestor, so parent ids that loop would never reach 0. If an ancestor's name is empty,
        /// the next name starts the string without a leading separator.
        /// </summary>
        public static string GetFullNhomKH(NhomKhachHangEntity nhomKH)
        {
            string result = "";
            if (nhomKH.MaNhomKHCha != 0)
            {
                NhomKhachHangEntity parent = NhomKhachHangBO.GetNhomKhachHang(nhomKH.MaNhomKHCha);
                result = GetFullNhomKH(parent);
            }
            if (result == "") result = nhomKH.TenNhomKH;
            else result += " - " + nhomKH.TenNhomKH;
            return result;
        }

        /// <summary>
        /// The same walk for item groups, through NhomMatHangBO.GetNhomMatHang. Levels are
        /// separated by " - ", not the ';' that GetChuoiCap uses.
        /// </summary>
        public static string GetFullNhomMH(NhomMatHangEntity nhomMH)
        {
            string result = "";
            if (nhomMH.MaNhomMHCha != 0)
            {
                NhomMatHangEntity parent = NhomMatHangBO.GetNhomMatHang(nhomMH.MaNhomMHCha);
                result = GetFullNhomMH(parent);
            }
            if (result == "") result = nhomMH.TenNhomMH;
            else result += " - " + nhomMH.TenNhomMH;
            return result;
        }

        /// <summary>
        /// Evaluates the scalar function fun_GetCodePhieu in a text command and returns its value
        /// as a string. A DBNull result stringifies to "", so callers test for an empty string
        /// rather than null. A result with no row would throw on Rows[0].
        /// </summary>
        public static string GetCodePhieu(int maLoaiPhieu, DateTime ngay)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@MaLoaiPhieu",maLoaiPhieu),
                    new SqlParameter("@Ngay",ngay)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.fun_GetCodePhieu(@MaLoaiPhieu,@Ngay) Code", parameters);
            if (ds.Tables[0].Rows[0]["Code"].ToString() == "") return "";
            return ds.Tables[0].Rows[0]["Code"].ToString();
        }

        /// <summary>
        /// Same pattern as GetCodePhieu, with the warehouse id as the second function argument.
        /// </summary>
        public static string GetCodePhieuBH(DateTime ngay, int maKho)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@Ngay",ngay),
                    new SqlParameter("@MaKho",maKho)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.fun_GetCodePhieuBH(@Ngay, @MaKho) Code", parameters);
            if (ds.Tables[0].Rows[0]["Code"].ToString() == "") return "";
            return ds.Tables[0].Rows[0]["Code"].ToString();
        }

        public static string GetCodePhieuXuat(DateTime ngay)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@Ngay",ngay)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.fun_GetCodePhieuXuat(@Ngay) Code", parameters);
            if (ds.Tables[0].Rows[0]["Code"].ToString() == "") return "";
            return ds.Tables[0].Rows[0]["Code"].ToString();
        }

        /// <summary>
        /// A DBNull result gives 0. Any other value is unboxed as double, so the function has to
        /// return SQL float.
        /// </summary>
        public static double BHConNo(long maPhieuBH)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@MaPhieuBH",maPhieuBH)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.fun_BHConNo(@MaPhieuBH) No", parameters);
            if (ds.Tables[0].Rows[0]["No"].ToString() == "") return 0;
            return (double)ds.Tables[0].Rows[0]["No"];
        }

        /// <summary>
        /// Returns every ConfigPhieuBanHang row for the warehouse, which can be none or several.
        /// GetConfigurationPhieuBH looks up the same table by MaND instead and keeps only the first
        /// row.
        /// </summary>
        public static DataSet GetNguoiDungFromKho(int maKho)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@MaKho",maKho)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select MaND, MaTienTe from ConfigPhieuBanHang where MaKho=@MaKho", parameters);
            return ds;
        }

        /// <summary>
        /// Same null-to-0 and SQL float rules as BHConNo.
        /// </summary>
        public static double GetDuDKBanHang(DateTime ngay, int maTienTe)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@Ngay",ngay),
                    new SqlParameter("@MaTienTe",maTienTe)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "select dbo.fun_GetDuDKBanHang(@Ngay, @MaTienTe) DUDK", parameters);
            if (ds.Tables[0].Rows[0]["DUDK"].ToString() == "") return 0;
            return (double)ds.Tables[0].Rows[0]["DUDK"];
        }

        /// <summary>
        /// Builds an in-memory table of three VAT choices, 0, 5 and 10, each with a display text
        /// and a numeric percent value. No database call is made, and each call returns a new
        /// table.
        /// </summary>
        public static DataTable VATTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("TenVAT", typeof(string));
            dt.Columns.Add("VAT", typeof(double));
            DataRow dr = dt.NewRow();
            dr["TenVAT"] = "0%";
            dr["VAT"] = 0;
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr["TenVAT"] = "5%";
            dr["VAT"] = 5;
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr["TenVAT"] = "10%";
            dr["VAT"] = 10;
            dt.Rows.Add(dr);

            return dt;
        }

        /// <summary>
        /// Takes the highest existing code from fun_GetMaxCodeKH and returns the next one. Every
        /// digit in that code, wherever it sits, is joined into one number and incremented, and the
        /// text before the first digit is kept as the prefix. Example: "KH0099" gives digits
        /// "0099", number 100 and result "KH100", losing the leading zeros; "A1B2" gives "A13".
        /// With no digit at all, pos stays -1 and Math.Max makes the prefix empty.
        /// </summary>
        public static string GetNewCodeKH(string code)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@Code",code)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.fun_GetMaxCodeKH(@Code)", parameters);
            string maxCode = ds.Tables[0].Rows[0][0].ToString();

            string phanso = "";
            int pos = -1;
            for (int i = 0; i < maxCode.Length; i++)
            {
                if (maxCode[i] >= '0' && maxCode[i] <= '9')
                {
                    phanso += maxCode[i];
                    if (pos == -1) pos = i;
                }
            }
            int maxNumber = Common.Common.ParseInt(phanso) + 1;
            string result = maxCode.Substring(0, Math.Max(pos, 0)) + maxNumber;
            return result;
        }

        /// <summary>
        /// Unlike GetNewCodeKH, returns the function's value as text without incrementing it;
        /// DBNull becomes "".
        /// </summary>
        public static string GetCodeMH(string code)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@Code",code)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.fun_GetCodeMH(@Code)", parameters);
            string maxCode = ds.Tables[0].Rows[0][0].ToString();
            return maxCode;
        }

        /// <summary>
        /// The scalar result is stringified and parsed with ParseDouble. The overload below adds
        /// the warehouse id and calls a different function.
        /// </summary>
        public static double GetTonKho(long maMH)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@MaMH",maMH)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.fun_GetTonKho(@MaMH)", parameters);
            double tonKho = BRAMETO.Common.Common.ParseDouble(ds.Tables[0].Rows[0][0].ToString());
            return tonKho;
        }
        public static double GetTonKho(long maMH, int maKho)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@MaMH",maMH),
                    new SqlParameter("@MaKho", maKho)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.fun_GetTonKhoOfKho(@MaMH, @MaKho)", parameters);
            double tonKho = BRAMETO.Common.Common.ParseDouble(ds.Tables[0].Rows[0][0].ToString());
            return tonKho;
        }

        /// <summary>
        /// Rate for the current local date and time. Any result not above 0 becomes 1, so callers
        /// get a positive divisor.
        /// </summary>
        public static double GetTyGia()
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@Ngay",DateTime.Now)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.[fun_GetTyGia](@Ngay)", parameters);
            double tyGia = BRAMETO.Common.Common.ParseDouble(ds.Tables[0].Rows[0][0].ToString());
            tyGia = tyGia > 0 ? tyGia : 1;
            return tyGia;
        }

        /// <summary>
        /// Falls back in two steps. A rate not above 0 for ngay is replaced by the current rate
        /// from GetTyGia(), which itself falls back to 1. Example: no rate for ngay and 24000 for
        /// now gives 24000; neither gives 1.
        /// </summary>
        public static double GetTyGia(DateTime ngay)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@Ngay",ngay)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.[fun_GetTyGia](@Ngay)", parameters);
            double tyGia = BRAMETO.Common.Common.ParseDouble(ds.Tables[0].Rows[0][0].ToString());
            tyGia = tyGia > 0 ? tyGia : GetTyGia();
            return tyGia;
        }

        public static double GetNoUSDKH(long maKH)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@MaKH",maKH)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.[fun_GetNoUSDKH](@MaKH)", parameters);
            double noUSD = BRAMETO.Common.Common.ParseDouble(ds.Tables[0].Rows[0][0].ToString());
            return noUSD;
        }

        /// <summary>
        /// Loads a PhieuBanHang header and its detail rows and saves them again through
        /// PhieuBanHangBO.SaveFullPhieuBanHang. The details are wrapped one per row in a DataTable
        /// column named Object, and an empty list is passed as the third argument. Any exception
        /// from loading or saving is caught and reported only as false, so the caller does not
        /// learn the cause.
        /// </summary>
        public static bool CreatePhieuX(long maphieubh)
        {
            try
            {

                PhieuBanHangEntity phieub = PhieuBanHangBO.GetPhieuBanHang(maphieubh);
                // The condition string is built from the long id, so only digits and a sign reach
                // the condition text.
                IList<ChiTietPhieuBanHangEntity> ctphieubs = ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + maphieubh, "");

                DataTable dt = new DataTable();
                dt.Columns.Add("Object", typeof(object));
                DataRow dr;
                foreach (ChiTietPhieuBanHangEntity ctphieub in ctphieubs)
                {
                    dr = dt.NewRow();
                    dr["Object"] = ctphieub;
                    dt.Rows.Add(dr);
                }
                PhieuBanHangBO.SaveFullPhieuBanHang(phieub, dt, new List<ChiTietPhieuBanHangEntity>());
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Returns true when the query finds no row: either the row's mua, multiplied by tygia
        /// unless matiente is 1, lies within 1000 of fun_getgiatrix for the same id, or no row has
        /// that MaPhieuBH. Example: mua 100, tygia 25 and matiente 2 give 2500; a function result
        /// of 2000 differs by 500, so the check returns true.
        /// </summary>
        public static bool CheckXPhieuBH(long maPhieuBH)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@MaPhieuBH",maPhieuBH)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "select maphieubh from phieubanhang where MaPhieuBH=@MaPhieuBH and abs((mua * (case matiente when 1 then 1 else tygia end)) - dbo.fun_getgiatrix(@MaPhieuBH))>1000", parameters);
            return (ds.Tables[0].Rows.Count <= 0);
        }

        public static DataSet UpdateCanDoiKD(DateTime ngay)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@Ngay",ngay)};
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_UpdateCanDoiKD]", parameters);
        }

        public static DataSet KhoTang(string code, int makho, double tang)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Code",code),
            new SqlParameter("@MaKho", makho), 
            new SqlParameter("@Tang", tang),              
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_KhoTang]", parameters);
        }

        public static DataSet ClearNo(long maPhieuBH)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@MaPhieuBH",maPhieuBH),
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_ClearNo]", parameters);
        }

        public static DataSet CashFlow(string thang)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@Thang",thang),
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_cashflow]", parameters);
        }

        public static DataSet SaleCollect(int numOfPeriods, string code, string tenKH)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@NumOfPeriods",numOfPeriods),
            new SqlParameter("@Code",code),
            new SqlParameter("@TenKH",tenKH),
            };
            return SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_salecollect]", parameters);
        }

        /// <summary>
        /// The returned DataSet is discarded, so only the procedure's effect on the database
        /// remains.
        /// </summary>
        public static void CopyPhieu(long maPhieu, DateTime ngay)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
            new SqlParameter("@MaPhieu",maPhieu),
            new SqlParameter("@Ngay",ngay),
            };
            SqlHelper.ExecuteDataset(strSQLConn, CommandType.StoredProcedure, "[usp_extend_CopyPhieu]", parameters);
        }

        /// <summary>
        /// Returns fun_GetDUDK's scalar parsed with ParseDouble, with no fallback value, unlike
        /// GetTyGia.
        /// </summary>
        public static double GetDUDK(string tk, string thang)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@TK",tk),
                    new SqlParameter("@Thang",thang)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.[fun_GetDUDK](@TK, @Thang)", parameters);
            double tyGia = BRAMETO.Common.Common.ParseDouble(ds.Tables[0].Rows[0][0].ToString());
            return tyGia;
        }

        /// <summary>
        /// Counterpart of GetDUDK that calls fun_GetDUCK with the same two arguments.
        /// </summary>
        public static double GetDUCK(string tk, string thang)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@TK",tk),
                    new SqlParameter("@Thang",thang)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.[fun_GetDUCK](@TK, @Thang)", parameters);
            double tyGia = BRAMETO.Common.Common.ParseDouble(ds.Tables[0].Rows[0][0].ToString());
            return tyGia;
        }

        /// <summary>
        /// Reads the value for one Configuration key; DBNull comes back as "" through the
        /// concatenation. A key with no row leaves Rows empty, so indexing row 0 throws.
        /// </summary>
        public static string GetField(string fieldName)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@FieldName",fieldName)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select value from Configuration where FieldName=@FieldName", parameters);
            return ds.Tables[0].Rows[0][0] + "";
        }

        /// <summary>
        /// Updates an existing key only. A FieldName with no row stays absent, since the statement
        /// has no insert path.
        /// </summary>
        public static void UpdateField(string fieldName, string value)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@FieldName",fieldName),
                    new SqlParameter("@Value",value)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "update Configuration set value=@Value where FieldName=@FieldName", parameters);
        }

        /// <summary>
        /// Same rule as GetTyGia(): a result not above 0 becomes 1, so callers get a multiplier of
        /// 1 instead. SelectTyLeQuyDoi, by contrast, signals an empty ratio with -1.
        /// </summary>
        public static double GetTyLeQuyDoi(long maMH, int maDVT)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@MaMH",maMH),
                    new SqlParameter("@MaDVT",maDVT)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select dbo.[fun_GetTyLeQuyDoiMulti](@MaMH, @MaDVT)", parameters);
            double tyGia = BRAMETO.Common.Common.ParseDouble(ds.Tables[0].Rows[0][0].ToString());
            tyGia = tyGia > 0 ? tyGia : 1;
            return tyGia;
        }

        /// <summary>
        /// Runs through ExecuteNonQuery, so nothing from the procedure is returned to the caller.
        /// </summary>
        public static void UpdateGiaCIFPhieuBH(long maCTPhieuBH)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@MaCTPhieuBH",maCTPhieuBH)};
            SqlHelper.ExecuteNonQuery(strSQLConn, CommandType.StoredProcedure, "[usp_extend_UpdateGiaCIFPhieuBH]", parameters);
        }

        /// <summary>
        /// Returns the first ConfigPhieuBanHang row for the user, or null when there is none, so
        /// callers have to check for null before reading columns. The row stays attached to its
        /// DataTable, and editing it does not write to the database.
        /// </summary>
        public static DataRow GetConfigurationPhieuBH(int maND)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@MaND",maND)};
            DataSet ds = SqlHelper.ExecuteDataset(strSQLConn, CommandType.Text, "Select * from ConfigPhieuBanHang where MaND=@MaND", parameters);
            if (ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0];
            return null;
        }

        public static void SaveConfigurationPhieuBH(int maND, int maKho)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@MaND",maND),new SqlParameter("@MaKho",maKho)};
            SqlHelper.ExecuteNonQuery(strSQLConn, CommandType.StoredProcedure, "usp_extend_UpdateConfigPhieuBanHang", parameters);
        }

        /// <summary>
        /// tu and den are passed as given; this method does not check that tu comes before den.
        /// </summary>
        public static void BaoVeData(DateTime tu, DateTime den)
        {
            string strSQLConn = SqlHelper.SQLConnectionString;
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@Tu",tu),
                    new SqlParameter("@Den",den)};
            SqlHelper.ExecuteNonQuery(strSQLConn, CommandType.StoredProcedure, "usp_extend_BaoVeData", parameters);
        }
    }
}
