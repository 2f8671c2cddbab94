namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    partial class FrmOkeicod
    {
        /// <summary>
        /// Колонки списка и тексты формы; таблица, фильтр и кнопки - в AbstractModelListForm.
        /// </summary>
        private void InitializeComponent()
        {
            this.ColumnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLocalSymbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnInternationalSymbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            // ColumnLocalSymbol
            // 
            this.ColumnLocalSymbol.DataPropertyName = "LocalSymbol";
            this.ColumnLocalSymbol.HeaderText = "Обозначение";
            this.ColumnLocalSymbol.Name = "ColumnLocalSymbol";
            this.ColumnLocalSymbol.Width = 110;
            // 
            // ColumnInternationalSymbol
            // 
            this.ColumnInternationalSymbol.DataPropertyName = "InternationalSymbol";
            this.ColumnInternationalSymbol.HeaderText = "Междунар. обозначение";
            this.ColumnInternationalSymbol.Name = "ColumnInternationalSymbol";
            this.ColumnInternationalSymbol.Width = 110;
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
            this.ColumnLocalSymbol,
            this.ColumnInternationalSymbol,
            this.ColumnTitle});
            // 
            // FrmOkeicod
            // 
            this.ClientSize = new System.Drawing.Size(700, 450);
            this.Name = "FrmOkeicod";
            this.Text = "Единицы измерения (ОКЕИ)";
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLocalSymbol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInternationalSymbol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTitle;
    }
}
