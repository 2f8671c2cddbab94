using System;
using System.Windows.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;

namespace JalvaTor.TALVAVEL1_certificate.Forms.messages
{
    /// <summary>
    /// Сообщение о том, что сертификат не прошёл проверку, с предложением открыть его на редактирование.
    /// </summary>
    public partial class FrmMessageCertificateInvalid : Form
    {
        private readonly int id;

        private readonly FrmCertificates frmCertificates;

        public FrmMessageCertificateInvalid(string title, string content, int id, FrmCertificates frmCertificates)
        {
            InitializeComponent();
            this.id = id;
            this.frmCertificates = frmCertificates;
            Text = FrmErrorMessage.Translate(title);
            tbContent.Text = FrmErrorMessage.ToLines(FrmErrorMessage.Translate(content));
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Окно убирается до открытия редактора, чтобы редактор не оказался под ним
            Hide();
            frmCertificates.EditInvalidCertificate(id);
            Close();
        }
    }
}
