namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    partial class FrmEcod
    {
        /// <summary>
        /// Колонки списка и тексты формы; таблица, фильтр и кнопки - в AbstractModelListForm.
        /// </summary>
        private void InitializeComponent()
        {
            this.ColumnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // ColumnCode
            // 
            this.ColumnCode.DataPropertyName = "Code";
            this.ColumnCode.HeaderText = "Код";
            this.ColumnCode.Name = "ColumnCode";
            this.ColumnCode.Width = 60;
            // 
            // ColumnTitle
            // 
            this.ColumnTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnTitle.DataPropertyName = "Title";
            this.ColumnTitle.HeaderText = "Наименование";
            this.ColumnTitle.Name = "ColumnTitle";
            // 
            // dgvList
            // 
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCode,
            this.ColumnTitle});
            // 
            // FrmEcod
            // 
            this.ClientSize = new System.Drawing.Size(500, 450);
            this.Name = "FrmEcod";
            this.Text = "Виды упаковки";
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTitle;
    }
}
