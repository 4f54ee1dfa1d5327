/*
 * Integration tests that drive the sales-invoice business objects and data helpers against a live
 * database. Each test first builds its own warehouse, units, customer and stocked items through
 * Setup, with a random suffix from Tag on every code so rows from different runs do not collide.
 * Most tests save an invoice through one of the SaveFullPhieuBanHang forms, then read back by code
 * the header, its lines and the X-prefixed accounting voucher the save posts. BOEvents records the
 * static events PhieuBanHangBO raises during a save, so tests can check error messages, per-line
 * progress and completion counts. Balances, codes and prices are then checked through GeneralDAL
 * helpers against amounts worked out by hand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRAMETO.BusinessLogic;
using BRAMETO.Entity;
using BRAMETO.SQLServerDAL;
using Xunit;
using BLErr = BRAMETO.BusinessLogic.EventArgsError;
using BLCT = BRAMETO.BusinessLogic.EventArgsChiTiet;

namespace BRAMETO.Tests
{
    // Phiếu bán hàng: lưu, kiểm tra tồn kho / hạn mức nợ, bút toán X<code>, xóa và các hàm phụ
    // (db/060_sales.sql). USD = 2, VND = 1, TyGia = VND cho 1 USD.
    public class SalesTests
    {
        /// <summary>
        /// Takes the first eight hex digits of a fresh GUID (format N has no dashes). Tests use it
        /// as a suffix on names and codes, so rows from one run can be found with EndsWith or like
        /// '%...'.
        /// </summary>
        private static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        // Listens to the static events of PhieuBanHangBO for the length of a using block.
        private sealed class BOEvents : IDisposable
        {
            /// <summary>
            /// Holds every ErrorUpdate args raised while subscribed, in order; tests check their
            /// Message and ChiTietSai.
            /// </summary>
            public readonly List<BLErr> Errors = new List<BLErr>();
            /// <summary>
            /// Holds the AfterUpdateChiTiet messages in the order they are raised. The first test
            /// expects one message per line for the save, then one per line for the accounting
            /// step.
            /// </summary>
            public readonly List<string> ChiTiet = new List<string>();
            /// <summary>
            /// Counts AfterUpdate raises. A successful save is expected to raise it once; a refused
            /// or failed save never raises it.
            /// </summary>
            public int Done;
            public BOEvents()
            {
                // The handlers are static, so they are attached here and removed in Dispose. A
                // handler left attached would keep recording events from every later save in the
                // process.
                PhieuBanHangBO.ErrorUpdate += OnError;
                PhieuBanHangBO.AfterUpdateChiTiet += OnChiTiet;
                PhieuBanHangBO.AfterUpdate += OnDone;
            }
            private void OnError(object s, BLErr e) { Errors.Add(e); }
            private void OnChiTiet(object s, BLCT e) { ChiTiet.Add(e.Message); }
            private void OnDone(object s, EventArgs e) { Done++; }
            public void Dispose()
            {
                PhieuBanHangBO.ErrorUpdate -= OnError;
                PhieuBanHangBO.AfterUpdateChiTiet -= OnChiTiet;
                PhieuBanHangBO.AfterUpdate -= OnDone;
            }
        }

        // Kho, đơn vị, khách hàng và mặt hàng có tồn kho cho một phiếu.
        private sealed class Setup
        {
            /// <summary>
            /// Suffix shared by every name and code this setup creates, so each test can pick out
            /// its own rows among those of other runs.
            /// </summary>
            public string T = Tag();
            /// <summary>
            /// Item registers DVT with factor 1 and Hop with factor 12, so a line entered in Hop
            /// counts as twelve base units when stock is checked.
            /// </summary>
            public int Kho, DVT, Hop; // Hop: a box of 12
            public KhachHangEntity KH;
            /// <summary>
            /// The first test passes 1000 as the credit limit. Tests that are not about the limit
            /// pass 1e9 so the check never blocks them.
            /// </summary>
            public Setup(double hanMucNo)
            {
                Kho = KhoBO.SaveKho(new KhoEntity { TenKho = "Kho " + T }).MaKho;
                DVT = DonViTinhBO.SaveDonViTinh(new DonViTinhEntity { TenDVT = "Cai " + T }).MaDVT;
                Hop = DonViTinhBO.SaveDonViTinh(new DonViTinhEntity { TenDVT = "Hop " + T }).MaDVT;
                KH = KhachHangBO.SaveKhachHang(new KhachHangEntity { Code = "KH" + T, TenKH = "Khach " + T, HanMucNo = hanMucNo });
            }
            public MatHangEntity Item(string name, double ton)
            {
                // The second unit, Hop at 12 per base unit, is what the short-stock case and the
                // CIF box price rely on.
                MatHangEntity mh = MatHangBO.SaveMatHang(new MatHangEntity { Code = name + T, TenMH = "Hang " + name + T, MaDVT = DVT, TyLeQuyDoi = 1, MaDVT2 = Hop, TyLeQuyDoi2 = 12 });
                // A stock row in the setup's warehouse is written only when ton is positive; with
                // 0 the item has no stock row at all.
                if (ton > 0)
                    TonKhoBO.SaveTonKho(new TonKhoEntity { MaMH = mh.MaMH, MaKho = Kho, SL = ton });
                return mh;
            }
            public PhieuBanHangEntity Header(string code, int maTienTe, double mua, DateTime ngay)
            {
                // Every header uses the fixed rate 20000 and the setup's customer. MoTa is "Phieu
                // " plus the bare code, and the rollback checks compare against that. Mua is
                // passed in as the total the caller has worked out for its lines.
                return new PhieuBanHangEntity { Code = code + T, Ngay = ngay, MaKH = KH.MaKH, MaTienTe = maTienTe, TyGia = 20000, Mua = mua, MoTa = "Phieu " + code };
            }
            public ChiTietPhieuBanHangEntity Line(MatHangEntity mh, double gia, double sl, double vat = 0, double tax = 0, int loaiCK = 0, double ck = 0)
            {
                // Lines always use the setup's warehouse, the base unit DVT and MaGia 1, with
                // SLDat equal to SLBan. Going by the worked totals, ck is a fraction of the amount
                // under LoaiCK 0 and a plain amount under LoaiCK 1.
                return new ChiTietPhieuBanHangEntity { MaMH = mh.MaMH, MaKho = Kho, MaDVT = DVT, MaGia = 1, Gia = gia, SLDat = sl, SLBan = sl, VAT = vat, Tax = tax, LoaiCK = loaiCK, ChietKhau = ck };
            }
        }

        /// <summary>
        /// Builds the DataTable form the save accepts: one column named Object, with one entity per
        /// row in the given order.
        /// </summary>
        private static DataTable Table(params ChiTietPhieuBanHangEntity[] lines)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Object", typeof(object));
            foreach (ChiTietPhieuBanHangEntity l in lines)
                dt.Rows.Add(l);
            dt.Rows.Add(DBNull.Value); // a row without an entity is skipped
            return dt;
        }

        private static PhieuBanHangEntity ByCode(string code)
        {
            // Looks an invoice up by its unique test code. SingleOrDefault gives null when no row
            // exists, which is how tests prove a refused or rolled-back save left nothing behind.
            return PhieuBanHangBO.SelectByCondition("Code='" + code + "'", "").SingleOrDefault();
        }

        private static List<ChiTietPhieuEntity> VoucherLines(string code, out PhieuEntity x)
        {
            // The voucher for an invoice has the invoice code with X in front. When none exists, x
            // is null and an empty list is returned, so callers can still assert Empty or a Sum of
            // zero.
            x = PhieuBO.SelectByCondition("Code='X" + code + "'", "").SingleOrDefault();
            if (x == null) return new List<ChiTietPhieuEntity>();
            // Entries are ordered by key, and the first test's index-based checks rely on that
            // order.
            return ChiTietPhieuBO.SelectByCondition("MaPhieu=" + x.MaPhieu, "MaCTPhieu").ToList();
        }

        // Thu tiền cho một phiếu bán hàng: Nợ 1111 / Có 1311, gắn với phiếu qua MaCTLienQuan.
        private static void Pay(PhieuBanHangEntity bh, double giaTri, int maTienTe, DateTime ngay)
        {
            // Each payment is its own voucher, with a fresh T code, MaLoaiPhieu 5 and the invoice
            // key in MaCTLienQuan. GiaTri is in the currency maTienTe, so a VND payment counts at
            // the 20000 rate when balances are worked out.
            PhieuEntity p = PhieuBO.SavePhieu(new PhieuEntity { Code = "T" + Tag(), Ngay = ngay, MaKH = bh.MaKH, MaLoaiPhieu = 5, MaTienTe = maTienTe, MaCTLienQuan = bh.MaPhieuBH, TyGia = 20000 });
            ChiTietPhieuBO.SaveChiTietPhieu(new ChiTietPhieuEntity { MaPhieu = p.MaPhieu, GiaTri = giaTri, TyGia = 20000, TKNO = "1111", TKCO = "1311" });
        }

        [Fact]
        public void SaveFull_DataTable_PostsVoucher_RefusesShortStockAndCreditLimit()
        {
            // A limit of 1000 is low enough that the later invoices in this test reach it.
            Setup s = new Setup(1000);
            // A starts with 100 in stock and B with 10, enough for the first invoice.
            MatHangEntity a = s.Item("A", 100), b = s.Item("B", 10);
            // A: 2*100 less 10% = 180 gross with VAT 10% inside; B: 4*50*(1+5%) less 0.5 = 209.5.
            PhieuBanHangEntity h = s.Header("S", 2, 389.5, DateTime.Today);
            // A: VAT 0.1 with LoaiCK 0 and ck 0.1 takes 10% off 2 × 100 = 200, giving 180. B: Tax
            // 0.05 raises 4 × 50 = 200 to 210, and LoaiCK 1 takes 0.5 off, giving 209.5.
            ChiTietPhieuBanHangEntity la = s.Line(a, 100, 2, vat: 0.1, ck: 0.1), lb = s.Line(b, 50, 4, tax: 0.05, loaiCK: 1, ck: 0.5);
            using (BOEvents ev = new BOEvents())
            {
                // The deleted list is empty, so this saves a new header and both lines, then posts
                // the voucher.
                PhieuBanHangBO.SaveFullPhieuBanHang(h, Table(la, lb), new List<ChiTietPhieuBanHangEntity>());
                Assert.Empty(ev.Errors);
                Assert.Equal(1, ev.Done);
                // The two line saves report first, then one accounting message per line. This
                // shows posting runs only after every line is stored.
                Assert.Equal(new[] { "Cập nhật CT", "Cập nhật CT", "Cập nhật Kế Toán CT", "Cập nhật Kế Toán CT" }, ev.ChiTiet.ToArray());
            }
            // h keeps key 0 while la receives the saved key, so callers of this form must read the
            // header back by code.
            Assert.Equal(0, h.MaPhieuBH); // a clone is saved
            PhieuBanHangEntity saved = ByCode(h.Code);
            Assert.NotNull(saved);
            Assert.Equal(saved.MaPhieuBH, la.MaPhieuBH);
            var lines = ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + saved.MaPhieuBH, "MaCTPhieuBH");
            Assert.Equal(new[] { a.MaMH, b.MaMH }, lines.Select(l => l.MaMH).ToArray());
            // An amount discount is stored as given and is not turned into a rate.
            Assert.Equal(0.5, lines[1].ChietKhau);

            PhieuEntity x;
            var vl = VoucherLines(h.Code, out x);
            Assert.Equal(saved.MaPhieuBH, x.MaCTLienQuan);
            // The sales voucher has type 0 and is tied to the invoice through MaCTLienQuan and to
            // the same customer.
            Assert.Equal(0, x.MaLoaiPhieu);
            Assert.Equal(s.KH.MaKH, x.MaKH);
            // Each invoice line gives a pair of entries, crediting 5111 and then 3331, and every
            // entry debits 1311.
            Assert.Equal(new[] { "5111", "3331", "5111", "3331" }, vl.Select(c => c.TKCO).ToArray());
            Assert.All(vl, c => Assert.Equal("1311", c.TKNO));
            // For A the VAT is inside the 180. So 180 / 1.1 ≈ 163.636 goes to 5111 and 180 × 0.1 /
            // 1.1 ≈ 16.364 to 3331, which sum back to 180.
            Assert.Equal(180 / 1.1, vl[0].GiaTri, 6);
            Assert.Equal(180 * 0.1 / 1.1, vl[1].GiaTri, 6);
            // B has no VAT, so its whole 209.5, tax included, goes to 5111 and its 3331 entry is
            // 0.
            Assert.Equal(209.5, vl[2].GiaTri, 6);
            Assert.Equal(0, vl[3].GiaTri, 6);
            // With no payments yet, the customer's USD debt and this invoice's balance both equal
            // the 389.5 total.
            Assert.Equal(389.5, GeneralDAL.GetNoUSDKH(s.KH.MaKH), 6);
            Assert.Equal(389.5, GeneralDAL.BHConNo(saved.MaPhieuBH), 6);

            // Stock is checked in the base unit, line by line. A has 98 left: 8 boxes (96) pass,
            // 9 boxes (108) are short; nothing is saved and the short line is listed.
            PhieuBanHangEntity h2 = s.Header("N", 2, 0, DateTime.Today);
            // Both A lines are in boxes. B's single unit passes, so only the second A line is
            // short.
            ChiTietPhieuBanHangEntity shortLine = s.Line(a, 1, 9), boxes = s.Line(a, 1, 8);
            shortLine.MaDVT = boxes.MaDVT = s.Hop;
            using (BOEvents ev = new BOEvents())
            {
                // The passing lines come before shortLine in the table, yet the check still
                // reaches it, and ChiTietSai carries that exact entity.
                PhieuBanHangBO.SaveFullPhieuBanHang(h2, Table(s.Line(b, 1, 1), boxes, shortLine), new List<ChiTietPhieuBanHangEntity>());
                BLErr e = Assert.Single(ev.Errors);
                Assert.Same(shortLine, Assert.Single(e.ChiTietSai));
                // The message gives the item code, the stock left and the quantity as
                // count*factor, then a space and a newline.
                Assert.Equal(a.Code + " Ton Kho = 98 Ban = 9*12 \n", e.Message);
                Assert.Equal(0, ev.Done);
            }
            // The refusal happens before anything is written, so no header with this code exists.
            Assert.Null(ByCode(h2.Code));

            // Credit limit 1000 USD, debt 389.5: a VND invoice counts at its rate (12,000,000 / 20000 = 600).
            PhieuBanHangEntity h3 = s.Header("V", 1, 12000000, DateTime.Today);
            using (BOEvents ev = new BOEvents())
            {
                // 4 × 3,000,000 = 12,000,000 VND counts as 600 USD, and 389.5 + 600 = 989.5 is
                // within 1000, so the save goes through.
                PhieuBanHangBO.SaveFullPhieuBanHang(h3, Table(s.Line(b, 3000000, 4)), new List<ChiTietPhieuBanHangEntity>());
                Assert.Empty(ev.Errors);
                Assert.Equal(1, ev.Done);
            }
            Assert.Equal(989.5, GeneralDAL.GetNoUSDKH(s.KH.MaKH), 6);
            PhieuBanHangEntity h4 = s.Header("O", 2, 20, DateTime.Today);
            using (BOEvents ev = new BOEvents())
            {
                // Only 10.5 is left under the limit, so a 20 USD invoice is refused.
                PhieuBanHangBO.SaveFullPhieuBanHang(h4, Table(s.Line(a, 20, 1)), new List<ChiTietPhieuBanHangEntity>());
                Assert.Equal("Nợ khách hàng quá hạn mức. Không thể xuất bán hàng.", Assert.Single(ev.Errors).Message);
                Assert.Equal(0, ev.Done);
            }
            Assert.Null(ByCode(h4.Code));
            // No voucher is posted for a refused invoice either.
            Assert.Empty(VoucherLines(h4.Code, out x));
            // An amount discount counts as an amount: 20 less 5 = 15 is over the 10.5 left.
            PhieuBanHangEntity h5 = s.Header("Q", 2, 15, DateTime.Today);
            using (BOEvents ev = new BOEvents())
            {
                // With LoaiCK 1, ck 5 means 5 off, not 500%.
                PhieuBanHangBO.SaveFullPhieuBanHang(h5, Table(s.Line(a, 20, 1, loaiCK: 1, ck: 5)), new List<ChiTietPhieuBanHangEntity>());
                Assert.Equal("Nợ khách hàng quá hạn mức. Không thể xuất bán hàng.", Assert.Single(ev.Errors).Message);
            }
            Assert.Null(ByCode(h5.Code));
        }

        [Fact]
        public void SaveFull_List_TransactionScope_AllOrNothing()
        {
            // A limit of 1e9 keeps the credit check out of the way.
            Setup s = new Setup(1e9);
            MatHangEntity a = s.Item("A", 100);
            // A separate invoice owns old, the line that is later passed in the deleted list.
            PhieuBanHangEntity other = PhieuBanHangBO.SavePhieuBanHang(s.Header("P", 2, 0, DateTime.Today));
            ChiTietPhieuBanHangEntity old = s.Line(a, 5, 1);
            old.MaPhieuBH = other.MaPhieuBH;
            ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(old);

            // New header: unattached lines take its key, an attached line keeps its own, the deleted line goes.
            PhieuBanHangEntity h = s.Header("L", 2, 0, DateTime.Today);
            ChiTietPhieuBanHangEntity attached = s.Line(a, 7, 2);
            attached.MaPhieuBH = other.MaPhieuBH;
            var list = new List<ChiTietPhieuBanHangEntity> { s.Line(a, 6, 3), attached };
            // The list form works on the entities it is given, so h itself receives its key here,
            // unlike under the DataTable form.
            PhieuBanHangBO.SaveFullPhieuBanHang(h, list, new List<ChiTietPhieuBanHangEntity> { old });
            Assert.True(h.MaPhieuBH > 0);
            Assert.Equal(h.MaPhieuBH, ByCode(h.Code).MaPhieuBH);
            // Only the unattached line moved to h. The attached line (Gia 7) stayed with other,
            // and old (Gia 5) is gone, so 7 is the only price left there.
            Assert.Equal(new[] { 6.0 }, ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + h.MaPhieuBH, "").Select(l => l.Gia).ToArray());
            Assert.Equal(new[] { 7.0 }, ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + other.MaPhieuBH, "").Select(l => l.Gia).ToArray());
            // Every entity in the list is written back with its new key.
            Assert.True(list.All(l => l.MaCTPhieuBH > 0));
            // Getting a deleted key returns an empty entity with key 0 rather than null.
            Assert.Equal(0, ChiTietPhieuBanHangBO.GetChiTietPhieuBanHang(old.MaCTPhieuBH).MaCTPhieuBH);

            // A failure after the header and the first line are saved leaves nothing behind.
            PhieuBanHangEntity bad = s.Header("F", 2, 0, DateTime.Today);
            // The null second entry throws after the header and the first line are stored. bad
            // keeps the key it was given, but the rows are gone, so both writes were undone with
            // the failure.
            Assert.Throws<NullReferenceException>(() => PhieuBanHangBO.SaveFullPhieuBanHang(bad,
                new List<ChiTietPhieuBanHangEntity> { s.Line(a, 8, 1), null }, new List<ChiTietPhieuBanHangEntity>()));
            Assert.True(bad.MaPhieuBH > 0);
            Assert.Null(ByCode(bad.Code));
            Assert.Empty(ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + bad.MaPhieuBH, ""));

            // Later calls in the process still work and commit.
            PhieuBanHangEntity next = s.Header("G", 2, 0, DateTime.Today);
            // A single line is saved under next; the checks below find its header and line stored.
            PhieuBanHangBO.SaveFullPhieuBanHang(next, new List<ChiTietPhieuBanHangEntity> { s.Line(a, 9, 1) }, new List<ChiTietPhieuBanHangEntity>());
            Assert.Equal(next.MaPhieuBH, ByCode(next.Code).MaPhieuBH);
            Assert.Single(ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + next.MaPhieuBH, ""));
        }

        [Fact]
        public void SaveFull_ObjectForm_BOTransaction_AndDAOTransaction()
        {
            Setup s = new Setup(1e9);
            MatHangEntity a = s.Item("A", 100);
            // An empty deleted list, shared by the saves below.
            var none = new List<ChiTietPhieuBanHangEntity>();

            // The thread-start form hands the list on to the DataTable save.
            PhieuBanHangEntity h1 = s.Header("J", 2, 12, DateTime.Today);
            using (BOEvents ev = new BOEvents())
            {
                // The object form takes a list of the header, the DataTable and the deleted list,
                // in the same order as the three-argument form.
                PhieuBanHangBO.SaveFullPhieuBanHang((object)new List<object> { h1, Table(s.Line(a, 12, 1)), none });
                Assert.Equal(1, ev.Done);
            }
            Assert.NotNull(ByCode(h1.Code));
            // Putting the deleted list where the DataTable belongs makes the cast fail. The
            // exception reaches the caller rather than ErrorUpdate.
            Assert.Throws<InvalidCastException>(() => PhieuBanHangBO.SaveFullPhieuBanHang((object)new List<object> { h1, none, none }));

            // A step that throws after the header is saved (here a listener) undoes a new invoice.
            PhieuBanHangEntity h0 = s.Header("U", 2, 1, DateTime.Today);
            ChiTietPhieuBanHangEntity l0 = s.Line(a, 1, 1);
            // This listener throws on the first per-line message, after the header and line are
            // stored.
            BRAMETO.BusinessLogic.UpdateChiTietComplete boom = (o, e) => { throw new InvalidOperationException("boom"); };
            using (BOEvents ev = new BOEvents())
            {
                PhieuBanHangBO.AfterUpdateChiTiet += boom;
                // finally removes the throwing listener even if the save throws, so it cannot fire
                // during later steps or tests.
                try { PhieuBanHangBO.SaveFullPhieuBanHang(h0, Table(l0), none); }
                finally { PhieuBanHangBO.AfterUpdateChiTiet -= boom; }
                Assert.Equal(0, ev.Done);
                // The BO catches the exception and reports it through ErrorUpdate, with a fixed
                // prefix and the original message at the end, instead of rethrowing.
                Assert.StartsWith("Save Phieu xuat BH bi loi!", Assert.Single(ev.Errors).Message);
                Assert.EndsWith("boom", ev.Errors[0].Message);
            }
            // The line received the new key before the failure, but neither the header row nor the
            // line row remains.
            Assert.True(l0.MaPhieuBH > 0);
            Assert.Null(ByCode(h0.Code));
            Assert.Empty(ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + l0.MaPhieuBH, ""));
            PhieuEntity x;
            // A failure while posting also takes away the voucher and its entries.
            PhieuBanHangEntity h5 = s.Header("W", 2, 1, DateTime.Today);
            // This listener throws only on accounting messages, so the header and lines are stored
            // and posting has begun when it fails.
            BRAMETO.BusinessLogic.UpdateChiTietComplete late = (o, e) => { if (e.Message == "Cập nhật Kế Toán CT") throw new InvalidOperationException("late"); };
            PhieuBanHangBO.AfterUpdateChiTiet += late;
            try { PhieuBanHangBO.SaveFullPhieuBanHang(h5, Table(s.Line(a, 1, 1)), none); }
            finally { PhieuBanHangBO.AfterUpdateChiTiet -= late; }
            Assert.Null(ByCode(h5.Code));
            Assert.Empty(VoucherLines(h5.Code, out x));
            // x being null shows the voucher header was removed along with its entries.
            Assert.Null(x);
            // A failure while saving an existing invoice puts back its header, lines and voucher.
            PhieuBanHangEntity h6 = s.Header("R", 2, 5, DateTime.Today);
            // Two lines, Gia 2 and 3, give a voucher total of 5.
            PhieuBanHangBO.SaveFullPhieuBanHang(h6, Table(s.Line(a, 2, 1), s.Line(a, 3, 1)), none);
            h6 = ByCode(h6.Code);
            // The plain BO save and its Transaction variant are both run through the same failing
            // edit.
            foreach (Action<DataTable, List<ChiTietPhieuBanHangEntity>> save in new Action<DataTable, List<ChiTietPhieuBanHangEntity>>[] {
                (t, d) => PhieuBanHangBO.SaveFullPhieuBanHang(h6, t, d), (t, d) => PhieuBanHangBO.SaveFullPhieuBanHangTransaction(h6, t, d) })
            {
                // Lines are re-read on each pass ordered by Gia, so stored[0] is the 2 line and
                // stored[1] the 3 line.
                var stored = ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + h6.MaPhieuBH, "Gia");
                h6.MoTa = "changed";
                stored[0].SLBan = 4;
                PhieuBanHangBO.AfterUpdateChiTiet += late;
                // This save would change MoTa, raise stored[0] to 4, add a 9 line and delete the 3
                // line. After the throw during posting, all of it must be undone.
                try { save(Table(stored[0], s.Line(a, 9, 1)), new List<ChiTietPhieuBanHangEntity> { stored[1] }); }
                finally { PhieuBanHangBO.AfterUpdateChiTiet -= late; }
                Assert.Equal("Phieu R", PhieuBanHangBO.GetPhieuBanHang(h6.MaPhieuBH).MoTa);
                Assert.Equal(new[] { "2x1", "3x1" }, ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + h6.MaPhieuBH, "Gia").Select(l => l.Gia + "x" + l.SLBan).ToArray());
                // The voucher is back to the original total of 5, not one for the edited lines.
                Assert.Equal(5, VoucherLines(h6.Code, out x).Sum(c => c.GiaTri), 6);
            }

            PhieuBanHangEntity h2 = s.Header("K", 2, 13, DateTime.Today);
            using (BOEvents ev = new BOEvents())
            {
                // The Transaction variant raises the same static events as the plain save.
                PhieuBanHangBO.SaveFullPhieuBanHangTransaction(h2, Table(s.Line(a, 13, 1)), none);
                Assert.Equal(1, ev.Done);
            }
            Assert.Equal(13, VoucherLines(h2.Code, out x).Sum(c => c.GiaTri), 6);
            Assert.Equal(ByCode(h2.Code).MaPhieuBH, x.MaCTLienQuan);

            // DAO path: one SqlTransaction, committed...
            PhieuBanHangDAO dao = new PhieuBanHangDAO();
            var errors = new List<string>();
            int done = 0;
            dao.ErrorUpdate += (o, e) => errors.Add(e.Message);
            dao.AfterUpdate += (o, e) => done++;
            PhieuBanHangEntity h3 = s.Header("D", 2, 30, DateTime.Today);
            ChiTietPhieuBanHangEntity l3 = s.Line(a, 10, 3);
            // The DAO gives h3 and l3 their keys directly, as the checks below show, unlike the
            // BO's DataTable form.
            dao.SaveFullPhieuBanHangTransaction((object)new List<object> { h3, Table(l3), none });
            Assert.Empty(errors);
            Assert.Equal(1, done);
            Assert.True(h3.MaPhieuBH > 0);
            Assert.Equal(h3.MaPhieuBH, l3.MaPhieuBH);
            Assert.Equal(30, VoucherLines(h3.Code, out x).Sum(c => c.GiaTri), 6);
            Assert.Equal(h3.MaPhieuBH, x.MaCTLienQuan);

            // ...and rolled back when a step fails: header and line changes are undone, the voucher stays.
            h3.MoTa = "changed";
            l3.SLBan = 1;
            // A null in the deleted list makes a step fail after the header and line are updated.
            // The DAO reports it once through ErrorUpdate and does not raise AfterUpdate.
            dao.SaveFullPhieuBanHangTransaction(h3, Table(l3), new List<ChiTietPhieuBanHangEntity> { null });
            Assert.Single(errors);
            Assert.Equal(1, done);
            // The values read back are those of the committed save, not the edits made to h3 and
            // l3 in memory.
            Assert.Equal("Phieu D", PhieuBanHangBO.GetPhieuBanHang(h3.MaPhieuBH).MoTa);
            Assert.Equal(3.0, ChiTietPhieuBanHangBO.GetChiTietPhieuBanHang(l3.MaCTPhieuBH).SLBan);
            Assert.Equal(30, VoucherLines(h3.Code, out x).Sum(c => c.GiaTri), 6);

            // The DAO checks the credit limit only for a new invoice.
            KhachHangEntity kh = KhachHangBO.GetKhachHang(s.KH.MaKH);
            // A limit of 1 is far below the invoices this test has already saved for the customer.
            kh.HanMucNo = 1;
            KhachHangBO.SaveKhachHang(kh);
            PhieuBanHangEntity h4 = s.Header("E", 2, 5, DateTime.Today);
            dao.SaveFullPhieuBanHangTransaction(h4, Table(s.Line(a, 5, 1)), none);
            Assert.Equal("Nợ khách hàng quá hạn mức. Không thể xuất bán hàng.", errors.Last());
            Assert.Null(ByCode(h4.Code));
            h3.MoTa = "again";
            // h3 already has a key, so this save skips the credit check and commits.
            dao.SaveFullPhieuBanHangTransaction(h3, Table(l3), none);
            Assert.Equal(2, done);
            Assert.Equal("again", PhieuBanHangBO.GetPhieuBanHang(h3.MaPhieuBH).MoTa);
        }

        [Fact]
        public void Crud_SelectByMaPH_AndDeleteFull()
        {
            Setup s = new Setup(1e9);
            MatHangEntity a = s.Item("A", 0), b = s.Item("B", 0);
            // A fixed date with a time of day checks that Ngay round-trips to the second.
            PhieuBanHangEntity h = s.Header("C", 2, 0, new DateTime(2024, 5, 6, 7, 8, 9));
            h.MaNguoiLap = 3; h.MaNguoiTao = 4; h.MaNguoiSua = 5; h.No = 2.5;
            PhieuBanHangBO.SavePhieuBanHang(h);
            Assert.True(h.MaPhieuBH > 0);
            // The save sets NgayTao itself, so it can only be compared with now within a margin.
            Assert.True((DateTime.Now - h.NgayTao).Duration() < TimeSpan.FromMinutes(5));
            PhieuBanHangEntity r = PhieuBanHangBO.GetPhieuBanHang(h.MaPhieuBH);
            // Mua was 0 at insert, and TyGia comes back as the 20000 set by Header.
            Assert.Equal(new object[] { h.Code, new DateTime(2024, 5, 6, 7, 8, 9), 3, s.KH.MaKH, "Phieu C", 2, 20000.0, 4, 5, 0.0, 2.5 },
                new object[] { r.Code, r.Ngay, r.MaNguoiLap, r.MaKH, r.MoTa, r.MaTienTe, r.TyGia, r.MaNguoiTao, r.MaNguoiSua, r.Mua, r.No });
            r.MoTa = "sua"; r.Mua = 7.5;
            // Saving an entity that already has a key updates the same row instead of inserting a
            // new one.
            PhieuBanHangBO.SavePhieuBanHang(r);
            Assert.Equal(h.MaPhieuBH, r.MaPhieuBH);
            Assert.Equal("sua", PhieuBanHangBO.GetPhieuBanHang(h.MaPhieuBH).MoTa);
            Assert.Contains(PhieuBanHangBO.SelectAll(), p => p.MaPhieuBH == h.MaPhieuBH && p.Mua == 7.5);
            Assert.Equal(0, PhieuBanHangBO.GetPhieuBanHang(-1).MaPhieuBH);
            DataTable dt = PhieuBanHangBO.SelectTableByCondition("Code='" + h.Code + "'", "").Tables[0];
            // MaPhieuBH comes back as a long in the DataTable.
            Assert.Equal(h.MaPhieuBH, (long)dt.Rows[0]["MaPhieuBH"]);

            // Lines: insert, update, get, select; the two DataSets of one invoice.
            ChiTietPhieuBanHangEntity l1 = s.Line(a, 10, 2, tax: 0.1, loaiCK: 1, ck: 1), l2 = s.Line(b, 4, 5, ck: 0.5);
            l1.MaPhieuBH = l2.MaPhieuBH = h.MaPhieuBH;
            // A value above int.MaxValue checks that MaCTKM is stored as a 64-bit number.
            l1.MaCTKM = 6000000000L;
            ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(l1);
            ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(l2);
            Assert.True(l2.MaCTPhieuBH > l1.MaCTPhieuBH);
            l1.SLBan = 3;
            ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(l1);
            ChiTietPhieuBanHangEntity g = ChiTietPhieuBanHangBO.GetChiTietPhieuBanHang(l1.MaCTPhieuBH);
            Assert.Equal(new object[] { h.MaPhieuBH, a.MaMH, s.Kho, 1, 10.0, s.DVT, 2.0, 3.0, 0.0, 0.1, 1, 1.0, 6000000000L },
                new object[] { g.MaPhieuBH, g.MaMH, g.MaKho, g.MaGia, g.Gia, g.MaDVT, g.SLDat, g.SLBan, g.VAT, g.Tax, g.LoaiCK, g.ChietKhau, g.MaCTKM });
            Assert.Equal(2, ChiTietPhieuBanHangBO.SelectAll().Count(l => l.MaPhieuBH == h.MaPhieuBH));
            Assert.Equal(2, ChiTietPhieuBanHangBO.SelectTableByCondition("MaPhieuBH=" + h.MaPhieuBH, "").Tables[0].Rows.Count);

            DataTable ct = ChiTietPhieuBanHangBO.SelectCTPhieuBanHangByMaPH(h.MaPhieuBH).Tables[0];
            Assert.Equal(new[] { "Hang A" + s.T, "Hang B" + s.T }, ct.Rows.Cast<DataRow>().Select(w => (string)w["TenMH"]).ToArray());
            // Line A: SLBan 3 × Gia 10 with Tax 0.1 gives 33, less the amount discount 1, for 32.
            Assert.Equal(3 * 10 * 1.1 - 1, (double)ct.Rows[0]["TongTien"], 6);
            // Line B: 5 × 4 = 20, and a 0.5 rate discount under LoaiCK 0 leaves 10.
            Assert.Equal(20 - 10, (double)ct.Rows[1]["TongTien"], 6);
            Assert.Equal("Kho " + s.T, ct.Rows[0]["TenKho"]);
            Assert.Equal("Cai " + s.T, ct.Rows[0]["TenDVT"]);
            DataTable nhom = ChiTietPhieuBanHangBO.SelectCTPhieuBanHangTheoNhomByMaPH(h.MaPhieuBH).Tables[0];
            Assert.Equal(8.0, nhom.Rows.Cast<DataRow>().Sum(w => (double)w["SLBan"]), 6);
            // The grouped rows still sum to 8 sold (3 + 5) and 42 in total (32 + 10).
            Assert.Equal(42.0, nhom.Rows.Cast<DataRow>().Sum(w => (double)w["TongTien"]), 6);

            ChiTietPhieuBanHangBO.DeleteChiTietPhieuBanHang(l2.MaCTPhieuBH);
            Assert.Single(ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + h.MaPhieuBH, ""));
            ChiTietPhieuBanHangBO.DeleteChiTietPhieuBanHangByCondition("MaCTPhieuBH=" + l1.MaCTPhieuBH);
            Assert.Empty(ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + h.MaPhieuBH, ""));

            // DeleteFull: lines first, then the header.
            ChiTietPhieuBanHangEntity l3 = s.Line(a, 1, 1);
            l3.MaPhieuBH = h.MaPhieuBH;
            ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(l3);
            // l3 is stored first, to show DeleteFull removes lines as well as the header.
            PhieuBanHangBO.DeleteFullPhieuBanHang(h.MaPhieuBH);
            Assert.Equal(0, PhieuBanHangBO.GetPhieuBanHang(h.MaPhieuBH).MaPhieuBH);
            Assert.Equal(0, ChiTietPhieuBanHangBO.GetChiTietPhieuBanHang(l3.MaCTPhieuBH).MaCTPhieuBH);

            PhieuBanHangEntity d1 = PhieuBanHangBO.SavePhieuBanHang(s.Header("D", 2, 0, DateTime.Today));
            PhieuBanHangEntity d2 = PhieuBanHangBO.SavePhieuBanHang(s.Header("E", 2, 0, DateTime.Today));
            PhieuBanHangBO.DeletePhieuBanHang(d1.MaPhieuBH);
            // With Code desc over this run's suffix, only d2 is left after d1 is deleted.
            Assert.Equal(new[] { d2.MaPhieuBH }, PhieuBanHangBO.SelectByCondition("Code like '%" + s.T + "'", "Code desc").Select(p => p.MaPhieuBH).ToArray());
            PhieuBanHangBO.DeletePhieuBanHangByCondition("Code='" + d2.Code + "'");
            Assert.Empty(PhieuBanHangBO.SelectByCondition("Code like '%" + s.T + "'", ""));
        }

        [Fact]
        public void GetCodePhieuBH_NextCodeOfWarehouseAndDay()
        {
            Setup s = new Setup(0);
            int kho2 = KhoBO.SaveKho(new KhoEntity { TenKho = "Kho2 " + s.T }).MaKho;
            // Gives this warehouse the prefix Q; kho2 gets no config.
            ConfigPhieuBanHangBO.SaveConfigPhieuBanHang(new ConfigPhieuBanHangEntity { MaKho = s.Kho, MaND = -s.Kho, Prefix = "Q" });
            // A random day about 3000 days wide, far ahead, keeps this run's counters apart from
            // other rows.
            DateTime day = new DateTime(2090, 1, 1).AddDays(new Random().Next(3000));
            // Codes are the prefix, the day as yyMMdd, then a counter.
            string p = "Q" + day.ToString("yyMMdd");
            string first = GeneralDAL.GetCodePhieuBH(day, s.Kho);
            Assert.StartsWith(p, first);
            // The starting counter is read rather than assumed, since other rows may already use
            // this day.
            int n = int.Parse(first.Substring(p.Length));
            PhieuBanHangBO.SavePhieuBanHang(new PhieuBanHangEntity { Code = first, Ngay = day });
            // Five hours later is still the same day, so the next code is the counter plus one,
            // padded to three digits.
            Assert.Equal(p + (n + 1).ToString("000"), GeneralDAL.GetCodePhieuBH(day.AddHours(5), s.Kho));
            // Without a prefix of its own a warehouse numbers after K<MaKho>-.
            Assert.Equal("K" + kho2 + "-" + day.ToString("yyMMdd") + "001", GeneralDAL.GetCodePhieuBH(day, kho2));
            // Removes the invoice and the config so the Q prefix does not carry over to later
            // runs.
            PhieuBanHangBO.DeletePhieuBanHangByCondition("Code='" + first + "'");
            ConfigPhieuBanHangBO.DeleteConfigPhieuBanHangByCondition("MaKho=" + s.Kho);
        }

        [Fact]
        public void Helpers_Owed_DebtUSD_CheckX_CreateX_ClearNo_CIF()
        {
            Setup s = new Setup(1e9);
            MatHangEntity a = s.Item("A", 100);
            var none = new List<ChiTietPhieuBanHangEntity>();
            PhieuBanHangEntity h = s.Header("H", 2, 300, DateTime.Today);
            // 3 × 100 = 300 USD matches Mua, so CheckXPhieuBH reports the voucher as matching.
            PhieuBanHangBO.SaveFullPhieuBanHang(h, Table(s.Line(a, 100, 3)), none);
            h = ByCode(h.Code);
            Assert.True(GeneralDAL.CheckXPhieuBH(h.MaPhieuBH));

            // Paid 100 USD and 2,000,000 VND (100 USD at 20000): 100 USD still owed.
            Pay(h, 100, 2, DateTime.Today);
            Pay(h, 2000000, 1, DateTime.Today);
            // 300, less 100 USD, less 2,000,000 VND counted as 100 USD, leaves 100.
            Assert.Equal(100, GeneralDAL.BHConNo(h.MaPhieuBH), 6);
            // A VND invoice of 4,000,000 adds 200 USD to the customer's debt.
            PhieuBanHangEntity v = s.Header("W", 1, 4000000, DateTime.Today);
            PhieuBanHangBO.SaveFullPhieuBanHang(v, Table(s.Line(a, 2000000, 2)), none);
            v = ByCode(v.Code);
            // BHConNo gives the balance in the invoice's own currency, VND here.
            Assert.Equal(4000000, GeneralDAL.BHConNo(v.MaPhieuBH), 3);
            // Customer debt in USD is 100 still owed on h plus 4,000,000 / 20000 = 200 from v.
            Assert.Equal(300, GeneralDAL.GetNoUSDKH(s.KH.MaKH), 6);
            Assert.True(GeneralDAL.CheckXPhieuBH(v.MaPhieuBH));

            // The X voucher no longer matches Mua (more than 1000 VND apart) until CreatePhieuX posts it again.
            PhieuEntity x;
            // Deleting the first voucher entry leaves its total short of Mua.
            ChiTietPhieuBO.DeleteChiTietPhieu(VoucherLines(h.Code, out x)[0].MaCTPhieu);
            Assert.False(GeneralDAL.CheckXPhieuBH(h.MaPhieuBH));
            Assert.True(GeneralDAL.CreatePhieuX(h.MaPhieuBH));
            Assert.True(GeneralDAL.CheckXPhieuBH(h.MaPhieuBH));
            Assert.Equal(300, VoucherLines(h.Code, out x).Sum(c => c.GiaTri), 6);
            PhieuBanHangEntity m = PhieuBanHangBO.GetPhieuBanHang(h.MaPhieuBH);
            m.Mua = 300.04; // 0.04 USD = 800 VND: still within 1000
            PhieuBanHangBO.SavePhieuBanHang(m);
            Assert.True(GeneralDAL.CheckXPhieuBH(h.MaPhieuBH));
            // 0.06 USD is 1200 VND, past the 1000 allowance.
            m.Mua = 300.06;
            PhieuBanHangBO.SavePhieuBanHang(m);
            Assert.False(GeneralDAL.CheckXPhieuBH(h.MaPhieuBH));
            // A key with no invoice counts as matching.
            Assert.True(GeneralDAL.CheckXPhieuBH(-1));

            // ClearNo writes the rest off: nothing owed, No back to 0.
            m.No = 100;
            PhieuBanHangBO.SavePhieuBanHang(m);
            // ClearNo returns the amount it wrote off as DaXoa and what remains as ConNo.
            DataRow c0 = GeneralDAL.ClearNo(h.MaPhieuBH).Tables[0].Rows[0];
            Assert.Equal(100, (double)c0["DaXoa"], 6);
            Assert.Equal(0, (double)c0["ConNo"], 6);
            Assert.Equal(0, GeneralDAL.BHConNo(h.MaPhieuBH), 6);
            Assert.Equal(0.0, PhieuBanHangBO.GetPhieuBanHang(h.MaPhieuBH).No);
            // Customer debt drops by the 100 written off, from 300 to 200.
            Assert.Equal(200, GeneralDAL.GetNoUSDKH(s.KH.MaKH), 6);
            // A second ClearNo finds nothing left to write off.
            Assert.Equal(0, (double)GeneralDAL.ClearNo(h.MaPhieuBH).Tables[0].Rows[0]["DaXoa"], 6);

            // CIF price (Const.MaGiaCIF) in the line's unit, from VND to the invoice's USD.
            MatHang_GiaBO.SaveMatHang_Gia(new MatHang_GiaEntity { MaMH = a.MaMH, MaGia = 7, MaTienTe = 1, Gia = 1000000, GiaQuyDoi = 1000000, GiaQuyDoi2 = 12000000 });
            var ls = ChiTietPhieuBanHangBO.SelectByCondition("MaPhieuBH=" + h.MaPhieuBH, "");
            GeneralDAL.UpdateGiaCIFPhieuBH(ls[0].MaCTPhieuBH);
            ChiTietPhieuBanHangEntity cif = ChiTietPhieuBanHangBO.GetChiTietPhieuBanHang(ls[0].MaCTPhieuBH);
            // A base-unit line gets 1,000,000 / 20000 = 50 USD, and MaGia is switched to 7.
            Assert.Equal(50, cif.Gia, 6);
            Assert.Equal(7, cif.MaGia);
            cif.MaDVT = s.Hop;
            ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(cif);
            GeneralDAL.UpdateGiaCIFPhieuBH(cif.MaCTPhieuBH);
            // In boxes, 12,000,000 / 20000 = 600.
            Assert.Equal(600, ChiTietPhieuBanHangBO.GetChiTietPhieuBanHang(cif.MaCTPhieuBH).Gia, 6);
            // A unit the item does not have leaves the line as it was.
            cif.MaDVT = -1; cif.Gia = 1; cif.MaGia = 1;
            ChiTietPhieuBanHangBO.SaveChiTietPhieuBanHang(cif);
            GeneralDAL.UpdateGiaCIFPhieuBH(cif.MaCTPhieuBH);
            Assert.Equal(1.0, ChiTietPhieuBanHangBO.GetChiTietPhieuBanHang(cif.MaCTPhieuBH).Gia);
        }

        [Fact]
        public void DuDKBanHang_AndPhieuBHThu_OfADay()
        {
            Setup s = new Setup(1e9);
            MatHangEntity a = s.Item("A", 1000);
            var none = new List<ChiTietPhieuBanHangEntity>();
            // Three consecutive days, picked at random far ahead so this run's rows dominate those
            // days.
            DateTime d1 = new DateTime(2080, 1, 1).AddDays(new Random().Next(3000)), d2 = d1.AddDays(1), d3 = d1.AddDays(2);
            // Balances are read before this test's invoices exist, so only the increase is
            // checked.
            double usd1 = GeneralDAL.GetDuDKBanHang(d2, 2), usd2 = GeneralDAL.GetDuDKBanHang(d3, 2), vnd2 = GeneralDAL.GetDuDKBanHang(d3, 1);

            PhieuBanHangEntity h1 = s.Header("A", 2, 0, d1.AddHours(9));
            // 5 × 40 = 200 USD on day one.
            PhieuBanHangBO.SaveFullPhieuBanHang(h1, Table(s.Line(a, 40, 5)), none);
            h1 = ByCode(h1.Code);
            PhieuBanHangEntity h2 = s.Header("B", 2, 0, d2.AddHours(10));
            PhieuBanHangBO.SaveFullPhieuBanHang(h2, Table(s.Line(a, 30, 1)), none);
            h2 = ByCode(h2.Code);
            PhieuBanHangEntity h3 = s.Header("C", 1, 0, d2.AddHours(11));
            // 2 × 50000 = 100000 VND on day two.
            PhieuBanHangBO.SaveFullPhieuBanHang(h3, Table(s.Line(a, 50000, 2)), none);
            h3 = ByCode(h3.Code);
            Pay(h1, 50, 2, d2.AddHours(12));
            Pay(h2, 10, 2, d2.AddHours(13));

            // Opening balance at the start of a day: sales before it less what was paid before it.
            Assert.Equal(usd1 + 200, GeneralDAL.GetDuDKBanHang(d2, 2), 6);
            // By day three: 200 + 30 sold, less 50 + 10 paid on day two.
            Assert.Equal(usd2 + 200 + 30 - 60, GeneralDAL.GetDuDKBanHang(d3, 2), 6);
            // The VND balance counts only the VND invoice, which has no payments.
            Assert.Equal(vnd2 + 100000, GeneralDAL.GetDuDKBanHang(d3, 1), 3);

            // The day's invoices, and the older one paid that day, with what was collected and what is owed.
            DataTable t = GeneralDAL.CanDoi_PhieuBHThu(d2).Tables[0];
            // Rows from other runs on the same day are filtered out by the code suffix, and the
            // rest are keyed by invoice.
            var mine = t.Rows.Cast<DataRow>().Where(w => ((string)w["Code"]).EndsWith(s.T)).ToDictionary(w => (long)w["MaPhieuBH"]);
            Assert.Equal(3, mine.Count);
            // h1 is from day one but appears because it was paid on day two: 200 sold, 50
            // collected, 150 owed.
            Assert.Equal(new object[] { 200.0, 50.0, 150.0 }, new object[] { mine[h1.MaPhieuBH]["GiaTri"], mine[h1.MaPhieuBH]["Thu"], mine[h1.MaPhieuBH]["ConNo"] });
            Assert.Equal(new object[] { 30.0, 10.0, 20.0 }, new object[] { mine[h2.MaPhieuBH]["GiaTri"], mine[h2.MaPhieuBH]["Thu"], mine[h2.MaPhieuBH]["ConNo"] });
            Assert.Equal(100000.0, (double)mine[h3.MaPhieuBH]["GiaTri"], 3);
            Assert.Equal("Khach " + s.T, mine[h3.MaPhieuBH]["TenKH"]);
            // Day three has no invoices or payments from this run, so none of its rows appear.
            Assert.Empty(GeneralDAL.CanDoi_PhieuBHThu(d3).Tables[0].Rows.Cast<DataRow>().Where(w => ((string)w["Code"]).EndsWith(s.T)));
        }
    }
}
