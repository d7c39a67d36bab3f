/*
 * Reads and writes the program's settings as named string values under one registry key of the
 * current user, through the shared Instance. Only GetValue and SetValue touch the registry; every
 * other method names a value and passes through them. The value names used here are therefore the
 * storage format, and renaming one loses what was saved under it. Each call opens the key and
 * closes it again, so no handle is held between calls. The date and depth formats are stored by
 * enum member name and parsed back with a default, while the KML getters hand back the raw saved
 * text for their callers to convert.
 */
using System;
using CatCommon.CommonData;
using Microsoft.Win32;

namespace CatCommon.CatRegistry
{
    /// <summary>
    /// The program's settings, kept as strings under HKEY_CURRENT_USER\Software\CatDataCollector
    /// (under Mono, in the registry files in ~/.mono/registry). Each Get...(ref string) returns
    /// whether the value is saved and, if so, sets it.
    /// </summary>
    public class CatRegistry
    {
        /// <summary>
        /// Relative to HKEY_CURRENT_USER. GetValue only opens it, and SetValue creates it on first
        /// write, so a user who has never saved a setting has no key, and every getter returns
        /// false.
        /// </summary>
        public const string KeyName = @"Software\CatDataCollector";

        /// <summary>
        /// One shared object with no fields of its own, so every caller reads and writes the same
        /// registry values.
        /// </summary>
        public static readonly CatRegistry Instance = new CatRegistry();

        /// <summary>
        /// The names of the values that the KML export reads, which the KML options save.
        /// </summary>
        public static readonly string[] KmlValueNames =
        {
            "KmlIconScale",
            "KmlIconColourNormalRed",
            "KmlIconColourNormalGreen",
            "KmlIconColourNormalBlue",
            "KmlIconColourHighlightRed",
            "KmlIconColourHighlightGreen",
            "KmlIconColourHighlightBlue",
            "KmlIconPath",
            "KmlSpecialScale",
            "KmlSpecialColourNormalRed",
            "KmlSpecialColourNormalGreen",
            "KmlSpecialColourNormalBlue",
            "KmlSpecialColourHighlightRed",
            "KmlSpecialColourHighlightGreen",
            "KmlSpecialColourHighlightBlue",
            "KmlSpecialPath",
            "KmlLabelScale",
            "KmlLabelColourOpacity",
            "KmlLabelColourNormalRed",
            "KmlLabelColourNormalGreen",
            "KmlLabelColourNormalBlue",
            "KmlLabelColourHighlightRed",
            "KmlLabelColourHighlightGreen",
            "KmlLabelColourHighlightBlue",
            "KmlDisplayLine",
            "KmlLineWidth",
            "KmlLineColourRed",
            "KmlLineColourGreen",
            "KmlLineColourBlue",
            "KmlFilterPrecision",
            "KmlFilterDataLogs",
            "KmlFilterSatellites",
            "KmlFilterSample",
            "KmlSpecialField",
            "KmlLabelFormat",
            "KmlTagFormat",
            "KmlTagHeaderColourRed",
            "KmlTagHeaderColourGreen",
            "KmlTagHeaderColourBlue",
            "KmlTagLocateDataColourRed",
            "KmlTagLocateDataColourGreen",
            "KmlTagLocateDataColourBlue",
            "KmlDataLineSonde",
            "KmlDataOperatingMode",
            "KmlDataSensitivityControl",
            "KmlDataPowerSignal",
            "KmlDataRadioSignal",
            "KmlDataGenny33Signal",
            "KmlDataGennyHFSignal",
            "KmlDataSignalStrength",
            "KmlDataDepth",
            "KmlDataRTCUpdated",
            "KmlDataDOPStatus",
            "KmlDataBatteryStatus",
            "KmlDataBladeAngle",
            "KmlDataPaddleAngle",
            "KmlDataTiltWarning",
            "KmlDataOverloadWarning",
            "KmlDataUserWarning",
            "KmlDataStrikeAlertWarning",
            "KmlDataPowerAudioIndicator",
            "KmlDataRadioAudioIndicator",
            "KmlDataGenny33AudioIndicator",
            "KmlDataGennyHFAudioIndicator"
        };

        /// <summary>
        /// Returns false and leaves value untouched when the key or the named value is missing, so
        /// a caller can preset value as its fallback. Otherwise value becomes the stored data's
        /// ToString, which turns a number stored by other means into its digits; for example, a
        /// DWORD 5 gives "5".
        /// </summary>
        internal bool GetValue(string name, ref string value)
        {
            // OpenSubKey without a writable flag opens the key read-only and returns null, rather
            // than throwing, when the key does not exist yet; the null check below relies on that.
            // The using block closes the handle on every path.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName))
            {
                // RegistryKey.GetValue returns null for a name that is not there, so a missing key
                // and a missing value both end here as null.
                object stored = key == null ? null : key.GetValue(name);
                if (stored == null)
                {
                    return false;
                }
                value = stored.ToString();
                return true;
            }
        }

        /// <summary>
        /// Writes the value as a registry string, replacing any earlier data under the same name.
        /// CreateSubKey opens the key for writing and creates it, with any missing parents, on
        /// first use.
        /// </summary>
        internal void SetValue(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// The saved date format; Format_DDMMYYYY when none is saved.
        /// </summary>
        public DateFormat GetDateFormat()
        {
            // Stored text "Format_MMDDYYYY" parses back to that member; missing or unparsable text
            // gives Format_DDMMYYYY.
            return GetFormat("DateFormat", DateFormat.Format_DDMMYYYY);
        }

        /// <summary>
        /// The .NET pattern of the saved date format, such as "dd/MM/yyyy".
        /// </summary>
        public bool GetDateFormat(ref string pattern)
        {
            string name = string.Empty;
            // The saved text is read only to learn whether anything is saved; the pattern itself
            // comes from GetDateFormat(), which applies the default.
            bool found = GetValue("DateFormat", ref name);
            // The pattern is set even when found is false. With nothing saved, the call returns
            // false with "dd/MM/yyyy"; saved text that does not parse returns true with that same
            // default pattern.
            pattern = Date.Pattern(GetDateFormat());
            return found;
        }

        public void SetDateFormat(DateFormat format)
        {
            // Stores the member name, e.g. "Format_YYYYMMDD", which is the form GetFormat parses
            // back.
            SetValue("DateFormat", format.ToString());
        }

        /// <summary>
        /// The saved depth format; Format_Metric when none is saved.
        /// </summary>
        public DepthFormat GetDepthFormat()
        {
            // Works as for dates: "Format_Imperial" reads back as that member, and anything
            // missing or unparsable as Format_Metric.
            return GetFormat("DepthFormat", DepthFormat.Format_Metric);
        }

        /// <summary>
        /// The format saved by its name under the value name, or the default.
        /// </summary>
        private T GetFormat<T>(string name, T defaultFormat) where T : struct
        {
            string text = string.Empty;
            T format;
            // The && runs TryParse only when a value was found. Enum.TryParse here is case
            // sensitive and also accepts a number, so "1" gives the member with value 1, while
            // "format_metric" falls back to the default.
            return GetValue(name, ref text) && Enum.TryParse(text, out format) ? format : defaultFormat;
        }

        public void SetDepthFormat(DepthFormat format)
        {
            // Stored by member name so that GetDepthFormat can parse it back.
            SetValue("DepthFormat", format.ToString());
        }

        /// <summary>
        /// The folder that holds the units' logging files.
        /// </summary>
        public bool GetDataFolder(ref string folder) { return GetValue("DataFolder", ref folder); }

        /// <summary>
        /// Stored exactly as given; nothing here checks that the folder exists.
        /// </summary>
        public void SetDataFolder(string folder) { SetValue("DataFolder", folder); }

        /// <summary>
        /// The display name of the time zone in which dates and times are shown.
        /// </summary>
        public bool GetTimeZone(ref string displayName) { return GetValue("TimeZone", ref displayName); }

        /// <summary>
        /// Stored exactly as given; nothing here matches it against the system's time zones.
        /// </summary>
        public void SetTimeZone(string displayName) { SetValue("TimeZone", displayName); }

        /// <summary>
        /// Each KML getter reads the value of the same name in KmlValueNames, returning false and
        /// leaving value unchanged when nothing is saved. The string in each getter must match its
        /// entry in that list, because the options form saves under the list's names and these
        /// getters read under their own.
        /// </summary>
        public bool GetKmlIconScale(ref string value) { return GetValue("KmlIconScale", ref value); }
        public bool GetKmlIconColourNormalRed(ref string value) { return GetValue("KmlIconColourNormalRed", ref value); }
        public bool GetKmlIconColourNormalGreen(ref string value) { return GetValue("KmlIconColourNormalGreen", ref value); }
        public bool GetKmlIconColourNormalBlue(ref string value) { return GetValue("KmlIconColourNormalBlue", ref value); }
        public bool GetKmlIconColourHighlightRed(ref string value) { return GetValue("KmlIconColourHighlightRed", ref value); }
        public bool GetKmlIconColourHighlightGreen(ref string value) { return GetValue("KmlIconColourHighlightGreen", ref value); }
        public bool GetKmlIconColourHighlightBlue(ref string value) { return GetValue("KmlIconColourHighlightBlue", ref value); }
        public bool GetKmlIconPath(ref string value) { return GetValue("KmlIconPath", ref value); }
        /// <summary>
        /// Scales are stored as whole tenths, so "15" stands for 1.5, as the options form's prompt
        /// tells the user.
        /// </summary>
        public bool GetKmlSpecialScale(ref string value) { return GetValue("KmlSpecialScale", ref value); }
        public bool GetKmlSpecialColourNormalRed(ref string value) { return GetValue("KmlSpecialColourNormalRed", ref value); }
        public bool GetKmlSpecialColourNormalGreen(ref string value) { return GetValue("KmlSpecialColourNormalGreen", ref value); }
        public bool GetKmlSpecialColourNormalBlue(ref string value) { return GetValue("KmlSpecialColourNormalBlue", ref value); }
        public bool GetKmlSpecialColourHighlightRed(ref string value) { return GetValue("KmlSpecialColourHighlightRed", ref value); }
        public bool GetKmlSpecialColourHighlightGreen(ref string value) { return GetValue("KmlSpecialColourHighlightGreen", ref value); }
        public bool GetKmlSpecialColourHighlightBlue(ref string value) { return GetValue("KmlSpecialColourHighlightBlue", ref value); }
        public bool GetKmlSpecialPath(ref string value) { return GetValue("KmlSpecialPath", ref value); }
        public bool GetKmlLabelScale(ref string value) { return GetValue("KmlLabelScale", ref value); }
        /// <summary>
        /// Opacity is stored like the colour channels, as a number the options form limits to 0 to
        /// 255.
        /// </summary>
        public bool GetKmlLabelColourOpacity(ref string value) { return GetValue("KmlLabelColourOpacity", ref value); }
        public bool GetKmlLabelColourNormalRed(ref string value) { return GetValue("KmlLabelColourNormalRed", ref value); }
        public bool GetKmlLabelColourNormalGreen(ref string value) { return GetValue("KmlLabelColourNormalGreen", ref value); }
        public bool GetKmlLabelColourNormalBlue(ref string value) { return GetValue("KmlLabelColourNormalBlue", ref value); }
        public bool GetKmlLabelColourHighlightRed(ref string value) { return GetValue("KmlLabelColourHighlightRed", ref value); }
        public bool GetKmlLabelColourHighlightGreen(ref string value) { return GetValue("KmlLabelColourHighlightGreen", ref value); }
        public bool GetKmlLabelColourHighlightBlue(ref string value) { return GetValue("KmlLabelColourHighlightBlue", ref value); }
        public bool GetKmlDisplayLine(ref string value) { return GetValue("KmlDisplayLine", ref value); }
        public bool GetKmlLineWidth(ref string value) { return GetValue("KmlLineWidth", ref value); }
        public bool GetKmlLineColourRed(ref string value) { return GetValue("KmlLineColourRed", ref value); }
        public bool GetKmlLineColourGreen(ref string value) { return GetValue("KmlLineColourGreen", ref value); }
        public bool GetKmlLineColourBlue(ref string value) { return GetValue("KmlLineColourBlue", ref value); }
        public bool GetKmlFilterPrecision(ref string value) { return GetValue("KmlFilterPrecision", ref value); }
        public bool GetKmlFilterDataLogs(ref string value) { return GetValue("KmlFilterDataLogs", ref value); }
        public bool GetKmlFilterSatellites(ref string value) { return GetValue("KmlFilterSatellites", ref value); }
        /// <summary>
        /// Kept as text; the options form accepts only whole numbers of at least 1 for it.
        /// </summary>
        public bool GetKmlFilterSample(ref string value) { return GetValue("KmlFilterSample", ref value); }
        public bool GetKmlSpecialField(ref string value) { return GetValue("KmlSpecialField", ref value); }
        public bool GetKmlLabelFormat(ref string value) { return GetValue("KmlLabelFormat", ref value); }
        public bool GetKmlTagFormat(ref string value) { return GetValue("KmlTagFormat", ref value); }
        public bool GetKmlTagHeaderColourRed(ref string value) { return GetValue("KmlTagHeaderColourRed", ref value); }
        public bool GetKmlTagHeaderColourGreen(ref string value) { return GetValue("KmlTagHeaderColourGreen", ref value); }
        public bool GetKmlTagHeaderColourBlue(ref string value) { return GetValue("KmlTagHeaderColourBlue", ref value); }
        public bool GetKmlTagLocateDataColourRed(ref string value) { return GetValue("KmlTagLocateDataColourRed", ref value); }
        public bool GetKmlTagLocateDataColourGreen(ref string value) { return GetValue("KmlTagLocateDataColourGreen", ref value); }
        public bool GetKmlTagLocateDataColourBlue(ref string value) { return GetValue("KmlTagLocateDataColourBlue", ref value); }
        /// <summary>
        /// This and the following KmlData values hold the text "True" or "False" as the options
        /// form saves it; no conversion to bool happens here.
        /// </summary>
        public bool GetKmlDataLineSonde(ref string value) { return GetValue("KmlDataLineSonde", ref value); }
        public bool GetKmlDataOperatingMode(ref string value) { return GetValue("KmlDataOperatingMode", ref value); }
        public bool GetKmlDataSensitivityControl(ref string value) { return GetValue("KmlDataSensitivityControl", ref value); }
        public bool GetKmlDataPowerSignal(ref string value) { return GetValue("KmlDataPowerSignal", ref value); }
        public bool GetKmlDataRadioSignal(ref string value) { return GetValue("KmlDataRadioSignal", ref value); }
        public bool GetKmlDataGenny33Signal(ref string value) { return GetValue("KmlDataGenny33Signal", ref value); }
        public bool GetKmlDataGennyHFSignal(ref string value) { return GetValue("KmlDataGennyHFSignal", ref value); }
        public bool GetKmlDataSignalStrength(ref string value) { return GetValue("KmlDataSignalStrength", ref value); }
        public bool GetKmlDataDepth(ref string value) { return GetValue("KmlDataDepth", ref value); }
        public bool GetKmlDataRTCUpdated(ref string value) { return GetValue("KmlDataRTCUpdated", ref value); }
        public bool GetKmlDataDOPStatus(ref string value) { return GetValue("KmlDataDOPStatus", ref value); }
        public bool GetKmlDataBatteryStatus(ref string value) { return GetValue("KmlDataBatteryStatus", ref value); }
        public bool GetKmlDataBladeAngle(ref string value) { return GetValue("KmlDataBladeAngle", ref value); }
        public bool GetKmlDataPaddleAngle(ref string value) { return GetValue("KmlDataPaddleAngle", ref value); }
        public bool GetKmlDataTiltWarning(ref string value) { return GetValue("KmlDataTiltWarning", ref value); }
        public bool GetKmlDataOverloadWarning(ref string value) { return GetValue("KmlDataOverloadWarning", ref value); }
        public bool GetKmlDataUserWarning(ref string value) { return GetValue("KmlDataUserWarning", ref value); }
        public bool GetKmlDataStrikeAlertWarning(ref string value) { return GetValue("KmlDataStrikeAlertWarning", ref value); }
        public bool GetKmlDataPowerAudioIndicator(ref string value) { return GetValue("KmlDataPowerAudioIndicator", ref value); }
        public bool GetKmlDataRadioAudioIndicator(ref string value) { return GetValue("KmlDataRadioAudioIndicator", ref value); }
        public bool GetKmlDataGenny33AudioIndicator(ref string value) { return GetValue("KmlDataGenny33AudioIndicator", ref value); }
        /// <summary>
        /// Like the others, it returns the raw text; a value saved by some other means than the
        /// options form is passed on unchecked.
        /// </summary>
        public bool GetKmlDataGennyHFAudioIndicator(ref string value) { return GetValue("KmlDataGennyHFAudioIndicator", ref value); }
    }
}
