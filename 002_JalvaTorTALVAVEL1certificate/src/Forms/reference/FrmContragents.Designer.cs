namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    partial class FrmContragents
    {
        /// <summary>
        /// Колонки списка и тексты формы; таблица, фильтр и кнопки - в AbstractModelListForm.
        /// </summary>
        private void InitializeComponent()
        {
            this.ColumnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // ColumnTitle
            // 
            this.ColumnTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnTitle.DataPropertyName = "Title";
            this.ColumnTitle.HeaderText = "Наименование и адрес";
            this.ColumnTitle.Name = "ColumnTitle";
            // 
            // dgvList
            // 
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnTitle});
            // 
            // FrmContragents
            // 
            this.ClientSize = new System.Drawing.Size(600, 450);
            this.Name = "FrmContragents";
            this.Text = "Контрагенты";
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTitle;
    }
}
