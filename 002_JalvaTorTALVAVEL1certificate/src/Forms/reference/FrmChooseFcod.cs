/*
 * Shows a read-only, filterable grid of Fcod records of one type and lets the user pick one. The
 * public constructor sets the type expression on a CodFListAction, loads its List into the binding
 * source through btnSearch_Click, then sets the title and builds the four grid columns. Header
 * clicks ask the action to sort and then rebind. Typing in the filter box does not reload
 * anything; it only moves the current cell to the first row whose text in the last selected column
 * contains the typed text. Choosing a row, by button or double-click, looks the record up by Id,
 * raises ChooseModel with it and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Linq;
using System.Windows.Forms;

using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.Forms.events;

namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    public partial class FrmChooseFcod : Form
    {
        private ResourceManager localRm;
        /// <summary>
        /// Name of the column of the last selected cell; while it is empty, tbFilter_TextChanged
        /// does nothing.
        /// </summary>
        private string selectedColumn = String.Empty;
        /// <summary>
        /// Column index of the last selected cell; a filter match puts the current cell in this
        /// column of the matched row.
        /// </summary>
        private int columnIdx;
        private int rowIdx;

        /// <summary>
        /// Overwritten by the public constructor; used to build the resource key for the form
        /// title.
        /// </summary>
        private uint fcodType = 2u;

        /// <summary>
        /// Holds the search expressions, the sort state and the loaded List; every reload, sort and
        /// lookup in this form goes through it.
        /// </summary>
        private CodFListAction currentAction = new CodFListAction();

        #region Constructors and methods

        private FrmChooseFcod()
        {
            this.SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();          
        }

        public FrmChooseFcod(uint type)
            : this()
        {
            this.fcodType = type;
            // Sets the Type criterion once; btnSearch_Click changes only the Description
            // expression, so this stays in place for each find call made by this form.
            this.currentAction.getExpression("Type").ExpValue = type;                        

            this.bsFcod.DataSource = this.currentAction.List;

            // Loads the first list; the filter box is still empty here, so the Description
            // expression is set to null.
            this.btnSearch_Click(null, null);

            // InitForm must run before InitGrid, because InitGrid reads header texts from the
            // localRm that InitForm creates.
            this.InitForm();
            this.InitGrid(type);
        }    

        private void SetCultureInfo(string culture)
        {
            CultureInfo ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        private void InitForm()
        {
            this.localRm = new ResourceManager(typeof(FrmChooseFcod));

            // The title key is built from the type, e.g. type 3 reads the resource "labelForm_3".
            this.Text = localRm.GetString("labelForm_" + this.fcodType.ToString());
        }

        private void InitGrid(uint type)
        {   
            this.dgvFcod.RowHeadersWidth = 25;

            // 
            // ColumnId
            // 
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            // Hidden, but btnOk_Click and dgvFcod_CurrentCellChanged read the record Id from this
            // column by name.
            this.ColumnId.HeaderText = "column.Id";
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            this.ColumnId.Visible = false;
            // 
            // ColumnType
            // 
            this.ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnType.HeaderText = "column.Type";
            this.ColumnType.Name = "ColumnType";
            this.ColumnType.ReadOnly = true;
            this.ColumnType.Visible = false;
            // 
            // ColumnCode
            // 
            this.ColumnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCode.HeaderText = this.localRm.GetString("columnCode");
            this.ColumnCode.Name = "ColumnCode";
            this.ColumnCode.ReadOnly = true;
            this.ColumnCode.Visible = true;
            this.ColumnCode.Width = 150;   
            // 
            // ColumnDesc
            // 
            this.ColumnDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDesc.HeaderText = this.localRm.GetString("columnDescription");
            this.ColumnDesc.Name = "ColumnDesc";
            this.ColumnDesc.ReadOnly = true;
            this.ColumnDesc.Visible = true;
            this.ColumnDesc.Width = 400;

            // The order here fixes the cell indexes: 0 Id, 1 Type, 2 Code, 3 Description, which
            // dgvFcod_CurrentCellChanged relies on with Cells[3].
            this.dgvFcod.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]{
                this.ColumnId, this.ColumnType, this.ColumnCode, this.ColumnDesc});

            // With AutoGenerateColumns off, these names alone tie the columns to the Fcod
            // properties of the bound list; header sorting also reads them.
            this.ColumnId.DataPropertyName = "Id";
            this.ColumnType.DataPropertyName = "Type";
            this.ColumnCode.DataPropertyName = "Code";
            this.ColumnDesc.DataPropertyName = "Description";            
        }

        private void FillGrid(IList<Fcod> list)
        {
            this.dgvFcod.Rows.Clear();
            this.dgvFcod.Refresh();

            if (list == null || list.Count == 0) return;

            for (int i = 0; i < list.Count; i++)
            {
                // Values go in the same order as the columns added in InitGrid.
                this.dgvFcod.Rows.Add(new object[] { list[i].Id, list[i].Type, list[i].Code, list[i].Description });
            }
        }

        #endregion

        public event ChooseModelEventHandler ChooseModel;
      
        public virtual void OnChooseModel(Fcod model)
        {
            if (ChooseModel != null)
            {
                ChooseModel(this, new ChooseEventArgs<Fcod>(model));
            }
        }

        public delegate void ChooseModelEventHandler(object sender, ChooseEventArgs<Fcod> e);

        private void dgvFcod_CurrentCellChanged(object sender, EventArgs e)
        {           
            this.lbDescription.Text = "";     

            if (this.dgvFcod.CurrentRow == null) return;

            if (this.dgvFcod.CurrentRow.Index < 0) return;
            if (this.dgvFcod.CurrentRow.Cells["ColumnId"].Value == null) return;

            // Index 3 is the Description column from InitGrid; moving columns with the mouse
            // changes only their display order, not this index.
            this.lbDescription.Text = (string)dgvFcod.CurrentRow.Cells[3].Value;

            // Remembered for tbFilter_TextChanged, which searches this column.
            selectedColumn = this.dgvFcod.CurrentCell.OwningColumn.Name;
            columnIdx = this.dgvFcod.CurrentCell.ColumnIndex;
            rowIdx = this.dgvFcod.CurrentCell.RowIndex;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.dgvFcod.CurrentRow == null) return;

            if (this.dgvFcod.CurrentRow.Index < 0) return;
            if (this.dgvFcod.CurrentRow.Cells["ColumnId"].Value == null) return;

            // Reloads the record through the action by its Id rather than taking it from the grid
            // row; if no record comes back, the form stays open.
            this.currentAction.setModelById(dgvFcod.CurrentRow.Cells["ColumnId"].Value);
            if (this.currentAction.getModel() == null) return;

            this.OnChooseModel(this.currentAction.getModel());    
        
            this.Close();
        }

        private void dgvFcod_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click acts as the choose button.
            this.btnOk_Click(sender, null);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Whitespace-only filter text counts as empty and is passed as null.
            this.currentAction.getExpression("Description").ExpValue = 
                String.IsNullOrEmpty(this.tbFilter.Text.Trim()) ? null : this.tbFilter.Text.Trim();

            this.currentAction.find();

            this.bsFcod.DataSource = this.currentAction.List;
            // false: the list's shape is unchanged, so only the values are read again.
            this.bsFcod.ResetBindings(false);
        }

        private void dgvFcod_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn newColumn = this.dgvFcod.Columns[e.ColumnIndex];
            String sortField = newColumn.DataPropertyName;

            // Columns with no data property cannot be sorted by the action.
            if (String.IsNullOrEmpty(sortField)) return;

            this.currentAction.sort(sortField);
            this.bsFcod.DataSource = this.currentAction.List;
            this.bsFcod.ResetBindings(false);

            // The arrow shows ascending when the action holds no sort state for the field or holds
            // an ascending one, and descending otherwise.
            newColumn.HeaderCell.SortGlyphDirection =
                this.currentAction.getSortField(sortField) == null 
                || this.currentAction.getSortField(sortField).isAsc() ?
                SortOrder.Ascending : SortOrder.Descending;

            this.dgvFcod.Refresh();
        }

        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            if (this.tbFilter.Text.Trim().Length == 0 || String.IsNullOrEmpty(selectedColumn))
                return;

            // Case-insensitive substring match on the trimmed text, e.g. filter " ab " in the Code
            // column finds the first row whose code holds "AB", "ab" or "Ab"; rows whose cell is
            // null are skipped.
            DataGridViewRow searchedRow = this.dgvFcod.Rows.Cast<DataGridViewRow>()
                .Where(r => r.Cells[selectedColumn].Value != null && ((string)r.Cells[selectedColumn].Value).ToLower().Contains(this.tbFilter.Text.Trim().ToLower())).FirstOrDefault();

            if (searchedRow != null)
            {
                // Setting CurrentCell raises dgvFcod_CurrentCellChanged, which shows the matched
                // row's description.
                this.dgvFcod.CurrentCell = this.dgvFcod[columnIdx, searchedRow.Index];
            }
        }
    }
}
