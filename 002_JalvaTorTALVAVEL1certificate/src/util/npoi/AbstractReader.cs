/*
 * Reads Excel workbooks through NPOI, row by row, with a cursor kept in the reader. Create picks
 * the workbook format from the file extension, and the constructor loads the whole workbook and
 * positions on the first sheet. Callers then loop with HasNextRow and NextRow, or jump with
 * SetSheet and SetCurrentRow, and convert cells with GetString and GetDate. The sheet, its index
 * and the row cursor are shared state, so switching sheets leaves the row cursor where it was.
 */
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using JalvaTor.Framework.exception;

namespace JalvaTor.TALVAVEL1_certificate.util.npoi {
    public abstract class AbstractReader {

        protected IWorkbook book;
        protected ISheet sheet;
        protected int sheetIndex;
        protected int rowNumber;

        /// <summary>
        /// LastRowNum is zero-based, so a sheet with rows 0..9 has LastRowNum 9, and the loop stops
        /// once rowNumber reaches 10.
        /// </summary>
        public virtual Boolean HasNextRow() {
            return rowNumber < sheet.LastRowNum + 1;
        }

        public virtual IRow NextRow() {
            // Gaps in the sheet come back as null rows, so callers must check the result; the
            // cursor advances either way.
            return sheet.GetRow(rowNumber++);
        }

        public virtual IRow GetRow(int row) {
            return sheet.GetRow(row);
        }

        public virtual Boolean HasNextSheet() {
            return sheetIndex < book.NumberOfSheets;
        }

        public virtual ICell GetCell(int row, int column) {
            // An absent row, like an absent cell, gives null.
            return GetRow(row)?.GetCell(column);
        }

        /// <summary>
        /// Null, blank, boolean and error cells give an empty string; a numeric 12.5 gives "12.5"
        /// whatever the current culture.
        /// </summary>
        public virtual String GetString(ICell cell) {
            if (cell != null && (cell.CellType == CellType.String || cell.CellType == CellType.Formula && cell.CachedFormulaResultType == CellType.String)) {
                return cell.StringCellValue.Trim();
            } else if (cell != null && (cell.CellType == CellType.Numeric || cell.CellType == CellType.Formula)) {
                // Formula cells with a text result are read above; the others as numbers.
                return cell.NumericCellValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return String.Empty;
        }

        /// <summary>
        /// Returns null for any extension other than xls or xlsx, compared case-insensitively, so
        /// "DATA.XLSX" is accepted.
        /// </summary>
        public static AbstractReader Create(FileInfo file) {
            string fileType = GetExtension(file.FullName);
            if (fileType.Equals("xls", StringComparison.CurrentCultureIgnoreCase)) {
                return new XlsReader(file);
            } else if (fileType.Equals("xlsx", StringComparison.CurrentCultureIgnoreCase)) {
                return new XlsxReader(file);
            }
            return null;
        }

        private static string GetExtension(string path) {
            // With no dot, pos is -1 and the whole path is returned, which then matches neither
            // format.
            int pos = path.LastIndexOf('.');
            return path.Substring(pos + 1);
        }

        public void SetCurrentRow(int rowIndex) {
            this.rowNumber = rowIndex;
        }

        public int GetCurrentRowNumber() {
            return this.rowNumber;
        }

        public virtual DateTime? GetDate(ICell cell) {
            // Only numeric cells are read as dates; a date typed as text gives null.
            if (cell != null && cell.CellType == CellType.Numeric) {
                return cell.DateCellValue;
            }
            return null;
        }

        public virtual void SetSheet(int sheetIndex) {
            if (sheetIndex >= book.NumberOfSheets) {
                throw new AppException("Неправильный формат книги Excel, лист №" + sheetIndex + "не найден");
            }
            this.sheetIndex = sheetIndex;
            this.sheet = book.GetSheetAt(sheetIndex);
            book.SetActiveSheet(sheetIndex);
        }
    }

    public class XlsxReader : AbstractReader {
        public XlsxReader(FileInfo file) {
            if (!file.Exists) {
                throw new FileNotFoundException(file.FullName);
            }
            // The workbook is read whole, then the file is closed; FileMode.Open fails if another
            // process holds the file exclusively.
            using (FileStream stream = new FileStream(file.FullName, FileMode.Open))
                this.book = new XSSFWorkbook(stream);
            this.sheet = book.GetSheetAt(0);
            this.sheetIndex = 0;
        }
    }
}
