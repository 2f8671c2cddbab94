using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms.abstractForm;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;

namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    /// <summary>
    /// Коды ОКПД (COD_OK2) одного формата сертификата: список (режим 0) или выбор (режим 1).
    /// </summary>
    public partial class FrmOk2code : AbstractModelListForm<Ok2cod, Ok2codListAction>
    {
        /// <param name="format">значение Certificate.CertificateFormat; отбор идёт по коду формата</param>
        public FrmOk2code(uint formMode, uint format)
            : base(formMode)
        {
            InitializeComponent();
            currentAction.getExpression("Formats").ExpValue =
                ExtentionCertificateFormat.GetFormatByValue((int)format).GetCertificateFormat();
            InitList();
        }

        protected override string GetFilterText(Ok2cod model)
        {
            return model.Code + " " + model.Title;
        }
    }
}
