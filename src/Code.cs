/*
 * Checks a registration code against a version, product, user code and date, and returns a
 * two-digit string carried in the code, or null. Decode wraps ExecDecode and turns every exception
 * into null. ExecDecode XORs the code's first eight hex digits with the version number, product
 * and hex user code, and prints the result as ten decimal digits. The first two digits are
 * returned, and the other eight must spell the given date in the digit order CreateDateString
 * uses. zeroPad and the two Create methods build the fixed-width numeric strings.
 */
using System;
using VB = Microsoft.VisualBasic;

namespace LORDETRA
{
    public class Code
    {
        public enum Product {
            KITCHEN = 0,
            BEDROOM = 1,
            BATHROOM = 2 ,
        }

        /// <summary>
        /// Every exception from ExecDecode becomes null, so null covers both malformed input and a
        /// date mismatch. Malformed input includes fewer than 16 characters once dashes and spaces
        /// are removed, non-hex digits in either half, or digits that form no real date.
        /// </summary>
        public static string Decode(string code, Version version, string userCode, uint product, DateTime d) {
            string result;
            try {
                result = ExecDecode(code, version, userCode, product, d);
            }
            catch (Exception) {
                // return null as indication of a problem.
                result = null;
            }

            return result;
        }

        private static string ExecDecode(string code, Version version, string userCode, UInt32 product, DateTime date) {
            uint c1;
            uint c2;
            string hex1;
            string hex2;
            uint temp, pid, verNum;
            uint regUserId;
            uint checksum;
            string checksumEdited;
            string hexIdEdited;
            string versionCode;
            string dateCode;

            code = code.Replace("-", "");
            code = code.Replace(" ", "");
            userCode = zeroPad(userCode, 8);
            regUserId = Convert.ToUInt32(userCode, 16);
            versionCode = CreateVersionString(version);
            dateCode = CreateDateString(date);
            pid = product;

            verNum = uint.Parse(versionCode);

            hex1 = code.Substring(0, 8);
            hex2 = code.Substring(8, 8);

            c1 = Convert.ToUInt32(hex1,16);
            c2 = Convert.ToUInt32(hex2,16);

            c2 = c2 ^ uint.Parse(dateCode);

            hexIdEdited = zeroPad(c1.ToString("x"), 8);

            temp = 0;
            char[] sh = hexIdEdited.ToUpper().ToCharArray();
            foreach (char ch in sh) {
                temp += (UInt32)((ch) * 6625000);
            }

            c2 = c1 ^ temp;
            checksum = c1;

            // The checksum is c1 XORed with the version number, product and user id. A uint has at
            // most ten decimal digits, so the padded string is exactly ten long and its first pair
            // runs from 00 to 42.
            checksum = checksum ^ verNum ^ pid ^ regUserId;
            checksumEdited = zeroPad(checksum.ToString(), 10);

            string newPid = checksumEdited.Substring(0, 2);
            dateCode = checksumEdited.Substring(2);

            // Undoes the CreateDateString order: "22252310" gives day 25, month 12 and year 2023.
            string dayCode = dateCode.Substring(0, 1) + dateCode.Substring(3, 1);
            string monthCode = dateCode.Substring(6, 1) + dateCode.Substring(1, 1);
            string yearCode = dateCode.Substring(4, 1) + dateCode.Substring(7, 1) + dateCode.Substring(2, 1) + dateCode.Substring(5, 1);

            // Digits that form no valid date make the constructor throw, which Decode turns into
            // null. Only the date part is compared, so the time of day is ignored.
            DateTime checkDate = new DateTime(int.Parse(yearCode), int.Parse(monthCode), int.Parse(dayCode));
            if (DateTime.Compare(checkDate.Date, date.Date) != 0) {
                // dates don't match with actual codes
                return null;
            }

            return newPid;
        }


        /// <summary>
        /// Pads on the left with '0' up to len; a longer string comes back unchanged, not
        /// truncated.
        /// </summary>
        private static string zeroPad(string str, int len) {
            while (str.Length < len) {
                str = "0" + str;
            }

            return str;
        }


        private static string CreateVersionString(Version version) {
            string verMaj = zeroPad(version.Major.ToString(), 2);
            string verMin = zeroPad(version.Minor.ToString(), 2);
            string verBld = zeroPad(version.MajorRevision.ToString(), 2);
            string verRev = zeroPad(version.MinorRevision.ToString(), 2);
            string num1 = verMaj + verMin + verBld + zeroPad(verRev.ToString(), 2);

            return num1;
        }

        private static string CreateDateString(DateTime date) {
            int day;
            int month;
            int year;
            string strDay;
            string strMonth;
            string strYear;
            string num2;

            day = date.Day;
            month = date.Month;
            year = date.Year;

            strDay = day.ToString();
            strMonth = month.ToString();
            strYear = year.ToString();
            while (strDay.Length < 2) {
                strDay = "0" + strDay;
            }

            while (strMonth.Length < 2) {
                strMonth = "0" + strMonth;
            }

            while (strYear.Length < 4) {
                strYear = "0" + strYear;
            }

            // Lays the digits out as D0 M1 Y2 D1 Y0 Y3 M0 Y1, so 25 Dec 2023 becomes "22252310".
            num2 = strDay.Substring(0, 1) +
                   strMonth.Substring(1, 1) +
                   strYear.Substring(2, 1) +
                   strDay.Substring(1, 1) +
                   strYear.Substring(0, 1) +
                   strYear.Substring(3, 1) +
                   strMonth.Substring(0, 1) +
                   strYear.Substring(1, 1);

            return num2;
        }
    }
}
