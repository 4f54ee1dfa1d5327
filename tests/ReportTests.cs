/*
 * Tests the sales report queries in GeneralDAL and ReportDAL against a fresh tagged data set built
 * per test, checking revenues worked out by hand in the comments. Data creates a warehouse, unit,
 * route, customer, three nested item groups and two items with CIF and list prices. Sold adds four
 * invoices: two in July 2024, one in May 2024 and one in July 2023. Most report calls are filtered
 * to this customer's code or route so rows from other runs are excluded. Row and Values find and
 * compare result rows loosely on numeric type, and targets are stored for all three LoaiChiTieu
 * kinds to compare against revenue.
 */
using System;
using System.Data;
using System.Linq;
using BRAMETO.BusinessLogic;
using BRAMETO.Common;
using BRAMETO.Entity;
using BRAMETO.SQLServerDAL;
using Xunit;

namespace BRAMETO.Tests
{
    // Báo cáo doanh thu, chỉ tiêu so với doanh thu, dự báo và bán/thu (db/070_reports.sql).
    // Giá trị VND: phiếu VND giữ nguyên, phiếu USD nhân TyGia (20000); CIF = SLBan * giá CIF (MaGia 7).
    public class ReportTests
    {
        /// <summary>
        /// Report year used by the fixed invoice dates and year arguments.
        /// </summary>
        private const int Y = 2024;
        private static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        // Tuyến, khách hàng, nhóm R > C1 > C2, mặt hàng A (nhóm C1) và B (nhóm C2) với giá:
        // A: CIF 1 USD, bảng giá 1 = 30000 VND; B: CIF 5000 VND, không có bảng giá 1.
        private sealed class Data
        {
            /// <summary>
            /// T is appended to codes and names so filters such as Where select only this
            /// instance's rows.
            /// </summary>
            public string T = Tag();
            public int Kho, DVT;
            public TuyenEntity Tuyen;
            public KhachHangEntity KH;
            public NhomMatHangEntity R, C1, C2;
            public MatHangEntity A, B;
            /// <summary>
            /// Saves run in dependency order: the customer needs the route, each group its parent,
            /// and the items their unit and group.
            /// </summary>
            public Data()
            {
                Kho = KhoBO.SaveKho(new KhoEntity { TenKho = "Kho " + T }).MaKho;
                DVT = DonViTinhBO.SaveDonViTinh(new DonViTinhEntity { TenDVT = "Cai " + T }).MaDVT;
                Tuyen = TuyenBO.SaveTuyen(new TuyenEntity { TenTuyen = "Tuyen " + T });
                KH = KhachHangBO.SaveKhachHang(new KhachHangEntity { Code = "KH" + T, TenKH = "Khach " + T, MaTuyen = Tuyen.MaTuyen, HanMucNo = 1e12 });
                R = NhomMatHangBO.SaveNhomMatHang(new NhomMatHangEntity { Code = "R" + T, TenNhomMH = "Goc " + T, MaNhomMHCha = 0 });
                C1 = NhomMatHangBO.SaveNhomMatHang(new NhomMatHangEntity { Code = "C1" + T, TenNhomMH = "Con " + T, MaNhomMHCha = R.MaNhomMH });
                C2 = NhomMatHangBO.SaveNhomMatHang(new NhomMatHangEntity { Code = "C2" + T, TenNhomMH = "Chau " + T, MaNhomMHCha = C1.MaNhomMH });
                A = MatHangBO.SaveMatHang(new MatHangEntity { Code = "A" + T, TenMH = "Hang A" + T, MaDVT = DVT, MaNhomMH = C1.MaNhomMH });
                B = MatHangBO.SaveMatHang(new MatHangEntity { Code = "B" + T, TenMH = "Hang B" + T, MaDVT = DVT, MaNhomMH = C2.MaNhomMH });
                // A's CIF price is in USD and converts at the invoice rate, 1 × 20000 = 20000 VND
                // per unit; B has no price list 1, so its DoanhThuStandard comes out 0.
                Price(A, Const.MaGiaCIF, Const.MaTienTeUSD, 1);
                Price(A, 1, Const.MaTienTeVND, 30000);
                Price(B, Const.MaGiaCIF, Const.MaTienTeVND, 5000);
            }
            private static void Price(MatHangEntity mh, int maGia, int maTienTe, double gia)
            {
                MatHang_GiaBO.SaveMatHang_Gia(new MatHang_GiaEntity { MaMH = mh.MaMH, MaGia = maGia, MaTienTe = maTienTe, Gia = gia, GiaQuyDoi = gia });
            }
            /// <summary>
            /// K and P are table aliases the report queries must define; the text is spliced
            /// straight into their WHERE clauses.
            /// </summary>
            public string Where { get { return "K.Code = 'KH" + T + "'"; } }
            /// <summary>
            /// The half-open range covers all of July, including times late on the 31st.
            /// </summary>
            public string July { get { return Where + " AND P.Ngay >= '2024-07-01' AND P.Ngay < '2024-08-01'"; } }
            public ChiTietPhieuBanHangEntity Line(MatHangEntity mh, double gia, double sl, double tax = 0, int loaiCK = 0, double ck = 0)
            {
                // SLDat equals SLBan, and every line uses price list 1 with the test's own
                // warehouse and unit.
                return new ChiTietPhieuBanHangEntity { MaMH = mh.MaMH, MaKho = Kho, MaDVT = DVT, MaGia = 1, Gia = gia, SLDat = sl, SLBan = sl, Tax = tax, LoaiCK = loaiCK, ChietKhau = ck };
            }
            public PhieuBanHangEntity Invoice(DateTime ngay, int maTienTe, params ChiTietPhieuBanHangEntity[] lines)
            {
                // Every invoice uses rate 20000, which the reports apply to USD invoices; a fresh
                // tag keeps invoice codes distinct.
                PhieuBanHangEntity p = PhieuBanHangBO.SavePhieuBanHang(new PhieuBanHangEntity { Code = "R" + Tag(), Ngay = ngay, MaKH = KH.MaKH, MaTienTe = maTienTe, TyGia = 20000 });
                foreach (ChiTietPhieuBanHangEntity l in lines)
                {
                    // The invoice is saved first so its generated MaPhieuBH can be set on each
                    // line.
                    l.MaPhieuBH = p.MaPhieuBH;
                    ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(l);
                }
                return p;
            }
        }

        // Tháng 7/2024: A 2*25000 = 50000 và B 10000 - 1000 = 9000 (VND); A 10 USD*(1+10%) - 10% = 10 USD
        // = 200000. Cộng A: SL 3, bán 250000, CIF 60000, bảng giá 90000; B: SL 1, 9000, CIF 5000, 0.
        // Tháng 5/2024: A 30000 (CIF 20000). Tháng 7/2023: A 40000 (CIF 20000).
        private static Data Sold()
        {
            Data d = new Data();
            // With loaiCK 1 the discount ck is an amount; the USD line below keeps loaiCK 0, where
            // ck 0.1 acts as a rate.
            d.Invoice(new DateTime(Y, 7, 10), Const.MaTienTeVND, d.Line(d.A, 25000, 2), d.Line(d.B, 10000, 1, loaiCK: 1, ck: 1000));
            // 10 × 1.1 = 11 USD less 10% of 10 = 10 USD, times 20000 = 200000 VND.
            d.Invoice(new DateTime(Y, 7, 20), Const.MaTienTeUSD, d.Line(d.A, 10, 1, tax: 0.1, ck: 0.1));
            d.Invoice(new DateTime(Y - 1, 7, 5), Const.MaTienTeVND, d.Line(d.A, 40000, 1));
            d.Invoice(new DateTime(Y, 5, 15), Const.MaTienTeVND, d.Line(d.A, 30000, 1));
            return d;
        }

        private static DataRow Row(DataTable t, string col, object value)
        {
            // Compares through ToString so an int key matches a long or double cell; Single fails
            // when no row or several rows match.
            return t.Rows.Cast<DataRow>().Single(r => r[col].ToString() == value.ToString());
        }

        private static void Values(DataRow r, params object[] colValues)
        {
            for (int i = 0; i < colValues.Length; i += 2)
            {
                object v = colValues[i + 1], a = r[(string)colValues[i]];
                // Doubles match to six decimals, ints are compared as long whether the column is
                // int or bigint, and anything else, including DBNull, must match exactly.
                if (a is double && (v is double || v is int))
                    Assert.Equal(Convert.ToDouble(v), (double)a, 6);
                else if (v is int)
                    Assert.Equal((long)(int)v, a is int ? (int)a : (long)a);
                else
                    Assert.Equal(v, a);
            }
        }

        [Fact]
        public void ItemAndGroupRevenue_GroupRowsTotal_CIF_FilterZero()
        {
            Data d = Sold();
            // Only A and B were sold to this customer in July: A sold 2 + 1 = 3 units for 50000 +
            // 200000 = 250000.
            DataTable mh = GeneralDAL.Report_DoanhThuMH(d.July, "M.Code asc").Tables[0];
            Assert.Equal(new[] { d.A.Code, d.B.Code }, mh.Rows.Cast<DataRow>().Select(r => (string)r["Code"]).ToArray());
            Values(mh.Rows[0], "SLBan", 3, "DoanhThu", 250000);
            Values(mh.Rows[1], "SLBan", 1, "DoanhThu", 9000);

            // Nhóm con C1 của R cộng cả nhóm C2 của nó; dòng tổng cộng chỉ cộng các mặt hàng.
            DataTable t = ReportDAL.DoanhThuMH(d.July, d.R.MaNhomMH, d.July).Tables[0];
            // C1 totals 250000 + 9000 = 259000 because sales in its subgroup C2 roll into it.
            Assert.Equal(4, t.Rows.Count);
            Values(t.Rows[0], "TenMH", "*Tổng cộng*", "DoanhThu", 259000);
            Values(t.Rows[1], "Loai", "Nhóm MH", "MaMH", (long)d.C1.MaNhomMH, "Code", d.C1.Code, "DoanhThu", 259000);
            Values(t.Rows[2], "Code", d.A.Code, "DoanhThu", 250000);
            // Item rows carry DBNull in Loai, which is what sets them apart from group rows.
            Assert.Equal(DBNull.Value, t.Rows[2]["Loai"]);

            DataTable cif = GeneralDAL.Report_DoanhThuMHCIF(d.July, "M.Code").Tables[0];
            // A's CIF revenue is 3 × 20000 = 60000 and its list-price revenue 3 × 30000 = 90000,
            // against 250000 actually billed.
            Values(Row(cif, "Code", d.A.Code), "DoanhThu", 60000, "DoanhThuBan", 250000, "DoanhThuStandard", 90000);
            Values(Row(cif, "Code", d.B.Code), "DoanhThu", 5000, "DoanhThuBan", 9000, "DoanhThuStandard", 0);
            // Works on the table in place, turning zero numeric cells into DBNull while text
            // columns such as TenMH keep their values.
            GeneralDAL.FilterTableZeroValue(cif);
            Values(Row(cif, "Code", d.B.Code), "DoanhThuStandard", DBNull.Value, "DoanhThu", 5000, "TenMH", d.B.TenMH);

            DataTable nam = GeneralDAL.Report_DoanhThuMHCIFTrongNam(Y.ToString(), d.Where, "M.Code, Thang").Tables[0];
            // One row per item per month within 2024, ordered by code then month: A in May, then A
            // and B in July; the July 2023 sale falls outside the year.
            Assert.Equal(new[] { 5, 7, 7 }, nam.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["Thang"])).ToArray());
            Values(nam.Rows[0], "DoanhThu", 20000, "DoanhThuBan", 30000);
            Values(nam.Rows[1], "SLBan", 3, "DoanhThu", 60000);

            DataTable g = GeneralDAL.Report_DoanhThuNhomMHCIF(d.R.MaNhomMH, d.July, "").Tables[0];
            // C1 is R's only child; its CIF revenue 60000 + 5000 = 65000 includes B from C2.
            Values(g.Rows.Cast<DataRow>().Single(), "MaNhomMH", d.C1.MaNhomMH, "DoanhThu", 65000, "DoanhThuBan", 259000, "DoanhThuStandard", 90000);
            // Asking for C1's children gives C2 alone, carrying B's 9000.
            Values(GeneralDAL.Report_DoanhThuNhomMH(d.C1.MaNhomMH, d.July, "").Tables[0].Rows.Cast<DataRow>().Single(), "Code", d.C2.Code, "DoanhThu", 9000);

            // Mười hai tháng cho mỗi nhóm con; tháng không bán thành rỗng sau FilterTableZeroValue.
            DataTable gn = GeneralDAL.Report_DoanhThuNhomMHCIFTrongNam(d.R.MaNhomMH, Y.ToString(), d.Where, "").Tables[0];
            // One row for each month of the year for the single child group C1.
            Assert.Equal(12, gn.Rows.Count);
            Values(Row(gn, "Thang", 7), "DoanhThu", 65000, "SLBan", 4, "DoanhThuBan", 250000); // only DoanhThu, SLBan roll up
            Values(Row(gn, "Thang", 5), "DoanhThu", 20000, "SLBan", 1);
            GeneralDAL.FilterTableZeroValue(gn);
            // January had no sales, so its sums become DBNull while Code keeps the group code.
            Values(Row(gn, "Thang", 1), "DoanhThu", DBNull.Value, "SLBan", DBNull.Value, "Code", d.C1.Code);
        }

        [Fact]
        public void CustomerAndRouteRevenue_CIFAndSalePrice()
        {
            Data d = Sold();
            Values(GeneralDAL.Report_DoanhThuKH(d.July, "").Tables[0].Rows.Cast<DataRow>().Single(),
                "MaKH", d.KH.MaKH, "TenTuyen", d.Tuyen.TenTuyen, "SLBan", 4, "DoanhThu", 259000);
            Values(GeneralDAL.Report_DoanhThuKHCIF(d.July, "K.Code").Tables[0].Rows.Cast<DataRow>().Single(),
                "DoanhThu", 65000, "DoanhThuBan", 259000, "DoanhThuStandard", 90000);
            DataTable kn = GeneralDAL.Report_DoanhThuKHCIFTrongNam(Y.ToString(), d.Where, "Thang").Tables[0];
            Assert.Equal(2, kn.Rows.Count);
            Values(kn.Rows[0], "Thang", 5, "DoanhThu", 20000, "DoanhThuBan", 30000);
            Values(kn.Rows[1], "Thang", 7, "DoanhThu", 65000, "DoanhThuBan", 259000);
            Assert.Empty(GeneralDAL.Report_DoanhThuKHCIFTrongNam((Y + 1).ToString(), d.Where, "").Tables[0].Rows);

            string w = "T.TenTuyen = '" + d.Tuyen.TenTuyen + "' AND P.Ngay >= '2024-07-01' AND P.Ngay < '2024-08-01'";
            Values(GeneralDAL.Report_DoanhThuTuyen(w, "T.TenTuyen").Tables[0].Rows.Cast<DataRow>().Single(),
                "MaTuyen", d.Tuyen.MaTuyen, "DoanhThu", 259000);
            Values(GeneralDAL.Report_DoanhThuTuyenCIF(w, "").Tables[0].Rows.Cast<DataRow>().Single(),
                "DoanhThu", 65000, "DoanhThuBan", 259000);
            DataTable tn = GeneralDAL.Report_DoanhThuTuyenCIFTrongNam(Y.ToString(), "T.TenTuyen = '" + d.Tuyen.TenTuyen + "'", "Thang").Tables[0];
            Assert.Equal(new double[] { 20000, 65000 }, tn.Rows.Cast<DataRow>().Select(r => (double)r["DoanhThu"]).ToArray());
        }

        [Fact]
        public void RevenueByPeriods_MonthsQuartersYears()
        {
            Data d = new Data();
            // last is the first day of the previous month; the expected values depend on today's
            // date.
            DateTime now = DateTime.Today, last = new DateTime(now.Year, now.Month, 1).AddMonths(-1);
            d.Invoice(now, Const.MaTienTeVND, d.Line(d.A, 1000, 1));
            d.Invoice(last, Const.MaTienTeVND, d.Line(d.A, 2000, 1), d.Line(d.B, 500, 2));

            // Kind 1 with 3 periods gives months, oldest first, with K3 the current month; the
            // second table holds one row of bounds per period.
            DataSet ds = GeneralDAL.Report_DoanhThuMHTheoKy(1, 3, d.Where, "M.Code");
            DataTable mh = ds.Tables[0];
            Values(mh.Rows[0], "Code", d.A.Code, "K1", 0, "K2", 2000, "K3", 1000, "TongCong", 3000);
            // B's 2 × 500 = 1000 all falls in the previous month.
            Values(mh.Rows[1], "Code", d.B.Code, "K2", 1000, "K3", 0, "TongCong", 1000);
            Assert.Equal(3, ds.Tables[1].Rows.Count);
            Assert.Equal(new DateTime(now.Year, now.Month, 1), (DateTime)ds.Tables[1].Rows[2]["TuNgay"]);
            Assert.Equal(last, (DateTime)ds.Tables[1].Rows[1]["TuNgay"]);

            // Năm: tháng trước rơi vào năm trước khi bây giờ là tháng 1.
            DataRow kh = GeneralDAL.Report_DoanhThuKHTheoKy(3, 2, d.Where, "").Tables[0].Rows.Cast<DataRow>().Single();
            bool sameYear = last.Year == now.Year;
            Values(kh, "MaKH", d.KH.MaKH, "K1", sameYear ? 0 : 3000, "K2", sameYear ? 4000 : 1000, "TongCong", 4000);
            // Một quý: chỉ quý hiện tại.
            bool sameQuarter = sameYear && (last.Month - 1) / 3 == (now.Month - 1) / 3;
            // Kind 2 with one period covers only the current quarter, which holds last month's
            // 3000 only when sameQuarter is true.
            DataRow tu = GeneralDAL.Report_DoanhThuTuyenTheoKy(2, 1, d.Where, "").Tables[0].Rows.Cast<DataRow>().Single();
            Values(tu, "TenTuyen", d.Tuyen.TenTuyen, "K1", sameQuarter ? 4000 : 1000, "TongCong", sameQuarter ? 4000 : 1000);

            // A sold 2000 last month and 1000 this month, so K1 and K2 split them and TongCong is
            // 3000; SLBan is 1 + 1.
            DataTable ct = GeneralDAL.Report_ChiTietBanHangTheoKy(2, d.Where, "M.Code").Tables[0];
            Values(ct.Rows[0], "CodeMH", d.A.Code, "CodeKH", d.KH.Code, "SLBan", 2, "K1", 2000, "K2", 1000, "TongCong", 3000);
            Values(ct.Rows[1], "CodeMH", d.B.Code, "K1", 1000, "K2", 0);
        }

        [Fact]
        public void SalesDetailReports_LinesCIFAndDay()
        {
            Data d = Sold();
            // Three July lines: A and B on the 10th, and A in USD on the 20th.
            DataTable t = GeneralDAL.Report_ChiTietBanHang(d.July, "P.Ngay, CT.MaCTPhieuBH").Tables[0];
            Assert.Equal(3, t.Rows.Count);
            Assert.Equal(259000, t.Rows.Cast<DataRow>().Sum(r => (double)r["DoanhThu"]), 6);
            // ThanhTien stays in the invoice currency (10 USD), while DoanhThu is converted: 10 ×
            // 20000 = 200000.
            Values(t.Rows[2], "CodeMH", d.A.Code, "MaTienTe", 2, "ThanhTien", 10, "DoanhThu", 200000, "TenKH", d.KH.TenKH);

            DataTable c = GeneralDAL.Report_ChiTietBanHangCIF(d.July, "CT.MaCTPhieuBH").Tables[0];
            // A's VND line: 2 × 20000 CIF = 40000, and 2 × 30000 = 60000 at list price.
            Values(c.Rows[0], "GiaCIF", 20000, "DoanhThu", 40000, "DoanhThuBan", 50000, "DoanhThuStandard", 60000);
            Values(c.Rows[1], "GiaCIF", 5000, "DoanhThu", 5000, "DoanhThuBan", 9000, "DoanhThuStandard", 0);
            Assert.Equal(65000, c.Rows.Cast<DataRow>().Sum(r => (double)r["DoanhThu"]), 6);
            GeneralDAL.FilterTableZeroValue(c);
            Assert.Equal(DBNull.Value, c.Rows[1]["DoanhThuStandard"]);
            Assert.Equal(DBNull.Value, c.Rows[0]["Tax"]); // every double column that is 0
            Values(c.Rows[0], "DoanhThu", 40000, "SLBan", 2);

            // Chi tiết mua hàng của ngày 10/7: chỉ các dòng của phiếu ngày đó.
            DataTable day = GeneralDAL.CanDoi_CTMuaHang(new DateTime(Y, 7, 10, 15, 0, 0), d.Where, "").Tables[0];
            Assert.Equal(new[] { d.A.Code, d.B.Code }, day.Rows.Cast<DataRow>().Select(r => (string)r["CodeMH"]).ToArray());
            Assert.Equal(59000, day.Rows.Cast<DataRow>().Sum(r => (double)r["ThanhTien"]), 6);
            Assert.Empty(GeneralDAL.CanDoi_CTMuaHang(new DateTime(Y, 7, 11), d.Where, "").Tables[0].Rows);
            // Điều kiện với alias không có trong FROM: lỗi của MariaDB về tới caller.
            Assert.Throws<System.Data.SqlClient.SqlException>(() => GeneralDAL.Report_ChiTietBanHang("X.Code = 1", ""));
        }

        // Đối tượng của mỗi LoaiChiTieu với mã / tên lọc như caller gửi.
        private static object[][] Targets(Data d)
        {
            // MatHang targets attach to root group R, KhachHang to the customer, and Tuyen to the
            // route, which is filtered by name instead of code. Each id must be boxed as long,
            // because SoldWithTargets unboxes it with (long).
            return new[] {
                new object[] { (int)LoaiChiTieu.MatHang, (long)d.R.MaNhomMH, d.R.Code, "" },
                new object[] { (int)LoaiChiTieu.KhachHang, d.KH.MaKH, d.KH.Code, "" },
                new object[] { (int)LoaiChiTieu.Tuyen, d.Tuyen.MaTuyen, "", d.Tuyen.TenTuyen } };
        }

        private static Data SoldWithTargets()
        {
            Data d = Sold();
            foreach (object[] o in Targets(d))
            {
                // Targets of 130000 for July and 10000 for May 2024, plus 1 for July 2023, which
                // the 2024 queries must ignore.
                ChiTieuBO.SaveChiTieu(new ChiTieuEntity { LoaiChiTieu = (int)o[0], MaDoiTuong = (long)o[1], Nam = Y, Thang = 7, ChiTieu = 130000 });
                ChiTieuBO.SaveChiTieu(new ChiTieuEntity { LoaiChiTieu = (int)o[0], MaDoiTuong = (long)o[1], Nam = Y, Thang = 5, ChiTieu = 10000 });
                ChiTieuBO.SaveChiTieu(new ChiTieuEntity { LoaiChiTieu = (int)o[0], MaDoiTuong = (long)o[1], Nam = Y - 1, Thang = 7, ChiTieu = 1 });
            }
            return d;
        }

        // Theo nhóm gốc R, khách hàng hay tuyến, mọi dòng bán của dữ liệu đều về một đối tượng.
        [Fact]
        public void TargetsAgainstRevenue_EachLoaiChiTieu_SaleAndCIF()
        {
            Data d = SoldWithTargets();
            foreach (object[] o in Targets(d))
            {
                int loai = (int)o[0];
                string code = (string)o[2], ten = (string)o[3];
                DataRow t = Row(GeneralDAL.SelectChiTieu(Y, loai, code, ten), "MaDoiTuong", o[1]);
                // Months without a target, such as January, stay DBNull.
                Values(t, "T7", 130000, "T5", 10000, "T1", DBNull.Value);

                DataRow v = Row(GeneralDAL.SelectChiTieuVSDoanhThu(1, Y, loai, code, ten), "MaDoiTuong", o[1]);
                // Mode 1 compares with billed revenue: 259000 / 130000 shows as 199%, and May
                // 30000 / 10000 as 300%.
                Values(v, "CT7", 130000, "AC7", 259000, "PC7", "199%", "AC5", 30000, "PC5", "300%", "AC1", DBNull.Value);
                DataRow c = Row(GeneralDAL.SelectChiTieuVSDoanhThu(2, Y, loai, code, ten), "MaDoiTuong", o[1]);
                // Mode 2 compares with CIF revenue: 65000 / 130000 = 50% and 20000 / 10000 = 200%.
                Values(c, "CT7", 130000, "AC7", 65000, "PC7", "50%", "AC5", 20000, "PC5", "200%");
            }
            // Không có chỉ tiêu cho tên không khớp.
            Assert.Empty(GeneralDAL.SelectChiTieu(Y, (int)LoaiChiTieu.KhachHang, d.KH.Code, "khong co " + d.T).Rows);
        }

        // Tháng 7/2024 so với trung bình 3 / 6 tháng trước và với năm trước (giá CIF).
        [Fact]
        public void RevenueAgainstPastMonthsAndLastYear_EachLoaiChiTieu()
        {
            Data d = SoldWithTargets();
            foreach (object[] o in Targets(d))
            {
                int loai = (int)o[0];
                string code = (string)o[2], ten = (string)o[3];
                DataRow m = Row(GeneralDAL.SelectDoanhThuThang(Y, 7, loai, code, ten), "MaDoiTuong", o[1]);
                // July CIF 65000 against target 130000 gives 50%; May's 20000 is the only sale in
                // either window, so both averages are 20000 and 65000 / 20000 shows as 325%.
                Values(m, "ThisMonth", 65000, "ChiTieu", 130000, "PCThisMonth", "50%", "P3MA", 20000, "P6MA", 20000,
                    "PCP3MA", "325%", "PCP6MA", "325%");

                DataRow n = Row(GeneralDAL.SelectDoanhThuNamTruoc(Y, loai, code, ten), "MaDoiTuong", o[1]);
                // July 2023 CIF 20000 against 65000 gives 325%; May has no sale last year, so PC5
                // is DBNull; year to date, 20000 against 65000 + 20000 = 85000 gives 425%.
                Values(n, "NT7", 20000, "NN7", 65000, "NN5", 20000, "PC7", "325%", "NTYTD", 20000, "NNYTD", 85000, "PCYTD", "425%");
                Assert.Equal(DBNull.Value, n["PC5"]);

                DataRow q = Row(GeneralDAL.SelectDoanhThuQuyNamTruoc(Y, loai, code, ten), "MaDoiTuong", o[1]);
                // Q3 2023 has 20000 against Q3 2024's 65000; May's 20000 falls in Q2.
                Values(q, "NT3", 20000, "NN2", 20000, "NN3", 65000, "PC3", "325%", "NTYTD", 20000, "NNYTD", 85000, "PCYTD", "425%");
            }
        }

        // Tháng 4/2024: 12/2023 thuộc 6 tháng trước (10-3), không thuộc 3 tháng trước (1-3). CIF B 5000.
        [Fact]
        public void RevenueOfAMonthFromJanuaryToJune_CountsLastYearInTheRightAverage()
        {
            Data d = new Data();
            d.Invoice(new DateTime(Y - 1, 12, 5), Const.MaTienTeVND, d.Line(d.B, 1, 2));
            d.Invoice(new DateTime(Y, 2, 5), Const.MaTienTeVND, d.Line(d.B, 1, 4));
            d.Invoice(new DateTime(Y, 4, 5), Const.MaTienTeVND, d.Line(d.B, 1, 6));
            ChiTieuBO.SaveChiTieu(new ChiTieuEntity { LoaiChiTieu = (int)LoaiChiTieu.MatHang, MaDoiTuong = d.R.MaNhomMH, Nam = Y, Thang = 4, ChiTieu = 60000 });
            // Only months with sales enter the averages: Feb alone gives P3MA 20000, and Dec 10000
            // with Feb 20000 gives P6MA 15000. April's 6 × 5000 = 30000 is then 50%, 150% and 200%
            // of the target and the two averages.
            DataRow m = Row(GeneralDAL.SelectDoanhThuThang(Y, 4, (int)LoaiChiTieu.MatHang, d.R.Code, ""), "MaDoiTuong", d.R.MaNhomMH);
            Values(m, "ThisMonth", 30000, "PCThisMonth", "50%", "P3MA", 20000, "P6MA", 15000, "PCP3MA", "150%", "PCP6MA", "200%");
        }

        [Fact]
        public void SaleForecast_AndSaleCollect()
        {
            Data d = new Data();
            DateTime now = DateTime.Today, last = new DateTime(now.Year, now.Month, 1).AddMonths(-1);
            // Starting stock of 15 units of A; both sales below are counted against it.
            TonKhoBO.SaveTonKho(new TonKhoEntity { MaMH = d.A.MaMH, MaKho = d.Kho, SL = 15 });
            d.Invoice(last, Const.MaTienTeVND, d.Line(d.A, 100, 12));
            PhieuBanHangEntity p = d.Invoice(now, Const.MaTienTeVND, d.Line(d.A, 100, 1));
            PhieuDatHangEntity dh = PhieuDatHangBO.SavePhieuDatHang(new PhieuDatHangEntity { Code = d.T, NgayDH = now });
            ChiTietDatHangBO.SaveChiTietDatHang(new ChiTietDatHangEntity { MaDH = dh.MaDH, MaMH = d.A.MaMH, SoLuong = 1, DaNhan = 0 });
            ChiTietDatHangBO.SaveChiTietDatHang(new ChiTietDatHangEntity { MaDH = dh.MaDH, MaMH = d.A.MaMH, SoLuong = 9, DaNhan = 1 });

            // 12 bán tháng trước: TB 3 tháng 4, tồn 15 - 13 = 2, đặt chưa nhận 1, cần đặt 1.
            string nhom = "M.MaNhomMH = " + d.C1.MaNhomMH;
            // CanDat is 4 forecast − 2 in stock − 1 on order = 1; only the order line with DaNhan
            // 0 passes the CT filter.
            DataRow f = GeneralDAL.SaleForecast(nhom, "CT.DaNhan = 0", d.A.Code, "", 1).Tables[0].Rows.Cast<DataRow>().Single();
            Values(f, "MaMH", d.A.MaMH, "DuBao", 4, "TonKho", 2, "SLDat", 1, "CanDat", 1);
            // Without the DaNhan filter both order lines count (1 + 9 = 10), and CanDat stops at 0
            // instead of going negative; the "Hang" name filter still matches A.
            f = GeneralDAL.SaleForecast(nhom, "", d.A.Code, "Hang", 2).Tables[0].Rows.Cast<DataRow>().Single();
            Values(f, "DuBao", 2, "SLDat", 10, "CanDat", 0);
            // The same 12 units give DuBao 4, 2 and 1 as the last argument goes 1, 2, 3, so larger
            // values average over a wider window.
            Values(GeneralDAL.SaleForecast("", "", d.A.Code, "", 3).Tables[0].Rows[0], "DuBao", 1);
            // A belongs to C1, so filtering on C2 returns nothing.
            Assert.Empty(GeneralDAL.SaleForecast("M.MaNhomMH = " + d.C2.MaNhomMH, "", d.A.Code, "", 1).Tables[0].Rows);

            // Thu hôm nay 500 VND và 1 USD (= 20000 VND) cho phiếu của tháng này.
            foreach (int tt in new[] { Const.MaTienTeVND, Const.MaTienTeUSD })
            {
                // Each receipt is linked through MaCTLienQuan to the invoice dated today.
                PhieuEntity t = PhieuBO.SavePhieu(new PhieuEntity { Code = "T" + Tag(), Ngay = now, MaKH = d.KH.MaKH, MaLoaiPhieu = Const.MaLoaiPhieu_Thu, MaTienTe = tt, MaCTLienQuan = p.MaPhieuBH, TyGia = 20000 });
                // The USD receipt of 1 counts as 1 × 20000 = 20000 VND.
                ChiTietPhieuBO.SaveChiTietPhieu(new ChiTietPhieuEntity { MaPhieu = t.MaPhieu, GiaTri = tt == Const.MaTienTeVND ? 500 : 1, TyGia = 20000, TKNO = "1111", TKCO = "1311" });
            }
            DataSet sc = GeneralDAL.SaleCollect(3, d.KH.Code, "");
            // Three monthly columns, oldest first: Ban2 is last month's 12 × 100 = 1200, Ban3 this
            // month's 100, and Thu3 is 500 + 20000 = 20500.
            Values(sc.Tables[0].Rows.Cast<DataRow>().Single(), "MaKH", d.KH.MaKH, "Ban1", 0, "Ban2", 1200, "Ban3", 100,
                "Thu2", 0, "Thu3", 20500, "TongBan", 1300, "TongThu", 20500);
            // The second table lists the three periods.
            Assert.Equal(3, sc.Tables[1].Rows.Count);
            // A third argument that matches no name filters every row out.
            Assert.Empty(GeneralDAL.SaleCollect(3, d.KH.Code, "khong co").Tables[0].Rows);
        }
    }
}
