using System.Collections.Generic;

namespace JalvaTor.TALVAVEL1_certificate.util.npoi
{
    /// <summary>
    /// Errors from one sheet of an import, grouped by row and then by column. The sorted
    /// dictionaries keep the output in index order.
    /// </summary>
    public class ExcelImportResult
    {
        public ExcelImportResult(int sheet)
        {
            this.sheet = sheet;
        }

        //Sheet index from which we get records
        public int sheet;

        //номер строки с графой 1 и 2 при несоответствии кол-ва
        public int grafa12RowIdx = 0;
        public IDictionary<int, RowRecord> records = new SortedDictionary<int, RowRecord>();

        /// <summary>
        /// Add single result record (cell feedback message) to global result object
        /// </summary>
        /// <param name="rowIdx">Row index (zerobased)</param>
        /// <param name="columnIdx">Column index (zerobased)</param>
        /// <param name="errorMsg">Error text</param>
        /// <param name="warningMsg">Warning text (stub for future)</param>
        /// <param name="value">Error cell value</param>
        public void addResultRecord(int rowIdx, int columnIdx,
                string errorMsg, string warningMsg, string value)
        {
            // Creates the row and column entries on first use. Later messages for the same cell
            // are added to it, and nothing is replaced.
            RowRecord rowRecord;
            if (records.ContainsKey(rowIdx))
            {
                rowRecord = records[rowIdx];
            }
            else
            {
                rowRecord = new RowRecord();
                rowRecord.row = rowIdx;

                records.Add(rowIdx, rowRecord);
            }

            ColumnRecord columnRecord;
            if (rowRecord.columns.ContainsKey(columnIdx))
            {
                columnRecord = rowRecord.columns[columnIdx];
                columnRecord.cells.Add(new CellRecord(errorMsg, value));
            }
            else
            {
                columnRecord = new ColumnRecord(columnIdx, errorMsg, value);
                rowRecord.columns.Add(columnIdx, columnRecord);
            }
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        internal string GetErrorString()
        {
            return "";
        }
    }

    public class RowRecord
    {
        public int row;
        public IDictionary<int, ColumnRecord> columns = new SortedDictionary<int, ColumnRecord>();
    }

    /// <summary>
    /// Every column record starts with one cell message, so its cells list is never empty.
    /// </summary>
    public class ColumnRecord
    {
        public ColumnRecord(int column, string errorMsg, string value)
        {
            this.column = column;
            cells.Add(new CellRecord(errorMsg, value));
        }
        public int column;
        public IList<CellRecord> cells = new List<CellRecord>();   
    }

    public class CellRecord
    {
        public CellRecord(string errorMsg, string value)
        {
            this.errorMsg = errorMsg;
            this.value = value;
        }
        public string errorMsg;
        public string value;
    }
}
