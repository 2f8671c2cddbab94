namespace JalvaTor.TALVAVEL1_certificate.Forms.controls
{
    partial class MacroString
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip cmsMacroString;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_6;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_7;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_8;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_9;
        private System.Windows.Forms.ToolStripMenuItem mi_font_size_10;
        private System.Windows.Forms.BindingSource bsCertificate;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_add;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_insert;
        private System.Windows.Forms.ToolStripMenuItem mi_ms_delete;
        private System.Windows.Forms.RichTextBox tbTitle;
        public System.Windows.Forms.BindingSource bsCertificateItem;
        private System.Windows.Forms.RichTextBox tbPackageCount;
        private System.Windows.Forms.RichTextBox tbCriteria;
        public System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa11;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa10;
        private PromptedTextBox tbQuantity;
        private PromptedTextBox tbOkei;
        private PromptedTextBox tbOkcode;
        private PromptedTextBox tbInn;
        private ErrorProvider m_ErrorProvider;
        private System.Windows.Forms.TextBox tbItemOrder;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }



        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroString));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGrafa10 = new System.Windows.Forms.TableLayoutPanel();
            this.cmsMacroString = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_ms_add = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_ms_insert = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_ms_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_font_size_6 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_7 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_font_size_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbTitle = new System.Windows.Forms.RichTextBox();
            this.tbPackageCount = new System.Windows.Forms.RichTextBox();
            this.tbCriteria = new System.Windows.Forms.RichTextBox();
            this.tlpGrafa11 = new System.Windows.Forms.TableLayoutPanel();
            this.bsCertificate = new System.Windows.Forms.BindingSource(this.components);
            this.bsCertificateItem = new System.Windows.Forms.BindingSource(this.components);
            this.tbItemOrder = new System.Windows.Forms.TextBox();
            this.tbOkei = new JalvaTor.TALVAVEL1_certificate.Forms.controls.PromptedTextBox();
            this.tbQuantity = new JalvaTor.TALVAVEL1_certificate.Forms.controls.PromptedTextBox();
            this.tbOkcode = new JalvaTor.TALVAVEL1_certificate.Forms.controls.PromptedTextBox();
            this.tbInn = new JalvaTor.TALVAVEL1_certificate.Forms.controls.PromptedTextBox();
            this.m_ErrorProvider = new ErrorProvider(this.components);
            this.tlpMain.SuspendLayout();
            this.tlpGrafa10.SuspendLayout();
            this.cmsMacroString.SuspendLayout();
            this.tlpGrafa11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tbItemOrder, 0, 0);
            this.tlpMain.Controls.Add(this.tlpGrafa10, 4, 0);
            this.tlpMain.Controls.Add(this.tbTitle, 2, 0);
            this.tlpMain.Controls.Add(this.tbPackageCount, 1, 0);
            this.tlpMain.Controls.Add(this.tbCriteria, 3, 0);
            this.tlpMain.Controls.Add(this.tlpGrafa11, 5, 0);
            this.tlpMain.Name = "tlpMain";
            // 
            // tlpGrafa10
            // 
            resources.ApplyResources(this.tlpGrafa10, "tlpGrafa10");
            this.tlpGrafa10.Controls.Add(this.tbOkei, 0, 1);
            this.tlpGrafa10.Controls.Add(this.tbQuantity, 0, 0);
            this.tlpGrafa10.Name = "tlpGrafa10";
            this.tlpMain.SetRowSpan(this.tlpGrafa10, 2);
            // 
            // cmsMacroString
            // 
            this.cmsMacroString.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator3,
            this.mi_ms_add,
            this.mi_ms_insert,
            this.mi_ms_delete,
            this.toolStripSeparator2,
            this.mi_font_size_6,
            this.mi_font_size_7,
            this.mi_font_size_8,
            this.mi_font_size_9,
            this.mi_font_size_10,
            this.toolStripSeparator1,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.selectAllToolStripMenuItem});
            this.cmsMacroString.Name = "contextMenuStrip1";
            resources.ApplyResources(this.cmsMacroString, "cmsMacroString");
            this.cmsMacroString.Opening += new System.ComponentModel.CancelEventHandler(this.cmsMacroString_Opening);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // mi_ms_add
            // 
            this.mi_ms_add.Name = "mi_ms_add";
            resources.ApplyResources(this.mi_ms_add, "mi_ms_add");
            this.mi_ms_add.Click += new System.EventHandler(this.mi_ms_add_Click);
            // 
            // mi_ms_insert
            // 
            this.mi_ms_insert.Name = "mi_ms_insert";
            resources.ApplyResources(this.mi_ms_insert, "mi_ms_insert");
            this.mi_ms_insert.Click += new System.EventHandler(this.mi_ms_insert_Click);
            // 
            // mi_ms_delete
            // 
            this.mi_ms_delete.Name = "mi_ms_delete";
            resources.ApplyResources(this.mi_ms_delete, "mi_ms_delete");
            this.mi_ms_delete.Click += new System.EventHandler(this.mi_ms_delete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // mi_font_size_6
            // 
            this.mi_font_size_6.Name = "mi_font_size_6";
            resources.ApplyResources(this.mi_font_size_6, "mi_font_size_6");
            this.mi_font_size_6.Tag = "6";
            this.mi_font_size_6.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_7
            // 
            this.mi_font_size_7.Name = "mi_font_size_7";
            resources.ApplyResources(this.mi_font_size_7, "mi_font_size_7");
            this.mi_font_size_7.Tag = "7";
            this.mi_font_size_7.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_8
            // 
            this.mi_font_size_8.Name = "mi_font_size_8";
            resources.ApplyResources(this.mi_font_size_8, "mi_font_size_8");
            this.mi_font_size_8.Tag = "8";
            this.mi_font_size_8.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_9
            // 
            this.mi_font_size_9.Name = "mi_font_size_9";
            resources.ApplyResources(this.mi_font_size_9, "mi_font_size_9");
            this.mi_font_size_9.Tag = "9";
            this.mi_font_size_9.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_font_size_10
            // 
            this.mi_font_size_10.Name = "mi_font_size_10";
            resources.ApplyResources(this.mi_font_size_10, "mi_font_size_10");
            this.mi_font_size_10.Tag = "10";
            this.mi_font_size_10.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // tbTitle
            // 
            this.tbTitle.BackColor = System.Drawing.SystemColors.Info;
            this.tbTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbTitle.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbTitle, "tbTitle");
            this.tbTitle.MinimumSize = new System.Drawing.Size(0, 42);
            this.tbTitle.Name = "tbTitle";
            this.tlpMain.SetRowSpan(this.tbTitle, 2);
            this.tbTitle.Tag = "Title";
            this.tbTitle.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.richTextBox_ContentsResized);
            // 
            // tbPackageCount
            // 
            this.tbPackageCount.BackColor = System.Drawing.SystemColors.Info;
            this.tbPackageCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPackageCount.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbPackageCount, "tbPackageCount");
            this.tbPackageCount.MinimumSize = new System.Drawing.Size(0, 42);
            this.tbPackageCount.Name = "tbPackageCount";
            this.tlpMain.SetRowSpan(this.tbPackageCount, 2);
            this.tbPackageCount.Tag = "PackageCount";
            this.tbPackageCount.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.richTextBox_ContentsResized);
            // 
            // tbCriteria
            // 
            this.tbCriteria.BackColor = System.Drawing.SystemColors.Info;
            this.tbCriteria.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCriteria.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbCriteria, "tbCriteria");
            this.tbCriteria.MinimumSize = new System.Drawing.Size(0, 42);
            this.tbCriteria.Name = "tbCriteria";
            this.tlpMain.SetRowSpan(this.tbCriteria, 2);
            this.tbCriteria.Tag = "Origin";
            this.tbCriteria.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.richTextBox_ContentsResized);
            // 
            // tlpGrafa11
            // 
            resources.ApplyResources(this.tlpGrafa11, "tlpGrafa11");
            this.tlpGrafa11.Controls.Add(this.tbOkcode, 0, 1);
            this.tlpGrafa11.Controls.Add(this.tbInn, 0, 0);
            this.tlpGrafa11.Name = "tlpGrafa11";
            this.tlpMain.SetRowSpan(this.tlpGrafa11, 2);
            // 
            // tbItemOrder
            // 
            this.tbItemOrder.BackColor = System.Drawing.SystemColors.Info;
            this.tbItemOrder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbItemOrder.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbItemOrder, "tbItemOrder");
            this.tbItemOrder.Name = "tbItemOrder";
            this.tbItemOrder.Tag = "ItemOrder";
            // 
            // tbOkei
            // 
            this.tbOkei.BackColor = System.Drawing.SystemColors.Info;
            this.tbOkei.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbOkei.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbOkei, "tbOkei");
            this.tbOkei.FocusSelect = true;
            this.tbOkei.Name = "tbOkei";
            this.tbOkei.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbOkei.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.tbOkei.PromptText = "Ед. измер.";
            this.tbOkei.ReadOnly = true;
            // 
            // tbQuantity
            // 
            this.tbQuantity.BackColor = System.Drawing.SystemColors.Info;
            this.tbQuantity.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbQuantity.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbQuantity, "tbQuantity");
            this.tbQuantity.FocusSelect = true;
            this.tbQuantity.Name = "tbQuantity";
            this.tbQuantity.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbQuantity.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.tbQuantity.PromptText = "Количество";
            // 
            // tbOkcode
            // 
            this.tbOkcode.BackColor = System.Drawing.SystemColors.Info;
            this.tbOkcode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbOkcode.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbOkcode, "tbOkcode");
            this.tbOkcode.FocusSelect = true;
            this.tbOkcode.Name = "tbOkcode";
            this.tbOkcode.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbOkcode.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.tbOkcode.PromptText = "код ОК-034";
            this.tbOkcode.ReadOnly = true;
            // 
            // tbInn
            // 
            this.tbInn.BackColor = System.Drawing.SystemColors.Info;
            this.tbInn.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbInn.ContextMenuStrip = this.cmsMacroString;
            resources.ApplyResources(this.tbInn, "tbInn");
            this.tbInn.FocusSelect = true;
            this.tbInn.Name = "tbInn";
            this.tbInn.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbInn.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.tbInn.PromptText = "ИНН";
            // 
            // m_ErrorProvider
            // 
            this.m_ErrorProvider.ContainerControl = this;
            // 
            // MacroString
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tlpMain);
            this.MinimumSize = new System.Drawing.Size(0, 42);
            this.Name = "MacroString";
            this.Resize += new System.EventHandler(this.MacroString_Resize);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tlpGrafa10.ResumeLayout(false);
            this.tlpGrafa10.PerformLayout();
            this.cmsMacroString.ResumeLayout(false);
            this.tlpGrafa11.ResumeLayout(false);
            this.tlpGrafa11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
