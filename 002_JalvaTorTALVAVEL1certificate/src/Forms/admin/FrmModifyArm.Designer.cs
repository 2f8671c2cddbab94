namespace JalvaTor.TALVAVEL1_certificate.Forms.admin
{
    partial class FrmModifyArm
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
            this.lbCurrent = new System.Windows.Forms.Label();
            this.tbCurrent = new System.Windows.Forms.TextBox();
            this.lbFile = new System.Windows.Forms.Label();
            this.tbFile = new System.Windows.Forms.TextBox();
            this.btnChooseFile = new System.Windows.Forms.Button();
            this.lbNew = new System.Windows.Forms.Label();
            this.tbNew = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbCurrent
            // 
            this.lbCurrent.AutoSize = true;
            this.lbCurrent.Location = new System.Drawing.Point(12, 12);
            this.lbCurrent.Name = "lbCurrent";
            this.lbCurrent.Text = "Текущий файл регистрации:";
            // 
            // tbCurrent
            // 
            this.tbCurrent.Location = new System.Drawing.Point(12, 30);
            this.tbCurrent.Multiline = true;
            this.tbCurrent.Name = "tbCurrent";
            this.tbCurrent.ReadOnly = true;
            this.tbCurrent.Size = new System.Drawing.Size(456, 50);
            this.tbCurrent.TabStop = false;
            // 
            // lbFile
            // 
            this.lbFile.AutoSize = true;
            this.lbFile.Location = new System.Drawing.Point(12, 92);
            this.lbFile.Name = "lbFile";
            this.lbFile.Text = "Новый файл регистрации:";
            // 
            // tbFile
            // 
            this.tbFile.Location = new System.Drawing.Point(12, 110);
            this.tbFile.Name = "tbFile";
            this.tbFile.ReadOnly = true;
            this.tbFile.Size = new System.Drawing.Size(350, 20);
            this.tbFile.TabStop = false;
            // 
            // btnChooseFile
            // 
            this.btnChooseFile.Location = new System.Drawing.Point(368, 108);
            this.btnChooseFile.Name = "btnChooseFile";
            this.btnChooseFile.Size = new System.Drawing.Size(100, 25);
            this.btnChooseFile.TabIndex = 0;
            this.btnChooseFile.Text = "Выбрать...";
            this.btnChooseFile.Click += new System.EventHandler(this.btnChooseFile_Click);
            // 
            // lbNew
            // 
            this.lbNew.AutoSize = true;
            this.lbNew.Location = new System.Drawing.Point(12, 142);
            this.lbNew.Name = "lbNew";
            this.lbNew.Text = "Сведения нового файла:";
            // 
            // tbNew
            // 
            this.tbNew.Location = new System.Drawing.Point(12, 160);
            this.tbNew.Multiline = true;
            this.tbNew.Name = "tbNew";
            this.tbNew.ReadOnly = true;
            this.tbNew.Size = new System.Drawing.Size(456, 50);
            this.tbNew.TabStop = false;
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(262, 224);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 25);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Сохранить";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(368, 224);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmModifyArm
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(480, 261);
            this.Controls.Add(this.lbCurrent);
            this.Controls.Add(this.tbCurrent);
            this.Controls.Add(this.lbFile);
            this.Controls.Add(this.tbFile);
            this.Controls.Add(this.btnChooseFile);
            this.Controls.Add(this.lbNew);
            this.Controls.Add(this.tbNew);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmModifyArm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Смена файла регистрации АРМ";
            this.Load += new System.EventHandler(this.FrmModifyArm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label lbCurrent;
        private System.Windows.Forms.TextBox tbCurrent;
        private System.Windows.Forms.Label lbFile;
        private System.Windows.Forms.TextBox tbFile;
        private System.Windows.Forms.Button btnChooseFile;
        private System.Windows.Forms.Label lbNew;
        private System.Windows.Forms.TextBox tbNew;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
    }
}
