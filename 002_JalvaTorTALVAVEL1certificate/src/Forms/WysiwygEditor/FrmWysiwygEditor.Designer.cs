namespace JalvaTor.TALVAVEL1_certificate.Forms.WysiwygEditor
{
    partial class FrmWysiwygEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWysiwygEditor));
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSim = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnWord = new System.Windows.Forms.ToolStripButton();
            this.btnAddNewMacroString = new System.Windows.Forms.ToolStripButton();
            this.mainPanel = new JalvaTor.TALVAVEL1_certificate.Forms.controls.ScrollablePanel();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnCancel,
            this.toolStripSeparator1,
            this.btnSim,
            this.toolStripSeparator2,
            this.btnWord,
            this.btnAddNewMacroString});
            resources.ApplyResources(this.tsMain, "tsMain");
            this.tsMain.Name = "tsMain";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Margin = new System.Windows.Forms.Padding(0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // btnSim
            // 
            resources.ApplyResources(this.btnSim, "btnSim");
            this.btnSim.Name = "btnSim";
            this.btnSim.Click += new System.EventHandler(this.btnSim_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // btnWord
            // 
            resources.ApplyResources(this.btnWord, "btnWord");
            this.btnWord.Name = "btnWord";
            this.btnWord.Click += new System.EventHandler(this.btnWord_Click);
            // 
            // btnAddNewMacroString
            // 
            resources.ApplyResources(this.btnAddNewMacroString, "btnAddNewMacroString");
            this.btnAddNewMacroString.Name = "btnAddNewMacroString";
            this.btnAddNewMacroString.Click += new System.EventHandler(this.btnAddNewMacroString_Click);
            // 
            // mainPanel
            // 
            resources.ApplyResources(this.mainPanel, "mainPanel");
            this.mainPanel.AutoScrollHorizontalMaximum = 100;
            this.mainPanel.AutoScrollHorizontalMinimum = 0;
            this.mainPanel.AutoScrollHPos = 0;
            this.mainPanel.AutoScrollVerticalMaximum = 100;
            this.mainPanel.AutoScrollVerticalMinimum = 0;
            this.mainPanel.AutoScrollVPos = 0;
            this.mainPanel.EnableAutoScrollHorizontal = true;
            this.mainPanel.EnableAutoScrollVertical = true;
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.VisibleAutoScrollHorizontal = true;
            this.mainPanel.VisibleAutoScrollVertical = true;
            this.mainPanel.ScrollMouseWheel += new System.Windows.Forms.MouseEventHandler(this.mainPanel_ScrollMouseWheel);
            this.mainPanel.ScrollVertical += new System.Windows.Forms.ScrollEventHandler(this.mainPanel_ScrollVertical);
            // 
            // FrmWysiwygEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.tsMain);
            this.Name = "FrmWysiwygEditor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmWysiwygEditor_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmWysiwygEditor_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmWysiwygEditor_FormClosing);
            this.Resize += new System.EventHandler(this.FrmWysiwygEditor_Resize);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnSim;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnWord;
        private JalvaTor.TALVAVEL1_certificate.Forms.controls.ScrollablePanel mainPanel;
        private System.Windows.Forms.ToolStripButton btnAddNewMacroString;
    }
}
