/*
 * Applies a reference, plant number and free text chosen in a drop-down to the selected grid rows,
 * and also keeps the data table's column set and order, the status bar and the drop-down captions
 * in step with the grid. OnReferenceSelected stores the three chosen values in form fields and
 * calls StartReference. PopulateDataGridWithReference later reads those same fields, writes them
 * into the selected rows and each affected log file, then empties and refills the grid. The
 * remaining handlers cover focus, help keys, the KML options dialog and showing the selected row's
 * reference in the reference control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using CatCommon;
using CatCommon.LanguageData;
using CatCommon.CatLoggingData;
using CatCommon.CommonData;
using CatCommon.Globals;
using CatCommon.CatRegistry;
using CatCommon.Utilities;
using CatCommon.ExceptionLog;
using CatCommon.SelectionData;
using CatCommon.KMLOptionsForm;
using CatDataCollector.CatDataEvent;
using CatDataCollector.CatDataTable;
using CatDataCollector.DataCollectionData;
using CatDataCollector.ReferenceControl;

namespace CatDataCollector
{
    public partial class CatDataForm : Form
    {
        /// <summary>
        /// Callback for PopulateThreadFinished method
        /// </summary>
        public delegate void PopulateThreadFinished();

        /// <summary>
        /// Callback for ReferenceThreadFinished method
        /// </summary>
        public delegate void ReferenceThreadFinished();

        /// <summary>
        /// Callback for ExportThreadFinished method
        /// </summary>
        public delegate void ExportThreadFinished();

        /// <summary>
        ///  Update the datagrid
        /// </summary>
        public void PopulateDataGridWithReference()
        {
            string
                strTZDisplayName;
            TimeZoneInfo
                tz;
            List<Tuple<Date, string>>
                logReferenceList;
            DateFormat
                dfType;
            string
                selectionSerialNumber;

            MethodInvoker
                method;

            try
            {
                // The time zone is looked up by its exact display-name text from the registry, and
                // the local zone is kept when no system zone has that display name.
                strTZDisplayName = string.Empty;
                CatRegistry.Instance.GetTimeZone(ref strTZDisplayName);
                tz = TimeZoneInfo.Local;
                foreach (TimeZoneInfo itz in TimeZoneInfo.GetSystemTimeZones())
                {
                    if (string.Compare(strTZDisplayName, itz.DisplayName) == 0)
                    {
                        tz = itz;
                        break;
                    }
                }

                logReferenceList = new List<Tuple<Date, string>>();
                dfType = CatRegistry.Instance.GetDateFormat();
                selectionSerialNumber = string.Empty;
                // Only rows that are both selected and visible are used, in the grid's row order,
                // and they are grouped by serial number so each log file is read and written once
                // per run of consecutive rows.
                foreach (DataGridViewRow dataGridViewRow in dataGrid.Rows)
                {
                    if (dataGridViewRow.Selected == true)
                    {
                        if (dataGridViewRow.Visible == true)
                        {
						
                            // Update the reference and reference control
                            if (string.IsNullOrEmpty(selectionSerialNumber))
                            {
                                // The first qualifying row fixes the serial number of the first
                                // group.
                                selectionSerialNumber = dataGridViewRow.Cells[ColumnSerialNumber].Value.ToString();
                            }

                            string loggingDateUTC = dataGridViewRow.Cells[ColumnRtcDate].Value.ToString();
                            // Only the text before the first comma is kept as the date, so
                            // "01/02/2020, extra" becomes "01/02/2020"; a comma at position 0 or
                            // no comma leaves the text whole.
                            int periodIndex = loggingDateUTC.IndexOf(",");
                            if (periodIndex > 0)
                            {
                                loggingDateUTC = loggingDateUTC.Substring(0, periodIndex);

                            }

                            Date date = new Date();
                            date.ConvertStringToDate(loggingDateUTC, dfType);

                            string loggingTimeUTC = dataGridViewRow.Cells[ColumnRtcTime].Value.ToString();
                            // The time cell must hold three colon-separated numbers that each fit
                            // in a byte, e.g. "14:05:30" gives 14, 5 and 30; otherwise the
                            // conversion throws and the outer catch ends the whole run.
                            string[] timeParts = loggingTimeUTC.Split(':');
                            Time time = new Time(Convert.ToByte(timeParts[0]), Convert.ToByte(timeParts[1]), Convert.ToByte(timeParts[2]));
                                
                            // Conversion from the selected time zone to UTC
                             Date utcDate = new Date();
                             Time utcTime = new Time();
                             // The grid shows times in the registry time zone, so each row's date
                             // and time are converted back to UTC, which is what the log entries
                             // are matched on.
                             Utilities.ConvertTZtoUTC(date, time, tz, ref utcDate, ref utcTime);

                            // A row with the current serial number only joins the batch, and its
                            // grid cells take the new values straight away.
                            if (selectionSerialNumber == dataGridViewRow.Cells[ColumnSerialNumber].Value.ToString())
                            {
                                logReferenceList.Add(new Tuple<Date, string>(utcDate, utcTime.AsString()));

                                dataGridViewRow.Cells[ColumnDescription].Value = selectedReference;
                                dataGridViewRow.Cells[ColumnPlantNumber].Value = selectedPlantNumber;
                                dataGridViewRow.Cells[ColumnFreeText].Value = selectedFreeText;
                            }
                            else
                            {
                                // A new serial number closes the current batch: that serial's log
                                // file is read, every entry at the collected UTC date and time
                                // gets the new values, and the file is written back before this
                                // row starts the next batch.
                                if (logReferenceList.Count > 0)
                                {
                                    // Update all the tankers
									string logFullFilePath = CatLoggingData.FileName(selectionSerialNumber);
                                    CatLoggingData catLogData = new CatLoggingData();
                                    CatLoggingData.Read(logFullFilePath, ref catLogData);
                                    catLogData.UpdateLogReference(logReferenceList, selectedReference, selectedPlantNumber, selectedFreeText);
                                    catLogData.Write(logFullFilePath);

                                    // Start a new set
                                    logReferenceList.Clear();
                                    selectionSerialNumber = dataGridViewRow.Cells[ColumnSerialNumber].Value.ToString();

                                    logReferenceList.Add(new Tuple<Date, string>(utcDate, utcTime.AsString()));

                                    dataGridViewRow.Cells[ColumnDescription].Value = selectedReference;
                                    dataGridViewRow.Cells[ColumnPlantNumber].Value = selectedPlantNumber;
                                    dataGridViewRow.Cells[ColumnFreeText].Value = selectedFreeText;
                                }
                            }
                        }
                    }
                }

                // The last batch is never closed inside the loop, so it is written here; without
                // this step the final serial number's log file would not be updated.
                if (logReferenceList.Count > 0)
                {
                    // Update all the tankers
					string logFullFilePath = CatLoggingData.FileName(selectionSerialNumber);
                    CatLoggingData catLogData = new CatLoggingData();
                    CatLoggingData.Read(logFullFilePath, ref catLogData);
                    catLogData.UpdateLogReference(logReferenceList, selectedReference, selectedPlantNumber, selectedFreeText);
                    catLogData.Write(logFullFilePath);
                    logReferenceList.Clear();
                }

                // The grid is cleared through Invoke on the form's thread before PopulateDataGrid
                // reloads it from the updated log files.
                method = new MethodInvoker(ClearGridData);

                this.Invoke(method);
                this.PopulateDataGrid();
            }
            catch (Exception ex)
            {
                // Any failure is logged and not rethrown, so log files written for earlier batches
                // stay changed while later ones are skipped.
                ExceptionLog.Instance.Write("Error:Update tankers with reference", ex);
            }
        }

        /// <summary>
        /// map the altitude to a text parameter
        /// </summary>
        /// <param name="nValue">the numeric value</param>
        public static string ToAltitudeUnits(UInt32 nValue)
        {
            try
            {
                // Only the value 1 maps to "GGA"; every other value, including 0, gives "GLL",
                // which is also returned if an exception is caught.
                string strTemp = "GLL";
                switch (nValue)
                {
                    case 1:
                        strTemp = "GGA";
                        break;
                    default:
                        break;
                }
                return strTemp;

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error: Altitude method", ex);

                return "GLL";
            }
        }

        #region apply selection fields
        /// <summary>
        /// Apply the new column selection and ordering
        /// </summary>
        public void ApplyFieldSelection()
        {
            try
            {
                // The visible fields come back in display order and decide both which table
                // columns survive and where they are placed.
                List<string> OrderedDataColumns = new List<string>();
                DataCollectionData.DataCollectionData.Instance.GetVisibleFields(ref OrderedDataColumns);
                int nVisibleColumns = OrderedDataColumns.Count;
                // Nothing changes when no field is visible or the table has no columns or no rows.
                if (nVisibleColumns < 1 || 0 == CatDataTable.CatDataTable.Instance.mDataTable.Columns.Count ||
                    0 == CatDataTable.CatDataTable.Instance.mDataTable.Rows.Count)
                {
                    return;
                }

                // remove non visible columns
                List<DataColumn> RemoveList = new List<DataColumn>();
                foreach (DataColumn dataColumn in CatDataTable.CatDataTable.Instance.mDataTable.Columns)
                {
                    string szColumnName = dataColumn.ColumnName;
                    // Columns whose names start with the GPIO prefix are checked under that single
                    // prefix, so all of them are kept or removed together.
                    if (szColumnName.StartsWith(Constants.sDataColumns_GPIO))
                    {
                        szColumnName = Constants.sDataColumns_GPIO;
                    }
                    if (OrderedDataColumns.Contains(szColumnName) == false)
                    {
                        RemoveList.Add(dataColumn);
                    }
                }
                // Columns are removed in a second loop because removing them while enumerating the
                // Columns collection would throw.
                foreach (DataColumn dataColumn in RemoveList)
                {
                    CatDataTable.CatDataTable.Instance.mDataTable.Columns.Remove(dataColumn);
                }
                RemoveList.Clear();

                // Each display index from 0 to the visible count is moved to that ordinal, e.g.
                // the field with display index 0 becomes the table's first column.
                for (int i = 0; i < nVisibleColumns; i++)
                {
                    string szColumnName = DataCollectionData.DataCollectionData.Instance.GetNameFromDisplayIndex(i);
                    CatDataTable.CatDataTable.Instance.mDataTable.Columns[szColumnName].SetOrdinal(i);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error: Applying field selection", ex);
            }
        }
        #endregion

        /// <summary>
        /// Update the status bar
        /// </summary>
        public void SetRowColumnLabels()
        {
            try
            {
                // The label joins the row count directly to the rows text, then a space, the
                // columns text, a space and the column count, e.g. "120" + rows text + " " +
                // columns text + " 15".
                this.statusLabel.Text = 
                    String.Format("{0}{1} {2} {3}",
                         CatDataTable.CatDataTable.Instance.mRows.ToString(),
                         Constants.sDataFormRows,
                         Constants.sDataFormColumns,
                         CatDataTable.CatDataTable.Instance.mColumns.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("error", ex);
            }
        }
        #region event handlers

        /// <summary>
        /// set the focus
        /// </summary>
        private void FocusOnMouseEnter(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// set the focus
        /// </summary>
        /// <param name="sender">snd.</param>
        /// <param name="e">event data</param>
        private void FocusOnToolStripMouseEnter(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Handle KeyDown events
        /// </summary>
        /// <param name="sender">snd.</param>
        /// <param name="e">event data</param>
        private void OnHelpKeyDown(Object sender, KeyEventArgs e)
        {
            try
            {
                // Only Ctrl combinations are handled; plain F2 or F3 pass through untouched.
                if (e.Control == true)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.F2:
                            // Help is opened for the topic held in the form's Tag, and the key is
                            // marked handled so no other handler acts on it.
                            Utilities.LaunchHelp(this.Tag.ToString());
                            e.Handled = true;
                            break;

                        // Ctrl+F3 shows the form's Tag text in an information box; a null Tag
                        // throws and is logged by the catch.
                        case Keys.F3:
                            // process F3 request
                            // pop a message box showing the form name
                            MessageBox.Show(this.Tag.ToString(),
                                    "Form Name",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                            e.Handled = true;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error: in Key down", ex);
            }
        }
        /// <summary>
        /// Handle click event on KML button
        /// </summary>
        /// <param name="sender">sds</param>
        /// <param name="e">evnt</param>
        private void ShowKmlOptions(object sender, EventArgs e)
        {
            try
            {
                // The dialog is modal, so this handler waits until it closes and then disposes it.
                KMLOptionsForm kmlOptionsForm = new KMLOptionsForm();
                kmlOptionsForm.ShowDialog();
                kmlOptionsForm.Dispose();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Reference", ex);
            }
        }

        /// <summary>
        /// handle the selected event
        /// </summary>
        /// <param name="sender">control that signalled the event</param>
        /// <param name="e">event arguments</param>
        private void OnReferenceSelected(object sender, CatDataEvent.CatDataEvent.ReferenceEventArgs e)
        {
            try
            {
                // The drop-down is closed before the values are stored, so it is not left open
                // while the update starts.
                this.ReferenceDropDown.HideDropDown();
                // These three fields are what PopulateDataGridWithReference writes into the rows
                // and log files.
                selectedReference = e.mszReference;
                selectedPlantNumber = e.mszPlantNumber;
                selectedFreeText = e.mszFreeText;

                StartReference();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error:Tanker reference control event", ex);
            }
        }

        /// <summary>
        /// Handle change in selection
        /// </summary>
        /// <param name="sender">the text sender</param>
        /// <param name="e"> the event data</param>
        private void ShowSelectedReference(object sender, EventArgs e)
        {
            try
            {
                // Item 0 of SelectedRows supplies the three values; with no selected row the
                // indexer throws and the exception is only logged.
                referenceControl.Set(dataGrid.SelectedRows[0].Cells[ColumnDescription].Value.ToString(),
                    dataGrid.SelectedRows[0].Cells[ColumnPlantNumber].Value.ToString(), 
                    dataGrid.SelectedRows[0].Cells[ColumnFreeText].Value.ToString());
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error: selection changed in the datagridview", ex);
            }
        }

        /// <summary>
        /// handle getting focused
        /// </summary>
        /// <param name="sender">control that signalled the event</param>
        /// <param name="e">event arguments</param>
        private void FocusReferenceControl(object sender, EventArgs e)
        {
            // The focus is handed on to the reference control inside the drop-down.
            referenceControl.SetFocus();
        }

        /// <summary>
        /// Update the drop down captions
        /// </summary>
        /// <param name="sender">the text sender</param>
        /// <param name="e"> the event data</param>
        private void UpdateDropDownText(object sender, EventArgs e)
        {
            try
            {
                // Both captions show a localized heading followed by the number of selected rows,
                // e.g. heading + ": 3" when three rows are selected.
                this.ReferenceDropDown.Text = String.Format("{0}: {1}",
                    LanguageData.Instance.GetTagFromName(Constants.sDataForm_ReferenceDropDownHead, Constants.snReferenceDropDown_Caption),
                    dataGrid.SelectedRows.Count);

                this.ExportDropDown.Text = String.Format("{0}: {1}",
                    LanguageData.Instance.GetTagFromName(Constants.sDataForm_AnnotationDropDownHead, Constants.snAnnotationDropDown_Caption),
                    dataGrid.SelectedRows.Count);

                // Menu state is refreshed on each call so it follows the new selection count.
                UpdateMenuState();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error:painting datagridview", ex);
            }
        }
        #endregion
        /// <summary>
        /// Returns false only for a row that is visible, selected and has a record type cell equal
        /// to the Reference or PlantNumber column name; every other row, including hidden or
        /// unselected ones, returns true.
        /// </summary>
        private bool MatchesRowFilter(DataGridViewRow dataGridViewRow)
        {
            if (dataGridViewRow.Visible == true)
            {
                if (dataGridViewRow.Selected == true)
                {
                    // Equals(object, object) compares each constant with the cell value, so a null
                    // or non-string cell never matches and the row passes.
                    return (new[] { Constants.sDataColumns_Reference, Constants.sDataColumns_PlantNumber }.All(x =>
                        !Equals(x, dataGridViewRow.Cells[recordTypeColumnName].Value)));
                }
            }
            return true;

        }

        /// <summary>
        /// Called through Invoke from PopulateDataGridWithReference, so it runs on the form's
        /// thread. The grid is unbound, as in StartPopulate, so that the worker thread reloads the
        /// table unseen by the grid; FinishReference binds it again.
        /// </summary>
        private void ClearGridData()
        {
            dataGrid.DataSource = null;
            // Clearing Rows after unbinding removes any rows that remain once the data source is
            // gone, so the grid is empty before the reload.
            dataGrid.Rows.Clear();
        }
    }
}
