using System;
using System.IO;
using System.Windows.Forms;
using CatCommon.CommonData;
using Microsoft.Win32;

namespace CatCommon.Utilities
{
    public static class Utilities
    {
        /// <summary>
        /// The UTC date and time in the time zone. An invalid date is given back invalid, with the
        /// time unchanged.
        /// </summary>
        public static void ConvertUTCtoTZ(Date utcDate, Time utcTime, TimeZoneInfo timeZone, ref Date date, ref Time time)
        {
            Convert(utcDate, utcTime, dateTime => TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc), timeZone), ref date, ref time);
        }

        /// <summary>
        /// The date and time of the time zone in UTC. An invalid date is given back invalid, with
        /// the time unchanged.
        /// </summary>
        public static void ConvertTZtoUTC(Date date, Time time, TimeZoneInfo timeZone, ref Date utcDate, ref Time utcTime)
        {
            Convert(date, time, dateTime => TimeZoneInfo.ConvertTimeToUtc(dateTime, timeZone), ref utcDate, ref utcTime);
        }

        private static void Convert(Date date, Time time, Func<DateTime, DateTime> convert, ref Date convertedDate, ref Time convertedTime)
        {
            if (!date.IsValid() || !time.IsValid())
            {
                convertedDate = new Date(date.Day, date.Month, date.Year);
                convertedTime = new Time(time.Hour, time.Minute, time.Second);
                return;
            }
            DateTime converted = convert(new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second, DateTimeKind.Unspecified));
            convertedDate = new Date((byte)converted.Day, (byte)converted.Month, (short)converted.Year);
            convertedTime = new Time((byte)converted.Hour, (byte)converted.Minute, (byte)converted.Second);
        }

        /// <summary>
        /// The program that the file associations (HKEY_CLASSES_ROOT) open the file's extension
        /// with; empty when there is none.
        /// </summary>
        public static string FindExecutable(string file)
        {
            string extension = Path.GetExtension(file);
            if (string.IsNullOrEmpty(extension))
            {
                return string.Empty;
            }
            string command;
            using (RegistryKey extensionKey = Registry.ClassesRoot.OpenSubKey(extension))
            {
                string progId = extensionKey == null ? null : extensionKey.GetValue(string.Empty) as string;
                if (string.IsNullOrEmpty(progId))
                {
                    return string.Empty;
                }
                using (RegistryKey commandKey = Registry.ClassesRoot.OpenSubKey(progId + @"\shell\open\command"))
                {
                    command = commandKey == null ? null : commandKey.GetValue(string.Empty) as string;
                }
            }
            if (string.IsNullOrEmpty(command))
            {
                return string.Empty;
            }
            command = command.Trim();
            if (command.StartsWith("\""))
            {
                int end = command.IndexOf('"', 1);
                return end > 0 ? command.Substring(1, end - 1) : command.Substring(1);
            }
            int space = command.IndexOf(' ');
            return space > 0 ? command.Substring(0, space) : command;
        }

        /// <summary>
        /// Shows the topic of the program's help file, CatDataCollector.chm beside the program.
        /// </summary>
        public static void LaunchHelp(string topic)
        {
            string helpFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CatDataCollector.chm");
            Help.ShowHelp(null, helpFile, HelpNavigator.Topic, topic + ".htm");
        }
    }
}
