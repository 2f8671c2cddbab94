/*
 * Shows contragents of one type through the shared list-form base. The constructor sets the window
 * title and the type filter before loading the list. FrmContragent is opened for adding or
 * editing, and the list is reloaded whenever that dialog raises UpdateList.
 */
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms.abstractForm;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;

namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    /// <summary>
    /// Справочник контрагентов одного типа (ContragentType): список (режим 0) или выбор (режим 1).
    /// Добавление и изменение - в диалоге FrmContragent.
    /// </summary>
    public partial class FrmContragents : AbstractModelListForm<Contragent, ContragentListAction>
    {
        private uint contragentType;

        public FrmContragents(uint formMode, uint contragentType)
            : base(formMode)
        {
            InitializeComponent();
            this.contragentType = contragentType;
            // Any type other than Sender gets the importers title.
            this.Text = contragentType == ContragentType.Sender ? "Отправители (экспортёры)" : "Получатели (импортёры)";
            // The type filter is set before InitList so that the first load already lists only
            // this type.
            currentAction.getExpression("Type").ExpValue = contragentType;
            InitList();
        }

        protected override bool IsEditable
        {
            get { return true; }
        }

        protected override string GetFilterText(Contragent model)
        {
            return model.Title;
        }

        protected override void AddModel()
        {
            ShowEditor(new Contragent());
        }

        /// <summary>
        /// Диалог правит копию: при отмене запись в списке (и в сессии) не меняется.
        /// </summary>
        protected override void EditModel(Contragent model)
        {
            ShowEditor((Contragent)model.Clone());
        }

        private void ShowEditor(Contragent model)
        {
            FrmContragent form = new FrmContragent(model, contragentType);
            // The list is reloaded each time the dialog raises UpdateList; closing the dialog
            // alone does not reload it.
            form.UpdateList += delegate { RefreshList(); };
            form.ShowDialog(this);
        }
    }
}
