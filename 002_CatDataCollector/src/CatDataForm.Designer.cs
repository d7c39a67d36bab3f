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
        private string BuildReportText(bool threadAbortException, string modulename, string collectionname, string exception, string stacktrace)
        {
            try
            {
                string reportText;
                if (threadAbortException)
                {
                    reportText = string.Concat(new string[] { "<log source=\"", modulename, "\" category=\"", collectionname, "\" exceptiontype=\"", exception, stacktrace, "]]>", Environment.NewLine });
                    return reportText;
                }
                reportText = string.Concat(collectionname, "\" category=\"", exception, stacktrace, Environment.NewLine);
                return reportText;
            }
            catch (Exception ex)
            {
                CatCommon.ExceptionLog.ExceptionLog.Instance.Write("Error in method CreateExceptionString", ex);
            }
            return string.Empty;
        }

        private void OpenFieldChooser(object sender, EventArgs e)
        {
            try
            {
                fieldChooserForm.Populate();
                DialogResult fieldChooserFormResult = this.fieldChooserForm.ShowDialog();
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
                DialogResult dataFilterFormResult = this.dataFilterForm.ShowDialog();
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
                DialogResult optionsFormResult = this.optionsForm.ShowDialog();
            }
            catch (Exception ex)
            {
                CatCommon.ExceptionLog.ExceptionLog.Instance.Write("Error to the Data Collector interface.\r\nPlease contact the Computer Services Department.", ex);
            }
        }
    }
}
