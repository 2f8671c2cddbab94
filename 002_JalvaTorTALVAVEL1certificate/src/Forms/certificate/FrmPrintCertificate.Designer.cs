namespace JalvaTor.TALVAVEL1_certificate.Forms.certificate
{
    partial class FrmPrintCertificate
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
            this.lbCertificate = new System.Windows.Forms.Label();
            this.lbLeftMargin = new System.Windows.Forms.Label();
            this.tbLeftMargin = new System.Windows.Forms.TextBox();
            this.lbTopMargin = new System.Windows.Forms.Label();
            this.tbTopMargin = new System.Windows.Forms.TextBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbCertificate
            // 
            this.lbCertificate.AutoSize = true;
            this.lbCertificate.Location = new System.Drawing.Point(12, 12);
            this.lbCertificate.Name = "lbCertificate";
            this.lbCertificate.TabIndex = 0;
            // 
            // lbLeftMargin
            // 
            this.lbLeftMargin.AutoSize = true;
            this.lbLeftMargin.Location = new System.Drawing.Point(12, 43);
            this.lbLeftMargin.Name = "lbLeftMargin";
            this.lbLeftMargin.TabIndex = 1;
            this.lbLeftMargin.Text = "Отступ слева, мм:";
            // 
            // tbLeftMargin
            // 
            this.tbLeftMargin.Location = new System.Drawing.Point(160, 40);
            this.tbLeftMargin.Name = "tbLeftMargin";
            this.tbLeftMargin.Size = new System.Drawing.Size(80, 20);
            this.tbLeftMargin.TabIndex = 2;
            // 
            // lbTopMargin
            // 
            this.lbTopMargin.AutoSize = true;
            this.lbTopMargin.Location = new System.Drawing.Point(12, 73);
            this.lbTopMargin.Name = "lbTopMargin";
            this.lbTopMargin.TabIndex = 3;
            this.lbTopMargin.Text = "Отступ сверху, мм:";
            // 
            // tbTopMargin
            // 
            this.tbTopMargin.Location = new System.Drawing.Point(160, 70);
            this.tbTopMargin.Name = "tbTopMargin";
            this.tbTopMargin.Size = new System.Drawing.Size(80, 20);
            this.tbTopMargin.TabIndex = 4;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(160, 108);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(80, 25);
            this.btnPrint.TabIndex = 5;
            this.btnPrint.Text = "Печать";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(248, 108);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmPrintCertificate
            // 
            this.AcceptButton = this.btnPrint;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(340, 145);
            this.Controls.Add(this.lbCertificate);
            this.Controls.Add(this.lbLeftMargin);
            this.Controls.Add(this.tbLeftMargin);
            this.Controls.Add(this.lbTopMargin);
            this.Controls.Add(this.tbTopMargin);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPrintCertificate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Печать сертификата";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbCertificate;
        private System.Windows.Forms.Label lbLeftMargin;
        private System.Windows.Forms.TextBox tbLeftMargin;
        private System.Windows.Forms.Label lbTopMargin;
        private System.Windows.Forms.TextBox tbTopMargin;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCancel;
    }
}
