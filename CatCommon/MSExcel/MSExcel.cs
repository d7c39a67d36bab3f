using System.IO;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;

namespace CatCommon.MSExcel
{
    /// <summary>
    /// Spreadsheet work done through Excel's automation.
    /// </summary>
    public static class MSExcel
    {
        /// <summary>
        /// Turns the exported text file into a spreadsheet beside it, of the same name, with an auto
        /// filter on the header row. Errors go to the caller, which logs them.
        /// </summary>
        /// <param name="csvFile">Text file whose first line may be Excel's "sep=" line</param>
        /// <param name="isXls">True for an .xls file, false for an .xlsx file</param>
        public static void ReFormatCSV(string csvFile, bool isXls)
        {
            string target = Path.ChangeExtension(csvFile, isXls ? ".xls" : ".xlsx");
            Excel.XlFileFormat format = isXls ? Excel.XlFileFormat.xlExcel8 : Excel.XlFileFormat.xlOpenXMLWorkbook;

            Excel.Application xlApp = new Excel.Application();
            try
            {
                xlApp.Visible = false;
                xlApp.DisplayAlerts = false;

                Excel.Workbook wb = xlApp.Workbooks.Open(csvFile, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                try
                {
                    // The workbook becomes the target file, so the filter is saved into it.
                    wb.SaveAs(target, format);
                    Excel.Worksheet ws = (Excel.Worksheet)wb.Sheets[1];
                    ws.UsedRange.AutoFilter();
                    wb.Save();
                }
                finally
                {
                    wb.Close(false, Missing.Value, Missing.Value);
                }
            }
            finally
            {
                xlApp.Quit();
            }
        }
    }
}
