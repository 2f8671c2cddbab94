/*
 * Confirmation dialog for one status change of one certificate. The constructor builds the
 * question from the target status and the certificate's numbers. OK passes the status, as its
 * integer value, and the user's login to a new list action. On success it raises
 * CertificateChanged and sets DialogResult to OK. An AppException is shown as an error, and the
 * result is set to Cancel with no event.
 */
using System;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.actionForm
{
    /// <summary>
    /// Подтверждение смены статуса сертификата: выдача (7), предварительная выдача (6),
    /// испорчен (8), аннулирование (9). Смена идёт через CertificateListAction.DoAction;
    /// при успехе - событие CertificateChanged и DialogResult.OK.
    /// </summary>
    public partial class ActionForm : Form
    {
        public delegate void CertificateChangedEventHandler(object sender, EventArgs e);

        public event CertificateChangedEventHandler CertificateChanged;

        private readonly Certificate certificate;

        private readonly CertificateStatus newStatus;

        private readonly UserProfile user;

        public ActionForm(Certificate certificate, CertificateStatus newStatus, UserProfile user)
        {
            InitializeComponent();
            this.certificate = certificate;
            this.newStatus = newStatus;
            this.user = user;
            // In the template, {0} takes the reference number and {1} takes the blank number.
            lbQuestion.Text = string.Format(GetQuestion(newStatus), certificate.ReferenceNo, certificate.GetBlankNo());
        }

        /// <summary>
        /// Any status other than the three listed gets the annulment question.
        /// </summary>
        private static string GetQuestion(CertificateStatus status)
        {
            switch (status)
            {
                case CertificateStatus.Issued:
                    return "Выдать сертификат № {0} (бланк № {1})?";
                case CertificateStatus.Preissued:
                    return "Предварительно выдать сертификат № {0} (бланк № {1})?";
                case CertificateStatus.Corrupted:
                    return "Пометить сертификат № {0} (бланк № {1}) как испорченный?";
                default:
                    return "Аннулировать сертификат № {0} (бланк № {1})?";
            }
        }

        /// <summary>
        /// Ошибка смены статуса показывается, и окно закрывается с Cancel.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                new CertificateListAction().DoAction(certificate, (int)newStatus, user.Login);
            }
            catch (AppException ex)
            {
                ErrorMessage.Show("message_error", ex.Message);
                // Setting DialogResult closes a modal dialog, so the form closes here after the
                // error message.
                DialogResult = DialogResult.Cancel;
                return;
            }
            // Subscribers are notified before the OK result is set.
            OnCertificateChanged();
            DialogResult = DialogResult.OK;
        }

        protected virtual void OnCertificateChanged()
        {
            // With no subscribers the event is null and is skipped.
            if (CertificateChanged != null)
            {
                CertificateChanged(this, new EventArgs());
            }
        }
    }
}
