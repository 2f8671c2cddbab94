/*
 * Reads the left and top print offsets from the user's saved settings for this form and lets the
 * user edit them. On Print it saves them and sends the certificate through a FastReport template
 * to the default printer. The constructor fills the fields and text boxes that btnPrint_Click
 * later parses. Any parse, save or print error is caught and reported, and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.settings;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.certificate
{
    /// <summary>
    /// Печать сертификата на бланке. Отступы слева и сверху (мм) хранятся в настройках пользователя
    /// (форма "FrmPrintCertificate", поля "tbLeftMargin" и "tbTopMargin"); просмотр в
    /// FrmCertificates сдвигает страницу на те же отступы.
    /// </summary>
    public partial class FrmPrintCertificate : Form
    {
        private readonly Certificate certificate;
        private readonly UserProfile user;
        private readonly FormSettings settings;

        public FrmPrintCertificate(Certificate certificate, UserProfile user)
        {
            InitializeComponent();
            this.certificate = certificate;
            this.user = user;
            // Without saved settings for this form a new empty set is used, so both offsets start
            // at 0.
            this.settings = user.UserSettings.GetFormSettings(this.Name) ?? new FormSettings(this.Name);
            this.lbCertificate.Text = "Сертификат № " + certificate.ReferenceNo + ", бланк № " + certificate.GetBlankNo();
            this.tbLeftMargin.Text = this.settings.GetFieldValue(this.tbLeftMargin.Name) ?? "0";
            this.tbTopMargin.Text = this.settings.GetFieldValue(this.tbTopMargin.Name) ?? "0";
        }

        /// <summary>
        /// Сохраняет отступы (до печати, чтобы их видел и просмотр) и печатает на принтер по
        /// умолчанию. При ошибке форма остаётся открытой.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // float.Parse uses the current culture and throws on empty or non-numeric text;
                // the catch below then reports it, and nothing is saved or printed.
                float leftMargin = float.Parse(this.tbLeftMargin.Text);
                float topMargin = float.Parse(this.tbTopMargin.Text);
                // Offsets are stored before the report is built, so they stay saved even if
                // printing then fails.
                this.settings.SetFieldValue(this.tbLeftMargin.Name, leftMargin.ToString());
                this.settings.SetFieldValue(this.tbTopMargin.Name, topMargin.ToString());
                this.user.UserSettings.AddFormSettings(this.settings);
                UserProfileManager.Instance.SaveUserSettings(this.user);

                using (FastReport.Report fastReport = new FastReport.Report())
                {
                    fastReport.Load(Path.GetDirectoryName(Application.ExecutablePath) + "\\Templates\\TALVAVEL1_Template_Copy.frx");
                    // The certificate is registered as a one-item list so the template's
                    // Certificate source has a single row; its items go to a separate source bound
                    // to the Data1 band.
                    fastReport.RegisterData(new List<Certificate>() { this.certificate }, "Certificate", FastReport.Data.BOConverterFlags.AllowFields, 3);
                    fastReport.RegisterData(this.certificate.Items, "Item");
                    ((FastReport.DataBand)fastReport.FindObject("Data1")).DataSource = fastReport.GetDataSource("Item");

                    // Как в просмотре: страница сдвигается, её ширина и высота не меняются.
                    FastReport.ReportPage reportPage = (FastReport.ReportPage)fastReport.FindObject("Page1");
                    // Each offset is added to one margin and taken from the opposite one. For
                    // example, left 10 and right 10 with an offset of 4 become 14 and 6, so the
                    // printable width is unchanged.
                    reportPage.LeftMargin += leftMargin;
                    reportPage.RightMargin -= leftMargin;
                    reportPage.TopMargin += topMargin;
                    reportPage.BottomMargin -= topMargin;
                    fastReport.Prepare();
                    fastReport.Print();
                }
                // Reached only after Print returns without an exception; on any error the form is
                // not closed with OK.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_cant_print", ex);
            }
        }
    }
}
