/*
 * Turns a calendar date into a three-character code and turns such a code back into a date.
 * closeUpDate maps the year, then the month, then the day, each to one character, and joins them
 * in that order. openUpDate reads characters 0, 1 and 2 in the same order and reverses each
 * mapping. Only years 2021 to 2030 survive the round trip: closeUpDate writes "0" for any other
 * year, and openUpDate then leaves the year at 0, which the DateTime constructor rejects.
 */
using System;


namespace SectionBoxAnimator.Entitlement
{
    class DateOperations
    {

        /// <summary>
        /// Builds the code from three independent lookups on the date's parts. For example, 15
        /// March 2024 gives year "d", month "o" and day "o", so the result is "doo". The time of
        /// day is ignored.
        /// </summary>
        public static string closeUpDate(DateTime date)
        {
            int year = date.Year;
            int month = date.Month;
            int day = date.Day;

            string yearEncodeResult = "";
            string monthEncodeResult = "";
            string dayEncodeResult = "";
            string encodeResult = "";

            // The years 2021 to 2030 map in order to "a" through "j". Any other year falls to "0",
            // so the result still has three characters.
            if (year == 2021)
            {
                yearEncodeResult += "a";
            }
            else if (year == 2022)
            {
                yearEncodeResult += "b";
            }
            else if (year == 2023)
            {
                yearEncodeResult += "c";
            }
            else if (year == 2024)
            {
                yearEncodeResult += "d";
            }
            else if (year == 2025)
            {
                yearEncodeResult += "e";
            }
            else if (year == 2026)
            {
                yearEncodeResult += "f";
            }
            else if (year == 2027)
            {
                yearEncodeResult += "g";
            }
            else if (year == 2028)
            {
                yearEncodeResult += "h";
            }
            else if (year == 2029)
            {
                yearEncodeResult += "i";
            }
            else if (year == 2030)
            {
                yearEncodeResult += "j";
            }
            else
            {
                yearEncodeResult += "0";
            }

            // Month letters run m, n, o, p, then skip "q" to r through v, then y, z, x for October
            // to December. DateTime.Month is always 1 to 12, so exactly one branch matches. Some
            // letters are the same as day letters, so meaning depends only on position.
            if (month == 1)
            {
                monthEncodeResult += "m";
            }
            else if (month == 2)
            {
                monthEncodeResult += "n";
            }
            else if (month == 3)
            {
                monthEncodeResult += "o";
            }
            else if (month == 4)
            {
                monthEncodeResult += "p";
            }
            else if (month == 5)
            {
                monthEncodeResult += "r";
            }
            else if (month == 6)
            {
                monthEncodeResult += "s";
            }
            else if (month == 7)
            {
                monthEncodeResult += "t";
            }
            else if (month == 8)
            {
                monthEncodeResult += "u";
            }
            else if (month == 9)
            {
                monthEncodeResult += "v";
            }
            else if (month == 10)
            {
                monthEncodeResult += "y";
            }
            else if (month == 11)
            {
                monthEncodeResult += "z";
            }
            else if (month == 12)
            {
                monthEncodeResult += "x";
            }

            // Days 1 to 26 map to "a" through "z", and days 27 to 31 map to the odd digits 1, 3,
            // 5, 7, 9. DateTime.Day is always 1 to 31, so this part is always one character.
            if (day == 1)
            {
                dayEncodeResult += "a";
            }
            else if (day == 2)
            {
                dayEncodeResult += "b";
            }
            else if (day == 3)
            {
                dayEncodeResult += "c";
            }
            else if (day == 4)
            {
                dayEncodeResult += "d";
            }
            else if (day == 5)
            {
                dayEncodeResult += "e";
            }
            else if (day == 6)
            {
                dayEncodeResult += "f";
            }
            else if (day == 7)
            {
                dayEncodeResult += "g";
            }
            else if (day == 8)
            {
                dayEncodeResult += "h";
            }
            else if (day == 9)
            {
                dayEncodeResult += "i";
            }
            else if (day == 10)
            {
                dayEncodeResult += "j";
            }
            else if (day == 11)
            {
                dayEncodeResult += "k";
            }
            else if (day == 12)
            {
                dayEncodeResult += "l";
            }
            else if (day == 13)
            {
                dayEncodeResult += "m";
            }
            else if (day == 14)
            {
                dayEncodeResult += "n";
            }
            else if (day == 15)
            {
                dayEncodeResult += "o";
            }
            else if (day == 16)
            {
                dayEncodeResult += "p";
            }
            else if (day == 17)
            {
                dayEncodeResult += "q";
            }
            else if (day == 18)
            {
                dayEncodeResult += "r";
            }
            else if (day == 19)
            {
                dayEncodeResult += "s";
            }
            else if (day == 20)
            {
                dayEncodeResult += "t";
            }
            else if (day == 21)
            {
                dayEncodeResult += "u";
            }
            else if (day == 22)
            {
                dayEncodeResult += "v";
            }
            else if (day == 23)
            {
                dayEncodeResult += "w";
            }
            else if (day == 24)
            {
                dayEncodeResult += "x";
            }
            else if (day == 25)
            {
                dayEncodeResult += "y";
            }
            else if (day == 26)
            {
                dayEncodeResult += "z";
            }
            else if (day == 27)
            {
                dayEncodeResult += "1";
            }
            else if (day == 28)
            {
                dayEncodeResult += "3";
            }
            else if (day == 29)
            {
                dayEncodeResult += "5";
            }
            else if (day == 30)
            {
                dayEncodeResult += "7";
            }
            else if (day == 31)
            {
                dayEncodeResult += "9";
            }

            // The order year, month, day must match the character positions that openUpDate reads.
            encodeResult = yearEncodeResult + monthEncodeResult + dayEncodeResult;

            return encodeResult;
        }

        /// <summary>
        /// Reverses closeUpDate. The string must have at least three characters, or indexing throws
        /// IndexOutOfRangeException; any characters after the third are ignored. For example, "doo"
        /// traces to 2024, 3 and 15 and returns 15 March 2024 at midnight.
        /// </summary>
        public static DateTime openUpDate(string dateInfo)
        {
            string yearChar = dateInfo[0].ToString();
            string monthChar = dateInfo[1].ToString();
            string dayChar = dateInfo[2].ToString();

            int year = 0;
            int month = 0;
            int day = 0;

            // An unmatched year character, such as the "0" that closeUpDate writes for
            // out-of-range years, leaves year at 0.
            if (yearChar == "a")
            {
                year += 2021;
            }
            else if (yearChar == "b")
            {
                year += 2022;
            }
            else if (yearChar == "c")
            {
                year += 2023;
            }
            else if (yearChar == "d")
            {
                year += 2024;
            }
            else if (yearChar == "e")
            {
                year += 2025;
            }
            else if (yearChar == "f")
            {
                year += 2026;
            }
            else if (yearChar == "g")
            {
                year += 2027;
            }
            else if (yearChar == "h")
            {
                year += 2028;
            }
            else if (yearChar == "i")
            {
                year += 2029;
            }
            else if (yearChar == "j")
            {
                year += 2030;
            }
            else
            {
                year = year;
            }

            // The same letter means different things by position: "m" here is month 1, but as the
            // third character it is day 13.
            if (monthChar == "m")
            {
                month += 1;
            }
            else if (monthChar == "n")
            {
                month += 2;
            }
            else if (monthChar == "o")
            {
                month += 3;
            }
            else if (monthChar == "p")
            {
                month += 4;
            }
            else if (monthChar == "r")
            {
                month += 5;
            }
            else if (monthChar == "s")
            {
                month += 6;
            }
            else if (monthChar == "t")
            {
                month += 7;
            }
            else if (monthChar == "u")
            {
                month += 8;
            }
            else if (monthChar == "v")
            {
                month += 9;
            }
            else if (monthChar == "y")
            {
                month += 10;
            }
            else if (monthChar == "z")
            {
                month += 11;
            }
            else if (monthChar == "x")
            {
                month += 12;
            }

            // An unmatched month or day character leaves that part at 0.
            if (dayChar == "a")
            {
                day += 1;
            }
            else if (dayChar == "b")
            {
                day += 2;
            }
            else if (dayChar == "c")
            {
                day += 3;
            }
            else if (dayChar == "d")
            {
                day += 4;
            }
            else if (dayChar == "e")
            {
                day += 5;
            }
            else if (dayChar == "f")
            {
                day += 6;
            }
            else if (dayChar == "g")
            {
                day += 7;
            }
            else if (dayChar == "h")
            {
                day += 8;
            }
            else if (dayChar == "i")
            {
                day += 9;
            }
            else if (dayChar == "j")
            {
                day += 10;
            }
            else if (dayChar == "k")
            {
                day += 11;
            }
            else if (dayChar == "l")
            {
                day += 12;
            }
            else if (dayChar == "m")
            {
                day += 13;
            }
            else if (dayChar == "n")
            {
                day += 14;
            }
            else if (dayChar == "o")
            {
                day += 15;
            }
            else if (dayChar == "p")
            {
                day += 16;
            }
            else if (dayChar == "q")
            {
                day += 17;
            }
            else if (dayChar == "r")
            {
                day += 18;
            }
            else if (dayChar == "s")
            {
                day += 19;
            }
            else if (dayChar == "t")
            {
                day += 20;
            }
            else if (dayChar == "u")
            {
                day += 21;
            }
            else if (dayChar == "v")
            {
                day += 22;
            }
            else if (dayChar == "w")
            {
                day += 23;
            }
            else if (dayChar == "x")
            {
                day += 24;
            }
            else if (dayChar == "y")
            {
                day += 25;
            }
            else if (dayChar == "z")
            {
                day += 26;
            }
            else if (dayChar == "1")
            {
                day += 27;
            }
            else if (dayChar == "3")
            {
                day += 28;
            }
            else if (dayChar == "5")
            {
                day += 29;
            }
            else if (dayChar == "7")
            {
                day += 30;
            }
            else if (dayChar == "9")
            {
                day += 31;
            }

            // The DateTime constructor throws ArgumentOutOfRangeException for year 0, month 0, day
            // 0, or a day past the month's end. For example, "bn5" decodes to 29 February 2022,
            // which does not exist, so it throws.
            DateTime openUpDate = new DateTime(year, month, day);

            return openUpDate;
        }
    }
}
