namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    partial class FrmProducts
    {
        /// <summary>
        /// Колонки списка и тексты формы; таблица, фильтр и кнопки - в AbstractModelListForm.
        /// </summary>
        private void InitializeComponent()
        {
            this.ColumnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRuName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // ColumnCode
            // 
            this.ColumnCode.DataPropertyName = "Code";
            this.ColumnCode.HeaderText = "Код";
            this.ColumnCode.Name = "ColumnCode";
            this.ColumnCode.Width = 100;
            // 
            // ColumnRuName
            // 
            this.ColumnRuName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnRuName.DataPropertyName = "RuName";
            this.ColumnRuName.HeaderText = "Наименование";
            this.ColumnRuName.Name = "ColumnRuName";
            // 
            // dgvList
            // 
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCode,
            this.ColumnRuName});
            // 
            // FrmProducts
            // 
            this.ClientSize = new System.Drawing.Size(600, 450);
            this.Name = "FrmProducts";
            this.Text = "Товары";
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRuName;
    }
}
