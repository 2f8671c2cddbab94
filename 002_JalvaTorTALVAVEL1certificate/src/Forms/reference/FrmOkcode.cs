/*
 * Lists OKP codes in the generic list form, with Code and Title columns from the designer part and
 * no other behaviour of its own.
 */
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms.abstractForm;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    /// <summary>
    /// Коды ОКП: список (режим 0) или выбор (режим 1).
    /// </summary>
    public partial class FrmOkcode : AbstractModelListForm<Okcod, OkcodListAction>
    {
        public FrmOkcode(uint formMode)
            : base(formMode)
        {
            InitializeComponent();
            InitList();
        }

        /// <summary>
        /// Code and Title joined by one space, e.g. "01 Box".
        /// </summary>
        protected override string GetFilterText(Okcod model)
        {
            return model.Code + " " + model.Title;
        }
    }
}
