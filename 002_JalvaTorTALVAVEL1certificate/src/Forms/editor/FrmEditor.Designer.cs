namespace JalvaTor.TALVAVEL1_certificate.Forms.editor
{
    partial class FrmEditor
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEditor));
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExcel = new System.Windows.Forms.ToolStripButton();
            this.bsCertificate = new System.Windows.Forms.BindingSource(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new JalvaTor.TALVAVEL1_certificate.Forms.controls.ScrollablePanel();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGrafa4 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGrafa4_1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa4_nameOfCountry2 = new System.Windows.Forms.Label();
            this.tlpGrafa4_1_1 = new System.Windows.Forms.TableLayoutPanel();
            this.tbRefNoNr = new System.Windows.Forms.MaskedTextBox();
            this.tbRefNoBelmevelNr = new System.Windows.Forms.MaskedTextBox();
            this.lbGrafa4_nr = new System.Windows.Forms.Label();
            this.tbRefNoYNr = new System.Windows.Forms.MaskedTextBox();
            this.tbBlankNr = new System.Windows.Forms.MaskedTextBox();
            this.lbGrafa4_2 = new System.Windows.Forms.Label();
            this.tlpGrafa4_2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa4_IssuedIn = new System.Windows.Forms.Label();
            this.tbIssuedCountry = new System.Windows.Forms.MaskedTextBox();
            this.lbGrafa4_nameOfCountry1 = new System.Windows.Forms.Label();
            this.tlpGrafa4_3 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa4_forCountry = new System.Windows.Forms.Label();
            this.tbForCountry = new System.Windows.Forms.TextBox();
            this.tlpTable = new System.Windows.Forms.TableLayoutPanel();
            this.tlpTable1Pagination = new System.Windows.Forms.TableLayoutPanel();
            this.lbTable1Pager1 = new System.Windows.Forms.Label();
            this.linkNextPager1 = new System.Windows.Forms.LinkLabel();
            this.linkLastPager1 = new System.Windows.Forms.LinkLabel();
            this.linkPrevPager1 = new System.Windows.Forms.LinkLabel();
            this.linkFirstPager1 = new System.Windows.Forms.LinkLabel();
            this.cbTable1Pager = new System.Windows.Forms.ComboBox();
            this.tbTable1Total = new JalvaTor.TALVAVEL1_certificate.Forms.controls.PromptedTextBox();
            this.lbGrafa11 = new System.Windows.Forms.Label();
            this.lbGrafa10 = new System.Windows.Forms.Label();
            this.lbGrafa9 = new System.Windows.Forms.Label();
            this.lbGrafa8 = new System.Windows.Forms.Label();
            this.lbGrafa6 = new System.Windows.Forms.Label();
            this.lbGrafa7 = new System.Windows.Forms.Label();
            this.tlpTable_1 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGrafa1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa1 = new System.Windows.Forms.Label();
            this.tbSender = new System.Windows.Forms.RichTextBox();
            this.cmsContragent = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_contragent_font8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_font9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_font10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_font11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_font12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_contragent_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_contragent_selectall = new System.Windows.Forms.ToolStripMenuItem();
            this.tlpGrafa2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa2 = new System.Windows.Forms.Label();
            this.tbRecipient = new System.Windows.Forms.RichTextBox();
            this.tlpGrafa3 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa3 = new System.Windows.Forms.Label();
            this.tbTransport = new System.Windows.Forms.RichTextBox();
            this.tlpGrafa5 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGrafa5_1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbValidDate = new System.Windows.Forms.Label();
            this.dtValidTill = new System.Windows.Forms.DateTimePicker();
            this.lbGrafa5 = new System.Windows.Forms.Label();
            this.tbServiceMark = new System.Windows.Forms.RichTextBox();
            this.tlpGrafa13 = new System.Windows.Forms.TableLayoutPanel();
            this.tbMadeIn = new System.Windows.Forms.TextBox();
            this.cmsMadeIn = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_choose_madein = new System.Windows.Forms.ToolStripMenuItem();
            this.lbGrafa13_1 = new System.Windows.Forms.Label();
            this.lbGrafa13_country = new System.Windows.Forms.Label();
            this.lbGrafa13_2 = new System.Windows.Forms.Label();
            this.tlpGrafa13_1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa13_stamp = new System.Windows.Forms.Label();
            this.lbGrafa13_date = new System.Windows.Forms.Label();
            this.lbGrafa13_signature = new System.Windows.Forms.Label();
            this.tlpGrafa13_2 = new System.Windows.Forms.TableLayoutPanel();
            this.dtDeclarationDate = new System.Windows.Forms.DateTimePicker();
            this.tbDeclaratorFio = new System.Windows.Forms.TextBox();
            this.cmsEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tlpGrafa12 = new System.Windows.Forms.TableLayoutPanel();
            this.lbBelmevelInfo = new System.Windows.Forms.Label();
            this.lbGrafa12 = new System.Windows.Forms.Label();
            this.tbExpert = new System.Windows.Forms.TextBox();
            this.cmsGrafa12 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_grafa12_font8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_font9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_font10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_font11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_font12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_grafa12_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa12_selectall = new System.Windows.Forms.ToolStripMenuItem();
            this.tlpGrafa12_1 = new System.Windows.Forms.TableLayoutPanel();
            this.dtIssued = new System.Windows.Forms.DateTimePicker();
            this.tlpGrafa12_2 = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa12_stamp = new System.Windows.Forms.Label();
            this.lbGrafa12_date = new System.Windows.Forms.Label();
            this.lbGrafa12_signature = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.previewControl1 = new FastReport.Preview.PreviewControl();
            this.cmsGrafa13 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.grafa13FontSize6 = new System.Windows.Forms.ToolStripMenuItem();
            this.grafa13FontSize7 = new System.Windows.Forms.ToolStripMenuItem();
            this.grafa13FontSize8 = new System.Windows.Forms.ToolStripMenuItem();
            this.grafa13FontSize9 = new System.Windows.Forms.ToolStripMenuItem();
            this.grafa13FontSize10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.grafa13CutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grafa13CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grafa13PasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grafa13DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grafa13SelectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ErrorProvider = new JalvaTor.TALVAVEL1_certificate.Forms.controls.ErrorProvider(this.components);
            this.tsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.tlpGrafa4.SuspendLayout();
            this.tlpGrafa4_1.SuspendLayout();
            this.tlpGrafa4_1_1.SuspendLayout();
            this.tlpGrafa4_2.SuspendLayout();
            this.tlpGrafa4_3.SuspendLayout();
            this.tlpTable.SuspendLayout();
            this.tlpTable1Pagination.SuspendLayout();
            this.tlpGrafa1.SuspendLayout();
            this.cmsContragent.SuspendLayout();
            this.tlpGrafa2.SuspendLayout();
            this.tlpGrafa3.SuspendLayout();
            this.tlpGrafa5.SuspendLayout();
            this.tlpGrafa5_1.SuspendLayout();
            this.tlpGrafa13.SuspendLayout();
            this.cmsMadeIn.SuspendLayout();
            this.tlpGrafa13_1.SuspendLayout();
            this.tlpGrafa13_2.SuspendLayout();
            this.tlpGrafa12.SuspendLayout();
            this.cmsGrafa12.SuspendLayout();
            this.tlpGrafa12_1.SuspendLayout();
            this.tlpGrafa12_2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.cmsGrafa13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnCancel,
            this.toolStripSeparator1,
            this.btnExcel});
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
            // btnExcel
            // 
            resources.ApplyResources(this.btnExcel, "btnExcel");
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Window;
            this.tabPage1.Controls.Add(this.panel1);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.AutoScrollHorizontalMaximum = 100;
            this.panel1.AutoScrollHorizontalMinimum = 0;
            this.panel1.AutoScrollHPos = 0;
            this.panel1.AutoScrollVerticalMaximum = 100;
            this.panel1.AutoScrollVerticalMinimum = 0;
            this.panel1.AutoScrollVPos = 0;
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.tlpMain);
            this.panel1.EnableAutoScrollHorizontal = true;
            this.panel1.EnableAutoScrollVertical = true;
            this.panel1.Name = "panel1";
            this.panel1.VisibleAutoScrollHorizontal = true;
            this.panel1.VisibleAutoScrollVertical = true;
            this.panel1.Validating += new System.ComponentModel.CancelEventHandler(this.panel1_Validating);
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.BackColor = System.Drawing.SystemColors.Window;
            this.tlpMain.Controls.Add(this.tlpGrafa4, 1, 0);
            this.tlpMain.Controls.Add(this.tlpTable, 0, 3);
            this.tlpMain.Controls.Add(this.tlpGrafa1, 0, 0);
            this.tlpMain.Controls.Add(this.tlpGrafa2, 0, 1);
            this.tlpMain.Controls.Add(this.tlpGrafa3, 0, 2);
            this.tlpMain.Controls.Add(this.tlpGrafa5, 1, 2);
            this.tlpMain.Controls.Add(this.tlpGrafa13, 1, 4);
            this.tlpMain.Controls.Add(this.tlpGrafa12, 0, 4);
            this.tlpMain.MaximumSize = new System.Drawing.Size(797, 0);
            this.tlpMain.MinimumSize = new System.Drawing.Size(797, 1125);
            this.tlpMain.Name = "tlpMain";
            // 
            // tlpGrafa4
            // 
            resources.ApplyResources(this.tlpGrafa4, "tlpGrafa4");
            this.tlpGrafa4.Controls.Add(this.tlpGrafa4_1, 0, 0);
            this.tlpGrafa4.Name = "tlpGrafa4";
            this.tlpMain.SetRowSpan(this.tlpGrafa4, 2);
            // 
            // tlpGrafa4_1
            // 
            resources.ApplyResources(this.tlpGrafa4_1, "tlpGrafa4_1");
            this.tlpGrafa4_1.Controls.Add(this.lbGrafa4_nameOfCountry2, 0, 6);
            this.tlpGrafa4_1.Controls.Add(this.tlpGrafa4_1_1, 0, 0);
            this.tlpGrafa4_1.Controls.Add(this.tbBlankNr, 0, 1);
            this.tlpGrafa4_1.Controls.Add(this.lbGrafa4_2, 0, 2);
            this.tlpGrafa4_1.Controls.Add(this.tlpGrafa4_2, 0, 3);
            this.tlpGrafa4_1.Controls.Add(this.lbGrafa4_nameOfCountry1, 0, 4);
            this.tlpGrafa4_1.Controls.Add(this.tlpGrafa4_3, 0, 5);
            this.tlpGrafa4_1.Name = "tlpGrafa4_1";
            // 
            // lbGrafa4_nameOfCountry2
            // 
            resources.ApplyResources(this.lbGrafa4_nameOfCountry2, "lbGrafa4_nameOfCountry2");
            this.lbGrafa4_nameOfCountry2.Name = "lbGrafa4_nameOfCountry2";
            // 
            // tlpGrafa4_1_1
            // 
            resources.ApplyResources(this.tlpGrafa4_1_1, "tlpGrafa4_1_1");
            this.tlpGrafa4_1_1.Controls.Add(this.tbRefNoNr, 5, 0);
            this.tlpGrafa4_1_1.Controls.Add(this.tbRefNoBelmevelNr, 4, 0);
            this.tlpGrafa4_1_1.Controls.Add(this.lbGrafa4_nr, 0, 0);
            this.tlpGrafa4_1_1.Controls.Add(this.tbRefNoYNr, 3, 0);
            this.tlpGrafa4_1_1.Name = "tlpGrafa4_1_1";
            // 
            // tbRefNoNr
            // 
            this.tbRefNoNr.BackColor = System.Drawing.SystemColors.Info;
            this.tbRefNoNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefNoNr, "tbRefNoNr");
            this.tbRefNoNr.Name = "tbRefNoNr";
            // 
            // tbRefNoBelmevelNr
            // 
            this.tbRefNoBelmevelNr.BackColor = System.Drawing.SystemColors.Info;
            this.tbRefNoBelmevelNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefNoBelmevelNr, "tbRefNoBelmevelNr");
            this.tbRefNoBelmevelNr.Name = "tbRefNoBelmevelNr";
            // 
            // lbGrafa4_nr
            // 
            resources.ApplyResources(this.lbGrafa4_nr, "lbGrafa4_nr");
            this.lbGrafa4_nr.Name = "lbGrafa4_nr";
            // 
            // tbRefNoYNr
            // 
            this.tbRefNoYNr.BackColor = System.Drawing.SystemColors.Info;
            this.tbRefNoYNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefNoYNr, "tbRefNoYNr");
            this.tbRefNoYNr.Name = "tbRefNoYNr";
            // 
            // tbBlankNr
            // 
            resources.ApplyResources(this.tbBlankNr, "tbBlankNr");
            this.tbBlankNr.BackColor = System.Drawing.SystemColors.Info;
            this.tbBlankNr.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbBlankNr.Name = "tbBlankNr";
            // 
            // lbGrafa4_2
            // 
            resources.ApplyResources(this.lbGrafa4_2, "lbGrafa4_2");
            this.lbGrafa4_2.Name = "lbGrafa4_2";
            // 
            // tlpGrafa4_2
            // 
            resources.ApplyResources(this.tlpGrafa4_2, "tlpGrafa4_2");
            this.tlpGrafa4_2.Controls.Add(this.lbGrafa4_IssuedIn, 0, 0);
            this.tlpGrafa4_2.Controls.Add(this.tbIssuedCountry, 1, 0);
            this.tlpGrafa4_2.Name = "tlpGrafa4_2";
            // 
            // lbGrafa4_IssuedIn
            // 
            resources.ApplyResources(this.lbGrafa4_IssuedIn, "lbGrafa4_IssuedIn");
            this.lbGrafa4_IssuedIn.Name = "lbGrafa4_IssuedIn";
            // 
            // tbIssuedCountry
            // 
            this.tbIssuedCountry.BackColor = System.Drawing.SystemColors.Info;
            this.tbIssuedCountry.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbIssuedCountry, "tbIssuedCountry");
            this.tbIssuedCountry.Name = "tbIssuedCountry";
            this.tbIssuedCountry.ReadOnly = true;
            // 
            // lbGrafa4_nameOfCountry1
            // 
            resources.ApplyResources(this.lbGrafa4_nameOfCountry1, "lbGrafa4_nameOfCountry1");
            this.lbGrafa4_nameOfCountry1.Name = "lbGrafa4_nameOfCountry1";
            // 
            // tlpGrafa4_3
            // 
            resources.ApplyResources(this.tlpGrafa4_3, "tlpGrafa4_3");
            this.tlpGrafa4_3.Controls.Add(this.lbGrafa4_forCountry, 0, 0);
            this.tlpGrafa4_3.Controls.Add(this.tbForCountry, 1, 0);
            this.tlpGrafa4_3.Name = "tlpGrafa4_3";
            // 
            // lbGrafa4_forCountry
            // 
            resources.ApplyResources(this.lbGrafa4_forCountry, "lbGrafa4_forCountry");
            this.lbGrafa4_forCountry.Name = "lbGrafa4_forCountry";
            // 
            // tbForCountry
            // 
            this.tbForCountry.BackColor = System.Drawing.SystemColors.Info;
            this.tbForCountry.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbForCountry, "tbForCountry");
            this.tbForCountry.Name = "tbForCountry";
            this.tbForCountry.ReadOnly = true;
            // 
            // tlpTable
            // 
            resources.ApplyResources(this.tlpTable, "tlpTable");
            this.tlpMain.SetColumnSpan(this.tlpTable, 2);
            this.tlpTable.Controls.Add(this.tlpTable1Pagination, 0, 0);
            this.tlpTable.Controls.Add(this.lbGrafa11, 5, 1);
            this.tlpTable.Controls.Add(this.lbGrafa10, 4, 1);
            this.tlpTable.Controls.Add(this.lbGrafa9, 3, 1);
            this.tlpTable.Controls.Add(this.lbGrafa8, 2, 1);
            this.tlpTable.Controls.Add(this.lbGrafa6, 0, 1);
            this.tlpTable.Controls.Add(this.lbGrafa7, 1, 1);
            this.tlpTable.Controls.Add(this.tlpTable_1, 0, 2);
            this.tlpTable.MinimumSize = new System.Drawing.Size(0, 84);
            this.tlpTable.Name = "tlpTable";
            // 
            // tlpTable1Pagination
            // 
            resources.ApplyResources(this.tlpTable1Pagination, "tlpTable1Pagination");
            this.tlpTable.SetColumnSpan(this.tlpTable1Pagination, 6);
            this.tlpTable1Pagination.Controls.Add(this.lbTable1Pager1, 6, 0);
            this.tlpTable1Pagination.Controls.Add(this.linkNextPager1, 4, 0);
            this.tlpTable1Pagination.Controls.Add(this.linkLastPager1, 5, 0);
            this.tlpTable1Pagination.Controls.Add(this.linkPrevPager1, 1, 0);
            this.tlpTable1Pagination.Controls.Add(this.linkFirstPager1, 0, 0);
            this.tlpTable1Pagination.Controls.Add(this.cbTable1Pager, 2, 0);
            this.tlpTable1Pagination.Controls.Add(this.tbTable1Total, 3, 0);
            this.tlpTable1Pagination.Name = "tlpTable1Pagination";
            // 
            // lbTable1Pager1
            // 
            resources.ApplyResources(this.lbTable1Pager1, "lbTable1Pager1");
            this.lbTable1Pager1.Name = "lbTable1Pager1";
            // 
            // linkNextPager1
            // 
            resources.ApplyResources(this.linkNextPager1, "linkNextPager1");
            this.linkNextPager1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkNextPager1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkNextPager1.LinkColor = System.Drawing.Color.Black;
            this.linkNextPager1.Name = "linkNextPager1";
            this.linkNextPager1.TabStop = true;
            this.linkNextPager1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkNextPager1_LinkClicked);
            // 
            // linkLastPager1
            // 
            resources.ApplyResources(this.linkLastPager1, "linkLastPager1");
            this.linkLastPager1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkLastPager1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLastPager1.LinkColor = System.Drawing.Color.Black;
            this.linkLastPager1.Name = "linkLastPager1";
            this.linkLastPager1.TabStop = true;
            this.linkLastPager1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLastPager1_LinkClicked);
            // 
            // linkPrevPager1
            // 
            resources.ApplyResources(this.linkPrevPager1, "linkPrevPager1");
            this.linkPrevPager1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkPrevPager1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkPrevPager1.LinkColor = System.Drawing.Color.Black;
            this.linkPrevPager1.Name = "linkPrevPager1";
            this.linkPrevPager1.TabStop = true;
            this.linkPrevPager1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPrevPager1_LinkClicked);
            // 
            // linkFirstPager1
            // 
            resources.ApplyResources(this.linkFirstPager1, "linkFirstPager1");
            this.linkFirstPager1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkFirstPager1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkFirstPager1.LinkColor = System.Drawing.Color.Black;
            this.linkFirstPager1.Name = "linkFirstPager1";
            this.linkFirstPager1.TabStop = true;
            this.linkFirstPager1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFirstPager1_LinkClicked);
            // 
            // cbTable1Pager
            // 
            this.cbTable1Pager.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.cbTable1Pager, "cbTable1Pager");
            this.cbTable1Pager.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cbTable1Pager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTable1Pager.FormattingEnabled = true;
            this.cbTable1Pager.Name = "cbTable1Pager";
            this.cbTable1Pager.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbTable1Pager_DrawItem);
            this.cbTable1Pager.Leave += new System.EventHandler(this.cbTable1Pager_Leave);
            // 
            // tbTable1Total
            // 
            this.tbTable1Total.BackColor = System.Drawing.SystemColors.Info;
            this.tbTable1Total.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbTable1Total, "tbTable1Total");
            this.tbTable1Total.FocusSelect = true;
            this.tbTable1Total.Name = "tbTable1Total";
            this.tbTable1Total.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbTable1Total.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.tbTable1Total.PromptText = "";
            this.tbTable1Total.ReadOnly = true;
            // 
            // lbGrafa11
            // 
            resources.ApplyResources(this.lbGrafa11, "lbGrafa11");
            this.lbGrafa11.Name = "lbGrafa11";
            // 
            // lbGrafa10
            // 
            resources.ApplyResources(this.lbGrafa10, "lbGrafa10");
            this.lbGrafa10.Name = "lbGrafa10";
            // 
            // lbGrafa9
            // 
            resources.ApplyResources(this.lbGrafa9, "lbGrafa9");
            this.lbGrafa9.Name = "lbGrafa9";
            // 
            // lbGrafa8
            // 
            resources.ApplyResources(this.lbGrafa8, "lbGrafa8");
            this.lbGrafa8.Name = "lbGrafa8";
            // 
            // lbGrafa6
            // 
            resources.ApplyResources(this.lbGrafa6, "lbGrafa6");
            this.lbGrafa6.Name = "lbGrafa6";
            // 
            // lbGrafa7
            // 
            resources.ApplyResources(this.lbGrafa7, "lbGrafa7");
            this.lbGrafa7.Name = "lbGrafa7";
            // 
            // tlpTable_1
            // 
            resources.ApplyResources(this.tlpTable_1, "tlpTable_1");
            this.tlpTable.SetColumnSpan(this.tlpTable_1, 6);
            this.tlpTable_1.MinimumSize = new System.Drawing.Size(0, 480);
            this.tlpTable_1.Name = "tlpTable_1";
            // 
            // tlpGrafa1
            // 
            resources.ApplyResources(this.tlpGrafa1, "tlpGrafa1");
            this.tlpGrafa1.Controls.Add(this.lbGrafa1, 0, 0);
            this.tlpGrafa1.Controls.Add(this.tbSender, 0, 1);
            this.tlpGrafa1.Name = "tlpGrafa1";
            // 
            // lbGrafa1
            // 
            resources.ApplyResources(this.lbGrafa1, "lbGrafa1");
            this.lbGrafa1.Name = "lbGrafa1";
            // 
            // tbSender
            // 
            this.tbSender.BackColor = System.Drawing.SystemColors.Info;
            this.tbSender.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbSender.ContextMenuStrip = this.cmsContragent;
            resources.ApplyResources(this.tbSender, "tbSender");
            this.tbSender.Name = "tbSender";
            this.tbSender.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // cmsContragent
            // 
            resources.ApplyResources(this.cmsContragent, "cmsContragent");
            this.cmsContragent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator3,
            this.mi_contragent_font8,
            this.mi_contragent_font9,
            this.mi_contragent_font10,
            this.mi_contragent_font11,
            this.mi_contragent_font12,
            this.toolStripSeparator4,
            this.mi_contragent_cut,
            this.mi_contragent_copy,
            this.mi_contragent_paste,
            this.mi_contragent_delete,
            this.mi_contragent_selectall});
            this.cmsContragent.Name = "cmsContragent";
            this.cmsContragent.Opening += new System.ComponentModel.CancelEventHandler(this.cmsContragent_Opening);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // mi_contragent_font8
            // 
            this.mi_contragent_font8.Name = "mi_contragent_font8";
            resources.ApplyResources(this.mi_contragent_font8, "mi_contragent_font8");
            this.mi_contragent_font8.Tag = "8";
            this.mi_contragent_font8.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_contragent_font9
            // 
            this.mi_contragent_font9.Name = "mi_contragent_font9";
            resources.ApplyResources(this.mi_contragent_font9, "mi_contragent_font9");
            this.mi_contragent_font9.Tag = "9";
            this.mi_contragent_font9.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_contragent_font10
            // 
            this.mi_contragent_font10.Name = "mi_contragent_font10";
            resources.ApplyResources(this.mi_contragent_font10, "mi_contragent_font10");
            this.mi_contragent_font10.Tag = "10";
            this.mi_contragent_font10.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_contragent_font11
            // 
            this.mi_contragent_font11.Name = "mi_contragent_font11";
            resources.ApplyResources(this.mi_contragent_font11, "mi_contragent_font11");
            this.mi_contragent_font11.Tag = "11";
            this.mi_contragent_font11.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // mi_contragent_font12
            // 
            this.mi_contragent_font12.Name = "mi_contragent_font12";
            resources.ApplyResources(this.mi_contragent_font12, "mi_contragent_font12");
            this.mi_contragent_font12.Tag = "12";
            this.mi_contragent_font12.Click += new System.EventHandler(this.mi_font_size_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // mi_contragent_cut
            // 
            this.mi_contragent_cut.Name = "mi_contragent_cut";
            resources.ApplyResources(this.mi_contragent_cut, "mi_contragent_cut");
            this.mi_contragent_cut.Click += new System.EventHandler(this.mi_contragent_cut_Click);
            // 
            // mi_contragent_copy
            // 
            this.mi_contragent_copy.Name = "mi_contragent_copy";
            resources.ApplyResources(this.mi_contragent_copy, "mi_contragent_copy");
            this.mi_contragent_copy.Click += new System.EventHandler(this.mi_contragent_copy_Click);
            // 
            // mi_contragent_paste
            // 
            this.mi_contragent_paste.Name = "mi_contragent_paste";
            resources.ApplyResources(this.mi_contragent_paste, "mi_contragent_paste");
            this.mi_contragent_paste.Click += new System.EventHandler(this.mi_contragent_paste_Click);
            // 
            // mi_contragent_delete
            // 
            this.mi_contragent_delete.Name = "mi_contragent_delete";
            resources.ApplyResources(this.mi_contragent_delete, "mi_contragent_delete");
            this.mi_contragent_delete.Click += new System.EventHandler(this.mi_contragent_delete_Click);
            // 
            // mi_contragent_selectall
            // 
            this.mi_contragent_selectall.Name = "mi_contragent_selectall";
            resources.ApplyResources(this.mi_contragent_selectall, "mi_contragent_selectall");
            this.mi_contragent_selectall.Click += new System.EventHandler(this.mi_contragent_selectall_Click);
            // 
            // tlpGrafa2
            // 
            resources.ApplyResources(this.tlpGrafa2, "tlpGrafa2");
            this.tlpGrafa2.Controls.Add(this.lbGrafa2, 0, 0);
            this.tlpGrafa2.Controls.Add(this.tbRecipient, 0, 1);
            this.tlpGrafa2.Name = "tlpGrafa2";
            // 
            // lbGrafa2
            // 
            resources.ApplyResources(this.lbGrafa2, "lbGrafa2");
            this.lbGrafa2.Name = "lbGrafa2";
            // 
            // tbRecipient
            // 
            this.tbRecipient.BackColor = System.Drawing.SystemColors.Info;
            this.tbRecipient.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbRecipient.ContextMenuStrip = this.cmsContragent;
            resources.ApplyResources(this.tbRecipient, "tbRecipient");
            this.tbRecipient.Name = "tbRecipient";
            this.tbRecipient.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // tlpGrafa3
            // 
            resources.ApplyResources(this.tlpGrafa3, "tlpGrafa3");
            this.tlpGrafa3.Controls.Add(this.lbGrafa3, 0, 0);
            this.tlpGrafa3.Controls.Add(this.tbTransport, 0, 1);
            this.tlpGrafa3.Name = "tlpGrafa3";
            // 
            // lbGrafa3
            // 
            resources.ApplyResources(this.lbGrafa3, "lbGrafa3");
            this.lbGrafa3.Name = "lbGrafa3";
            // 
            // tbTransport
            // 
            this.tbTransport.BackColor = System.Drawing.SystemColors.Info;
            this.tbTransport.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbTransport, "tbTransport");
            this.tbTransport.Name = "tbTransport";
            this.tbTransport.ReadOnly = true;
            // 
            // tlpGrafa5
            // 
            resources.ApplyResources(this.tlpGrafa5, "tlpGrafa5");
            this.tlpGrafa5.Controls.Add(this.tlpGrafa5_1, 0, 2);
            this.tlpGrafa5.Controls.Add(this.lbGrafa5, 0, 0);
            this.tlpGrafa5.Controls.Add(this.tbServiceMark, 0, 1);
            this.tlpGrafa5.Name = "tlpGrafa5";
            // 
            // tlpGrafa5_1
            // 
            resources.ApplyResources(this.tlpGrafa5_1, "tlpGrafa5_1");
            this.tlpGrafa5_1.Controls.Add(this.lbValidDate, 0, 0);
            this.tlpGrafa5_1.Controls.Add(this.dtValidTill, 1, 0);
            this.tlpGrafa5_1.Name = "tlpGrafa5_1";
            // 
            // lbValidDate
            // 
            resources.ApplyResources(this.lbValidDate, "lbValidDate");
            this.lbValidDate.Name = "lbValidDate";
            // 
            // dtValidTill
            // 
            resources.ApplyResources(this.dtValidTill, "dtValidTill");
            this.dtValidTill.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtValidTill.Name = "dtValidTill";
            // 
            // lbGrafa5
            // 
            resources.ApplyResources(this.lbGrafa5, "lbGrafa5");
            this.lbGrafa5.Name = "lbGrafa5";
            // 
            // tbServiceMark
            // 
            this.tbServiceMark.BackColor = System.Drawing.SystemColors.Info;
            this.tbServiceMark.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbServiceMark.ContextMenuStrip = this.cmsContragent;
            resources.ApplyResources(this.tbServiceMark, "tbServiceMark");
            this.tbServiceMark.Name = "tbServiceMark";
            this.tbServiceMark.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // tlpGrafa13
            // 
            resources.ApplyResources(this.tlpGrafa13, "tlpGrafa13");
            this.tlpGrafa13.Controls.Add(this.tbMadeIn, 0, 1);
            this.tlpGrafa13.Controls.Add(this.lbGrafa13_1, 0, 0);
            this.tlpGrafa13.Controls.Add(this.lbGrafa13_country, 0, 2);
            this.tlpGrafa13.Controls.Add(this.lbGrafa13_2, 0, 3);
            this.tlpGrafa13.Controls.Add(this.tlpGrafa13_1, 0, 6);
            this.tlpGrafa13.Controls.Add(this.tlpGrafa13_2, 0, 5);
            this.tlpGrafa13.Controls.Add(this.tbDeclaratorFio, 0, 4);
            this.tlpGrafa13.Name = "tlpGrafa13";
            // 
            // tbMadeIn
            // 
            this.tbMadeIn.BackColor = System.Drawing.SystemColors.Info;
            this.tbMadeIn.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbMadeIn.ContextMenuStrip = this.cmsMadeIn;
            resources.ApplyResources(this.tbMadeIn, "tbMadeIn");
            this.tbMadeIn.Name = "tbMadeIn";
            this.tbMadeIn.ReadOnly = true;
            // 
            // cmsMadeIn
            // 
            this.cmsMadeIn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_choose_madein});
            this.cmsMadeIn.Name = "cmsMadeIn";
            resources.ApplyResources(this.cmsMadeIn, "cmsMadeIn");
            // 
            // mi_choose_madein
            // 
            this.mi_choose_madein.Name = "mi_choose_madein";
            resources.ApplyResources(this.mi_choose_madein, "mi_choose_madein");
            this.mi_choose_madein.Click += new System.EventHandler(this.mi_choose_madein_Click);
            // 
            // lbGrafa13_1
            // 
            resources.ApplyResources(this.lbGrafa13_1, "lbGrafa13_1");
            this.lbGrafa13_1.Name = "lbGrafa13_1";
            // 
            // lbGrafa13_country
            // 
            resources.ApplyResources(this.lbGrafa13_country, "lbGrafa13_country");
            this.lbGrafa13_country.Name = "lbGrafa13_country";
            // 
            // lbGrafa13_2
            // 
            resources.ApplyResources(this.lbGrafa13_2, "lbGrafa13_2");
            this.lbGrafa13_2.Name = "lbGrafa13_2";
            // 
            // tlpGrafa13_1
            // 
            resources.ApplyResources(this.tlpGrafa13_1, "tlpGrafa13_1");
            this.tlpGrafa13_1.Controls.Add(this.lbGrafa13_stamp, 2, 0);
            this.tlpGrafa13_1.Controls.Add(this.lbGrafa13_date, 1, 0);
            this.tlpGrafa13_1.Controls.Add(this.lbGrafa13_signature, 0, 0);
            this.tlpGrafa13_1.Name = "tlpGrafa13_1";
            // 
            // lbGrafa13_stamp
            // 
            resources.ApplyResources(this.lbGrafa13_stamp, "lbGrafa13_stamp");
            this.lbGrafa13_stamp.Name = "lbGrafa13_stamp";
            // 
            // lbGrafa13_date
            // 
            resources.ApplyResources(this.lbGrafa13_date, "lbGrafa13_date");
            this.lbGrafa13_date.Name = "lbGrafa13_date";
            // 
            // lbGrafa13_signature
            // 
            resources.ApplyResources(this.lbGrafa13_signature, "lbGrafa13_signature");
            this.lbGrafa13_signature.Name = "lbGrafa13_signature";
            // 
            // tlpGrafa13_2
            // 
            resources.ApplyResources(this.tlpGrafa13_2, "tlpGrafa13_2");
            this.tlpGrafa13_2.Controls.Add(this.dtDeclarationDate, 1, 0);
            this.tlpGrafa13_2.Name = "tlpGrafa13_2";
            // 
            // dtDeclarationDate
            // 
            resources.ApplyResources(this.dtDeclarationDate, "dtDeclarationDate");
            this.dtDeclarationDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDeclarationDate.Name = "dtDeclarationDate";
            // 
            // tbDeclaratorFio
            // 
            this.tbDeclaratorFio.BackColor = System.Drawing.SystemColors.Info;
            this.tbDeclaratorFio.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDeclaratorFio.ContextMenuStrip = this.cmsEmpty;
            resources.ApplyResources(this.tbDeclaratorFio, "tbDeclaratorFio");
            this.tbDeclaratorFio.Name = "tbDeclaratorFio";
            // 
            // cmsEmpty
            // 
            this.cmsEmpty.Name = "cmsEmpty";
            resources.ApplyResources(this.cmsEmpty, "cmsEmpty");
            // 
            // tlpGrafa12
            // 
            resources.ApplyResources(this.tlpGrafa12, "tlpGrafa12");
            this.tlpGrafa12.Controls.Add(this.lbBelmevelInfo, 0, 1);
            this.tlpGrafa12.Controls.Add(this.lbGrafa12, 0, 0);
            this.tlpGrafa12.Controls.Add(this.tbExpert, 0, 2);
            this.tlpGrafa12.Controls.Add(this.tlpGrafa12_1, 0, 3);
            this.tlpGrafa12.Controls.Add(this.tlpGrafa12_2, 0, 4);
            this.tlpGrafa12.Name = "tlpGrafa12";
            // 
            // lbBelmevelInfo
            // 
            resources.ApplyResources(this.lbBelmevelInfo, "lbBelmevelInfo");
            this.lbBelmevelInfo.Name = "lbBelmevelInfo";
            // 
            // lbGrafa12
            // 
            resources.ApplyResources(this.lbGrafa12, "lbGrafa12");
            this.lbGrafa12.Name = "lbGrafa12";
            // 
            // tbExpert
            // 
            this.tbExpert.BackColor = System.Drawing.SystemColors.Info;
            this.tbExpert.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbExpert.ContextMenuStrip = this.cmsGrafa12;
            resources.ApplyResources(this.tbExpert, "tbExpert");
            this.tbExpert.Name = "tbExpert";
            // 
            // cmsGrafa12
            // 
            this.cmsGrafa12.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_grafa12_font8,
            this.mi_grafa12_font9,
            this.mi_grafa12_font10,
            this.mi_grafa12_font11,
            this.mi_grafa12_font12,
            this.toolStripSeparator10,
            this.mi_grafa12_cut,
            this.mi_grafa12_copy,
            this.mi_grafa12_paste,
            this.mi_grafa12_delete,
            this.mi_grafa12_selectall});
            this.cmsGrafa12.Name = "cmsGrafa12";
            resources.ApplyResources(this.cmsGrafa12, "cmsGrafa12");
            this.cmsGrafa12.Opening += new System.ComponentModel.CancelEventHandler(this.cmsGrafa12_Opening);
            // 
            // mi_grafa12_font8
            // 
            this.mi_grafa12_font8.Name = "mi_grafa12_font8";
            resources.ApplyResources(this.mi_grafa12_font8, "mi_grafa12_font8");
            this.mi_grafa12_font8.Tag = "8";
            this.mi_grafa12_font8.Click += new System.EventHandler(this.grafa12FontSize_Click);
            // 
            // mi_grafa12_font9
            // 
            this.mi_grafa12_font9.Name = "mi_grafa12_font9";
            resources.ApplyResources(this.mi_grafa12_font9, "mi_grafa12_font9");
            this.mi_grafa12_font9.Tag = "9";
            this.mi_grafa12_font9.Click += new System.EventHandler(this.grafa12FontSize_Click);
            // 
            // mi_grafa12_font10
            // 
            this.mi_grafa12_font10.Name = "mi_grafa12_font10";
            resources.ApplyResources(this.mi_grafa12_font10, "mi_grafa12_font10");
            this.mi_grafa12_font10.Tag = "10";
            this.mi_grafa12_font10.Click += new System.EventHandler(this.grafa12FontSize_Click);
            // 
            // mi_grafa12_font11
            // 
            this.mi_grafa12_font11.Name = "mi_grafa12_font11";
            resources.ApplyResources(this.mi_grafa12_font11, "mi_grafa12_font11");
            this.mi_grafa12_font11.Tag = "11";
            this.mi_grafa12_font11.Click += new System.EventHandler(this.grafa12FontSize_Click);
            // 
            // mi_grafa12_font12
            // 
            this.mi_grafa12_font12.Name = "mi_grafa12_font12";
            resources.ApplyResources(this.mi_grafa12_font12, "mi_grafa12_font12");
            this.mi_grafa12_font12.Tag = "12";
            this.mi_grafa12_font12.Click += new System.EventHandler(this.grafa12FontSize_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // mi_grafa12_cut
            // 
            this.mi_grafa12_cut.Name = "mi_grafa12_cut";
            resources.ApplyResources(this.mi_grafa12_cut, "mi_grafa12_cut");
            this.mi_grafa12_cut.Click += new System.EventHandler(this.mi_contragent_cut_Click);
            // 
            // mi_grafa12_copy
            // 
            this.mi_grafa12_copy.Name = "mi_grafa12_copy";
            resources.ApplyResources(this.mi_grafa12_copy, "mi_grafa12_copy");
            this.mi_grafa12_copy.Click += new System.EventHandler(this.mi_contragent_copy_Click);
            // 
            // mi_grafa12_paste
            // 
            this.mi_grafa12_paste.Name = "mi_grafa12_paste";
            resources.ApplyResources(this.mi_grafa12_paste, "mi_grafa12_paste");
            this.mi_grafa12_paste.Click += new System.EventHandler(this.mi_contragent_paste_Click);
            // 
            // mi_grafa12_delete
            // 
            this.mi_grafa12_delete.Name = "mi_grafa12_delete";
            resources.ApplyResources(this.mi_grafa12_delete, "mi_grafa12_delete");
            this.mi_grafa12_delete.Click += new System.EventHandler(this.mi_contragent_delete_Click);
            // 
            // mi_grafa12_selectall
            // 
            this.mi_grafa12_selectall.Name = "mi_grafa12_selectall";
            resources.ApplyResources(this.mi_grafa12_selectall, "mi_grafa12_selectall");
            this.mi_grafa12_selectall.Click += new System.EventHandler(this.mi_contragent_selectall_Click);
            // 
            // tlpGrafa12_1
            // 
            resources.ApplyResources(this.tlpGrafa12_1, "tlpGrafa12_1");
            this.tlpGrafa12_1.Controls.Add(this.dtIssued, 1, 0);
            this.tlpGrafa12_1.Name = "tlpGrafa12_1";
            // 
            // dtIssued
            // 
            resources.ApplyResources(this.dtIssued, "dtIssued");
            this.dtIssued.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtIssued.Name = "dtIssued";
            // 
            // tlpGrafa12_2
            // 
            resources.ApplyResources(this.tlpGrafa12_2, "tlpGrafa12_2");
            this.tlpGrafa12_2.Controls.Add(this.lbGrafa12_stamp, 0, 0);
            this.tlpGrafa12_2.Controls.Add(this.lbGrafa12_date, 0, 0);
            this.tlpGrafa12_2.Controls.Add(this.lbGrafa12_signature, 0, 0);
            this.tlpGrafa12_2.Name = "tlpGrafa12_2";
            // 
            // lbGrafa12_stamp
            // 
            resources.ApplyResources(this.lbGrafa12_stamp, "lbGrafa12_stamp");
            this.lbGrafa12_stamp.Name = "lbGrafa12_stamp";
            // 
            // lbGrafa12_date
            // 
            resources.ApplyResources(this.lbGrafa12_date, "lbGrafa12_date");
            this.lbGrafa12_date.Name = "lbGrafa12_date";
            // 
            // lbGrafa12_signature
            // 
            resources.ApplyResources(this.lbGrafa12_signature, "lbGrafa12_signature");
            this.lbGrafa12_signature.Name = "lbGrafa12_signature";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.previewControl1);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // previewControl1
            // 
            this.previewControl1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            resources.ApplyResources(this.previewControl1, "previewControl1");
            this.previewControl1.Name = "previewControl1";
            this.previewControl1.PageOffset = new System.Drawing.Point(10, 10);
            this.previewControl1.UIStyle = FastReport.Utils.UIStyle.Office2007Black;
            // 
            // cmsGrafa13
            // 
            this.cmsGrafa13.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.grafa13FontSize6,
            this.grafa13FontSize7,
            this.grafa13FontSize8,
            this.grafa13FontSize9,
            this.grafa13FontSize10,
            this.toolStripSeparator9,
            this.grafa13CutToolStripMenuItem,
            this.grafa13CopyToolStripMenuItem,
            this.grafa13PasteToolStripMenuItem,
            this.grafa13DeleteToolStripMenuItem,
            this.grafa13SelectAllToolStripMenuItem});
            this.cmsGrafa13.Name = "cmsGrafa13";
            resources.ApplyResources(this.cmsGrafa13, "cmsGrafa13");
            // 
            // grafa13FontSize6
            // 
            this.grafa13FontSize6.Name = "grafa13FontSize6";
            resources.ApplyResources(this.grafa13FontSize6, "grafa13FontSize6");
            this.grafa13FontSize6.Tag = "6";
            // 
            // grafa13FontSize7
            // 
            this.grafa13FontSize7.Name = "grafa13FontSize7";
            resources.ApplyResources(this.grafa13FontSize7, "grafa13FontSize7");
            this.grafa13FontSize7.Tag = "7";
            // 
            // grafa13FontSize8
            // 
            this.grafa13FontSize8.Name = "grafa13FontSize8";
            resources.ApplyResources(this.grafa13FontSize8, "grafa13FontSize8");
            this.grafa13FontSize8.Tag = "8";
            // 
            // grafa13FontSize9
            // 
            this.grafa13FontSize9.Name = "grafa13FontSize9";
            resources.ApplyResources(this.grafa13FontSize9, "grafa13FontSize9");
            this.grafa13FontSize9.Tag = "9";
            // 
            // grafa13FontSize10
            // 
            this.grafa13FontSize10.Name = "grafa13FontSize10";
            resources.ApplyResources(this.grafa13FontSize10, "grafa13FontSize10");
            this.grafa13FontSize10.Tag = "10";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // grafa13CutToolStripMenuItem
            // 
            this.grafa13CutToolStripMenuItem.Name = "grafa13CutToolStripMenuItem";
            resources.ApplyResources(this.grafa13CutToolStripMenuItem, "grafa13CutToolStripMenuItem");
            // 
            // grafa13CopyToolStripMenuItem
            // 
            this.grafa13CopyToolStripMenuItem.Name = "grafa13CopyToolStripMenuItem";
            resources.ApplyResources(this.grafa13CopyToolStripMenuItem, "grafa13CopyToolStripMenuItem");
            // 
            // grafa13PasteToolStripMenuItem
            // 
            this.grafa13PasteToolStripMenuItem.Name = "grafa13PasteToolStripMenuItem";
            resources.ApplyResources(this.grafa13PasteToolStripMenuItem, "grafa13PasteToolStripMenuItem");
            // 
            // grafa13DeleteToolStripMenuItem
            // 
            this.grafa13DeleteToolStripMenuItem.Name = "grafa13DeleteToolStripMenuItem";
            resources.ApplyResources(this.grafa13DeleteToolStripMenuItem, "grafa13DeleteToolStripMenuItem");
            // 
            // grafa13SelectAllToolStripMenuItem
            // 
            this.grafa13SelectAllToolStripMenuItem.Name = "grafa13SelectAllToolStripMenuItem";
            resources.ApplyResources(this.grafa13SelectAllToolStripMenuItem, "grafa13SelectAllToolStripMenuItem");
            // 
            // m_ErrorProvider
            // 
            this.m_ErrorProvider.ContainerControl = this;
            // 
            // FrmEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.tsMain);
            this.Name = "FrmEditor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmEditor_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmEditor_FormClosed);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tlpGrafa4.ResumeLayout(false);
            this.tlpGrafa4_1.ResumeLayout(false);
            this.tlpGrafa4_1.PerformLayout();
            this.tlpGrafa4_1_1.ResumeLayout(false);
            this.tlpGrafa4_1_1.PerformLayout();
            this.tlpGrafa4_2.ResumeLayout(false);
            this.tlpGrafa4_2.PerformLayout();
            this.tlpGrafa4_3.ResumeLayout(false);
            this.tlpGrafa4_3.PerformLayout();
            this.tlpTable.ResumeLayout(false);
            this.tlpTable.PerformLayout();
            this.tlpTable1Pagination.ResumeLayout(false);
            this.tlpTable1Pagination.PerformLayout();
            this.tlpGrafa1.ResumeLayout(false);
            this.tlpGrafa1.PerformLayout();
            this.cmsContragent.ResumeLayout(false);
            this.tlpGrafa2.ResumeLayout(false);
            this.tlpGrafa2.PerformLayout();
            this.tlpGrafa3.ResumeLayout(false);
            this.tlpGrafa3.PerformLayout();
            this.tlpGrafa5.ResumeLayout(false);
            this.tlpGrafa5.PerformLayout();
            this.tlpGrafa5_1.ResumeLayout(false);
            this.tlpGrafa5_1.PerformLayout();
            this.tlpGrafa13.ResumeLayout(false);
            this.tlpGrafa13.PerformLayout();
            this.cmsMadeIn.ResumeLayout(false);
            this.tlpGrafa13_1.ResumeLayout(false);
            this.tlpGrafa13_1.PerformLayout();
            this.tlpGrafa13_2.ResumeLayout(false);
            this.tlpGrafa12.ResumeLayout(false);
            this.tlpGrafa12.PerformLayout();
            this.cmsGrafa12.ResumeLayout(false);
            this.tlpGrafa12_1.ResumeLayout(false);
            this.tlpGrafa12_2.ResumeLayout(false);
            this.tlpGrafa12_2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.cmsGrafa13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.BindingSource bsCertificate;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private JalvaTor.TALVAVEL1_certificate.Forms.controls.ScrollablePanel panel1;
        private System.Windows.Forms.TabPage tabPage2;
        private JalvaTor.TALVAVEL1_certificate.Forms.controls.ErrorProvider m_ErrorProvider;
        private System.Windows.Forms.ContextMenuStrip cmsContragent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_font8;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_font9;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_font10;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_font11;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_font12;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_cut;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_copy;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_paste;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_delete;
        private System.Windows.Forms.ToolStripMenuItem mi_contragent_selectall;
        private FastReport.Preview.PreviewControl previewControl1;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa4;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa4_1;
        private System.Windows.Forms.Label lbGrafa4_nameOfCountry2;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa4_1_1;
        private System.Windows.Forms.MaskedTextBox tbRefNoNr;
        private System.Windows.Forms.MaskedTextBox tbRefNoBelmevelNr;
        private System.Windows.Forms.Label lbGrafa4_nr;
        private System.Windows.Forms.MaskedTextBox tbRefNoYNr;
        private System.Windows.Forms.MaskedTextBox tbBlankNr;
        private System.Windows.Forms.Label lbGrafa4_2;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa4_2;
        private System.Windows.Forms.Label lbGrafa4_IssuedIn;
        private System.Windows.Forms.MaskedTextBox tbIssuedCountry;
        private System.Windows.Forms.Label lbGrafa4_nameOfCountry1;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa4_3;
        private System.Windows.Forms.Label lbGrafa4_forCountry;
        private System.Windows.Forms.TextBox tbForCountry;
        private System.Windows.Forms.TableLayoutPanel tlpTable;
        private System.Windows.Forms.Label lbGrafa11;
        private System.Windows.Forms.Label lbGrafa10;
        private System.Windows.Forms.Label lbGrafa9;
        private System.Windows.Forms.Label lbGrafa8;
        private System.Windows.Forms.Label lbGrafa6;
        private System.Windows.Forms.Label lbGrafa7;
        protected System.Windows.Forms.TableLayoutPanel tlpTable_1;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa1;
        private System.Windows.Forms.Label lbGrafa1;
        public System.Windows.Forms.RichTextBox tbSender;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa2;
        private System.Windows.Forms.Label lbGrafa2;
        private System.Windows.Forms.RichTextBox tbRecipient;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa3;
        private System.Windows.Forms.Label lbGrafa3;
        private System.Windows.Forms.RichTextBox tbTransport;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa5;
        private System.Windows.Forms.Label lbGrafa5;
        private System.Windows.Forms.RichTextBox tbServiceMark;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa13;
        private System.Windows.Forms.TextBox tbMadeIn;
        private System.Windows.Forms.Label lbGrafa13_1;
        private System.Windows.Forms.Label lbGrafa13_country;
        private System.Windows.Forms.Label lbGrafa13_2;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa13_1;
        private System.Windows.Forms.Label lbGrafa13_stamp;
        private System.Windows.Forms.Label lbGrafa13_date;
        private System.Windows.Forms.Label lbGrafa13_signature;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa13_2;
        private System.Windows.Forms.DateTimePicker dtDeclarationDate;
        private System.Windows.Forms.TextBox tbDeclaratorFio;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa12;
        private System.Windows.Forms.Label lbBelmevelInfo;
        private System.Windows.Forms.Label lbGrafa12;
        private System.Windows.Forms.TextBox tbExpert;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa12_1;
        private System.Windows.Forms.DateTimePicker dtIssued;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa12_2;
        private System.Windows.Forms.Label lbGrafa12_stamp;
        private System.Windows.Forms.Label lbGrafa12_date;
        private System.Windows.Forms.Label lbGrafa12_signature;
        private System.Windows.Forms.ContextMenuStrip cmsMadeIn;
        private System.Windows.Forms.ToolStripMenuItem mi_choose_madein;
        private System.Windows.Forms.ContextMenuStrip cmsEmpty;
        private System.Windows.Forms.ContextMenuStrip cmsGrafa12;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_font11;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_font12;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_font8;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_font9;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_font10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_cut;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_copy;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_paste;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_delete;
        private System.Windows.Forms.ToolStripMenuItem mi_grafa12_selectall;
        private System.Windows.Forms.ContextMenuStrip cmsGrafa13;
        private System.Windows.Forms.ToolStripMenuItem grafa13FontSize6;
        private System.Windows.Forms.ToolStripMenuItem grafa13FontSize7;
        private System.Windows.Forms.ToolStripMenuItem grafa13FontSize8;
        private System.Windows.Forms.ToolStripMenuItem grafa13FontSize9;
        private System.Windows.Forms.ToolStripMenuItem grafa13FontSize10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem grafa13CutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem grafa13CopyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem grafa13PasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem grafa13DeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem grafa13SelectAllToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tlpGrafa5_1;
        private System.Windows.Forms.Label lbValidDate;
        private System.Windows.Forms.DateTimePicker dtValidTill;
        private System.Windows.Forms.ToolStripButton btnExcel;
        private System.Windows.Forms.TableLayoutPanel tlpTable1Pagination;
        private System.Windows.Forms.Label lbTable1Pager1;
        private System.Windows.Forms.LinkLabel linkNextPager1;
        private System.Windows.Forms.LinkLabel linkLastPager1;
        private System.Windows.Forms.LinkLabel linkPrevPager1;
        private System.Windows.Forms.LinkLabel linkFirstPager1;
        private System.Windows.Forms.ComboBox cbTable1Pager;
        private JalvaTor.TALVAVEL1_certificate.Forms.controls.PromptedTextBox tbTable1Total;
    }
}
