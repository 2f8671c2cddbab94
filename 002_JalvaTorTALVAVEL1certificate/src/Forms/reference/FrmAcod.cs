/*
 * Shows a read-only grid of models from a CodAListAction through the bsAcod binding source and
 * lets the user pick one. Sorting is done inside the action by clicking a header, after which the
 * binding is reset. Typing in the filter box jumps to the first row whose value in the current
 * cell's column contains the text. Choosing a row, by button or double-click, looks the model up
 * by its Id cell, raises ChooseModel with it and closes the form. The constructor's mode number
 * picks which model property fills the description column.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.models;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using JalvaTor.TALVAVEL1_certificate.util;

namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    /// <summary>
    /// Form ce deserveste selectia Act Condamnare
    /// </summary>
    public partial class FrmAcod : Form
    {
        /// <summary>
        /// Defineste delegatul evenimentului de alegere Act Condamnare
        /// </summary>
        /// <param name="e"></param>
        public delegate void ChooseModelEventHandler(object sender, ChooseEventArgs<Acod> e);

        /// <summary>
        /// Defineste evenimentul de alegere Act Condamnare
        /// </summary>
        public event ChooseModelEventHandler ChooseModel;

        /// <summary>
        /// Metoda utilitara ce produce evenimentul de alegere Act Condamnare
        /// </summary>
        /// <param name="model"></param>
        public virtual void OnChooseModel(Acod model)
        {
            // With no subscribers the event is skipped, so choosing still closes the form.
            if (ChooseModel != null)
                ChooseModel(this, new ChooseEventArgs<Acod>(model));
        }

        /// <summary>
        /// Referinta spre actiunea curenta
        /// </summary>
        private CodAListAction currentAction = new CodAListAction();
        private int columnIdx;
        private int rowIdx;
        private string strFormMode;
        /// <summary>
        /// Stays empty until a cell becomes current, which keeps the filter inactive.
        /// </summary>
        private string selectedColumn = string.Empty;

        public FrmAcod(uint formMode)
            : this()
        {
            // The mode is kept boxed as uint in Tag, so the casts below must unbox to uint
            // exactly.
            this.Tag = formMode;

            if ((uint)this.Tag == 1)
                strFormMode = "Titlei";
            if ((uint)this.Tag == 2)
                strFormMode = "Titlev";
            // A mode matching none of the three checks leaves strFormMode null.
            if ((uint)this.Tag == FormListMode.CHOOSE_ACOD_LIST)
                strFormMode = "Titlep";

            bsAcod.DataSource = currentAction.List;
            // Reloads through find() before InitGrid binds the columns by property name, since the
            // designer turns off AutoGenerateColumns.
            btnSearch_Click(null, null);
            InitGrid();    
        }

        /// <summary>
        /// Constructor de initializare
        /// </summary>
        private FrmAcod()
        {
            // Seteaza cultura
            SetCultureInfo(Program.appSettings.Culture);
            // The culture is set first so that InitializeComponent's ApplyResources loads
            // resources for that UI culture.
            InitializeComponent();
        }

        private void InitGrid()
        {
            dgvAcod.RowHeadersWidth = 25;
            ColumnCode.Width = 50;
            ColumnDesc.Width = 400;

            ColumnId.DataPropertyName = "Id";
            ColumnCode.DataPropertyName = "Code";
            // For example, mode 2 binds the description column to the Titlev property.
            ColumnDesc.DataPropertyName = strFormMode;
        }

        /// <summary>
        /// Utilitara de schimbare culturii interfetei curente
        /// </summary>
        /// <param name="culture">identificatorul culturii</param>
        private void SetCultureInfo(String culture)
        {
            CultureInfo ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        private void dgvAcod_CurrentCellChanged(object sender, EventArgs e)
        {
            // Cleared first, so any early return below leaves the description empty.
            lbDescription.Text = string.Empty;

            if (dgvAcod.CurrentRow == null)
                return;
            if (dgvAcod.CurrentRow.Index < 0)
                return;
            if (dgvAcod.CurrentRow.Cells[0].Value == null)
                return;
            // Cells[2] is ColumnDesc by the designer's column order; its value is cast to string.
            lbDescription.Text = (string)dgvAcod.CurrentRow.Cells[2].Value;

            // Remembered for tbFilter_TextChanged, which searches this column and keeps this
            // column index.
            selectedColumn = dgvAcod.CurrentCell.OwningColumn.Name;
            columnIdx = dgvAcod.CurrentCell.ColumnIndex;
            rowIdx = dgvAcod.CurrentCell.RowIndex;
        }

        private void dgvAcod_DoubleClick(object sender, EventArgs e)
        {
            // The null EventArgs are never read by btnChoose_Click.
            btnChoose_Click(sender, null);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Reincarca datele

            currentAction.find();

            bsAcod.DataSource = currentAction.List;
            bsAcod.ResetBindings(false);
        }

        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            if (tbFilter.Text.Trim().Length == 0 || string.IsNullOrEmpty(selectedColumn))
                return;
            // Case-insensitive substring match on trimmed text, taking the first match in row
            // order; typing " FUR" finds "furt".
            var foundRow = dgvAcod.Rows.Cast<DataGridViewRow>()
                .Where(r => r.Cells[selectedColumn].Value != null && ((string)r.Cells[selectedColumn].Value).ToLower().Contains(tbFilter.Text.Trim().ToLower())).FirstOrDefault();

            // Setting CurrentCell raises CurrentCellChanged, which refreshes the description for
            // the found row.
            if (foundRow != null)
                dgvAcod.CurrentCell = dgvAcod[columnIdx, foundRow.Index];

        }

        /// <summary>
        /// Eveniment declansat la apasarea butonului de selectie Act Condamnare
        /// </summary>
        private void btnChoose_Click(object sender, EventArgs e)
        {
            if (dgvAcod.CurrentRow == null)
                return;
            if (dgvAcod.CurrentRow.Index < 0)
                return;
            if (dgvAcod.CurrentRow.Cells["ColumnId"].Value == null)
                return;


            // The model is looked up by the Id cell value, not by the row position, so grid
            // sorting does not affect the choice.
            currentAction.setModelById(dgvAcod.CurrentRow.Cells["ColumnId"].Value);

            if (currentAction.getModel() == null)
                return;

            // Native event de alegere model
            OnChooseModel(currentAction.getModel());

            // Closes only after subscribers have received the chosen model.
            Close();
        }

        /// <summary>
        /// Defineste evenimentul de sortarea a datelor la apasarea click pe header-ul unei coloane
        /// </summary>
        private void dgvAcod_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = dgvAcod.Columns[e.ColumnIndex];

            string fieldName = column.DataPropertyName;

            // Columns without a bound property cannot be sorted by the action.
            if (String.IsNullOrEmpty(fieldName))
                return;

            // Sorteza intai in actiune
            currentAction.sort(fieldName);

            bsAcod.DataSource = currentAction.List;
            bsAcod.ResetBindings(false);

            // Sorteaza grafic
            column.HeaderCell.SortGlyphDirection =
                  currentAction.getSortField(fieldName) == null || currentAction.getSortField(fieldName).isAsc()
                  ? SortOrder.Ascending : SortOrder.Descending;

            // Redraws the grid so the new sort glyph shows.
            dgvAcod.Refresh();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without raising ChooseModel.
            Close();
        }
    }
}
