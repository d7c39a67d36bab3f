/*
 * Builds the text block that describes one data grid row for KML output and hands it back through
 * a ref string. BuildKmlRowText reads the layout choice, two background colours and one on/off
 * setting per field from CatRegistry on every call. It then writes a header line with the serial
 * number, the non-blank identity cells, the RTC date and time and, if any field is switched on, a
 * titled data section with one line per enabled field. FormatDataLine, KmlRowOpeningIfExtended and
 * KmlRowClosingIfExtended add markup only when the extended layout is chosen and return plain or
 * empty text otherwise. Each helper logs its own exceptions and returns an empty string, and
 * BuildKmlRowText logs its own exceptions without rethrowing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CatCommon;
using CatCommon.CatRegistry;
using CatCommon.ExceptionLog;
using CatCommon.CommonData;

namespace CatDataCollector
{
	public partial class CatDataForm : Form
	{
		/// <summary>
		/// Fills strKmlTag for one grid row. Settings are read fresh from CatRegistry each time, so
		/// a change to them affects the next row built. Because strKmlTag is a ref parameter, every
		/// assignment reaches the caller at once. If an exception is thrown before the header line
		/// is assigned, the caller's value is left untouched. If it is thrown later, the caller
		/// keeps the text built up to that point, and the exception is only logged.
		/// </summary>
		private void BuildKmlRowText(DataGridViewRow dgvRow, ref string strKmlTag)
		{
			try
			{
                // str is a shared buffer for every string setting read below. Each Convert call
                // reads it straight after the getter that fills it, so a read and its conversion
                // must stay next to each other, or a conversion would see the previous setting's
                // value.
                string str = string.Empty;
                string strTagToBuilderRed = string.Empty;
                string strTagToBuilderGreen = string.Empty;
                string strTagToBuilderBlue = string.Empty;
                int tagToBuilderRed = 0;
                int tagToBuilderGreen = 0;
                int tagToBuilderBlue = 0;
                //Get Kml Header Format
                bool kmlHeaderFormat = CatRegistry.Instance.GetKmlTagFormat(ref str);
                // The extended layout is chosen only when the stored format string equals resource
                // 22058. Any other value, including an empty one, gives the plain layout. This
                // flag is passed to every helper call below.
                bool isExtended = str == CatCommon.CommonData.Resource.GetResourceString(22058);

                //Get Kml Header  Background Color
                kmlHeaderFormat = CatRegistry.Instance.GetKmlTagHeaderColourRed(ref strTagToBuilderRed);
                kmlHeaderFormat = CatRegistry.Instance.GetKmlTagHeaderColourGreen(ref strTagToBuilderGreen);
                kmlHeaderFormat = CatRegistry.Instance.GetKmlTagHeaderColourBlue(ref strTagToBuilderBlue);
                tagToBuilderRed = Convert.ToInt32(strTagToBuilderRed);
                tagToBuilderGreen = Convert.ToInt32(strTagToBuilderGreen);
                tagToBuilderBlue = Convert.ToInt32(strTagToBuilderBlue);
                // The three channels are formatted with the same format string, resource 22067,
                // and joined in red, green, blue order. For example, channels 255, 0 and 128 give
                // three formatted pieces appended in exactly that order.
                string strHeaderBackgroundColor = tagToBuilderRed.ToString(CatCommon.CommonData.Resource.GetResourceString(22067)) +
                                                  tagToBuilderGreen.ToString(CatCommon.CommonData.Resource.GetResourceString(22067)) +
                                                  tagToBuilderBlue.ToString(CatCommon.CommonData.Resource.GetResourceString(22067));

                //Get Kml Kml Data Background Color
                kmlHeaderFormat = CatRegistry.Instance.GetKmlTagLocateDataColourRed(ref strTagToBuilderRed);
                kmlHeaderFormat = CatRegistry.Instance.GetKmlTagLocateDataColourGreen(ref strTagToBuilderGreen);
                kmlHeaderFormat = CatRegistry.Instance.GetKmlTagLocateDataColourBlue(ref strTagToBuilderBlue);
                tagToBuilderRed = Convert.ToInt32(strTagToBuilderRed);
                tagToBuilderGreen = Convert.ToInt32(strTagToBuilderGreen);
                tagToBuilderBlue = Convert.ToInt32(strTagToBuilderBlue);
                string strDataBackgroundColor = tagToBuilderRed.ToString(CatCommon.CommonData.Resource.GetResourceString(22067)) +
                                                tagToBuilderGreen.ToString(CatCommon.CommonData.Resource.GetResourceString(22067)) +
                                                tagToBuilderBlue.ToString(CatCommon.CommonData.Resource.GetResourceString(22067));


                //Get Kml Data Line Sonde
                bool kmlDataLineSonde = CatRegistry.Instance.GetKmlDataLineSonde(ref str);
                // Convert.ToBoolean accepts "True" or "False" in any case and turns null into
                // false. Any other text throws FormatException, so an unreadable switch setting
                // stops the build. Each flag read from here down decides whether its field line is
                // written.
                bool useDataSonde = Convert.ToBoolean(str);

                //Get Kml Data Operating Mode
                bool kmlDataOperatingMode = CatRegistry.Instance.GetKmlDataOperatingMode(ref str);
                bool useDataOperatingMode = Convert.ToBoolean(str);

                //Get Kml Data Sensitivity Control
                bool kmlDataSensitivityControl = CatRegistry.Instance.GetKmlDataSensitivityControl(ref str);
                bool useDataSensitivityControl = Convert.ToBoolean(str);

                //Get Kml Data Power Signal
                bool kmlDataPowerSignal = CatRegistry.Instance.GetKmlDataPowerSignal(ref str);
                bool useDataPowerSignal = Convert.ToBoolean(str);

                //Get Kml Data Radio Signal
                bool kmlDataRadioSignal = CatRegistry.Instance.GetKmlDataRadioSignal(ref str);
                bool useDataRadioSignal = Convert.ToBoolean(str);

                //Get Kml Data Genny 33 Signal
                bool kmlDataGenny33Signal = CatRegistry.Instance.GetKmlDataGenny33Signal(ref str);
                bool useDataGenny33Signal = Convert.ToBoolean(str);

                //Get Kml Data Genny HF Signal
                bool kmlDataGennyHFSignal = CatRegistry.Instance.GetKmlDataGennyHFSignal(ref str);
                bool useDataGennyHFSignal = Convert.ToBoolean(str);

                //Get Kml Data Signal Strength
                bool kmlDataSignalStrength = CatRegistry.Instance.GetKmlDataSignalStrength(ref str);
                bool useDataSignalStrength = Convert.ToBoolean(str);

                //Get Kml Data Depth
                bool kmlDataDepth = CatRegistry.Instance.GetKmlDataDepth(ref str);
                bool useDataDepth = Convert.ToBoolean(str);

                //Get Kml Data RTC Last Update
                bool kmlDataRTCUpdated = CatRegistry.Instance.GetKmlDataRTCUpdated(ref str);
                bool useDataRTCUpdated = Convert.ToBoolean(str);

                //Get Kml Data DOP Status
                bool kmlDataDOPStatus = CatRegistry.Instance.GetKmlDataDOPStatus(ref str);
                bool useDataDOPStatus = Convert.ToBoolean(str);

                //Get Kml Data Battery Status
                bool kmlDataBatteryStatus = CatRegistry.Instance.GetKmlDataBatteryStatus(ref str);
                bool useDataBatteryStatus = Convert.ToBoolean(str);

                //Get Kml Data Blade Angle
                bool kmlDataBladeAngle = CatRegistry.Instance.GetKmlDataBladeAngle(ref str);
                bool useDataBladeAngle = Convert.ToBoolean(str);

                //Get Kml Data Paddle Angle
                bool kmlDataPaddleAngle = CatRegistry.Instance.GetKmlDataPaddleAngle(ref str);
                bool useDataPaddleAngle = Convert.ToBoolean(str);

                //Get Kml Data Tilt Warning
                bool kmlDataTiltWarning = CatRegistry.Instance.GetKmlDataTiltWarning(ref str);
                bool useDataTiltWarning = Convert.ToBoolean(str);

                //Get Kml Data Overload Warning
                bool kmlDataOverloadWarning = CatRegistry.Instance.GetKmlDataOverloadWarning(ref str);
                bool useDataOverloadWarning = Convert.ToBoolean(str);

                //Get Kml Data User Warning
                bool kmlDataUserWarning = CatRegistry.Instance.GetKmlDataUserWarning(ref str);
                bool useDataUserWarning = Convert.ToBoolean(str);

                //Get Kml Data Strike Alert Warning
                bool kmlDataStrikeAlertWarning = CatRegistry.Instance.GetKmlDataStrikeAlertWarning(ref str);
                bool useDataStrikeAlertWarning = Convert.ToBoolean(str);

                //Get Kml Data Power Audio Indicator
                bool kmlDataPowerAudioIndicator = CatRegistry.Instance.GetKmlDataPowerAudioIndicator(ref str);
                bool useDataPowerAudioIndicator = Convert.ToBoolean(str);

                //Get Kml Data Radio Audio Indicator
                bool kmlDataRadioAudioIndicator = CatRegistry.Instance.GetKmlDataRadioAudioIndicator(ref str);
                bool useDataRadioAudioIndicator = Convert.ToBoolean(str);

                //Get Kml Data Genny 33 Audio Indicator
                bool kmlDataGenny33AudioIndicator = CatRegistry.Instance.GetKmlDataGenny33AudioIndicator(ref str);
                bool useDataGenny33AudioIndicator = Convert.ToBoolean(str);

                //Get Kml Data Genny HF Audio Indicator
                bool kmlDataGennyHFAudioIndicator = CatRegistry.Instance.GetKmlDataGennyHFAudioIndicator(ref str);
                bool useDataGennyHFAudioIndicator = Convert.ToBoolean(str);

                // Get Depth Format
                DepthFormat myDepthFormat = CatRegistry.Instance.GetDepthFormat();
                // The unit text depends on the depth format setting and is used only for the depth
                // line.
                string unitString = Depth.GetUnits(myDepthFormat);

                // The header line is assigned rather than appended, so any text the caller passed
                // in is replaced. It shows the serial number cell, wrapped in header markup when
                // extended.
                strKmlTag = FormatDataLine(isExtended,
                                                strHeaderBackgroundColor,
                                                dgvRow.Cells[ColumnSerialNumber].Value.ToString());
                // Calling ToString on a cell Value that is null throws and ends in the catch
                // block. The serial number, description, plant number, free text and RTC date
                // cells must therefore hold a value, even if it is only blank text.
                string logMemo = dgvRow.Cells[ColumnDescription].Value.ToString();
                // The description, plant number and free text are added only when they contain more
                // than white space, so blank cells add no empty lines. The untrimmed value is what
                // gets appended.
                if (!string.IsNullOrEmpty(logMemo.Trim()))
                {
                    strKmlTag = strKmlTag + logMemo + System.Environment.NewLine;
                }

                string plantNumber = dgvRow.Cells[ColumnPlantNumber].Value.ToString();
                if (!string.IsNullOrEmpty(plantNumber.Trim()))
                {
                    strKmlTag = strKmlTag + plantNumber + System.Environment.NewLine;
                }

                string freeText = dgvRow.Cells[ColumnFreeText].Value.ToString();
                if (!string.IsNullOrEmpty(freeText.Trim()))
                {
                    strKmlTag = strKmlTag + freeText + System.Environment.NewLine;
                }
                // The RTC date and time cells are always appended, with no emptiness check. The
                // time is concatenated as an object, so a null value becomes an empty string here
                // instead of throwing.
                string sTime = dgvRow.Cells[ColumnRtcDate].Value.ToString() + CatCommon.CommonData.Resource.GetResourceString(22110) + dgvRow.Cells[ColumnRtcTime].Value + System.Environment.NewLine;
                // This blank line separates the identity lines from the time line. sTime carries
                // its own trailing newline.
                strKmlTag += System.Environment.NewLine;
                strKmlTag += sTime;

                // The data section is written only when at least one field is switched on. With
                // every flag false, the text ends after the time line, with no data title and no
                // opening or closing markup.
                if (useDataSonde || useDataOperatingMode || useDataSensitivityControl || useDataPowerSignal || useDataRadioSignal ||
                    useDataGenny33Signal || useDataGennyHFSignal || useDataSignalStrength || useDataDepth || useDataRTCUpdated ||
                    useDataDOPStatus || useDataBatteryStatus || useDataBladeAngle || useDataPaddleAngle || useDataTiltWarning ||
                    useDataOverloadWarning || useDataUserWarning || useDataStrikeAlertWarning || useDataPowerAudioIndicator ||
                    useDataRadioAudioIndicator || useDataGenny33AudioIndicator || useDataGennyHFAudioIndicator)
                {
                    strKmlTag += System.Environment.NewLine;
                    // The data title uses the data colour and the title text from resource 22113,
                    // with one blank line before it and one after it.
                    strKmlTag += FormatDataLine(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(22113));
                    strKmlTag += System.Environment.NewLine;
                    // The opening text must come before the first field line, and the matching
                    // closing text comes after the last one.
                    strKmlTag += KmlRowOpeningIfExtended(isExtended);
                    // Field lines always appear in the fixed order of these checks. Each one is
                    // built by BuildReportText from a label, the cell's text and a unit suffix,
                    // where an empty string means no unit.
                    if (useDataSonde == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(22118),
                                                                    dgvRow.Cells[ColumnLineSonde].Value.ToString(), "");

                    }
                    if (useDataOperatingMode == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(22109),
                                                                    dgvRow.Cells[ColumnOperatingMode].Value.ToString(), "");

                    }
                    if (useDataSensitivityControl == true)
                    {
                        // This label comes from GeneratedHelpers.StringTable.Get, while the other
                        // labels here come from the resource lookup.
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, GeneratedHelpers.StringTable.Get(1473),
                                                                    dgvRow.Cells[ColumnSensitivityControl].Value.ToString(), "");

                    }
                    if (useDataPowerSignal == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(22147),
                                                                    dgvRow.Cells[ColumnPowerSignal].Value.ToString(), "");
                    }
                    if (useDataRadioSignal == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(22172),
                                                                    dgvRow.Cells[ColumnRadioSignal].Value.ToString(), "");
                    }
                    if (useDataGenny33Signal == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(22197),
                                                                    dgvRow.Cells[ColumnGenny33Signal].Value.ToString(), "");
                    }

                    if (useDataGennyHFSignal == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(22228),
                                                                    dgvRow.Cells[ColumnGennyHFSignal].Value.ToString(), "");
                    }

                    if (useDataSignalStrength == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(12193),
                                                                    dgvRow.Cells[ColumnSignalStrength].Value.ToString(), "");
                    }

                    if (useDataDepth == true)
                    {
                        // Depth is the only field that takes its unit from the depth format
                        // setting read earlier.
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(12220),
                                                                    dgvRow.Cells[ColumnDepth].Value.ToString(), unitString);
                    }

                    if (useDataRTCUpdated == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(12161),
                                                                    dgvRow.Cells[ColumnRtcUpdated].Value.ToString(), "");
                    }

                    if (useDataDOPStatus == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(12347),
                                                                    dgvRow.Cells[ColumnDopStatus].Value.ToString(), "");
                    }

                    if (useDataBatteryStatus == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(12370),
                                                                    dgvRow.Cells[ColumnBatteryStatus].Value.ToString(), "");
                    }

                    if (useDataBladeAngle == true)
                    {
                        // Blade angle and paddle angle both pass resource 22061 as their unit
                        // suffix.
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(12379),
                                                                    dgvRow.Cells[ColumnBladeAngle].Value.ToString(), CatCommon.CommonData.Resource.GetResourceString(22061));
                    }

                    if (useDataPaddleAngle == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(12406),
                                                                    dgvRow.Cells[ColumnPaddleAngle].Value.ToString(), CatCommon.CommonData.Resource.GetResourceString(22061));
                    }

                    if (useDataTiltWarning == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(12179),
                                                                    dgvRow.Cells[ColumnTiltWarning].Value.ToString(), "");
                    }

                    if (useDataOverloadWarning == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(12297),
                                                                    dgvRow.Cells[ColumnOverloadWarning].Value.ToString(), "");
                    }

                    if (useDataUserWarning == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(4036),
                                                                    dgvRow.Cells[ColumnUserWarning].Value.ToString(), "");
                    }

                    if (useDataStrikeAlertWarning == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(12315),
                                                                    dgvRow.Cells[ColumnStrikeAlertWarning].Value.ToString(), "");
                    }


                    if (useDataPowerAudioIndicator == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(22184),
                                                                    dgvRow.Cells[ColumnPowerAudioIndicator].Value.ToString(), "");
                    }

                    if (useDataRadioAudioIndicator == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(22203),
                                                                    dgvRow.Cells[ColumnRadioAudioIndicator].Value.ToString(), "");
                    }

                    if (useDataGenny33AudioIndicator == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(22219),
                                                                    dgvRow.Cells[ColumnGenny33AudioIndicator].Value.ToString(), "");
                    }

                    if (useDataGennyHFAudioIndicator == true)
                    {
                        strKmlTag += BuildReportText(isExtended, strDataBackgroundColor, CatCommon.CommonData.Resource.GetResourceString(22241),
                                                                    dgvRow.Cells[ColumnGennyHFAudioIndicator].Value.ToString(), "");
                    }

                    // This closes what KmlRowOpeningIfExtended opened. In plain mode both return an empty
                    // string, so nothing is added.
                    strKmlTag += KmlRowClosingIfExtended(isExtended);
                }
			}
			catch(Exception ex)
			{
				// The exception is logged and not rethrown. The caller gets strKmlTag as it stood
				// at the moment of failure, with no sign that the text is incomplete.
				ExceptionLog.Instance.Write(CatCommon.CommonData.Resource.GetResourceString(22252), ex);
			}
		}

        /// <summary>
        /// Produces one header-style line. In extended mode the text sits between markup that
        /// carries the colour. In plain mode the colour is ignored and only the text and a newline
        /// are returned. Despite the parameter name, the callers here pass the serial number and
        /// the data section title.
        /// </summary>
        private string FormatDataLine(bool isExtended, 
                                            string strHeaderColumnColor,
                                            string strLogTime)
        {
            string strKmlTag;
            try
            {
                if (isExtended)
                {
                    // The pieces are joined as resource 22283, then the colour, then resource
                    // 22286, then the text, then resource 22297, then a newline. With the data
                    // colour and the data title, this wraps the title in that colour.
                    strKmlTag = CatCommon.CommonData.Resource.GetResourceString(22283) + strHeaderColumnColor + CatCommon.CommonData.Resource.GetResourceString(22286) + strLogTime +
                                CatCommon.CommonData.Resource.GetResourceString(22297) + System.Environment.NewLine;
                }
                else
                {
                   strKmlTag = strLogTime + System.Environment.NewLine;
                }
               return strKmlTag;
            }
            catch(Exception ex)
            {
                ExceptionLog.Instance.Write(CatCommon.CommonData.Resource.GetResourceString(22336), ex);
                // Returning an empty string on failure lets callers that use += carry on, adding
                // nothing for this line.
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the text that ends the extended data section, or an empty string in plain mode.
        /// Any exception is logged and turned into an empty string.
        /// </summary>
        private string KmlRowClosingIfExtended(bool isExtended)
        {
            try
            {
                string strKmlRowClosing = string.Empty;
                if (isExtended)
                {
                    
                    // The closing text is resource 22546 followed by a newline, so later appended
                    // text starts on a fresh line.
                    strKmlRowClosing = CatCommon.CommonData.Resource.GetResourceString(22546) + System.Environment.NewLine;
                }
                
                return strKmlRowClosing;
            }
           catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatCommon.CommonData.Resource.GetResourceString(22563), ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the opening part of the extended data section, or an empty string in plain mode.
        /// It must be used together with KmlRowClosingIfExtended so that the extended output stays
        /// balanced.
        /// </summary>
        private string KmlRowOpeningIfExtended(bool isExtended)
        {
            try
            {
                string strKmlRowOpening = string.Empty;
                if (isExtended)
                {
                    // The opening text comes from GeneratedHelpers.StringTable.Get and is followed
                    // by a newline, so the first field line starts on its own line.
                    strKmlRowOpening = GeneratedHelpers.StringTable.Get(12413) + System.Environment.NewLine;
                }

                return strKmlRowOpening;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(GeneratedHelpers.StringTable.Get(12450), ex);
                // On failure both the opening and the closing fall back to an empty string. If
                // only one of them fails, the extended output is left unbalanced.
                return string.Empty;
            }
        }

	}// eoc,CatDataForm
}// namespace
