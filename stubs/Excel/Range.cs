// Stand-in for Excel's automation interop (Microsoft.Office.Interop.Excel). The real assembly drives
// an installed Excel, which this machine lacks, so this one hands on to NPOI to read and write real
// .xls and .xlsx files. It has only the members that this project's code calls.
using System;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        private int index;

        internal Worksheet(Workbook workbook, int index)
        {
            Workbook = workbook;
            this.index = index;
        }

        internal Workbook Workbook { get; }

        // Looked up on each use, as SaveAs to another kind of file replaces the NPOI workbook.
        internal ISheet Sheet
        {
            get { return Workbook.Book.GetSheetAt(index); }
        }

        // The rectangle from the first to the last used row and column; A1 on an empty sheet.
        public Range UsedRange
        {
            get
            {
                ISheet sheet = Sheet;
                int firstColumn = int.MaxValue;
                int lastColumn = -1;
                foreach (IRow row in sheet)
                {
                    if (row.FirstCellNum >= 0)
                    {
                        firstColumn = Math.Min(firstColumn, row.FirstCellNum);
                        lastColumn = Math.Max(lastColumn, row.LastCellNum - 1);
                    }
                }
                if (lastColumn < 0)
                {
                    return new Range(this, 0, 0, 0, 0, false);
                }
                return new Range(this, sheet.FirstRowNum, firstColumn, sheet.LastRowNum, lastColumn, false);
            }
        }
    }

    // A rectangle of cells, 0-based inside; Excel's row and column numbers start at 1.
    public class Range
    {
        private Worksheet worksheet;
        private int firstRow;
        private int firstColumn;
        private int lastRow;
        private int lastColumn;
        private bool byColumns;

        internal Range(Worksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn, bool byColumns)
        {
            this.worksheet = worksheet;
            this.firstRow = firstRow;
            this.firstColumn = firstColumn;
            this.lastRow = lastRow;
            this.lastColumn = lastColumn;
            this.byColumns = byColumns;
        }

        // The same cells, counted by column.
        public Range Columns
        {
            get { return new Range(worksheet, firstRow, firstColumn, lastRow, lastColumn, true); }
        }

        public int Count
        {
            get
            {
                int columns = lastColumn - firstColumn + 1;
                return byColumns ? columns : columns * (lastRow - firstRow + 1);
            }
        }

        public Range Cells
        {
            get { return new Range(worksheet, firstRow, firstColumn, lastRow, lastColumn, false); }
        }

        // One cell, counted from the top left cell of this range as 1, 1.
        public Range this[int row, int column]
        {
            get
            {
                int r = firstRow + row - 1;
                int c = firstColumn + column - 1;
                return new Range(worksheet, r, c, r, c, false);
            }
        }

        // The value of the top left cell: a double (dates and times too), a string, a bool, or null.
        public dynamic Value2
        {
            get
            {
                ICell cell = worksheet.Sheet.GetRow(firstRow)?.GetCell(firstColumn);
                if (cell == null)
                {
                    return null;
                }
                switch (cell.CellType)
                {
                    case CellType.Numeric:
                        return cell.NumericCellValue;
                    case CellType.String:
                        return cell.StringCellValue;
                    case CellType.Boolean:
                        return cell.BooleanCellValue;
                    default:
                        return null;
                }
            }
        }

        public Range EntireColumn
        {
            get
            {
                int lastSheetRow = worksheet.Workbook.Book.SpreadsheetVersion.LastRowIndex;
                return new Range(worksheet, 0, firstColumn, lastSheetRow, lastColumn, false);
            }
        }

        // Sets the number format of every used cell in the range.
        public string NumberFormat
        {
            set
            {
                ISheet sheet = worksheet.Sheet;
                int last = Math.Min(lastRow, sheet.LastRowNum);
                for (int r = Math.Max(firstRow, sheet.FirstRowNum); r <= last; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row == null)
                    {
                        continue;
                    }
                    for (int c = firstColumn; c <= lastColumn; c++)
                    {
                        ICell cell = row.GetCell(c);
                        if (cell != null)
                        {
                            cell.CellStyle = worksheet.Workbook.StyleWithFormat(cell.CellStyle, value);
                        }
                    }
                }
            }
        }

        // Puts an auto filter over the range, its first row holding the headers.
        public void AutoFilter()
        {
            worksheet.Sheet.SetAutoFilter(new CellRangeAddress(firstRow, lastRow, firstColumn, lastColumn));
        }
    }
}
