/*
 * Tests ExcelDAL's sheet imports against workbooks kept in a data folder beside the test assembly,
 * comparing each returned DataTable's name, column order and cell values through AssertTable. The
 * stock test first clears any items with the XLTK codes through the business layer. It then seeds
 * four items and one stock row. It checks that a failed import leaves stock alone, and that a good
 * import rewrites the stock rows per warehouse and returns the codes it could not match. Cleanup
 * runs in a finally block, so the next run again starts with none of those codes present.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using BRAMETO.BusinessLogic;
using BRAMETO.Entity;
using Xunit;
using X = BRAMETO.ExcelDAL.ExcelDAL;

namespace BRAMETO.Tests
{
    /// <summary>
    /// ExcelDAL on the workbooks of tests/data: import.xlsx (sheets DatHang, NhapHang, XuatHang,
    /// BanHang) and tonkho.xlsx (KhoClinic, Lab, KhoHaNoi, with the item codes XLTK-*).
    /// </summary>
    public class ExcelTests
    {
        private static string DataFile(string name)
        {
            // The path is resolved from the compiled assembly's folder, not the working directory,
            // so the workbooks must be copied to a data subfolder next to the test DLL.
            return Path.Combine(Path.GetDirectoryName(typeof(ExcelTests).Assembly.Location), "data", name);
        }

        private static void AssertTable(DataTable t, string tableName, string[] columns, params object[][] rows)
        {
            Assert.Equal(tableName, t.TableName);
            // Column names must match in order, not just as a set.
            Assert.Equal(columns, t.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            Assert.Equal(rows.Length, t.Rows.Count);
            for (int i = 0; i < rows.Length; i++)
                Assert.Equal(rows[i].Select(v => v ?? DBNull.Value).ToArray(), t.Rows[i].ItemArray);
        }

        [Fact]
        public void ImportDatHang_ReturnsSheetRows()
        {
            DataTable t = X.ImportDatHang(DataFile("import.xlsx"));
            AssertTable(t, "DatHang", new[] { "Code", "TenMH", "SL", "DonGia", "NgayDat" },
                new object[] { "DH-01", "Bút bi Thiên Long", 10.0, 3500.5, new DateTime(2024, 3, 5) },
                new object[] { "DH-02", "Giấy A4 Double A", 2.5, 65000.0, new DateTime(2024, 3, 6) });
            // Numeric cells arrive as double even when whole (10.0) and dates as DateTime; these
            // checks catch columns inferred as text.
            Assert.Equal(typeof(double), t.Columns["SL"].DataType);
            Assert.Equal(typeof(DateTime), t.Columns["NgayDat"].DataType);
        }

        [Fact]
        public void ImportNhapHang_ReturnsSheetRows()
        {
            DataTable t = X.ImportNhapHang(DataFile("import.xlsx"));
            // MaNCC, although an id, is read as double (1.0), and the blank SoHD cell of NH-03 is
            // expected as DBNull.
            AssertTable(t, "NhapHang", new[] { "Code", "SL", "DonGia", "MaNCC", "SoHD" },
                new object[] { "NH-01", 100.0, 12000.0, 1.0, "HD 0001" },
                new object[] { "NH-02", 5.0, 250000.75, 2.0, "HD 0002" },
                new object[] { "NH-03", 1.0, 9.5, 1.0, null });
        }

        [Fact]
        public void ImportXuatHang_ReturnsSheetRows()
        {
            DataTable t = X.ImportXuatHang(DataFile("import.xlsx"));
            AssertTable(t, "XuatHang", new[] { "Code", "SL", "MaKho", "NgayXuat" },
                new object[] { "XH-01", 3.0, 1.0, new DateTime(2024, 12, 31) });
        }

        [Fact]
        public void ImportBanHang_ReturnsSheetRows()
        {
            DataTable t = X.ImportBanHang(DataFile("import.xlsx"));
            AssertTable(t, "BanHang", new[] { "MaKH", "Code", "SL", "GiaBan", "GhiChu" },
                new object[] { "KH-01", "BH-01", 2.0, 15000.0, "Giao trước 10 giờ" },
                new object[] { "KH-02", "BH-02", 1.0, 7000.0, null });
        }

        [Fact]
        public void Import_FileWithoutTheSheet_Throws()
        {
            // tonkho.xlsx has no DatHang sheet.
            Exception ex = Record.Exception(() => X.ImportDatHang(DataFile("tonkho.xlsx")));
            Assert.NotNull(ex);
            // Only the sheet reference "DatHang$" is asserted, so the exception type and the rest
            // of its wording may vary.
            Assert.Contains("DatHang$", ex.Message);
        }

        /// <summary>
        /// Quoted list spliced into an IN condition; it holds the four seeded codes and the two
        /// codes in tonkho.xlsx that have no item, so cleanup also removes any item created under
        /// those.
        /// </summary>
        private const string CodeList = "'XLTK-A','XLTK-B','XLTK-C','XLTK-D','XLTK-X1','XLTK-X2'";

        private static void RemoveItems()
        {
            foreach (MatHangEntity m in MatHangBO.SelectByCondition("MatHang.Code in (" + CodeList + ")", ""))
            {
                // Warehouses 1, 2 and 4 are the ones checked after import; each item's stock rows
                // are deleted before the item itself.
                foreach (int kho in new[] { 1, 2, 4 })
                {
                    TonKhoEntity tk = TonKhoBO.GetMatHangTonKho(m.MaMH, kho);
                    // GetMatHangTonKho returns an entity with MaTK 0, not null, when no stock row
                    // exists, so 0 means there is nothing to delete.
                    if (tk.MaTK != 0) TonKhoBO.DeleteTonKho(tk.MaTK);
                }
                MatHangBO.DeleteMatHang(m.MaMH);
            }
        }

        private static MatHangEntity NewItem(string code)
        {
            MatHangEntity m = new MatHangEntity();
            m.Code = code;
            // The random eight-character suffix makes TenMH differ between runs, while Code stays
            // fixed for the import to match.
            m.TenMH = "Excel " + code + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
            m.MaDVT = 1;
            m.MaKho = 1;
            m.TyLeQuyDoi = 1;
            // The saved entity is returned so its MaMH can key the stock lookups.
            return MatHangBO.SaveMatHang(m);
        }

        [Fact]
        public void ImportTonKho_EmptiesStockSetsItFromSheetsAndReturnsUnknownCodes()
        {
            RemoveItems();
            // Precondition: no XLTK item remains, so every stock row checked below comes from this
            // test.
            Assert.Empty(MatHangBO.SelectByCondition("MatHang.Code in (" + CodeList + ")", ""));
            try
            {
                Dictionary<string, long> id = new Dictionary<string, long>();
                foreach (string code in new[] { "XLTK-A", "XLTK-B", "XLTK-C", "XLTK-D" })
                    id[code] = NewItem(code).MaMH;
                // D is in no sheet: its stock row must go with the rest of the table.
                TonKhoEntity old = new TonKhoEntity();
                old.MaMH = id["XLTK-D"];
                old.MaKho = 1;
                old.SL = 9;
                TonKhoBO.SaveTonKho(old);
                Assert.NotEqual(0L, TonKhoBO.GetMatHangTonKho(id["XLTK-D"], 1).MaTK);
                // A workbook without the stock sheets leaves the stock as it was.
                Assert.ThrowsAny<Exception>(() => X.ImportTonKho(DataFile("import.xlsx")));
                // Checked again after the failed import to show the stock was not emptied before
                // the sheets were read.
                Assert.NotEqual(0L, TonKhoBO.GetMatHangTonKho(id["XLTK-D"], 1).MaTK);

                string unknown = X.ImportTonKho(DataFile("tonkho.xlsx"));

                // Each unknown code is followed by a semicolon, in the order met, so X1 then X2
                // gives "XLTK-X1;XLTK-X2;".
                Assert.Equal("XLTK-X1;XLTK-X2;", unknown);
                // A null amount means no stock row may exist for that item and warehouse;
                // otherwise the row must belong to that item and warehouse, with SL equal to nine
                // decimal places.
                Action<string, int, double?> stock = (code, kho, sl) =>
                {
                    TonKhoEntity tk = TonKhoBO.GetMatHangTonKho(id[code], kho);
                    if (sl == null)
                        Assert.Equal(0L, tk.MaTK);
                    else
                    {
                        Assert.NotEqual(0L, tk.MaTK);
                        Assert.Equal(id[code], tk.MaMH);
                        Assert.Equal(kho, tk.MaKho);
                        Assert.Equal(sl.Value, tk.SL, 9);
                    }
                };
                stock("XLTK-A", 1, 12.5);
                stock("XLTK-A", 2, 4);
                // Null here means the import wrote no row at all. That differs from the empty cell
                // of C in warehouse 2, which still yields a row with SL 0.
                stock("XLTK-A", 4, null);
                stock("XLTK-B", 1, 3);
                stock("XLTK-B", 2, null);
                stock("XLTK-B", 4, 100);
                stock("XLTK-C", 1, null);
                stock("XLTK-C", 2, 0);      // empty cell
                stock("XLTK-C", 4, 1.25);
                // The seeded row survived the failed import but is gone after the successful one.
                stock("XLTK-D", 1, null);
            }
            finally
            {
                // Runs even when an assertion fails, removing stock rows and items so later runs
                // pass the emptiness check.
                RemoveItems();
            }
        }
    }
}
