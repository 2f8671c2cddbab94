/*
 * Shows a list action's models in a grid that the user can filter, sort and, depending on the
 * mode, edit or choose from. The action owns the data. RefreshList makes it query again, while
 * FillList only rebinds its current list through the text filter, so filtering and sorting never
 * query again. Grid edits end in CellEndEdit, which hands the bound model to the action to save.
 * No data is shown until InitList runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.util.exception;

namespace JalvaTor.TALVAVEL1_certificate.Forms.abstractForm
{
    /// <summary>
    /// Список справочника над действием списка. Режим 0 - ведение списка (добавление и изменение,
    /// если форма их даёт), режим 1 - выбор: строка уходит в событие ChooseModel, и форма закрывается.
    /// Колонки таблицы, заголовок и размер задаёт Designer.cs формы.
    /// </summary>
    public abstract class AbstractModelListForm<MODEL, ACTION> : AbstractModelForm<MODEL>
        where MODEL : class
        where ACTION : AbstractModelListAction<MODEL>, new()
    {
        /// <summary>
        /// Each form instance has one action, and every handler below shares its List, its sort
        /// state and its current model.
        /// </summary>
        protected ACTION currentAction = new ACTION();

        protected DataGridView dgvList;
        /// <summary>
        /// Sits between the grid and the filtered list. Its Current item is the model that edit and
        /// choose work on.
        /// </summary>
        protected BindingSource bsList;
        protected TextBox tbFilter;
        private TableLayoutPanel tlpBottom;
        private Label lbFilter;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnChoose;
        private Button btnCancel;

        protected AbstractModelListForm(uint formMode)
        {
            this.formMode = formMode;
            InitializeComponent();
        }

        /// <summary>Текст модели, в котором ищет фильтр (без учёта регистра).</summary>
        protected abstract string GetFilterText(MODEL model);

        /// <summary>Форма даёт добавление и изменение в режиме 0.</summary>
        protected virtual bool IsEditable
        {
            get { return false; }
        }

        protected virtual void AddModel()
        {
        }

        /// <summary>Правка в таблице; запись сохраняется по окончании правки ячейки.</summary>
        protected virtual void EditModel(MODEL model)
        {
            // The grid is otherwise read-only. Unlocking it and starting an edit on the current
            // cell leads to CellEndEdit, which locks the grid again and saves the row.
            dgvList.ReadOnly = false;
            dgvList.BeginEdit(true);
        }

        /// <summary>Первая выборка. Отбор формы (тип, формат) задаётся до неё.</summary>
        protected void InitList()
        {
            btnChoose.Visible = formMode == CertificateFormMode.CHOOSE;
            btnAdd.Visible = btnEdit.Visible = formMode == 0 && IsEditable;
            foreach (DataGridViewColumn column in dgvList.Columns)
            {
                // In programmatic mode the grid does not sort by itself but still draws the glyph
                // that the header click handler sets.
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
            RefreshList();
        }

        protected void RefreshList()
        {
            currentAction.find();
            FillList();
        }

        private void FillList()
        {
            // For example, a filter of " Ab " becomes "ab" and keeps a model whose text is "CAB".
            // A model with null text is dropped by any non-empty filter.
            string text = tbFilter.Text.Trim().ToLower();
            // Mono throws when the current position lies past the end of the new list.
            bsList.Position = 0;
            // An empty filter binds the action's list itself. A non-empty one binds a new list
            // holding the matches in the action's order.
            bsList.DataSource = text.Length == 0 ? currentAction.List
                : currentAction.List.Where(m => (GetFilterText(m) ?? "").ToLower().Contains(text)).ToList();
            bsList.ResetBindings(false);
        }

        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            FillList();
        }

        private void dgvList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = dgvList.Columns[e.ColumnIndex];
            if (String.IsNullOrEmpty(column.DataPropertyName))
                return;

            // The action sorts its own list, and refilling then reapplies the filter so the shown
            // rows follow the new order.
            currentAction.sort(column.DataPropertyName);
            FillList();

            foreach (DataGridViewColumn other in dgvList.Columns)
            {
                other.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
            // Only the clicked column keeps a glyph, and its direction is the one the action now
            // holds for that field.
            column.HeaderCell.SortGlyphDirection = currentAction.getSortField(column.DataPropertyName).isAsc()
                ? SortOrder.Ascending : SortOrder.Descending;
        }

        private void dgvList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            dgvList.ReadOnly = true;
            // The bound row object is the model itself, so it already carries the edited value
            // when it is handed to the action.
            currentAction.setModel((MODEL)dgvList.Rows[e.RowIndex].DataBoundItem);
            try
            {
                currentAction.updateModel();
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
                // The refused row is read again; the grid can't be refilled while its edit ends.
                BeginInvoke(new Action(RefreshList));
            }
        }

        private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            // A header double click has row index -1 and is ignored above. In choose mode a double
            // click picks the row; otherwise it edits, but only when the edit button is shown.
            if (formMode == CertificateFormMode.CHOOSE)
                btnChoose_Click(sender, e);
            else if (btnEdit.Visible)
                btnEdit_Click(sender, e);
        }

        /// <summary>
        /// Добавление сообщает итог исключением AppAddNewReferenceElement (и "есть", и "добавлен").
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                AddModel();
            }
            catch (AppAddNewReferenceElement ex)
            {
                ErrorMessage.Show("message_warning", ex.Message);
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
            // Reached after a normal return or either handled exception, so the list is read again
            // even when the add was refused.
            RefreshList();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Nothing happens when no row is current, for example when the filter leaves the list
            // empty.
            if (bsList.Current != null)
                EditModel((MODEL)bsList.Current);
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            if (bsList.Current == null)
                return;
            OnChooseModel((MODEL)bsList.Current);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The grid is added before the bottom panel, so the panel docks to the bottom first and
        /// the grid fills the rest. Column 1 takes all spare width, so only the filter box
        /// stretches.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvList = new DataGridView();
            this.bsList = new BindingSource();
            this.tlpBottom = new TableLayoutPanel();
            this.lbFilter = new Label();
            this.tbFilter = new TextBox();
            this.btnAdd = new Button();
            this.btnEdit = new Button();
            this.btnChoose = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)(this.dgvList)).BeginInit();
            ((ISupportInitialize)(this.bsList)).BeginInit();
            this.tlpBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.AutoGenerateColumns = false;
            this.dgvList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvList.DataSource = this.bsList;
            this.dgvList.Dock = DockStyle.Fill;
            this.dgvList.MultiSelect = false;
            this.dgvList.Name = "dgvList";
            this.dgvList.ReadOnly = true;
            this.dgvList.RowHeadersWidth = 25;
            this.dgvList.TabIndex = 0;
            this.dgvList.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvList_CellDoubleClick);
            this.dgvList.CellEndEdit += new DataGridViewCellEventHandler(this.dgvList_CellEndEdit);
            this.dgvList.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dgvList_ColumnHeaderMouseClick);
            // 
            // tlpBottom
            // 
            this.tlpBottom.ColumnCount = 6;
            this.tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tlpBottom.Controls.Add(this.lbFilter, 0, 0);
            this.tlpBottom.Controls.Add(this.tbFilter, 1, 0);
            this.tlpBottom.Controls.Add(this.btnAdd, 2, 0);
            this.tlpBottom.Controls.Add(this.btnEdit, 3, 0);
            this.tlpBottom.Controls.Add(this.btnChoose, 4, 0);
            this.tlpBottom.Controls.Add(this.btnCancel, 5, 0);
            this.tlpBottom.Dock = DockStyle.Bottom;
            this.tlpBottom.Name = "tlpBottom";
            this.tlpBottom.RowCount = 1;
            this.tlpBottom.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpBottom.Size = new Size(600, 35);
            this.tlpBottom.TabIndex = 1;
            // 
            // lbFilter
            // 
            this.lbFilter.Anchor = AnchorStyles.Left;
            this.lbFilter.AutoSize = true;
            this.lbFilter.Name = "lbFilter";
            this.lbFilter.Text = "Поиск:";
            // 
            // tbFilter
            // 
            this.tbFilter.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.TabIndex = 0;
            this.tbFilter.TextChanged += new EventHandler(this.tbFilter_TextChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(90, 25);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Добавить";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(90, 25);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "Изменить";
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // btnChoose
            // 
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.Size = new Size(90, 25);
            this.btnChoose.TabIndex = 3;
            this.btnChoose.Text = "Выбрать";
            this.btnChoose.Click += new EventHandler(this.btnChoose_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Закрыть";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // AbstractModelListForm
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(600, 450);
            this.Controls.Add(this.dgvList);
            this.Controls.Add(this.tlpBottom);
            this.StartPosition = FormStartPosition.CenterParent;
            ((ISupportInitialize)(this.dgvList)).EndInit();
            ((ISupportInitialize)(this.bsList)).EndInit();
            this.tlpBottom.ResumeLayout(false);
            this.tlpBottom.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
