/*
 * Exercises the accounting side of the business and data layers against a live SQL Server
 * database: accounts and their detail codes, voucher types, vouchers with their lines, balance
 * rows, the code generator, voucher copying, the monthly balance update and the cash-flow report.
 * Each test makes its own rows under a random tag or a free three-character account code, so the
 * where texts and Single calls find only what that test wrote. The balance and cash-flow tests
 * post through Post into a random far month and check figures traced from their own postings; the
 * cash-flow test compares the report before and after posting, so other rows in that month cancel
 * out. The transaction test drives the DAO methods directly on one open connection and
 * transaction, then reads back through the business layer to see what was committed or rolled
 * back.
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
    /// Tài khoản, loại phiếu, phiếu kế toán, cân đối tài khoản và lưu chuyển tiền. Each test makes
    /// its own accounts (3-character codes that do not exist yet) and posts its vouchers in a
    /// month of a far year, so the figures are its own.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// Shared by NewMaTK, FarMonth and the balance-row test for codes, years and months that
        /// are unlikely to collide between runs.
        /// </summary>
        private static readonly Random Rnd = new Random();
        /// <summary>
        /// Eight hex characters of a new Guid; tests put it at the end of names and codes so a like
        /// '%tag' condition finds only their own rows.
        /// </summary>
        private static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Returns an account code that has no account yet: a letter followed by two letters or
        /// digits.
        /// </summary>
        private static string NewMaTK()
        {
            // Next(26) draws only from the first 26 characters, so the first character is always a
            // letter; Next(36) covers letters and digits.
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            while (true)
            {
                string code = "" + chars[Rnd.Next(26)] + chars[Rnd.Next(36)] + chars[Rnd.Next(36)];
                // GetTaiKhoan hands back an entity with MaTK "" when the code is not found (the
                // "#?" lookup asserts this), so an empty MaTK means the code is free; otherwise
                // another code is drawn.
                if (TaiKhoanBO.GetTaiKhoan(code).MaTK == "") return code;
            }
        }

        /// <summary>
        /// The first day of a month in a year from 2200 to 8999; Next's upper bound is exclusive,
        /// so the month runs from 1 to 11 and AddMonths(1) stays in the same year.
        /// </summary>
        private static DateTime FarMonth() { return new DateTime(Rnd.Next(2200, 9000), Rnd.Next(1, 12), 1); }

        /// <summary>
        /// Saves an adjustment voucher, then one line per triple in lines: debit account, credit
        /// account, value. The voucher must be saved first so MaPhieu is set for its lines. With no
        /// triples it saves the voucher alone.
        /// </summary>
        private static PhieuEntity Post(DateTime ngay, int maTienTe, double tyGia, params object[] lines)
        {
            // Each line below takes the voucher's rate, so a line of 2 at 25000 counts 50000 in
            // the balance figures.
            PhieuEntity p = new PhieuEntity { Code = "T" + Tag(), Ngay = ngay, MaLoaiPhieu = Const.MaLoaiPhieu_DieuChinhCongNo,
                MaTienTe = maTienTe, TyGia = tyGia };
            PhieuBO.SavePhieu(p);
            // Steps by three; a lines array whose length is not a multiple of three would index
            // past its end.
            for (int i = 0; i < lines.Length; i += 3)
                ChiTietPhieuBO.SaveChiTietPhieu(new ChiTietPhieuEntity { MaPhieu = p.MaPhieu, TKNO = (string)lines[i],
                    TKCO = (string)lines[i + 1], GiaTri = Convert.ToDouble(lines[i + 2]), TyGia = tyGia });
            return p;
        }

        /// <summary>
        /// Single throws when no row or more than one row matches; a cell that is not a string
        /// reads as null through the as cast and never matches.
        /// </summary>
        private static DataRow Row(DataTable dt, string col, string value)
        {
            return dt.Rows.Cast<DataRow>().Single(r => r[col] as string == value);
        }

        /// <summary>
        /// Round trip for accounts and detail codes: insert, update, the select forms, both
        /// deletes, then the seeded sales accounts.
        /// </summary>
        [Fact]
        public void TaiKhoanAndTaiKhoanChiTiet_SaveGetSelectDelete()
        {
            string tag = Tag(), ma = NewMaTK();
            TaiKhoanEntity tk = new TaiKhoanEntity { MaTK = ma, TenTK = "Tài khoản " + tag, MaNguoiTao = 2 };
            TaiKhoanBO.SaveTaiKhoan(tk);
            // Save fills NgayTao on the insert, which the next save relies on.
            Assert.NotEqual(DateTime.MinValue, tk.NgayTao);
            // NgayTao is set, so the second save updates the same key.
            tk.TenTK = "Tài khoản sửa " + tag;
            tk.MaNguoiSua = 5;
            TaiKhoanBO.SaveTaiKhoan(tk);
            TaiKhoanEntity read = TaiKhoanBO.GetTaiKhoan(ma);
            Assert.Equal("Tài khoản sửa " + tag, read.TenTK);
            Assert.Equal(5, read.MaNguoiSua);
            // MaNguoiTao keeps its first value through the update, while MaNguoiSua takes the new
            // one.
            Assert.Equal(2, read.MaNguoiTao);
            Assert.Single(TaiKhoanBO.SelectAll().Where(t => t.MaTK == ma));
            // The name ends with the tag, so like N'%tag' matches only this account; the second
            // argument is the order text.
            Assert.Equal(ma, TaiKhoanBO.SelectByCondition("TenTK like N'%" + tag + "'", "MaTK").Single().MaTK);
            // The table form keeps the columns, and the second one is TenTK.
            Assert.Equal("TenTK", TaiKhoanBO.SelectTableByCondition("MaTK='" + ma + "'", "").Tables[0].Columns[1].ColumnName);
            // A new entity with an existing code goes to the insert and hits the key.
            Assert.Throws<SqlException>(() => TaiKhoanBO.SaveTaiKhoan(new TaiKhoanEntity { MaTK = ma, TenTK = "trùng" }));
            // A code that cannot be an account still returns an entity, with an empty MaTK, rather
            // than null.
            Assert.Equal("", TaiKhoanBO.GetTaiKhoan("#?").MaTK);

            TaiKhoanChiTietEntity ct = new TaiKhoanChiTietEntity { MaTK = ma, MaCT = ma + "1" + tag, TenTKCT = "Chi tiết " + tag };
            TaiKhoanChiTietBO.SaveTaiKhoanChiTiet(ct);
            // The detail key is assigned by the database and written back into the entity on
            // insert.
            Assert.True(ct.MaTKCT > 0);
            TaiKhoanChiTietEntity ct2 = new TaiKhoanChiTietEntity { MaTK = ma, MaCT = ma + "2" + tag, TenTKCT = "Chi tiết 2 " + tag };
            TaiKhoanChiTietBO.SaveTaiKhoanChiTiet(ct2);
            ct.TenTKCT = "Chi tiết sửa " + tag;
            TaiKhoanChiTietBO.SaveTaiKhoanChiTiet(ct);
            Assert.Equal("Chi tiết sửa " + tag, TaiKhoanChiTietBO.GetTaiKhoanChiTiet(ct.MaTKCT).TenTKCT);
            // Ordered by MaCT descending: ma+"2"+tag sorts after ma+"1"+tag, so the second detail
            // comes first.
            Assert.Equal(new[] { ma + "2" + tag, ma + "1" + tag },
                TaiKhoanChiTietBO.SelectByCondition("MaTK='" + ma + "'", "MaCT desc").Select(c => c.MaCT).ToArray());
            Assert.Equal(2, TaiKhoanChiTietBO.SelectTableByCondition("MaTK='" + ma + "'", "").Tables[0].Rows.Count);
            TaiKhoanChiTietBO.DeleteTaiKhoanChiTiet(ct.MaTKCT);
            // After the delete, Get returns an entity whose key is 0.
            Assert.Equal(0, TaiKhoanChiTietBO.GetTaiKhoanChiTiet(ct.MaTKCT).MaTKCT);
            TaiKhoanChiTietBO.DeleteTaiKhoanChiTietByCondition("MaTK='" + ma + "'");
            Assert.Empty(TaiKhoanChiTietBO.SelectByCondition("MaTK='" + ma + "'", ""));

            TaiKhoanBO.DeleteTaiKhoan(ma);
            Assert.Equal("", TaiKhoanBO.GetTaiKhoan(ma).MaTK);
            // The same code can be inserted again once the first account is gone, and the
            // condition delete then removes it by its name.
            TaiKhoanBO.SaveTaiKhoan(new TaiKhoanEntity { MaTK = ma, TenTK = "Lần hai " + tag });
            TaiKhoanBO.DeleteTaiKhoanByCondition("TenTK like N'%" + tag + "'");
            Assert.Empty(TaiKhoanBO.SelectByCondition("MaTK='" + ma + "'", ""));

            // The accounts the sales vouchers post to are there, each under its 3-digit account.
            var seeded = TaiKhoanChiTietBO.SelectByCondition("MaCT in ('5111','1311','3331')", "MaCT");
            // Ordered by MaCT, 1311, 3331 and 5111 give the accounts 131, 333 and 511 in that
            // order.
            Assert.Equal(new[] { "131", "333", "511" }, seeded.Select(c => c.MaTK).ToArray());
            Assert.All(seeded, c => Assert.Equal(c.MaTK, TaiKhoanBO.GetTaiKhoan(c.MaTK).MaTK));
        }

        /// <summary>
        /// Checks the seeded voucher types, then a round trip for a new type.
        /// </summary>
        [Fact]
        public void LoaiPhieu_SeededTypes_AndSaveGetSelectDelete()
        {
            // The seeded receipt type has PhieuThu set to 1.
            Assert.Equal(1, LoaiPhieuBO.GetLoaiPhieu(Const.MaLoaiPhieu_Thu).PhieuThu);
            Assert.Equal(Const.MaLoaiPhieu_Chi, LoaiPhieuBO.GetLoaiPhieu(Const.MaLoaiPhieu_Chi).MaLoaiPhieu);
            Assert.Equal(Const.MaLoaiPhieu_DieuChinhCongNo, LoaiPhieuBO.GetLoaiPhieu(Const.MaLoaiPhieu_DieuChinhCongNo).MaLoaiPhieu);
            // Type 0 exists and credits 5111.
            Assert.Equal("5111", LoaiPhieuBO.SelectByCondition("MaLoaiPhieu=0", "").Single().TKCO);

            string tag = Tag();
            // TKCO may hold several codes separated by a semicolon; the read back shows it is
            // stored as the same text.
            LoaiPhieuEntity lp = new LoaiPhieuEntity { TenLoaiPhieu = "Loại " + tag, TKNO = "1111", TKCO = "1311;5111", Code = "L" + tag.Substring(0, 4), PhieuThu = 1 };
            LoaiPhieuBO.SaveLoaiPhieu(lp);
            // New keys come after the seeded ones, so the first save gives a key above the
            // adjustment type.
            Assert.True(lp.MaLoaiPhieu > Const.MaLoaiPhieu_DieuChinhCongNo);
            lp.TenLoaiPhieu = "Loại sửa " + tag;
            lp.PhieuThu = 0;
            LoaiPhieuBO.SaveLoaiPhieu(lp);
            LoaiPhieuEntity read = LoaiPhieuBO.GetLoaiPhieu(lp.MaLoaiPhieu);
            Assert.Equal("Loại sửa " + tag, read.TenLoaiPhieu);
            Assert.Equal("1311;5111", read.TKCO);
            Assert.Equal(0, read.PhieuThu);
            Assert.Single(LoaiPhieuBO.SelectAll().Where(l => l.MaLoaiPhieu == lp.MaLoaiPhieu));
            Assert.Equal(lp.Code, LoaiPhieuBO.SelectTableByCondition("TenLoaiPhieu like N'%" + tag + "'", "").Tables[0].Rows[0]["Code"]);
            LoaiPhieuBO.DeleteLoaiPhieu(lp.MaLoaiPhieu);
            Assert.Equal(0, LoaiPhieuBO.GetLoaiPhieu(lp.MaLoaiPhieu).MaLoaiPhieu);
            // A type saved with only a name is still removed by the condition delete on that name.
            LoaiPhieuBO.SaveLoaiPhieu(new LoaiPhieuEntity { TenLoaiPhieu = "Bỏ " + tag });
            LoaiPhieuBO.DeleteLoaiPhieuByCondition("TenLoaiPhieu like N'%" + tag + "'");
            Assert.Empty(LoaiPhieuBO.SelectByCondition("TenLoaiPhieu like N'%" + tag + "'", ""));
        }

        /// <summary>
        /// Round trip for a voucher and its lines, including the joined select and the condition
        /// deletes used by other callers.
        /// </summary>
        [Fact]
        public void PhieuAndChiTietPhieu_SaveGetSelectDelete()
        {
            string tag = Tag(), code = "T" + tag;
            DateTime ngay = new DateTime(2025, 3, 14, 9, 30, 0);
            PhieuEntity p = new PhieuEntity { Code = code, Ngay = ngay, MaKH = 77, TenNguoiNopNhan = "Nguyễn Văn A",
                DienGiai = "Thu tiền", MaLoaiPhieu = Const.MaLoaiPhieu_Thu, MaTienTe = Const.MaTienTeUSD, MaCTLienQuan = 12, TyGia = 25000 };
            PhieuBO.SavePhieu(p);
            // MaPhieu is filled in by the insert; the next save on the same entity updates it.
            Assert.True(p.MaPhieu > 0);
            p.DienGiai = "Thu tiền hàng";
            PhieuBO.SavePhieu(p);
            PhieuEntity read = PhieuBO.GetPhieu(p.MaPhieu);
            Assert.Equal("Thu tiền hàng", read.DienGiai);
            // The full date and time, 9:30 included, come back unchanged.
            Assert.Equal(ngay, read.Ngay);
            Assert.Equal(77L, read.MaKH);
            Assert.Equal(25000, read.TyGia);
            Assert.Equal(12L, PhieuBO.SelectByCondition("Code='" + code + "'", "").Single().MaCTLienQuan);
            Assert.Single(PhieuBO.SelectAll().Where(x => x.MaPhieu == p.MaPhieu));
            Assert.Equal(1, PhieuBO.SelectTableByCondition("Code='" + code + "'", "").Tables[0].Rows.Count);

            ChiTietPhieuEntity a = new ChiTietPhieuEntity { MaPhieu = p.MaPhieu, DienGiai = "Dòng 1", GiaTri = 10, TyGia = 25000, TKNO = "1121", TKCO = "1311" };
            ChiTietPhieuEntity b = new ChiTietPhieuEntity { MaPhieu = p.MaPhieu, GiaTri = 2.5, TyGia = 25000, TKNO = "1121", TKCO = "1311" };
            ChiTietPhieuBO.SaveChiTietPhieu(a);
            ChiTietPhieuBO.SaveChiTietPhieu(b);
            a.GiaTri = 12;
            ChiTietPhieuBO.SaveChiTietPhieu(a);
            Assert.Equal(12, ChiTietPhieuBO.GetChiTietPhieu(a.MaCTPhieu).GiaTri);
            // Ordered by key, the first line holds its updated 12 and the second its 2.5.
            Assert.Equal(new[] { 12, 2.5 }, ChiTietPhieuBO.SelectByCondition("MaPhieu=" + p.MaPhieu, "MaCTPhieu").Select(c => c.GiaTri).ToArray());
            Assert.Equal(2, ChiTietPhieuBO.SelectAll().Count(c => c.MaPhieu == p.MaPhieu));

            // Dynamic2: the voucher with its type name and the total of its lines.
            DataRow r = PhieuBO.SelectTableByCondition2("Code='" + code + "' and MaLoaiPhieu=" + Const.MaLoaiPhieu_Thu, "Ngay").Tables[0].Rows[0];
            Assert.Equal("Phiếu thu", r["TenLoaiPhieu"]);
            // TongTien is the sum of the lines, 12 + 2.5 = 14.5, and TongTienVND multiplies it by
            // the voucher rate, 14.5 * 25000 = 362500.
            Assert.Equal(14.5, (double)r["TongTien"], 6);
            Assert.Equal(14.5 * 25000, (double)r["TongTienVND"], 6);

            ChiTietPhieuBO.DeleteChiTietPhieu(b.MaCTPhieu);
            // Deleting one line by key leaves the other for the condition delete below.
            Assert.Equal(0, ChiTietPhieuBO.GetChiTietPhieu(b.MaCTPhieu).MaCTPhieu);
            // The where text the sales vouchers use to drop their lines.
            ChiTietPhieuBO.DeleteChiTietPhieuByCondition("MaPhieu in (Select MaPhieu from Phieu where Code='" + code + "')");
            Assert.Empty(ChiTietPhieuBO.SelectTableByCondition("MaPhieu=" + p.MaPhieu, "").Tables[0].Rows);
            PhieuBO.DeletePhieuByCondition("Code='" + code + "'");
            Assert.Equal(0, PhieuBO.GetPhieu(p.MaPhieu).MaPhieu);
            // A voucher with no lines, removed by key this time.
            PhieuEntity q = Post(ngay, 1, 1);
            PhieuBO.DeletePhieu(q.MaPhieu);
            Assert.Empty(PhieuBO.SelectByCondition("MaPhieu=" + q.MaPhieu, ""));
        }

        /// <summary>
        /// Runs the same steps twice, first rolled back and then committed, and afterwards deletes
        /// the committed rows inside one more transaction.
        /// </summary>
        [Fact]
        public void TransactionForms_RollbackLeavesNothing_CommitKeepsAndDeletes()
        {
            string tag = Tag();
            PhieuDAO phieuDAO = new PhieuDAO();
            ChiTietPhieuDAO ctDAO = new ChiTietPhieuDAO();
            foreach (bool commit in new[] { false, true })
            {
                // B and G codes keep the two passes apart while both end with the tag.
                string code = (commit ? "G" : "B") + tag;
                PhieuEntity p = new PhieuEntity { Code = code, Ngay = DateTime.Today, MaTienTe = 1, TyGia = 1 };
                ChiTietPhieuEntity ct = new ChiTietPhieuEntity { GiaTri = 100, TyGia = 1, TKNO = "1311", TKCO = "5111" };
                using (SqlConnection con = new SqlConnection(SqlHelper.SQLConnectionString))
                {
                    con.Open();
                    SqlTransaction ts = con.BeginTransaction();
                    // The voucher is saved inside the transaction first, because its key is what
                    // the line refers to.
                    phieuDAO.SavePhieuTrasaction(p, con, ts);
                    ct.MaPhieu = p.MaPhieu;
                    ctDAO.SaveChiTietPhieuTransaction(ct, con, ts);
                    Assert.True(ct.MaCTPhieu > 0);
                    ct.GiaTri = 150;
                    // The second save on each entity carries a key and so updates within the same
                    // transaction.
                    ctDAO.SaveChiTietPhieuTransaction(ct, con, ts);
                    p.DienGiai = "sửa";
                    phieuDAO.SavePhieuTrasaction(p, con, ts);
                    if (commit) ts.Commit(); else ts.Rollback();
                }
                // After a rollback the entities still hold the keys they were given, but nothing
                // is stored under them, so Get returns the defaults 0 and "".
                Assert.Equal(commit ? 150 : 0, ChiTietPhieuBO.GetChiTietPhieu(ct.MaCTPhieu).GiaTri);
                Assert.Equal(commit ? "sửa" : "", PhieuBO.GetPhieu(p.MaPhieu).DienGiai);
            }

            PhieuEntity kept = PhieuBO.SelectByCondition("Code='G" + tag + "'", "").Single();
            // Single: the committed voucher has exactly one line.
            long line = ChiTietPhieuBO.SelectByCondition("MaPhieu=" + kept.MaPhieu, "").Single().MaCTPhieu;
            // A second line saved outside any transaction, for the condition delete below to
            // remove.
            ChiTietPhieuBO.SaveChiTietPhieu(new ChiTietPhieuEntity { MaPhieu = kept.MaPhieu, GiaTri = 1, TKNO = "1311", TKCO = "3331" });
            using (SqlConnection con = new SqlConnection(SqlHelper.SQLConnectionString))
            {
                con.Open();
                SqlTransaction ts = con.BeginTransaction();
                // Order matters within the transaction: the lines go before the voucher they
                // belong to. The last delete targets the voucher the condition delete has just
                // removed.
                ctDAO.DeleteChiTietPhieuTransaction(line, con, ts);
                ctDAO.DeleteChiTietPhieuByConditionTransaction("MaPhieu=" + kept.MaPhieu, con, ts);
                phieuDAO.DeletePhieuByConditionTransaction("Code='G" + tag + "'", con, ts);
                phieuDAO.DeletePhieuTransaction(kept.MaPhieu, con, ts);
                ts.Commit();
            }
            Assert.Empty(ChiTietPhieuBO.SelectByCondition("MaPhieu=" + kept.MaPhieu, ""));
            // like '%tag' covers both the B and the G codes.
            Assert.Empty(PhieuBO.SelectByCondition("Code like '%" + tag + "'", ""));
        }

        /// <summary>
        /// The voucher code generator, the line listing by code, and voucher copying.
        /// </summary>
        [Fact]
        public void GetCodePhieu_NextOfTypeAndDay_ChiTietPhieuByCode_CopyPhieu()
        {
            string tag = Tag();
            LoaiPhieuEntity lp = new LoaiPhieuEntity { TenLoaiPhieu = "Loại mã " + tag, Code = "M" + tag.Substring(0, 4) };
            LoaiPhieuBO.SaveLoaiPhieu(lp);
            DateTime day = new DateTime(2026, 5, 9, 15, 0, 0);
            // The code is the type's Code, then yyMMdd of the day, then a three-digit counter:
            // 2026-05-09 gives 260509 and the first voucher 001.
            string first = GeneralDAL.GetCodePhieu(lp.MaLoaiPhieu, day);
            Assert.Equal(lp.Code + "260509001", first);

            PhieuEntity p = new PhieuEntity { Code = first, Ngay = day, MaLoaiPhieu = lp.MaLoaiPhieu, MaTienTe = 1, TyGia = 1, DienGiai = "Gốc " + tag, MaKH = 9 };
            PhieuBO.SavePhieu(p);
            ChiTietPhieuBO.SaveChiTietPhieu(new ChiTietPhieuEntity { MaPhieu = p.MaPhieu, GiaTri = 300, TyGia = 1, TKNO = "1111", TKCO = "1311", DienGiai = "a" });
            ChiTietPhieuBO.SaveChiTietPhieu(new ChiTietPhieuEntity { MaPhieu = p.MaPhieu, GiaTri = 40, TyGia = 1, TKNO = "1111", TKCO = "3331", DienGiai = "b" });
            // Once a voucher with 001 exists the next is 002; the time of day plays no part, since
            // day.Date gives the same result as 15:00.
            Assert.Equal(lp.Code + "260509002", GeneralDAL.GetCodePhieu(lp.MaLoaiPhieu, day.Date));
            // Each new day starts again at 001.
            Assert.Equal(lp.Code + "260510001", GeneralDAL.GetCodePhieu(lp.MaLoaiPhieu, day.AddDays(1)));
            // A type that does not exist yields an empty code.
            Assert.Equal("", GeneralDAL.GetCodePhieu(-5, day));

            DataTable lines = GeneralDAL.ChiTietPhieu(first).Tables[0];
            // The lines come in the order they were saved, each with the voucher's date and the
            // name of its debit account.
            Assert.Equal(new[] { 300.0, 40.0 }, lines.Rows.Cast<DataRow>().Select(x => (double)x["GiaTri"]).ToArray());
            Assert.Equal(day, (DateTime)lines.Rows[0]["Ngay"]);
            Assert.Equal("Tiền Việt Nam", lines.Rows[0]["TenTKNO"]);
            Assert.Empty(GeneralDAL.ChiTietPhieu("không có " + tag).Tables[0].Rows);

            // The copy takes the next code of the type on the new day and the same lines.
            DateTime newDay = new DateTime(2026, 6, 1);
            // Copying twice onto the same day gives two codes, 001 and 002, for the type on that
            // day.
            GeneralDAL.CopyPhieu(p.MaPhieu, newDay);
            GeneralDAL.CopyPhieu(p.MaPhieu, newDay);
            PhieuEntity[] copies = PhieuBO.SelectByCondition("MaLoaiPhieu=" + lp.MaLoaiPhieu + " and Ngay='2026-06-01'", "Code").ToArray();
            Assert.Equal(new[] { lp.Code + "260601001", lp.Code + "260601002" }, copies.Select(c => c.Code).ToArray());
            Assert.Equal("Gốc " + tag, copies[0].DienGiai);
            Assert.Equal(9L, copies[1].MaKH);
            var copied = ChiTietPhieuBO.SelectByCondition("MaPhieu=" + copies[0].MaPhieu, "MaCTPhieu");
            // The copy keeps the credit account and value of each line; the original keeps its own
            // two lines.
            Assert.Equal(new[] { "1311:300", "3331:40" }, copied.Select(c => c.TKCO + ":" + c.GiaTri).ToArray());
            Assert.Equal(2, ChiTietPhieuBO.SelectByCondition("MaPhieu=" + p.MaPhieu, "").Count);
            // A voucher that does not exist copies nothing.
            GeneralDAL.CopyPhieu(-1, newDay);
            Assert.Equal(2, PhieuBO.SelectByCondition("MaLoaiPhieu=" + lp.MaLoaiPhieu + " and Ngay='2026-06-01'", "").Count);
        }

        /// <summary>
        /// Round trip for a balance row, with a month text in MMyyyy form made from July of a
        /// random far year.
        /// </summary>
        [Fact]
        public void CanDoiBO_SaveGetSelectDelete()
        {
            string tag = Tag(), thang = "07" + Rnd.Next(2200, 9000);
            CanDoiEntity cd = new CanDoiEntity { MaTK = "131", MaCT = "0" + tag, Thang = thang, DUDK = 100, PSNO = 50, PSCO = 20, DUCK = 130, DUDKNT = 4, PSNONT = 2, PSCONT = 1, DUCKNT = 5 };
            CanDoiBO.SaveCanDoi(cd);
            Assert.True(cd.MaCanDoi > 0);
            cd.PSCO = 30;
            cd.DUCK = 120;
            CanDoiBO.SaveCanDoi(cd);
            CanDoiEntity read = CanDoiBO.GetCanDoi(cd.MaCanDoi);
            // All eight figures, the foreign-currency ones included, read back as saved.
            Assert.Equal(new double[] { 100, 50, 30, 120, 4, 2, 1, 5 },
                new[] { read.DUDK, read.PSNO, read.PSCO, read.DUCK, read.DUDKNT, read.PSNONT, read.PSCONT, read.DUCKNT });
            Assert.Equal(thang, read.Thang);
            Assert.Equal(cd.MaCanDoi, CanDoiBO.SelectByCondition("MaCT='0" + tag + "'", "Thang").Single().MaCanDoi);
            Assert.Single(CanDoiBO.SelectAll().Where(c => c.MaCanDoi == cd.MaCanDoi));
            // In the table form DUCKNT is the column at index 11.
            Assert.Equal("DUCKNT", CanDoiBO.SelectTableByCondition("MaCT='0" + tag + "'", "").Tables[0].Columns[11].ColumnName);
            CanDoiBO.DeleteCanDoi(cd.MaCanDoi);
            Assert.Equal(0, CanDoiBO.GetCanDoi(cd.MaCanDoi).MaCanDoi);
            CanDoiBO.SaveCanDoi(new CanDoiEntity { MaTK = "131", MaCT = "0" + tag, Thang = thang });
            CanDoiBO.DeleteCanDoiByCondition("MaCT='0" + tag + "'");
            Assert.Empty(CanDoiBO.SelectByCondition("MaCT='0" + tag + "'", ""));
        }

        /// <summary>
        /// Posts into a detail pair, then checks the computed balances against the stored rows that
        /// UpdateCanDoiKD writes.
        /// </summary>
        [Fact]
        public void CanDoi_AfterPosting_ClosingIsOpeningPlusDebitMinusCredit()
        {
            string tag = Tag(), ma = NewMaTK(), a1 = ma + "1", a2 = ma + "2";
            TaiKhoanBO.SaveTaiKhoan(new TaiKhoanEntity { MaTK = ma, TenTK = "Tài khoản cân đối " + tag });
            TaiKhoanChiTietBO.SaveTaiKhoanChiTiet(new TaiKhoanChiTietEntity { MaTK = ma, MaCT = a1, TenTKCT = "Tiền gửi " + tag });
            TaiKhoanChiTietBO.SaveTaiKhoanChiTiet(new TaiKhoanChiTietEntity { MaTK = ma, MaCT = a2, TenTKCT = "Vay ngắn hạn " + tag });
            DateTime m = FarMonth(), next = m.AddMonths(1);
            // MMyyyy is the month text used by the balance rows and the balance methods.
            string thang = m.ToString("MMyyyy"), thang2 = next.ToString("MMyyyy");

            // Entered opening of a1: 1000. In the month: a1 debit 400 + 2 USD at 25000, credit 150.
            CanDoiEntity opening = new CanDoiEntity { MaTK = ma, MaCT = a1, Thang = thang, DUDK = 1000, DUCK = 1000 };
            CanDoiBO.SaveCanDoi(opening);
            Post(m.AddDays(4), Const.MaTienTeVND, 1, a1, a2, 400);
            Post(m.AddDays(19), Const.MaTienTeVND, 1, a2, a1, 150);
            Post(m.AddDays(25), Const.MaTienTeUSD, 25000, a1, a2, 2);
            Post(next.AddDays(2), Const.MaTienTeVND, 1, a1, a2, 70);

            // Traced for a1 in month m: opening 1000, debit 400 + 2 * 25000 = 50400, credit 150,
            // so closing 51250, which opens the next month, where the debit of 70 gives 51320.
            Assert.Equal(1000, GeneralDAL.GetDUDK(a1, thang), 6);
            Assert.Equal(1000 + 50400 - 150, GeneralDAL.GetDUCK(a1, thang), 6);
            Assert.Equal(51250, GeneralDAL.GetDUDK(a1, thang2), 6);
            Assert.Equal(51250 + 70, GeneralDAL.GetDUCK(a1, thang2), 6);
            // The account sums its detail codes: a2 = 0 + 150 - 50400; moves between them cancel.
            Assert.Equal(1000, GeneralDAL.GetDUDK(ma, thang), 6);
            Assert.Equal(1000, GeneralDAL.GetDUCK(ma, thang2), 6);
            // A credit balance comes back as it is, not replaced by the exchange rate.
            Assert.Equal(150 - 50400, GeneralDAL.GetDUCK(a2, thang), 6);
            // a2 has no entered opening, so its opening is 0.
            Assert.Equal(0, GeneralDAL.GetDUDK(a2, thang), 6);

            // Any day of the month selects that whole month; the row already entered for a1 is
            // reused, as its MaCanDoi shows, and a row for a2 is added under ma.
            DataTable rows = GeneralDAL.UpdateCanDoiKD(m.AddDays(10)).Tables[0];
            DataRow r1 = Row(rows, "MaCT", a1), r2 = Row(rows, "MaCT", a2);
            Assert.Equal(opening.MaCanDoi, (long)r1["MaCanDoi"]);
            Assert.Equal(new double[] { 1000, 50400, 150, 51250, 0, 2, 0, 2 },
                new[] { "DUDK", "PSNO", "PSCO", "DUCK", "DUDKNT", "PSNONT", "PSCONT", "DUCKNT" }.Select(c => (double)r1[c]).ToArray());
            // a2: debit 150, credit 50400, closing 0 + 150 - 50400 = -50250.
            Assert.Equal(new double[] { 0, 150, 50400, -50250 }, new[] { "DUDK", "PSNO", "PSCO", "DUCK" }.Select(c => (double)r2[c]).ToArray());
            Assert.Equal(ma, r2["MaTK"]);
            foreach (DataRow r in rows.Rows)
                Assert.Equal((double)r["DUDK"] + (double)r["PSNO"] - (double)r["PSCO"], (double)r["DUCK"], 6);

            // The account row shows both sides of the moves between its detail codes: debit 400 +
            // 50000 + 150 = 50550, and the same credit, so opening and closing stay at 1000.
            DataRow sum = Row(GeneralDAL.CanDoi_Select(thang).Tables[0], "MaTK", ma);
            Assert.Equal("Tài khoản cân đối " + tag, sum["TenTK"]);
            Assert.Equal(new double[] { 1000, 50550, 50550, 1000 }, new[] { "DUDK", "PSNO", "PSCO", "DUCK" }.Select(c => (double)sum[c]).ToArray());
            Assert.Equal(2, GeneralDAL.CanDoi_SelectChiTiet(thang, ma, "").Tables[0].Rows.Count);
            // The filter text vay keeps only a2, whose name starts with Vay, so the match here
            // does not depend on case.
            DataRow only = GeneralDAL.CanDoi_SelectChiTiet(thang, ma, "vay").Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(a2, only["MaCT"]);

            // Another voucher, then again: the same rows are updated, none added.
            Post(m.AddDays(27), Const.MaTienTeVND, 1, a2, a1, 250);
            // Another credit of 250 to a1: 51250 - 250 = 51000, and a2 -50250 + 250 = -50000.
            // Running again for the month updates the two rows and adds none.
            rows = GeneralDAL.UpdateCanDoiKD(m).Tables[0];
            Assert.Equal(2, CanDoiBO.SelectByCondition("MaTK='" + ma + "' and Thang='" + thang + "'", "").Count);
            Assert.Equal(51000, CanDoiBO.GetCanDoi(opening.MaCanDoi).DUCK, 6);
            Assert.Equal(-50000, (double)Row(rows, "MaCT", a2)["DUCK"], 6);

            // The next month opens with the closing of this one.
            rows = GeneralDAL.UpdateCanDoiKD(next).Tables[0];
            // The next month opens at the stored 51000 and closes at 51000 + 70 = 51070; the
            // foreign opening and closing carry 2 over from the USD line.
            Assert.Equal(new double[] { 51000, 70, 0, 51070, 2, 2 },
                new[] { "DUDK", "PSNO", "PSCO", "DUCK", "DUDKNT", "DUCKNT" }.Select(c => (double)Row(rows, "MaCT", a1)[c]).ToArray());
            Assert.Equal(51070, GeneralDAL.GetDUCK(a1, thang2), 6);
            Assert.Empty(GeneralDAL.CanDoi_SelectChiTiet(thang2, ma, "không có").Tables[0].Rows);
        }

        /// <summary>
        /// Checks the cash-flow report by its change, because other vouchers may fall in the same
        /// month.
        /// </summary>
        [Fact]
        public void CashFlow_ReceiptsAndPaymentsAddUp()
        {
            string ma = NewMaTK(), cp = ma + "9";
            TaiKhoanBO.SaveTaiKhoan(new TaiKhoanEntity { MaTK = ma, TenTK = "Đối ứng tiền " + Tag() });
            DateTime m = FarMonth();
            string thang = m.ToString("MMyyyy");
            Func<DataSet> flow = () => GeneralDAL.CashFlow(thang);
            // Table 0 has rows keyed by voucher type with Thu and Chi columns; these sum them for
            // one type.
            Func<DataSet, int, double> thu = (ds, loai) => ds.Tables[0].Rows.Cast<DataRow>().Where(r => Equals(r["MaLoaiPhieu"], loai)).Sum(r => (double)r["Thu"]);
            Func<DataSet, int, double> chi = (ds, loai) => ds.Tables[0].Rows.Cast<DataRow>().Where(r => Equals(r["MaLoaiPhieu"], loai)).Sum(r => (double)r["Chi"]);
            DataSet before = flow();

            PhieuEntity pt = new PhieuEntity { Code = "T" + Tag(), Ngay = m.AddDays(3), MaLoaiPhieu = Const.MaLoaiPhieu_Thu, MaTienTe = 1, TyGia = 1 };
            PhieuBO.SavePhieu(pt);
            // Cash received: 500 into 1111 against the code cp.
            ChiTietPhieuBO.SaveChiTietPhieu(new ChiTietPhieuEntity { MaPhieu = pt.MaPhieu, GiaTri = 500, TyGia = 1, TKNO = "1111", TKCO = cp });
            PhieuEntity pc = new PhieuEntity { Code = "T" + Tag(), Ngay = m.AddDays(8), MaLoaiPhieu = Const.MaLoaiPhieu_Chi, MaTienTe = 1, TyGia = 1 };
            PhieuBO.SavePhieu(pc);
            ChiTietPhieuBO.SaveChiTietPhieu(new ChiTietPhieuEntity { MaPhieu = pc.MaPhieu, GiaTri = 120, TyGia = 1, TKNO = cp, TKCO = "1121" });
            // Cash paid: 120 out of 1121 and 80 out of 1111, 200 in all.
            ChiTietPhieuBO.SaveChiTietPhieu(new ChiTietPhieuEntity { MaPhieu = pc.MaPhieu, GiaTri = 80, TyGia = 1, TKNO = cp, TKCO = "1111" });
            // Cash moved from 1111 to 1121 is neither received nor paid.
            ChiTietPhieuBO.SaveChiTietPhieu(new ChiTietPhieuEntity { MaPhieu = pc.MaPhieu, GiaTri = 60, TyGia = 1, TKNO = "1121", TKCO = "1111" });
            DataSet after = flow();

            Assert.Equal(500, thu(after, Const.MaLoaiPhieu_Thu) - thu(before, Const.MaLoaiPhieu_Thu), 6);
            Assert.Equal(200, chi(after, Const.MaLoaiPhieu_Chi) - chi(before, Const.MaLoaiPhieu_Chi), 6);
            // Single: the payment type appears in one row of table 0.
            Assert.Equal("Phiếu chi", after.Tables[0].Rows.Cast<DataRow>().Single(r => Equals(r["MaLoaiPhieu"], Const.MaLoaiPhieu_Chi))["TenLoaiPhieu"]);
            foreach (DataSet ds in new[] { before, after })
            {
                // Table 1 holds one summary row, whose closing is opening + receipts - payments
                // and whose receipts are the sum over table 0.
                DataRow s = ds.Tables[1].Rows[0];
                Assert.Equal((double)s["DUDK"] + (double)s["Thu"] - (double)s["Chi"], (double)s["DUCK"], 6);
                Assert.Equal(ds.Tables[0].Rows.Cast<DataRow>().Sum(r => (double)r["Thu"]), (double)s["Thu"], 6);
            }
            // Postings inside the month leave its opening alone; the closing grows by 500 - 200 =
            // 300.
            Assert.Equal((double)before.Tables[1].Rows[0]["DUDK"], (double)after.Tables[1].Rows[0]["DUDK"], 6);
            Assert.Equal(300, (double)after.Tables[1].Rows[0]["DUCK"] - (double)before.Tables[1].Rows[0]["DUCK"], 6);
        }
    }
}
