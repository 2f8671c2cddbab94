/*
 * Opens a legacy binary Excel file through NPOI's HSSF workbook and selects its first sheet into
 * the fields inherited from AbstractReader.
 */
using NPOI.HSSF.UserModel;
using System.IO;

namespace JalvaTor.TALVAVEL1_certificate.util.npoi {
    public class XlsReader : AbstractReader {
        public XlsReader(FileInfo file) {
            // A missing file throws FileNotFoundException carrying the full path before anything
            // is opened.
            if (!file.Exists) {
				throw new FileNotFoundException(file.FullName);
            }

			//Загружаем Excel инициализируем переменные и получаем лист
			using (FileStream stream = new FileStream(file.FullName, FileMode.Open))
				book = new HSSFWorkbook(stream);
			sheet = book.GetSheetAt(0);
			sheetIndex = 0;
        }
    }
}
