namespace JalvaTor.TALVAVEL1_certificate.Forms.admin
{
    partial class FrmSettings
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
            this.gbArm = new System.Windows.Forms.GroupBox();
            this.lbArchiveFilePath = new System.Windows.Forms.Label();
            this.tbArchiveFilePath = new System.Windows.Forms.TextBox();
            this.btnArchiveFilePath = new System.Windows.Forms.Button();
            this.lbReferenceNr = new System.Windows.Forms.Label();
            this.lbReferenceNrStart = new System.Windows.Forms.Label();
            this.nudReferenceNrStart = new System.Windows.Forms.NumericUpDown();
            this.lbReferenceNrEnd = new System.Windows.Forms.Label();
            this.nudReferenceNrEnd = new System.Windows.Forms.NumericUpDown();
            this.lbGrafa12FontSize = new System.Windows.Forms.Label();
            this.nudGrafa12FontSize = new System.Windows.Forms.NumericUpDown();
            this.lbBelmevelInfo = new System.Windows.Forms.Label();
            this.tbBelmevelInfo = new System.Windows.Forms.TextBox();
            this.lbExpert = new System.Windows.Forms.Label();
            this.tbExpert = new System.Windows.Forms.TextBox();
            this.cbReferBlankNr = new System.Windows.Forms.CheckBox();
            this.gbUser = new System.Windows.Forms.GroupBox();
            this.lbItemCountOnPage = new System.Windows.Forms.Label();
            this.nudItemCountOnPage = new System.Windows.Forms.NumericUpDown();
            this.lbGridFontSize = new System.Windows.Forms.Label();
            this.nudGridFontSize = new System.Windows.Forms.NumericUpDown();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.gbArm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudReferenceNrStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReferenceNrEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGrafa12FontSize)).BeginInit();
            this.gbUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudItemCountOnPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGridFontSize)).BeginInit();
            this.SuspendLayout();
            // 
            // gbArm
            // 
            this.gbArm.Controls.Add(this.lbArchiveFilePath);
            this.gbArm.Controls.Add(this.tbArchiveFilePath);
            this.gbArm.Controls.Add(this.btnArchiveFilePath);
            this.gbArm.Controls.Add(this.lbReferenceNr);
            this.gbArm.Controls.Add(this.lbReferenceNrStart);
            this.gbArm.Controls.Add(this.nudReferenceNrStart);
            this.gbArm.Controls.Add(this.lbReferenceNrEnd);
            this.gbArm.Controls.Add(this.nudReferenceNrEnd);
            this.gbArm.Controls.Add(this.lbGrafa12FontSize);
            this.gbArm.Controls.Add(this.nudGrafa12FontSize);
            this.gbArm.Controls.Add(this.lbBelmevelInfo);
            this.gbArm.Controls.Add(this.tbBelmevelInfo);
            this.gbArm.Controls.Add(this.lbExpert);
            this.gbArm.Controls.Add(this.tbExpert);
            this.gbArm.Controls.Add(this.cbReferBlankNr);
            this.gbArm.Location = new System.Drawing.Point(12, 12);
            this.gbArm.Name = "gbArm";
            this.gbArm.Size = new System.Drawing.Size(560, 200);
            this.gbArm.TabIndex = 0;
            this.gbArm.TabStop = false;
            this.gbArm.Text = "Рабочее место";
            // 
            // lbArchiveFilePath
            // 
            this.lbArchiveFilePath.AutoSize = true;
            this.lbArchiveFilePath.Location = new System.Drawing.Point(10, 25);
            this.lbArchiveFilePath.Name = "lbArchiveFilePath";
            this.lbArchiveFilePath.Text = "Папка архивов:";
            // 
            // tbArchiveFilePath
            // 
            this.tbArchiveFilePath.Location = new System.Drawing.Point(200, 22);
            this.tbArchiveFilePath.Name = "tbArchiveFilePath";
            this.tbArchiveFilePath.Size = new System.Drawing.Size(310, 20);
            this.tbArchiveFilePath.TabIndex = 0;
            // 
            // btnArchiveFilePath
            // 
            this.btnArchiveFilePath.Location = new System.Drawing.Point(516, 20);
            this.btnArchiveFilePath.Name = "btnArchiveFilePath";
            this.btnArchiveFilePath.Size = new System.Drawing.Size(34, 23);
            this.btnArchiveFilePath.TabIndex = 1;
            this.btnArchiveFilePath.Text = "...";
            this.btnArchiveFilePath.UseVisualStyleBackColor = true;
            this.btnArchiveFilePath.Click += new System.EventHandler(this.btnArchiveFilePath_Click);
            // 
            // lbReferenceNr
            // 
            this.lbReferenceNr.AutoSize = true;
            this.lbReferenceNr.Location = new System.Drawing.Point(10, 55);
            this.lbReferenceNr.Name = "lbReferenceNr";
            this.lbReferenceNr.Text = "Диапазон справочных номеров:";
            // 
            // lbReferenceNrStart
            // 
            this.lbReferenceNrStart.AutoSize = true;
            this.lbReferenceNrStart.Location = new System.Drawing.Point(200, 55);
            this.lbReferenceNrStart.Name = "lbReferenceNrStart";
            this.lbReferenceNrStart.Text = "с";
            // 
            // nudReferenceNrStart
            // 
            this.nudReferenceNrStart.Location = new System.Drawing.Point(220, 52);
            this.nudReferenceNrStart.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudReferenceNrStart.Name = "nudReferenceNrStart";
            this.nudReferenceNrStart.Size = new System.Drawing.Size(120, 20);
            this.nudReferenceNrStart.TabIndex = 2;
            // 
            // lbReferenceNrEnd
            // 
            this.lbReferenceNrEnd.AutoSize = true;
            this.lbReferenceNrEnd.Location = new System.Drawing.Point(350, 55);
            this.lbReferenceNrEnd.Name = "lbReferenceNrEnd";
            this.lbReferenceNrEnd.Text = "по";
            // 
            // nudReferenceNrEnd
            // 
            this.nudReferenceNrEnd.Location = new System.Drawing.Point(375, 52);
            this.nudReferenceNrEnd.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudReferenceNrEnd.Name = "nudReferenceNrEnd";
            this.nudReferenceNrEnd.Size = new System.Drawing.Size(120, 20);
            this.nudReferenceNrEnd.TabIndex = 3;
            // 
            // lbGrafa12FontSize
            // 
            this.lbGrafa12FontSize.AutoSize = true;
            this.lbGrafa12FontSize.Location = new System.Drawing.Point(10, 85);
            this.lbGrafa12FontSize.Name = "lbGrafa12FontSize";
            this.lbGrafa12FontSize.Text = "Размер шрифта графы 12:";
            // 
            // nudGrafa12FontSize
            // 
            this.nudGrafa12FontSize.Location = new System.Drawing.Point(200, 82);
            this.nudGrafa12FontSize.Maximum = new decimal(new int[] { 72, 0, 0, 0 });
            this.nudGrafa12FontSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudGrafa12FontSize.Name = "nudGrafa12FontSize";
            this.nudGrafa12FontSize.Size = new System.Drawing.Size(60, 20);
            this.nudGrafa12FontSize.TabIndex = 4;
            this.nudGrafa12FontSize.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // lbBelmevelInfo
            // 
            this.lbBelmevelInfo.AutoSize = true;
            this.lbBelmevelInfo.Location = new System.Drawing.Point(10, 115);
            this.lbBelmevelInfo.Name = "lbBelmevelInfo";
            this.lbBelmevelInfo.Text = "Палата в сертификате:";
            // 
            // tbBelmevelInfo
            // 
            this.tbBelmevelInfo.Location = new System.Drawing.Point(200, 112);
            this.tbBelmevelInfo.Name = "tbBelmevelInfo";
            this.tbBelmevelInfo.Size = new System.Drawing.Size(350, 20);
            this.tbBelmevelInfo.TabIndex = 5;
            // 
            // lbExpert
            // 
            this.lbExpert.AutoSize = true;
            this.lbExpert.Location = new System.Drawing.Point(10, 145);
            this.lbExpert.Name = "lbExpert";
            this.lbExpert.Text = "Эксперт:";
            // 
            // tbExpert
            // 
            this.tbExpert.Location = new System.Drawing.Point(200, 142);
            this.tbExpert.Name = "tbExpert";
            this.tbExpert.Size = new System.Drawing.Size(350, 20);
            this.tbExpert.TabIndex = 6;
            // 
            // cbReferBlankNr
            // 
            this.cbReferBlankNr.AutoSize = true;
            this.cbReferBlankNr.Location = new System.Drawing.Point(200, 172);
            this.cbReferBlankNr.Name = "cbReferBlankNr";
            this.cbReferBlankNr.TabIndex = 7;
            this.cbReferBlankNr.Text = "Номер бланка нового сертификата - следующий";
            this.cbReferBlankNr.UseVisualStyleBackColor = true;
            // 
            // gbUser
            // 
            this.gbUser.Controls.Add(this.lbItemCountOnPage);
            this.gbUser.Controls.Add(this.nudItemCountOnPage);
            this.gbUser.Controls.Add(this.lbGridFontSize);
            this.gbUser.Controls.Add(this.nudGridFontSize);
            this.gbUser.Location = new System.Drawing.Point(12, 220);
            this.gbUser.Name = "gbUser";
            this.gbUser.Size = new System.Drawing.Size(560, 85);
            this.gbUser.TabIndex = 1;
            this.gbUser.TabStop = false;
            this.gbUser.Text = "Пользователь";
            // 
            // lbItemCountOnPage
            // 
            this.lbItemCountOnPage.AutoSize = true;
            this.lbItemCountOnPage.Location = new System.Drawing.Point(10, 25);
            this.lbItemCountOnPage.Name = "lbItemCountOnPage";
            this.lbItemCountOnPage.Text = "Строк на странице списка:";
            // 
            // nudItemCountOnPage
            // 
            this.nudItemCountOnPage.Location = new System.Drawing.Point(200, 22);
            this.nudItemCountOnPage.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.nudItemCountOnPage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudItemCountOnPage.Name = "nudItemCountOnPage";
            this.nudItemCountOnPage.Size = new System.Drawing.Size(80, 20);
            this.nudItemCountOnPage.TabIndex = 0;
            this.nudItemCountOnPage.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // lbGridFontSize
            // 
            this.lbGridFontSize.AutoSize = true;
            this.lbGridFontSize.Location = new System.Drawing.Point(10, 55);
            this.lbGridFontSize.Name = "lbGridFontSize";
            this.lbGridFontSize.Text = "Размер шрифта таблиц:";
            // 
            // nudGridFontSize
            // 
            this.nudGridFontSize.Location = new System.Drawing.Point(200, 52);
            this.nudGridFontSize.Maximum = new decimal(new int[] { 72, 0, 0, 0 });
            this.nudGridFontSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudGridFontSize.Name = "nudGridFontSize";
            this.nudGridFontSize.Size = new System.Drawing.Size(60, 20);
            this.nudGridFontSize.TabIndex = 1;
            this.nudGridFontSize.Value = new decimal(new int[] { 7, 0, 0, 0 });
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(386, 315);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 25);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Сохранить";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(482, 315);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 25);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Закрыть";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 352);
            this.Controls.Add(this.gbArm);
            this.Controls.Add(this.gbUser);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Name = "FrmSettings";
            this.Text = "Настройки";
            this.Load += new System.EventHandler(this.FrmSettings_Load);
            this.gbArm.ResumeLayout(false);
            this.gbArm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudReferenceNrStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReferenceNrEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGrafa12FontSize)).EndInit();
            this.gbUser.ResumeLayout(false);
            this.gbUser.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudItemCountOnPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGridFontSize)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.GroupBox gbArm;
        private System.Windows.Forms.Label lbArchiveFilePath;
        private System.Windows.Forms.TextBox tbArchiveFilePath;
        private System.Windows.Forms.Button btnArchiveFilePath;
        private System.Windows.Forms.Label lbReferenceNr;
        private System.Windows.Forms.Label lbReferenceNrStart;
        private System.Windows.Forms.NumericUpDown nudReferenceNrStart;
        private System.Windows.Forms.Label lbReferenceNrEnd;
        private System.Windows.Forms.NumericUpDown nudReferenceNrEnd;
        private System.Windows.Forms.Label lbGrafa12FontSize;
        private System.Windows.Forms.NumericUpDown nudGrafa12FontSize;
        private System.Windows.Forms.Label lbBelmevelInfo;
        private System.Windows.Forms.TextBox tbBelmevelInfo;
        private System.Windows.Forms.Label lbExpert;
        private System.Windows.Forms.TextBox tbExpert;
        private System.Windows.Forms.CheckBox cbReferBlankNr;
        private System.Windows.Forms.GroupBox gbUser;
        private System.Windows.Forms.Label lbItemCountOnPage;
        private System.Windows.Forms.NumericUpDown nudItemCountOnPage;
        private System.Windows.Forms.Label lbGridFontSize;
        private System.Windows.Forms.NumericUpDown nudGridFontSize;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
    }
}
