namespace JalvaTor.TALVAVEL1_certificate.Forms.WysiwygEditor
{
    partial class FrmSimConnection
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

        private void InitializeComponent()
        {
            this.lbDocumentNr = new System.Windows.Forms.Label();
            this.tbDocumentNr = new System.Windows.Forms.TextBox();
            this.btnDownload = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbDocumentNr
            // 
            this.lbDocumentNr.AutoSize = true;
            this.lbDocumentNr.Location = new System.Drawing.Point(12, 15);
            this.lbDocumentNr.Name = "lbDocumentNr";
            this.lbDocumentNr.TabIndex = 0;
            this.lbDocumentNr.Text = "Номер документа SIM:";
            // 
            // tbDocumentNr
            // 
            this.tbDocumentNr.Location = new System.Drawing.Point(150, 12);
            this.tbDocumentNr.Name = "tbDocumentNr";
            this.tbDocumentNr.Size = new System.Drawing.Size(180, 20);
            this.tbDocumentNr.TabIndex = 1;
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(150, 45);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(87, 23);
            this.btnDownload.TabIndex = 2;
            this.btnDownload.Text = "Загрузить";
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(243, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmSimConnection
            // 
            this.AcceptButton = this.btnDownload;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 80);
            this.Controls.Add(this.lbDocumentNr);
            this.Controls.Add(this.tbDocumentNr);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSimConnection";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Проект сертификата из SIM";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbDocumentNr;
        private System.Windows.Forms.TextBox tbDocumentNr;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.Button btnCancel;
    }
}
