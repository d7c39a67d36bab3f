using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CatCommon.CommonData;

namespace CatCommon.CatLoggingData
{
    /// <summary>
    /// The type of a logged record, shown in the grid by its name.
    /// </summary>
    public enum eGpsFix
    {
        Invalid,
        Normal,
        MPT,
        Boot,
        AUG,
        Binary,
        AugBin,
        BootBin,
        AugTN,
        Reference,
        PlantNumber
    }

    public enum eGeoidUnits
    {
        Metres,
        Feet
    }

    public enum eTimeReference
    {
        UTC,
        Local
    }

    /// <summary>
    /// The texts that the user gives a record: reference (description), plant number and free text.
    /// </summary>
    public class UserData
    {
        public string Description = string.Empty;
        public string PlantNumber = string.Empty;
        public string FreeText = string.Empty;
    }

    /// <summary>
    /// What the locator measured; the RTC date and time are UTC.
    /// </summary>
    public class LocatorData
    {
        public Date DateRTC = new Date();
        public Time TimeRTC = new Time();
        public string RTCUpdated = string.Empty;
        /// <summary>
        /// Millimetres, or one of the marker values 0x0000, 0xFFFF, 0xFFFC to 0xFFFE and 0x4E1F.
        /// </summary>
        public ushort Depth;
        /// <summary>
        /// Signals as fractions of full scale (0 to 1).
        /// </summary>
        public double SignalStrength;
        public double PowerSignal;
        public double RadioSignal;
        public double Genny33Signal;
        public double GennyHFSignal;
        public double SensitivityControl;
        public string OperatingMode = string.Empty;
        public string LineSondeDepth = string.Empty;
        public string UserStrikeAlert = string.Empty;
        public string SwingWarningRaised = string.Empty;
        public string StrikeAlertWarningRaised = string.Empty;
        public string BatteryStatus = string.Empty;
        public string DOPStatus = string.Empty;
        public string OverloadWarning = string.Empty;
        public string BladeAngle = string.Empty;
        public string PaddleAngle = string.Empty;
        public string PowerAudioIndicator = string.Empty;
        public string RadioAudioIndicator = string.Empty;
        public string Genny33AudioIndicator = string.Empty;
        public string GennyHFAudioIndicator = string.Empty;
        public uint Register1;
        public uint Register2;
        public uint Register3;
        public uint Register4;
    }

    /// <summary>
    /// The GPS fix logged with the record (a GGA sentence's fields and the UTC date).
    /// </summary>
    public class GpsData
    {
        public byte Day;
        public byte Month;
        public int Year;
        public double UTC;
        public double HorizontalDilution;
        public double Altitude;
        public double GeoID;
        public string DGPSTime = string.Empty;
        public string DGPSID = string.Empty;
        public int GeoIDUnits;
        public int GPSFix;
        public int NumberSatellites;
        public uint AltitudeUnits;
        public double Latitude;
        public double Longitude;
        public int TimeReference;
        public double Heading;
        public double GroundSpeed;
    }

    /// <summary>
    /// One record of a unit's logging file.
    /// </summary>
    public class UnitLoggingData
    {
        public int Schema;
        public UserData UserData = new UserData();
        public LocatorData LocatorData = new LocatorData();
        public GpsData GpsData = new GpsData();
    }

    /// <summary>
    /// One unit's logging file: LOG followed by the unit's serial number without its dash
    /// ("LOG12345678.xml" for unit 12-345678), in the data folder, holding the records as the
    /// XML that XmlSerializer writes for this class.
    /// </summary>
    [XmlRoot("LoggingData")]
    public class CatLoggingData
    {
        private const string FilePrefix = "LOG";
        private const string FileExtension = ".xml";

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(CatLoggingData));

        [XmlElement("Record")]
        public List<UnitLoggingData> UnitLoggingData = new List<UnitLoggingData>();

        private static string DataFolder()
        {
            string folder = string.Empty;
            CatRegistry.CatRegistry.Instance.GetDataFolder(ref folder);
            return folder;
        }

        /// <summary>
        /// The logging files in the data folder, by name; none when the folder is not set or
        /// does not exist.
        /// </summary>
        public string[] SerialNumberFiles()
        {
            string folder = DataFolder();
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return new string[0];
            }
            string[] files = Directory.GetFiles(folder, FilePrefix + "*" + FileExtension);
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        /// <summary>
        /// The path of the unit's logging file, from its serial number as the grid shows it.
        /// </summary>
        public static string FileName(string serialNumber)
        {
            return Path.Combine(DataFolder(), FilePrefix + serialNumber.Replace("-", string.Empty) + FileExtension);
        }

        public static void Read(string path, ref CatLoggingData data)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                data = (CatLoggingData)serializer.Deserialize(stream);
            }
        }

        public void Write(string path)
        {
            using (FileStream stream = File.Create(path))
            {
                serializer.Serialize(stream, this);
            }
        }

        /// <summary>
        /// Gives the texts to the records whose UTC RTC date and time (hh:mm:ss) are in the list.
        /// </summary>
        public void UpdateLogReference(List<Tuple<Date, string>> dateTimes, string reference, string plantNumber, string freeText)
        {
            foreach (UnitLoggingData record in UnitLoggingData)
            {
                Date date = record.LocatorData.DateRTC;
                string time = record.LocatorData.TimeRTC.AsString();
                if (dateTimes.Any(dateTime => dateTime.Item1.Day == date.Day && dateTime.Item1.Month == date.Month &&
                    dateTime.Item1.Year == date.Year && dateTime.Item2 == time))
                {
                    record.UserData.Description = reference;
                    record.UserData.PlantNumber = plantNumber;
                    record.UserData.FreeText = freeText;
                }
            }
        }
    }

    /// <summary>
    /// The logging file that was read last.
    /// </summary>
    public class CatData
    {
        public static readonly CatData Instance = new CatData();

        public CatLoggingData LoggingData = new CatLoggingData();

        public void ReadLoggingFile(string path)
        {
            CatLoggingData.Read(path, ref LoggingData);
        }
    }
}
