/*
 * Integration tests for the catalogue layer. They run against a live database through the
 * business-object classes and GeneralDAL. Each test tags its rows' codes or names with a fresh
 * random suffix and filters every query by that tag, so rows from other tests or runs don't
 * interfere. Each test deletes what it made before it ends. A save inserts when the key is zero
 * and writes the new key and timestamps back into the entity; otherwise it updates. A get with a
 * missing key returns an entity whose key is zero, and conditions and sort orders are raw SQL
 * fragments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRAMETO.BusinessLogic;
using BRAMETO.Entity;
using BRAMETO.SQLServerDAL;
using Xunit;

namespace BRAMETO.Tests
{
    // Danh mục hàng: mặt hàng, nhóm, đơn vị và quy đổi, nhà SX/NCC, giá, khuyến mãi (db/010_catalogue.sql).
    public class CatalogueTests
    {
        /// <summary>
        /// Returns eight hex characters of a new GUID. They are appended to codes and names so this
        /// run's rows can be found with like '%tag' and removed without touching other data.
        /// </summary>
        private static string Tag() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Checks the timestamps of a row that was just inserted. The creation time must be within
        /// five minutes of now in either direction, because Duration drops the sign, so a database
        /// clock slightly ahead still passes. The modification time must equal the creation time,
        /// since an insert sets both.
        /// </summary>
        private static void Fresh(DateTime ngayTao, DateTime ngaySua)
        {
            Assert.True((DateTime.Now - ngayTao).Duration() < TimeSpan.FromMinutes(5));
            Assert.Equal(ngayTao, ngaySua);
        }

        /// <summary>
        /// Inserts a minimal item and returns the entity that the save filled with its new key.
        /// Group and unit default to 0, and the base conversion rate is 1.
        /// </summary>
        private static MatHangEntity NewMH(string code, string ten, int maNhom = 0, int maDVT = 0)
        {
            return MatHangBO.SaveMatHang(new MatHangEntity
                { Code = code, TenMH = ten, MaNhomMH = maNhom, MaDVT = maDVT, TyLeQuyDoi = 1 });
        }

        /// <summary>
        /// Inserts a group under the parent cha. A parent of 0 makes a top-level group, which the
        /// tree queries below depend on.
        /// </summary>
        private static NhomMatHangEntity NewNhom(string code, string ten, int cha)
        {
            return NhomMatHangBO.SaveNhomMatHang(new NhomMatHangEntity { Code = code, TenNhomMH = ten, MaNhomMHCha = cha });
        }

        [Fact]
        public void MatHang_SaveGetSelectDelete()
        {
            string tag = Tag();
            // The description is over 3000 characters long, so the read-back check proves the
            // column keeps long text whole.
            string datTa = "Mô tả dài " + new string('x', 3000);
            MatHangEntity a = new MatHangEntity
            {
                Code = "MA" + tag, TenMH = "Rượu vang Đà Lạt " + tag, MaDVT = 11, MaKho = 2, MaNhomMH = 3, TyLeQuyDoi = 1,
                DatTa = datTa, Size = "750ml", CanNang = "1,2kg", MauSac = "Đỏ", KieuMau = "Chai", MaNhaSX = 5000000001L,
                VAT = 10, Tax = 0.05, MaMHCha = 6000000002L, MaNguoiTao = 7, MaNguoiSua = 8, IsDeleted = 0, IsMetaMatHang = 1,
                MaDVT2 = 12, TyLeQuyDoi2 = 12.5, MaDVT3 = 13, TyLeQuyDoi3 = 0.25, MaDVT4 = 14, TyLeQuyDoi4 = 144
            };
            MatHangBO.SaveMatHang(a);
            MatHangEntity b = NewMH("MB" + tag, "Bia Sài Gòn " + tag);
            // Keys grow in insert order, and later assertions that sort by key depend on this.
            Assert.True(a.MaMH > 0 && b.MaMH > a.MaMH);
            Fresh(a.NgayTao, a.NgaySua);

            MatHangEntity r = MatHangBO.GetMatHang(a.MaMH);
            // Both sides are object arrays compared element by element with Equals, so each
            // literal must have the property's exact type. Double fields need 1.0 and 10.0, and
            // long keys need the L suffix; an int 1 against a double 1.0 would fail.
            Assert.Equal(new object[] { "MA" + tag, "Rượu vang Đà Lạt " + tag, 11, 2, 3, 1.0, datTa, "750ml", "1,2kg", "Đỏ", "Chai",
                5000000001L, 10.0, 0.05, 6000000002L, 7, 8, 0, 1, 12, 12.5, 13, 0.25, 14, 144.0 },
                new object[] { r.Code, r.TenMH, r.MaDVT, r.MaKho, r.MaNhomMH, r.TyLeQuyDoi, r.DatTa, r.Size, r.CanNang, r.MauSac, r.KieuMau,
                r.MaNhaSX, r.VAT, r.Tax, r.MaMHCha, r.MaNguoiTao, r.MaNguoiSua, r.IsDeleted, r.IsMetaMatHang, r.MaDVT2, r.TyLeQuyDoi2,
                r.MaDVT3, r.TyLeQuyDoi3, r.MaDVT4, r.TyLeQuyDoi4 });
            // The creation time must survive the read exactly, not just approximately.
            Assert.Equal(a.NgayTao, r.NgayTao);

            // Update: MaMH != 0; only NgaySua comes back.
            b.TenMH = "Bia Hà Nội " + tag;
            b.VAT = 5;
            b.MaNguoiSua = 4;
            // b already has a key, so this save takes the update branch.
            MatHangBO.SaveMatHang(b);
            r = MatHangBO.GetMatHang(b.MaMH);
            Assert.Equal(new object[] { "Bia Hà Nội " + tag, 5.0, 4 }, new object[] { r.TenMH, r.VAT, r.MaNguoiSua });
            // An update keeps the original creation time and moves only the modification time.
            Assert.True(r.NgaySua >= r.NgayTao);
            // A missing key gives an entity with MaMH 0 rather than null, so callers test the key,
            // not the reference.
            Assert.Equal(0, MatHangBO.GetMatHang(-1).MaMH);
            // Exactly the two rows made here carry the tag.
            Assert.Equal(2, MatHangBO.SelectAll().Count(m => m.Code.EndsWith(tag)));

            // Callers filter with the table name (ExcelDAL: MatHang.Code='…').
            IList<MatHangEntity> one = MatHangBO.SelectByCondition("MatHang.Code='MA" + tag + "'", "");
            Assert.Equal(a.MaMH, one.Single().MaMH);
            Assert.Equal(144.0, one[0].TyLeQuyDoi4);
            // The order argument is raw ORDER BY text. 'MB…' sorts after 'MA…', so descending
            // order puts b first.
            Assert.Equal(new[] { b.MaMH, a.MaMH },
                MatHangBO.SelectByCondition("MatHang.Code like '%" + tag + "'", "MatHang.Code desc").Select(m => m.MaMH).ToArray());
            // The N prefix makes the literal Unicode so the accented name matches. b was renamed
            // above, so only b fits.
            DataTable dt = MatHangBO.SelectTableByCondition("MatHang.TenMH like N'%Hà Nội " + tag + "'", "").Tables[0];
            Assert.Equal("MB" + tag, dt.Rows.Cast<DataRow>().Single()["Code"]);
            // MaMH comes back as a long in the DataTable, so the cast has to be to long, not int.
            Assert.Equal(b.MaMH, (long)dt.Rows[0]["MaMH"]);

            // Deleting by key removes only that row, which the next two assertions confirm.
            MatHangBO.DeleteMatHang(a.MaMH);
            Assert.Equal(0, MatHangBO.GetMatHang(a.MaMH).MaMH);
            Assert.Equal(b.MaMH, MatHangBO.GetMatHang(b.MaMH).MaMH);
            // Cleanup by condition removes every tagged item still left.
            MatHangBO.DeleteMatHangByCondition("MatHang.Code like '%" + tag + "'");
            Assert.Empty(MatHangBO.SelectByCondition("MatHang.Code like '%" + tag + "'", ""));
        }

        [Fact]
        public void SaveMatHangVaGia_InsertsThenUpdates_DeleteMatHangVaGiaRemovesAll()
        {
            string tag = Tag();
            // other is inserted first, so its key is lower than any item saved later in this test.
            MatHangEntity other = NewMH("MO" + tag, "Khác " + tag);
            MatHangEntity mh = new MatHangEntity { Code = "MG" + tag, TenMH = "Nước mắm " + tag, TyLeQuyDoi = 1 };
            IList<MatHang_GiaEntity> gias = new List<MatHang_GiaEntity>
            {
                new MatHang_GiaEntity { MaGia = 7, MaTienTe = 2, Gia = 1.5, GiaQuyDoi = 1.5, GiaQuyDoi2 = 18 },
                new MatHang_GiaEntity { MaGia = 3, MaTienTe = 1, Gia = 30000, GiaQuyDoi = 30000 },
                // A price that already names an item keeps it.
                new MatHang_GiaEntity { MaMH = other.MaMH, MaGia = 3, MaTienTe = 1, Gia = 5000 }
            };
            // Both arguments are passed by ref. The call fills in the item's new key and the keys
            // of the prices.
            MatHangBO.SaveMatHangVaGia(ref mh, ref gias);
            // mh's key is above other's, which proves the item was inserted on this call.
            Assert.True(mh.MaMH > other.MaMH);
            // Prices with MaMH 0 take the new item's key, while the third keeps the key it already
            // named.
            Assert.Equal(new[] { mh.MaMH, mh.MaMH, other.MaMH }, gias.Select(g => g.MaMH).ToArray());
            Assert.True(gias.All(g => g.MaMHGia > 0));
            // This key is kept to prove the second save updates this price rather than adding a
            // copy.
            long firstKey = gias[0].MaMHGia;

            // Second save: the item and the first price are updated, a new price is added.
            mh.TenMH = "Nước mắm Phú Quốc " + tag;
            gias[0].Gia = 1.75;
            gias.Add(new MatHang_GiaEntity { MaGia = 4, MaTienTe = 1, Gia = 28000 });
            MatHangBO.SaveMatHangVaGia(ref mh, ref gias);
            // The key is unchanged: the price already had a key, so it was updated in place.
            Assert.Equal(firstKey, gias[0].MaMHGia);
            Assert.Equal("Nước mắm Phú Quốc " + tag, MatHangBO.GetMatHang(mh.MaMH).TenMH);
            // Sorted by key, so the rows come in insert order: the updated first price, the
            // unchanged second, then the one added on the second save. The price saved for other
            // is missing because it belongs to other.
            IList<MatHang_GiaEntity> saved = MatHang_GiaBO.SelectByCondition("MaMH=" + mh.MaMH, "MaMHGia");
            // 1.75 makes this a double[], so 30000 and 28000 are compared as doubles.
            Assert.Equal(new[] { 1.75, 30000, 28000 }, saved.Select(g => g.Gia).ToArray());
            Assert.Equal(18.0, saved[0].GiaQuyDoi2);

            // Removes the item and all its prices. other's price must stay, which the next
            // assertions check.
            MatHangBO.DeleteMatHangVaGia(mh.MaMH);
            Assert.Equal(0, MatHangBO.GetMatHang(mh.MaMH).MaMH);
            Assert.Empty(MatHang_GiaBO.SelectByCondition("MaMH=" + mh.MaMH, ""));
            Assert.Single(MatHang_GiaBO.SelectByCondition("MaMH=" + other.MaMH, ""));
            // Cleanup of other and its one price.
            MatHangBO.DeleteMatHangVaGia(other.MaMH);
        }

        [Fact]
        public void GetCodeMH_NextNumberAfterPrefix()
        {
            // The prefix is fresh, so no existing code starts with it.
            string p = "C" + Tag() + "-";
            // With no code under the prefix, numbering starts at 1, padded to three digits.
            Assert.Equal(p + "001", GeneralDAL.GetCodeMH(p));
            NewMH(p + "007", "a");
            NewMH(p + "012", "b");
            NewMH(p + "X99", "c");   // not a number after the prefix
            NewMH(p + "1", "d");
            // Worked case: the numeric suffixes are 007, 012 and 1, so the largest is 12 and the
            // next is 13, padded to 013. X99 is not a number and is skipped.
            Assert.Equal(p + "013", GeneralDAL.GetCodeMH(p));
            NewMH(p + "999", "e");
            // After 999 the next code is 1000: the width grows past three digits rather than
            // wrapping.
            Assert.Equal(p + "1000", GeneralDAL.GetCodeMH(p));
            // The prefix sits at the start of the codes, so the pattern here is prefix% rather
            // than %tag.
            MatHangBO.DeleteMatHangByCondition("MatHang.Code like '" + p + "%'");
        }

        [Fact]
        public void NhomMatHang_CrudTreeAndItems()
        {
            string tag = Tag();
            // Builds a three-level tree root > con > chau, plus khac, a second top-level group
            // outside that tree.
            NhomMatHangEntity root = NewNhom("R" + tag, "Đồ uống", 0);
            NhomMatHangEntity con = NewNhom("C" + tag, "Bia", root.MaNhomMH);
            NhomMatHangEntity chau = NewNhom("G" + tag, "Bia lon", con.MaNhomMH);
            NhomMatHangEntity khac = NewNhom("K" + tag, "Khác", 0);
            Assert.True(root.MaNhomMH > 0 && chau.MaNhomMH > con.MaNhomMH);
            Fresh(root.NgayTao, root.NgaySua);

            // Update branch, then the group reads back.
            con.TenNhomMH = "Bia các loại";
            con.MaNguoiSua = 5;
            NhomMatHangBO.SaveNhomMatHang(con);
            NhomMatHangEntity r = NhomMatHangBO.GetNhomMatHang(con.MaNhomMH);
            // Renaming keeps the parent link and records who made the change.
            Assert.Equal(new object[] { "C" + tag, "Bia các loại", root.MaNhomMH, 5 },
                new object[] { r.Code, r.TenNhomMH, r.MaNhomMHCha, r.MaNguoiSua });
            Assert.Equal(0, NhomMatHangBO.GetNhomMatHang(-1).MaNhomMH);
            // Four tagged groups: root, con, chau and khac.
            Assert.Equal(4, NhomMatHangBO.SelectAll().Count(n => n.Code.EndsWith(tag)));
            // The names from the top down, joined by ' - '. The middle name is the renamed one, so
            // the path is read from the stored rows.
            Assert.Equal("Đồ uống - Bia các loại - Bia lon", GeneralDAL.GetFullNhomMH(chau));

            // The filter the target reports use for top-level groups.
            DataTable top = NhomMatHangBO.SelectTableByCondition(string.Format(
                "Code like N'{0}%' AND TenNhomMH like N'%{1}%' And MaNhomMHCha=0", "R" + tag, "uống"), "").Tables[0];
            Assert.Equal(root.MaNhomMH, (int)top.Rows.Cast<DataRow>().Single()["MaNhomMH"]);
            // Sorting by Code puts the one-letter prefixes in the order C, G, K, R.
            Assert.Equal(new[] { "C" + tag, "G" + tag, "K" + tag, "R" + tag },
                NhomMatHangBO.SelectByCondition("Code like '%" + tag + "'", "Code").Select(n => n.Code).ToArray());

            MatHangEntity m1 = NewMH("M1" + tag, "Bia lon 333", chau.MaNhomMH);
            MatHangEntity m2 = NewMH("M2" + tag, "Bia chai", con.MaNhomMH);
            // This item is marked deleted, so the tree queries below must leave it out.
            MatHangEntity xoa = new MatHangEntity { Code = "M3" + tag, TenMH = "Đã xóa", MaNhomMH = con.MaNhomMH, IsDeleted = 1 };
            MatHangBO.SaveMatHang(xoa);
            // An item in khac, outside root's tree, which must not appear in root's item list.
            NewMH("M4" + tag, "Khác", khac.MaNhomMH);

            // All sub-groups of a group, the group included.
            DataTable dtCon = GeneralDAL.SelectAllNhomMHCon(con.MaNhomMH).Tables[0];
            // Row order isn't asserted, so the keys are sorted before comparing. root above and
            // khac beside are both excluded.
            Assert.Equal(new[] { con.MaNhomMH, chau.MaNhomMH },
                dtCon.Rows.Cast<DataRow>().Select(x => (int)x["MaNhomMH"]).OrderBy(x => x).ToArray());

            // The tree from the root with Cap1..Cap3, and its items (not the deleted one).
            DataSet ds = GeneralDAL.SelectNhomMHMHs(root.MaNhomMH);
            // Three rows, for root, con and chau; khac belongs to another tree.
            Assert.Equal(3, ds.Tables["NhomMH"].Rows.Count);
            DataRow g = ds.Tables["NhomMH"].Select("MaNhomMH=" + chau.MaNhomMH)[0];
            // Each Cap label is 'Code - Name' of one level, with Cap1 being the group the tree
            // starts from.
            string c1 = "R" + tag + " - Đồ uống", c2 = "C" + tag + " - Bia các loại", c3 = "G" + tag + " - Bia lon";
            Assert.Equal(new object[] { c1, c2, c3 }, new[] { g["Cap1"], g["Cap2"], g["Cap3"] });
            DataRow[] mhs = ds.Tables["MatHang"].Select("", "Code");
            // Only M1 and M2 appear: the deleted item is skipped and M4 belongs to khac.
            Assert.Equal(new object[] { "M1" + tag, "M2" + tag }, mhs.Select(x => x["Code"]).ToArray());
            Assert.Equal(new object[] { c1, c2, c3 }, new[] { mhs[0]["Cap1"], mhs[0]["Cap2"], mhs[0]["Cap3"] });
            // m2 sits in con, one level up, so its third level is null.
            Assert.Equal(new object[] { c1, c2, DBNull.Value }, new[] { mhs[1]["Cap1"], mhs[1]["Cap2"], mhs[1]["Cap3"] });
            // From a sub-group the tree starts there.
            ds = GeneralDAL.SelectNhomMHMHs(con.MaNhomMH);
            // Starting from con shifts the levels down by one, so chau's Cap1 is now con's label.
            Assert.Equal(c2, ds.Tables["NhomMH"].Select("MaNhomMH=" + chau.MaNhomMH)[0]["Cap1"]);
            // Still only M1 and M2, since the deleted item in con stays out.
            Assert.Equal(2, ds.Tables["MatHang"].Rows.Count);

            // AddNhomMH fills Cap4 (top) down from the full group list for each item row.
            DataTable dtAll = NhomMatHangBO.SelectTableByCondition("Code like '%" + tag + "'", "").Tables[0];
            DataTable dtMH = new DataTable();
            dtMH.Columns.Add("MaNhomMH", typeof(int));
            dtMH.Rows.Add(chau.MaNhomMH);
            dtMH.Rows.Add(con.MaNhomMH);
            dtMH.Rows.Add(khac.MaNhomMH);
            // Adds the Cap columns to dtMH and fills them in place.
            GeneralDAL.AddNhomMH(dtMH, dtAll, root.MaNhomMH);
            // Worked case: chau is three levels deep counting root, so Cap4 is root, Cap3 is con,
            // Cap2 is chau and Cap1 stays null. con fills only Cap4 and Cap3.
            Assert.Equal(new object[] { c1, c2, c3, DBNull.Value },
                new[] { dtMH.Rows[0]["Cap4"], dtMH.Rows[0]["Cap3"], dtMH.Rows[0]["Cap2"], dtMH.Rows[0]["Cap1"] });
            Assert.Equal(new object[] { c1, c2, DBNull.Value }, new[] { dtMH.Rows[1]["Cap4"], dtMH.Rows[1]["Cap3"], dtMH.Rows[1]["Cap2"] });
            Assert.Equal(DBNull.Value, dtMH.Rows[2]["Cap4"]);   // outside the root's tree

            // Items are removed first, then groups, so no item is left pointing at a removed
            // group.
            MatHangBO.DeleteMatHangByCondition("MatHang.Code like '%" + tag + "'");
            NhomMatHangBO.DeleteNhomMatHang(khac.MaNhomMH);
            Assert.Equal(0, NhomMatHangBO.GetNhomMatHang(khac.MaNhomMH).MaNhomMH);
            // Removes root, con and chau, which are still left.
            NhomMatHangBO.DeleteNhomMatHangByCondition("Code like '%" + tag + "'");
            Assert.Empty(NhomMatHangBO.SelectByCondition("Code like '%" + tag + "'", ""));
        }

        [Fact]
        public void DeleteNhomMHList_AllOrNothing()
        {
            string tag = Tag();
            NhomMatHangEntity a = NewNhom("A" + tag, "Nhóm A", 0);
            NhomMatHangEntity b = NewNhom("B" + tag, "Nhóm B", a.MaNhomMH);
            NhomMatHangEntity c = NewNhom("C" + tag, "Nhóm C", 0);
            // Counts this test's groups in the database each time it is called.
            Func<int> count = () => NhomMatHangBO.SelectByCondition("Code like '%" + tag + "'", "").Count;

            // The third entry throws after two deletes ran: both come back and later calls work.
            Assert.Throws<NullReferenceException>(() =>
                NhomMatHangBO.DeleteNhomMHList(new List<NhomMatHangEntity> { a, b, null }));
            // The count is read from the database after the failure, not from the entities in
            // memory.
            Assert.Equal(3, count());
            Assert.Equal("Nhóm A", NhomMatHangBO.GetNhomMatHang(a.MaNhomMH).TenNhomMH);

            // An empty list deletes nothing and doesn't throw.
            NhomMatHangBO.DeleteNhomMHList(new List<NhomMatHangEntity>());
            // The same list without the null now removes both; c was never in a list and stays.
            NhomMatHangBO.DeleteNhomMHList(new List<NhomMatHangEntity> { a, b });
            Assert.Equal(new[] { "C" + tag },
                NhomMatHangBO.SelectByCondition("Code like '%" + tag + "'", "").Select(n => n.Code).ToArray());
            // c still has its key, so this save updates a row that exists.
            NhomMatHangBO.SaveNhomMatHang(c);   // still usable after the scope
            NhomMatHangBO.DeleteNhomMatHang(c.MaNhomMH);
            Assert.Equal(0, count());
        }

        [Fact]
        public void DonViTinh_QuyDoi_TyLe()
        {
            string tag = Tag();
            // Only chai sets MaNguoiTao, and the SelectAll check below reads it back.
            DonViTinhEntity chai = DonViTinhBO.SaveDonViTinh(new DonViTinhEntity { TenDVT = "Chai " + tag, MaNguoiTao = 2 });
            DonViTinhEntity thung = DonViTinhBO.SaveDonViTinh(new DonViTinhEntity { TenDVT = "Thùng " + tag });
            DonViTinhEntity loc = DonViTinhBO.SaveDonViTinh(new DonViTinhEntity { TenDVT = "Lốc " + tag });
            Assert.True(chai.MaDVT > 0 && loc.MaDVT > thung.MaDVT && thung.MaDVT > chai.MaDVT);
            Fresh(chai.NgayTao, chai.NgaySua);
            thung.TenDVT = "Thùng 24 " + tag;
            DonViTinhBO.SaveDonViTinh(thung);
            Assert.Equal("Thùng 24 " + tag, DonViTinhBO.GetDonViTinh(thung.MaDVT).TenDVT);
            Assert.Equal(2, DonViTinhBO.SelectAll().Single(d => d.MaDVT == chai.MaDVT).MaNguoiTao);
            Assert.Equal(0, DonViTinhBO.GetDonViTinh(-1).MaDVT);
            // Descending key order is the reverse of insert order.
            Assert.Equal(new[] { loc.MaDVT, thung.MaDVT, chai.MaDVT },
                DonViTinhBO.SelectByCondition("TenDVT like N'%" + tag + "'", "MaDVT desc").Select(d => d.MaDVT).ToArray());
            // The table's second column must be TenDVT.
            Assert.Equal("TenDVT", DonViTinhBO.SelectTableByCondition("MaDVT=" + chai.MaDVT, "").Tables[0].Columns[1].ColumnName);

            // Conversions: an existing pair gives its rate, an update changes it, no pair gives -1.
            QuyDoiDVTEntity q = QuyDoiDVTBO.SaveQuyDoiDVT(new QuyDoiDVTEntity { MaDVT1 = thung.MaDVT, MaDVT2 = chai.MaDVT, TyLeQuyDoi = 12 });
            QuyDoiDVTEntity q2 = QuyDoiDVTBO.SaveQuyDoiDVT(new QuyDoiDVTEntity { MaDVT1 = loc.MaDVT, MaDVT2 = chai.MaDVT, TyLeQuyDoi = 6 });
            Assert.True(q.MaQuyDoi > 0 && q2.MaQuyDoi > q.MaQuyDoi);
            Fresh(q.NgayTao, q.NgaySua);
            Assert.Equal(12, GeneralDAL.SelectTyLeQuyDoi(thung.MaDVT, chai.MaDVT));
            q.TyLeQuyDoi = 24;
            QuyDoiDVTBO.SaveQuyDoiDVT(q);
            Assert.Equal(24, QuyDoiDVTBO.GetQuyDoiDVT(q.MaQuyDoi).TyLeQuyDoi);
            Assert.Equal(24, GeneralDAL.SelectTyLeQuyDoi(thung.MaDVT, chai.MaDVT));
            Assert.Equal(6, GeneralDAL.SelectTyLeQuyDoi(loc.MaDVT, chai.MaDVT));
            // Only the stored direction is found: asking for chai to loc gives -1, not the inverse
            // of 6.
            Assert.Equal(-1, GeneralDAL.SelectTyLeQuyDoi(chai.MaDVT, loc.MaDVT));
            Assert.Equal(0, QuyDoiDVTBO.GetQuyDoiDVT(-1).MaQuyDoi);
            string where = "MaDVT2=" + chai.MaDVT;
            // Sorted by rate, loc's 6 comes before thung's updated 24.
            Assert.Equal(new[] { 6.0, 24.0 }, QuyDoiDVTBO.SelectByCondition(where, "TyLeQuyDoi").Select(x => x.TyLeQuyDoi).ToArray());
            Assert.Equal(2, QuyDoiDVTBO.SelectAll().Count(x => x.MaDVT2 == chai.MaDVT));
            Assert.Equal(2, QuyDoiDVTBO.SelectTableByCondition(where, "").Tables[0].Rows.Count);

            // Per-item rate of a unit, and the price in a unit.
            MatHangEntity mh = MatHangBO.SaveMatHang(new MatHangEntity
            {
                Code = "Q" + tag, TenMH = "Bia " + tag, MaDVT = chai.MaDVT, TyLeQuyDoi = 1,
                MaDVT2 = thung.MaDVT, TyLeQuyDoi2 = 24, MaDVT3 = loc.MaDVT, TyLeQuyDoi3 = 6
            });
            // The item's base unit gives 1, and its second and third unit slots give the rates
            // saved with the item.
            Assert.Equal(1, GeneralDAL.GetTyLeQuyDoi(mh.MaMH, chai.MaDVT));
            Assert.Equal(24, GeneralDAL.GetTyLeQuyDoi(mh.MaMH, thung.MaDVT));
            Assert.Equal(6, GeneralDAL.GetTyLeQuyDoi(mh.MaMH, loc.MaDVT));
            // A unit the item does not have counts as the base unit, not at the exchange rate.
            TyGiaEntity rate = TyGiaBO.SaveTyGia(new TyGiaEntity { MaTienTe1 = BRAMETO.Common.Const.MaTienTeUSD, MaTienTe2 = BRAMETO.Common.Const.MaTienTeVND, Ngay = new DateTime(1760, 1, 1), TyLe = 23000 });
            Assert.Equal(1, GeneralDAL.GetTyLeQuyDoi(mh.MaMH, -5));
            TyGiaBO.DeleteTyGia(rate.MaTG);
            // This price is never saved; only its MaMH links it to the item whose unit slots
            // choose the price column.
            MatHang_GiaEntity gia = new MatHang_GiaEntity { MaMH = mh.MaMH, GiaQuyDoi = 10, GiaQuyDoi2 = 230, GiaQuyDoi3 = 58, GiaQuyDoi4 = 99 };
            // Worked case: chai is the base unit and gives GiaQuyDoi's 10, thung is unit 2 and
            // gives 230, and loc is unit 3 and gives 58. -5 matches no slot and gives 0, not
            // GiaQuyDoi4's 99.
            Assert.Equal(new[] { 10.0, 230, 58, 0 },
                new[] { chai.MaDVT, thung.MaDVT, loc.MaDVT, -5 }.Select(d => MatHang_GiaBO.GetGiaQuyDoi(gia, d)).ToArray());

            // The item is deleted only after the price checks, which read its units.
            MatHangBO.DeleteMatHang(mh.MaMH);
            QuyDoiDVTBO.DeleteQuyDoiDVT(q2.MaQuyDoi);
            // Deleting q2 removes the loc-to-chai rate, so the lookup is back to -1.
            Assert.Equal(-1, GeneralDAL.SelectTyLeQuyDoi(loc.MaDVT, chai.MaDVT));
            // Removes the remaining rate into chai.
            QuyDoiDVTBO.DeleteQuyDoiDVTByCondition(where);
            Assert.Empty(QuyDoiDVTBO.SelectByCondition(where, ""));
            DonViTinhBO.DeleteDonViTinh(loc.MaDVT);
            Assert.Equal(0, DonViTinhBO.GetDonViTinh(loc.MaDVT).MaDVT);
            DonViTinhBO.DeleteDonViTinhByCondition("TenDVT like N'%" + tag + "'");
            Assert.Empty(DonViTinhBO.SelectByCondition("TenDVT like N'%" + tag + "'", ""));
        }

        [Fact]
        public void NhaSanXuat_NhaCungCap_Crud()
        {
            string tag = Tag();
            NhaSanXuatEntity sx1 = NhaSanXuatBO.SaveNhaSanXuat(new NhaSanXuatEntity { TenSX = "Vinamilk " + tag, QuocTich = "Việt Nam", MaNguoiTao = 3 });
            NhaSanXuatEntity sx2 = NhaSanXuatBO.SaveNhaSanXuat(new NhaSanXuatEntity { TenSX = "Heineken " + tag, QuocTich = "Hà Lan" });
            Assert.True(sx1.MaNhaSX > 0 && sx2.MaNhaSX > sx1.MaNhaSX);
            Fresh(sx1.NgayTao, sx1.NgaySua);
            sx2.QuocTich = "Hà Lan (NL)";
            NhaSanXuatBO.SaveNhaSanXuat(sx2);
            NhaSanXuatEntity r = NhaSanXuatBO.GetNhaSanXuat(sx2.MaNhaSX);
            Assert.Equal(new object[] { "Heineken " + tag, "Hà Lan (NL)" }, new object[] { r.TenSX, r.QuocTich });
            Assert.Equal(0, NhaSanXuatBO.GetNhaSanXuat(-1).MaNhaSX);
            // Only sx1 recorded a creator.
            Assert.Equal(3, NhaSanXuatBO.SelectAll().Single(x => x.MaNhaSX == sx1.MaNhaSX).MaNguoiTao);
            string w = "TenSX like N'%" + tag + "'";
            // Alphabetical order by TenSX puts the maker saved second first.
            Assert.Equal(new[] { "Heineken " + tag, "Vinamilk " + tag }, NhaSanXuatBO.SelectByCondition(w, "TenSX").Select(x => x.TenSX).ToArray());
            // QuocTich must be the table's third column.
            Assert.Equal("QuocTich", NhaSanXuatBO.SelectTableByCondition(w, "").Tables[0].Columns[2].ColumnName);
            NhaSanXuatBO.DeleteNhaSanXuat(sx1.MaNhaSX);
            Assert.Equal(0, NhaSanXuatBO.GetNhaSanXuat(sx1.MaNhaSX).MaNhaSX);
            NhaSanXuatBO.DeleteNhaSanXuatByCondition(w);
            Assert.Empty(NhaSanXuatBO.SelectByCondition(w, ""));

            NhaCungCapEntity c1 = NhaCungCapBO.SaveNhaCungCap(new NhaCungCapEntity { TenNCC = "NCC Bắc " + tag, MaNguoiTao = 6 });
            NhaCungCapEntity c2 = NhaCungCapBO.SaveNhaCungCap(new NhaCungCapEntity { TenNCC = "NCC Nam " + tag });
            Assert.True(c1.MaNCC > 0 && c2.MaNCC > c1.MaNCC);
            Fresh(c1.NgayTao, c1.NgaySua);
            // Renaming c1 changes the sort order below.
            c1.TenNCC = "NCC Trung " + tag;
            NhaCungCapBO.SaveNhaCungCap(c1);
            Assert.Equal("NCC Trung " + tag, NhaCungCapBO.GetNhaCungCap(c1.MaNCC).TenNCC);
            Assert.Equal(6, NhaCungCapBO.SelectAll().Single(x => x.MaNCC == c1.MaNCC).MaNguoiTao);
            Assert.Equal(0, NhaCungCapBO.GetNhaCungCap(-1).MaNCC);
            w = "TenNCC like N'%" + tag + "'";
            // Worked case: 'NCC Nam' sorts before 'NCC Trung', so c2 now comes ahead of c1 even
            // though c1 was inserted first.
            Assert.Equal(new[] { c2.MaNCC, c1.MaNCC }, NhaCungCapBO.SelectByCondition(w, "TenNCC").Select(x => x.MaNCC).ToArray());
            Assert.Equal(2, NhaCungCapBO.SelectTableByCondition(w, "").Tables[0].Rows.Count);
            NhaCungCapBO.DeleteNhaCungCap(c2.MaNCC);
            Assert.Equal(0, NhaCungCapBO.GetNhaCungCap(c2.MaNCC).MaNCC);
            NhaCungCapBO.DeleteNhaCungCapByCondition(w);
            Assert.Empty(NhaCungCapBO.SelectByCondition(w, ""));
        }

        [Fact]
        public void Gia_MatHangGia_GiaBK_KhuyenMai_Crud()
        {
            string tag = Tag();
            // The CIF price type is a seeded reference row (Const.MaGiaCIF).
            Assert.Equal("CIF", GiaBO.GetGia(BRAMETO.Common.Const.MaGiaCIF).TenGia);
            GiaEntity g1 = GiaBO.SaveGia(new GiaEntity { TenGia = "Giá sỉ " + tag, MaNguoiTao = 1 });
            GiaEntity g2 = GiaBO.SaveGia(new GiaEntity { TenGia = "Giá lẻ " + tag });
            Assert.True(g1.MaGia > 0 && g2.MaGia > g1.MaGia);
            Fresh(g1.NgayTao, g1.NgaySua);
            g2.TenGia = "Giá bán lẻ " + tag;
            GiaBO.SaveGia(g2);
            Assert.Equal("Giá bán lẻ " + tag, GiaBO.GetGia(g2.MaGia).TenGia);
            Assert.Equal(0, GiaBO.GetGia(-1).MaGia);
            Assert.Equal(1, GiaBO.SelectAll().Single(x => x.MaGia == g1.MaGia).MaNguoiTao);
            string w = "TenGia like N'%" + tag + "'";
            // Descending key order puts g2 first.
            Assert.Equal(new[] { g2.MaGia, g1.MaGia }, GiaBO.SelectByCondition(w, "MaGia desc").Select(x => x.MaGia).ToArray());
            Assert.Equal(2, GiaBO.SelectTableByCondition(w, "").Tables[0].Rows.Count);

            // Item prices, and the item's price list with the names of price type and currency.
            MatHangEntity mh = NewMH("P" + tag, "Sữa " + tag);
            // A currency of the test's own, so the price list below shows a known currency name.
            TienTeEntity tt = TienTeBO.SaveTienTe(new TienTeEntity { TenTienTe = "Đồng " + tag });
            MatHang_GiaEntity p1 = MatHang_GiaBO.SaveMatHang_Gia(new MatHang_GiaEntity
                { MaMH = mh.MaMH, MaGia = g1.MaGia, MaTienTe = tt.MaTienTe, Gia = 12000, GiaQuyDoi = 12000, GiaQuyDoi2 = 140000, GiaQuyDoi3 = 1, GiaQuyDoi4 = 2 });
            MatHang_GiaEntity p2 = MatHang_GiaBO.SaveMatHang_Gia(new MatHang_GiaEntity { MaMH = mh.MaMH, MaGia = g2.MaGia, MaTienTe = tt.MaTienTe, Gia = 15000 });
            Assert.True(p1.MaMHGia > 0 && p2.MaMHGia > p1.MaMHGia);
            Fresh(p1.NgayTao, p1.NgaySua);
            p2.Gia = 15500;
            MatHang_GiaBO.SaveMatHang_Gia(p2);
            MatHang_GiaEntity rp = MatHang_GiaBO.GetMatHang_Gia(p1.MaMHGia);
            Assert.Equal(new object[] { mh.MaMH, g1.MaGia, tt.MaTienTe, 12000.0, 12000.0, 140000.0, 1.0, 2.0 },
                new object[] { rp.MaMH, rp.MaGia, rp.MaTienTe, rp.Gia, rp.GiaQuyDoi, rp.GiaQuyDoi2, rp.GiaQuyDoi3, rp.GiaQuyDoi4 });
            Assert.Equal(15500, MatHang_GiaBO.GetMatHang_Gia(p2.MaMHGia).Gia);
            Assert.Equal(0, MatHang_GiaBO.GetMatHang_Gia(-1).MaMHGia);
            Assert.Equal(2, MatHang_GiaBO.SelectAll().Count(x => x.MaMH == mh.MaMH));
            Assert.Equal(2, MatHang_GiaBO.SelectTableByCondition("MaMH=" + mh.MaMH, "").Tables[0].Rows.Count);
            // The list adds the names of the price type and the currency to each price row, and
            // this test expects the rows in the order the prices were made.
            DataTable list = MatHang_GiaBO.SelectMatHang_GiasByMaMH(mh.MaMH).Tables[0];
            Assert.Equal(new object[] { "Giá sỉ " + tag, "Giá bán lẻ " + tag }, list.Rows.Cast<DataRow>().Select(x => x["TenGia"]).ToArray());
            // Row 0 is p1, and row 1 shows p2's updated price.
            Assert.Equal(new object[] { p1.MaMHGia, "Đồng " + tag, 15500.0 },
                new[] { list.Rows[0]["MaMHGia"], list.Rows[0]["TenTienTe"], list.Rows[1]["Gia"] });
            MatHang_GiaBO.DeleteMatHang_Gia(p1.MaMHGia);
            Assert.Equal(0, MatHang_GiaBO.GetMatHang_Gia(p1.MaMHGia).MaMHGia);
            // Only p2 is left after p1 is deleted.
            Assert.Equal(1, MatHang_GiaBO.SelectMatHang_GiasByMaMH(mh.MaMH).Tables[0].Rows.Count);

            // Yearly copies of prices.
            MatHang_GiaBKEntity bk1 = MatHang_GiaBKBO.SaveMatHang_GiaBK(new MatHang_GiaBKEntity
                { MaMH = mh.MaMH, MaGia = g1.MaGia, MaTienTe = 1, Gia = 11000, GiaQuyDoi = 11000, GiaQuyDoi4 = 4, Nam = 2024 });
            MatHang_GiaBKEntity bk2 = MatHang_GiaBKBO.SaveMatHang_GiaBK(new MatHang_GiaBKEntity { MaMH = mh.MaMH, MaGia = g1.MaGia, MaTienTe = 1, Gia = 11500, Nam = 2025 });
            Assert.True(bk1.MaMHGiaBK > 0 && bk2.MaMHGiaBK > bk1.MaMHGiaBK);
            Fresh(bk1.NgayTao, bk1.NgaySua);
            bk2.Gia = 11800;
            // An update can change both the price and the year.
            bk2.Nam = 2026;
            MatHang_GiaBKBO.SaveMatHang_GiaBK(bk2);
            MatHang_GiaBKEntity rb = MatHang_GiaBKBO.GetMatHang_GiaBK(bk2.MaMHGiaBK);
            Assert.Equal(new object[] { 11800.0, 2026 }, new object[] { rb.Gia, rb.Nam });
            Assert.Equal(4.0, MatHang_GiaBKBO.SelectAll().Single(x => x.MaMHGiaBK == bk1.MaMHGiaBK).GiaQuyDoi4);
            Assert.Equal(0, MatHang_GiaBKBO.GetMatHang_GiaBK(-1).MaMHGiaBK);
            w = "MaMH=" + mh.MaMH;
            // Descending year order puts the updated copy's later year first.
            Assert.Equal(new[] { 2026, 2024 }, MatHang_GiaBKBO.SelectByCondition(w, "Nam desc").Select(x => x.Nam).ToArray());
            Assert.Equal(2, MatHang_GiaBKBO.SelectTableByCondition(w, "").Tables[0].Rows.Count);
            MatHang_GiaBKBO.DeleteMatHang_GiaBK(bk1.MaMHGiaBK);
            Assert.Equal(0, MatHang_GiaBKBO.GetMatHang_GiaBK(bk1.MaMHGiaBK).MaMHGiaBK);
            MatHang_GiaBKBO.DeleteMatHang_GiaBKByCondition(w);
            Assert.Empty(MatHang_GiaBKBO.SelectByCondition(w, ""));

            // Promotions: buy MaMH, get SoLuong of MaMHKM; an open-ended one has no end date.
            MatHangEntity qua = NewMH("Q" + tag, "Quà " + tag);
            // The start has a time of day, so the read-back also checks that the time is kept.
            DateTime tu = new DateTime(2026, 1, 1, 8, 30, 0);
            KhuyenMaiEntity k1 = KhuyenMaiBO.SaveKhuyenMai(new KhuyenMaiEntity
                { TenKM = "Tết " + tag, MaMH = mh.MaMH, MaMHKM = qua.MaMH, SoLuong = 2, TuNgay = tu, DenNgay = tu.AddDays(30), ChuThich = "Mua 10 tặng 2" });
            KhuyenMaiEntity k2 = KhuyenMaiBO.SaveKhuyenMai(new KhuyenMaiEntity
                { TenKM = "Hè " + tag, MaMH = mh.MaMH, MaMHKM = qua.MaMH, SoLuong = 1, TuNgay = tu.AddMonths(5) });
            Assert.True(k1.MaKM > 0 && k2.MaKM > k1.MaKM);
            Fresh(k1.NgayTao, k1.NgaySua);
            KhuyenMaiEntity rk = KhuyenMaiBO.GetKhuyenMai(k1.MaKM);
            Assert.Equal(new object[] { "Tết " + tag, mh.MaMH, qua.MaMH, 2, tu, tu.AddDays(30), "Mua 10 tặng 2" },
                new object[] { rk.TenKM, rk.MaMH, rk.MaMHKM, rk.SoLuong, rk.TuNgay, rk.DenNgay, rk.ChuThich });
            Assert.Null(KhuyenMaiBO.GetKhuyenMai(k2.MaKM).DenNgay);
            k2.SoLuong = 3;
            // An update can give an open-ended promotion an end date.
            k2.DenNgay = tu.AddMonths(6);
            KhuyenMaiBO.SaveKhuyenMai(k2);
            rk = KhuyenMaiBO.GetKhuyenMai(k2.MaKM);
            Assert.Equal(new object[] { 3, tu.AddMonths(6) }, new object[] { rk.SoLuong, rk.DenNgay });
            Assert.Equal(0, KhuyenMaiBO.GetKhuyenMai(-1).MaKM);
            Assert.Equal(2, KhuyenMaiBO.SelectAll().Count(x => x.MaMH == mh.MaMH));
            w = "TenKM like N'%" + tag + "'";
            // Sorted by start, latest first: k2 starts five months after k1.
            Assert.Equal(new[] { k2.MaKM, k1.MaKM }, KhuyenMaiBO.SelectByCondition(w, "TuNgay desc").Select(x => x.MaKM).ToArray());
            // Only k1 ends before the cutoff, 30 days after its start; k2 now ends six months
            // after its start.
            Assert.Single(KhuyenMaiBO.SelectTableByCondition("MaMH=" + mh.MaMH + " and DenNgay < '2026-03-01'", "").Tables[0].Rows);
            KhuyenMaiBO.DeleteKhuyenMai(k1.MaKM);
            Assert.Equal(0, KhuyenMaiBO.GetKhuyenMai(k1.MaKM).MaKM);
            KhuyenMaiBO.DeleteKhuyenMaiByCondition(w);
            Assert.Empty(KhuyenMaiBO.SelectByCondition(w, ""));

            // Prices go before their item, then the currency and the price types the prices named.
            MatHang_GiaBO.DeleteMatHang_GiaByCondition("MaMH=" + mh.MaMH);
            Assert.Empty(MatHang_GiaBO.SelectByCondition("MaMH=" + mh.MaMH, ""));
            MatHangBO.DeleteMatHangByCondition("MatHang.Code like '%" + tag + "'");
            TienTeBO.DeleteTienTe(tt.MaTienTe);
            GiaBO.DeleteGia(g1.MaGia);
            Assert.Equal(0, GiaBO.GetGia(g1.MaGia).MaGia);
            // Reuses the tag filter by swapping the column name to TenGia.
            GiaBO.DeleteGiaByCondition(w.Replace("TenKM", "TenGia"));
            Assert.Empty(GiaBO.SelectByCondition("TenGia like N'%" + tag + "'", ""));
        }

        [Fact]
        public void VATTable_ListsRates()
        {
            DataTable dt = GeneralDAL.VATTable();
            // Three fixed rates, each with display text and its rate as a number; the order is
            // part of the result.
            Assert.Equal(new object[] { "0%", "5%", "10%" }, dt.Rows.Cast<DataRow>().Select(r => r["TenVAT"]).ToArray());
            Assert.Equal(new object[] { 0.0, 5.0, 10.0 }, dt.Rows.Cast<DataRow>().Select(r => r["VAT"]).ToArray());
            // The column type is checked as well as the values.
            Assert.Equal(typeof(double), dt.Columns["VAT"].DataType);
        }
    }
}
