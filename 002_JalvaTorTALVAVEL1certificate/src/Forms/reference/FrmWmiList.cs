/*
 * Lists manufacturers in the generic list form with code, title, INN and address columns from the
 * designer part.
 */
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms.abstractForm;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    /// <summary>
    /// Производители: список (режим 0) или выбор (режим 1).
    /// </summary>
    public partial class FrmWmiList : AbstractModelListForm<Wmicod, WmiListAction>
    {
        public FrmWmiList(uint formMode)
            : base(formMode)
        {
            InitializeComponent();
            InitList();
        }

        /// <summary>
        /// Address is shown in the grid but left out here, so it is not part of the filter text.
        /// </summary>
        protected override string GetFilterText(Wmicod model)
        {
            return model.Code + " " + model.Title + " " + model.Inn;
        }
    }
}
