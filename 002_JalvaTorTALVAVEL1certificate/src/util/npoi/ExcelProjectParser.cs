/*
 * Reads a certificate from a spreadsheet through an AbstractReader: header fields, a table of
 * goods rows, and a declaration block below the table. Each value that fails validation is
 * recorded as a message at its cell in an ExcelImportResult. Parse fills the Certificate from
 * fixed cells. It then reads rows from 14 onward until a row whose first cell carries the comment
 * "Grafa12"; that row anchors the declaration cells at fixed offsets. PreformParse runs Parse,
 * then checks the country, unit and code values against lookup lists and blanks those not found.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.Util;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using JalvaTor.TALVAVEL1_certificate.models;
using NPOI.XSSF.UserModel;
using JalvaTor.Framework.util;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.manager;
namespace JalvaTor.TALVAVEL1_certificate.util.npoi {
    public class ExcelProjectParser {

        public static readonly ILog log = LogManager.GetLogger(typeof(ExcelProjectParser));
        /// <summary>
        /// Holds the current sheet and row cursor; SetSheet and SetCurrentRow in Parse decide what
        /// every later GetCell and NextRow returns.
        /// </summary>
        private AbstractReader reader;

        public ExcelProjectParser(AbstractReader reader) {
            this.reader = reader;
        }

        /// <summary>
        /// Fills the passed certificate in place and returns the collected cell errors. The
        /// certificate indexer returns a message for the named property, and any non-empty message
        /// is recorded.
        /// </summary>
        private ExcelImportResult Parse(Certificate certificate) {
            // Producer formats build the result with 1 and all others with 0; its sheet value then
            // picks both the worksheet and the column layout used below.
            var importResult = ExtentionCertificateFormat.IsFormatForProducer(certificate.CertificateFormatType) ? new ExcelImportResult(1) : new ExcelImportResult(0);
            // Must run before any cell read, or the reads would come from whatever sheet the
            // reader was last set to.
            this.reader.SetSheet(importResult.sheet);
            certificate.Sender = reader.GetString(reader.GetCell(1, 0));
            string validationError = certificate["Sender"];
            if (!string.IsNullOrEmpty(validationError)) {
                importResult.addResultRecord(1, 0, validationError, null, certificate.Sender);
            }
            // Only the sheet 0 layout has a recipient cell.
            if (importResult.sheet == 0) {
                certificate.Recipient = reader.GetString(reader.GetCell(5, 0));
                validationError = certificate["Recipient"];
                if (!string.IsNullOrEmpty(validationError)) {
                    importResult.addResultRecord(5, 0, validationError, null, certificate.Recipient);
                }
            }
            // Appends to the value already on the certificate with a space, so "A" plus a cell
            // holding "B" gives "A B".
            certificate.SupportInfo = certificate.SupportInfo + " " +  reader.GetString(reader.GetCell(10,3));
            validationError = certificate["SupportInfo"];
            if (!string.IsNullOrEmpty(validationError)) {
                importResult.addResultRecord(10,3, validationError, null, certificate.SupportInfo);
            }
            if (importResult.sheet == 1) {
                var validTillCell = reader.GetCell(12, 3);
                var sValidTill = reader.GetString(validTillCell);
                if (!string.IsNullOrEmpty(sValidTill)) {
                    // An Excel date is a numeric cell and is taken as a date; text is parsed.
                    DateTime? cellValidTill = reader.GetDate(validTillCell);
                    // Seeds validTill with the cell date; when GetDate returned null, TryParse
                    // overwrites it from the text.
                    DateTime validTill = cellValidTill.GetValueOrDefault();
                    if (cellValidTill != null || DateTime.TryParse(sValidTill, out validTill)) {
                        // Stored as the end of that day, so the whole last day still counts as
                        // valid.
                        certificate.ValidTill = Framework.util.DateUtil.EndOfDay(validTill);
                    } else {
                        importResult.addResultRecord(12, 3, "Не возможно распознать значение поля графы №5, дату действителен до", null, sValidTill);
                    }
                }
            } 
            // The goods table starts at row 14.
            reader.SetCurrentRow(14);
            IComment comm;
            IList<CertificateItem> items = new List<CertificateItem>();
            var lastRowNum = 0;
            while (reader.HasNextRow()) {
                var row = reader.NextRow();
                // A row with no cells at all is blank and is skipped.
                if (row == null)
                    continue;
                comm = row.GetCell(0)?.CellComment;
                // The marker row ends the table and is not itself parsed as an item.
                if (comm != null && !string.IsNullOrEmpty(comm.String.String) && comm.String.String.Equals("Grafa12")) {
                    break;
                } else {
                    CertificateItem item;
                    // The sheet 0 layout reads eight columns, including package count, quantity
                    // and unit title. The sheet 1 layout skips columns 1 and 4 and takes Okcode
                    // and Inn from columns 5 and 6.
                    if (importResult.sheet == 0) {
                        item = new CertificateItem() {
                            Certificate = certificate,
                            ItemOrder = reader.GetString(row.GetCell(0)),
                            PackageCount = reader.GetString(row.GetCell(1)),
                            Title = reader.GetString(row.GetCell(2)),
                            Origin = reader.GetString(row.GetCell(3)),
                            Quantity = reader.GetString(row.GetCell(4)),
                            Okeititle = reader.GetString(row.GetCell(5)),
                            Okcode = reader.GetString(row.GetCell(6)),
                            Inn = reader.GetString(row.GetCell(7))
                        };
                    } else {
                        item = new CertificateItem() {
                            Certificate = certificate,
                            ItemOrder = reader.GetString(row.GetCell(0)),
                            Title = reader.GetString(row.GetCell(2)),
                            Origin = reader.GetString(row.GetCell(3)),
                            Okcode = reader.GetString(row.GetCell(5)),
                            Inn = reader.GetString(row.GetCell(6))
                        };
                    }
                    // Rows the item reports as empty are dropped. rowNumber keeps the sheet row so
                    // that later errors point at the right cell.
                    if (!item.IsEmptyString()) {
                        lastRowNum = row.RowNum;
                        item.rowNumber = lastRowNum;
                        items.Add(item);
                    }
                }
            }
            // The logged value is the row number of the last kept item.
            log.Info("parsed rows count " + lastRowNum);
            certificate.Items = items;
            // Taken as the row NextRow returned last, which is the marker row when the loop broke.
            // If rows ran out first, that last row is checked again, and the declaration block is
            // read only if it carries the marker.
            int lastRowIdx = reader.GetCurrentRowNumber() - 1;
            comm = reader.GetCell(lastRowIdx, 0)?.CellComment;
            if (comm != null && !string.IsNullOrEmpty(comm.String.String) && comm.String.String.Equals("Grafa12")) {
                // Saved so that PreformParse can address the country cell at the same offset.
                importResult.grafa12RowIdx = lastRowIdx;
                log.Info("grafa12 row idx " + lastRowIdx);
                // Country, declarant and declaration date sit 6, 7 and 8 rows below the marker, in
                // column 3.
                certificate.MadeIn = reader.GetString(reader.GetCell(lastRowIdx + 6, 3));
                validationError = certificate["MadeIn"];
                if (!string.IsNullOrEmpty(validationError)) {
                    importResult.addResultRecord(lastRowIdx + 6, 3, validationError, null, certificate.MadeIn);
                }
                certificate.DeclaratorFio = reader.GetString(reader.GetCell(lastRowIdx + 7, 3));
                validationError = certificate["DeclaratorFio"];
                if (!string.IsNullOrEmpty(validationError)) {
                    importResult.addResultRecord(lastRowIdx + 7, 3, validationError, null, certificate.DeclaratorFio);
                }
                var declarationCell = reader.GetCell(lastRowIdx + 8, 3);
                var sDeclaration = reader.GetString(declarationCell);
                if (!string.IsNullOrEmpty(sDeclaration)) {
                    DateTime? cellDeclaration = reader.GetDate(declarationCell);
                    DateTime declar = cellDeclaration.GetValueOrDefault();
                    if (cellDeclaration != null || DateTime.TryParse(sDeclaration, out declar)) {
                        // Kept as read, without the end-of-day adjustment applied to ValidTill.
                        certificate.Declaration = declar;
                    } else {
                        importResult.addResultRecord(lastRowIdx + 8, 3, "Не возможно распознать значение поля графы №13, дату декларации", null, sDeclaration);
                    }
                }
            }
            return importResult;
        }

        /// <summary>
        /// Parse must finish first, since these checks use MadeIn, Items and grafa12RowIdx as it
        /// set them.
        /// </summary>
        public ExcelImportResult PreformParse(Certificate certificate) {
            var importResult = this.Parse(certificate);
            //проверяем  страну происхождения
            if (!string.IsNullOrEmpty(certificate.MadeIn)) { 
                var action = new CodAListAction();
                // An empty result means the country title has no entry in the list. The error is
                // recorded at the cell the country was read from, and the value is cleared.
                var val = action.GetCodeByTitle(certificate.MadeIn,"Titlep");
                if (string.IsNullOrEmpty(val)) {
                    importResult.addResultRecord(importResult.grafa12RowIdx+6,3, "Значение поля графы №13, страна происхождения, отсутсвует в справочнике", null, certificate.MadeIn);
                    certificate.MadeIn = "";
                }
            }
            foreach (var item in certificate.Items) {
                //проверяем  ед.изм
                if (!string.IsNullOrEmpty(item.Okeititle)) {
                    var manager = new OkeicodManager();
                    // A match replaces the typed title with the list's symbol and fills the code.
                    // With no match, both are cleared and an error is recorded at column 5, the
                    // unit column of the sheet 0 layout.
                    var okeicod = manager.FindByLocaleSymbol(item.Okeititle);
                    if (okeicod == null) {
                        importResult.addResultRecord(item.rowNumber, 5, "Значение поля единица измерения отсутсвует в справочнике", null, item.Okeititle);
                        item.Okeicode = "";
                        item.Okeititle = "";
                    } else {
                        item.Okeititle = okeicod.LocalSymbol;
                        item.Okeicode = okeicod.Code;
                    }
                }
                //проверяем код ОК
                if (!string.IsNullOrEmpty(item.Okcode)) {
                    var manager = new Ok2codManager();
                    // A code that is found is left as typed; one that is not found is cleared
                    // after its error is recorded.
                    var ok2cod = manager.FindByCode(item.Okcode);
                    if (ok2cod == null) {
                        // The code cell is column 6 in the sheet 0 layout and column 5 in sheet 1.
                        importResult.addResultRecord(item.rowNumber, importResult.sheet == 0 ? 6 : 5, "Значение поля код OK-034 отсутсвует в справочнике", null, item.Okcode);
                        item.Okcode = "";
                    }
                }
            }
            return importResult;
        }
    }
}
