/*
 * Runs the form's three long jobs (populate, reference and export) on worker threads while a modal
 * wait dialog keeps the user out of the form. Each Start method resets the shared row and column
 * counters or the job's two events, starts a named worker that builds the job object with those
 * events and the form, and then blocks in waitForm.ShowDialog. FinishPopulate, FinishReference and
 * OpenExportedFile end that wait by closing waitForm. The export path shares the exportFileName
 * field: a save dialog sets it, Output branches on its extension, and OpenExportedFile opens it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;

using System.Reflection;

using CatDataCollector.DataCollectionData;
using CatCommon;
using CatCommon.CatRegistry;
using CatCommon.CommonData;
using CatCommon.ExceptionLog;
using CatCommon.LanguageData;
using CatDataCollector.CatDataEvent;
using CatDataCollector.CatDataTable;
using CatDataCollector.PopulateProcess;
using CatDataCollector.ReferenceProcess;
using CatDataCollector.PleaseWaitForm;
using CatCommon.Utilities;
using CatDataCollector.Export;

namespace CatDataCollector
{
    public partial class CatDataForm : Form
    {
        /// <summary>
        /// Runs on the UI thread. ShowDialog does not return until something closes waitForm, so
        /// the Finish step must run afterwards for the form to become usable again.
        /// </summary>
        void StartPopulate()
        {
            try
            {
                // Zeroing the counters first means UpdateMenuState sees an empty table and
                // disables the export items if the job produces nothing.
                CatDataTable.CatDataTable.Instance.mRows = 0;
                CatDataTable.CatDataTable.Instance.mColumns = 0;

                // Unbinding before Rows.Clear matters, because the grid does not allow its rows to
                // be cleared while it is bound to a data source.
                dataGrid.DataSource = null;
                dataGrid.Rows.Clear();

                // The events are reused across runs, so they are reset before the new worker can
                // wait on or set them.
                populateStartEvent.Reset();
                populateDoneEvent.Reset();

                // A new Thread is a foreground thread by default, so the process keeps running
                // until the job returns.
                populateThread = new Thread(RunPopulate);
                populateThread.Name = CatDataForm.FormText;
                populateThread.Start();

                // The worker is started before ShowDialog, since ShowDialog blocks this method
                // until the wait form is closed.
                waitForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        /// <summary>
        /// Worker thread body. The catch logs and swallows exceptions, because an unhandled
        /// exception on a worker thread would end the whole process.
        /// </summary>
        private void RunPopulate()
        {
            try
            {
                PopulateProcess.PopulateProcess pp = new PopulateProcess.PopulateProcess(populateStartEvent, populateDoneEvent, this);
                pp.Run();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        /// <summary>
        /// Binding comes first because the grid's columns only exist after binding. Every column is
        /// then unfrozen, labels are refreshed, and closing waitForm releases the ShowDialog call
        /// in StartPopulate.
        /// </summary>
        void FinishPopulate()
        {
            try
            {
                dataGrid.DataSource = CatDataTable.CatDataTable.Instance.mDataTable;
                foreach (DataGridViewColumn column in dataGrid.Columns)
                {
                    column.Frozen = false;
                }

                // set labels
                SetRowColumnLabels();

                waitForm.Close();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        /// <summary>
        /// Unlike StartPopulate, this leaves the grid bound; ClearGridData unbinds it before the
        /// reload, and FinishReference binds it again.
        /// </summary>
        void StartReference()
        {
            try
            {
                // This only zeroes the counters; any rows the worker adds are shown once
                // FinishReference rebinds.
                CatDataTable.CatDataTable.Instance.mRows = 0;
                CatDataTable.CatDataTable.Instance.mColumns = 0;

                referenceStartEvent.Reset();
                referenceDoneEvent.Reset();

                // This follows the same pattern as populate, but with its own thread field and its
                // own pair of events.
                referenceThread = new Thread(RunReference);
                referenceThread.Name = CatDataForm.FormText;
                referenceThread.Start();

                waitForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        /// <summary>
        /// As with RunPopulate, exceptions are logged here so that a failure inside
        /// ReferenceProcess cannot end the process.
        /// </summary>
        private void RunReference()
        {
            try
            {
                ReferenceProcess.ReferenceProcess rp = new ReferenceProcess.ReferenceProcess(referenceStartEvent, referenceDoneEvent, this);
                rp.Run();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        /// <summary>
        /// The steps and their order match FinishPopulate. The only difference is which ShowDialog
        /// call returns, the one in StartReference.
        /// </summary>
        void FinishReference()
        {
            try
            {
                dataGrid.DataSource = CatDataTable.CatDataTable.Instance.mDataTable;
                foreach (DataGridViewColumn column in dataGrid.Columns)
                {
                    column.Frozen = false;
                }

                // set labels
                SetRowColumnLabels();
                waitForm.Close();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        /// <summary>
        /// The item texts and enabled states are built from the language tags and the current data.
        /// Example: with mRows 10, Default true and one grid row failing MatchesRowFilter, all
        /// three items end up enabled with their plain texts.
        /// </summary>
        void UpdateMenuState()
        {
            bool export = true;
            bool refresh = true;
            try
            {
                // The base texts are set again on every call, so the suffixes added below never
                // pile up across repeated calls.
                ExportAllCellMenuItem.Text = LanguageData.Instance.GetTagFromName("mRun", "Run");
                ExportSelectedMenuItem.Text = LanguageData.Instance.GetTagFromName("mExport", "Export");
                ExportViewMenuItem.Text = LanguageData.Instance.GetTagFromName("mPrint", "Print");

                // With no rows, all three items get the Monitor suffix and all three are disabled.
                if (CatDataTable.CatDataTable.Instance.mRows == 0)
                {
                    string msg = LanguageData.Instance.GetTagFromName("mMonitor", "Monitor");
                    ExportAllCellMenuItem.Text += msg;
                    ExportSelectedMenuItem.Text += msg;
                    ExportViewMenuItem.Text += msg;
                    export = false;
                    refresh = false;
                }
                else
                {
                    // When Default is false, only the view item gets a suffix and is disabled; the
                    // two export items stay enabled.
                    if (!DataCollectionData.DataCollectionData.Instance.Default)
                    {
                        string msg = LanguageData.Instance.GetTagFromName("mChange", "Change");
                        ExportViewMenuItem.Text += msg;
                        refresh = false;
                    }
                    else
                    {
                        // All returns true for an empty grid, so a grid with no rows also takes
                        // this branch and disables the view item.
                        if (dataGrid.Rows.Cast<DataGridViewRow>().All(MatchesRowFilter))
                        {
                            string msg = LanguageData.Instance.GetTagFromName("mRefresh", "Refresh");
                            ExportViewMenuItem.Text += msg;
                            refresh = false;
                        }
                    }
                }

                ExportAllCellMenuItem.Enabled = export;
                ExportSelectedMenuItem.Enabled = export;
                ExportViewMenuItem.Enabled = refresh;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        /// <summary>
        /// Offers CSV and Excel output no matter how many rows the grid holds. Cancelling the
        /// dialog leaves exportFileName unchanged and starts nothing.
        /// </summary>
        private void ShowExportDialog(object sender, EventArgs e)
        {
            try
            {
                string dataFolder = string.Empty;
                CatRegistry.Instance.GetDataFolder(ref dataFolder);

                saveFileDialog.InitialDirectory = dataFolder;
                saveFileDialog.OverwritePrompt = true;
                // The name is an eight-digit date, a space and six time digits (24-hour clock).
                // Invariant culture keeps the digits and separators the same on every locale.
                saveFileDialog.FileName = DateTime.Now.ToString("yyyyMMdd HHmmss", System.Globalization.CultureInfo.InvariantCulture);
                // Filter indexes are 1-based, and the first pair (CSV) is selected by default.
                saveFileDialog.Filter = ("CSV file (*.csv)|*.csv|Excel file (*.xls)|*.xls");
                DialogResult res = saveFileDialog.ShowDialog();
                if (res == DialogResult.OK)
                {
                    // exportFileName carries the chosen path. Output picks the exporter by its
                    // extension, and OpenExportedFile opens it.
                    exportFileName = saveFileDialog.FileName;
                    StartExport();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        /// <summary>
        /// Works like ShowExportDialog, but narrows the choice of file types based on the grid's
        /// row count.
        /// </summary>
        private void ShowExportDialogWithLimit(object sender, EventArgs e)
        {
            try
            {
                string dataFolder = string.Empty;
                CatRegistry.Instance.GetDataFolder(ref dataFolder);

                saveFileDialog.InitialDirectory = dataFolder;
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.FileName = DateTime.Now.ToString("yyyyMMdd HHmmss", System.Globalization.CultureInfo.InvariantCulture);
                // Example: with 70000 rows only CSV is offered. With 65535 rows or fewer, CSV and
                // Excel are both offered.
                if (dataGrid.RowCount > 65535)
                {
                    saveFileDialog.Filter = ("CSV file (*.csv)|*.csv");
                }
                else
                {
                    saveFileDialog.Filter = ("CSV file (*.csv)|*.csv|Excel file (*.xls)|*.xls");
                }
                DialogResult res = saveFileDialog.ShowDialog();
                if (res == DialogResult.OK)
                {
                    exportFileName = saveFileDialog.FileName;
                    StartExport();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        /// <summary>
        /// Offers only HTML. Output sends any extension other than .csv, .xls or .xlsx to
        /// ExportKmlFile, so this path ends up there.
        /// </summary>
        private void ShowViewExportDialog(object sender, EventArgs e)
        {
            try
            {
                string dataFolder = string.Empty;
                CatRegistry.Instance.GetDataFolder(ref dataFolder);

                // Unlike the other two handlers, this one builds a fresh dialog each time, so the
                // form's saveFileDialog keeps its own settings.
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.InitialDirectory = dataFolder;
                dlg.OverwritePrompt = true;
                dlg.FileName = DateTime.Now.ToString("yyyyMMdd HHmmss", System.Globalization.CultureInfo.InvariantCulture);
                dlg.Filter = ("HTML file (*.html)|*.html");
                DialogResult res = dlg.ShowDialog();
                if (res == DialogResult.OK)
                {
                    exportFileName = dlg.FileName;
                    StartExport();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        private void StartExport()
        {
            try
            {
                // The same reset, thread and modal-wait order as StartPopulate. It uses the export
                // events and exportThread instead.
                exportStartEvent.Reset();
                exportStopEvent.Reset();

                exportThread = new Thread(RunExport);
                exportThread.Name = CatDataForm.FormText;
                exportThread.Start();

                waitForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        /// <summary>
        /// Runs ExportThread on the worker. Any exception is logged and is not passed back to the
        /// UI thread.
        /// </summary>
        private void RunExport()
        {
            try
            {
                ExportThread et = new ExportThread(exportStartEvent, exportStopEvent, this);
                et.Run();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        /// <summary>
        /// Closes the wait dialog first, which lets StartExport's ShowDialog return. Opening only
        /// happens when FindExecutable returns a non-empty result.
        /// </summary>
        void OpenExportedFile()
        {
            try
            {
                waitForm.Close();

                string application = Utilities.FindExecutable(exportFileName);
                if (!string.IsNullOrEmpty(application))
                {
                    // With the file path as the argument, Process.Start opens the file with its
                    // associated application.
                    System.Diagnostics.Process.Start(exportFileName);
                }
            }
            catch (Exception ex)
            {
                // A failure to start the application lands here. It is logged, and a warning box
                // shows the localized text followed by the path on a new line.
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);

                string title = LanguageData.Instance.GetTagFromName("Error", "Error");

                string msg = LanguageData.Instance.GetTagFromName("Open", "Could not open the file because no application is configured to so:");
                string str = msg + Environment.NewLine + exportFileName;
                MessageBox.Show(str, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Public so the export worker can call it. The exporter is chosen from exportFileName.
        /// </summary>
        public void Output()
        {
            try
            {
                CatDataEvent.CatDataEvent.OutputEventArgs e = new CatDataEvent.CatDataEvent.OutputEventArgs(exportFileName);

                // GetExtension includes the leading dot. Example: "20240101 120000.xls" gives
                // ".xls".
                string ext = System.IO.Path.GetExtension(exportFileName);
                // This is an ordinal, case-sensitive comparison, so ".CSV" does not match and
                // falls through to the final branch.
                if (string.Compare(ext, ".csv") == 0)
                {
                    ExportCsv(this, e);
                }
                else if (string.Compare(ext, ".xls") == 0 || string.Compare(ext, ".xlsx") == 0)
                {
                    ExportExcelFile(this, e);
                    // This runs after ExportExcelFile because it reopens the finished file through
                    // Excel and writes the column formats back into it.
                    ExcelDateFormatConversion(exportFileName);
                }
                else
                {
                    ExportKmlFile(this, e);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

        /// <summary>
        /// Uses Excel automation to change the number format of whole columns, chosen by their
        /// header text, and then saves over the same file.
        /// </summary>
        private void ExcelDateFormatConversion(string szFileName)
        {
            try
            {
                Excel.Application xlApp = new Excel.Application();

                // Excel stays hidden, and suppressing alerts keeps Save and Close from stopping on
                // prompts with no user to answer them.
                xlApp.Visible = false;
                xlApp.DisplayAlerts = false;

                // Each Missing.Value leaves one of Open's optional parameters at Excel's default.
                Excel.Workbook wb = xlApp.Workbooks.Open(szFileName, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

                // Excel collections are 1-based, so index 1 is the first sheet.
                Excel.Worksheet ws = (Excel.Worksheet)wb.Sheets[1];
                Excel.Range rg = ws.UsedRange;

                DateFormat df = CatRegistry.Instance.GetDateFormat();

                // Cells on a Range are indexed relative to that range, so row 1 is the top row of
                // the used area, read here as the header row.
                int row = 1;
                for (int column = 1; column <= rg.Columns.Count; column++)
                {
                    string first = rg.Cells[row, column].Value2;
                    // The comparison ignores case. An empty header cell gives null, which matches
                    // none of the names, so its column is left alone.
                    if (string.Compare(first, ColumnRtcDate, true) == 0 || string.Compare(first, ColumnUtcDate, true) == 0)
                    {
                        // Date columns take the short date pattern of the current culture, so the
                        // result follows the machine's regional settings.
                        rg.Cells[row, column].EntireColumn.NumberFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                    }
                    else if (string.Compare(first, ColumnRtcTime, true) == 0)
                    {
                        rg.Cells[row, column].EntireColumn.NumberFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
                    }
                    else if (string.Compare(first, ColumnUtcTime, true) == 0)
                    {
                        // UTC time columns use a fixed time format that does not depend on
                        // culture, unlike the RTC time column above.
                        rg.Cells[row, column].EntireColumn.NumberFormat = "hh:mm:ss";
                    }
                    else if (
                        string.Compare(first, ColumnSignalStrength, true) == 0 ||
                        string.Compare(first, ColumnPowerSignal, true) == 0 ||
                        string.Compare(first, ColumnRadioSignal, true) == 0 ||
                        string.Compare(first, ColumnGenny33Signal, true) == 0 ||
                        string.Compare(first, ColumnGennyHFSignal, true) == 0)
                    {
                        rg.Cells[row, column].EntireColumn.NumberFormat = "yyyy/mm/dd hh:mm:ss";
                    }
                }

                // Save writes back to the path the workbook was opened from. Quit then ends the
                // hidden Excel instance.
                wb.Save();
                wb.Close(Missing.Value, Missing.Value, Missing.Value);
                xlApp.Quit();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(CatDataForm.FormText, ex);
            }
        }

    }
}
