namespace JalvaTor.TALVAVEL1_certificate.Forms.admin
{
    partial class FrmCertificateStat
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.lbFrom = new System.Windows.Forms.Label();
            this.dtFrom = new System.Windows.Forms.DateTimePicker();
            this.lbTo = new System.Windows.Forms.Label();
            this.dtTo = new System.Windows.Forms.DateTimePicker();
            this.lbSenders = new System.Windows.Forms.Label();
            this.tbSenders = new System.Windows.Forms.TextBox();
            this.cbSendersOr = new System.Windows.Forms.CheckBox();
            this.lbGoods = new System.Windows.Forms.Label();
            this.tbGoods = new System.Windows.Forms.TextBox();
            this.cbGoodsOr = new System.Windows.Forms.CheckBox();
            this.btnShow = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lbHeader = new System.Windows.Forms.Label();
            this.dgvStat = new System.Windows.Forms.DataGridView();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStat)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFilter
            // 
            this.pnlFilter.Controls.Add(this.lbFrom);
            this.pnlFilter.Controls.Add(this.dtFrom);
            this.pnlFilter.Controls.Add(this.lbTo);
            this.pnlFilter.Controls.Add(this.dtTo);
            this.pnlFilter.Controls.Add(this.lbSenders);
            this.pnlFilter.Controls.Add(this.tbSenders);
            this.pnlFilter.Controls.Add(this.cbSendersOr);
            this.pnlFilter.Controls.Add(this.lbGoods);
            this.pnlFilter.Controls.Add(this.tbGoods);
            this.pnlFilter.Controls.Add(this.cbGoodsOr);
            this.pnlFilter.Controls.Add(this.btnShow);
            this.pnlFilter.Controls.Add(this.btnClose);
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(800, 155);
            this.pnlFilter.TabIndex = 0;
            // 
            // lbFrom
            // 
            this.lbFrom.AutoSize = true;
            this.lbFrom.Location = new System.Drawing.Point(12, 15);
            this.lbFrom.Name = "lbFrom";
            this.lbFrom.Text = "Выданы с:";
            // 
            // dtFrom
            // 
            this.dtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtFrom.Location = new System.Drawing.Point(90, 12);
            this.dtFrom.Name = "dtFrom";
            this.dtFrom.Size = new System.Drawing.Size(120, 20);
            this.dtFrom.TabIndex = 0;
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(225, 15);
            this.lbTo.Name = "lbTo";
            this.lbTo.Text = "по:";
            // 
            // dtTo
            // 
            this.dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtTo.Location = new System.Drawing.Point(260, 12);
            this.dtTo.Name = "dtTo";
            this.dtTo.Size = new System.Drawing.Size(120, 20);
            this.dtTo.TabIndex = 1;
            // 
            // lbSenders
            // 
            this.lbSenders.AutoSize = true;
            this.lbSenders.Location = new System.Drawing.Point(12, 45);
            this.lbSenders.Name = "lbSenders";
            this.lbSenders.Text = "Отправители (по одному в строке):";
            // 
            // tbSenders
            // 
            this.tbSenders.Location = new System.Drawing.Point(12, 63);
            this.tbSenders.Multiline = true;
            this.tbSenders.Name = "tbSenders";
            this.tbSenders.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbSenders.Size = new System.Drawing.Size(300, 60);
            this.tbSenders.TabIndex = 2;
            // 
            // cbSendersOr
            // 
            this.cbSendersOr.AutoSize = true;
            this.cbSendersOr.Location = new System.Drawing.Point(12, 128);
            this.cbSendersOr.Name = "cbSendersOr";
            this.cbSendersOr.TabIndex = 3;
            this.cbSendersOr.Text = "любой из отправителей";
            // 
            // lbGoods
            // 
            this.lbGoods.AutoSize = true;
            this.lbGoods.Location = new System.Drawing.Point(330, 45);
            this.lbGoods.Name = "lbGoods";
            this.lbGoods.Text = "Товары (по одному в строке):";
            // 
            // tbGoods
            // 
            this.tbGoods.Location = new System.Drawing.Point(330, 63);
            this.tbGoods.Multiline = true;
            this.tbGoods.Name = "tbGoods";
            this.tbGoods.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbGoods.Size = new System.Drawing.Size(300, 60);
            this.tbGoods.TabIndex = 4;
            // 
            // cbGoodsOr
            // 
            this.cbGoodsOr.AutoSize = true;
            this.cbGoodsOr.Location = new System.Drawing.Point(330, 128);
            this.cbGoodsOr.Name = "cbGoodsOr";
            this.cbGoodsOr.TabIndex = 5;
            this.cbGoodsOr.Text = "любой из товаров";
            // 
            // btnShow
            // 
            this.btnShow.Location = new System.Drawing.Point(650, 63);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(100, 25);
            this.btnShow.TabIndex = 6;
            this.btnShow.Text = "Показать";
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(650, 98);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 25);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Закрыть";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lbHeader
            // 
            this.lbHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbHeader.Name = "lbHeader";
            this.lbHeader.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.lbHeader.Size = new System.Drawing.Size(800, 25);
            this.lbHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvStat
            // 
            this.dgvStat.AllowUserToAddRows = false;
            this.dgvStat.AllowUserToDeleteRows = false;
            this.dgvStat.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStatus,
            this.colCount});
            this.dgvStat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvStat.Name = "dgvStat";
            this.dgvStat.ReadOnly = true;
            this.dgvStat.RowHeadersVisible = false;
            this.dgvStat.TabIndex = 8;
            // 
            // colStatus
            // 
            this.colStatus.HeaderText = "Статус";
            this.colStatus.Name = "colStatus";
            this.colStatus.Width = 400;
            // 
            // colCount
            // 
            this.colCount.HeaderText = "Количество";
            this.colCount.Name = "colCount";
            this.colCount.Width = 120;
            // 
            // FrmCertificateStat
            // 
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.dgvStat);
            this.Controls.Add(this.lbHeader);
            this.Controls.Add(this.pnlFilter);
            this.Name = "FrmCertificateStat";
            this.Text = "Статистика";
            this.pnlFilter.ResumeLayout(false);
            this.pnlFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStat)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Panel pnlFilter;
        private System.Windows.Forms.Label lbFrom;
        private System.Windows.Forms.DateTimePicker dtFrom;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.DateTimePicker dtTo;
        private System.Windows.Forms.Label lbSenders;
        private System.Windows.Forms.TextBox tbSenders;
        private System.Windows.Forms.CheckBox cbSendersOr;
        private System.Windows.Forms.Label lbGoods;
        private System.Windows.Forms.TextBox tbGoods;
        private System.Windows.Forms.CheckBox cbGoodsOr;
        private System.Windows.Forms.Button btnShow;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lbHeader;
        private System.Windows.Forms.DataGridView dgvStat;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCount;
    }
}
