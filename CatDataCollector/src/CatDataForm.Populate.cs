/*
 * Rebuilds the shared singleton data table from an empty state with a fixed set of columns, then
 * fills it from the logging files the logging data lists. It keeps only entries whose RTC date is
 * one of the dates selected for that file's serial number. Each row joins locator readings, shown
 * in the user's date, depth and time zone settings, with GPS fields written as fixed-precision
 * strings. A wait form shows progress for each file and every tenth entry, and reading stops once
 * a running count reaches 200000. The field selection is then applied and the row and column
 * counts are stored on the singleton, while any exception goes to the exception log instead of
 * being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

using CatCommon.CatLoggingData;
using CatCommon.CatRegistry;
using CatCommon.CommonData;
using CatCommon.LanguageData;
using CatCommon.SelectionData;
using CatCommon.Utilities;
using CatCommon.ExceptionLog;
using CatDataCollector.CatDataTable;
using System.Windows.Forms;

namespace CatDataCollector
{
    public partial class CatDataForm : Form
    {
        /// <summary>
        /// Fills CatDataTable.Instance.mDataTable for the current selections. It works in place on
        /// the shared table, so whatever bound to that table sees the rebuilt schema and rows. It
        /// reads nothing from its caller; its inputs come from the registry, the selection data and
        /// the logging files.
        /// </summary>
        public void PopulateDataGrid()
        {
            // One try block covers the whole load, so an error in any file or row ends the load.
            // The table keeps whatever rows were added before the error.
            try
            {
                // The date and depth formats are read once here and used for every row below.
                DateFormat lDateFormat = CatRegistry.Instance.GetDateFormat();
                DepthFormat lDepthFormat = CatRegistry.Instance.GetDepthFormat();

                // Create columns
                CatDataTable.CatDataTable.Instance.mDataTable.Clear();
                // Rows were cleared just above, and now every column is removed. The Columns.Add
                // calls below can then reuse the same names on every call without clashing with
                // the previous schema.
                CatDataTable.CatDataTable.Instance.mDataTable.Columns.Clear();
                // The default view's sort is reset, so the rebuilt table starts unsorted.
                CatDataTable.CatDataTable.Instance.mDataTable.DefaultView.Sort = string.Empty;

                // The order of these Add calls sets the table's column order. Each returned
                // DataColumn is kept so rows can be indexed by column object rather than by name.
                DataColumn lFileCol                        = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnSerialNumber,             System.Type.GetType("System.String"));
                DataColumn lSchemaCol                      = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnSchema,               System.Type.GetType("System.String"));
                DataColumn lDescriptionCol                 = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnDescription,          System.Type.GetType("System.String"));
                DataColumn lPlantNumCol                    = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnPlantNumber,          System.Type.GetType("System.String"));
                DataColumn lFreeTextCol                    = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnFreeText,             System.Type.GetType("System.String"));
                // This is the only column typed as DateTime. The formatted date string assigned to
                // it later is converted on assignment, and a string that can't be converted throws
                // and ends the load through the catch below.
                DataColumn lRTCDateCol                     = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnRtcDate,              System.Type.GetType("System.DateTime"));
                DataColumn lRTCTimeCol                     = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnRtcTime,              System.Type.GetType("System.String"));
                DataColumn lRTCUpdatedCol                  = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnRtcUpdated,           System.Type.GetType("System.String"));
                DataColumn lDepthCol                       = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnDepth,                System.Type.GetType("System.String"));
                DataColumn lSignalNormalizedCol            = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnSignalStrength,     System.Type.GetType("System.String"));
                DataColumn lPowerSignalNormalizedCol       = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnPowerSignal,     System.Type.GetType("System.String"));
                DataColumn lRadioSignalNormalizedCol       = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnRadioSignal,     System.Type.GetType("System.String"));
                DataColumn lGenny33SignalNormalizedCol     = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnGenny33Signal,     System.Type.GetType("System.String"));
                DataColumn lGennyHFSignalNormalizedCol     = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnGennyHFSignal,     System.Type.GetType("System.String"));
                DataColumn lSensitivityControlNormalizedCol = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnSensitivityControl,     System.Type.GetType("System.String"));
                DataColumn lModeCol                        = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnOperatingMode,                 System.Type.GetType("System.String"));
                DataColumn lLineSondeDepthCol              = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnLineSonde,       System.Type.GetType("System.String"));
                DataColumn lUserStrikeAlertCol             = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnUserWarning,      System.Type.GetType("System.String"));
                DataColumn lSwingWarningCol                = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnTiltWarning,         System.Type.GetType("System.String"));
                DataColumn lStrikeAlertWarningCol          = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnStrikeAlertWarning,   System.Type.GetType("System.String"));
                DataColumn lBatteryStatusCol               = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnBatteryStatus,        System.Type.GetType("System.String"));
                DataColumn lDOPStatusCol                   = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnDopStatus,            System.Type.GetType("System.String"));
                DataColumn lOverloadCol                    = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnOverloadWarning,             System.Type.GetType("System.String"));
                DataColumn lBladeAngleCol                  = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnBladeAngle,           System.Type.GetType("System.String"));
                DataColumn lPaddleAngleCol                 = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnPaddleAngle,          System.Type.GetType("System.String"));
                DataColumn lPowerAudioIndicatorCol         = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnPowerAudioIndicator,  System.Type.GetType("System.String"));
                DataColumn lRadioAudioIndicatorCol         = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnRadioAudioIndicator,  System.Type.GetType("System.String"));
                DataColumn lGenny33AudioIndicatorCol       = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnGenny33AudioIndicator,  System.Type.GetType("System.String"));
                DataColumn lGennyHFAudioIndicatorCol       = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnGennyHFAudioIndicator,  System.Type.GetType("System.String"));
                DataColumn lReg1Col                        = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnRegister1,                 System.Type.GetType("System.String"));
                DataColumn lReg2Col                        = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnRegister2,                 System.Type.GetType("System.String"));
                DataColumn lReg3Col                        = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnRegister3,                 System.Type.GetType("System.String"));
                DataColumn lReg4Col                        = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnRegister4,                 System.Type.GetType("System.String"));
                DataColumn lUTCDateCol                     = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnUtcDate,              System.Type.GetType("System.String"));
                DataColumn lUTCTimeCol                     = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnUtcTime,              System.Type.GetType("System.String"));
                DataColumn lHorizontalDilutionCol          = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(precisionColumnName,   System.Type.GetType("System.String"));
                DataColumn lAltitudeCol                    = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(altitudeColumnName,             System.Type.GetType("System.String"));
                DataColumn lGeoIDCol                       = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnGeoId,                System.Type.GetType("System.String"));
                DataColumn lDGPSTimeCol                    = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnDgpsTime,             System.Type.GetType("System.String"));
                DataColumn lDGPSIDCol                      = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnDgpsId,               System.Type.GetType("System.String"));
                DataColumn lGeoIDUnitsCol                  = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnGeoIdUnits,           System.Type.GetType("System.String"));
                DataColumn lFixCol                         = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(recordTypeColumnName,                  System.Type.GetType("System.String"));
                DataColumn lSatellitesCol                  = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(satellitesColumnName,           System.Type.GetType("System.String"));
                DataColumn lAltitudeUnitsCol               = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnAltitudeUnits,        System.Type.GetType("System.String"));
                DataColumn lLatitudeCol                    = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(latitudeColumnName,             System.Type.GetType("System.String"));
                DataColumn lLongitudeCol                   = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(longitudeColumnName,            System.Type.GetType("System.String"));
                DataColumn lTimeReferenceCol               = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnTimeReference,        System.Type.GetType("System.String"));
                DataColumn lHeadingCol                     = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(speedColumnName,              System.Type.GetType("System.String"));
                DataColumn lGroundSpeedCol                 = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Add(ColumnGroundSpeed,          System.Type.GetType("System.String"));

                // The localized texts for special depth codes are looked up once, before any file
                // is read, rather than once per row.
                String lDepthBuriedTooDeep                 = LanguageData.Instance.GetTagFromName("LOC_DEPTH_BURIED_TOO_DEEP", "Buried Too Deep");
                String lDepthUnderwaterTooDeep             = LanguageData.Instance.GetTagFromName("LOC_DEPTH_UNDERWATER_TOO_DEEP", "Underwater Too Deep");
                String lDepthOutsideOperatingRange         = LanguageData.Instance.GetTagFromName("LOC_DEPTH_OUTSIDE_OPERATING_RANGE", "Outside Operating Range");
                String lDepthMarkerPartiallyBuried         = LanguageData.Instance.GetTagFromName("LOC_DEPTH_MARKER_PARTIALLY_BURIED", "Marker Partially buried");
                String lDepthPoorlyLocatedMarker           = LanguageData.Instance.GetTagFromName("LOC_DEPTH_POORLY_LOCATED_MARKER", "Poorly Located Marker");

                string lTimeZonesCustom = string.Empty;
                // GetTimeZone writes the stored time zone display name into lTimeZonesCustom
                // through the ref argument.
                bool lTZCustom = CatRegistry.Instance.GetTimeZone(ref lTimeZonesCustom);
                // The local zone is the default. It stays in use when the stored name is empty or
                // matches no system zone.
                TimeZoneInfo lTargetTimeZone = TimeZoneInfo.Local;
                // The stored name must equal a system zone's DisplayName exactly, including case,
                // for that zone to be chosen. The first match wins.
                foreach (TimeZoneInfo lTZ in TimeZoneInfo.GetSystemTimeZones())
                {
                    if (string.Compare(lTimeZonesCustom, lTZ.DisplayName) == 0)
                    {
                        lTargetTimeZone = lTZ;
                        break;
                    }
                }

                List<Selection> Selections = new List<Selection>();
                // Each Selection pairs a serial number with the dates chosen for it. These lists
                // decide which files are read and which entries become rows.
                SelectionData.Read(ref Selections);

                string lString = string.Empty;
                // Each entry is a file path. The serial number is recovered from the file name
                // further down.
                String[] lLoggingLocatorFiles = CatData.Instance.LoggingData.SerialNumberFiles();
                int lFileIndex = 0;
                // The file count is used only in the progress text.
                int lFileCount = lLoggingLocatorFiles.GetLength(0);
                // This count runs across all files and is never reset per file, so the 200000
                // limit applies to the whole load. It counts every entry visited, not only the
                // rows added.
                int lRowCount = 0;

                foreach (string lLoggingLocatorFile in lLoggingLocatorFiles)
                {
                    // The index is one-based, so the progress text reads "File 1 of N" for the
                    // first file.
                    ++lFileIndex;

                    // Extract the serial number from the file name.
                    string lFileName = Path.GetFileNameWithoutExtension(lLoggingLocatorFile);
                    // The first three characters of the name are skipped, the next two form the
                    // prefix, and the rest follows after a hyphen. For example, "ABC12345678"
                    // gives "12-345678". A name shorter than five characters makes Substring
                    // throw, which ends the load.
                    string lSerialNumber = lFileName.Substring(3, 2) + "-" + lFileName.Substring(5, lFileName.Length - 5);
                    lString = string.Format("Reading file: {0}, File {1} of {2}", lSerialNumber, lFileIndex, lFileCount);
                    // The wait form is updated before the file is read, so the user sees which
                    // file is being loaded.
                    waitForm.SetText(lString);

                    // Find us the dates being logged.
                    Selection lSelection = Selections.Find(Id => Id.SerialNumber == lSerialNumber);
                    // A file whose serial number has no selection is skipped before it is read, so
                    // unselected units cost no file I/O.
                    if (lSelection == null)
                    {
                        continue;
                    }

                    // The loop below reads its entries from CatData.Instance.LoggingData, so this
                    // call must come before it for each file.
                    CatData.Instance.ReadLoggingFile(lLoggingLocatorFile);

                    // The row index restarts for each file and is used only for the progress text
                    // and its update interval.
                    int lRowIndex = 0;
                    int lNumRows = CatData.Instance.LoggingData.UnitLoggingData.Count;

                    foreach (UnitLoggingData lUnitLog in CatData.Instance.LoggingData.UnitLoggingData)
                    {
                        // The index goes up for every entry, including null or filtered ones, so
                        // the progress text matches the position in the file.
                        ++lRowIndex;

                        // Prevent too many rows from being loaded.
                        ++lRowCount;

                        // Progress is refreshed only on entries 10, 20, 30 and so on, which limits
                        // how often the wait form is updated. A file with fewer than ten entries
                        // shows no per-row progress.
                        if (lRowIndex % 10 == 0)
                        {
                            lString = string.Format("Processing file: {0}, File {1} of {2}, Row {3} of {4}", lSerialNumber, lFileIndex, lFileCount, lRowIndex, lNumRows);
                            waitForm.SetText(lString);
                        }

                        // A null entry adds no row, but it has already been counted toward the
                        // limit above.
                        if (lUnitLog != null)
                        {
                            // An entry is kept if either its RTC date or its RTC time is valid.
                            // Only when both are invalid is it dropped.
                            if (lUnitLog.LocatorData.DateRTC.IsValid() || lUnitLog.LocatorData.TimeRTC.IsValid())
                            {
                                // The GPS date is built from the GPS day, month and year fields,
                                // with the year narrowed to short. No time zone conversion is
                                // applied to it.
                                Date lUTCGpsDate = new Date(lUnitLog.GpsData.Day, lUnitLog.GpsData.Month, (short)lUnitLog.GpsData.Year);
                                Date lUTCRtcDate = new Date(lUnitLog.LocatorData.DateRTC.Day, lUnitLog.LocatorData.DateRTC.Month, lUnitLog.LocatorData.DateRTC.Year);

                                Date lDateTZ = new Date();
                                Time lTimeTZ = new Time();
                                // The RTC date and time are converted from UTC into the chosen
                                // zone. The results come back through the two ref arguments, and
                                // the date can move a day either way.
                                Utilities.ConvertUTCtoTZ(lUnitLog.LocatorData.DateRTC, lUnitLog.LocatorData.TimeRTC, lTargetTimeZone, ref lDateTZ, ref lTimeTZ);

                                // The displayed date uses the converted date in the user's format.
                                // The selection test below uses the unconverted RTC date in
                                // DDMMYYYY form, so an entry near midnight can be selected for one
                                // day and shown as the next or previous day.
                                string lDateString = lDateTZ.ConvertDateToString(lDateFormat);

                                // Only select dates that should be logged.
                                if (lSelection.Dates.Contains(lUnitLog.LocatorData.DateRTC.ConvertDateToString(DateFormat.Format_DDMMYYYY)))
                                {
                                    // NewRow creates a row with the schema built above. It isn't
                                    // part of the table until Rows.Add further down.
                                    DataRow lDataRow = CatDataTable.CatDataTable.Instance.mDataTable.NewRow();

                                    lDataRow[lFileCol]                        = lSerialNumber;
                                    lDataRow[lSchemaCol]                      = lUnitLog.Schema.ToString();
                                    lDataRow[lDescriptionCol]                 = lUnitLog.UserData.Description;
                                    lDataRow[lPlantNumCol]                    = lUnitLog.UserData.PlantNumber;
                                    lDataRow[lFreeTextCol]                    = lUnitLog.UserData.FreeText;
                                    // An empty formatted date leaves the cell as DBNull rather
                                    // than storing an empty string in the DateTime column.
                                    if (!string.IsNullOrEmpty(lDateString))
                                    { lDataRow[lRTCDateCol]                     = lDateString; }
                                    // The time shown is the zone-converted time, the same one used
                                    // for the date cell.
                                    lDataRow[lRTCTimeCol]                     = lTimeTZ.AsString();
                                    lDataRow[lRTCUpdatedCol]                  = lUnitLog.LocatorData.RTCUpdated;
                                    // Depth 0x0000 and 0xFFFF both map to the outside-range text,
                                    // and the next four codes each map to their own localized
                                    // text. Any other value is written as four upper-case hex
                                    // digits and passed to ConvertToDepthFormat; for example,
                                    // 0x01F4 is passed as "01F4".
                                    if (lUnitLog.LocatorData.Depth == 0x0000 || lUnitLog.LocatorData.Depth == 0xFFFF)
                                    { lDataRow[lDepthCol]                     = lDepthOutsideOperatingRange; }
                                    else if (lUnitLog.LocatorData.Depth == 0xfffe)
                                    { lDataRow[lDepthCol]                     = lDepthBuriedTooDeep; }
                                    else if (lUnitLog.LocatorData.Depth == 0xfffd)
                                    { lDataRow[lDepthCol]                     = lDepthUnderwaterTooDeep; }
                                    else if (lUnitLog.LocatorData.Depth == 0xfffc)
                                    { lDataRow[lDepthCol]                     = lDepthMarkerPartiallyBuried; }
                                    else if (lUnitLog.LocatorData.Depth == 0x4e1f)
                                    { lDataRow[lDepthCol]                     = lDepthPoorlyLocatedMarker; }
                                    else
                                    { lDataRow[lDepthCol]                     = Depth.ConvertToDepthFormat(lUnitLog.LocatorData.Depth.ToString("X4"), lDepthFormat); }
                                    // Each of these six readings is multiplied by 100 and
                                    // formatted with at least two digits. A product of 5 becomes
                                    // "05", and 100 stays "100".
                                    lDataRow[lSignalNormalizedCol]            = (lUnitLog.LocatorData.SignalStrength * 100).ToString("00");
                                    lDataRow[lPowerSignalNormalizedCol]       = (lUnitLog.LocatorData.PowerSignal * 100).ToString("00");
                                    lDataRow[lRadioSignalNormalizedCol]       = (lUnitLog.LocatorData.RadioSignal * 100).ToString("00");
                                    lDataRow[lGenny33SignalNormalizedCol]     = (lUnitLog.LocatorData.Genny33Signal * 100).ToString("00");
                                    lDataRow[lGennyHFSignalNormalizedCol]     = (lUnitLog.LocatorData.GennyHFSignal * 100).ToString("00");
                                    lDataRow[lSensitivityControlNormalizedCol]= (lUnitLog.LocatorData.SensitivityControl * 100).ToString("00");
                                    // These values go into string columns, so the table stores
                                    // each as text when it is assigned.
                                    lDataRow[lModeCol]                        = lUnitLog.LocatorData.OperatingMode;
                                    lDataRow[lLineSondeDepthCol]              = lUnitLog.LocatorData.LineSondeDepth;
                                    lDataRow[lUserStrikeAlertCol]             = lUnitLog.LocatorData.UserStrikeAlert;
                                    lDataRow[lSwingWarningCol]                = lUnitLog.LocatorData.SwingWarningRaised;
                                    lDataRow[lStrikeAlertWarningCol]          = lUnitLog.LocatorData.StrikeAlertWarningRaised;
                                    lDataRow[lBatteryStatusCol]               = lUnitLog.LocatorData.BatteryStatus;
                                    lDataRow[lDOPStatusCol]                   = lUnitLog.LocatorData.DOPStatus;
                                    lDataRow[lOverloadCol]                    = lUnitLog.LocatorData.OverloadWarning;
                                    lDataRow[lBladeAngleCol]                  = lUnitLog.LocatorData.BladeAngle;
                                    lDataRow[lPaddleAngleCol]                 = lUnitLog.LocatorData.PaddleAngle;
                                    lDataRow[lPowerAudioIndicatorCol]         = lUnitLog.LocatorData.PowerAudioIndicator;
                                    lDataRow[lRadioAudioIndicatorCol]         = lUnitLog.LocatorData.RadioAudioIndicator;
                                    lDataRow[lGenny33AudioIndicatorCol]       = lUnitLog.LocatorData.Genny33AudioIndicator;
                                    lDataRow[lGennyHFAudioIndicatorCol]       = lUnitLog.LocatorData.GennyHFAudioIndicator;
                                    // Each of the four registers is stored with its default
                                    // ToString text.
                                    lDataRow[lReg1Col]                        = lUnitLog.LocatorData.Register1.ToString();
                                    lDataRow[lReg2Col]                        = lUnitLog.LocatorData.Register2.ToString();
                                    lDataRow[lReg3Col]                        = lUnitLog.LocatorData.Register3.ToString();
                                    lDataRow[lReg4Col]                        = lUnitLog.LocatorData.Register4.ToString();

                                    // lDateString is reused here for the GPS date, formatted in
                                    // the user's date format but left in UTC. An empty result
                                    // leaves the UTC date cell as DBNull.
                                    lDateString = lUTCGpsDate.ConvertDateToString(lDateFormat);
                                    if (!string.IsNullOrEmpty(lDateString))
                                    { lDataRow[lUTCDateCol]                   = lDateString; }
                                    // The UTC time is written with three decimal places, for
                                    // example "123519.000".
                                    lDataRow[lUTCTimeCol]                     = lUnitLog.GpsData.UTC.ToString("0.000");
                                    lDataRow[lHorizontalDilutionCol]          = lUnitLog.GpsData.HorizontalDilution.ToString("0.0");
                                    lDataRow[lAltitudeCol]                    = lUnitLog.GpsData.Altitude.ToString("0.000");
                                    lDataRow[lGeoIDCol]                       = lUnitLog.GpsData.GeoID.ToString("0.000");
                                    lDataRow[lDGPSTimeCol]                    = lUnitLog.GpsData.DGPSTime;
                                    lDataRow[lDGPSIDCol]                      = lUnitLog.GpsData.DGPSID;
                                    // The enum casts make the text cell hold the member name for a
                                    // defined value. An undefined value shows as its number.
                                    lDataRow[lGeoIDUnitsCol]                  = (eGeoidUnits)lUnitLog.GpsData.GeoIDUnits;
                                    lDataRow[lFixCol]                         = (eGpsFix)lUnitLog.GpsData.GPSFix;
                                    lDataRow[lSatellitesCol]                  = lUnitLog.GpsData.NumberSatellites;
                                    // Altitude units go through the form's ToAltitudeUnits helper
                                    // rather than an enum cast like the neighbouring GPS fields.
                                    lDataRow[lAltitudeUnitsCol]               = ToAltitudeUnits(lUnitLog.GpsData.AltitudeUnits);
                                    // Latitude keeps at least two integer digits and longitude at
                                    // least three, each with eight decimals. For example, latitude
                                    // 5.5 gives "05.50000000" and longitude 1.25 gives
                                    // "001.25000000".
                                    lDataRow[lLatitudeCol]                    = lUnitLog.GpsData.Latitude.ToString("00.00000000");
                                    lDataRow[lLongitudeCol]                   = lUnitLog.GpsData.Longitude.ToString("000.00000000");
                                    lDataRow[lTimeReferenceCol]               = (eTimeReference)lUnitLog.GpsData.TimeReference;
                                    // The Heading value is written under the column created with
                                    // speedColumnName.
                                    lDataRow[lHeadingCol]                     = lUnitLog.GpsData.Heading.ToString("0.000");
                                    lDataRow[lGroundSpeedCol]                 = lUnitLog.GpsData.GroundSpeed.ToString("0.000");

                                    // The row joins the table only after every field is set, so a
                                    // throw partway through a row leaves that row out.
                                    CatDataTable.CatDataTable.Instance.mDataTable.Rows.Add(lDataRow);

                                    // This inner check is reached only after a row has been added.
                                    // The count includes skipped entries, so the table may hold
                                    // fewer than 200000 rows when it stops.
                                    if (lRowCount >= 200000)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // This check runs after each file, whether or not the inner loop broke early,
                    // because the count can pass the limit on entries that were filtered out. The
                    // message is shown at most once, since the outer loop then stops and no later
                    // files are read.
                    if (lRowCount >= 200000)
                    {
                        string lMessageBoxTitle = LanguageData.Instance.GetTagFromName("LOC_MESSAGEBOX_TITLE_ERROR", "Error");
                        string lDescMsg         = LanguageData.Instance.GetTagFromName("LOC_DATA_LIMITED_TO_200000_ROWS", "We have at least 200000 rows. Unfortunately we can only handle 200000 rows. Data export has been limited to 200000 rows");
                        DialogResult lResult    = MessageBox.Show(lDescMsg, lMessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                }
                // The field selection is applied only after all rows are loaded, including after
                // the limit stopped the load early.
                ApplyFieldSelection();

                // The counts are stored on the singleton only on success. If an exception was
                // caught, the previous values stay in place.
                CatDataTable.CatDataTable.Instance.mRows    = CatDataTable.CatDataTable.Instance.mDataTable.Rows.Count;
                CatDataTable.CatDataTable.Instance.mColumns = CatDataTable.CatDataTable.Instance.mDataTable.Columns.Count;
            }
            catch(Exception ex)
            {
                // The exception is logged and not rethrown, so callers get no sign of failure. The
                // table keeps the schema and rows built up to that point.
                ExceptionLog.Instance.Write("WinDataForm.PopulateDataGrid", ex);
            }
        }
    }
}
