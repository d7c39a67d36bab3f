using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace CatCommon.CommonData
{
    /// <summary>
    /// The orders in which a date is written; each writes two-digit day and month, a four-digit
    /// year and '/' between them.
    /// </summary>
    public enum DateFormat
    {
        Format_DDMMYYYY,
        Format_MMDDYYYY,
        Format_YYYYMMDD
    }

    /// <summary>
    /// A calendar date as the units log it. The default date (0/0/0) is not valid.
    /// </summary>
    public class Date
    {
        public byte Day { get; set; }
        public byte Month { get; set; }
        public short Year { get; set; }

        public Date()
        {
        }

        public Date(byte day, byte month, short year)
        {
            Day = day;
            Month = month;
            Year = year;
        }

        /// <summary>
        /// The .NET date pattern that writes and reads the format, such as "dd/MM/yyyy".
        /// </summary>
        public static string Pattern(DateFormat format)
        {
            switch (format)
            {
                case DateFormat.Format_MMDDYYYY:
                    return "MM/dd/yyyy";
                case DateFormat.Format_YYYYMMDD:
                    return "yyyy/MM/dd";
                default:
                    return "dd/MM/yyyy";
            }
        }

        public bool IsValid()
        {
            return Year >= 1 && Year <= 9999 && Month >= 1 && Month <= 12 && Day >= 1 &&
                Day <= DateTime.DaysInMonth(Year, Month);
        }

        /// <summary>
        /// Reads the first three numbers of the text in the format's order; anything after them,
        /// such as a time, is ignored. Returns whether the result is a valid date.
        /// </summary>
        public bool ConvertStringToDate(string text, DateFormat format)
        {
            MatchCollection numbers = Regex.Matches(text ?? string.Empty, "[0-9]+");
            if (numbers.Count < 3)
            {
                Day = 0;
                Month = 0;
                Year = 0;
                return false;
            }
            int first = int.Parse(numbers[0].Value, CultureInfo.InvariantCulture);
            int second = int.Parse(numbers[1].Value, CultureInfo.InvariantCulture);
            int third = int.Parse(numbers[2].Value, CultureInfo.InvariantCulture);
            switch (format)
            {
                case DateFormat.Format_MMDDYYYY:
                    Set(second, first, third);
                    break;
                case DateFormat.Format_YYYYMMDD:
                    Set(third, second, first);
                    break;
                default:
                    Set(first, second, third);
                    break;
            }
            return IsValid();
        }

        private void Set(int day, int month, int year)
        {
            Day = (byte)Math.Min(day, byte.MaxValue);
            Month = (byte)Math.Min(month, byte.MaxValue);
            Year = (short)Math.Min(year, short.MaxValue);
        }

        /// <summary>
        /// The date in the format, or an empty string when the date is not valid.
        /// </summary>
        public string ConvertDateToString(DateFormat format)
        {
            if (!IsValid())
            {
                return string.Empty;
            }
            return new DateTime(Year, Month, Day).ToString(Pattern(format), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A time of day as the units log it.
    /// </summary>
    public class Time
    {
        public byte Hour { get; set; }
        public byte Minute { get; set; }
        public byte Second { get; set; }

        public Time()
        {
        }

        public Time(byte hour, byte minute, byte second)
        {
            Hour = hour;
            Minute = minute;
            Second = second;
        }

        public bool IsValid()
        {
            return Hour < 24 && Minute < 60 && Second < 60;
        }

        /// <summary>
        /// The time as hh:mm:ss on the 24-hour clock.
        /// </summary>
        public string AsString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", Hour, Minute, Second);
        }
    }
}
