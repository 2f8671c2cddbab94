/*
 * Lists OKEI units in the generic list form; the designer part adds four columns: code, local
 * symbol, international symbol and title.
 */
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms.abstractForm;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    /// <summary>
    /// Единицы измерения ОКЕИ: список (режим 0) или выбор (режим 1).
    /// </summary>
    public partial class FrmOkeicod : AbstractModelListForm<Okeicod, OkeicodListAction>
    {
        public FrmOkeicod(uint formMode)
            : base(formMode)
        {
            InitializeComponent();
            InitList();
        }

        /// <summary>
        /// All four grid fields joined by single spaces, so both symbols are in the filter text
        /// too.
        /// </summary>
        protected override string GetFilterText(Okeicod model)
        {
            return model.Code + " " + model.LocalSymbol + " " + model.InternationalSymbol + " " + model.Title;
        }
    }
}
