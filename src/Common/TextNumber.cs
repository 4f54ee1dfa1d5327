/*
 * Spells a decimal amount out in Vietnamese words, followed by a currency name and a sub-unit
 * name. NumerToText first turns the input into a fixed-point string through FormatString. It then
 * splits that string into three-character groups and reads each one with ToText. ToText maps
 * digits to words with NumerText and applies the Vietnamese reading rules. Level gives each group
 * its scale word, based on the group's offset from the tỉ group. All members are static and share
 * no state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BRAMETO.Common
{
    public class TextNumber
    {
        public TextNumber()
        {
        }
        /// <summary>
        /// Đổi số thành chữ
        /// </summary>
        /// <param name="number">Số</param>
        /// <param name="tienTe">Tiền tệ</param>
        /// <param name="tienLe">Tiền lẻ</param>
        /// <returns>string</returns>
        public static string NumerToText(string number,string tienTe,string tienLe)
        {
            // The minus sign is dropped, so a negative amount reads like its absolute value;
            // commas are removed as group separators, leaving '.' as the decimal point for the
            // invariant-culture parse.
            number=number.Replace("-","");
            number = number.Replace(",", "");
            // The pattern 000000000000.00 gives at least 12 integer digits and two rounded
            // decimals, e.g. 1234.5 becomes 000000001234.50, so the decimal group is always last.
            number = FormatString(number, 12, 2);
            // Whole groups of three; a group before "tỉ" is read as nghìn tỉ, triệu tỉ.
            number = number.PadLeft(number.Length + (3 - number.Length % 3) % 3, '0');
            // Characters beyond the 15-character minimum; subtracting shift from i makes the
            // offset passed to Level zero at the tỉ group, e.g. 18 characters give shift 3 and a
            // first-group offset of -3 (nghìn tỉ).
            int shift = number.Length - 15;

            string retText = "";
            for (int i = 0; i < number.Length; i = i + 3)
            {
                string s = number.Substring(i, 3);
                // Zero decimals are the last group, so the break only skips reading the cents.
                if (s == ".00")
                    break;
                else
                {
                    string tmp = ToText(s, retText);
                    // The decimal group's two digits are read between the currency and sub-unit
                    // names, replacing tmp; e.g. 1234.5 with đồng/xu reads 001 as một nghìn, 234
                    // as hai trăm ba mươi bốn, and .50 as đồng năm mươi xu.
                    if (s[0] == '.')
                    {
                        s=s.Substring(1,2);
                        tmp = tienTe+" "+ToText(s, retText)+" "+tienLe;

                    }
                    // A zero group adds nothing, except that the tỉ group still adds tỉ once
                    // higher groups have spoken, so 1000000000000 reads một nghìn tỉ.
                    if (tmp != "")
                        retText = retText + " " + tmp  + " "  + Level(i - shift);
                    else if (i == shift && retText != "")
                        retText = retText + " " + Level(0);
                }
                
            }
            if (retText.Length > 0)
            {
                retText = retText.Trim();
                retText = retText[0].ToString().ToUpper() + retText.Remove(0, 1);
                // Appends the currency name when no decimal group was read, e.g. for cents of .00.
                if (retText.IndexOf(tienTe) < 0)
                    retText = retText +" "+ tienTe;
            }
            return retText;
        }
        /// <summary>
        /// Đơn vị đo
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private static string Level(int i)
        {
            // Offsets are multiples of 3 from the tỉ group: 3 and 6 give triệu and nghìn, -3 and
            // -6 form nghìn tỉ and triệu tỉ, and the units and decimal groups (9, 12) get the
            // empty default.
            switch (i / 3)
            {
                case -2:
                    return "triệu";
                case -1:
                    return "nghìn";
                case 0:
                    { return "tỉ"; }
                case 1:
                    return "triệu";
                case 2:
                    return "nghìn";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Hàm chuyển đổi chữ
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private static string ToText(string number,string s)
        {
            // Pads to three digits (50 becomes 050), so text holds the hundreds, tens and units
            // words, with "" for a zero digit.
            number = FormatString(number, 3);
            string[] text = new string[3];
            try
            {
                for (int i = 0; i < number.Length && i < 3; i++)
                {
                    text[i] = NumerText(number[i]);
                }


                if (text[0] == "" && text[1] == "" && text[2] == "")
                    return "";

                if (text[0] == "" && text[1] == "" && text[2] != "")
                {
                    // s holds the words already built, so a lone units digit gets lẻ after earlier
                    // groups, e.g. 1005 reads một nghìn lẻ năm.
                    if (s == "")
                        return text[2];
                    else
                        return "lẻ " + text[2];
                }

                // Round tens: 10 reads một chục, 40 reads bốn mươi.
                if (text[0] == "" && text[1] != "" && text[2] == "")
                {
                    if (text[1] == "một")
                        return text[1] + " chục";
                    else
                        return text[1] + " mươi";
                }

                // After a tens digit, units 5 read lăm (15 mười lăm), and units 1 read mốt only
                // after tens 2-9 (21 hai mươi mốt, but 11 mười một).
                if (text[0] == "" && text[1] != "" && text[2] != "")
                {
                    if (text[2] == "năm")
                        text[2] = "lăm";
                    if (text[1] == "một")
                    {
                        return "mười " + text[2];
                    }
                    else
                    {
                        if (text[2] == "một")
                            text[2] = "mốt";
                        return text[1] + " mươi " + text[2];
                    }
                }



                if (text[0] != "" && text[1] == "" && text[2] == "")
                    return text[0] + " trăm";

                // A zero tens digit inside a hundred reads lẻ, e.g. 105 một trăm lẻ năm.
                if (text[0] != "" && text[1] == "" && text[2] != "")
                    return text[0] + " trăm lẻ " + text[2];

                if (text[0] != "" && text[1] != "" && text[2] == "")
                {
                    if (text[1] == "một")
                        return text[0] + " trăm mười";
                    else
                        return text[0] + " trăm " + text[1] + " mươi";

                }



                if (text[0] != "" && text[1] != "" && text[2] != "")
                {
                    if (text[2] == "năm")
                        text[2] = "lăm";
                    if (text[1] == "một")
                        return text[0] + " trăm mười " + text[2];
                    else
                    {
                        if (text[2] == "một")
                            text[2] = "mốt";
                        return text[0] + " trăm " + text[1] + " mươi " + text[2];
                    }
                }
            }
            catch(Exception)
            {
                return text[0] + " trăm " + text[1] + " mươi " + text[2];
            }
            return "";
        }
        /// <summary>
        /// Hàm format chữ
        /// </summary>
        /// <param name="s"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private static string FormatString(string s, int length)
        {
            string k = "";
            for (int i = 0; i < length; i++)
                k = k + "0";

            // A format of length zeros pads the integer part with leading zeros.
            return double.Parse(s, CultureInfo.InvariantCulture).ToString(k, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Hàm format chữ
        /// </summary>
        /// <param name="s"></param>
        /// <param name="length"></param>
        /// <param name="point">số chữ sau dấu chấm</param>
        /// <returns></returns>
        private static string FormatString(string s, int length,int point)
        {
            string k = "";
            for (int i = 0; i < length; i++)
                k = k + "0";
            // The point is added only when decimals are requested, giving 000000000000.00 for 12
            // and 2.
            if (point > 0)
                k += ".";
            for (int i = 0; i < point; i++)
                k = k + "0";

            return double.Parse(s, CultureInfo.InvariantCulture).ToString(k, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Trả về số chữ
        /// </summary>
        /// <returns></returns>
        private static string NumerText(char number)
        {
            // '0' and any non-digit character, such as '.', map to "", which ToText reads as a
            // zero digit.
            switch (number)
            {
                case '0':
                    return "";
                case '1':
                    return "một";
                case '2':
                    return "hai";
                case '3':
                    return "ba";
                case '4':
                    return "bốn";
                case '5':
                    return "năm";
                case '6':
                    return "sáu";
                case '7':
                    return "bảy";
                case '8':
                    return "tám";
                case '9':
                    return "chín";
                default:
                    return "";
            }
        }
    }
}
