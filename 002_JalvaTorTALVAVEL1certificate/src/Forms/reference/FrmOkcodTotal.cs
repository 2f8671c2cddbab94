using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms.abstractForm;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    /// <summary>
    /// Коды ОКП / ОКПД (COD_OK_TOTAL) одного формата сертификата: список (режим 0) или выбор (режим 1).
    /// </summary>
    public partial class FrmOkcodTotal : AbstractModelListForm<OkcodTotal, OkcodTotalListAction>
    {
        /// <param name="format">код формата ("0".."D", GetCertificateFormat)</param>
        public FrmOkcodTotal(uint formMode, string format)
            : base(formMode)
        {
            InitializeComponent();
            currentAction.getExpression("Formats").ExpValue = new string[] { format };
            InitList();
        }

        protected override string GetFilterText(OkcodTotal model)
        {
            return model.Code + " " + model.Title;
        }
    }
}
