/*
 * Wraps one Excel workbook through COM interop so the caller can write values into cells and
 * protect sheets. The constructor starts Excel, opens the file and keeps its worksheet collection.
 * Callers then pick a sheet with Sheet_Select, pick a cell or block with Cell_SetRange, and only
 * then write, read font flags or protect, since those all act on the held sheet or range. Each COM
 * object lives in its own field and is released when replaced or in Dispose. Range-selection
 * failures are reported by a message box and ErrorFlag rather than thrown.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ModelAutoPlacement
{
    internal class ExcelApi : IDisposable
    {

        #region　■■ 変数 ■■
        /// <summary>
        /// Kept only for the Open call in the constructor.
        /// </summary>
        private string _FilePath;                   // ファイルパス

        /// <summary>
        /// Held separately from each other so that every intermediate COM object can be released on
        /// its own in Release_All.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application xlsApp;
        private Microsoft.Office.Interop.Excel.Workbooks xlsBooks;
        private Microsoft.Office.Interop.Excel.Workbook xlsBook;
        private Microsoft.Office.Interop.Excel.Sheets xlsSheets;
        private Microsoft.Office.Interop.Excel.Worksheet xlsSheet;

        /// <summary>
        /// The current target of the Cell_ members; each Cell_SetRange call releases the previous
        /// range before replacing it.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range xlsRange;

        /// <summary>
        /// True only after the two-cell Cell_SetRange overload; the other overloads and
        /// Release_Range reset it.
        /// </summary>
        private bool IsMultiSelectedCell = false;       // 範囲選択モードにしているか？

        private int _endRow = 0;    // シート内の最後の行を取得

        /// <summary>
        /// Cellの位置指定にエラーが発生するとフラグが立つ
        /// </summary>
        public bool ErrorFlag { get; set; } = false;

        public int EndRow => _endRow;

        #endregion
        #region　■■ プロパティ ■■
        /// <summary>
        /// Cellのフォントが太字かどうかを得る
        /// </summary>
        public bool Cell_FontBold { get => xlsRange.Font.Bold; }

        /// <summary>
        /// Cellのフォントが斜体体かどうかを得る
        /// </summary>
        public bool Cell_FontItalic { get => xlsRange.Font.Italic; }

        /// <summary>
        /// Cellのフォントに下線がついているかどうかを得る
        /// </summary>
        public bool Cell_FontUnderLine { get => xlsRange.Font.Underline != (int)XlUnderlineStyle.xlUnderlineStyleNone; }
        #endregion

        #region　■■ コンストラクタ ■■
        /// <summary>
        /// Excelを起動してブックを開く
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        public ExcelApi(string filePath)
        {
            // Excel starts before the file opens, so a failing Open leaves xlsApp and xlsBooks set
            // while xlsBook stays null.
            _FilePath = filePath;
            xlsApp = new Microsoft.Office.Interop.Excel.Application();
            xlsBooks = xlsApp.Workbooks;
            xlsBook = xlsBooks.Open(_FilePath);
            xlsSheets = xlsBook.Worksheets;
        }
        #endregion

        #region　■■ シート選択処理 ■■
        /// <summary>
        /// シートを名前で選択
        /// </summary>
        /// <param name="sheetName">シート名</param>
        public void Sheet_Select(string sheetName)
        {
            // The old range belongs to the old sheet, so it is released first, then the sheet
            // itself.
            Release_Range();
            Release_Sheet();
            // A name not in the workbook throws here, with no catch in this method.
            xlsSheet = (Microsoft.Office.Interop.Excel.Worksheet)xlsSheets[sheetName];
        }
        #endregion

        #region　■■ Cellの位置を指定処理 ■■

        /// <summary>
        /// Cell位置を指定
        /// </summary>
        /// <param name="cell">位置指定</param>
        /// <returns></returns>
        public void Cell_SetRange(string cell)
        {
            try
            {
                Release_Range();
                // If no sheet has been selected, xlsSheet is null, and the exception lands in the
                // catch below like a bad address.
                xlsRange = xlsSheet.Range[cell];
                IsMultiSelectedCell = false;
            }
            catch
            {
                MessageBox.Show("Cellの位置指定でエラーが発生しました。[1]", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The flag stays true until a caller resets it through the setter; later
                // successful calls do not clear it.
                ErrorFlag = true;
            }
        }
        /// <summary>
        /// Cell位置を指定
        /// </summary>
        /// <param name="col">列位置を指定　A:0</param>
        /// <param name="row">行番号を指定　0</param>
        /// <returns></returns>
        public void Cell_SetRange(int col, int row)
        {
            try
            {
                Release_Range();
                // Converts the zero-based col to a one-based column number, so col 0 gives "A" and
                // col 27 gives ConvertAlphabet(28) = "AB". With row 4, the address becomes "AB5".
                string cell = ConvertAlphabet(col + 1);
                xlsRange = xlsSheet.Range[cell + (row + 1)];
                IsMultiSelectedCell = false;
            }
            catch
            {
                MessageBox.Show("Cellの位置指定でエラーが発生しました。[2]", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorFlag = true;
            }
        }
        /// <summary>
        /// 範囲指定でCell位置を指定
        /// </summary>
        /// <param name="cell1"></param>
        /// <param name="cell2"></param>
        /// <returns></returns>
        public void Cell_SetRange(string cell1, string cell2)
        {
            try
            {
                Release_Range();
                // Excel takes the two corners as a rectangle, so "A1" and "C3" select nine cells.
                xlsRange = xlsSheet.Range[cell1, cell2];
                IsMultiSelectedCell = true;
            }
            catch
            {
                MessageBox.Show("Cellの位置指定でエラーが発生しました。[3]", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorFlag = true;
            }
        }
        #endregion
        #region　■■ Cellへの値の書き込み処理 ■■
        /// <summary>
        /// 最後に指定したCellに値を書き込む
        /// </summary>
        public void Cell_SetValue(string value)
        {
            // Not guarded: with no range selected this throws to the caller.
            xlsRange.Value2 = value;
        }

        /// <summary>
        /// 最後に指定した範囲に配列の値を左上から書き込む
        /// </summary>
        public void Cell_SetValue(object[,] values)
        {
            // Excel maps the array's first dimension to rows and its second to columns, starting
            // at the range's top-left cell.
            xlsRange.Value2 = values;
        }
        #endregion
        #region　■■ 保存（セーブ）処理 ■■

        public bool Save_Book()
        {
            xlsBook.Save();

            // The result is true whenever Save returns, since a failed save throws instead.
            return true;
        }
        #endregion
        #region　■■ COMオブジェクトの解放処理 ■■


        /// <summary>
        /// Excel： 指定オブジェクトの解放処理
        /// </summary>
        private void Release_Range()
        {
            if (xlsRange != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsRange);
                xlsRange = null;
                IsMultiSelectedCell = false;
            }
        }
        /// <summary>
        /// ワークシート（Excelシート）の解放処理
        /// </summary>
        private void Release_Sheet()
        {
            if (xlsSheet != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsSheet);
                xlsSheet = null;
            }
        }
        /// <summary>
        /// シートコレクションの解放処理
        /// </summary>
        private void Release_Sheets()
        {
            if (xlsSheets != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsSheets);
                xlsSheets = null;
            }
        }
        /// <summary>
        /// ワークブック（Excelファイル）の解放処理
        /// </summary>
        private void Release_Book()
        {
            if (xlsBook != null)
            {
                // The true argument saves pending changes while closing, so Dispose also writes
                // the file.
                xlsBook.Close(true, Type.Missing, Type.Missing);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsBook);
                xlsBook = null;
            }
        }
        /// <summary>
        /// ブックコレクションの解放処理
        /// </summary>
        private void Release_Books()
        {
            if (xlsBooks != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsBooks);
                xlsBooks = null;
            }
        }
        /// <summary>
        /// アプリケーションの解放処理
        /// </summary>
        private void Release_App()
        {
            if (xlsApp != null)
            {
                Marshal.ReleaseComObject(xlsApp);
                xlsApp = null;
            }
        }
        /// <summary>
        /// The order goes from the innermost object to the application: range, sheet, sheet
        /// collection, book (closed first), book collection, then Excel itself.
        /// </summary>
        private void Release_All()
        {
            Release_Range();
            Release_Sheet();
            Release_Sheets();
            Release_Book();
            Release_Books();
            Release_App();
        }
        #endregion
        #region　■■ IDisposable 継承 ■■
        public void Dispose()
        {

            // Release_All sets xlsApp to null, so a second Dispose call does nothing.
            if (xlsApp != null)
            {
                Release_All();

            }
        }
        #endregion
        #region　■■ シート保護 ■■
        /// <summary>
        /// Any exception gives false, including the case where no sheet was selected.
        /// </summary>
        public bool Protect(string password)
        {

            try
            {
                xlsSheet.Protect(password);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region　■■ シート保護解除 ■■
        /// <summary>
        /// Like Protect, any exception gives false, such as a wrong password or no selected sheet.
        /// </summary>
        public bool Unprotect(string password)
        {
            try
            {
                xlsSheet.Unprotect(password);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region ■■ アルファベット変換 ■■
        /// <summary>
        /// Converts a one-based column number to letters using bijective base 26, which has no zero
        /// digit. For 28: decrement to 27, then 27 % 26 = 1 gives "B" and 27 / 26 = 1; next
        /// decrement to 0 gives "A", so the result is "AB". An index of zero or less returns an
        /// empty string.
        /// </summary>
        private string ConvertAlphabet(int index)
        {
            string result = string.Empty;
            while (index > 0)
            {
                // The decrement before each digit makes 26 map to "Z" instead of rolling over, for
                // example 26 → 25 → "Z", with 25 / 26 = 0 ending the loop.
                index--;
                result = Convert.ToChar((index % 26) + 65).ToString() + result;
                index = index / 26;
            }
            return result;
        }
        #endregion
    }
}
