/*
 * Writes the grid's selected, visible rows to a file in one of three formats. ExportCsv writes
 * delimited text using the current culture's list separator. ExportExcelFile reuses ExportCsv to
 * write a temporary file beside the target and passes it to MSExcel.ReFormatCSV. ExportKmlFile
 * writes a KML document of placemarks, filtered by settings read from the registry. All three read
 * the grid as it is at call time, so row selection and column visibility decide what is exported.
 * ExportCsv passes failures on to its caller, while the other two log them and return.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using CatCommon.ExceptionLog;
using CatDataCollector.CatDataEvent;
using System.Xml;
using CatDataCollector.PleaseWaitForm;
using CatCommon.CatRegistry;
using CatCommon.LanguageData;
using CatCommon.MSExcel;
using CatCommon.CommonData;
using System.Globalization;

namespace CatDataCollector
{
    /// <summary>
    /// Class for Data Display Form
    /// </summary>
    public partial class CatDataForm : Form
    {
        #region Utilities

        /// <summary>
        /// This method is for saving data to csv file .
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argument. Specifies file name for output.</param>
        private void ExportCsv(Object sender, CatDataEvent.CatDataEvent.OutputEventArgs e)
        {
            // Declared outside the try so that the catch block can close a writer that was opened
            // before the failure.
            StreamWriter sw = null;
            try
            {
                // The argument false overwrites any existing file instead of appending to it, and
                // the text is encoded with the system's default code page.
                sw = new StreamWriter(e.mszFile, false, System.Text.Encoding.Default);

                // The first line is the CommonData.mszGConfig template filled with the current
                // culture's list separator, the same separator that joins every field below.
                sw.WriteLine(string.Format(CommonData.mszGConfig, System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator));

                string szLine = string.Empty;
                // Save title
                for (int nCol = 0; nCol < this.dataGrid.Columns.Count; nCol++)
                {
                    if (this.dataGrid.Columns[nCol].Visible)
                    {
                        // Each header is followed by the separator, including the last one, so
                        // visible columns A and B with "," give "A,B,". Hidden columns are left
                        // out, and the data loop applies the same Visible test, which keeps values
                        // aligned under their headers.
                        szLine = szLine + this.dataGrid.Columns[nCol].HeaderText + System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                    }
                }

                sw.WriteLine(szLine);
                // Save data
                string          info    = string.Empty;
                int             index;
                // total counts every row, hidden and unselected ones included, so the progress
                // text reports rows examined, not rows written.
                int             total   = this.dataGrid.RowCount;
                DateFormat      fmt     = CatRegistry.Instance.GetDateFormat();
                for (index = 0; index < this.dataGrid.RowCount; index++)
                {
                    // Progress is refreshed only on every tenth row. With 25 rows the messages
                    // show 0, 10 and 20 of 25, and 25 of 25 is shown after the loop.
                    if((index % 10) == 0)
                    {
                        info = string.Format(CommonData.mszRowLineNo, index, total);
                        this.waitForm.SetText(info);
                    }

                    // A row is written only when it is both visible and selected, but every row
                    // still advances the progress count.
                    if(this.dataGrid.Rows[index].Visible)
                    {
                        if(this.dataGrid.Rows[index].Selected)
                        {
                            string szRow = string.Empty;
                            for (int j = 0; j < this.dataGrid.Rows[index].Cells.Count; j++)
                            {
                                // The same Visible test as the header loop, so each value lands
                                // under its own header.
                                if(this.dataGrid.Columns[j].Visible)
                                {
                                    // The grid is bound to the data table, so an empty cell holds
                                    // DBNull, whose text is empty.
                                    string str = this.dataGrid.Rows[index].Cells[j].Value.ToString();

                                    // The date column is matched by its header text, ignoring
                                    // case. Its values are reformatted, while every other column
                                    // is written as its cell text.
                                    if (string.Compare(this.dataGrid.Columns[j].HeaderText, this.ColumnRtcDate, true) == 0)
                                    {
                                        Date        date       = new Date();

                                        // Only the text before the first space is kept, which
                                        // drops a time part. The test i > 0 leaves the text whole
                                        // when there is no space (-1) or when the space is the
                                        // first character (0).
                                        int         i          = str.IndexOf(CommonData.mszSpace);
                                        if(i > 0)
                                        {
                                            str = str.Substring(0, i);
                                        }

                                        // The text is parsed with the registry date format, which
                                        // is read once before the loop. It is then rebuilt as a
                                        // DateTime so that it is written in the current culture's
                                        // short date pattern. A year, month or day out of range
                                        // makes the DateTime constructor throw, and the export
                                        // fails through the catch below.
                                        date.ConvertStringToDate(str, fmt);
                                        DateTime dt = new DateTime((int)date.Year, (int)date.Month, (int)date.Day);

                                        szRow = szRow + dt.ToShortDateString() + System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                                    }
                                    else
                                    {
                                        szRow = szRow + str + System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                                    }
                                }
                            }
                            // Each row line ends with a trailing separator, the same as the header
                            // line.
                            sw.WriteLine(szRow);
                        }
                    }
                }
                // The final progress message always shows the total against itself, whatever the
                // last multiple of ten was.
                info = string.Format(CommonData.mszRowLineNo, total, total);
                this.waitForm.SetText(info);

                // Closing flushes the writer's buffered text to the file.
                sw.Close();
            }
            catch(Exception ex)
            {
                ExceptionLog.Instance.Write("CatDataForm:SaveCSVData", ex);
                // The partly written file is closed, and the failure goes on to the caller, so that
                // the Excel export does not convert it.
                if (sw != null)
                {
                    // Closing here releases the file handle before the exception is passed on.
                    sw.Close();
                }
                // A bare throw passes the original exception on with its stack trace unchanged.
                throw;
            }
        }

        /// <summary>
        /// Save Excel data.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argument. Specifies file name for output.</param>
        private void ExportExcelFile(Object sender, CatDataEvent.CatDataEvent.OutputEventArgs e)
        {
            // Failures from any step, including those ExportCsv passes on, are logged here and not
            // passed further. A failure also skips the delete below, so the temporary file can
            // remain.
            try
            {
                // The temporary file has the same folder and base name as the target, with its
                // extension replaced by CommonData.mszDataExt.
                string      szTmpFile = Path.ChangeExtension(e.mszFile, CommonData.mszDataExt);

                // The temporary file gets exactly what a CSV export would write: only the
                // selected, visible rows and columns, with the configuration line first.
                ExportCsv(this, new CatDataEvent.CatDataEvent.OutputEventArgs(szTmpFile));

                // Path.GetExtension includes the leading dot. The comparison below is
                // case-sensitive, so the flag is true only for an exact match with
                // CommonData.mszXlsExt.
                string ext = Path.GetExtension(e.mszFile);

                // Transform from text dot csv to CSV data file with filter.
                MSExcel.ReFormatCSV(szTmpFile, String.Compare(ext, CommonData.mszXlsExt) == 0);

                // The temporary file is removed only after ReFormatCSV has returned without
                // throwing.
                File.Delete(szTmpFile);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("CatDataForm:SaveExcelData", ex);
            }
        }

        /// <summary>
        /// This method is for saving data to Kml file for Google Earth.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argument. Specifies file name for output.</param>
        private void ExportKmlFile(Object sender, CatDataEvent.CatDataEvent.OutputEventArgs e)
        {
            // Declared outside the try so that the catch block can close a writer that was already
            // created.
            XmlTextWriter   kmlout = null;
            try
            {
                // The writer creates the file, or overwrites an existing one, and writes UTF-8
                // text.
                kmlout = new XmlTextWriter(e.mszFile, System.Text.Encoding.UTF8);

                string strPrecision = string.Empty;
                // Each setting comes back as text through the ref argument and is converted here.
                // Non-numeric text, such as an empty string, makes Convert.ToInt32 throw
                // FormatException, which ends the export in the catch below.
                bool bPrecision = CatRegistry.Instance.GetKmlFilterPrecision(ref strPrecision);
                int iPrecision = System.Convert.ToInt32(strPrecision);

                string strDataLog = string.Empty;
                bool bDataLog = CatRegistry.Instance.GetKmlFilterDataLogs(ref strDataLog);
                // Convert.ToBoolean accepts only "True" or "False", in any letter case. Any other
                // text throws FormatException.
                bool bDataLogs = System.Convert.ToBoolean(strDataLog);

                string strSatellites = string.Empty;
                bool bSatellites = CatRegistry.Instance.GetKmlFilterSatellites(ref strSatellites);
                int iSatellites = System.Convert.ToInt32(strSatellites);

                string strSample = string.Empty;
                bool bSample = CatRegistry.Instance.GetKmlFilterSample(ref strSample);
                // iSample is later the divisor in the sample test, so a value of 0 throws
                // DivideByZeroException at the first row that goes through the filter.
                int iSample = System.Convert.ToInt32(strSample);

                string strDisLine = string.Empty;
                bool bDisLine = CatRegistry.Instance.GetKmlDisplayLine(ref strDisLine);
                bool bDisplayLine = System.Convert.ToBoolean(strDisLine);

                string strSpecialField = string.Empty;
                // strSpecialField chooses which marker branch applies in the row loop. A value
                // matching none of the three marker names means no row is filtered, and every row
                // gets the hidden style.
                bool bSpecialField = CatRegistry.Instance.GetKmlSpecialField(ref strSpecialField);

                // Child elements are indented four spaces per level.
                kmlout.Formatting = Formatting.Indented;
                kmlout.Indentation = 4;
                kmlout.WriteStartDocument();
                // The root element carries the default KML namespace and the gx prefix namespace
                // as attributes.
                kmlout.WriteStartElement(KmlData.mszkml);
                kmlout.WriteAttributeString("xmlns", KmlData.mszXmlns);
                kmlout.WriteAttributeString("xmlns:gx", KmlData.mszGx);
                {
                    kmlout.WriteStartElement(KmlData.mszDocument);
                    // The document name is the full output path as passed in.
                    kmlout.WriteElementString(KmlData.mszname, e.mszFile);

                    //-- Write style tag for Google Earth.
                    //-- This part is Static ! 
                    createKmlStyleElement(kmlout);

                    // Every placemark and the route line are written inside this folder. It is
                    // closed by the first of the three WriteEndElement calls at the end.
                    kmlout.WriteStartElement(KmlData.mszFolder);
                    string strLabelFormat = string.Empty;
                    bool bCustomLabel = CatRegistry.Instance.GetKmlLabelFormat(ref strLabelFormat);

                    // When the label format is not custom, iPosition numbers placemarks from 1.
                    // strCoordinates collects the coordinates of every written placemark for the
                    // route line, and iCount counts only rows that go through the filter.
                    int iPosition = 1;
                    string strCoordinates = string.Empty;
                    int iCount = 0;
                    // Five localized labels are looked up once, before the loop, all from the
                    // mszGearMarkerTypesNames table. They are compared with the depth column in
                    // the development-marker branch.
                    string sCustomLabel = CatCommon.LanguageData.LanguageData.Instance.GetTagFromName(CommonData.mszGearMarkerStart, CommonData.mszGearMarkerTypesNames);
                    string sCustomLabel1 = CatCommon.LanguageData.LanguageData.Instance.GetTagFromName(CommonData.mszDevStartAlive, CommonData.mszGearMarkerTypesNames);
                    string sCustomLabel2 = CatCommon.LanguageData.LanguageData.Instance.GetTagFromName(CommonData.mszGearMarkerSafe, CommonData.mszGearMarkerTypesNames);
                    string sCustomLabel3 = CatCommon.LanguageData.LanguageData.Instance.GetTagFromName(CommonData.mszDevDetection, CommonData.mszGearMarkerTypesNames);
                    string sCustomLabel4 = CatCommon.LanguageData.LanguageData.Instance.GetTagFromName(CommonData.mszGearMarkerRecovery, CommonData.mszGearMarkerTypesNames);
                    // The loop visits every grid row, but only rows that are both selected and
                    // visible are considered.
                    foreach (DataGridViewRow dr in this.dataGrid.Rows)
                    {
                        if (dr.Selected)
                        {
                            if (dr.Visible)
                            {
                                // Only these eight record types produce placemarks. The comparison
                                // is case-sensitive, and the record type cell text is read again
                                // for each test.
                                if ( string.Compare(dr.Cells[this.recordTypeColumnName].Value.ToString(), CommonData.mszModeNormal) == 0 ||
                                     string.Compare(dr.Cells[this.recordTypeColumnName].Value.ToString(), CommonData.mszModeMPT    ) == 0 ||
                                     string.Compare(dr.Cells[this.recordTypeColumnName].Value.ToString(), CommonData.mszModeBoot   ) == 0 ||
                                     string.Compare(dr.Cells[this.recordTypeColumnName].Value.ToString(), CommonData.mszModeAUG    ) == 0 ||
                                     string.Compare(dr.Cells[this.recordTypeColumnName].Value.ToString(), CommonData.mszModeBinary ) == 0 ||
                                     string.Compare(dr.Cells[this.recordTypeColumnName].Value.ToString(), CommonData.mszModeAugBin ) == 0 ||
                                     string.Compare(dr.Cells[this.recordTypeColumnName].Value.ToString(), CommonData.mszModeBootBin) == 0 ||
                                     string.Compare(dr.Cells[this.recordTypeColumnName].Value.ToString(), CommonData.mszModeAugTN ) == 0)
                                {
                                    // Both values are read before the marker branches so that the
                                    // filter can test them. Text that cannot be converted throws,
                                    // and the export ends in the catch.
                                    int satellites = Convert.ToInt32(dr.Cells[this.satellitesColumnName].Value);

                                    float precision = Convert.ToSingle(dr.Cells[this.precisionColumnName].Value);

                                    // Get Custom Label
                                    bool bCustomLabelData = false;
                                    // bCustomLabelData gives the normal style and bypasses the
                                    // filter. bApplyFilter puts the row through the sample,
                                    // satellite and precision test. A row with neither flag set is
                                    // written unfiltered with the hidden style.
                                    bool bApplyFilter = false;

                                    // GEAR marker
                                    if (string.Compare(strSpecialField, CommonData.mszGearMarkerTypesNames, true) == 0)
                                    {
                                        // In GEAR mode, every row is filtered when the data-log
                                        // setting is true, and every row uses the hidden style.
                                        bApplyFilter = bDataLogs;
                                    }
                                    // Development marker
                                    else if (string.Compare(strSpecialField, CommonData.mszDevMarkerTypesNames, true) == 0)
                                    {
                                        // In development mode, the depth column holds the marker
                                        // text. A match with any of the five labels, ignoring
                                        // case, gives a hidden, filtered row. Any other text gives
                                        // a normal-style row that is always written.
                                        string customlabel = dr.Cells[this.ColumnDepth].Value.ToString();
                                        if (string.Compare(customlabel, sCustomLabel, true) == 0 ||
                                            string.Compare(customlabel, sCustomLabel1, true) == 0 ||
                                            string.Compare(customlabel, sCustomLabel2, true) == 0 ||
                                            string.Compare(customlabel, sCustomLabel3, true) == 0 ||
                                            string.Compare(customlabel, sCustomLabel4, true) == 0)
                                        {
                                            bApplyFilter = bDataLogs;
                                        }
                                        else
                                        {
                                            bCustomLabelData = true;
                                        }
                                    }
                                    // Custom marker
                                    else if (string.Compare(strSpecialField, CommonData.mszCustomMarkerTypesNames, true) == 0)
                                    {
                                        // In custom mode, the tilt warning column decides the
                                        // outcome. Text equal to CommonData.mszFligtMsg, ignoring
                                        // case, gives a normal-style row that is always written,
                                        // and all other rows are filtered.
                                        string deviceMsg = dr.Cells[this.ColumnTiltWarning].Value.ToString();

                                        // Except Fligt.
                                        if (string.Compare(deviceMsg, CommonData.mszFligtMsg, true) == 0)
                                        {
                                            bCustomLabelData = true;
                                        }
                                        else
                                        {
                                            bApplyFilter = bDataLogs;
                                        }
                                    }

                                    // Skip the rows rejected by the sample, satellite and precision filter.
                                    if (bApplyFilter)
                                    {
                                        // iCount is raised before the test, so sampling counts
                                        // every filtered row, including those rejected for
                                        // satellites or precision. With iSample 3, filtered rows
                                        // 3, 6 and 9 pass the sample test, but one of them is
                                        // still dropped if its satellite count is below
                                        // iSatellites or its precision above iPrecision.
                                        iCount++;
                                        if ((iCount % iSample != 0) || (satellites < iSatellites) || (precision > iPrecision))
                                        {
                                            continue;
                                        }
                                    }

                                    kmlout.WriteStartElement(KmlData.mszPlaceMark);

                                    // With the custom label format, the name is the date, a space
                                    // and the time. Otherwise it is the next sequence number,
                                    // which counts only placemarks written in that mode.
                                    if (string.Compare(strLabelFormat, CommonData.mszCustomLabelData) == 0)
                                    {
                                        // Route label type for client request assigned.
                                        kmlout.WriteElementString(KmlData.mszname, string.Concat(dr.Cells[this.ColumnRtcDate].Value, CommonData.mszSpace, dr.Cells[this.ColumnRtcTime].Value));
                                    }
                                    else
                                    {
                                        kmlout.WriteElementString(KmlData.mszname, iPosition.ToString());
                                        iPosition++;
                                    }

                                    // The date, time and satellite count are written as plain
                                    // elements. The satellite count goes under the waypoint
                                    // element name.
                                    kmlout.WriteElementString(KmlData.mszDate, dr.Cells[this.ColumnRtcDate].Value.ToString());
                                    kmlout.WriteElementString(KmlData.mszTime, dr.Cells[this.ColumnRtcTime].Value.ToString());
                                    kmlout.WriteElementString(KmlData.mszWayPoint, dr.Cells[this.satellitesColumnName].Value.ToString());

                                    // reduce dathasets, show specified model
                                    string szDscript = string.Empty;
                                    // BuildKmlRowText fills the description text. It is written as
                                    // CDATA, so markup characters in it need no escaping.
                                    BuildKmlRowText(dr, ref szDscript);

                                    kmlout.WriteStartElement(KmlData.mszDescription);
                                    kmlout.WriteCData(szDscript);
                                    kmlout.WriteEndElement();

                                    // convert datatype
                                    double dbLat = double.Parse(dr.Cells[this.latitudeColumnName].Value.ToString(), CultureInfo.CurrentCulture);
                                    string strDecLat = dbLat.ToString(CultureInfo.InvariantCulture);

                                    double dbLon = double.Parse(dr.Cells[this.longitudeColumnName].Value.ToString(), CultureInfo.CurrentCulture);
                                    string strDecLon = dbLon.ToString(CultureInfo.InvariantCulture);

                                    double dbAlt = double.Parse(dr.Cells[this.altitudeColumnName].Value.ToString(), CultureInfo.CurrentCulture);
                                    string strDecAlt = dbAlt.ToString(CultureInfo.InvariantCulture);

                                    double dbSpeed = double.Parse(dr.Cells[this.speedColumnName].Value.ToString(), CultureInfo.CurrentCulture);
                                    string strDecSpeed = dbSpeed.ToString(CultureInfo.InvariantCulture);

                                    kmlout.WriteStartElement(KmlData.mszPoint);
                                    kmlout.WriteElementString(KmlData.mszLatitude, strDecLat);
                                    kmlout.WriteElementString(KmlData.mszLongitude, strDecLon);
                                    kmlout.WriteElementString(KmlData.mszAltitude, strDecAlt);
                                    // Relative mode, temperature and altitude mode are written as
                                    // fixed constants, not taken from the row.
                                    kmlout.WriteElementString(KmlData.mszRelative, KmlData.mszClampToGround);
                                    kmlout.WriteElementString(KmlData.mszTemperature, KmlData.mszTmpValue);
                                    kmlout.WriteElementString(KmlData.mszSpeed, strDecSpeed);
                                    kmlout.WriteElementString(KmlData.mszAltitudeMode, KmlData.mszRelativeToGround);
                                    kmlout.WriteEndElement();

                                    kmlout.WriteStartElement(KmlData.mszSchemaData);
                                    // Coordinates run longitude, latitude, altitude. They are also
                                    // appended, one line each, to strCoordinates, so the route
                                    // line follows the order of written placemarks, and skipped
                                    // rows add nothing.
                                    string coordinates = strDecLon + KmlData.mszCoordSeparator + strDecLat + KmlData.mszCoordSeparator + strDecAlt;
                                    strCoordinates = strCoordinates + coordinates + System.Environment.NewLine;
                                    kmlout.WriteElementString(KmlData.mszCoordinates, coordinates);
                                    kmlout.WriteEndElement();

                                    // Rows flagged for the custom label get the normal track
                                    // style, and all others get the hidden one.
                                    if (bCustomLabelData)
                                    {
                                        kmlout.WriteElementString(KmlData.mszStyleURL, KmlData.mszTrackNormalStyle);
                                    }
                                    else
                                    {
                                        kmlout.WriteElementString(KmlData.mszStyleURL, KmlData.mszTrackHidenStyle);
                                    }
                                    // Closes the Placemark opened for this row.
                                    kmlout.WriteEndElement();
                                }
                            }
                        }
                    }

                    // The route line is written only when the registry setting is true. If no
                    // placemark was written, its coordinates element is empty.
                    if (bDisplayLine)
                    {
                        kmlout.WriteStartElement(KmlData.mszPlaceMark);
                        kmlout.WriteElementString(KmlData.mszname, KmlData.mszRouteLine);
                        kmlout.WriteElementString(KmlData.mszStyleURL, KmlData.mszRoutenNormalStyleName);
                        kmlout.WriteStartElement(KmlData.mszLineString);
                        kmlout.WriteElementString(KmlData.mszNoDrawExtrude, KmlData.mszZero);
                        kmlout.WriteElementString(KmlData.mszCoordinates, strCoordinates);
                        // These two calls close the LineString and then the route Placemark.
                        kmlout.WriteEndElement();
                        kmlout.WriteEndElement();
                    }

                    // These three calls close the Folder, the Document and the root kml element,
                    // in that order.
                    kmlout.WriteEndElement();
                    kmlout.WriteEndElement();
                    kmlout.WriteEndElement();
                }
                kmlout.WriteEndDocument();
                // Flush and Close push the buffered XML to the file.
                kmlout.Flush();
                kmlout.Close();
            }
            catch (Exception ex)
            {
                // Unlike ExportCsv, this method logs the failure and does not pass it on. The file
                // is closed, but it may hold only part of the document.
                ExceptionLog.Instance.Write("CatDataForm:SaveXmlData", ex);
                if (kmlout != null)
                {
                    kmlout.Close();
                }
            }
        }

        #endregion
    }
}
