using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRAMETO.BusinessLogic;
using BRAMETO.Common;
using BRAMETO.Entity;
using BRAMETO.SQLServerDAL;
using Xunit;

namespace BRAMETO.Tests
{
    // Công nợ theo khách hàng / tuyến trong tháng, tuổi nợ và chi tiết mua hàng của khách hàng
    // (db/080_debts.sql). VND = 1, USD = 2, TyGia = VND cho 1 USD.
    public class DebtTests
    {
        private static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        private static KhachHangEntity KH(string code, string ten, long maTuyen, int maNhomKH = 0)
        {
            return KhachHangBO.SaveKhachHang(new KhachHangEntity { Code = code, TenKH = ten, MaTuyen = maTuyen, MaNhomKH = maNhomKH, HanMucNo = 1e12 });
        }

        private static long Tuyen(string ten)
        {
            return TuyenBO.SaveTuyen(new TuyenEntity { TenTuyen = ten }).MaTuyen;
        }

        // Phiếu bán hàng một dòng (giá * số lượng) qua SaveFullPhieuBanHang (không bút toán X).
        private static PhieuBanHangEntity Ban(KhachHangEntity kh, int maTienTe, DateTime ngay, double gia, double sl = 1)
        {
            PhieuBanHangEntity h = new PhieuBanHangEntity { Code = "B" + Tag(), Ngay = ngay, MaKH = kh.MaKH, MaTienTe = maTienTe, TyGia = 23000 };
            PhieuBanHangBO.SaveFullPhieuBanHang(h, new List<ChiTietPhieuBanHangEntity> {
                new ChiTietPhieuBanHangEntity { Gia = gia, SLBan = sl, SLDat = sl, LoaiCK = 0 } }, new List<ChiTietPhieuBanHangEntity>());
            return h;
        }

        // Phiếu kế toán của khách hàng gắn với phiếu bán hàng (0: không gắn): mặc định phiếu thu Nợ 1111 / Có 1311.
        private static PhieuEntity Tra(KhachHangEntity kh, long maPhieuBH, int maTienTe, double tyGia, DateTime ngay, double giaTri,
            string tkNo = "1111", string tkCo = "1311", int loai = Const.MaLoaiPhieu_Thu)
        {
            PhieuEntity p = PhieuBO.SavePhieu(new PhieuEntity { Code = "T" + Tag(), Ngay = ngay, MaKH = kh.MaKH, MaLoaiPhieu = loai, MaTienTe = maTienTe, MaCTLienQuan = maPhieuBH, TyGia = tyGia });
            ChiTietPhieuBO.SaveChiTietPhieu(new ChiTietPhieuEntity { MaPhieu = p.MaPhieu, GiaTri = giaTri, TyGia = tyGia, TKNO = tkNo, TKCO = tkCo });
            return p;
        }

        private static readonly string[] CotCongNo = { "DUDKVND", "PSNOVND", "PSCOVND", "DUCKVND", "DUDKUSD", "PSNOUSD", "PSCOUSD", "DUCKUSD" };

        private static void AssertRow(DataRow r, string[] cols, params double[] expected)
        {
            for (int i = 0; i < cols.Length; i++)
                Assert.True(Math.Abs(expected[i] - (double)r[cols[i]]) < 1e-6, cols[i] + ": expected " + expected[i] + ", got " + r[cols[i]]);
        }

        [Fact]
        public void CongNo_PerCustomerAndRoute_ForMonth_FilterZero()
        {
            string t = Tag();
            long r1 = Tuyen("Tuyen " + t + " 1"), r2 = Tuyen("Tuyen " + t + " 2");
            KhachHangEntity a = KH("CN" + t + "A", "Khach A " + t, r1), b = KH("CN" + t + "B", "Khach B " + t, r1),
                c = KH("CN" + t + "C", "Khach C " + t, r1), d = KH("CN" + t + "D", "Khach D " + t, r1), e = KH("CN" + t + "E", "Khach E " + t, r2);
            DateTime m3 = new DateTime(2025, 3, 1), m4 = new DateTime(2025, 4, 1);

            // A: VND 2,000,000 in March, 500,000 paid in March; USD 100 in April paid 230,000 VND at
            // 23000 (10 USD); 300,000 VND paid in April without an invoice; a May invoice is later.
            PhieuBanHangEntity a1 = Ban(a, 1, m3.AddDays(9), 1000000, 2);
            Tra(a, a1.MaPhieuBH, 1, 23000, m3.AddDays(19), 500000);
            PhieuBanHangEntity a2 = Ban(a, 2, m4.AddDays(4), 50, 2);
            Tra(a, a2.MaPhieuBH, 1, 23000, m4.AddDays(9), 230000);
            Tra(a, 0, 1, 23000, m4.AddDays(14), 300000);
            Ban(a, 1, new DateTime(2025, 5, 2), 999);
            // B: USD 40 in March, an adjustment Nợ 1311 of 5 USD in April; VND 1,000,000 in April paid
            // with 20 USD at 23000 (460,000 VND).
            PhieuBanHangEntity b1 = Ban(b, 2, m3, 40);
            Tra(b, b1.MaPhieuBH, 2, 23000, m4.AddDays(20), 5, "1311", "5111", Const.MaLoaiPhieu_DieuChinhCongNo);
            PhieuBanHangEntity b2 = Ban(b, 1, m4, 1000000);
            Tra(b, b2.MaPhieuBH, 2, 23000, m4.AddDays(1), 20);
            // C: settled in February, all zero: not listed. D: 50 VND and 0.05 USD in April.
            PhieuBanHangEntity c1 = Ban(c, 1, new DateTime(2025, 2, 3), 50000);
            Tra(c, c1.MaPhieuBH, 1, 23000, new DateTime(2025, 2, 4), 50000);
            Ban(d, 1, m4.AddDays(2), 50);
            Ban(d, 2, m4.AddDays(2), 0.05);
            // E on the second route: 7 USD in April.
            Ban(e, 2, m4.AddDays(3), 7);

            string where = "K.Code like 'CN" + t + "%'";
            DataTable apr = GeneralDAL.Report_CongNo("042025", where, "K.Code").Tables[0];
            Assert.Equal(new[] { a.Code, b.Code, d.Code, e.Code }, apr.Rows.Cast<DataRow>().Select(r => (string)r["Code"]).ToArray());
            Assert.Equal("Tuyen " + t + " 1", apr.Rows[0]["TenTuyen"]);
            Assert.Equal(a.MaKH, Convert.ToInt64(apr.Rows[0]["MaKH"]));
            AssertRow(apr.Rows[0], CotCongNo, 1500000, 0, 300000, 1200000, 0, 100, 10, 90);
            AssertRow(apr.Rows[1], CotCongNo, 0, 1000000, 460000, 540000, 40, 5, 0, 45);
            AssertRow(apr.Rows[2], CotCongNo, 0, 50, 0, 50, 0, 0.05, 0, 0.05);
            AssertRow(apr.Rows[3], CotCongNo, 0, 0, 0, 0, 0, 7, 0, 7);

            DataTable mar = GeneralDAL.Report_CongNo("032025", where + " and T.MaTuyen = " + r1, "K.Code desc").Tables[0];
            Assert.Equal(new[] { b.Code, a.Code }, mar.Rows.Cast<DataRow>().Select(r => (string)r["Code"]).ToArray());
            AssertRow(mar.Rows[0], CotCongNo, 0, 0, 0, 0, 0, 40, 0, 40);
            AssertRow(mar.Rows[1], CotCongNo, 0, 2000000, 500000, 1500000, 0, 0, 0, 0);
            // C shows only in February, where it bought and paid.
            AssertRow(GeneralDAL.Report_CongNo("022025", where, "").Tables[0].Rows.Cast<DataRow>().Single(r => (string)r["Code"] == c.Code),
                CotCongNo, 0, 50000, 50000, 0, 0, 0, 0, 0);
            Assert.Single(GeneralDAL.Report_CongNo("022025", where, "").Tables[0].Rows.Cast<DataRow>());

            // Values under 100 VND / 0.1 USD are blanked; names and larger values stay.
            GeneralDAL.FilterCongNoTableZeroValue(apr);
            Assert.Equal(a.Code, apr.Rows[0]["Code"]);
            Assert.Equal(DBNull.Value, apr.Rows[0]["PSNOVND"]);
            Assert.Equal(DBNull.Value, apr.Rows[0]["DUDKUSD"]);
            Assert.Equal(10.0, (double)apr.Rows[0]["PSCOUSD"], 6);
            Assert.Equal(1200000.0, (double)apr.Rows[0]["DUCKVND"], 6);
            Assert.True(CotCongNo.All(col => apr.Rows[2][col] == DBNull.Value));

            // Per route: A + B + D on the first route, E on the second; the where text filters customers.
            DataTable tuyen = GeneralDAL.Report_CongNoTuyen("042025", "T.TenTuyen like N'Tuyen " + t + "%'", "T.TenTuyen").Tables[0];
            Assert.Equal(new[] { r1, r2 }, tuyen.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r["MaTuyen"])).ToArray());
            AssertRow(tuyen.Rows[0], CotCongNo, 1500000, 1000050, 760000, 1740050, 40, 105.05, 10, 135.05);
            AssertRow(tuyen.Rows[1], CotCongNo, 0, 0, 0, 0, 0, 7, 0, 7);
            DataTable tuyenB = GeneralDAL.Report_CongNoTuyen("042025", "K.MaKH = " + b.MaKH, "").Tables[0];
            AssertRow(tuyenB.Rows.Cast<DataRow>().Single(), CotCongNo, 0, 1000000, 460000, 540000, 40, 5, 0, 45);
            GeneralDAL.FilterCongNoTableZeroValue(tuyen);
            Assert.Equal(DBNull.Value, tuyen.Rows[1]["PSNOVND"]);
            Assert.Equal(7.0, (double)tuyen.Rows[1]["DUCKUSD"], 6);
        }

        private static readonly string[] CotTuoi = { "Duoi30VND", "Tu31Den60VND", "Tu61Den90VND", "Tren90VND", "TongVND",
            "Duoi30USD", "Tu31Den60USD", "Tu61Den90USD", "Tren90USD", "TongUSD" };

        [Fact]
        public void TuoiNo_PerCustomerAndRoute_Buckets_Filters()
        {
            string t = Tag();
            DateTime today = DateTime.Today;
            string tenTuyen = "Tuyen TN " + t;
            long r = Tuyen(tenTuyen);
            int cha = NhomKhachHangBO.SaveNhomKhachHang(new NhomKhachHangEntity { TenNhomKH = "Nhom " + t }).MaNhomKH;
            int con = NhomKhachHangBO.SaveNhomKhachHang(new NhomKhachHangEntity { TenNhomKH = "Con " + t, MaNhomKHCha = cha }).MaNhomKH;
            int khac = NhomKhachHangBO.SaveNhomKhachHang(new NhomKhachHangEntity { TenNhomKH = "Khac " + t }).MaNhomKH;
            KhachHangEntity a = KH("TN" + t + "A", "Khach " + t + " A", r, con), b = KH("TN" + t + "B", "Khach " + t + " B", r, cha),
                f = KH("TN" + t + "F", "Khach " + t + " F", r, khac);

            // A: 1,000,000 VND 10 days old less 400,000 paid; 2,000,000 VND 45 days; 300,000 VND 200
            // days; 100 USD 75 days less 230,000 VND at 23000; 50 USD 120 days paid in full.
            PhieuBanHangEntity a1 = Ban(a, 1, today.AddDays(-10), 1000000);
            Tra(a, a1.MaPhieuBH, 1, 23000, today, 400000);
            Ban(a, 1, today.AddDays(-45), 2000000);
            Ban(a, 1, today.AddDays(-200), 300000);
            PhieuBanHangEntity a4 = Ban(a, 2, today.AddDays(-75), 100);
            Tra(a, a4.MaPhieuBH, 1, 23000, today, 230000);
            PhieuBanHangEntity a5 = Ban(a, 2, today.AddDays(-120), 50);
            Tra(a, a5.MaPhieuBH, 2, 23000, today, 50);
            // B: USD on each bucket edge: 30, 31, 90 and 91 days.
            Ban(b, 2, today.AddDays(-30), 10);
            Ban(b, 2, today.AddDays(-31), 20);
            Ban(b, 2, today.AddDays(-90), 30);
            Ban(b, 2, today.AddDays(-91), 40);
            // F: 5 USD 61 days old in another group.
            Ban(f, 2, today.AddDays(-61), 5);

            double[] eA = { 600000, 2000000, 0, 300000, 2900000, 0, 0, 90, 0, 90 };
            double[] eB = { 0, 0, 0, 0, 0, 10, 20, 30, 40, 100 };
            double[] eF = { 0, 0, 0, 0, 0, 0, 0, 5, 0, 5 };

            // The parent group covers its child group; F is in another group.
            DataTable g = GeneralDAL.Report_TuoiNo(cha, "", "", "").Tables[0];
            Assert.Equal(new[] { a.Code, b.Code }, g.Rows.Cast<DataRow>().Select(x => (string)x["Code"]).ToArray());
            Assert.Equal(tenTuyen, g.Rows[0]["TenTuyen"]);
            AssertRow(g.Rows[0], CotTuoi, eA);
            AssertRow(g.Rows[1], CotTuoi, eB);
            Assert.Equal(new[] { a.Code }, GeneralDAL.Report_TuoiNo(con, "", "", "").Tables[0].Rows.Cast<DataRow>().Select(x => (string)x["Code"]).ToArray());
            // Code, name and route filters (0 = every group).
            Assert.Equal(new[] { f.Code }, GeneralDAL.Report_TuoiNo(0, "TN" + t + "F", "", "").Tables[0].Rows.Cast<DataRow>().Select(x => (string)x["Code"]).ToArray());
            DataTable n = GeneralDAL.Report_TuoiNo(0, "", "Khach " + t, "").Tables[0];
            Assert.Equal(3, n.Rows.Count);
            AssertRow(n.Rows[2], CotTuoi, eF);
            Assert.Equal(3, GeneralDAL.Report_TuoiNo(0, "", "", tenTuyen).Tables[0].Rows.Count);
            Assert.Empty(GeneralDAL.Report_TuoiNo(khac, "", "", "Khong co " + t).Tables[0].Rows);

            // Per route: the three customers added up.
            DataTable tuyen = GeneralDAL.Report_TuoiNoTuyen(tenTuyen).Tables[0];
            DataRow tr = tuyen.Rows.Cast<DataRow>().Single();
            Assert.Equal(r, Convert.ToInt64(tr["MaTuyen"]));
            AssertRow(tr, CotTuoi, eA.Select((v, i) => v + eB[i] + eF[i]).ToArray());

            // Paying B's oldest invoice in full takes it out of its bucket.
            PhieuBanHangEntity b4 = PhieuBanHangBO.SelectByCondition("MaKH=" + b.MaKH + " and MaTienTe=2", "Ngay").First();
            Tra(b, b4.MaPhieuBH, 2, 23000, today, 40);
            DataRow rb = GeneralDAL.Report_TuoiNo(0, b.Code, "", "").Tables[0].Rows.Cast<DataRow>().Single();
            AssertRow(rb, CotTuoi, 0, 0, 0, 0, 0, 10, 20, 30, 0, 60);
        }

        [Fact]
        public void CTMuaHangOfKH_PaidAndOwedPerInvoice_VndUsd()
        {
            string t = Tag();
            KhachHangEntity k = KH("MH" + t, "Khach MH " + t, 0);
            DateTime d = new DateTime(2025, 6, 1);

            // USD 100: 50 USD and 230,000 VND at 23000 paid leaves 40 USD (ReportDAL's example).
            PhieuBanHangEntity u = Ban(k, 2, d, 50, 2);
            Tra(k, u.MaPhieuBH, 2, 23000, d.AddDays(1), 50);
            Tra(k, u.MaPhieuBH, 1, 23000, d.AddDays(2), 230000);
            // VND 5,000,000: 1,000,000 VND and 100 USD at 23000 paid leaves 1,700,000.
            PhieuBanHangEntity v = Ban(k, 1, d.AddDays(3), 2500000, 2);
            Tra(k, v.MaPhieuBH, 1, 23000, d.AddDays(4), 1000000);
            Tra(k, v.MaPhieuBH, 2, 23000, d.AddDays(5), 100);
            // Posted through the checked save: its X voucher (Nợ 1311) is not a payment.
            int kho = KhoBO.SaveKho(new KhoEntity { TenKho = "Kho " + t }).MaKho;
            int dvt = DonViTinhBO.SaveDonViTinh(new DonViTinhEntity { TenDVT = "Cai " + t }).MaDVT;
            MatHangEntity mh = MatHangBO.SaveMatHang(new MatHangEntity { Code = "MH" + t, TenMH = "Hang " + t, MaDVT = dvt });
            TonKhoBO.SaveTonKho(new TonKhoEntity { MaMH = mh.MaMH, MaKho = kho, SL = 10 });
            PhieuBanHangEntity x = new PhieuBanHangEntity { Code = "X" + t, Ngay = d.AddDays(6), MaKH = k.MaKH, MaTienTe = 1, TyGia = 23000, Mua = 700000 };
            DataTable lines = new DataTable();
            lines.Columns.Add("Object", typeof(object));
            lines.Rows.Add(new ChiTietPhieuBanHangEntity { MaMH = mh.MaMH, MaKho = kho, MaDVT = dvt, MaGia = 1, Gia = 350000, SLDat = 2, SLBan = 2 });
            PhieuBanHangBO.SaveFullPhieuBanHang(x, lines, new List<ChiTietPhieuBanHangEntity>());
            PhieuBanHangEntity xs = PhieuBanHangBO.SelectByCondition("Code='" + x.Code + "'", "").Single();
            Assert.NotEmpty(PhieuBO.SelectByCondition("MaCTLienQuan=" + xs.MaPhieuBH + " and MaLoaiPhieu=0", ""));
            // A payment on no invoice is listed but counts against none.
            Tra(k, 0, 1, 23000, d.AddDays(7), 10000);

            DataSet ds = ReportDAL.CTMuaHangOfKH(k.MaKH);
            Assert.Equal(3, ds.Tables.Count);
            Assert.Equal(5, ds.Tables[0].Rows.Count);
            Assert.Equal(new[] { 50, 230000, 1000000, 100, 10000.0 }, ds.Tables[0].Rows.Cast<DataRow>().Select(r => (double)r["Tra"]).ToArray());
            Assert.Equal(new[] { u.MaPhieuBH, v.MaPhieuBH, xs.MaPhieuBH }, ds.Tables[1].Rows.Cast<DataRow>().Select(r => (long)r["MaPhieuBH"]).ToArray());
            Assert.Equal(typeof(int), ds.Tables[1].Columns["MaTienTe"].DataType);
            Assert.Equal(typeof(DateTime), ds.Tables[1].Columns["Ngay"].DataType);

            DataTable s = ds.Tables["CTMuaHang"];
            Assert.Equal(new[] { u.Code, v.Code, x.Code }, s.Rows.Cast<DataRow>().Select(r => (string)r["Code"]).ToArray());
            string[] cols = { "TriGiaVND", "TriGiaUSD", "TraVND", "TraUSD", "ConVND", "ConUSd" };
            AssertRow(s.Rows[0], cols, 0, 100, 230000, 50, 0, 40);
            AssertRow(s.Rows[1], cols, 5000000, 0, 1000000, 100, 1700000, 0);
            AssertRow(s.Rows[2], cols, 700000, 0, 0, 0, 700000, 0);
            Assert.Equal(3, s.Rows[2]["STT"]);
            // The same still-owed figures as the sales helper.
            Assert.Equal(40, GeneralDAL.BHConNo(u.MaPhieuBH), 6);
            Assert.Equal(1700000, GeneralDAL.BHConNo(v.MaPhieuBH), 6);

            // A customer with nothing bought: empty tables.
            DataSet empty = ReportDAL.CTMuaHangOfKH(KH("MH0" + t, "Khach 0 " + t, 0).MaKH);
            Assert.Empty(empty.Tables[0].Rows);
            Assert.Empty(empty.Tables[2].Rows);
        }
    }
}
