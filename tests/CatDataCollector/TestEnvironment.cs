using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CatCommon.CatLoggingData;
using CatCommon.CommonData;
using Microsoft.Win32;

// The program's settings and records are one per process, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.CatDataCollector
{
    /// <summary>
    /// Resets the program's registry values and settings files, which Tests.runsettings keeps in
    /// TestHome in the test output folder, and writes logging files for the tests.
    /// </summary>
    public static class TestEnvironment
    {
        public static readonly string Folder = Path.GetFullPath("TestHome");

        /// <summary>
        /// Starts a test with no saved settings and an empty data folder, which it returns.
        /// </summary>
        public static string Reset()
        {
            Registry.CurrentUser.DeleteSubKeyTree(CatCommon.CatRegistry.CatRegistry.KeyName, false);
            string config = Path.Combine(Folder, "config");
            if (Directory.Exists(config))
            {
                Directory.Delete(config, true);
            }
            string data = Path.Combine(Folder, "data");
            if (Directory.Exists(data))
            {
                Directory.Delete(data, true);
            }
            Directory.CreateDirectory(data);
            CatCommon.CatRegistry.CatRegistry.Instance.SetDataFolder(data);
            return data;
        }

        /// <summary>
        /// A record logged at the UTC date and time, with the depth and the record type.
        /// </summary>
        public static UnitLoggingData Record(int day, int month, int year, int hour, int minute, int second, ushort depth, eGpsFix type = eGpsFix.Normal)
        {
            UnitLoggingData record = new UnitLoggingData();
            record.LocatorData.DateRTC = new Date((byte)day, (byte)month, (short)year);
            record.LocatorData.TimeRTC = new Time((byte)hour, (byte)minute, (byte)second);
            record.LocatorData.Depth = depth;
            record.GpsData.Day = (byte)day;
            record.GpsData.Month = (byte)month;
            record.GpsData.Year = year;
            record.GpsData.GPSFix = (int)type;
            record.GpsData.NumberSatellites = 8;
            record.GpsData.HorizontalDilution = 1.5;
            record.GpsData.Latitude = 51.5 + minute / 1000.0;
            record.GpsData.Longitude = -0.12;
            record.GpsData.Altitude = 12;
            return record;
        }

        /// <summary>
        /// The main window's private field of the name, as the tests reach its controls and state.
        /// </summary>
        public static FieldInfo Field(string name)
        {
            return typeof(global::CatDataCollector.CatDataForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        /// <summary>
        /// Writes the unit's logging file into the data folder.
        /// </summary>
        public static void WriteUnit(string serialNumber, params UnitLoggingData[] records)
        {
            CatLoggingData data = new CatLoggingData();
            data.UnitLoggingData.AddRange(records);
            data.Write(CatLoggingData.FileName(serialNumber));
        }
    }
}
