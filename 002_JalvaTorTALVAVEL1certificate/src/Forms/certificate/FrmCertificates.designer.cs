using JalvaTor.TALVAVEL1_certificate.Forms.events;
using JalvaTor.TALVAVEL1_certificate.action;
namespace JalvaTor.TALVAVEL1_certificate.Forms.certificate
{
    partial class FrmCertificates
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истина, если управляемый ресурс должен быть удален; иначе ложь.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCertificates));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lbGoodDesc = new System.Windows.Forms.RichTextBox();
            this.dgvCertificates = new System.Windows.Forms.DataGridView();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnReferenceNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnBlankNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIssued = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSender = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRecipient = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDeclaratorFio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCreated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnValidTill = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMadeIn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnContractSigned = new FrmCertificates.DataGridViewDisableCheckBoxColumn();
            this.ColumnExpert = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDeclaration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIssuedExpert = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnModified = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnModifierExpert = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnModificationComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnHasDuplicate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDuplicateFor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSupportInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuCertificate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cm_new_format1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format2 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format6 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format3 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format14 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format15 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format7 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format4 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format5 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format8 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format9 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format10 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format12 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_new_format13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenunewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenutemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuissueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_preissue = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuduplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenucorruptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenucancelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenudeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuoriginalCertificateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuhasDuplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_contract_signed = new System.Windows.Forms.ToolStripMenuItem();
            this.bsCertificates = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnNewWe = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnNewFormat1 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat2 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat6 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat3 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat14 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat15 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat7 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat4 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat5 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat8 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat9 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat10 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat12 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNewFormat13 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnViewWe = new System.Windows.Forms.ToolStripButton();
            this.btnEditWe = new System.Windows.Forms.ToolStripButton();
            this.btnColumnVisible = new System.Windows.Forms.ToolStripButton();
            this.btnTemplate = new System.Windows.Forms.ToolStripButton();
            this.btnIssued = new System.Windows.Forms.ToolStripButton();
            this.btnPreissued = new System.Windows.Forms.ToolStripButton();
            this.btnDuplicate = new System.Windows.Forms.ToolStripButton();
            this.btnCorrupt = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.btnFilter = new System.Windows.Forms.ToolStripButton();
            this.btnGoto = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnGotoBase = new System.Windows.Forms.ToolStripMenuItem();
            this.btnGotoDuplicate = new System.Windows.Forms.ToolStripMenuItem();
            this.btnExport = new System.Windows.Forms.ToolStripDropDownButton();
            this.toWordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toPdfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_listToExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnUnsyncList = new System.Windows.Forms.ToolStripButton();
            this.dgvCertificateItem = new System.Windows.Forms.DataGridView();
            this.ColumnItemId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIdx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPackageCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOrigin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnQuantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOkeititle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOkcod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnInn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsCertificateItems = new System.Windows.Forms.BindingSource(this.components);
            this.tlpPager = new System.Windows.Forms.TableLayoutPanel();
            this.linkNextPage = new System.Windows.Forms.LinkLabel();
            this.linkPrevPage = new System.Windows.Forms.LinkLabel();
            this.linkFirstPage = new System.Windows.Forms.LinkLabel();
            this.linkLastPage = new System.Windows.Forms.LinkLabel();
            this.lbPagesInfo = new System.Windows.Forms.Label();
            this.tlpMiddleBlock = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeftBlock = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRightBlock = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeftSeparator = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRightSeparator = new System.Windows.Forms.TableLayoutPanel();
            this.btnReturnToList = new System.Windows.Forms.Button();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCertificates)).BeginInit();
            this.contextMenuCertificate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificates)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCertificateItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItems)).BeginInit();
            this.tlpPager.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.lbGoodDesc, 0, 4);
            this.tlpMain.Controls.Add(this.dgvCertificates, 0, 2);
            this.tlpMain.Controls.Add(this.toolStrip1, 0, 0);
            this.tlpMain.Controls.Add(this.dgvCertificateItem, 0, 3);
            this.tlpMain.Controls.Add(this.tlpPager, 0, 1);
            this.tlpMain.Name = "tlpMain";
            // 
            // lbGoodDesc
            // 
            this.lbGoodDesc.BackColor = System.Drawing.SystemColors.Info;
            this.lbGoodDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.lbGoodDesc, "lbGoodDesc");
            this.lbGoodDesc.Name = "lbGoodDesc";
            this.lbGoodDesc.ReadOnly = true;
            // 
            // dgvCertificates
            // 
            this.dgvCertificates.AllowUserToAddRows = false;
            this.dgvCertificates.AllowUserToDeleteRows = false;
            this.dgvCertificates.AutoGenerateColumns = false;
            this.dgvCertificates.CausesValidation = false;
            this.dgvCertificates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCertificates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnId,
            this.ColumnReferenceNo,
            this.ColumnBlankNo,
            this.ColumnIssued,
            this.ColumnSender,
            this.ColumnRecipient,
            this.ColumnDeclaratorFio,
            this.ColumnCreated,
            this.ColumnFormat,
            this.ColumnValidTill,
            this.ColumnMadeIn,
            this.ColumnContractSigned,
            this.ColumnExpert,
            this.ColumnDeclaration,
            this.ColumnIssuedExpert,
            this.ColumnModified,
            this.ColumnModifierExpert,
            this.ColumnModificationComment,
            this.ColumnHasDuplicate,
            this.ColumnDuplicateFor,
            this.ColumnSupportInfo,
            this.ColumnComment});
            this.dgvCertificates.ContextMenuStrip = this.contextMenuCertificate;
            this.dgvCertificates.DataSource = this.bsCertificates;
            resources.ApplyResources(this.dgvCertificates, "dgvCertificates");
            this.dgvCertificates.MultiSelect = false;
            this.dgvCertificates.Name = "dgvCertificates";
            this.dgvCertificates.ReadOnly = true;
            this.dgvCertificates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCertificates.ShowCellErrors = false;
            this.dgvCertificates.ShowEditingIcon = false;
            this.dgvCertificates.ShowRowErrors = false;
            this.dgvCertificates.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCertificates_CellDoubleClick);
            this.dgvCertificates.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvCertificates_ColumnHeaderMouseClick);
            this.dgvCertificates.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvCertificates_CellMouseDown);
            this.dgvCertificates.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvCertificates_CellFormatting);
            this.dgvCertificates.CurrentCellChanged += new System.EventHandler(this.dgvCertificates_CurrentCellChanged);
            // 
            // ColumnId
            // 
            resources.ApplyResources(this.ColumnId, "ColumnId");
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            // 
            // ColumnReferenceNo
            // 
            resources.ApplyResources(this.ColumnReferenceNo, "ColumnReferenceNo");
            this.ColumnReferenceNo.Name = "ColumnReferenceNo";
            this.ColumnReferenceNo.ReadOnly = true;
            this.ColumnReferenceNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnBlankNo
            // 
            resources.ApplyResources(this.ColumnBlankNo, "ColumnBlankNo");
            this.ColumnBlankNo.Name = "ColumnBlankNo";
            this.ColumnBlankNo.ReadOnly = true;
            this.ColumnBlankNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnIssued
            // 
            resources.ApplyResources(this.ColumnIssued, "ColumnIssued");
            this.ColumnIssued.Name = "ColumnIssued";
            this.ColumnIssued.ReadOnly = true;
            this.ColumnIssued.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnSender
            // 
            resources.ApplyResources(this.ColumnSender, "ColumnSender");
            this.ColumnSender.Name = "ColumnSender";
            this.ColumnSender.ReadOnly = true;
            this.ColumnSender.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnRecipient
            // 
            resources.ApplyResources(this.ColumnRecipient, "ColumnRecipient");
            this.ColumnRecipient.Name = "ColumnRecipient";
            this.ColumnRecipient.ReadOnly = true;
            this.ColumnRecipient.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnDeclaratorFio
            // 
            resources.ApplyResources(this.ColumnDeclaratorFio, "ColumnDeclaratorFio");
            this.ColumnDeclaratorFio.Name = "ColumnDeclaratorFio";
            this.ColumnDeclaratorFio.ReadOnly = true;
            this.ColumnDeclaratorFio.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnCreated
            // 
            resources.ApplyResources(this.ColumnCreated, "ColumnCreated");
            this.ColumnCreated.Name = "ColumnCreated";
            this.ColumnCreated.ReadOnly = true;
            this.ColumnCreated.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnFormat
            // 
            resources.ApplyResources(this.ColumnFormat, "ColumnFormat");
            this.ColumnFormat.Name = "ColumnFormat";
            this.ColumnFormat.ReadOnly = true;
            this.ColumnFormat.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnValidTill
            // 
            resources.ApplyResources(this.ColumnValidTill, "ColumnValidTill");
            this.ColumnValidTill.Name = "ColumnValidTill";
            this.ColumnValidTill.ReadOnly = true;
            this.ColumnValidTill.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnMadeIn
            // 
            resources.ApplyResources(this.ColumnMadeIn, "ColumnMadeIn");
            this.ColumnMadeIn.Name = "ColumnMadeIn";
            this.ColumnMadeIn.ReadOnly = true;
            this.ColumnMadeIn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnContractSigned
            // 
            resources.ApplyResources(this.ColumnContractSigned, "ColumnContractSigned");
            this.ColumnContractSigned.Name = "ColumnContractSigned";
            this.ColumnContractSigned.ReadOnly = true;
            this.ColumnContractSigned.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnExpert
            // 
            resources.ApplyResources(this.ColumnExpert, "ColumnExpert");
            this.ColumnExpert.Name = "ColumnExpert";
            this.ColumnExpert.ReadOnly = true;
            this.ColumnExpert.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnDeclaration
            // 
            resources.ApplyResources(this.ColumnDeclaration, "ColumnDeclaration");
            this.ColumnDeclaration.Name = "ColumnDeclaration";
            this.ColumnDeclaration.ReadOnly = true;
            this.ColumnDeclaration.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnIssuedExpert
            // 
            resources.ApplyResources(this.ColumnIssuedExpert, "ColumnIssuedExpert");
            this.ColumnIssuedExpert.Name = "ColumnIssuedExpert";
            this.ColumnIssuedExpert.ReadOnly = true;
            this.ColumnIssuedExpert.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnModified
            // 
            resources.ApplyResources(this.ColumnModified, "ColumnModified");
            this.ColumnModified.Name = "ColumnModified";
            this.ColumnModified.ReadOnly = true;
            this.ColumnModified.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnModifierExpert
            // 
            resources.ApplyResources(this.ColumnModifierExpert, "ColumnModifierExpert");
            this.ColumnModifierExpert.Name = "ColumnModifierExpert";
            this.ColumnModifierExpert.ReadOnly = true;
            this.ColumnModifierExpert.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnModificationComment
            // 
            resources.ApplyResources(this.ColumnModificationComment, "ColumnModificationComment");
            this.ColumnModificationComment.Name = "ColumnModificationComment";
            this.ColumnModificationComment.ReadOnly = true;
            this.ColumnModificationComment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnHasDuplicate
            // 
            resources.ApplyResources(this.ColumnHasDuplicate, "ColumnHasDuplicate");
            this.ColumnHasDuplicate.Name = "ColumnHasDuplicate";
            this.ColumnHasDuplicate.ReadOnly = true;
            this.ColumnHasDuplicate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnHasDuplicate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnDuplicateFor
            // 
            resources.ApplyResources(this.ColumnDuplicateFor, "ColumnDuplicateFor");
            this.ColumnDuplicateFor.Name = "ColumnDuplicateFor";
            this.ColumnDuplicateFor.ReadOnly = true;
            this.ColumnDuplicateFor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnSupportInfo
            // 
            resources.ApplyResources(this.ColumnSupportInfo, "ColumnSupportInfo");
            this.ColumnSupportInfo.Name = "ColumnSupportInfo";
            this.ColumnSupportInfo.ReadOnly = true;
            this.ColumnSupportInfo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnComment
            // 
            resources.ApplyResources(this.ColumnComment, "ColumnComment");
            this.ColumnComment.Name = "ColumnComment";
            this.ColumnComment.ReadOnly = true;
            this.ColumnComment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // contextMenuCertificate
            // 
            this.contextMenuCertificate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cm_new_format1,
            this.cm_new_format2,
            this.cm_new_format6,
            this.cm_new_format3,
            this.cm_new_format14,
            this.cm_new_format15,
            this.cm_new_format7,
            this.cm_new_format4,
            this.cm_new_format5,
            this.cm_new_format8,
            this.cm_new_format9,
            this.cm_new_format10,
            this.cm_new_format12,
            this.cm_new_format13,
            this.toolStripSeparator1,
            this.contextMenunewToolStripMenuItem,
            this.contextMenutemplateToolStripMenuItem,
            this.contextMenuissueToolStripMenuItem,
            this.cm_preissue,
            this.contextMenuduplicateToolStripMenuItem,
            this.contextMenucorruptToolStripMenuItem,
            this.contextMenucancelToolStripMenuItem,
            this.contextMenudeleteToolStripMenuItem,
            this.contextMenuoriginalCertificateToolStripMenuItem,
            this.contextMenuhasDuplicateToolStripMenuItem,
            this.cm_contract_signed});
            this.contextMenuCertificate.Name = "contextMenuCertificate";
            resources.ApplyResources(this.contextMenuCertificate, "contextMenuCertificate");
            this.contextMenuCertificate.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuCertificate_Opening);
            // 
            // cm_new_format1
            // 
            this.cm_new_format1.Name = "cm_new_format1";
            resources.ApplyResources(this.cm_new_format1, "cm_new_format1");
            this.cm_new_format1.Click += new System.EventHandler(this.cm_new_format1_Click);
            // 
            // cm_new_format2
            // 
            this.cm_new_format2.Name = "cm_new_format2";
            resources.ApplyResources(this.cm_new_format2, "cm_new_format2");
            this.cm_new_format2.Click += new System.EventHandler(this.cm_new_format2_Click);
            // 
            // cm_new_format6
            // 
            this.cm_new_format6.Name = "cm_new_format6";
            resources.ApplyResources(this.cm_new_format6, "cm_new_format6");
            this.cm_new_format6.Click += new System.EventHandler(this.cm_new_format6_Click);
            // 
            // cm_new_format3
            // 
            this.cm_new_format3.Name = "cm_new_format3";
            resources.ApplyResources(this.cm_new_format3, "cm_new_format3");
            this.cm_new_format3.Click += new System.EventHandler(this.cm_new_format3_Click);
            // 
            // cm_new_format14
            // 
            this.cm_new_format14.Name = "cm_new_format14";
            resources.ApplyResources(this.cm_new_format14, "cm_new_format14");
            this.cm_new_format14.Click += new System.EventHandler(this.cm_new_format14_Click);
            // 
            // cm_new_format15
            // 
            this.cm_new_format15.Name = "cm_new_format15";
            resources.ApplyResources(this.cm_new_format15, "cm_new_format15");
            this.cm_new_format15.Click += new System.EventHandler(this.cm_new_format15_Click);
            // 
            // cm_new_format7
            // 
            this.cm_new_format7.Name = "cm_new_format7";
            resources.ApplyResources(this.cm_new_format7, "cm_new_format7");
            this.cm_new_format7.Click += new System.EventHandler(this.cm_new_format7_Click);
            // 
            // cm_new_format4
            // 
            this.cm_new_format4.Name = "cm_new_format4";
            resources.ApplyResources(this.cm_new_format4, "cm_new_format4");
            this.cm_new_format4.Click += new System.EventHandler(this.cm_new_format4_Click);
            // 
            // cm_new_format5
            // 
            this.cm_new_format5.Name = "cm_new_format5";
            resources.ApplyResources(this.cm_new_format5, "cm_new_format5");
            this.cm_new_format5.Click += new System.EventHandler(this.cm_new_format5_Click);
            // 
            // cm_new_format8
            // 
            this.cm_new_format8.Name = "cm_new_format8";
            resources.ApplyResources(this.cm_new_format8, "cm_new_format8");
            this.cm_new_format8.Click += new System.EventHandler(this.cm_new_format8_Click);
            // 
            // cm_new_format9
            // 
            this.cm_new_format9.Name = "cm_new_format9";
            resources.ApplyResources(this.cm_new_format9, "cm_new_format9");
            this.cm_new_format9.Click += new System.EventHandler(this.cm_new_format9_Click);
            // 
            // cm_new_format10
            // 
            this.cm_new_format10.Name = "cm_new_format10";
            resources.ApplyResources(this.cm_new_format10, "cm_new_format10");
            this.cm_new_format10.Click += new System.EventHandler(this.cm_new_format10_Click);
            // 
            // cm_new_format12
            // 
            this.cm_new_format12.Name = "cm_new_format12";
            resources.ApplyResources(this.cm_new_format12, "cm_new_format12");
            this.cm_new_format12.Click += new System.EventHandler(this.cm_new_format12_Click);
            // 
            // cm_new_format13
            // 
            this.cm_new_format13.Name = "cm_new_format13";
            resources.ApplyResources(this.cm_new_format13, "cm_new_format13");
            this.cm_new_format13.Click += new System.EventHandler(this.cm_new_format13_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // contextMenunewToolStripMenuItem
            // 
            this.contextMenunewToolStripMenuItem.Name = "contextMenunewToolStripMenuItem";
            resources.ApplyResources(this.contextMenunewToolStripMenuItem, "contextMenunewToolStripMenuItem");
            this.contextMenunewToolStripMenuItem.Click += new System.EventHandler(this.contextMenunewToolStripMenuItem_Click);
            // 
            // contextMenutemplateToolStripMenuItem
            // 
            this.contextMenutemplateToolStripMenuItem.Name = "contextMenutemplateToolStripMenuItem";
            resources.ApplyResources(this.contextMenutemplateToolStripMenuItem, "contextMenutemplateToolStripMenuItem");
            this.contextMenutemplateToolStripMenuItem.Click += new System.EventHandler(this.contextMenutemplateToolStripMenuItem_Click);
            // 
            // contextMenuissueToolStripMenuItem
            // 
            this.contextMenuissueToolStripMenuItem.Name = "contextMenuissueToolStripMenuItem";
            resources.ApplyResources(this.contextMenuissueToolStripMenuItem, "contextMenuissueToolStripMenuItem");
            this.contextMenuissueToolStripMenuItem.Click += new System.EventHandler(this.contextMenuissueToolStripMenuItem_Click);
            // 
            // cm_preissue
            // 
            this.cm_preissue.Name = "cm_preissue";
            resources.ApplyResources(this.cm_preissue, "cm_preissue");
            this.cm_preissue.Click += new System.EventHandler(this.cm_preissue_Click);
            // 
            // contextMenuduplicateToolStripMenuItem
            // 
            this.contextMenuduplicateToolStripMenuItem.Name = "contextMenuduplicateToolStripMenuItem";
            resources.ApplyResources(this.contextMenuduplicateToolStripMenuItem, "contextMenuduplicateToolStripMenuItem");
            this.contextMenuduplicateToolStripMenuItem.Click += new System.EventHandler(this.contextMenuduplicateToolStripMenuItem_Click);
            // 
            // contextMenucorruptToolStripMenuItem
            // 
            this.contextMenucorruptToolStripMenuItem.Name = "contextMenucorruptToolStripMenuItem";
            resources.ApplyResources(this.contextMenucorruptToolStripMenuItem, "contextMenucorruptToolStripMenuItem");
            this.contextMenucorruptToolStripMenuItem.Click += new System.EventHandler(this.contextMenucorruptToolStripMenuItem_Click);
            this.contextMenucancelToolStripMenuItem.Name = "contextMenucancelToolStripMenuItem";
            resources.ApplyResources(this.contextMenucancelToolStripMenuItem, "contextMenucancelToolStripMenuItem");
            this.contextMenucancelToolStripMenuItem.Click += new System.EventHandler(this.contextMenucancelToolStripMenuItem_Click);
            // 
            // contextMenudeleteToolStripMenuItem
            // 
            this.contextMenudeleteToolStripMenuItem.Name = "contextMenudeleteToolStripMenuItem";
            resources.ApplyResources(this.contextMenudeleteToolStripMenuItem, "contextMenudeleteToolStripMenuItem");
            this.contextMenudeleteToolStripMenuItem.Click += new System.EventHandler(this.contextMenudeleteToolStripMenuItem_Click);
            // 
            // contextMenuoriginalCertificateToolStripMenuItem
            // 
            this.contextMenuoriginalCertificateToolStripMenuItem.Name = "contextMenuoriginalCertificateToolStripMenuItem";
            resources.ApplyResources(this.contextMenuoriginalCertificateToolStripMenuItem, "contextMenuoriginalCertificateToolStripMenuItem");
            this.contextMenuoriginalCertificateToolStripMenuItem.Click += new System.EventHandler(this.contextMenuoriginalCertificateToolStripMenuItem_Click);
            // 
            // contextMenuhasDuplicateToolStripMenuItem
            // 
            this.contextMenuhasDuplicateToolStripMenuItem.Name = "contextMenuhasDuplicateToolStripMenuItem";
            resources.ApplyResources(this.contextMenuhasDuplicateToolStripMenuItem, "contextMenuhasDuplicateToolStripMenuItem");
            this.contextMenuhasDuplicateToolStripMenuItem.Click += new System.EventHandler(this.contextMenuhasDuplicateToolStripMenuItem_Click);
            // 
            // cm_contract_signed
            // 
            this.cm_contract_signed.Name = "cm_contract_signed";
            resources.ApplyResources(this.cm_contract_signed, "cm_contract_signed");
            this.cm_contract_signed.Click += new System.EventHandler(this.cm_contract_signed_Click);
            // 
            // bsCertificates
            // 
            this.bsCertificates.AllowNew = true;
            this.bsCertificates.DataSourceChanged += new System.EventHandler(this.bsCertificates_DataSourceChanged);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNewWe,
            this.btnViewWe,
            this.btnEditWe,
            this.btnColumnVisible,
            this.btnTemplate,
            this.btnIssued,
            this.btnPreissued,
            this.btnDuplicate,
            this.btnCorrupt,
            this.btnDelete,
            this.btnFilter,
            this.btnGoto,
            this.btnExport,
            this.toolStripSeparator2,
            this.btnUnsyncList});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // btnNewWe
            // 
            this.btnNewWe.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNewFormat1,
            this.btnNewFormat2,
            this.btnNewFormat6,
            this.btnNewFormat3,
            this.btnNewFormat14,
            this.btnNewFormat15,
            this.btnNewFormat7,
            this.btnNewFormat4,
            this.btnNewFormat5,
            this.btnNewFormat8,
            this.btnNewFormat9,
            this.btnNewFormat10,
            this.btnNewFormat12,
            this.btnNewFormat13});
            resources.ApplyResources(this.btnNewWe, "btnNewWe");
            this.btnNewWe.Name = "btnNewWe";
            // 
            // btnNewFormat1
            // 
            this.btnNewFormat1.Name = "btnNewFormat1";
            resources.ApplyResources(this.btnNewFormat1, "btnNewFormat1");
            this.btnNewFormat1.Click += new System.EventHandler(this.btnNewFormat1_Click);
            // 
            // btnNewFormat2
            // 
            this.btnNewFormat2.Name = "btnNewFormat2";
            resources.ApplyResources(this.btnNewFormat2, "btnNewFormat2");
            this.btnNewFormat2.Click += new System.EventHandler(this.btnNewFormat2_Click);
            // 
            // btnNewFormat6
            // 
            this.btnNewFormat6.Name = "btnNewFormat6";
            resources.ApplyResources(this.btnNewFormat6, "btnNewFormat6");
            this.btnNewFormat6.Click += new System.EventHandler(this.btnNewFormat6_Click);
            // 
            // btnNewFormat3
            // 
            this.btnNewFormat3.Name = "btnNewFormat3";
            resources.ApplyResources(this.btnNewFormat3, "btnNewFormat3");
            this.btnNewFormat3.Click += new System.EventHandler(this.btnNewFormat3_Click);
            // 
            // btnNewFormat14
            // 
            this.btnNewFormat14.Name = "btnNewFormat14";
            resources.ApplyResources(this.btnNewFormat14, "btnNewFormat14");
            this.btnNewFormat14.Click += new System.EventHandler(this.btnNewFormat14_Click);
            // 
            // btnNewFormat15
            // 
            this.btnNewFormat15.Name = "btnNewFormat15";
            resources.ApplyResources(this.btnNewFormat15, "btnNewFormat15");
            this.btnNewFormat15.Click += new System.EventHandler(this.btnNewFormat15_Click);
            // 
            // btnNewFormat7
            // 
            this.btnNewFormat7.Name = "btnNewFormat7";
            resources.ApplyResources(this.btnNewFormat7, "btnNewFormat7");
            this.btnNewFormat7.Click += new System.EventHandler(this.btnNewFormat7_Click);
            // 
            // btnNewFormat4
            // 
            this.btnNewFormat4.Name = "btnNewFormat4";
            resources.ApplyResources(this.btnNewFormat4, "btnNewFormat4");
            this.btnNewFormat4.Click += new System.EventHandler(this.btnNewFormat4_Click);
            // 
            // btnNewFormat5
            // 
            this.btnNewFormat5.Name = "btnNewFormat5";
            resources.ApplyResources(this.btnNewFormat5, "btnNewFormat5");
            this.btnNewFormat5.Click += new System.EventHandler(this.btnNewFormat5_Click);
            // 
            // btnNewFormat8
            // 
            this.btnNewFormat8.Name = "btnNewFormat8";
            resources.ApplyResources(this.btnNewFormat8, "btnNewFormat8");
            this.btnNewFormat8.Click += new System.EventHandler(this.btnNewFormat8_Click);
            // 
            // btnNewFormat9
            // 
            this.btnNewFormat9.Name = "btnNewFormat9";
            resources.ApplyResources(this.btnNewFormat9, "btnNewFormat9");
            this.btnNewFormat9.Click += new System.EventHandler(this.btnNewFormat9_Click);
            // 
            // btnNewFormat10
            // 
            this.btnNewFormat10.Name = "btnNewFormat10";
            resources.ApplyResources(this.btnNewFormat10, "btnNewFormat10");
            this.btnNewFormat10.Click += new System.EventHandler(this.btnNewFormat10_Click);
            // 
            // btnNewFormat12
            // 
            this.btnNewFormat12.Name = "btnNewFormat12";
            resources.ApplyResources(this.btnNewFormat12, "btnNewFormat12");
            this.btnNewFormat12.Click += new System.EventHandler(this.btnNewFormat12_Click);
            // 
            // btnNewFormat13
            // 
            this.btnNewFormat13.Name = "btnNewFormat13";
            resources.ApplyResources(this.btnNewFormat13, "btnNewFormat13");
            this.btnNewFormat13.Click += new System.EventHandler(this.btnNewFormat13_Click);
            // 
            // btnViewWe
            // 
            resources.ApplyResources(this.btnViewWe, "btnViewWe");
            this.btnViewWe.Name = "btnViewWe";
            this.btnViewWe.Click += new System.EventHandler(this.btnViewWe_Click);
            // 
            // btnEditWe
            // 
            resources.ApplyResources(this.btnEditWe, "btnEditWe");
            this.btnEditWe.Name = "btnEditWe";
            this.btnEditWe.Click += new System.EventHandler(this.btnEditWe_Click);
            // 
            // btnColumnVisible
            // 
            resources.ApplyResources(this.btnColumnVisible, "btnColumnVisible");
            this.btnColumnVisible.Name = "btnColumnVisible";
            this.btnColumnVisible.Click += new System.EventHandler(this.btnColumnVisible_Click);
            // 
            // btnTemplate
            // 
            resources.ApplyResources(this.btnTemplate, "btnTemplate");
            this.btnTemplate.Name = "btnTemplate";
            this.btnTemplate.Click += new System.EventHandler(this.btnTemplate_Click);
            // 
            // btnIssued
            // 
            resources.ApplyResources(this.btnIssued, "btnIssued");
            this.btnIssued.Name = "btnIssued";
            this.btnIssued.Click += new System.EventHandler(this.btnIssued_Click);
            // 
            // btnPreissued
            // 
            resources.ApplyResources(this.btnPreissued, "btnPreissued");
            this.btnPreissued.Name = "btnPreissued";
            this.btnPreissued.Click += new System.EventHandler(this.btnPreissued_Click);
            // 
            // btnDuplicate
            // 
            resources.ApplyResources(this.btnDuplicate, "btnDuplicate");
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.Click += new System.EventHandler(this.btnDuplicate_Click);
            // 
            // btnCorrupt
            // 
            resources.ApplyResources(this.btnCorrupt, "btnCorrupt");
            this.btnCorrupt.Name = "btnCorrupt";
            this.btnCorrupt.Click += new System.EventHandler(this.btnCorrupt_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnFilter
            // 
            this.btnFilter.CheckOnClick = true;
            resources.ApplyResources(this.btnFilter, "btnFilter");
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // btnGoto
            // 
            this.btnGoto.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnGotoBase,
            this.btnGotoDuplicate});
            resources.ApplyResources(this.btnGoto, "btnGoto");
            this.btnGoto.Name = "btnGoto";
            // 
            // btnGotoBase
            // 
            this.btnGotoBase.Name = "btnGotoBase";
            resources.ApplyResources(this.btnGotoBase, "btnGotoBase");
            this.btnGotoBase.Click += new System.EventHandler(this.btnGotoBase_Click);
            // 
            // btnGotoDuplicate
            // 
            this.btnGotoDuplicate.Name = "btnGotoDuplicate";
            resources.ApplyResources(this.btnGotoDuplicate, "btnGotoDuplicate");
            this.btnGotoDuplicate.Click += new System.EventHandler(this.btnGotoDuplicate_Click);
            // 
            // btnExport
            // 
            this.btnExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toWordToolStripMenuItem,
            this.toPdfToolStripMenuItem,
            this.mi_listToExcel});
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            // 
            // toWordToolStripMenuItem
            // 
            resources.ApplyResources(this.toWordToolStripMenuItem, "toWordToolStripMenuItem");
            this.toWordToolStripMenuItem.Name = "toWordToolStripMenuItem";
            this.toWordToolStripMenuItem.Click += new System.EventHandler(this.toWordToolStripMenuItem_Click);
            // 
            // toPdfToolStripMenuItem
            // 
            resources.ApplyResources(this.toPdfToolStripMenuItem, "toPdfToolStripMenuItem");
            this.toPdfToolStripMenuItem.Name = "toPdfToolStripMenuItem";
            this.toPdfToolStripMenuItem.Click += new System.EventHandler(this.toPdfToolStripMenuItem_Click);
            // 
            // mi_listToExcel
            // 
            this.mi_listToExcel.Image = global::JalvaTor.TALVAVEL1_certificate.Properties.Resources.excel_32;
            this.mi_listToExcel.Name = "mi_listToExcel";
            resources.ApplyResources(this.mi_listToExcel, "mi_listToExcel");
            this.mi_listToExcel.Click += new System.EventHandler(this.mi_listToExcel_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // btnUnsyncList
            // 
            this.btnUnsyncList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.btnUnsyncList, "btnUnsyncList");
            this.btnUnsyncList.ForeColor = System.Drawing.Color.DarkRed;
            this.btnUnsyncList.Name = "btnUnsyncList";
            this.btnUnsyncList.Click += new System.EventHandler(this.btnUnsyncList_Click);
            // 
            // dgvCertificateItem
            // 
            this.dgvCertificateItem.AllowUserToAddRows = false;
            this.dgvCertificateItem.AllowUserToDeleteRows = false;
            this.dgvCertificateItem.AutoGenerateColumns = false;
            this.dgvCertificateItem.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCertificateItem.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnItemId,
            this.ColumnIdx,
            this.ColumnPackageCount,
            this.ColumnTitle,
            this.ColumnOrigin,
            this.ColumnQuantity,
            this.ColumnOkeititle,
            this.ColumnOkcod,
            this.ColumnInn});
            this.dgvCertificateItem.DataSource = this.bsCertificateItems;
            resources.ApplyResources(this.dgvCertificateItem, "dgvCertificateItem");
            this.dgvCertificateItem.Name = "dgvCertificateItem";
            this.dgvCertificateItem.ReadOnly = true;
            this.dgvCertificateItem.ShowCellErrors = false;
            this.dgvCertificateItem.ShowEditingIcon = false;
            this.dgvCertificateItem.ShowRowErrors = false;
            this.dgvCertificateItem.CurrentCellChanged += new System.EventHandler(this.dgvCertificateItem_CurrentCellChanged);
            // 
            // ColumnItemId
            // 
            resources.ApplyResources(this.ColumnItemId, "ColumnItemId");
            this.ColumnItemId.Name = "ColumnItemId";
            this.ColumnItemId.ReadOnly = true;
            // 
            // ColumnIdx
            // 
            resources.ApplyResources(this.ColumnIdx, "ColumnIdx");
            this.ColumnIdx.Name = "ColumnIdx";
            this.ColumnIdx.ReadOnly = true;
            // 
            // ColumnPackageCount
            // 
            resources.ApplyResources(this.ColumnPackageCount, "ColumnPackageCount");
            this.ColumnPackageCount.Name = "ColumnPackageCount";
            this.ColumnPackageCount.ReadOnly = true;
            // 
            // ColumnTitle
            // 
            resources.ApplyResources(this.ColumnTitle, "ColumnTitle");
            this.ColumnTitle.Name = "ColumnTitle";
            this.ColumnTitle.ReadOnly = true;
            // 
            // ColumnOrigin
            // 
            resources.ApplyResources(this.ColumnOrigin, "ColumnOrigin");
            this.ColumnOrigin.Name = "ColumnOrigin";
            this.ColumnOrigin.ReadOnly = true;
            // 
            // ColumnQuantity
            // 
            resources.ApplyResources(this.ColumnQuantity, "ColumnQuantity");
            this.ColumnQuantity.Name = "ColumnQuantity";
            this.ColumnQuantity.ReadOnly = true;
            // 
            // ColumnOkeititle
            // 
            resources.ApplyResources(this.ColumnOkeititle, "ColumnOkeititle");
            this.ColumnOkeititle.Name = "ColumnOkeititle";
            this.ColumnOkeititle.ReadOnly = true;
            // 
            // ColumnOkcod
            // 
            resources.ApplyResources(this.ColumnOkcod, "ColumnOkcod");
            this.ColumnOkcod.Name = "ColumnOkcod";
            this.ColumnOkcod.ReadOnly = true;
            // 
            // ColumnInn
            // 
            resources.ApplyResources(this.ColumnInn, "ColumnInn");
            this.ColumnInn.Name = "ColumnInn";
            this.ColumnInn.ReadOnly = true;
            // 
            // tlpPager
            // 
            this.tlpPager.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tlpPager, "tlpPager");
            this.tlpPager.Controls.Add(this.linkNextPage, 7, 0);
            this.tlpPager.Controls.Add(this.linkPrevPage, 1, 0);
            this.tlpPager.Controls.Add(this.linkFirstPage, 0, 0);
            this.tlpPager.Controls.Add(this.linkLastPage, 8, 0);
            this.tlpPager.Controls.Add(this.lbPagesInfo, 10, 0);
            this.tlpPager.Controls.Add(this.tlpMiddleBlock, 4, 0);
            this.tlpPager.Controls.Add(this.tlpLeftBlock, 2, 0);
            this.tlpPager.Controls.Add(this.tlpRightBlock, 6, 0);
            this.tlpPager.Controls.Add(this.tlpLeftSeparator, 3, 0);
            this.tlpPager.Controls.Add(this.tlpRightSeparator, 5, 0);
            this.tlpPager.Controls.Add(this.btnReturnToList, 9, 0);
            this.tlpPager.Name = "tlpPager";
            // 
            // linkNextPage
            // 
            resources.ApplyResources(this.linkNextPage, "linkNextPage");
            this.linkNextPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkNextPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkNextPage.LinkColor = System.Drawing.Color.Black;
            this.linkNextPage.Name = "linkNextPage";
            this.linkNextPage.TabStop = true;
            this.linkNextPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkNextPage_LinkClicked);
            // 
            // linkPrevPage
            // 
            resources.ApplyResources(this.linkPrevPage, "linkPrevPage");
            this.linkPrevPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkPrevPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkPrevPage.LinkColor = System.Drawing.Color.Black;
            this.linkPrevPage.Name = "linkPrevPage";
            this.linkPrevPage.TabStop = true;
            this.linkPrevPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPrevPage_LinkClicked);
            // 
            // linkFirstPage
            // 
            resources.ApplyResources(this.linkFirstPage, "linkFirstPage");
            this.linkFirstPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkFirstPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkFirstPage.LinkColor = System.Drawing.Color.Black;
            this.linkFirstPage.Name = "linkFirstPage";
            this.linkFirstPage.TabStop = true;
            this.linkFirstPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFirstPage_LinkClicked);
            // 
            // linkLastPage
            // 
            resources.ApplyResources(this.linkLastPage, "linkLastPage");
            this.linkLastPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkLastPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLastPage.LinkColor = System.Drawing.Color.Black;
            this.linkLastPage.Name = "linkLastPage";
            this.linkLastPage.TabStop = true;
            this.linkLastPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLastPage_LinkClicked);
            // 
            // lbPagesInfo
            // 
            resources.ApplyResources(this.lbPagesInfo, "lbPagesInfo");
            this.lbPagesInfo.Name = "lbPagesInfo";
            // 
            // tlpMiddleBlock
            // 
            resources.ApplyResources(this.tlpMiddleBlock, "tlpMiddleBlock");
            this.tlpMiddleBlock.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tlpMiddleBlock.Name = "tlpMiddleBlock";
            // 
            // tlpLeftBlock
            // 
            resources.ApplyResources(this.tlpLeftBlock, "tlpLeftBlock");
            this.tlpLeftBlock.Name = "tlpLeftBlock";
            // 
            // tlpRightBlock
            // 
            resources.ApplyResources(this.tlpRightBlock, "tlpRightBlock");
            this.tlpRightBlock.Name = "tlpRightBlock";
            // 
            // tlpLeftSeparator
            // 
            resources.ApplyResources(this.tlpLeftSeparator, "tlpLeftSeparator");
            this.tlpLeftSeparator.Name = "tlpLeftSeparator";
            // 
            // tlpRightSeparator
            // 
            resources.ApplyResources(this.tlpRightSeparator, "tlpRightSeparator");
            this.tlpRightSeparator.Name = "tlpRightSeparator";
            // 
            // btnReturnToList
            // 
            resources.ApplyResources(this.btnReturnToList, "btnReturnToList");
            this.btnReturnToList.Name = "btnReturnToList";
            this.btnReturnToList.UseVisualStyleBackColor = true;
            this.btnReturnToList.Click += new System.EventHandler(this.btnReturnToList_Click);
            // 
            // FrmCertificates
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.Controls.Add(this.tlpMain);
            this.Name = "FrmCertificates";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmCertificates_Load);
            this.Shown += new System.EventHandler(this.FrmCertificates_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCertificates_FormClosing);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCertificates)).EndInit();
            this.contextMenuCertificate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificates)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCertificateItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItems)).EndInit();
            this.tlpPager.ResumeLayout(false);
            this.tlpPager.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.RichTextBox lbGoodDesc;
        private System.Windows.Forms.DataGridView dgvCertificates;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.DataGridView dgvCertificateItem;
        private System.Windows.Forms.ToolStripButton btnColumnVisible;
        private System.Windows.Forms.ContextMenuStrip contextMenuCertificate;
        private System.Windows.Forms.ToolStripMenuItem contextMenunewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenutemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenuissueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenuduplicateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenucorruptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenucancelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenudeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenuoriginalCertificateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contextMenuhasDuplicateToolStripMenuItem;
        private System.Windows.Forms.BindingSource bsCertificates;
        private System.Windows.Forms.ToolStripDropDownButton btnNewWe;
        private System.Windows.Forms.ToolStripButton btnViewWe;
        private System.Windows.Forms.ToolStripButton btnEditWe;
        private System.Windows.Forms.BindingSource bsCertificateItems;
        private System.Windows.Forms.ToolStripButton btnIssued;
        private System.Windows.Forms.ToolStripButton btnTemplate;
        private System.Windows.Forms.ToolStripButton btnCorrupt;
        private System.Windows.Forms.ToolStripButton btnDuplicate;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripButton btnFilter;
        private System.Windows.Forms.ToolStripDropDownButton btnGoto;
        private System.Windows.Forms.ToolStripMenuItem btnGotoDuplicate;
        private System.Windows.Forms.ToolStripMenuItem btnGotoBase;
        private System.Windows.Forms.TableLayoutPanel tlpPager;
        private System.Windows.Forms.LinkLabel linkFirstPage;
        private System.Windows.Forms.LinkLabel linkPrevPage;
        private System.Windows.Forms.LinkLabel linkLastPage;
        private System.Windows.Forms.LinkLabel linkNextPage;
        private System.Windows.Forms.Label lbPagesInfo;
        private System.Windows.Forms.TableLayoutPanel tlpMiddleBlock;
        private System.Windows.Forms.TableLayoutPanel tlpLeftBlock;
        private System.Windows.Forms.TableLayoutPanel tlpRightBlock;
        private System.Windows.Forms.TableLayoutPanel tlpLeftSeparator;
        private System.Windows.Forms.TableLayoutPanel tlpRightSeparator;
        private System.Windows.Forms.Button btnReturnToList;
        private System.Windows.Forms.ToolStripDropDownButton btnExport;
        private System.Windows.Forms.ToolStripMenuItem toWordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toPdfToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat1;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat2;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format1;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format2;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format3;
        private System.Windows.Forms.ToolStripMenuItem cm_preissue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnItemId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIdx;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPackageCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOrigin;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnQuantity;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOkeititle;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOkcod;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInn;
        private System.Windows.Forms.ToolStripButton btnPreissued;
        private System.Windows.Forms.ToolStripMenuItem cm_contract_signed;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnReferenceNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnBlankNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIssued;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSender;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRecipient;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDeclaratorFio;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCreated;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFormat;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnValidTill;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMadeIn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnExpert;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDeclaration;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIssuedExpert;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnModified;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnModifierExpert;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnModificationComment;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnHasDuplicate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDuplicateFor;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSupportInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnComment;
        private DataGridViewDisableCheckBoxColumn ColumnContractSigned;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format4;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat5;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat6;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat7;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat3;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat4;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format6;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format7;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat8;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat9;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format8;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format9;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat10;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format10;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat12;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat13;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format12;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format13;
        private System.Windows.Forms.ToolStripMenuItem mi_listToExcel;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat14;
        private System.Windows.Forms.ToolStripMenuItem btnNewFormat15;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format14;
        private System.Windows.Forms.ToolStripMenuItem cm_new_format15;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnUnsyncList;
        public CertificateListAction CurrentAction
        {
            get { return currentAction; }
        }
    }
}
