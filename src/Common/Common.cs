/*
 * Static helpers used across the application. They read application settings and turn
 * comma-separated values into points, rectangles, fonts and numbers, optionally scaled by a DPI
 * setting. They also give lenient number parsers that return 0 on any failure, date, number and
 * text formatting, ComboBox binding, and insertion of a column-total row at the top of a
 * DataTable. Finally they convert text whose letters carry marker characters into precomposed
 * Unicode, for single strings or whole tables. The settings readers all go through GetAppKey and
 * the Parse helpers, so a missing key gives 0 for numbers but an exception for the comma-split
 * shapes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace BRAMETO.Common
{
	/// <summary>
	/// Summary description for Common.
	/// </summary>
	public class Common
	{
        /// <summary>
        /// Process-wide mutable value that starts empty; any caller can read or overwrite it.
        /// </summary>
        public static string CurrentFolder = "";

        /// <summary>
        /// Reads a key from the appSettings section of the application configuration, and an absent
        /// key yields null. The numeric readers below turn that null into 0, while the point,
        /// rectangle and font readers throw NullReferenceException when they split it.
        /// </summary>
        public static string GetAppKey(string keyName)
        {
            return System.Configuration.ConfigurationSettings.AppSettings[keyName];
        }

        /// <summary>
        /// Trims, then doubles each single quote, which is the escaped form a quote takes inside a
        /// single-quoted SQL string literal. For example " it's " becomes "it''s". A null argument
        /// throws.
        /// </summary>
        public static string FilterCharacter(string s)
        {
            s = s.Trim().Replace("'", "''");
            return s;
        }

        /// <summary>
        /// Parses with long.Parse under the current culture. Any exception, whether from null, bad
        /// format or overflow, is swallowed and 0 is returned, so "abc" and "0" give the same
        /// result.
        /// </summary>
        public static long ParseLong(string s)
        {
            long n=0;
            try
            {
                n=long.Parse(s);
            }
            catch(Exception ex)
            {
                n=0;	
            }
            finally{}
            return n;
        }

        /// <summary>
        /// Same pattern as ParseLong, but for int. A value past int.MaxValue, such as "3000000000",
        /// overflows and so returns 0.
        /// </summary>
        public static int ParseInt(string s)
        {
            int n=0;
            try
            {
                n=int.Parse(s);
            }
            catch(Exception ex)
            {
                n=0;	
            }
            finally{}
            return n;
        }    

        /// <summary>
        /// Float version of the same lenient parse. It follows the current culture's decimal
        /// separator, and any failure gives 0.
        /// </summary>
        public static float ParseFloat(string s)
        {
            float n=0;
            try
            {
                n=float.Parse(s);
            }
            catch(Exception ex)
            {
                n=0;	
            }
            finally{}
            return n;
        }

        /// <summary>
        /// Double version of the lenient parse. The total-row helpers pass cells stringified with +
        /// "" through here, so DBNull (which becomes an empty string) and non-numeric text both
        /// count as 0.
        /// </summary>
        public static double ParseDouble(string s)
        {
			double n=0;
			try
			{
				n=double.Parse(s);
			}
			catch(Exception ex)
			{
				n=0;	
			}
			finally{}
            return n;
        }

        /// <summary>
        /// Like ParseDouble, but negatives are clamped to 0, so "-2.5" gives 0 and "3" gives 3.
        /// </summary>
        public static double ParseDoubleUnsign(string s)
        {
            double n = 0;
            try
            {
                n = double.Parse(s);
                if (n < 0)
                    n = 0;
            }
            catch (Exception ex)
            {
                n = 0;
            }
            finally { }
            return n;
        }

        /// <summary>
        /// Expects "x,y" and runs each part through ParseFloat, so a bad part becomes 0. A string
        /// with no comma leaves one element, and res[1] then throws IndexOutOfRangeException.
        /// Because the split is on commas, the numbers cannot themselves use a comma as decimal
        /// separator; under a culture with "." as the decimal point, "1.5,2" gives (1.5, 2).
        /// </summary>
        public static PointF ParsePointF(string s)
        {
            string[] res = s.Split(',');
            return new PointF(ParseFloat(res[0]), ParseFloat(res[1]));
        }
        /// <summary>
        /// Expects four comma-separated parts in the order x, y, width, height. Fewer than four
        /// throws IndexOutOfRangeException, and extra parts are ignored.
        /// </summary>
        public static RectangleF ParseRectangleF(string s)
        {
            string[] res = s.Split(',');
            return new RectangleF(ParseFloat(res[0]), ParseFloat(res[1]), ParseFloat(res[2]), ParseFloat(res[3]));
        }
        /// <summary>
        /// Expects "family,size", so "Arial,10" gives a 10-point Arial font, since the Font(string,
        /// float) constructor measures in points. Anything after the second comma is ignored.
        /// </summary>
        public static Font ParseFont(string s)
        {
            string[] res = s.Split(',');
            return new Font(res[0], ParseFloat(res[1]));
        }
        /// <summary>
        /// A missing setting reaches Split as null and throws NullReferenceException; the same
        /// holds for the point and rectangle readers below.
        /// </summary>
        public static Font GetFontAppKey(string s)
        {
            return ParseFont(GetAppKey(s));
        }
        public static PointF GetPointAppKey(string s)
        {
            return ParsePointF(GetAppKey(s));
        }
        public static RectangleF GetRectangleAppKey(string s)
        {
            return ParseRectangleF(GetAppKey(s));
        }
        /// <summary>
        /// A missing or non-numeric setting gives 0 here rather than an exception.
        /// </summary>
        public static float GetFloatAppKey(string s)
        {
            return ParseFloat(GetAppKey(s));
        }

        /// <summary>
        /// Scales a configured point by the "DPI" setting, so "0.5,1" with DPI 96 gives (48, 96).
        /// If DPI is missing or not a number it parses as 0, and both coordinates become 0.
        /// </summary>
        public static PointF GetDPIPointAppKey(string s)
        {
            PointF p = GetPointAppKey(s);
            float dpi = GetFloatAppKey("DPI");
            p.X *= dpi;
            p.Y *= dpi;
            return p;
        }        
        
        /// <summary>
        /// Scales position and size alike, so "1,1,2,0.5" with DPI 100 gives x 100, y 100, width
        /// 200 and height 50.
        /// </summary>
        public static RectangleF GetDPIRectangleAppKey(string s)
        {
            RectangleF p = GetRectangleAppKey(s);
            float dpi = GetFloatAppKey("DPI");
            p.X *= dpi;
            p.Y *= dpi;
            p.Width *= dpi;
            p.Height *= dpi;
            return p;
        }

        /// <summary>
        /// A single value times DPI, so 0.25 with DPI 200 gives 50.
        /// </summary>
        public static float GetDPIFloatAppKey(string s)
        {
            float p = GetFloatAppKey(s);
            float dpi = GetFloatAppKey("DPI");
            p *= dpi;
            return p;
        }

		//------Date
		public static string GetDateString(DateTime d)
		{
			// In a custom format the "/" stands for the current culture's date separator. The
			// output is day and month padded to two digits and a four-digit year, joined by that
			// character.
			return d.ToString("dd/MM/yyyy");
		}

		/// <summary>
		/// Parses with DateTime.Parse under the current culture and reformats as day/month/year. An
		/// unparseable or null input returns an empty string instead of throwing.
		/// </summary>
		public static string GetDateString(string s)
		{
			
			try
			{
				return GetDateString(DateTime.Parse(s));
			}
			catch(Exception ex)
			{
				return "";	
			}	
		}

		public static string GetNumberString(double d)
		{
			// The pattern comes from the "NumberFormat" setting. If that key is absent, the null
			// format falls back to the general "G" format.
			return d.ToString(GetAppKey("NumberFormat"));	
		}
		
		public static string RemoveSpecialChar(string s)
		{
            // Replaces each of / \ ( ) : + - % with an underscore, so "A/B-1 (x)" becomes "A_B_1
            // _x_". All other characters, spaces included, are kept.
            return s.Replace('/', '_').Replace('\\', '_').Replace('(', '_').Replace(')', '_').Replace(':', '_').Replace('+', '_').Replace('-', '_').Replace('%', '_');
		}

        public static string UrlEncode(string s)
        {
            // HttpUtility encoding turns spaces into "+" and reserved characters into %XX escapes,
            // so "a b&c" becomes "a+b%26c". UrlDecode below reverses it.
            s = System.Web.HttpUtility.UrlEncode(s);
            return s;
        }

        public static string UrlDecode(string s)
        {
            s = System.Web.HttpUtility.UrlDecode(s);
            return s;
        }

        /// <summary>
        /// Sets DisplayMember and ValueMember before DataSource, so the member names are in place
        /// when the data is attached. BeginUpdate and EndUpdate hold back repainting until all
        /// three are set.
        /// </summary>
        public static void BindComboBox(ComboBox cmb, object dataSource, string displayMember, string valueMember)
        {
            cmb.BeginUpdate();
            cmb.DisplayMember = displayMember;
            cmb.ValueMember = valueMember;
            cmb.DataSource = dataSource;            
            cmb.EndUpdate();
        }

        /// <summary>
        /// Same binding in the other order: DataSource is attached first, and the member names are
        /// applied to the already-bound list afterwards.
        /// </summary>
        public static void BindComboBox2(ComboBox cmb, object dataSource, string displayMember, string valueMember)
        {
            cmb.BeginUpdate();            
            cmb.DataSource = dataSource;            
            cmb.DisplayMember = displayMember;
            cmb.ValueMember = valueMember;
            cmb.EndUpdate();
        }

        /// <summary>
        /// Builds a totals row. The header goes in tongCongField, and each listed field starts at 0
        /// and adds ParseDouble of that field from every existing row, so DBNull or non-numeric
        /// cells add nothing. Values 2, "x" and 3.5 give 5.5. NewRow does not add the row to the
        /// table, so it is not part of the loop over dt.Rows.
        /// </summary>
        public static void AddTongCongRow(DataTable dt, string header, string tongCongField, params string[] fields)
        {
            DataRow r = dt.NewRow();
            r[tongCongField] = header;
            foreach (string s in fields)
                r[s] = 0;

            foreach (DataRow rr in dt.Rows)
            {
                foreach (string s in fields)
                    r[s] = (double)r[s] + ParseDouble(rr[s] + "");
            }
            // The total is added only after summing and goes to index 0, ahead of the data rows.
            dt.Rows.InsertAt(r, 0);
        }

        /// <summary>
        /// Builds the same totals row, but leaves out a data row when its keyField value, compared
        /// as text, equals exceptKeyValue.ToString(). With exceptKeyValue 0, rows whose key shows
        /// "0" are skipped. A null exceptKeyValue throws NullReferenceException at the first
        /// comparison.
        /// </summary>
        public static void AddTongCongRowCondition(DataTable dt, string header, string tongCongField, string keyField, object exceptKeyValue, params string[] fields)
        {
            DataRow r = dt.NewRow();
            r[tongCongField] = header;
            // The (double) unboxing below needs every listed column to be of type Double, so that
            // this 0 is stored as a boxed double. With an int, string or object column the cast
            // throws InvalidCastException. tongCongField must also accept the header string.
            foreach (string s in fields)
                r[s] = 0;

            foreach (DataRow rr in dt.Rows)
            {
                foreach (string s in fields)
                {
                    // The comparison uses string forms, so an int 5 in the row matches a string
                    // "5" passed as exceptKeyValue.
                    if (rr[keyField].ToString() != exceptKeyValue.ToString())
                        r[s] = (double)r[s] + ParseDouble(rr[s] + "");
                }
            }
            dt.Rows.InsertAt(r, 0);
        }

        public static void ViewReport(string url)
        {
            // Joins the "ReportAddress" setting and the given relative path with one "/", without
            // trimming, so a setting that ends in "/" gives a double slash. Process.Start then
            // opens the result with whatever the shell associates with it.
            url = string.Format("{0}/{1}", GetAppKey("ReportAddress"), url);
            System.Diagnostics.Process.Start(url);
        }

        /// <summary>
        /// Converts text in which a letter with diacritics is written as a base letter followed by
        /// a marker character into the single precomposed Unicode letter, for example "aù" into
        /// "á". It scans left to right. When the next character is a marker, the pair is replaced
        /// through the two-character table and both are consumed. Otherwise the current character
        /// alone goes through the single-character table, and characters in neither table pass
        /// through unchanged.
        /// </summary>
        public static string VNItoUNICODE(string vnstr)
        {
            string tstr = null;
            int i = 0;
            bool hasc = false;
            string ustr = "";
            
            // i is one past the current character: vnstr[i-1] is the current one and vnstr[i] the
            // lookahead. An empty input skips the loop and returns "", and a null input throws on
            // Length.
            for (i = 1; i <= vnstr.Length; i++)
            {
                hasc = false;
                // Except at the last character, a lookahead exists. The final character has
                // none, so it is mapped on its own below.
                if (i <= vnstr.Length)
                {
                    tstr = i < vnstr.Length ? vnstr.Substring(i, 1) : "";
                    // Only the second character is tested here. Whether the pair as a whole is
                    // known is decided by the switch below.
                    if (tstr == "ù" || tstr == "ø" || tstr == "û" || tstr == "õ" || tstr == "ï" || tstr == "ê" || tstr == "é" || tstr == "è" || tstr == "ú" || tstr == "ü" || tstr == "ë" || tstr == "â" || tstr == "á" || tstr == "à" || tstr == "å" || tstr == "ã" || tstr == "ä" || tstr == "Ù" || tstr == "Ø" || tstr == "Û" || tstr == "Õ" || tstr == "Ï" || tstr == "Ê" || tstr == "É" || tstr == "È" || tstr == "Ú" || tstr == "Ü" || tstr == "Ë" || tstr == "Â" || tstr == "Á" || tstr == "À" || tstr == "Å" || tstr == "Ã" || tstr == "Ä")
                    {
                        hasc = true;
                    }
                    if (hasc)
                    {
                        // Takes the current character and its marker. A pair with no case below,
                        // such as a consonant followed by a marker, keeps its original two
                        // characters in the output.
                        tstr = vnstr.Substring(i - 1, 2);
                        switch (tstr)
                        {
                            case "aù":
                                tstr = 'á' + "";
                                break;
                            case "aø":
                                tstr = 'à' + "";
                                break;
                            case "aû":
                                tstr = 'ả' + "";
                                break;
                            case "aõ":
                                tstr = 'ã' + "";
                                break;
                            case "aï":
                                tstr = 'ạ' + "";
                                break;
                            case "aê":
                                tstr = 'ă' + "";
                                break;
                            case "aé":
                                tstr = 'ắ' + "";
                                break;
                            case "aè":
                                tstr = 'ằ' + "";
                                break;
                            case "aú":
                                tstr = 'ẳ' + "";
                                break;
                            case "aü":
                                tstr = 'ẵ' + "";
                                break;
                            case "aë":
                                tstr = 'ặ' + "";
                                break;
                            case "aâ":
                                tstr = 'â' + "";
                                break;
                            case "aá":
                                tstr = 'ấ' + "";
                                break;
                            case "aà":
                                tstr = 'ầ' + "";
                                break;
                            case "aå":
                                tstr = 'ẩ' + "";
                                break;
                            case "aã":
                                tstr = 'ẫ' + "";
                                break;
                            case "aä":
                                tstr = 'ậ' + "";
                                break;
                            case "eù":
                                tstr = 'é' + "";
                                break;
                            case "eø":
                                tstr = 'è' + "";
                                break;
                            case "eû":
                                tstr = 'ẻ' + "";
                                break;
                            case "eõ":
                                tstr = 'ẽ' + "";
                                break;
                            case "eï":
                                tstr = 'ẹ' + "";
                                break;
                            case "eâ":
                                tstr = 'ê' + "";
                                break;
                            case "eá":
                                tstr = 'ế' + "";
                                break;
                            case "eà":
                                tstr = 'ề' + "";
                                break;
                            case "eå":
                                tstr = 'ể' + "";
                                break;
                            case "eã":
                                tstr = 'ễ' + "";
                                break;
                            case "eä":
                                tstr = 'ệ' + "";
                                break;
                            case "où":
                                tstr = 'ó' + "";
                                break;
                            case "oø":
                                tstr = 'ò' + "";
                                break;
                            case "oû":
                                tstr = 'ỏ' + "";
                                break;
                            case "oõ":
                                tstr = 'õ' + "";
                                break;
                            case "oï":
                                tstr = 'ọ' + "";
                                break;
                            case "oâ":
                                tstr = 'ô' + "";
                                break;
                            case "oá":
                                tstr = 'ố' + "";
                                break;
                            case "oà":
                                tstr = 'ồ' + "";
                                break;
                            case "oå":
                                tstr = 'ổ' + "";
                                break;
                            case "oã":
                                tstr = 'ỗ' + "";
                                break;
                            case "oä":
                                tstr = 'ộ' + "";
                                break;
                            case "ôù":
                                tstr = 'ớ' + "";
                                break;
                            case "ôø":
                                tstr = 'ờ' + "";
                                break;
                            case "ôû":
                                tstr = 'ở' + "";
                                break;
                            case "ôõ":
                                tstr = 'ỡ' + "";
                                break;
                            case "ôï":
                                tstr = 'ợ' + "";
                                break;
                            case "uù":
                                tstr = 'ú' + "";
                                break;
                            case "uø":
                                tstr = 'ù' + "";
                                break;
                            case "uû":
                                tstr = 'ủ' + "";
                                break;
                            case "uõ":
                                tstr = 'ũ' + "";
                                break;
                            case "uï":
                                tstr = 'ụ' + "";
                                break;
                            case "öù":
                                tstr = 'ứ' + "";
                                break;
                            case "öø":
                                tstr = 'ừ' + "";
                                break;
                            case "öû":
                                tstr = 'ử' + "";
                                break;
                            case "öõ":
                                tstr = 'ữ' + "";
                                break;
                            case "öï":
                                tstr = 'ự' + "";
                                break;
                            case "yù":
                                tstr = 'ý' + "";
                                break;
                            case "yø":
                                tstr = 'ỳ' + "";
                                break;
                            case "yû":
                                tstr = 'ỷ' + "";
                                break;
                            case "yõ":
                                tstr = 'ỹ' + "";
                                break;
                            case "AÙ":
                                tstr = 'Á' + "";
                                break;
                            case "AØ":
                                tstr = 'À' + "";
                                break;
                            case "AÛ":
                                tstr = 'Ả' + "";
                                break;
                            case "AÕ":
                                tstr = 'Ã' + "";
                                break;
                            case "AÏ":
                                tstr = 'Ạ' + "";
                                break;
                            case "AÊ":
                                tstr = 'Ă' + "";
                                break;
                            case "AÉ":
                                tstr = 'Ắ' + "";
                                break;
                            case "AÈ":
                                tstr = 'Ằ' + "";
                                break;
                            case "AÚ":
                                tstr = 'Ẳ' + "";
                                break;
                            case "AÜ":
                                tstr = 'Ẵ' + "";
                                break;
                            case "AË":
                                tstr = 'Ặ' + "";
                                break;
                            case "AÂ":
                                tstr = 'Â' + "";
                                break;
                            case "AÁ":
                                tstr = 'Ấ' + "";
                                break;
                            case "AÀ":
                                tstr = 'Ầ' + "";
                                break;
                            case "AÅ":
                                tstr = 'Ẩ' + "";
                                break;
                            case "AÃ":
                                tstr = 'Ẫ' + "";
                                break;
                            case "AÄ":
                                tstr = 'Ậ' + "";
                                break;
                            case "EÙ":
                                tstr = 'É' + "";
                                break;
                            case "EØ":
                                tstr = 'È' + "";
                                break;
                            case "EÛ":
                                tstr = 'Ẻ' + "";
                                break;
                            case "EÕ":
                                tstr = 'Ẽ' + "";
                                break;
                            case "EÏ":
                                tstr = 'Ẹ' + "";
                                break;
                            case "EÂ":
                                tstr = 'Ê' + "";
                                break;
                            case "EÁ":
                                tstr = 'Ế' + "";
                                break;
                            case "EÀ":
                                tstr = 'Ề' + "";
                                break;
                            case "EÅ":
                                tstr = 'Ể' + "";
                                break;
                            case "EÃ":
                                tstr = 'Ễ' + "";
                                break;
                            case "EÄ":
                                tstr = 'Ệ' + "";
                                break;
                            case "OÙ":
                                tstr = 'Ó' + "";
                                break;
                            case "OØ":
                                tstr = 'Ò' + "";
                                break;
                            case "OÛ":
                                tstr = 'Ỏ' + "";
                                break;
                            case "OÕ":
                                tstr = 'Õ' + "";
                                break;
                            case "OÏ":
                                tstr = 'Ọ' + "";
                                break;
                            case "OÂ":
                                tstr = 'Ô' + "";
                                break;
                            case "OÁ":
                                tstr = 'Ố' + "";
                                break;
                            case "OÀ":
                                tstr = 'Ồ' + "";
                                break;
                            case "OÅ":
                                tstr = 'Ổ' + "";
                                break;
                            case "OÃ":
                                tstr = 'Ỗ' + "";
                                break;
                            case "OÄ":
                                tstr = 'Ộ' + "";
                                break;
                            case "ÔÙ":
                                tstr = 'Ớ' + "";
                                break;
                            case "ÔØ":
                                tstr = 'Ờ' + "";
                                break;
                            case "ÔÛ":
                                tstr = 'Ở' + "";
                                break;
                            case "ÔÕ":
                                tstr = 'Ỡ' + "";
                                break;
                            case "ÔÏ":
                                tstr = 'Ợ' + "";
                                break;
                            case "UÙ":
                                tstr = 'Ú' + "";
                                break;
                            case "UØ":
                                tstr = 'Ù' + "";
                                break;
                            case "UÛ":
                                tstr = 'Ủ' + "";
                                break;
                            case "UÕ":
                                tstr = 'Ũ' + "";
                                break;
                            case "UÏ":
                                tstr = 'Ụ' + "";
                                break;
                            case "ÖÙ":
                                tstr = 'Ứ' + "";
                                break;
                            case "ÖØ":
                                tstr = 'Ừ' + "";
                                break;
                            case "ÖÛ":
                                tstr = 'Ử' + "";
                                break;
                            case "ÖÕ":
                                tstr = 'Ữ' + "";
                                break;
                            case "ÖÏ":
                                tstr = 'Ự' + "";
                                break;
                            case "YÙ":
                                tstr = 'Ý' + "";
                                break;
                            case "YØ":
                                tstr = 'Ỳ' + "";
                                break;
                            case "YÛ":
                                tstr = 'Ỷ' + "";
                                break;
                            case "YÕ":
                                tstr = 'Ỹ' + "";
                                break;
                        }
                    }
                    else
                    {
                        // No marker follows, so only the current character is looked up, and "ñ"
                        // becomes 'đ'. The same character can mean different things: "ô" on its
                        // own gives 'ơ', but as the base of the pair "ôù" it gives 'ớ'.
                        tstr = vnstr.Substring(i - 1, 1);
                        switch (tstr)
                        {
                            case "ô":
                                tstr = 'ơ' + ""; break;
                            case "í": tstr = 'í' + ""; break;
                            case "ì": tstr = 'ì' + ""; break;
                            case "æ": tstr = 'ỉ' + ""; break;
                            case "ó": tstr = 'ĩ' + ""; break;
                            case "ò": tstr = 'ị' + ""; break;
                            case "ö": tstr = 'ư' + ""; break;
                            case "î": tstr = 'ỵ' + ""; break;
                            case "ñ": tstr = 'đ' + ""; break;
                            case "Ô": tstr = 'Ơ' + ""; break;
                            case "Í": tstr = 'Í' + ""; break;
                            case "Ì": tstr = 'Ì' + ""; break;
                            case "Æ": tstr = 'Ỉ' + ""; break;
                            case "Ó": tstr = 'Ĩ' + ""; break;
                            case "Ò": tstr = 'Ị' + ""; break;
                            case "Ö": tstr = 'Ư' + ""; break;
                            case "Î": tstr = 'Ỵ' + ""; break;
                            case "Ñ": tstr = 'Đ' + ""; break;
                        }
                    }
                    ustr = ustr + tstr;
                    // Skips the marker so it is not read again as the next current character. With
                    // "aùb", i=1 reads the pair "aù" and appends "á", and i moves to 3. There "b"
                    // has an empty lookahead and is appended, giving "áb".
                    if (hasc)
                    {
                        i++;
                    }
                }
            }
            return ustr;
        }

        /// <summary>
        /// Rewrites in place every column whose DataType name contains "string", across all rows;
        /// other column types are left as they are. r[i] + "" turns DBNull into "", so null cells
        /// in those columns come back as empty strings.
        /// </summary>
        public static void VNItoUNICODE(DataTable dt)
        {
            foreach (DataRow r in dt.Rows)
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    if (dt.Columns[i].DataType.ToString().ToLower().IndexOf("string") >= 0)
                    {
                        r[i] = VNItoUNICODE(r[i] + "");
                    }
                }
            }
        }
	}
}
