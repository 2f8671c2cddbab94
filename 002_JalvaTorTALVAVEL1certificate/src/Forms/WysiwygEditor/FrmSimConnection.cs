/*
 * Takes a SIM document number and downloads the matching certificate project through a
 * SynchronizationManager built for the current workplace. After DoSimProject returns normally, the
 * project is read from the manager's simProject, passed to SimDownloadDocument subscribers, and
 * the dialog closes. On any failure the error is shown and logged, and the dialog stays open.
 */
using System;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.service;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using JalvaTor.TALVAVEL1_certificate.manager;

namespace JalvaTor.TALVAVEL1_certificate.Forms.WysiwygEditor
{
    /// <summary>
    /// Загрузка проекта сертификата из SIM: по номеру документа проект запрашивается с сервера
    /// палаты (синхронизация, DoSimProject) и отдаётся редактору событием SimDownloadDocument.
    /// </summary>
    public partial class FrmSimConnection : Form
    {
        public delegate void SimDownloadDocumentEventHandler(object sender, SimDownloadDocumentEventArgs e);
        public event SimDownloadDocumentEventHandler SimDownloadDocument;

        public FrmSimConnection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ошибки показываются, окно остаётся открытым. Журнал ошибок сервера показывается его
        /// строками.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            // A new manager is created on each click, so simProject holds only this request's
            // result.
            SynchronizationManager manager = new SynchronizationManager(GlobalContextService.GetCurrentArm());
            Cursor = Cursors.WaitCursor;
            try
            {
                manager.DoSimProject(tbDocumentNr.Text.Trim());
            }
            catch (AppException ex)
            {
                AppSyncException syncException = ex as AppSyncException;
                // When the server sent an error log, its lines are joined with newlines and shown
                // instead of the exception message.
                if (syncException != null && syncException.ServerError != null)
                    ErrorMessage.ShowAndLog(string.Join("\n", syncException.ServerError.errorList), ex);
                else
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                return;
            }
            catch (Exception ex)
            {
                // Exceptions that are not application exceptions get a generic message key.
                ErrorMessage.ShowAndLog("error_sim_document_download", ex);
                return;
            }
            finally
            {
                // Restores the cursor on every path, including both early returns.
                Cursor = Cursors.Default;
            }

            // Reached only when no exception was thrown.
            OnSimDownloadDocument(manager.simProject);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected virtual void OnSimDownloadDocument(models.Certificate document)
        {
            // Without subscribers the downloaded project is dropped, but the dialog still closes.
            if (SimDownloadDocument != null)
                SimDownloadDocument(this, new SimDownloadDocumentEventArgs(document));
        }
    }
}
