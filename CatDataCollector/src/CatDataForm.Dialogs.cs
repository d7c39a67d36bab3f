/*
 * Opens the main window's three settings dialogs and builds one data line of a placemark's
 * description. BuildReportText joins its parts and hands them to FormatDataLine, so data lines are
 * formatted the same way as title lines. Each handler shows its dialog modally and logs any
 * exception instead of passing it to the caller.
 */
namespace CatDataCollector
{
    using System;
    using System.Windows.Forms;
    using CatCommon.ExceptionLog;
    using CatDataCollector.FieldChooserForm;
    using CatDataCollector.DataFilterForm;
    using CatDataCollector.OptionsForm;
    public partial class CatDataForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds one data line of a placemark's description, "label: value unit", as FormatDataLine
        /// builds the title lines: in extended mode in the given colour, in plain mode as text alone.
        /// </summary>
        private string BuildReportText(bool isExtended, string strDataColumnColor, string label, string value, string unit)
        {
            try
            {
                // No space is put between value and unit, so label "Speed", value "12" and unit "
                // km/h" give "Speed: 12 km/h".
                string reportText = FormatDataLine(isExtended, strDataColumnColor, string.Concat(label, ": ", value, unit));
                return reportText;
            }
            catch (Exception ex)
            {
                CatCommon.ExceptionLog.ExceptionLog.Instance.Write("Error in method CreateExceptionString", ex);
            }
            // Reached only after a logged failure, so the description loses just this line.
            return string.Empty;
        }

        private void OpenFieldChooser(object sender, EventArgs e)
        {
            try
            {
                // Refilled before each showing, so the list matches the current saved field
                // choice.
                fieldChooserForm.Populate();
                this.fieldChooserForm.ShowDialog();
            }
            catch (Exception ex)
            {
                CatCommon.ExceptionLog.ExceptionLog.Instance.Write("Error to the Data Collector interface.\r\nPlease contact the Computer Services Department.", ex);
            }
        }

        private void OpenDataFilter(object sender, EventArgs e)
        {
            try
            {
                // Needs no refill here, because DataFilterForm rebuilds its tree whenever it
                // becomes visible.
                this.dataFilterForm.ShowDialog();
            }
            catch (Exception ex)
            {
                CatCommon.ExceptionLog.ExceptionLog.Instance.Write("Error to the Data Collector interface.\r\nPlease contact the Computer Services Department.", ex);
            }
        }

        private void OpenOptions(object sender, EventArgs e)
        {
            try
            {
                this.optionsForm.ShowDialog();
            }
            catch (Exception ex)
            {
                CatCommon.ExceptionLog.ExceptionLog.Instance.Write("Error to the Data Collector interface.\r\nPlease contact the Computer Services Department.", ex);
            }
        }
    }
}
