// Stand-in for Excel's automation interop (Microsoft.Office.Interop.Excel). The real assembly drives
// an installed Excel, which this machine lacks, so this one hands on to NPOI to read and write real
// .xls and .xlsx files. It has only the members that this project's code calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlOpenXMLWorkbook = 51,
        xlExcel8 = 56
    }

    public class Application
    {
        /// <summary>
        /// In this stub the property only keeps its value, unlike Excel, where setting Visible
        /// shows or hides the Excel window.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Only stored in this stub, unlike Excel, where false suppresses its prompts and alerts.
        /// </summary>
        public bool DisplayAlerts { get; set; }

        public Workbooks Workbooks { get; } = new Workbooks();

        // There is no Excel process to end.
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        /// <summary>
        /// Every argument but filename is ignored in this stub, unlike Excel, which honours
        /// readOnly, password, format, delimiter and the others.
        /// </summary>
        public Workbook Open(string filename, object updateLinks, object readOnly, object format, object password,
            object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
            object notify, object converter, object addToMru, object local, object corruptLoad)
        {
            return new Workbook(filename);
        }
    }

    public class Workbook
    {
        private IWorkbook book;
        private string path;
        private bool fromText;
        private Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();

        internal Workbook(string filename)
        {
            path = filename;
            string ext = Path.GetExtension(filename).ToLowerInvariant();
            if (ext == ".xls" || ext == ".xlsx")
            {
                using (FileStream stream = File.OpenRead(filename))
                {
                    book = ext == ".xls" ? (IWorkbook)new HSSFWorkbook(stream) : new XSSFWorkbook(stream);
                }
            }
            else
            {
                fromText = true;
                ReadText(filename);
            }
        }

        public Sheets Sheets
        {
            get { return new Sheets(this); }
        }

        internal IWorkbook Book
        {
            get { return book; }
        }

        // Writes back in the format the workbook was opened from.
        public void Save()
        {
            if (fromText)
            {
                // Excel saves a workbook opened from a text file back as text; this stub throws
                // instead.
                throw new NotSupportedException("A workbook opened from a text file must be saved with SaveAs.");
            }
            Write();
        }

        // The kind of file follows the extension of filename; fileFormat is taken as Excel's callers pass it.
        public void SaveAs(string filename, object fileFormat)
        {
            bool xls = Path.GetExtension(filename).ToLowerInvariant() == ".xls";
            if (xls != (book is HSSFWorkbook))
            {
                book = Convert(book, xls);
                styles.Clear();
            }
            path = filename;
            fromText = false;
            Write();
        }

        /// <summary>
        /// The filename and routeWorkbook arguments are ignored in this stub, unlike Excel, which
        /// saves under filename when saveChanges is true.
        /// </summary>
        public void Close(object saveChanges, object filename, object routeWorkbook)
        {
            if (saveChanges is bool && (bool)saveChanges)
            {
                Save();
            }
            book.Close();
        }

        // A style like the given one but with the given number format, made once per pair.
        internal ICellStyle StyleWithFormat(ICellStyle style, string format)
        {
            short formatIndex = book.CreateDataFormat().GetFormat(format);
            string key = style.Index + "/" + formatIndex;
            ICellStyle result;
            if (!styles.TryGetValue(key, out result))
            {
                result = book.CreateCellStyle();
                result.CloneStyleFrom(style);
                result.DataFormat = formatIndex;
                styles[key] = result;
            }
            return result;
        }

        private void Write()
        {
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                book.Write(stream);
            }
        }

        // Reads a text file as Excel does: the separator comes from a first "sep=" line, else from the
        // current culture; numbers, short dates and times become numeric cells, the rest text.
        private void ReadText(string filename)
        {
            book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet(WorkbookUtil.CreateSafeSheetName(Path.GetFileNameWithoutExtension(filename)));
            CultureInfo culture = CultureInfo.CurrentCulture;
            string[] lines = File.ReadAllLines(filename, Encoding.Default);
            string separator = culture.TextInfo.ListSeparator;
            int first = 0;
            if (lines.Length > 0 && lines[0].StartsWith("sep=", StringComparison.OrdinalIgnoreCase))
            {
                separator = lines[0].Substring(4);
                first = 1;
            }
            ICellStyle dateStyle = StyleWithFormat(book.GetCellStyleAt(0), "m/d/yy");
            ICellStyle timeStyle = StyleWithFormat(book.GetCellStyleAt(0), "h:mm:ss");
            for (int i = first; i < lines.Length; i++)
            {
                string[] fields = lines[i].Split(new string[] { separator }, StringSplitOptions.None);
                IRow row = null;
                for (int j = 0; j < fields.Length; j++)
                {
                    string field = fields[j];
                    if (field.Length == 0)
                    {
                        continue;
                    }
                    if (row == null)
                    {
                        row = sheet.CreateRow(i - first);
                    }
                    ICell cell = row.CreateCell(j);
                    DateTime date;
                    double number;
                    if (DateTime.TryParseExact(field, culture.DateTimeFormat.ShortDatePattern, culture, DateTimeStyles.None, out date))
                    {
                        cell.SetCellValue(date);
                        cell.CellStyle = dateStyle;
                    }
                    else if (DateTime.TryParseExact(field, "H:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    {
                        cell.SetCellValue(date.TimeOfDay.TotalDays);
                        cell.CellStyle = timeStyle;
                    }
                    else if (double.TryParse(field, NumberStyles.Float, culture, out number))
                    {
                        cell.SetCellValue(number);
                    }
                    else
                    {
                        cell.SetCellValue(field);
                    }
                }
            }
        }

        // Copies the sheets into a workbook of the other kind: cell values and number formats, which is
        // all that a workbook opened from text holds.
        private static IWorkbook Convert(IWorkbook source, bool xls)
        {
            IWorkbook target = xls ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            IDataFormat formats = target.CreateDataFormat();
            Dictionary<string, ICellStyle> targetStyles = new Dictionary<string, ICellStyle>();
            for (int i = 0; i < source.NumberOfSheets; i++)
            {
                ISheet from = source.GetSheetAt(i);
                ISheet to = target.CreateSheet(from.SheetName);
                foreach (IRow row in from)
                {
                    IRow newRow = to.CreateRow(row.RowNum);
                    foreach (ICell cell in row)
                    {
                        ICell newCell = newRow.CreateCell(cell.ColumnIndex);
                        if (cell.CellType == CellType.Numeric)
                        {
                            newCell.SetCellValue(cell.NumericCellValue);
                        }
                        else if (cell.CellType == CellType.Boolean)
                        {
                            newCell.SetCellValue(cell.BooleanCellValue);
                        }
                        else if (cell.CellType == CellType.String)
                        {
                            newCell.SetCellValue(cell.StringCellValue);
                        }
                        if (cell.CellStyle.DataFormat != 0)
                        {
                            string format = cell.CellStyle.GetDataFormatString();
                            ICellStyle style;
                            if (!targetStyles.TryGetValue(format, out style))
                            {
                                style = target.CreateCellStyle();
                                style.DataFormat = formats.GetFormat(format);
                                targetStyles[format] = style;
                            }
                            newCell.CellStyle = style;
                        }
                    }
                }
            }
            return target;
        }
    }

    public class Sheets
    {
        private Workbook workbook;

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        // Excel counts sheets from 1.
        public object this[int index]
        {
            // There is no range check here, so a wrong index fails only when the sheet is first
            // used, while Excel fails on the lookup itself.
            get { return new Worksheet(workbook, index - 1); }
        }
    }
}
