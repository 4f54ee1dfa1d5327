/*
 * Integration tests that run against a live SQL Server database through the business-object
 * classes, the GeneralDAL helpers and ChiTieuDAO. They cover customers, customer groups and types,
 * routes and route groups, staff and customer route spans, route debts, currencies, exchange rates
 * and targets. Each test writes its own rows, marked with a random tag or random high keys so they
 * can be told apart from other rows in shared tables. Each test reads the rows back through the
 * Get, SelectAll, SelectByCondition and SelectTableByCondition forms and deletes them at the end.
 * The condition and order strings are passed as raw SQL fragments, and several of them use the
 * table aliases K and T.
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
    // Khách hàng, tuyến, tiền tệ/tỷ giá và chỉ tiêu (db/020_customers.sql).
    public class CustomerTests
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, and the first 8 are kept. Tests
        /// append this suffix to names and codes so that a LIKE '%tag' filter finds only the rows
        /// the test made.
        /// </summary>
        private static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        // Letters only: GetNewCodeKH counts every digit of the code.
        private static string LetterTag()
        {
            // Each digit is shifted into 'g'..'p', for example '3' becomes 'g'+3, which is 'j',
            // and the hex letters a-f are kept. So "3a9f0b12" becomes "JAPFGBHI". The two letter
            // ranges do not overlap, so distinct tags stay distinct.
            return new string(Tag().Select(c => c <= '9' ? (char)('g' + c - '0') : c).ToArray()).ToUpper();
        }

        /// <summary>
        /// One shared generator for the random keys, digit codes and dates used in the tests below.
        /// </summary>
        private static readonly Random Rnd = new Random();

        /// <summary>
        /// Saves a customer with only a code, name, city and district set, and returns the saved
        /// entity so callers can read its key.
        /// </summary>
        private static KhachHangEntity NewKH(string code, string ten, string tp, string quan)
        {
            return KhachHangBO.SaveKhachHang(new KhachHangEntity { Code = code, TenKH = ten, TP = tp, Quan = quan });
        }

        [Fact]
        public void KhachHang_SaveGetSearchDelete()
        {
            string tag = Tag();
            // Every column gets a non-default value, so the read-back check below covers each
            // field. MaTuyen and MaKHCha are above the int range, so they also check that those
            // columns hold 64-bit values.
            KhachHangEntity a = new KhachHangEntity
            {
                Code = "A" + tag, TenKH = "Công ty Ánh Dương " + tag, DiaChi = "12 Lê Lợi", Quan = "Quận 1",
                TP = "Hồ Chí Minh", Tel = "0838123456", Fax = "0838123457", HanMucNo = 1500000.5,
                MaSoThue = "0301234567", MaGia = 7, MaTuyen = 5000000000L, MaNhomKH = 3, MaLoaiKH = 4,
                DuocChietKhau = 1, MaNguoiTao = 9, MaNguoiSua = 9, IsDeleted = 0, MaKHCha = 6000000000L, CodeMoi = "N" + tag
            };
            // The return value is ignored: the assertions below rely on the save setting MaKH and
            // NgayTao on the object passed in.
            KhachHangBO.SaveKhachHang(a);
            KhachHangEntity b = NewKH("B" + tag, "Cửa hàng Bình Minh " + tag, "Hà Nội", "Ba Đình");
            // Keys come back positive and grow in insert order; b was saved after a.
            Assert.True(a.MaKH > 0 && b.MaKH > a.MaKH);
            // Duration() makes the gap absolute, so a server clock slightly ahead of or behind the
            // test machine still passes within five minutes.
            Assert.True((DateTime.Now - a.NgayTao).Duration() < TimeSpan.FromMinutes(5));

            KhachHangEntity r = KhachHangBO.GetKhachHang(a.MaKH);
            // Both sides are object arrays, so each pair is compared with boxed Equals. The boxed
            // types must match exactly: HanMucNo must come back as double, MaTuyen and MaKHCha as
            // long, and the rest as int or string, or the check fails.
            Assert.Equal(new object[] { "A" + tag, "Công ty Ánh Dương " + tag, "12 Lê Lợi", "Quận 1", "Hồ Chí Minh", "0838123456",
                "0838123457", 1500000.5, "0301234567", 7, 5000000000L, 3, 4, 1, 9, 9, 0, 6000000000L, "N" + tag },
                new object[] { r.Code, r.TenKH, r.DiaChi, r.Quan, r.TP, r.Tel, r.Fax, r.HanMucNo, r.MaSoThue, r.MaGia,
                r.MaTuyen, r.MaNhomKH, r.MaLoaiKH, r.DuocChietKhau, r.MaNguoiTao, r.MaNguoiSua, r.IsDeleted, r.MaKHCha, r.CodeMoi });

            // Update: same key, fields changed, NgaySua moves on.
            r.TenKH = "Công ty Ánh Dương Mới " + tag;
            // Setting IsDeleted lets the IsDeleted = 0 search further down exclude a and return
            // only b.
            r.IsDeleted = 1;
            r.MaNguoiSua = 11;
            // The key is kept so the test can show that saving an existing entity updates the row
            // instead of inserting a new one.
            long key = r.MaKH;
            KhachHangBO.SaveKhachHang(r);
            Assert.Equal(key, r.MaKH);
            KhachHangEntity r2 = KhachHangBO.GetKhachHang(key);
            Assert.Equal("Công ty Ánh Dương Mới " + tag, r2.TenKH);
            Assert.Equal(1, r2.IsDeleted);
            Assert.Equal(11, r2.MaNguoiSua);
            Assert.True(r2.NgaySua >= r2.NgayTao);
            // A missing key gives back an empty entity with MaKH 0, not null, and the test depends
            // on that.
            Assert.Equal(0, KhachHangBO.GetKhachHang(-1).MaKH);

            // SelectAll returns the whole table, so only rows ending in this test's tag are
            // counted.
            Assert.Equal(2, KhachHangBO.SelectAll().Count(k => k.Code.EndsWith(tag)));
            // The first argument is used as the WHERE text and may use the alias K. The second
            // argument is the ORDER BY text, and empty means no order.
            var found = KhachHangBO.SelectByCondition("K.Code like N'%" + tag + "' AND K.IsDeleted = 0", "");
            Assert.Equal(new[] { b.MaKH }, found.Select(k => k.MaKH).ToArray());
            found = KhachHangBO.SelectByCondition("K.Code like N'%" + tag + "'", "K.Code desc");
            // Ordering by "K.Code desc" puts "B…" before "A…".
            Assert.Equal(new[] { "B" + tag, "A" + tag }, found.Select(k => k.Code).ToArray());

            // The where text GeneralDAL builds for sales targets per customer; it reads MaKH, TenKH, Code.
            DataTable dt = KhachHangBO.SelectTableByCondition(string.Format("K.Code like N'{0}%' AND K.TenKH like N'%{1}%'",
                "B" + tag, "bình minh"), "").Tables[0];
            // The filter uses lower-case "bình minh" against the stored "Bình Minh", so this match
            // relies on a case-insensitive database collation.
            Assert.Single(dt.Rows.Cast<DataRow>());
            // MaKH comes back in the DataTable as a 64-bit value; unboxing with (long) would throw
            // if the column were int.
            Assert.Equal(b.MaKH, (long)dt.Rows[0]["MaKH"]);
            Assert.Equal("B" + tag, dt.Rows[0]["Code"]);
            Assert.Equal("Cửa hàng Bình Minh " + tag, dt.Rows[0]["TenKH"]);

            KhachHangBO.DeleteKhachHang(a.MaKH);
            Assert.Equal(0, KhachHangBO.GetKhachHang(a.MaKH).MaKH);
            // Removes b through the condition form; a is already gone from the delete by key
            // above.
            KhachHangBO.DeleteKhachHangByCondition("K.Code = N'B" + tag + "'");
            // The unqualified column name Code also works in the condition.
            Assert.Empty(KhachHangBO.SelectByCondition("Code like N'%" + tag + "'", ""));
        }

        [Fact]
        public void NhomKhachHang_Tree_AndGetFullNhomKH()
        {
            string tag = Tag();
            // Three levels are built: goc has no parent, con hangs under goc, and chau hangs under
            // con.
            NhomKhachHangEntity goc = NhomKhachHangBO.SaveNhomKhachHang(new NhomKhachHangEntity { TenNhomKH = "Miền Bắc " + tag, MaNguoiTao = 2 });
            NhomKhachHangEntity con = NhomKhachHangBO.SaveNhomKhachHang(new NhomKhachHangEntity { TenNhomKH = "Hà Nội " + tag, MaNhomKHCha = goc.MaNhomKH });
            NhomKhachHangEntity chau = NhomKhachHangBO.SaveNhomKhachHang(new NhomKhachHangEntity { TenNhomKH = "Đại lý " + tag, MaNhomKHCha = con.MaNhomKH });
            Assert.True(goc.MaNhomKH > 0 && con.MaNhomKH > goc.MaNhomKH && chau.MaNhomKH > con.MaNhomKH);

            // For a root group the full name is just its own name.
            Assert.Equal("Miền Bắc " + tag, GeneralDAL.GetFullNhomKH(goc));
            // The full name walks from the top ancestor down to the group and joins the names with
            // " - ".
            Assert.Equal("Miền Bắc " + tag + " - Hà Nội " + tag + " - Đại lý " + tag, GeneralDAL.GetFullNhomKH(chau));

            // Renaming the parent shows in the child's full name; the update keeps the key.
            con.TenNhomKH = "Hải Phòng " + tag;
            // con already has a key, so this save updates its row in place.
            NhomKhachHangBO.SaveNhomKhachHang(con);
            NhomKhachHangEntity read = NhomKhachHangBO.GetNhomKhachHang(con.MaNhomKH);
            Assert.Equal(goc.MaNhomKH, read.MaNhomKHCha);
            // chau's full name now shows the new middle name, so the chain is rebuilt from the
            // stored rows on each call.
            Assert.Equal("Miền Bắc " + tag + " - Hải Phòng " + tag + " - Đại lý " + tag, GeneralDAL.GetFullNhomKH(chau));
            // MaNguoiTao given on insert is stored and comes back through SelectAll.
            Assert.Equal(2, NhomKhachHangBO.SelectAll().Single(n => n.MaNhomKH == goc.MaNhomKH).MaNguoiTao);

            // goc was saved without a parent, so its MaNhomKHCha is 0 and the filter leaves it
            // out. The remaining two rows are sorted by name under the database collation.
            var children = NhomKhachHangBO.SelectByCondition("MaNhomKHCha <> 0 AND TenNhomKH like N'%" + tag + "'", "TenNhomKH");
            Assert.Equal(new[] { "Đại lý " + tag, "Hải Phòng " + tag }, children.Select(n => n.TenNhomKH).ToArray());
            DataTable dt = NhomKhachHangBO.SelectTableByCondition("TenNhomKH like N'%" + tag + "'", "MaNhomKH").Tables[0];
            // Unlike MaKH, MaNhomKH is read as int here, and ordering by key gives the insert
            // order.
            Assert.Equal(new[] { goc.MaNhomKH, con.MaNhomKH, chau.MaNhomKH }, dt.Rows.Cast<DataRow>().Select(x => (int)x["MaNhomKH"]).ToArray());

            // chau is removed first by key, then the condition deletes the other two tagged
            // groups.
            NhomKhachHangBO.DeleteNhomKhachHang(chau.MaNhomKH);
            Assert.Equal(0, NhomKhachHangBO.GetNhomKhachHang(chau.MaNhomKH).MaNhomKH);
            NhomKhachHangBO.DeleteNhomKhachHangByCondition("TenNhomKH like N'%" + tag + "'");
            Assert.Empty(NhomKhachHangBO.SelectByCondition("TenNhomKH like N'%" + tag + "'", ""));
        }

        [Fact]
        public void LoaiKhachHang_SaveGetSearchDelete()
        {
            string tag = Tag();
            LoaiKhachHangEntity a = LoaiKhachHangBO.SaveLoaiKhachHang(new LoaiKhachHangEntity { TenLoaiKH = "Bán lẻ " + tag, MaNguoiTao = 5 });
            LoaiKhachHangEntity b = LoaiKhachHangBO.SaveLoaiKhachHang(new LoaiKhachHangEntity { TenLoaiKH = "Bán sỉ " + tag });
            Assert.True(a.MaLoaiKH > 0 && b.MaLoaiKH > a.MaLoaiKH);
            // On insert the test expects NgaySua to be set to the same value as NgayTao.
            Assert.Equal(a.NgayTao, a.NgaySua);

            b.TenLoaiKH = "Đại lý " + tag;
            b.MaNguoiSua = 8;
            LoaiKhachHangBO.SaveLoaiKhachHang(b);
            LoaiKhachHangEntity r = LoaiKhachHangBO.GetLoaiKhachHang(b.MaLoaiKH);
            Assert.Equal("Đại lý " + tag, r.TenLoaiKH);
            Assert.Equal(8, r.MaNguoiSua);
            // MaNguoiTao survives the later update of the other row.
            Assert.Equal(5, LoaiKhachHangBO.SelectAll().Single(x => x.MaLoaiKH == a.MaLoaiKH).MaNguoiTao);
            Assert.Equal(0, LoaiKhachHangBO.GetLoaiKhachHang(-1).MaLoaiKH);

            // After the rename, "Đại lý" sorts after "Bán lẻ", so the descending order puts b
            // first.
            var found = LoaiKhachHangBO.SelectByCondition("TenLoaiKH like N'%" + tag + "'", "TenLoaiKH desc");
            Assert.Equal(new[] { b.MaLoaiKH, a.MaLoaiKH }, found.Select(x => x.MaLoaiKH).ToArray());
            // The DataSet form returns the same two rows as the entity list.
            Assert.Equal(2, LoaiKhachHangBO.SelectTableByCondition("TenLoaiKH like N'%" + tag + "'", "").Tables[0].Rows.Count);

            LoaiKhachHangBO.DeleteLoaiKhachHang(a.MaLoaiKH);
            Assert.Equal(0, LoaiKhachHangBO.GetLoaiKhachHang(a.MaLoaiKH).MaLoaiKH);
            LoaiKhachHangBO.DeleteLoaiKhachHangByCondition("TenLoaiKH like N'%" + tag + "'");
            Assert.Empty(LoaiKhachHangBO.SelectByCondition("TenLoaiKH like N'%" + tag + "'", ""));
        }

        [Fact]
        public void GetNewCodeKH_NextNumberAfterLargestForPrefix()
        {
            // LetterTag keeps digits out of the prefix, so the only digits in the new codes are
            // the numbers being counted.
            string p = "KH" + LetterTag();
            // No customer with the prefix yet: numbering starts at 1.
            Assert.Equal(p + "1", GeneralDAL.GetNewCodeKH(p));

            // With p9 stored, the next code is one more than 9, which gives p10.
            NewKH(p + "9", "Chín", "", "");
            Assert.Equal(p + "10", GeneralDAL.GetNewCodeKH(p));
            // Numeric, not text, order: 10 beats 9.
            NewKH(p + "10", "Mười", "", "");
            // After p10 is stored, adding p2 does not lower the maximum. 10 is the largest number,
            // so the next code is p11.
            NewKH(p + "2", "Hai", "", "");
            Assert.Equal(p + "11", GeneralDAL.GetNewCodeKH(p));
            // A longer prefix has its own numbering; its codes still start with p.
            NewKH(p + "X5", "Khác", "", "");
            // With prefix pX the number after it is 5, so the next code is pX6.
            Assert.Equal(p + "X6", GeneralDAL.GetNewCodeKH(p + "X"));
            // pX5 is not counted for prefix p, so p's next code stays at 11.
            Assert.Equal(p + "11", GeneralDAL.GetNewCodeKH(p));
            // A code that starts with a digit: the number begins at its first character.
            string d = "8" + Rnd.Next(100000, 999999);
            // d is "8" plus six random digits, for example "8123456". Its code "81234567" is read
            // as one number from the first character, so the next code is 81234568. The largest
            // possible value, 89999997, still fits in an int.
            NewKH(d + "7", "Số", "", "");
            Assert.Equal((int.Parse(d + "7") + 1).ToString(), GeneralDAL.GetNewCodeKH(d));
            // The digit-only code is removed on its own because it does not match the p% pattern.
            KhachHangBO.DeleteKhachHangByCondition("K.Code = N'" + d + "7'");

            // Once every code with the prefix is deleted, numbering starts again at 1.
            KhachHangBO.DeleteKhachHangByCondition("K.Code like N'" + p + "%'");
            Assert.Equal(p + "1", GeneralDAL.GetNewCodeKH(p));
        }

        [Fact]
        public void SelectAllTPKH_AndSelectAllQuanOfTP_ListEachOnce()
        {
            string tag = Tag();
            string tp = "Cần Thơ " + tag, tp2 = "Huế " + tag;
            // There are four customers in tp with a repeated district and an empty district, one
            // in tp2, and one with no city. These cover de-duplication and the skipping of empty
            // values.
            NewKH("Q" + tag + "a", "A", tp, "Ninh Kiều");
            NewKH("Q" + tag + "b", "B", tp, "Cái Răng");
            NewKH("Q" + tag + "c", "C", tp, "Ninh Kiều");
            NewKH("Q" + tag + "d", "D", tp, "");
            NewKH("Q" + tag + "e", "E", tp2, "Phú Hội");
            NewKH("Q" + tag + "f", "F", "", "Không TP");

            // Reads the city list; the check below looks only at cities carrying this tag.
            string[] tps = GeneralDAL.SelectAllTPKH().Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["TP"]).ToArray();
            // tp has four customers but appears once, and the cities come back in ascending order,
            // with "Cần Thơ" before "Huế".
            Assert.Equal(new[] { tp, tp2 }, tps.Where(t => t.EndsWith(tag)).ToArray());
            // The customer saved with an empty city adds no "" entry to the list.
            Assert.DoesNotContain("", tps);

            DataTable quan = GeneralDAL.SelectAllQuanOfTP(tp).Tables[0];
            // Ninh Kiều appears once although two customers use it, the empty district is left
            // out, and the names are sorted.
            Assert.Equal(new[] { "Cái Răng", "Ninh Kiều" }, quan.Rows.Cast<DataRow>().Select(r => (string)r["Quan"]).ToArray());
            Assert.Equal(new[] { "Phú Hội" }, GeneralDAL.SelectAllQuanOfTP(tp2).Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["Quan"]).ToArray());
            // An unknown city gives an empty table rather than an error.
            Assert.Empty(GeneralDAL.SelectAllQuanOfTP("Không có " + tag).Tables[0].Rows.Cast<DataRow>());

            KhachHangBO.DeleteKhachHangByCondition("K.Code like N'Q" + tag + "%'");
            // A city leaves the list once no customer has it.
            Assert.DoesNotContain(tp, GeneralDAL.SelectAllTPKH().Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["TP"]));
        }

        [Fact]
        public void Tuyen_NhomTuyen_SaveGetSearchDelete()
        {
            string tag = Tag();
            // This is a two-level route-group chain with a parent and one child.
            NhomTuyenEntity ng = NhomTuyenBO.SaveNhomTuyen(new NhomTuyenEntity { TenNhomTuyen = "Miền Nam " + tag, MaNguoiTao = 1 });
            NhomTuyenEntity nc = NhomTuyenBO.SaveNhomTuyen(new NhomTuyenEntity { TenNhomTuyen = "Sài Gòn " + tag, MaNhomTuyenCha = ng.MaNhomTuyen });
            Assert.True(ng.MaNhomTuyen > 0 && nc.MaNhomTuyen > ng.MaNhomTuyen);
            nc.TenNhomTuyen = "Gia Định " + tag;
            // Renaming the child keeps its parent link, which the next reads confirm.
            NhomTuyenBO.SaveNhomTuyen(nc);
            NhomTuyenEntity nr = NhomTuyenBO.GetNhomTuyen(nc.MaNhomTuyen);
            Assert.Equal("Gia Định " + tag, nr.TenNhomTuyen);
            Assert.Equal(ng.MaNhomTuyen, nr.MaNhomTuyenCha);
            Assert.Equal(1, NhomTuyenBO.SelectAll().Single(x => x.MaNhomTuyen == ng.MaNhomTuyen).MaNguoiTao);
            // Searching on the parent key returns only the child group.
            Assert.Equal(new[] { nc.MaNhomTuyen }, NhomTuyenBO.SelectByCondition("MaNhomTuyenCha = " + ng.MaNhomTuyen, "").Select(x => x.MaNhomTuyen).ToArray());
            Assert.Equal(2, NhomTuyenBO.SelectTableByCondition("TenNhomTuyen like N'%" + tag + "'", "").Tables[0].Rows.Count);

            // Both routes belong to the child group, so the T.MaNhomTuyen search below finds
            // exactly these two.
            TuyenEntity t1 = TuyenBO.SaveTuyen(new TuyenEntity { TenTuyen = "Tuyến Chợ Lớn " + tag, MaNhanVien = 12, MaNhomTuyen = nc.MaNhomTuyen });
            TuyenEntity t2 = TuyenBO.SaveTuyen(new TuyenEntity { TenTuyen = "Tuyến Thủ Đức " + tag, MaNhanVien = 13, MaNhomTuyen = nc.MaNhomTuyen });
            Assert.True(t1.MaTuyen > 0 && t2.MaTuyen > t1.MaTuyen);
            t2.MaNhanVien = 14;
            t2.MaNguoiSua = 3;
            TuyenBO.SaveTuyen(t2);
            TuyenEntity tr = TuyenBO.GetTuyen(t2.MaTuyen);
            // The update changes the staff member and the editor id but keeps the name and group.
            Assert.Equal(new object[] { "Tuyến Thủ Đức " + tag, 14, nc.MaNhomTuyen, 3 }, new object[] { tr.TenTuyen, tr.MaNhanVien, tr.MaNhomTuyen, tr.MaNguoiSua });
            Assert.Equal(0, TuyenBO.GetTuyen(-1).MaTuyen);
            Assert.Equal(2, TuyenBO.SelectAll().Count(x => x.TenTuyen.EndsWith(tag)));
            // "T.TenTuyen desc" puts "Tuyến Thủ Đức" ahead of "Tuyến Chợ Lớn".
            Assert.Equal(new[] { t2.MaTuyen, t1.MaTuyen },
                TuyenBO.SelectByCondition("T.MaNhomTuyen = " + nc.MaNhomTuyen, "T.TenTuyen desc").Select(x => x.MaTuyen).ToArray());

            // GeneralDAL's where text for targets per route; it adds its own Code column afterwards.
            DataTable dt = TuyenBO.SelectTableByCondition(string.Format("T.TenTuyen like N'%{0}%'", "thủ đức " + tag), "").Tables[0];
            // The filter text is lower-case, so this also relies on a case-insensitive collation.
            // MaTuyen is read as long.
            Assert.Equal(t2.MaTuyen, (long)dt.Rows.Cast<DataRow>().Single()["MaTuyen"]);
            Assert.Equal("Tuyến Thủ Đức " + tag, dt.Rows[0]["TenTuyen"]);
            // The table form returns no Code column of its own.
            Assert.False(dt.Columns.Contains("Code"));

            // Routes are deleted before their groups, and groups are deleted child first.
            TuyenBO.DeleteTuyen(t1.MaTuyen);
            Assert.Equal(0, TuyenBO.GetTuyen(t1.MaTuyen).MaTuyen);
            TuyenBO.DeleteTuyenByCondition("T.TenTuyen like N'%" + tag + "'");
            Assert.Empty(TuyenBO.SelectByCondition("TenTuyen like N'%" + tag + "'", ""));
            NhomTuyenBO.DeleteNhomTuyen(nc.MaNhomTuyen);
            Assert.Equal(0, NhomTuyenBO.GetNhomTuyen(nc.MaNhomTuyen).MaNhomTuyen);
            NhomTuyenBO.DeleteNhomTuyenByCondition("TenNhomTuyen like N'%" + tag + "'");
            Assert.Empty(NhomTuyenBO.SelectByCondition("TenNhomTuyen like N'%" + tag + "'", ""));
        }

        [Fact]
        public void TuyenNV_AndKHTuyen_DateSpans()
        {
            // Keys are drawn from a high random range so this test's rows are unlikely to meet
            // other rows. They are not created as Tuyen rows first.
            int maTuyen = Rnd.Next(100000000, int.MaxValue);
            int maNV = Rnd.Next(1, 1000);
            TuyenNVEntity a = TuyenNVBO.SaveTuyenNV(new TuyenNVEntity { MaTuyen = maTuyen, MaNV = maNV, TuNgay = new DateTime(2012, 1, 1), DenNgay = new DateTime(2012, 6, 30) });
            // The two spans run back to back with different staff, covering the first and second
            // half of the year.
            TuyenNVEntity b = TuyenNVBO.SaveTuyenNV(new TuyenNVEntity { MaTuyen = maTuyen, MaNV = maNV + 1, TuNgay = new DateTime(2012, 7, 1), DenNgay = new DateTime(2012, 12, 31), MaNguoiTao = 4 });
            Assert.True(a.MaTuyenNV > 0 && b.MaTuyenNV > a.MaTuyenNV);
            // The new end date has a time of day, and the read-back below checks that 17:30 is
            // kept.
            b.DenNgay = new DateTime(2013, 3, 31, 17, 30, 0);
            TuyenNVBO.SaveTuyenNV(b);
            TuyenNVEntity r = TuyenNVBO.GetTuyenNV(b.MaTuyenNV);
            Assert.Equal(new object[] { maTuyen, maNV + 1, new DateTime(2012, 7, 1), new DateTime(2013, 3, 31, 17, 30, 0), 4 },
                new object[] { r.MaTuyen, r.MaNV, r.TuNgay, r.DenNgay, r.MaNguoiTao });
            Assert.Equal(0, TuyenNVBO.GetTuyenNV(-1).MaTuyenNV);
            Assert.Equal(2, TuyenNVBO.SelectAll().Count(x => x.MaTuyen == maTuyen));
            // The staff member on the route on a given day.
            var onDay = TuyenNVBO.SelectByCondition("MaTuyen = " + maTuyen + " AND '2012-08-15' BETWEEN TuNgay AND DenNgay", "");
            // 2012-08-15 falls only in b's July to December span, so only maNV + 1 is returned.
            Assert.Equal(new[] { maNV + 1 }, onDay.Select(x => x.MaNV).ToArray());
            // MaTuyenNV comes back as long, and "TuNgay desc" puts the later span, b, first.
            Assert.Equal(new[] { b.MaTuyenNV, a.MaTuyenNV },
                TuyenNVBO.SelectTableByCondition("MaTuyen = " + maTuyen, "TuNgay desc").Tables[0].Rows.Cast<DataRow>().Select(x => (long)x["MaTuyenNV"]).ToArray());
            TuyenNVBO.DeleteTuyenNV(a.MaTuyenNV);
            Assert.Equal(0, TuyenNVBO.GetTuyenNV(a.MaTuyenNV).MaTuyenNV);
            TuyenNVBO.DeleteTuyenNVByCondition("MaTuyen = " + maTuyen);
            Assert.Empty(TuyenNVBO.SelectByCondition("MaTuyen = " + maTuyen, ""));

            // KHTuyen: an unset TuNgay (MinValue) and an open DenNgay (MaxValue) are stored as NULL.
            long maKH = Rnd.Next(100000000, int.MaxValue) * 4L;
            KHTuyenEntity k1 = KHTuyenBO.SaveKHTuyen(new KHTuyenEntity { MaKH = maKH, MaTuyen = maTuyen, TuNgay = new DateTime(2011, 5, 1), DenNgay = new DateTime(2011, 12, 31) });
            KHTuyenEntity k2 = KHTuyenBO.SaveKHTuyen(new KHTuyenEntity { MaKH = maKH, MaTuyen = maTuyen + 1, TuNgay = new DateTime(2012, 1, 1), DenNgay = DateTime.MaxValue });
            Assert.True(k1.MaKHTuyen > 0 && k2.MaKHTuyen > k1.MaKHTuyen);
            KHTuyenEntity kr = KHTuyenBO.GetKHTuyen(k2.MaKHTuyen);
            // DenNgay was saved as MaxValue but reads back as MinValue, so an open end date does
            // not round-trip as the same value.
            Assert.Equal(new object[] { maKH, maTuyen + 1, new DateTime(2012, 1, 1), DateTime.MinValue }, new object[] { kr.MaKH, kr.MaTuyen, kr.TuNgay, kr.DenNgay });
            // The stored open end is NULL, so this filter finds exactly k2.
            Assert.Single(KHTuyenBO.SelectByCondition("MaKH = " + maKH + " AND DenNgay IS NULL", ""));

            // On update, MinValue for TuNgay is also written as NULL, as the TuNgay IS NULL search
            // below shows.
            k1.TuNgay = DateTime.MinValue;
            k1.DenNgay = new DateTime(2011, 11, 30);
            k1.MaNguoiSua = 6;
            KHTuyenBO.SaveKHTuyen(k1);
            kr = KHTuyenBO.GetKHTuyen(k1.MaKHTuyen);
            Assert.Equal(new object[] { DateTime.MinValue, new DateTime(2011, 11, 30), 6 }, new object[] { kr.TuNgay, kr.DenNgay, kr.MaNguoiSua });
            Assert.Equal(new[] { k1.MaKHTuyen }, KHTuyenBO.SelectByCondition("MaKH = " + maKH + " AND TuNgay IS NULL", "").Select(x => x.MaKHTuyen).ToArray());
            Assert.Equal(2, KHTuyenBO.SelectAll().Count(x => x.MaKH == maKH));
            Assert.Equal(new[] { maTuyen + 1, maTuyen },
                KHTuyenBO.SelectTableByCondition("MaKH = " + maKH, "MaTuyen desc").Tables[0].Rows.Cast<DataRow>().Select(x => (int)x["MaTuyen"]).ToArray());
            KHTuyenBO.DeleteKHTuyen(k1.MaKHTuyen);
            Assert.Equal(0, KHTuyenBO.GetKHTuyen(k1.MaKHTuyen).MaKHTuyen);
            KHTuyenBO.DeleteKHTuyenByCondition("MaKH = " + maKH);
            Assert.Empty(KHTuyenBO.SelectByCondition("MaKH = " + maKH, ""));
        }

        [Fact]
        public void CongNoTuyen_SaveGetSearchDelete()
        {
            // Multiplying by 3L keeps the product in long and gives a random route key for this
            // test's rows.
            long maTuyen = Rnd.Next(100000000, int.MaxValue) * 3L;
            // Thang is text in yyyyMM form. The figures are chosen so the balances chain: 100.5 +
            // 50 − 30 = 120.5, which is t1's closing balance and t2's opening balance.
            CongNoTuyenEntity t1 = CongNoTuyenBO.SaveCongNoTuyen(new CongNoTuyenEntity { MaTuyen = maTuyen, Thang = "201301", DUDK = 100.5, PSNO = 50, PSCO = 30, DUCK = 120.5 });
            CongNoTuyenEntity t2 = CongNoTuyenBO.SaveCongNoTuyen(new CongNoTuyenEntity { MaTuyen = maTuyen, Thang = "201302", DUDK = 120.5, PSNO = 10 });
            Assert.True(t1.MaCongNoTuyen > 0 && t2.MaCongNoTuyen > t1.MaCongNoTuyen);

            // After this change t2 also balances: 120.5 + 10 − 0.25 = 130.25.
            t2.PSCO = 0.25;
            t2.DUCK = 130.25;
            CongNoTuyenBO.SaveCongNoTuyen(t2);
            CongNoTuyenEntity r = CongNoTuyenBO.GetCongNoTuyen(t2.MaCongNoTuyen);
            // PSNO was set from the integer literal 10 but is a double, so the expected value is
            // written as 10.0 for the boxed comparison.
            Assert.Equal(new object[] { maTuyen, "201302", 120.5, 10.0, 0.25, 130.25 }, new object[] { r.MaTuyen, r.Thang, r.DUDK, r.PSNO, r.PSCO, r.DUCK });
            Assert.Equal(0, CongNoTuyenBO.GetCongNoTuyen(-1).MaCongNoTuyen);
            Assert.Equal(2, CongNoTuyenBO.SelectAll().Count(x => x.MaTuyen == maTuyen));
            // Because the yyyyMM text sorts in date order, "Thang desc" lists the newest month
            // first.
            Assert.Equal(new[] { "201302", "201301" }, CongNoTuyenBO.SelectByCondition("MaTuyen = " + maTuyen, "Thang desc").Select(x => x.Thang).ToArray());
            DataTable dt = CongNoTuyenBO.SelectTableByCondition("MaTuyen = " + maTuyen + " AND Thang = '201301'", "").Tables[0];
            // DUCK is read from the table form as a double.
            Assert.Equal(120.5, (double)dt.Rows.Cast<DataRow>().Single()["DUCK"]);

            CongNoTuyenBO.DeleteCongNoTuyen(t1.MaCongNoTuyen);
            Assert.Equal(0, CongNoTuyenBO.GetCongNoTuyen(t1.MaCongNoTuyen).MaCongNoTuyen);
            CongNoTuyenBO.DeleteCongNoTuyenByCondition("MaTuyen = " + maTuyen);
            Assert.Empty(CongNoTuyenBO.SelectByCondition("MaTuyen = " + maTuyen, ""));
        }

        [Fact]
        public void TienTe_SeededAndCrud()
        {
            // These rows are expected to exist before the test runs, under the keys in Const.
            Assert.Equal("VND", TienTeBO.GetTienTe(Const.MaTienTeVND).TenTienTe);
            Assert.Equal("USD", TienTeBO.GetTienTe(Const.MaTienTeUSD).TenTienTe);

            string tag = Tag();
            TienTeEntity a = TienTeBO.SaveTienTe(new TienTeEntity { TenTienTe = "EUR" + tag, MaNguoiTao = 2 });
            TienTeEntity b = TienTeBO.SaveTienTe(new TienTeEntity { TenTienTe = "JPY" + tag });
            // The new currencies get keys above the seeded USD key.
            Assert.True(a.MaTienTe > Const.MaTienTeUSD && b.MaTienTe > a.MaTienTe);
            b.TenTienTe = "CNY" + tag;
            TienTeBO.SaveTienTe(b);
            Assert.Equal("CNY" + tag, TienTeBO.GetTienTe(b.MaTienTe).TenTienTe);
            Assert.Equal(0, TienTeBO.GetTienTe(-1).MaTienTe);
            Assert.Equal(2, TienTeBO.SelectAll().Single(x => x.MaTienTe == a.MaTienTe).MaNguoiTao);
            // Descending by name puts "EUR…" before "CNY…".
            Assert.Equal(new[] { "EUR" + tag, "CNY" + tag }, TienTeBO.SelectByCondition("TenTienTe like N'%" + tag + "'", "TenTienTe desc").Select(x => x.TenTienTe).ToArray());
            Assert.Equal(2, TienTeBO.SelectTableByCondition("TenTienTe like N'%" + tag + "'", "").Tables[0].Rows.Count);
            TienTeBO.DeleteTienTe(a.MaTienTe);
            Assert.Equal(0, TienTeBO.GetTienTe(a.MaTienTe).MaTienTe);
            TienTeBO.DeleteTienTeByCondition("TenTienTe like N'%" + tag + "'");
            Assert.Empty(TienTeBO.SelectByCondition("TenTienTe like N'%" + tag + "'", ""));
        }

        [Fact]
        public void TyGia_Crud_AndSelectTyGiaVND_SelectTyGiaDoi()
        {
            string tag = Tag();
            // A fresh currency means every rate from x exists only because of this test.
            int x = TienTeBO.SaveTienTe(new TienTeEntity { TenTienTe = "EUR" + tag }).MaTienTe;
            TyGiaEntity r1 = TyGiaBO.SaveTyGia(new TyGiaEntity { MaTienTe1 = x, MaTienTe2 = Const.MaTienTeVND, Ngay = new DateTime(2013, 1, 2), TyLe = 27000 });
            TyGiaEntity r2 = TyGiaBO.SaveTyGia(new TyGiaEntity { MaTienTe1 = x, MaTienTe2 = Const.MaTienTeVND, Ngay = new DateTime(2013, 3, 1), TyLe = 27500.5, MaNguoiTao = 7 });
            // r3 converts x into USD; it lets the later checks show that VND queries leave it out.
            TyGiaEntity r3 = TyGiaBO.SaveTyGia(new TyGiaEntity { MaTienTe1 = x, MaTienTe2 = Const.MaTienTeUSD, Ngay = new DateTime(2013, 2, 1), TyLe = 1.3 });
            Assert.True(r1.MaTG > 0 && r2.MaTG > r1.MaTG && r3.MaTG > r2.MaTG);

            r1.TyLe = 26900;
            r1.Ngay = new DateTime(2013, 1, 3);
            TyGiaBO.SaveTyGia(r1);
            TyGiaEntity g = TyGiaBO.GetTyGia(r1.MaTG);
            // The expected 1 requires Const.MaTienTeVND to be 1. The query below finds r3 with
            // MaTienTe2 = 2, which is its USD rate.
            Assert.Equal(new object[] { x, 1, new DateTime(2013, 1, 3), 26900.0 }, new object[] { g.MaTienTe1, g.MaTienTe2, g.Ngay, g.TyLe });
            Assert.Equal(0, TyGiaBO.GetTyGia(-1).MaTG);
            Assert.Equal(7, TyGiaBO.SelectAll().Single(t => t.MaTG == r2.MaTG).MaNguoiTao);
            Assert.Equal(new[] { r3.MaTG }, TyGiaBO.SelectByCondition("MaTienTe1 = " + x + " AND MaTienTe2 = 2", "").Select(t => t.MaTG).ToArray());
            Assert.Equal(3, TyGiaBO.SelectTableByCondition("MaTienTe1 = " + x, "").Tables[0].Rows.Count);

            // Rates of x into VND, newest first; the x->USD rate is not among them.
            DataTable vnd = GeneralDAL.SelectTyGiaVND(x).Tables[0];
            // Only r2 (1 March, 27500.5) and the updated r1 (3 January, 26900) are VND rates,
            // listed from newest to oldest.
            Assert.Equal(new[] { 27500.5, 26900.0 }, vnd.Rows.Cast<DataRow>().Select(t => (double)t["TyLe"]).ToArray());
            Assert.Equal(new[] { r3.MaTG }, GeneralDAL.SelectTyGiaDoi(x, Const.MaTienTeUSD).Tables[0].Rows.Cast<DataRow>().Select(t => (long)t["MaTG"]).ToArray());
            Assert.Equal(2, GeneralDAL.SelectTyGiaDoi(x, Const.MaTienTeVND).Tables[0].Rows.Count);
            // The direction of the pair matters: there is no USD-to-x rate, so that query is
            // empty.
            Assert.Empty(GeneralDAL.SelectTyGiaDoi(Const.MaTienTeUSD, x).Tables[0].Rows.Cast<DataRow>());

            TyGiaBO.DeleteTyGia(r3.MaTG);
            Assert.Equal(0, TyGiaBO.GetTyGia(r3.MaTG).MaTG);
            TyGiaBO.DeleteTyGiaByCondition("MaTienTe1 = " + x);
            Assert.Empty(TyGiaBO.SelectByCondition("MaTienTe1 = " + x, ""));
            // The currency is removed after its rates are gone.
            TienTeBO.DeleteTienTe(x);
        }

        [Fact]
        public void GetTyGia_RateInForceOnDate_ElseToday()
        {
            // USD->VND rates on days no other test uses.
            DateTime d1 = new DateTime(1800, 1, 1).AddDays(Rnd.Next(0, 30000)).AddHours(10);
            // d2 is 15:00 ten days after d1's date, and d1 lies between 1800 and about 1882, so
            // these days are unlikely to hold other USD rates.
            DateTime d2 = d1.Date.AddDays(10).AddHours(15);
            Func<DateTime, double, TyGiaEntity> save = (ngay, tyLe) => TyGiaBO.SaveTyGia(new TyGiaEntity
                { MaTienTe1 = Const.MaTienTeUSD, MaTienTe2 = Const.MaTienTeVND, Ngay = ngay, TyLe = tyLe });
            TyGiaEntity a = save(d1, 15000);
            TyGiaEntity b = save(d2, 15500);
            // b and c fall on the same day, and the later one, c, is the rate that wins for that
            // day.
            TyGiaEntity c = save(d2.AddHours(2), 15600); // later the same day
            int eur = TienTeBO.SaveTienTe(new TienTeEntity { TenTienTe = "EUR" + Tag() }).MaTienTe;
            // This rate lies between d1 and d2 but is for another currency pair.
            TyGiaEntity other = TyGiaBO.SaveTyGia(new TyGiaEntity { MaTienTe1 = eur, MaTienTe2 = Const.MaTienTeVND, Ngay = d1.AddDays(5), TyLe = 99999 });

            Assert.Equal(15000, GeneralDAL.GetTyGia(d1));
            Assert.Equal(15000, GeneralDAL.GetTyGia(d1.Date));       // the day counts, not the hour
            // Six days after d1, the latest USD-to-VND rate on or before that day is still a. The
            // EUR rate on day five does not count.
            Assert.Equal(15000, GeneralDAL.GetTyGia(d1.AddDays(6))); // other currencies ignored
            // Asking at midnight of d2 still returns c, which was saved at 17:00 that day, so only
            // the day is compared.
            Assert.Equal(15600, GeneralDAL.GetTyGia(d2.Date));
            Assert.Equal(15600, GeneralDAL.GetTyGia(d2.AddDays(3)));

            // Today's rate, and the fallback to it for a day before any rate.
            TyGiaEntity today = save(DateTime.Now, 23456.5);
            // With no date, the call returns the rate saved for today.
            Assert.Equal(23456.5, GeneralDAL.GetTyGia());
            // 1753-01-01 is the earliest date SQL Server's datetime type holds, and it is before
            // every saved rate, so the call returns today's rate instead.
            Assert.Equal(23456.5, GeneralDAL.GetTyGia(new DateTime(1753, 1, 1)));

            // Every rate this test made is removed, including today's, which would otherwise
            // affect later calls with no date.
            foreach (TyGiaEntity t in new[] { a, b, c, other, today }) TyGiaBO.DeleteTyGia(t.MaTG);
            TienTeBO.DeleteTienTe(eur);
        }

        [Fact]
        public void ChiTieu_BOForms_SaveGetSearchDelete()
        {
            long doiTuong = Rnd.Next(100000000, int.MaxValue) * 5L;
            string w = "MaDoiTuong = " + doiTuong;
            // a and b are customer targets and c is a route target, all for the same object key.
            ChiTieuEntity a = ChiTieuBO.SaveChiTieu(new ChiTieuEntity { LoaiChiTieu = (int)LoaiChiTieu.KhachHang, MaDoiTuong = doiTuong, Thang = 1, Nam = 2013, ChiTieu = 1000000.5 });
            ChiTieuEntity b = ChiTieuBO.SaveChiTieu(new ChiTieuEntity { LoaiChiTieu = (int)LoaiChiTieu.KhachHang, MaDoiTuong = doiTuong, Thang = 2, Nam = 2013, ChiTieu = 2000000 });
            ChiTieuEntity c = ChiTieuBO.SaveChiTieu(new ChiTieuEntity { LoaiChiTieu = (int)LoaiChiTieu.Tuyen, MaDoiTuong = doiTuong, Thang = 1, Nam = 2013, ChiTieu = 5 });
            Assert.True(a.MaChiTieu > 0 && b.MaChiTieu > a.MaChiTieu && c.MaChiTieu > b.MaChiTieu);

            b.ChiTieu = 2500000.25;
            b.Thang = 3;
            ChiTieuBO.SaveChiTieu(b);
            ChiTieuEntity r = ChiTieuBO.GetChiTieu(b.MaChiTieu);
            // The expected 2 requires (int)LoaiChiTieu.KhachHang to be 2. Both the month and the
            // amount come back updated.
            Assert.Equal(new object[] { b.MaChiTieu, 2, doiTuong, 3, 2013, 2500000.25 }, new object[] { r.MaChiTieu, r.LoaiChiTieu, r.MaDoiTuong, r.Thang, r.Nam, r.ChiTieu });
            Assert.Equal(0, ChiTieuBO.GetChiTieu(-1).MaChiTieu);
            Assert.Equal(3, ChiTieuBO.SelectAll().Count(x => x.MaDoiTuong == doiTuong));
            // b is now month 3, so "Thang desc" returns b before a.
            Assert.Equal(new[] { 2500000.25, 1000000.5 },
                ChiTieuBO.SelectByCondition(w + " AND LoaiChiTieu = " + (int)LoaiChiTieu.KhachHang, "Thang desc").Select(x => x.ChiTieu).ToArray());
            DataTable dt = ChiTieuBO.SelectTableByCondition(w + " AND LoaiChiTieu = " + (int)LoaiChiTieu.Tuyen, "").Tables[0];
            Assert.Equal(5.0, (double)dt.Rows.Cast<DataRow>().Single()["ChiTieu"]);

            ChiTieuBO.DeleteChiTieu(c.MaChiTieu);
            Assert.Equal(0, ChiTieuBO.GetChiTieu(c.MaChiTieu).MaChiTieu);
            ChiTieuBO.DeleteChiTieuByCondition(w);
            Assert.Empty(ChiTieuBO.SelectByCondition(w, ""));
        }

        [Fact]
        public void ChiTieu_TransactionForms_RollbackAndCommit()
        {
            long doiTuong = Rnd.Next(100000000, int.MaxValue) * 7L;
            string w = "MaDoiTuong = " + doiTuong;
            // The DAO is used directly because its methods take the connection and transaction,
            // which the BO forms do not.
            ChiTieuDAO dao = new ChiTieuDAO();
            // The first round rolls back and the second commits. They use different months (5/6
            // and 6/7), so what remains at the end can be traced to one round.
            foreach (bool commit in new[] { false, true })
            {
                using (SqlConnection con = new SqlConnection(SqlHelper.SQLConnectionString))
                {
                    con.Open();
                    SqlTransaction ts = con.BeginTransaction();
                    int thang = commit ? 6 : 5;
                    // c has a different type, so only the c delete removes it. a and b share the
                    // month and type rules checked below.
                    ChiTieuEntity a = dao.SaveChiTieu(new ChiTieuEntity { LoaiChiTieu = (int)LoaiChiTieu.MatHang, MaDoiTuong = doiTuong, Thang = thang, Nam = 2014, ChiTieu = 10 }, con, ts);
                    ChiTieuEntity b = dao.SaveChiTieu(new ChiTieuEntity { LoaiChiTieu = (int)LoaiChiTieu.MatHang, MaDoiTuong = doiTuong, Thang = thang + 1, Nam = 2014, ChiTieu = 20 }, con, ts);
                    ChiTieuEntity c = dao.SaveChiTieu(new ChiTieuEntity { LoaiChiTieu = (int)LoaiChiTieu.Tuyen, MaDoiTuong = doiTuong, Thang = thang, Nam = 2014, ChiTieu = 30 }, con, ts);
                    Assert.True(a.MaChiTieu > 0 && b.MaChiTieu > a.MaChiTieu);
                    a.ChiTieu = 15.5;
                    dao.SaveChiTieu(a, con, ts);
                    // Reads inside the same transaction see the uncommitted update.
                    Assert.Equal(15.5, dao.GetChiTieu(a.MaChiTieu, con, ts).ChiTieu);
                    Assert.Equal(0, dao.GetChiTieu(-1, con, ts).MaChiTieu);
                    Assert.Equal(3, dao.SelectAll(con, ts).Count(x => x.MaDoiTuong == doiTuong));
                    dao.DeleteChiTieu(c.MaChiTieu, con, ts);
                    dao.DeleteChiTieuByCondition(w + " AND Thang = " + (thang + 1), con, ts);
                    // Only a remains after the two deletes. In the commit round, the rows from the
                    // rolled-back round are not there either.
                    Assert.Equal(new[] { a.MaChiTieu }, dao.SelectByCondition(w, "", con, ts).Select(x => x.MaChiTieu).ToArray());
                    // The connection is disposed right after, and only the committed round's
                    // changes are kept.
                    if (commit) ts.Commit(); else ts.Rollback();
                }
            }
            // Only the committed round is left: month 6 at 15.5.
            var left = ChiTieuBO.SelectByCondition(w, "");
            // Month 5 from the rolled-back round is gone, and month 7 was deleted inside the
            // committed one.
            Assert.Equal(new[] { 6 }, left.Select(x => x.Thang).ToArray());
            Assert.Equal(15.5, left[0].ChiTieu);
            // This cleanup is needed because the committed row is real data.
            ChiTieuBO.DeleteChiTieuByCondition(w);
        }
    }
}
