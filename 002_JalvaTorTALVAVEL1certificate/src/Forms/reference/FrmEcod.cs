/*
 * Lists packaging types in the generic list form using the designer's Code and Title columns,
 * marks the list editable and lets AddModel insert an entry named after the search text.
 */
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.command;
using JalvaTor.TALVAVEL1_certificate.Forms.abstractForm;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    /// <summary>
    /// Справочник видов упаковки: список (режим 0) или выбор (режим 1).
    /// </summary>
    public partial class FrmEcod : AbstractModelListForm<Ecod, CodEListAction>
    {
        public FrmEcod(uint formMode)
            : base(formMode)
        {
            InitializeComponent();
            InitList();
        }

        protected override bool IsEditable
        {
            get { return true; }
        }

        /// <summary>
        /// Code "01" and Title "Box" give "01 Box"; a null part adds nothing.
        /// </summary>
        protected override string GetFilterText(Ecod model)
        {
            return model.Code + " " + model.Title;
        }

        /// <summary>Добавляет вид упаковки с наименованием из строки поиска.</summary>
        protected override void AddModel()
        {
            // Whitespace-only search text adds nothing; "  Box " inserts "Box".
            if (tbFilter.Text.Trim().Length > 0)
                new InsertNewPackageCommand(tbFilter.Text.Trim()).Execute();
        }
    }
}
