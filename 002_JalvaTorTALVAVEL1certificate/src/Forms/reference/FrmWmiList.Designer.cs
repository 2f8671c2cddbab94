namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    partial class FrmWmiList
    {
        /// <summary>
        /// Колонки списка и тексты формы; таблица, фильтр и кнопки - в AbstractModelListForm.
        /// </summary>
        private void InitializeComponent()
        {
            this.ColumnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnInn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // ColumnCode
            // 
            this.ColumnCode.DataPropertyName = "Code";
            this.ColumnCode.HeaderText = "Код";
            this.ColumnCode.Name = "ColumnCode";
            this.ColumnCode.Width = 90;
            // 
            // ColumnTitle
            // 
            this.ColumnTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnTitle.DataPropertyName = "Title";
            this.ColumnTitle.HeaderText = "Производитель";
            this.ColumnTitle.Name = "ColumnTitle";
            // 
            // ColumnInn
            // 
            this.ColumnInn.DataPropertyName = "Inn";
            this.ColumnInn.HeaderText = "ИНН";
            this.ColumnInn.Name = "ColumnInn";
            this.ColumnInn.Width = 100;
            // 
            // ColumnAddress
            // 
            this.ColumnAddress.DataPropertyName = "Address";
            this.ColumnAddress.HeaderText = "Адрес";
            this.ColumnAddress.Name = "ColumnAddress";
            this.ColumnAddress.Width = 250;
            // 
            // dgvList
            // 
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCode,
            this.ColumnTitle,
            this.ColumnInn,
            this.ColumnAddress});
            // 
            // FrmWmiList
            // 
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "FrmWmiList";
            this.Text = "Производители";
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnAddress;
    }
}
