// Stand-in of Microsoft.Office.Interop.Excel, which NuGet doesn't serve and which needs Excel: the
// members that ExcelApi calls, handing the workbook work to NPOI. These are plain objects, not COM
// objects, so Marshal.ReleaseComObject refuses them.
using System;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application() { Workbooks = new Workbooks(); }
        public Workbooks Workbooks { get; }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename) => new Workbook(Filename);
    }

    /// <summary>The workbook is read into memory; Save writes it back to its file.</summary>
    public class Workbook
    {
        readonly string path;
        internal readonly IWorkbook Book;
        internal Workbook(string path)
        {
            this.path = path;
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Book = WorkbookFactory.Create(stream);
            }
            Worksheets = new Sheets(this);
        }
        public Sheets Worksheets { get; }
        public void Save()
        {
            using (var stream = new FileStream(path, FileMode.Create))
            {
                Book.Write(stream, true);
            }
        }
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool save && save) { Save(); }
            Book.Close();
        }
    }

    public class Sheets
    {
        readonly Workbook book;
        internal Sheets(Workbook book) { this.book = book; }
        /// <summary>A sheet by name, or by its 1-based position.</summary>
        public object this[object Index] => new Worksheet(Index is int i ? book.Book.GetSheetAt(i - 1) : book.Book.GetSheet((string)Index)
            ?? throw new ArgumentException("No such sheet: " + Index));
    }

    public class Worksheet
    {
        internal readonly ISheet Sheet;
        internal Worksheet(ISheet sheet) { Sheet = sheet; Range = new RangeSelector(this); }
        public RangeSelector Range { get; }
        public void Protect(object Password) { Sheet.ProtectSheet((string)Password); }
        /// <summary>
        /// The password is ignored in this stub, unlike Excel, which raises an error for a wrong
        /// one.
        /// </summary>
        public void Unprotect(object Password) { Sheet.ProtectSheet(null); }
    }

    /// <summary>Range["B5"] and Range["B5", "S9"], in A1 notation.</summary>
    public class RangeSelector
    {
        readonly Worksheet sheet;
        internal RangeSelector(Worksheet sheet) { this.sheet = sheet; }
        public Range this[object Cell1] => this[Cell1, Cell1];
        public Range this[object Cell1, object Cell2]
        {
            get
            {
                CellReference a = Parse(Cell1), b = Parse(Cell2);
                return new Range(sheet.Sheet, a.Row, a.Col, b.Row, b.Col);
            }
        }
        static CellReference Parse(object cell)
        {
            string text = cell as string;
            if (text == null || !Regex.IsMatch(text, "^[A-Za-z]{1,3}[1-9][0-9]*$")) { throw new ArgumentException("Not a cell address: " + cell); }
            return new CellReference(text.ToUpperInvariant());
        }
    }

    public class Range
    {
        readonly ISheet sheet;
        readonly int row1, col1, row2, col2;
        internal Range(ISheet sheet, int row1, int col1, int row2, int col2)
        {
            this.sheet = sheet;
            this.row1 = row1; this.col1 = col1; this.row2 = row2; this.col2 = col2;
        }

        /// <summary>One value for every cell, or a 2-D array laid from the top left cell.</summary>
        public object Value2
        {
            set
            {
                for (int r = row1; r <= row2; r++)
                {
                    for (int c = col1; c <= col2; c++)
                    {
                        object v = value is object[,] a ? (r - row1 < a.GetLength(0) && c - col1 < a.GetLength(1) ? a[r - row1, c - col1] : null) : value;
                        ICell cell = (sheet.GetRow(r) ?? sheet.CreateRow(r)).GetCell(c, MissingCellPolicy.CREATE_NULL_AS_BLANK);
                        // Every value is stored as text in this stub, unlike Excel, where numbers
                        // written through Value2 stay numbers.
                        if (v == null) { cell.SetBlank(); } else { cell.SetCellValue(Convert.ToString(v)); }
                    }
                }
            }
        }

        /// <summary>
        /// Only the top left cell's font is read here, unlike Excel, which gives null for a
        /// property that differs across the range.
        /// </summary>
        public Font Font => new Font(sheet.Workbook.GetFontAt(((sheet.GetRow(row1)?.GetCell(col1))?.CellStyle ?? sheet.Workbook.GetCellStyleAt(0)).FontIndex));
    }

    public class Font
    {
        readonly IFont font;
        internal Font(IFont font) { this.font = font; }
        public bool Bold => font.IsBold;
        public bool Italic => font.IsItalic;
        /// <summary>Excel's Variant: the XlUnderlineStyle number of the font's underline.</summary>
        public dynamic Underline
        {
            get
            {
                switch (font.Underline)
                {
                    case FontUnderlineType.None: return (int)XlUnderlineStyle.xlUnderlineStyleNone;
                    case FontUnderlineType.Double: return (int)XlUnderlineStyle.xlUnderlineStyleDouble;
                    case FontUnderlineType.SingleAccounting: return (int)XlUnderlineStyle.xlUnderlineStyleSingleAccounting;
                    case FontUnderlineType.DoubleAccounting: return (int)XlUnderlineStyle.xlUnderlineStyleDoubleAccounting;
                    default: return (int)XlUnderlineStyle.xlUnderlineStyleSingle;
                }
            }
        }
    }

    public enum XlUnderlineStyle
    {
        xlUnderlineStyleNone = -4142,
        xlUnderlineStyleDouble = -4119,
        xlUnderlineStyleSingle = 2,
        xlUnderlineStyleSingleAccounting = 4,
        xlUnderlineStyleDoubleAccounting = 5
    }
}
