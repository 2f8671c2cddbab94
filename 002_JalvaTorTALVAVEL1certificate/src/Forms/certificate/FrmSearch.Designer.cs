namespace JalvaTor.TALVAVEL1_certificate.Forms.certificate
{
    partial class FrmSearch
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSearch));
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.cbContract = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.btnCriteriaClear = new System.Windows.Forms.Button();
            this.btnCriteria = new System.Windows.Forms.Button();
            this.tbCriteria = new System.Windows.Forms.TextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.btnOriginClear = new System.Windows.Forms.Button();
            this.btnChooseOrigin = new System.Windows.Forms.Button();
            this.tbServiceMark = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btnSenderClear = new System.Windows.Forms.Button();
            this.tbSender = new System.Windows.Forms.RichTextBox();
            this.btnChooseSender = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnRecipientClear = new System.Windows.Forms.Button();
            this.tbRecipient = new System.Windows.Forms.RichTextBox();
            this.btnChooseRecipient = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cbStatus = new System.Windows.Forms.ComboBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.tbExpert = new System.Windows.Forms.TextBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.dgvGoodList = new System.Windows.Forms.DataGridView();
            this.columnGoodTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnGoodsClear = new System.Windows.Forms.Button();
            this.rbGoodsOr = new System.Windows.Forms.RadioButton();
            this.rbGoodsAnd = new System.Windows.Forms.RadioButton();
            this.btnDeleteGoods = new System.Windows.Forms.Button();
            this.btnChooseGoods = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.ttChoose = new System.Windows.Forms.ToolTip(this.components);
            this.ttDelete = new System.Windows.Forms.ToolTip(this.components);
            this.ttDeleteAll = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbRefNoYNr = new System.Windows.Forms.MaskedTextBox();
            this.tbRefNoBelmevelNr = new System.Windows.Forms.MaskedTextBox();
            this.tbRefNoNr = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbBlankNo = new System.Windows.Forms.MaskedTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dtTo = new System.Windows.Forms.DateTimePicker();
            this.dtFrom = new System.Windows.Forms.DateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGoodList)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupBox11, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.groupBox9, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.groupBox7, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.groupBox5, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.groupBox4, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.groupBox6, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.groupBox8, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.groupBox10, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.btnOk, 0, 6);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.cbContract);
            resources.ApplyResources(this.groupBox11, "groupBox11");
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.TabStop = false;
            // 
            // cbContract
            // 
            this.cbContract.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbContract.FormattingEnabled = true;
            resources.ApplyResources(this.cbContract, "cbContract");
            this.cbContract.Name = "cbContract";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.btnCriteriaClear);
            this.groupBox9.Controls.Add(this.btnCriteria);
            this.groupBox9.Controls.Add(this.tbCriteria);
            resources.ApplyResources(this.groupBox9, "groupBox9");
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.TabStop = false;
            // 
            // btnCriteriaClear
            // 
            resources.ApplyResources(this.btnCriteriaClear, "btnCriteriaClear");
            this.btnCriteriaClear.Name = "btnCriteriaClear";
            this.btnCriteriaClear.UseVisualStyleBackColor = true;
            this.btnCriteriaClear.Click += new System.EventHandler(this.btnCriteriaClear_Click);
            // 
            // btnCriteria
            // 
            resources.ApplyResources(this.btnCriteria, "btnCriteria");
            this.btnCriteria.Name = "btnCriteria";
            this.btnCriteria.UseVisualStyleBackColor = true;
            this.btnCriteria.Click += new System.EventHandler(this.btnCriteria_Click);
            // 
            // tbCriteria
            // 
            resources.ApplyResources(this.tbCriteria, "tbCriteria");
            this.tbCriteria.Name = "tbCriteria";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.btnOriginClear);
            this.groupBox7.Controls.Add(this.btnChooseOrigin);
            this.groupBox7.Controls.Add(this.tbServiceMark);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // btnOriginClear
            // 
            resources.ApplyResources(this.btnOriginClear, "btnOriginClear");
            this.btnOriginClear.Name = "btnOriginClear";
            this.btnOriginClear.UseVisualStyleBackColor = true;
            this.btnOriginClear.Click += new System.EventHandler(this.btnOriginClear_Click);
            // 
            // btnChooseOrigin
            // 
            resources.ApplyResources(this.btnChooseOrigin, "btnChooseOrigin");
            this.btnChooseOrigin.Name = "btnChooseOrigin";
            this.btnChooseOrigin.UseVisualStyleBackColor = true;
            this.btnChooseOrigin.Click += new System.EventHandler(this.btnChooseOrigin_Click);
            // 
            // tbServiceMark
            // 
            resources.ApplyResources(this.tbServiceMark, "tbServiceMark");
            this.tbServiceMark.Name = "tbServiceMark";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.btnSenderClear);
            this.groupBox5.Controls.Add(this.tbSender);
            this.groupBox5.Controls.Add(this.btnChooseSender);
            this.groupBox5.Controls.Add(this.label12);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // btnSenderClear
            // 
            resources.ApplyResources(this.btnSenderClear, "btnSenderClear");
            this.btnSenderClear.Name = "btnSenderClear";
            this.btnSenderClear.UseVisualStyleBackColor = true;
            this.btnSenderClear.Click += new System.EventHandler(this.btnSenderClear_Click);
            // 
            // tbSender
            // 
            this.tbSender.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbSender, "tbSender");
            this.tbSender.Name = "tbSender";
            // 
            // btnChooseSender
            // 
            resources.ApplyResources(this.btnChooseSender, "btnChooseSender");
            this.btnChooseSender.Name = "btnChooseSender";
            this.btnChooseSender.UseVisualStyleBackColor = true;
            this.btnChooseSender.Click += new System.EventHandler(this.btnChooseSender_Click);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btnRecipientClear);
            this.groupBox4.Controls.Add(this.tbRecipient);
            this.groupBox4.Controls.Add(this.btnChooseRecipient);
            this.groupBox4.Controls.Add(this.label9);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // btnRecipientClear
            // 
            resources.ApplyResources(this.btnRecipientClear, "btnRecipientClear");
            this.btnRecipientClear.Name = "btnRecipientClear";
            this.btnRecipientClear.UseVisualStyleBackColor = true;
            this.btnRecipientClear.Click += new System.EventHandler(this.btnRecipientClear_Click);
            // 
            // tbRecipient
            // 
            this.tbRecipient.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRecipient, "tbRecipient");
            this.tbRecipient.Name = "tbRecipient";
            // 
            // btnChooseRecipient
            // 
            resources.ApplyResources(this.btnChooseRecipient, "btnChooseRecipient");
            this.btnChooseRecipient.Name = "btnChooseRecipient";
            this.btnChooseRecipient.UseVisualStyleBackColor = true;
            this.btnChooseRecipient.Click += new System.EventHandler(this.btnChooseRecipient_Click);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cbStatus);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // cbStatus
            // 
            this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStatus.FormattingEnabled = true;
            resources.ApplyResources(this.cbStatus, "cbStatus");
            this.cbStatus.Name = "cbStatus";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.tbExpert);
            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.TabStop = false;
            // 
            // tbExpert
            // 
            resources.ApplyResources(this.tbExpert, "tbExpert");
            this.tbExpert.Name = "tbExpert";
            // 
            // groupBox10
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox10, 2);
            this.groupBox10.Controls.Add(this.dgvGoodList);
            this.groupBox10.Controls.Add(this.btnGoodsClear);
            this.groupBox10.Controls.Add(this.rbGoodsOr);
            this.groupBox10.Controls.Add(this.rbGoodsAnd);
            this.groupBox10.Controls.Add(this.btnDeleteGoods);
            this.groupBox10.Controls.Add(this.btnChooseGoods);
            resources.ApplyResources(this.groupBox10, "groupBox10");
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.TabStop = false;
            // 
            // dgvGoodList
            // 
            this.dgvGoodList.AllowUserToAddRows = false;
            this.dgvGoodList.AllowUserToDeleteRows = false;
            this.dgvGoodList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGoodList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnGoodTitle});
            resources.ApplyResources(this.dgvGoodList, "dgvGoodList");
            this.dgvGoodList.Name = "dgvGoodList";
            this.dgvGoodList.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvGoodList_CellBeginEdit);
            // 
            // columnGoodTitle
            // 
            this.columnGoodTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.columnGoodTitle, "columnGoodTitle");
            this.columnGoodTitle.Name = "columnGoodTitle";
            this.columnGoodTitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnGoodsClear
            // 
            resources.ApplyResources(this.btnGoodsClear, "btnGoodsClear");
            this.btnGoodsClear.Name = "btnGoodsClear";
            this.btnGoodsClear.UseVisualStyleBackColor = true;
            this.btnGoodsClear.Click += new System.EventHandler(this.btnGoodsClear_Click);
            // 
            // rbGoodsOr
            // 
            resources.ApplyResources(this.rbGoodsOr, "rbGoodsOr");
            this.rbGoodsOr.Name = "rbGoodsOr";
            this.rbGoodsOr.TabStop = true;
            this.rbGoodsOr.UseVisualStyleBackColor = true;
            // 
            // rbGoodsAnd
            // 
            resources.ApplyResources(this.rbGoodsAnd, "rbGoodsAnd");
            this.rbGoodsAnd.Name = "rbGoodsAnd";
            this.rbGoodsAnd.TabStop = true;
            this.rbGoodsAnd.UseVisualStyleBackColor = true;
            // 
            // btnDeleteGoods
            // 
            resources.ApplyResources(this.btnDeleteGoods, "btnDeleteGoods");
            this.btnDeleteGoods.Name = "btnDeleteGoods";
            this.btnDeleteGoods.UseVisualStyleBackColor = true;
            this.btnDeleteGoods.Click += new System.EventHandler(this.btnDeleteGoods_Click);
            // 
            // btnChooseGoods
            // 
            resources.ApplyResources(this.btnChooseGoods, "btnChooseGoods");
            this.btnChooseGoods.Name = "btnChooseGoods";
            this.btnChooseGoods.UseVisualStyleBackColor = true;
            this.btnChooseGoods.Click += new System.EventHandler(this.btnChooseGoods_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel2.SetColumnSpan(this.tableLayoutPanel1, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbRefNoYNr);
            this.groupBox1.Controls.Add(this.tbRefNoBelmevelNr);
            this.groupBox1.Controls.Add(this.tbRefNoNr);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tbRefNoYNr
            // 
            this.tbRefNoYNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefNoYNr, "tbRefNoYNr");
            this.tbRefNoYNr.Name = "tbRefNoYNr";
            // 
            // tbRefNoBelmevelNr
            // 
            this.tbRefNoBelmevelNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefNoBelmevelNr, "tbRefNoBelmevelNr");
            this.tbRefNoBelmevelNr.Name = "tbRefNoBelmevelNr";
            // 
            // tbRefNoNr
            // 
            resources.ApplyResources(this.tbRefNoNr, "tbRefNoNr");
            this.tbRefNoNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbRefNoNr.Name = "tbRefNoNr";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbBlankNo);
            this.groupBox2.Controls.Add(this.label6);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tbBlankNo
            // 
            resources.ApplyResources(this.tbBlankNo, "tbBlankNo");
            this.tbBlankNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbBlankNo.Name = "tbBlankNo";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.dtTo);
            this.groupBox3.Controls.Add(this.dtFrom);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label7);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // dtTo
            // 
            this.dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtTo, "dtTo");
            this.dtTo.Name = "dtTo";
            this.dtTo.ShowCheckBox = true;
            // 
            // dtFrom
            // 
            this.dtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtFrom, "dtFrom");
            this.dtFrom.Name = "dtFrom";
            this.dtFrom.ShowCheckBox = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // FrmSearch
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tableLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSearch";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmSearch_Load);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGoodList)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RichTextBox tbRecipient;
        private System.Windows.Forms.Button btnChooseRecipient;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnRecipientClear;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnSenderClear;
        private System.Windows.Forms.RichTextBox tbSender;
        private System.Windows.Forms.Button btnChooseSender;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button btnOriginClear;
        private System.Windows.Forms.Button btnChooseOrigin;
        private System.Windows.Forms.TextBox tbServiceMark;
        private System.Windows.Forms.ComboBox cbStatus;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Button btnCriteriaClear;
        private System.Windows.Forms.Button btnCriteria;
        private System.Windows.Forms.TextBox tbCriteria;
        private System.Windows.Forms.TextBox tbExpert;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Button btnDeleteGoods;
        private System.Windows.Forms.Button btnChooseGoods;
        private System.Windows.Forms.RadioButton rbGoodsOr;
        private System.Windows.Forms.RadioButton rbGoodsAnd;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnGoodsClear;
        private System.Windows.Forms.DataGridView dgvGoodList;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGoodTitle;
        private System.Windows.Forms.ToolTip ttChoose;
        private System.Windows.Forms.ToolTip ttDelete;
        private System.Windows.Forms.ToolTip ttDeleteAll;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.ComboBox cbContract;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.MaskedTextBox tbRefNoYNr;
        private System.Windows.Forms.MaskedTextBox tbRefNoBelmevelNr;
        private System.Windows.Forms.MaskedTextBox tbRefNoNr;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.MaskedTextBox tbBlankNo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DateTimePicker dtTo;
        private System.Windows.Forms.DateTimePicker dtFrom;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
    }
}
