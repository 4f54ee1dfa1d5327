/*
 * Integration tests that drive the business objects and DAOs against the SQL Server database named
 * by SqlHelper.SQLConnectionString. They cover purchase orders, goods receipts, goods issues,
 * stock records, monthly stock history and month closes. Every test creates its own item through
 * NewItem, plus warehouses where needed, and marks codes and names with a random tag so its where
 * conditions see only that run's rows. The transactional DAO overloads take a connection from Open
 * and a transaction begun on it: a rollback must leave nothing, and a commit must keep every
 * write. Stock is then read back through GetTonKho, the stock card, the reports and the
 * closed-month history, which must agree.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BRAMETO.BusinessLogic;
using BRAMETO.Common;
using BRAMETO.Entity;
using BRAMETO.SQLServerDAL;
using Xunit;

namespace BRAMETO.Tests
{
    /// <summary>
    /// Each test filters on its own keys and tagged codes, and the checks against SelectAll only
    /// look for one row and never count, so rows from other runs in the shared database do not
    /// change the results.
    /// </summary>
    public class StockTests
    {
        /// <summary>
        /// Eight hex characters of a fresh GUID; appended to codes and names, it lets a condition
        /// such as SoCTThu='N'+tag match only the rows this run made.
        /// </summary>
        private static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        // A year of its own per run, so a month close of this test touches no other run's month.
        private static int Year() { return 2100 + (Guid.NewGuid().GetHashCode() & 0x7fffffff) % 7000; }

        /// <summary>
        /// Saves the item and returns the stored entity, whose MaMH the callers use. Its second
        /// unit matters in StockFigures, where a receipt of 2 in unit 2 adds 24 to stock.
        /// </summary>
        private static MatHangEntity NewItem(string tag)
        {
            // Base unit 1; unit 2 is a box of 12.
            MatHangEntity mh = new MatHangEntity { Code = "MH" + tag, TenMH = "Hàng " + tag, MaDVT = 1, MaDVT2 = 2, TyLeQuyDoi2 = 12 };
            return MatHangBO.SaveMatHang(mh);
        }

        /// <summary>
        /// Saves a warehouse with only a name and returns its generated key.
        /// </summary>
        private static int NewKho(string name)
        {
            return KhoBO.SaveKho(new KhoEntity { TenKho = name }).MaKho;
        }

        /// <summary>
        /// Returns an open connection that the caller owns and disposes with using; transactions
        /// are begun on it so several transactional DAO calls share one scope.
        /// </summary>
        private static SqlConnection Open()
        {
            SqlConnection con = new SqlConnection(SqlHelper.SQLConnectionString);
            con.Open();
            return con;
        }

        /// <summary>
        /// Builds an unsaved receipt header for the caller to save, either through NhapHangBO or
        /// through a DAO on a transaction. The loai argument becomes LoaiGhiSo, which GoodsReceived
        /// sets to a tagged value so it can find that value again among the kinds of entry.
        /// </summary>
        private static NhapHangEntity Receipt(string soCT, DateTime ngay, int maKho, string loai)
        {
            return new NhapHangEntity { NgayNhap = ngay, SoCTThu = soCT, MaHopDong = "HD", MaKho = maKho, NguoiGiao = "Giao",
                DCNguoiGiao = "DC", LyDo = "Nhập " + soCT, GhiChu = "", LoaiGhiSo = loai };
        }

        /// <summary>
        /// Saves a purchase receipt header and one line outside any transaction and returns the
        /// header key. In these tests a line with the default unit adds its quantity as given (30
        /// adds 30), while unit 2 adds twelve per unit (2 adds 24).
        /// </summary>
        private static long SaveReceipt(string soCT, DateTime ngay, int maKho, long maMH, double sl, double gia, int maDVT = 0)
        {
            NhapHangEntity nh = NhapHangBO.SaveNhapHang(Receipt(soCT, ngay, maKho, "Mua"));
            ChiTietNhapHangBO.SaveChiTietNhapHang(new ChiTietNhapHangEntity { MaNH = nh.MaNH, MaMH = maMH, SoLuong = sl, Gia = gia, MaDVT = maDVT });
            return nh.MaNH;
        }

        /// <summary>
        /// Saves an issue header and one line and returns the header key. A denKho of 0 only takes
        /// the quantity out of tuKho; a real denKho also adds it there, as the transfer checks show
        /// (moving 15 of 30 leaves 15 in each warehouse).
        /// </summary>
        private static long SaveIssue(string code, DateTime ngay, int tuKho, int denKho, long maMH, double sl)
        {
            XuatEntity x = XuatBO.SaveXuat(new XuatEntity { Code = code, Ngay = ngay, TuKho = tuKho, DenKho = denKho, DienGiai = "Xuất " + code });
            ChiTietXuatBO.SaveChiTietXuat(new ChiTietXuatEntity { MaXuat = x.MaXuat, MaMH = maMH, SL = sl });
            return x.MaXuat;
        }

        /// <summary>
        /// Purchase orders and their lines, then pending orders per item. Saving an entity that
        /// already has its key updates it, and a missing key reads back as an entity whose key is
        /// 0.
        /// </summary>
        [Fact]
        public void PurchaseOrders_SaveSelectDelete_LinesInTransaction_PendingOrders()
        {
            string tag = Tag();
            MatHangEntity mh = NewItem(tag);
            PhieuDatHangEntity dh = new PhieuDatHangEntity { NgayDH = new DateTime(2026, 5, 4), Code = "D" + tag, MaNguoiLap = 2,
                NguoiNhan = "Nhận", Dealer = "Đại lý " + tag, ShipTo = "Hải Phòng", GhiChu = "", MaNguoiTao = 2, MaNguoiSua = 2 };
            // The first save inserts and fills MaDH on the same instance, so this second save of
            // that instance updates the row instead of adding one.
            PhieuDatHangBO.SavePhieuDatHang(dh);
            Assert.True(dh.MaDH > 0);
            dh.ShipTo = "Đà Nẵng";
            PhieuDatHangBO.SavePhieuDatHang(dh);
            PhieuDatHangEntity read = PhieuDatHangBO.GetPhieuDatHang(dh.MaDH);
            Assert.Equal("Đà Nẵng", read.ShipTo);
            // Code is trimmed before the compare, so trailing padding in the stored value does not
            // fail the check.
            Assert.Equal("D" + tag, read.Code.Trim());
            Assert.Equal(new DateTime(2026, 5, 4), read.NgayDH);
            // A key that does not exist gives an entity with MaDH 0 rather than null.
            Assert.Equal(0, PhieuDatHangBO.GetPhieuDatHang(-1).MaDH);
            // The N prefix makes the literal Unicode, so the accented dealer name compares equal
            // to the stored text.
            Assert.Single(PhieuDatHangBO.SelectByCondition("Dealer = N'Đại lý " + tag + "'", "MaDH desc"));
            Assert.Contains(PhieuDatHangBO.SelectAll(), p => p.MaDH == dh.MaDH);
            // Checks the column order of the table form: the sixth column, index 5, is Dealer.
            Assert.Equal("Dealer", PhieuDatHangBO.SelectTableByCondition("MaDH=" + dh.MaDH, "").Tables[0].Columns[5].ColumnName);

            // Lines saved on the caller's transaction: a rollback leaves none, a commit keeps them.
            var dao = new ChiTietDatHangDAO();
            using (SqlConnection con = Open())
            {
                SqlTransaction ts = con.BeginTransaction();
                dao.SaveChiTietDatHang(new ChiTietDatHangEntity { MaDH = dh.MaDH, MaMH = mh.MaMH, SoLuong = 9, Gia = 1.5 }, con, ts);
                ts.Rollback();
            }
            // Read through the BO on a new connection after the rollback: no line of the order is
            // left.
            Assert.Empty(ChiTietDatHangBO.SelectByCondition("MaDH=" + dh.MaDH, ""));
            ChiTietDatHangEntity l1 = new ChiTietDatHangEntity { MaDH = dh.MaDH, MaMH = mh.MaMH, SoLuong = 10, Gia = 2.5, DangShip = 4, HKMargin = 0.1 };
            ChiTietDatHangEntity l2 = new ChiTietDatHangEntity { MaDH = dh.MaDH, MaMH = mh.MaMH, SoLuong = 3, Gia = 7 };
            using (SqlConnection con = Open())
            {
                SqlTransaction ts = con.BeginTransaction();
                dao.SaveChiTietDatHang(l1, con, ts);
                dao.SaveChiTietDatHang(l2, con, ts);
                l1.DaNhan = 6;
                dao.SaveChiTietDatHang(l1, con, ts); // update in the same transaction
                ts.Commit();
            }
            // Keys grow in insert order, and the second save of l1 kept its key rather than
            // inserting a third line.
            Assert.True(l1.MaChiTietDH > 0 && l2.MaChiTietDH > l1.MaChiTietDH);
            ChiTietDatHangEntity r1 = ChiTietDatHangBO.GetChiTietDatHang(l1.MaChiTietDH);
            Assert.Equal(new object[] { 10, 2.5, 4, 6, 0.1 }, new object[] { r1.SoLuong, r1.Gia, r1.DangShip, r1.DaNhan, r1.HKMargin });
            l2.SoLuong = 5;
            ChiTietDatHangBO.SaveChiTietDatHang(l2);
            // Ordered by MaChiTietDH, l1 comes first with 10 and l2 follows with the 5 written by
            // the plain BO save.
            Assert.Equal(new[] { 10, 5 }, ChiTietDatHangBO.SelectByCondition("MaDH=" + dh.MaDH, "MaChiTietDH").Select(c => c.SoLuong).ToArray());
            Assert.Equal(2, ChiTietDatHangBO.SelectTableByCondition("MaDH=" + dh.MaDH, "").Tables[0].Rows.Count);
            // The key delete removes l1; the condition delete then removes l2, the only line left
            // on the order.
            ChiTietDatHangBO.DeleteChiTietDatHang(l1.MaChiTietDH);
            ChiTietDatHangBO.DeleteChiTietDatHangByCondition("MaDH=" + dh.MaDH);
            Assert.Empty(ChiTietDatHangBO.SelectByCondition("MaDH=" + dh.MaDH, ""));

            // Pending orders of the item.
            PendingOrderEntity po = PendingOrderBO.SavePendingOrder(new PendingOrderEntity { MaMH = mh.MaMH, SL = 12.5 });
            Assert.True(po.MaPO > 0);
            po.SL = 20;
            PendingOrderBO.SavePendingOrder(po);
            // The second save of po updated its SL from 12.5 to 20.
            Assert.Equal(20, PendingOrderBO.GetPendingOrder(po.MaPO).SL);
            PendingOrderBO.SavePendingOrder(new PendingOrderEntity { MaMH = mh.MaMH, SL = 1 });
            // Two pending rows for the item: 20 plus 1 gives 21.
            Assert.Equal(21, PendingOrderBO.SelectByCondition("MaMH=" + mh.MaMH, "").Sum(p => p.SL));
            Assert.Contains(PendingOrderBO.SelectAll(), p => p.MaPO == po.MaPO);
            Assert.Equal(2, PendingOrderBO.SelectTableByCondition("MaMH=" + mh.MaMH, "").Tables[0].Rows.Count);
            PendingOrderBO.DeletePendingOrder(po.MaPO);
            // After the key delete the read gives an entity with MaPO 0; the condition delete then
            // takes the second row.
            Assert.Equal(0, PendingOrderBO.GetPendingOrder(po.MaPO).MaPO);
            PendingOrderBO.DeletePendingOrderByCondition("MaMH=" + mh.MaMH);
            Assert.Empty(PendingOrderBO.SelectByCondition("MaMH=" + mh.MaMH, ""));
            // On a transaction: seen inside it, gone after the rollback.
            var poDao = new PendingOrderDAO();
            using (SqlConnection con = Open())
            {
                SqlTransaction ts = con.BeginTransaction();
                poDao.SavePendingOrder(new PendingOrderEntity { MaMH = mh.MaMH, SL = 3 }, con, ts);
                // The select on the same connection and transaction sees the uncommitted row, and
                // Single also proves that the earlier rows of the item are gone.
                Assert.Equal(3, poDao.SelectByCondition("MaMH=" + mh.MaMH, "", con, ts).Single().SL);
                ts.Rollback();
            }
            Assert.Empty(PendingOrderBO.SelectByCondition("MaMH=" + mh.MaMH, ""));

            // The order is removed by key. A second order sharing the Dealer text is then made, so
            // the condition delete has a row to remove.
            PhieuDatHangBO.DeletePhieuDatHang(dh.MaDH);
            Assert.Equal(0, PhieuDatHangBO.GetPhieuDatHang(dh.MaDH).MaDH);
            PhieuDatHangBO.SavePhieuDatHang(new PhieuDatHangEntity { NgayDH = DateTime.Today, Code = "E" + tag, Dealer = "Đại lý " + tag });
            PhieuDatHangBO.DeletePhieuDatHangByCondition("Dealer = N'Đại lý " + tag + "'");
            Assert.Empty(PhieuDatHangBO.SelectByCondition("Dealer = N'Đại lý " + tag + "'", ""));
        }

        /// <summary>
        /// Goods receipts: header and lines saved together on one transaction, the receipt report
        /// and the kinds of entry, and stock rising with each line and falling as lines are
        /// deleted.
        /// </summary>
        [Fact]
        public void GoodsReceived_TransactionalSave_Report_LoaiGhiSo_AndStockGoesUp()
        {
            string tag = Tag();
            MatHangEntity mh = NewItem(tag);
            int kho = NewKho("Kho nhập " + tag);
            DateTime ngay = new DateTime(2026, 6, 15);

            // Header and lines in one transaction: rolled back, nothing stays, and stock is untouched.
            var nhDao = new NhapHangDAO();
            var ctDao = new ChiTietNhapHangDAO();
            using (SqlConnection con = Open())
            {
                SqlTransaction ts = con.BeginTransaction();
                // The header save on ts returns the entity with its new MaNH, which the line
                // needs; the rollback discards both.
                NhapHangEntity nh = nhDao.SaveNhapHangTransaction(Receipt("R" + tag, ngay, kho, "Loại " + tag), con, ts);
                ctDao.SaveChiTietNhapHangTransaction(new ChiTietNhapHangEntity { MaNH = nh.MaNH, MaMH = mh.MaMH, SoLuong = 50, Gia = 1 }, con, ts);
                ts.Rollback();
            }
            Assert.Empty(NhapHangBO.SelectByCondition("SoCTThu='R" + tag + "'", ""));
            // With no receipt left, the item has no stock in the new warehouse and GetTonKho gives
            // 0.
            Assert.Equal(0, GeneralDAL.GetTonKho(mh.MaMH, kho));

            NhapHangEntity saved;
            ChiTietNhapHangEntity c1 = new ChiTietNhapHangEntity { MaMH = mh.MaMH, MaNCC = 0, MaDVT = mh.MaDVT, SoLuong = 8, Gia = 2.5 };
            ChiTietNhapHangEntity c2 = new ChiTietNhapHangEntity { MaMH = mh.MaMH, SoLuong = 4, Gia = 3 };
            using (SqlConnection con = Open())
            {
                SqlTransaction ts = con.BeginTransaction();
                saved = nhDao.SaveNhapHangTransaction(Receipt("N" + tag, ngay, kho, "Loại " + tag), con, ts);
                // The lines get MaNH only after the header save has produced it.
                c1.MaNH = saved.MaNH; c2.MaNH = saved.MaNH;
                ctDao.SaveChiTietNhapHangTransaction(c1, con, ts);
                ctDao.SaveChiTietNhapHangTransaction(c2, con, ts);
                c2.SoLuong = 6;
                ctDao.SaveChiTietNhapHangTransaction(c2, con, ts); // update branch
                saved.GhiChu = "đã kiểm";
                // Saving the header again with its key set updates GhiChu within the same
                // transaction.
                nhDao.SaveNhapHangTransaction(saved, con, ts);
                ts.Commit();
            }
            Assert.True(saved.MaNH > 0 && c2.MaChiTietNH > c1.MaChiTietNH);
            NhapHangEntity read = NhapHangBO.GetNhapHang(saved.MaNH);
            Assert.Equal(new object[] { "N" + tag, kho, "đã kiểm", "Loại " + tag, ngay },
                new object[] { read.SoCTThu, read.MaKho, read.GhiChu, read.LoaiGhiSo, read.NgayNhap });
            Assert.Equal(6, ChiTietNhapHangBO.GetChiTietNhapHang(c2.MaChiTietNH).SoLuong);
            // Stock is 8 plus 6: c2 counts at its updated 6, not 4 plus 6, so the line update
            // replaced its earlier quantity. Only one warehouse holds the item, so the total
            // across warehouses is the same 14.
            Assert.Equal(14, GeneralDAL.GetTonKho(mh.MaMH, kho));
            Assert.Equal(14, GeneralDAL.GetTonKho(mh.MaMH));

            // The kinds of entry in use, from both the BO and GeneralDAL.
            Assert.Contains(NhapHangBO.SelectAllLoaiGhiSo().Tables[0].Rows.Cast<DataRow>(), r => (string)r["LoaiGhiSo"] == "Loại " + tag);
            Assert.Contains(GeneralDAL.SelectAllLoaiGhiSo().Tables[0].Rows.Cast<DataRow>(), r => (string)r["LoaiGhiSo"] == "Loại " + tag);

            // The receipt report: one row per line, with the item and the amount.
            DataTable rep = GeneralDAL.Report_NhapHang("NhapHang.SoCTThu='N" + tag + "'", "ChiTietNhapHang.SoLuong desc").Tables[0];
            Assert.Equal(2, rep.Rows.Count);
            Assert.Equal(new[] { 8.0, 6.0 }, rep.Rows.Cast<DataRow>().Select(r => (double)r["SoLuong"]).ToArray());
            Assert.Equal(38.0, rep.Rows.Cast<DataRow>().Sum(r => (double)r["ThanhTien"]));
            Assert.Equal("MH" + tag, rep.Rows[0]["Code"]);
            Assert.Equal("Kho nhập " + tag, rep.Rows[0]["TenKho"]);

            // Plain BO calls; a deleted line no longer counts in stock.
            Assert.Single(NhapHangBO.SelectByCondition("MaKho=" + kho, "NgayNhap"));
            Assert.Contains(NhapHangBO.SelectAll(), n => n.MaNH == saved.MaNH);
            Assert.Single(NhapHangBO.SelectTableByCondition("MaNH=" + saved.MaNH, "").Tables[0].Rows);
            Assert.Equal(2, ChiTietNhapHangBO.SelectByCondition("MaNH=" + saved.MaNH, "MaChiTietNH").Count);
            Assert.Contains(ChiTietNhapHangBO.SelectAll(), c => c.MaChiTietNH == c1.MaChiTietNH);
            // Deleting c1 takes its 8 out of stock, leaving the 6 of c2.
            ChiTietNhapHangBO.DeleteChiTietNhapHang(c1.MaChiTietNH);
            Assert.Equal(6, GeneralDAL.GetTonKho(mh.MaMH, kho));
            using (SqlConnection con = Open())
            {
                SqlTransaction ts = con.BeginTransaction();
                // Line and header are deleted on one transaction, the line first; after the commit
                // both are gone and stock is back to 0.
                ctDao.DeleteChiTietNhapHangTransaction(c2.MaChiTietNH, con, ts);
                nhDao.DeleteNhapHangTransaction(saved.MaNH, con, ts);
                ts.Commit();
            }
            Assert.Equal(0, NhapHangBO.GetNhapHang(saved.MaNH).MaNH);
            Assert.Equal(0, GeneralDAL.GetTonKho(mh.MaMH, kho));
            // A second receipt is removed through the condition deletes: its lines by MaNH, then
            // its header by document number.
            long other = SaveReceipt("M" + tag, ngay, kho, mh.MaMH, 1, 1);
            ChiTietNhapHangBO.DeleteChiTietNhapHangByCondition("MaNH=" + other);
            NhapHangBO.DeleteNhapHangByCondition("SoCTThu='M" + tag + "'");
            Assert.Equal(0, NhapHangBO.GetNhapHang(other).MaNH);
        }

        /// <summary>
        /// Goods issues: the monthly issue code sequence, headers and lines saved and deleted on
        /// transactions, and transfers between two warehouses that move stock without changing the
        /// item's total.
        /// </summary>
        [Fact]
        public void GoodsIssued_CodeSequence_TransactionalSave_TransferMovesStock()
        {
            string tag = Tag();
            MatHangEntity mh = NewItem(tag);
            int a = NewKho("Kho A " + tag), b = NewKho("Kho B " + tag);
            // A date in this run's own year keeps the month's code sequence free of issues from
            // other runs.
            DateTime ngay = new DateTime(Year(), 3, 9);
            SaveReceipt("N" + tag, ngay, a, mh.MaMH, 30, 1);

            // The next code of the month, then the one after once it is used.
            string code = GeneralDAL.GetCodePhieuXuat(ngay);
            Assert.Equal("PX" + ngay.ToString("yyMM"), code.Substring(0, 6));
            var xDao = new XuatDAO();
            var ctDao = new ChiTietXuatDAO();
            XuatEntity x = new XuatEntity { Code = code, Ngay = ngay, TuKho = a, DenKho = b, DienGiai = "Chuyển " + tag };
            ChiTietXuatEntity l1 = new ChiTietXuatEntity { MaMH = mh.MaMH, SL = 10 };
            ChiTietXuatEntity l2 = new ChiTietXuatEntity { MaMH = mh.MaMH, SL = 2 };
            using (SqlConnection con = Open())
            {
                SqlTransaction ts = con.BeginTransaction();
                xDao.SaveXuatTransaction(x, con, ts);
                l1.MaXuat = x.MaXuat; l2.MaXuat = x.MaXuat;
                ctDao.SaveChiTietXuatTransaction(l1, con, ts);
                ctDao.SaveChiTietXuatTransaction(l2, con, ts);
                l2.SL = 5;
                // Saving l2 again with SL 5 updates its quantity from 2.
                ctDao.SaveChiTietXuatTransaction(l2, con, ts);
                ts.Commit();
            }
            // Once an issue with the returned code is stored, the number in the next code is one
            // higher.
            Assert.Equal(int.Parse(code.Substring(6)) + 1, int.Parse(GeneralDAL.GetCodePhieuXuat(ngay).Substring(6)));
            // Lines of 10 and 5 move 15 from A to B: A drops from 30 to 15, B rises to 15, and the
            // total stays 30.
            Assert.Equal(15, GeneralDAL.GetTonKho(mh.MaMH, a));
            Assert.Equal(15, GeneralDAL.GetTonKho(mh.MaMH, b));
            Assert.Equal(30, GeneralDAL.GetTonKho(mh.MaMH));

            // Lines deleted in a rolled-back transaction come back; the header update stays after commit.
            using (SqlConnection con = Open())
            {
                SqlTransaction ts = con.BeginTransaction();
                // The rollback undoes the delete of all lines by condition on ts, so both lines
                // are counted again below.
                ctDao.DeleteChiTietXuatByConditionTransaction("MaXuat=" + x.MaXuat, con, ts);
                ts.Rollback();
            }
            Assert.Equal(2, ChiTietXuatBO.SelectByCondition("MaXuat=" + x.MaXuat, "").Count);
            using (SqlConnection con = Open())
            {
                SqlTransaction ts = con.BeginTransaction();
                // l2 is deleted and the header is updated on one transaction; its 5 return to A,
                // which goes from 15 to 20.
                ctDao.DeleteChiTietXuatTransaction(l2.MaChiTietXuat, con, ts);
                x.DienGiai = "Chuyển kho " + tag;
                xDao.SaveXuatTransaction(x, con, ts);
                ts.Commit();
            }
            Assert.Equal(20, GeneralDAL.GetTonKho(mh.MaMH, a));
            Assert.Equal("Chuyển kho " + tag, XuatBO.GetXuat(x.MaXuat).DienGiai);

            // Plain BO calls.
            XuatEntity read = XuatBO.GetXuat(x.MaXuat);
            Assert.Equal(new object[] { code, ngay, a, b }, new object[] { read.Code, read.Ngay, read.TuKho, read.DenKho });
            Assert.Single(XuatBO.SelectByCondition("TuKho=" + a, "Ngay"));
            Assert.Contains(XuatBO.SelectAll(), e => e.MaXuat == x.MaXuat);
            Assert.Single(XuatBO.SelectTableByCondition("MaXuat=" + x.MaXuat, "").Tables[0].Rows);
            Assert.Equal(10, ChiTietXuatBO.GetChiTietXuat(l1.MaChiTietXuat).SL);
            l1.SL = 4;
            // The plain BO save updates l1 from 10 to 4, so A holds 30 minus 4, that is 26.
            ChiTietXuatBO.SaveChiTietXuat(l1);
            Assert.Equal(26, GeneralDAL.GetTonKho(mh.MaMH, a));
            Assert.Contains(ChiTietXuatBO.SelectAll(), c => c.MaChiTietXuat == l1.MaChiTietXuat);
            Assert.Single(ChiTietXuatBO.SelectTableByCondition("MaXuat=" + x.MaXuat, "").Tables[0].Rows);
            long issue = SaveIssue("Y" + tag, ngay, b, 0, mh.MaMH, 1); // issue without a destination
            // This issue of 1 from B has no destination, so the quantity leaves the item: B goes
            // from 4 to 3 and the total falls from 30 to 29.
            Assert.Equal(29, GeneralDAL.GetTonKho(mh.MaMH));
            // With the issue's line and l1 deleted, nothing has left A and it is back at 30.
            ChiTietXuatBO.DeleteChiTietXuatByCondition("MaXuat=" + issue);
            ChiTietXuatBO.DeleteChiTietXuat(l1.MaChiTietXuat);
            Assert.Equal(30, GeneralDAL.GetTonKho(mh.MaMH, a));
            XuatBO.DeleteXuat(x.MaXuat);
            XuatBO.DeleteXuatByCondition("Code='Y" + tag + "'");
            Assert.Equal(0, XuatBO.GetXuat(issue).MaXuat);
            using (SqlConnection con = Open())
            {
                SqlTransaction ts = con.BeginTransaction();
                // A header saved and then deleted on the same transaction leaves no row after the
                // commit.
                XuatEntity y = xDao.SaveXuatTransaction(new XuatEntity { Code = "Z" + tag, Ngay = ngay, TuKho = a }, con, ts);
                xDao.DeleteXuatTransaction(y.MaXuat, con, ts);
                ts.Commit();
            }
            Assert.Empty(XuatBO.SelectByCondition("Code='Z" + tag + "'", ""));
        }

        /// <summary>
        /// Builds two months of movements across two warehouses in a year of its own. It then
        /// checks that current stock, the stock card, the stock report and the month-close history
        /// give the same figures.
        /// </summary>
        [Fact]
        public void StockFigures_StockCard_Report_AndMonthCloseAgree()
        {
            string tag = Tag();
            int year = Year();
            MatHangEntity mh = NewItem(tag);
            int a = NewKho("Kho A " + tag), b = NewKho("Kho B " + tag);
            DateTime m1 = new DateTime(year, 3, 1), m1End = new DateTime(year, 3, 31);
            DateTime m2 = new DateTime(year, 4, 1), m2End = new DateTime(year, 4, 30);

            // Opening 5 in A; in March: 2 boxes (24) into A, 7 moved A->B, 4 sold from B; in April: 3 issued from A.
            TonKhoBO.SaveTonKho(new TonKhoEntity { MaMH = mh.MaMH, MaKho = a, SL = 5 });
            // Two of unit 2 at price 24; A's stock rises by 24, twelve per unit.
            SaveReceipt("N" + tag, new DateTime(year, 3, 5), a, mh.MaMH, 2, 24, 2);
            // The transfer carries a time of day and is still listed within March on the card.
            SaveIssue("C" + tag, new DateTime(year, 3, 10, 9, 30, 0), a, b, mh.MaMH, 7);
            PhieuBanHangEntity bh = PhieuBanHangBO.SavePhieuBanHang(new PhieuBanHangEntity { Code = "B" + tag,
                Ngay = new DateTime(year, 3, 20), MoTa = "Bán " + tag, MaTienTe = 1, TyGia = 1 });
            // The sale line takes 4 from B in the base unit.
            ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(new ChiTietPhieuBanHangEntity { MaPhieuBH = bh.MaPhieuBH, MaMH = mh.MaMH,
                MaKho = b, MaDVT = mh.MaDVT, SLDat = 4, SLBan = 4, Gia = 10 });
            SaveIssue("X" + tag, new DateTime(year, 4, 2), a, 0, mh.MaMH, 3);

            // A holds 5 + 24 - 7 - 3 = 19 and B holds 7 - 4 = 3, 22 in all.
            Assert.Equal(19, GeneralDAL.GetTonKho(mh.MaMH, a));
            Assert.Equal(3, GeneralDAL.GetTonKho(mh.MaMH, b));
            Assert.Equal(22, GeneralDAL.GetTonKho(mh.MaMH));

            // Stock card of A for March: opening, then each document with the running balance.
            DataTable card = GeneralDAL.XemTheKho(mh.MaMH, a, m1, m1End).Tables[0];
            Assert.Equal(new[] { "", "N" + tag, "C" + tag }, card.Rows.Cast<DataRow>().Select(r => (string)r["SoCT"]).ToArray());
            Assert.Equal(new[] { 0.0, 24, 0 }, card.Rows.Cast<DataRow>().Select(r => (double)r["Nhap"]).ToArray());
            Assert.Equal(new[] { 0.0, 0, 7 }, card.Rows.Cast<DataRow>().Select(r => (double)r["Xuat"]).ToArray());
            Assert.Equal(new[] { 5.0, 29, 22 }, card.Rows.Cast<DataRow>().Select(r => (double)r["Ton"]).ToArray());
            // On B's card the transfer from A is a receipt of 7, and the sale is the third row,
            // leaving 3.
            DataTable cardB = GeneralDAL.XemTheKho(mh.MaMH, b, m1, m2End).Tables[0];
            Assert.Equal(new[] { 0.0, 7, 3 }, cardB.Rows.Cast<DataRow>().Select(r => (double)r["Ton"]).ToArray());
            Assert.Equal("B" + tag, cardB.Rows[2]["SoCT"]);
            // April's card for A opens at March's closing 22, and the April issue of 3 takes it to
            // 19.
            DataTable cardA2 = GeneralDAL.XemTheKho(mh.MaMH, a, m2, m2End).Tables[0];
            Assert.Equal(new[] { 22.0, 19 }, cardA2.Rows.Cast<DataRow>().Select(r => (double)r["Ton"]).ToArray());

            // The stock report over March, computed from the documents.
            DataTable rep = GeneralDAL.Report_TonKho(m1, m1End, "MatHang.Code='MH" + tag + "'", "MaKho").Tables[0];
            Assert.Equal(2, rep.Rows.Count);
            Assert.Equal(new object[] { a, 5.0, 24.0, 7.0, 22.0 }, Row(rep.Rows[0], "MaKho", "DauKy", "Nhap", "Xuat", "CuoiKy"));
            Assert.Equal(new object[] { b, 0.0, 7.0, 4.0, 3.0 }, Row(rep.Rows[1], "MaKho", "DauKy", "Nhap", "Xuat", "CuoiKy"));

            // Month close of March and April; closing again replaces the month, it does not add to it.
            GeneralDAL.DongKho(new DateTime(year, 3, 15), m1, m1End);
            // Closing March a second time still yields one row per warehouse for the item, two
            // rather than four. The first argument is a day inside the month.
            DataTable closed = GeneralDAL.DongKho(new DateTime(year, 3, 15), m1, m1End).Tables[0];
            Assert.Equal(2, closed.Rows.Cast<DataRow>().Count(r => (long)r["MaMH"] == mh.MaMH));
            GeneralDAL.DongKho(new DateTime(year, 4, 15), m2, m2End);
            // The month key is the two-digit month followed by the four-digit year.
            string t1 = "03" + year, t2 = "04" + year;
            Assert.Single(DongKhoBO.SelectByCondition("Thang='" + t1 + "'", ""));
            // April's close stores the period end passed to it.
            Assert.Equal(m2End, DongKhoBO.SelectByCondition("Thang='" + t2 + "'", "").Single().DenNgay);

            DataTable hist = GeneralDAL.XemLichSuTonKhoTheoThang(m1, m2End, "LichSuTonKho.MaMH=" + mh.MaMH, "").Tables[0];
            // Two warehouses over two closed months give four history rows.
            Assert.Equal(4, hist.Rows.Count);
            DataRow[] histA = hist.Select("MaKho=" + a, "Thang");
            Assert.Equal(new object[] { t1, 5.0, 24.0, 7.0, 22.0 }, Row(histA[0], "Thang", "DauKy", "Nhap", "Xuat", "CuoiKy"));
            // April for A opens with March's closing 22, and the issue of 3 leaves 19.
            Assert.Equal(new object[] { t2, 22.0, 0.0, 3.0, 19.0 }, Row(histA[1], "Thang", "DauKy", "Nhap", "Xuat", "CuoiKy"));
            DataRow[] histB = hist.Select("MaKho=" + b, "Thang");
            Assert.Equal(new object[] { 0.0, 7.0, 4.0, 3.0 }, Row(histB[0], "DauKy", "Nhap", "Xuat", "CuoiKy"));
            // B had no April movement, so its history carries 3 through the month.
            Assert.Equal(new object[] { 3.0, 0.0, 0.0, 3.0 }, Row(histB[1], "DauKy", "Nhap", "Xuat", "CuoiKy"));
            // History, stock card and current stock agree.
            Assert.Equal((double)card.Rows[card.Rows.Count - 1]["Ton"], (double)histA[0]["CuoiKy"]);
            Assert.Equal(GeneralDAL.GetTonKho(mh.MaMH, a), (double)histA[1]["CuoiKy"]);
            Assert.Equal(GeneralDAL.GetTonKho(mh.MaMH, b), (double)histB[1]["CuoiKy"]);
            // The where text can filter on the joined warehouse name; in April, B has one row.
            Assert.Single(GeneralDAL.XemLichSuTonKhoTheoThang(m2, m2End, "LichSuTonKho.MaMH=" + mh.MaMH + " and Kho.TenKho='Kho B " + tag + "'", "").Tables[0].Rows);
            // The stored rows through LichSuTonKhoBO.
            Assert.Equal(2, LichSuTonKhoBO.SelectByCondition("MaMH=" + mh.MaMH + " and Thang='" + t2 + "'", "").Count);
        }

        /// <summary>
        /// Reads the named columns in the given order, so a whole row compares in one Assert.Equal.
        /// </summary>
        private static object[] Row(DataRow r, params string[] cols)
        {
            return cols.Select(c => r[c]).ToArray();
        }

        /// <summary>
        /// Stock records per item and warehouse: CRUD, the lookup by item and warehouse, TangTonKho
        /// on a transaction, and KhoTang by item code.
        /// </summary>
        [Fact]
        public void TonKho_Crud_MatHangTonKho_TangTonKho_KhoTang()
        {
            string tag = Tag();
            MatHangEntity mh = NewItem(tag);
            int kho = NewKho("Kho " + tag);
            // Before any record exists, the lookup returns an entity with MaTK 0.
            Assert.Equal(0, TonKhoBO.GetMatHangTonKho(mh.MaMH, kho).MaTK);

            TonKhoEntity tk = TonKhoBO.SaveTonKho(new TonKhoEntity { MaMH = mh.MaMH, MaKho = kho, SL = 10, MaNguoiTao = 1 });
            Assert.True(tk.MaTK > 0);
            tk.SL = 12;
            TonKhoBO.SaveTonKho(tk);
            Assert.Equal(12, TonKhoBO.GetTonKho(tk.MaTK).SL);
            TonKhoEntity found = TonKhoBO.GetMatHangTonKho(mh.MaMH, kho);
            // The lookup also returns the item's name alongside the record's key and quantity.
            Assert.Equal(new object[] { tk.MaTK, "Hàng " + tag, 12.0 }, new object[] { found.MaTK, found.TenMH, found.SL });
            Assert.Equal(12, GeneralDAL.GetTonKho(mh.MaMH, kho));

            // TangTonKho on the caller's transaction: rolled back it changes nothing, committed it adds.
            var dao = new TonKhoDAO();
            using (SqlConnection con = Open())
            {
                SqlTransaction ts = con.BeginTransaction();
                // Adding 100 on ts is rolled back, so stock stays at 12.
                dao.TangTonKhoTransaction(mh.MaMH, kho, 100, con, ts);
                ts.Rollback();
            }
            Assert.Equal(12, GeneralDAL.GetTonKho(mh.MaMH, kho));
            int other = NewKho("Kho khác " + tag);
            using (SqlConnection con = Open())
            {
                SqlTransaction ts = con.BeginTransaction();
                // 12 plus 2.5 makes 14.5 in the first warehouse. The second warehouse gets a new
                // record holding 4, so the total is 18.5.
                dao.TangTonKhoTransaction(mh.MaMH, kho, 2.5, con, ts);
                dao.TangTonKhoTransaction(mh.MaMH, other, 4, con, ts); // no record yet: one is made
                ts.Commit();
            }
            Assert.Equal(14.5, GeneralDAL.GetTonKho(mh.MaMH, kho));
            Assert.Equal(4, TonKhoBO.GetMatHangTonKho(mh.MaMH, other).SL);
            Assert.Equal(18.5, GeneralDAL.GetTonKho(mh.MaMH));

            // KhoTang by item code returns the record; an unknown code changes nothing.
            DataTable kt = GeneralDAL.KhoTang("MH" + tag, other, -1).Tables[0];
            Assert.Equal(3.0, (double)kt.Rows[0]["SL"]);
            // An unknown code returns no rows, and the total stays at 17.5.
            Assert.Empty(GeneralDAL.KhoTang("Không có " + tag, other, 5).Tables[0].Rows);
            Assert.Equal(17.5, GeneralDAL.GetTonKho(mh.MaMH));

            Assert.Equal(2, TonKhoBO.SelectByCondition("MaMH=" + mh.MaMH, "MaKho").Count);
            Assert.Contains(TonKhoBO.SelectAll(), t => t.MaTK == tk.MaTK);
            Assert.Equal(2, TonKhoBO.SelectTableByCondition("MaMH=" + mh.MaMH, "").Tables[0].Rows.Count);
            // The key delete removes the first record and the condition delete removes the one in
            // the other warehouse, after which GetTonKho gives 0.
            TonKhoBO.DeleteTonKho(tk.MaTK);
            Assert.Equal(0, TonKhoBO.GetTonKho(tk.MaTK).MaTK);
            TonKhoBO.DeleteTonKhoByCondition("MaMH=" + mh.MaMH);
            Assert.Equal(0, GeneralDAL.GetTonKho(mh.MaMH));
        }

        /// <summary>
        /// Plain CRUD of the monthly history rows and the month-close rows, each under a month key
        /// of its own.
        /// </summary>
        [Fact]
        public void LichSuTonKho_And_DongKho_Crud()
        {
            string tag = Tag();
            MatHangEntity mh = NewItem(tag);
            // Six characters like the month keys built in StockFigures, but starting with 9, which
            // no two-digit month does, so the key cannot match a real month.
            string thang = "9" + Tag().Substring(0, 5);
            LichSuTonKhoEntity ls = LichSuTonKhoBO.SaveLichSuTonKho(new LichSuTonKhoEntity { MaMH = mh.MaMH, Thang = thang, MaKho = 1,
                DauKy = 10, Nhap = 5, Xuat = 3, CuoiKy = 12 });
            Assert.True(ls.MaLSTK > 0);
            ls.Xuat = 4; ls.CuoiKy = 11;
            // The update keeps MaLSTK and changes Xuat and CuoiKy.
            LichSuTonKhoBO.SaveLichSuTonKho(ls);
            LichSuTonKhoEntity r = LichSuTonKhoBO.GetLichSuTonKho(ls.MaLSTK);
            Assert.Equal(new object[] { thang, 10.0, 5.0, 4.0, 11.0 }, new object[] { r.Thang, r.DauKy, r.Nhap, r.Xuat, r.CuoiKy });
            Assert.Contains(LichSuTonKhoBO.SelectAll(), e => e.MaLSTK == ls.MaLSTK);
            Assert.Single(LichSuTonKhoBO.SelectTableByCondition("Thang='" + thang + "'", "").Tables[0].Rows);
            LichSuTonKhoBO.DeleteLichSuTonKho(ls.MaLSTK);
            Assert.Equal(0, LichSuTonKhoBO.GetLichSuTonKho(ls.MaLSTK).MaLSTK);
            // A second row in the same month, removed by the condition delete on Thang.
            LichSuTonKhoBO.SaveLichSuTonKho(new LichSuTonKhoEntity { MaMH = mh.MaMH, Thang = thang, MaKho = 2 });
            LichSuTonKhoBO.DeleteLichSuTonKhoByCondition("Thang='" + thang + "'");
            Assert.Empty(LichSuTonKhoBO.SelectByCondition("Thang='" + thang + "'", ""));

            DongKhoEntity dk = DongKhoBO.SaveDongKho(new DongKhoEntity { Thang = thang, TuNgay = new DateTime(2026, 1, 1), DenNgay = new DateTime(2026, 1, 31) });
            Assert.True(dk.MaDongKho > 0);
            dk.DenNgay = new DateTime(2026, 1, 30);
            // Saving dk with its key set updates DenNgay in place.
            DongKhoBO.SaveDongKho(dk);
            Assert.Equal(new DateTime(2026, 1, 30), DongKhoBO.GetDongKho(dk.MaDongKho).DenNgay);
            Assert.Contains(DongKhoBO.SelectAll(), d => d.MaDongKho == dk.MaDongKho);
            Assert.Single(DongKhoBO.SelectTableByCondition("Thang='" + thang + "'", "").Tables[0].Rows);
            DongKhoBO.DeleteDongKho(dk.MaDongKho);
            Assert.Equal(0, DongKhoBO.GetDongKho(dk.MaDongKho).MaDongKho);
            // A second close for the month, removed by the condition delete.
            DongKhoBO.SaveDongKho(new DongKhoEntity { Thang = thang, TuNgay = DateTime.Today, DenNgay = DateTime.Today });
            DongKhoBO.DeleteDongKhoByCondition("Thang='" + thang + "'");
            Assert.Empty(DongKhoBO.SelectByCondition("Thang='" + thang + "'", ""));
        }
    }
}
