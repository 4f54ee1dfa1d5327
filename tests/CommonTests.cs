/*
 * Unit tests for the static helpers in Common and TextNumber. They cover number and date parsing
 * and formatting, text cleanup, URL encoding and decoding, and VNI-to-Unicode conversion of
 * strings and tables. They also cover total rows for DataTables, DPI-scaled settings, and reading
 * numbers as Vietnamese words. No test touches the database. The URL test runs its calls in a
 * separate AppDomain and reads the results back from that domain's data.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Threading;
using BRAMETO.Common;
using Xunit;
using C = BRAMETO.Common.Common;

namespace BRAMETO.Tests
{
    /// <summary>
    /// The helpers of Common and TextNumber that need no database. Parsing and formatting follow
    /// the current culture, so each test fixes it.
    /// </summary>
    public class CommonTests
    {
        /// <summary>
        /// Runs action under the named culture, where "" means the invariant one. The previous
        /// culture is restored in finally, so a failing assertion can't leave a different culture
        /// for later tests on the thread.
        /// </summary>
        private static void InCulture(string name, Action action)
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = name == "" ? CultureInfo.InvariantCulture : new CultureInfo(name);
            try { action(); }
            finally { Thread.CurrentThread.CurrentCulture = old; }
        }

        [Fact]
        public void ParseLongAndInt_ReturnZeroForBadInput()
        {
            Assert.Equal(123L, C.ParseLong("123"));
            // Spaces around the number are allowed.
            Assert.Equal(-42L, C.ParseLong(" -42 "));
            Assert.Equal(long.MinValue, C.ParseLong("-9223372036854775808"));
            Assert.Equal(3000000000L, C.ParseLong("3000000000"));
            // One past long.MaxValue overflows and gives 0 rather than throwing, the same result
            // as non-numeric text.
            Assert.Equal(0L, C.ParseLong("9223372036854775808"));
            Assert.Equal(0L, C.ParseLong("12a"));
            Assert.Equal(0L, C.ParseLong(null));

            Assert.Equal(2147483647, C.ParseInt("2147483647"));
            Assert.Equal(-7, C.ParseInt("-7"));
            // A value beyond the int range gives 0, not a truncated number.
            Assert.Equal(0, C.ParseInt("3000000000"));
            // A decimal is rejected as a whole rather than cut down to 1.
            Assert.Equal(0, C.ParseInt("1.5"));
            Assert.Equal(0, C.ParseInt(""));
            Assert.Equal(0, C.ParseInt(null));
        }

        [Fact]
        public void ParseFloatAndDouble_FollowCultureAndReturnZeroForBadInput()
        {
            InCulture("", () =>
            {
                Assert.Equal(1.5f, C.ParseFloat("1.5"));
                Assert.Equal(-0.25f, C.ParseFloat("-0.25"));
                Assert.Equal(0f, C.ParseFloat("x1"));
                Assert.Equal(0f, C.ParseFloat(null));

                // The culture's thousands separators are accepted.
                Assert.Equal(1234.5, C.ParseDouble("1,234.5"));
                Assert.Equal(-3.75, C.ParseDouble("-3.75"));
                Assert.Equal(1e300, C.ParseDouble("1e300"));
                Assert.Equal(0.0, C.ParseDouble("abc"));
                Assert.Equal(0.0, C.ParseDouble(null));

                Assert.Equal(2.5, C.ParseDoubleUnsign("2.5"));
                Assert.Equal(0.0, C.ParseDoubleUnsign("0"));
                // A negative number gives 0, the same as bad text.
                Assert.Equal(0.0, C.ParseDoubleUnsign("-5"));
                Assert.Equal(0.0, C.ParseDoubleUnsign("abc"));
                Assert.Equal(0.0, C.ParseDoubleUnsign(null));
            });
            // Vietnamese culture: comma is the decimal separator, dot groups thousands.
            InCulture("vi-VN", () =>
            {
                Assert.Equal(1.5, C.ParseDouble("1,5"));
                Assert.Equal(1.5f, C.ParseFloat("1,5"));
                // Worked case: '1.500' reads as 1500 here.
                Assert.Equal(1500.0, C.ParseDoubleUnsign("1.500"));
            });
        }

        [Fact]
        public void GetDateStringAndNumberString_Format()
        {
            InCulture("", () =>
            {
                // Day and month are two digits each, and the time of day is dropped.
                Assert.Equal("05/03/2024", C.GetDateString(new DateTime(2024, 3, 5, 17, 30, 0)));
                Assert.Equal("31/12/1999", C.GetDateString(new DateTime(1999, 12, 31)));

                Assert.Equal("05/03/2024", C.GetDateString("2024-03-05"));
                // Text is parsed under the current culture. The invariant culture reads the month
                // first, so this is the fifth of March, and the time is dropped.
                Assert.Equal("05/03/2024", C.GetDateString("03/05/2024 10:20"));
                // Text that doesn't parse gives an empty string, and so does null.
                Assert.Equal("", C.GetDateString("31/31/2024"));
                Assert.Equal("", C.GetDateString("not a date"));
                Assert.Equal("", C.GetDateString((string)null));

                // NumberFormat in App.config is #,##0.##
                Assert.Equal("1,234,567.89", C.GetNumberString(1234567.891));
                // Whole numbers show no decimal point.
                Assert.Equal("-1,000", C.GetNumberString(-1000));
                Assert.Equal("0.5", C.GetNumberString(0.5));
            });
            InCulture("vi-VN", () =>
            {
                Assert.Equal("25/12/2024", C.GetDateString("25/12/2024"));
                // The same pattern with the culture's separators: dot for thousands, comma for
                // decimals.
                Assert.Equal("1.234,5", C.GetNumberString(1234.5));
            });
        }

        [Fact]
        public void TextHelpers_RemoveSpecialChar_FilterCharacter()
        {
            // Worked case: each of / \ ( ) : + - % becomes one underscore, so '):' gives two.
            // Spaces, dots and commas stay.
            Assert.Equal("a_b_c_d__e_f_g_h i.j,k", C.RemoveSpecialChar(@"a/b\c(d):e+f-g%h i.j,k"));
            Assert.Equal("", C.RemoveSpecialChar(""));

            // Trims both ends and doubles each single quote, as a SQL string literal requires.
            Assert.Equal("O''Brien''s", C.FilterCharacter("  O'Brien's \t"));
            Assert.Equal("''''", C.FilterCharacter("''"));
            // null is not handled and throws.
            Assert.Throws<NullReferenceException>(() => C.FilterCharacter(null));
        }

        private const string UrlText = "Hà Nội & Sài Gòn/1=2?";

        /// <summary>
        /// Runs inside the other AppDomain. DoCallBack returns nothing, so the four results are
        /// stored as domain data under 'url'.
        /// </summary>
        private static void UrlCalls()
        {
            string enc = C.UrlEncode(UrlText);
            AppDomain.CurrentDomain.SetData("url", new[] { enc, C.UrlDecode(enc), C.UrlDecode("a%20b+c%2F%C4%91"), C.UrlEncode(null) });
        }

        /// <summary>
        /// Under Mono, the first System.Web call in the runner's AppDomain (which has no entry
        /// assembly) installs System.Web's configuration system, and the appSettings of
        /// Tests.dll.config are then lost to every later test. So these calls run in an AppDomain
        /// of their own.
        /// </summary>
        [Fact]
        public void UrlEncodeAndDecode_RoundTrip()
        {
            // Uses the same setup information, so the new domain reads the same config file.
            AppDomain domain = AppDomain.CreateDomain("UrlCalls", null, AppDomain.CurrentDomain.SetupInformation);
            string[] r;
            try
            {
                domain.DoCallBack(UrlCalls);
                r = (string[])domain.GetData("url");
            }
            finally { AppDomain.Unload(domain); }

            // Spaces become '+', and escapes use lower-case hex.
            Assert.Equal("H%c3%a0+N%e1%bb%99i+%26+S%c3%a0i+G%c3%b2n%2f1%3d2%3f", r[0]);
            Assert.Equal(UrlText, r[1]);
            // Decoding turns both '+' and %20 into a space.
            Assert.Equal("a b c/đ", r[2]);
            // null in gives null out.
            Assert.Null(r[3]);
            // The appSettings still resolve in this domain after the URL calls.
            Assert.Equal("BRAMETO", System.Configuration.ConfigurationManager.AppSettings["SQLDAL"]);
        }

        [Fact]
        public void VNItoUNICODE_ConvertsPairsAndSingleLetters()
        {
            // A marker character that follows a base letter merges with it into one Unicode
            // letter.
            Assert.Equal("Việt Nam", C.VNItoUNICODE("Vieät Nam"));
            Assert.Equal("Đồng Nai", C.VNItoUNICODE("Ñoàng Nai"));
            Assert.Equal("Trường học", C.VNItoUNICODE("Tröôøng hoïc"));
            Assert.Equal("Thành phố Hồ Chí Minh", C.VNItoUNICODE("Thaønh phoá Hoà Chí Minh"));
            Assert.Equal("ĐẶNG Ỳ Ưa", C.VNItoUNICODE("ÑAËNG YØ Öa"));
            Assert.Equal("ở đây", C.VNItoUNICODE("ôû ñaây"));
            Assert.Equal("HỒ ĐẤT", C.VNItoUNICODE("HOÀ ÑAÁT"));
            // The last character is mapped too.
            Assert.Equal("Thứ Tư", C.VNItoUNICODE("Thöù Tö"));
            // A marker after a letter with no case keeps both characters.
            Assert.Equal("xù", C.VNItoUNICODE("xù"));
            // Text without markers is unchanged.
            Assert.Equal("abc 123", C.VNItoUNICODE("abc 123"));
            Assert.Equal("", C.VNItoUNICODE(""));
        }

        [Fact]
        public void VNItoUNICODE_Table_ConvertsStringColumnsOnly()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Ten", typeof(string));
            dt.Columns.Add("So", typeof(int));
            dt.Columns.Add("GhiChu", typeof(string));
            dt.Rows.Add("Nguyeãn Vaên A", 5, DBNull.Value);
            dt.Rows.Add("Haø Noäi", 6, "Tieàn maët");

            // Converts the table in place.
            C.VNItoUNICODE(dt);

            Assert.Equal("Nguyễn Văn A", dt.Rows[0]["Ten"]);
            // Columns that aren't strings are left alone.
            Assert.Equal(5, dt.Rows[0]["So"]);
            // A DBNull in a string column comes back as an empty string.
            Assert.Equal("", dt.Rows[0]["GhiChu"]);
            Assert.Equal("Hà Nội", dt.Rows[1]["Ten"]);
            Assert.Equal(6, dt.Rows[1]["So"]);
            Assert.Equal("Tiền mặt", dt.Rows[1]["GhiChu"]);
        }

        /// <summary>
        /// The nulls in SL and Tien check that missing values add nothing to the sums.
        /// </summary>
        private static DataTable SampleTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Ten", typeof(string));
            dt.Columns.Add("Loai", typeof(int));
            dt.Columns.Add("SL", typeof(double));
            dt.Columns.Add("Tien", typeof(double));
            dt.Rows.Add("A", 1, 2.5, 1000.0);
            dt.Rows.Add("B", 2, 4.0, DBNull.Value);
            dt.Rows.Add("C", 1, DBNull.Value, 250.5);
            dt.Rows.Add("D", 3, 1.0, 10.0);
            return dt;
        }

        [Fact]
        public void AddTongCongRow_InsertsTotalsFirst()
        {
            InCulture("", () =>
            {
                DataTable dt = SampleTable();
                // Sums SL and Tien, writes the label into Ten, and inserts the row at index 0.
                // Worked case: SL is 2.5 + 4 + 1 = 7.5, skipping C's null. Tien is 1000 + 250.5 +
                // 10 = 1260.5, skipping B's null.
                C.AddTongCongRow(dt, "Tổng cộng", "Ten", "SL", "Tien");

                Assert.Equal(5, dt.Rows.Count);
                DataRow r = dt.Rows[0];
                Assert.Equal("Tổng cộng", r["Ten"]);
                Assert.Equal(7.5, (double)r["SL"], 9);
                Assert.Equal(1260.5, (double)r["Tien"], 9);
                // Columns that aren't named stay DBNull.
                Assert.Equal(DBNull.Value, r["Loai"]);
                Assert.Equal("A", dt.Rows[1]["Ten"]);
                Assert.Equal("D", dt.Rows[4]["Ten"]);

                DataTable empty = SampleTable();
                empty.Rows.Clear();
                // An empty table still gets a total row, with zero sums.
                C.AddTongCongRow(empty, "Tổng", "Ten", "SL");
                Assert.Single(empty.Rows);
                Assert.Equal(0.0, empty.Rows[0]["SL"]);
            });
        }

        [Fact]
        public void AddTongCongRowCondition_SkipsRowsWithTheKey()
        {
            InCulture("", () =>
            {
                DataTable dt = SampleTable();
                // Rows whose Loai equals the key are left out. Worked case: key 1 drops A and C,
                // so SL is 4 + 1 = 5. Tien is only D's 10, because B's is null.
                C.AddTongCongRowCondition(dt, "Tổng", "Ten", "Loai", 1, "SL", "Tien");
                Assert.Equal(5, dt.Rows.Count);
                Assert.Equal("Tổng", dt.Rows[0]["Ten"]);
                Assert.Equal(5.0, (double)dt.Rows[0]["SL"], 9);
                Assert.Equal(10.0, (double)dt.Rows[0]["Tien"], 9);

                // The key is compared as text: "2" matches the int 2.
                dt = SampleTable();
                C.AddTongCongRowCondition(dt, "Tổng", "Ten", "Loai", "2", "SL");
                Assert.Equal(3.5, (double)dt.Rows[0]["SL"], 9);

                dt = SampleTable();
                // A key that no row has drops nothing, so the sum is the full 7.5.
                C.AddTongCongRowCondition(dt, "Tổng", "Ten", "Loai", 9, "SL");
                Assert.Equal(7.5, (double)dt.Rows[0]["SL"], 9);
            });
        }

        [Fact]
        public void DPIAppKeys_ScaleByDPI()
        {
            // App.config: DPI=96, TestDPIPoint=1.5,2, TestDPIRect=1,1,2,0.5, TestDPIFloat=0.25
            InCulture("", () =>
            {
                Assert.Equal(96f, C.GetFloatAppKey("DPI"));
                Assert.Equal(new PointF(1.5f, 2f), C.GetPointAppKey("TestDPIPoint"));
                // Each value is multiplied by DPI: 1.5 and 2 times 96 give 144 and 192.
                Assert.Equal(new PointF(144f, 192f), C.GetDPIPointAppKey("TestDPIPoint"));
                // Four numbers in x, y, width, height order: 1, 1, 2, 0.5 times 96 give 96, 96,
                // 192, 48.
                Assert.Equal(new RectangleF(96f, 96f, 192f, 48f), C.GetDPIRectangleAppKey("TestDPIRect"));
                Assert.Equal(24f, C.GetDPIFloatAppKey("TestDPIFloat"));
                // A value that doesn't parse gives 0.
                Assert.Equal(0f, C.GetDPIFloatAppKey("TestDPIBad"));
                using (Font f = C.GetFontAppKey("TestFont"))
                    Assert.Equal(10.5f, f.Size);
                Assert.Null(C.GetAppKey("TestNoSuchKey"));
                // A missing key reads as null, and the point helper throws on it rather than
                // returning a default.
                Assert.Throws<NullReferenceException>(() => C.GetDPIPointAppKey("TestNoSuchKey"));
                // The rectangle helper needs four numbers, so a key with only two throws.
                Assert.Throws<IndexOutOfRangeException>(() => C.GetDPIRectangleAppKey("TestDPIPoint"));
            });
        }

        [Fact]
        public void NumerToText_ReadsNumbersInVietnamese()
        {
            InCulture("", () =>
            {
                // Worked case: the digits are read in groups of three from the top, each followed
                // by its scale word, and the first letter is capitalised.
                Assert.Equal("Một triệu hai trăm ba mươi bốn nghìn năm trăm sáu mươi bảy đồng",
                    TextNumber.NumerToText("1234567", "đồng", "xu"));
                Assert.Equal("Hai tỉ đồng", TextNumber.NumerToText("2,000,000,000", "đồng", "xu"));
                // There is no word above tỉ, so a thousand billion reads as 'Một nghìn tỉ'.
                Assert.Equal("Một nghìn tỉ đồng", TextNumber.NumerToText("1000000000000", "đồng", "xu"));
                Assert.Equal("Hai nghìn ba trăm bốn mươi lăm tỉ sáu trăm triệu đồng", TextNumber.NumerToText("2345600000000", "đồng", "xu"));
                // The sign is dropped, and a zero tens digit is read as 'lẻ' before the unit.
                Assert.Equal("Một nghìn lẻ năm đồng", TextNumber.NumerToText("-1005", "đồng", "xu"));
                // After mười a 5 reads 'lăm', and after a tens word a 1 reads 'mốt'.
                Assert.Equal("Một trăm mười lăm đồng", TextNumber.NumerToText("115", "đồng", "xu"));
                Assert.Equal("Hai trăm hai mươi mốt đồng", TextNumber.NumerToText("221", "đồng", "xu"));
                Assert.Equal("Ba trăm lẻ một đồng", TextNumber.NumerToText("301", "đồng", "xu"));
                Assert.Equal("Bốn trăm mười đồng", TextNumber.NumerToText("410", "đồng", "xu"));
                Assert.Equal("Chín trăm tám mươi đồng", TextNumber.NumerToText("980", "đồng", "xu"));
                Assert.Equal("Mười lăm đồng", TextNumber.NumerToText("15", "đồng", "xu"));
                // Ten on its own reads 'Một chục'.
                Assert.Equal("Một chục đồng", TextNumber.NumerToText("10", "đồng", "xu"));
                Assert.Equal("Bảy mươi đồng", TextNumber.NumerToText("70", "đồng", "xu"));
                // Empty groups are skipped entirely, and 'lẻ' covers the zero tens.
                Assert.Equal("Tám triệu lẻ sáu đồng", TextNumber.NumerToText("8000006", "đồng", "xu"));
                // Decimals: the currency word, then the fraction read as a number, then the small unit.
                Assert.Equal("Một nghìn đồng năm mươi xu", TextNumber.NumerToText("1000.5", "đồng", "xu"));
                // The fraction is read as two digits: .5 as fifty and .05 as 'lẻ năm'.
                Assert.Equal("Ba nghìn dollars lẻ năm cents", TextNumber.NumerToText("3000.05", "dollars", "cents"));
                // Zero gives an empty string.
                Assert.Equal("", TextNumber.NumerToText("0", "đồng", "xu"));
            });
            // The same text under the Vietnamese culture, whose decimal mark is a comma.
            InCulture("vi-VN", () => Assert.Equal("Một nghìn đồng năm mươi xu", TextNumber.NumerToText("1,000.5", "đồng", "xu")));
        }

        [Fact]
        public void NumerToText_BadInputThrows()
        {
            InCulture("", () =>
            {
                // Text that isn't a number, including an empty string, throws FormatException,
                // while null throws NullReferenceException.
                Assert.Throws<FormatException>(() => TextNumber.NumerToText("12a", "đồng", "xu"));
                Assert.Throws<FormatException>(() => TextNumber.NumerToText("", "đồng", "xu"));
                Assert.Throws<NullReferenceException>(() => TextNumber.NumerToText(null, "đồng", "xu"));
            });
        }
    }
}
