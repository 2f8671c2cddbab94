/*
 * Lists goods in the generic list form with Code and RuName columns from the designer part, marks
 * the list editable and lets AddModel insert a good named after the search text.
 */
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.command;
using JalvaTor.TALVAVEL1_certificate.Forms.abstractForm;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    /// <summary>
    /// Справочник товаров: список (режим 0) или выбор (режим 1).
    /// </summary>
    public partial class FrmProducts : AbstractModelListForm<Goods, GoodsListAction>
    {
        public FrmProducts(uint formMode)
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
        /// Uses RuName, not Title; Code "7" and RuName "Milk" give "7 Milk".
        /// </summary>
        protected override string GetFilterText(Goods model)
        {
            return model.Code + " " + model.RuName;
        }

        /// <summary>Добавляет товар с наименованием из строки поиска.</summary>
        protected override void AddModel()
        {
            // Whitespace-only search text adds nothing; the trimmed text becomes the new good's
            // name.
            if (tbFilter.Text.Trim().Length > 0)
                new InsertNewGoodCommand(tbFilter.Text.Trim()).Execute();
        }
    }
}
