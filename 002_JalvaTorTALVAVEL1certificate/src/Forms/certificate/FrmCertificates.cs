/*
 * Lists the workstation's certificates in a paged main grid, with the goods of the selected
 * certificate in a second grid below. It also runs the actions on them: create, template, issue,
 * preissue, duplicate, corrupt, delete, contract mark, preview, print and export.
 * CertificateListAction holds the shared state: the list, its paging, sorting and filter
 * expressions, and the selected model. Every list change is made by assigning a new BindingList to
 * bsCertificates, whose DataSourceChanged handler rebinds the grid and rebuilds the pager. Moving
 * the grid's current cell sets the selected model, binds its goods and enables the toolbar buttons
 * for its status. Editors and action forms get their CertificateChanged routed to
 * OnCertificateChanged, which reloads the list, and completed status changes raise SyncCertificate
 * with the changed Ids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using log4net;

using System.Linq;


using JalvaTor.Framework.manager;
using JalvaTor.Framework.settings;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using System.Collections;
using System.IO;

using JalvaTor.TALVAVEL1_certificate.Forms.certificate;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.util.helper;
using JalvaTor.TALVAVEL1_certificate.util.exception;
using JalvaTor.TALVAVEL1_certificate.Forms.actionForm;
using JalvaTor.TALVAVEL1_certificate.Forms.editor;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using BorderStyle = System.Windows.Forms.BorderStyle;
using JalvaTor.TALVAVEL1_certificate.models;
using System.Diagnostics;

using JalvaTor.Framework.exception;
using JalvaTor.Framework.service;

using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.manager;

using System.Threading;

using NPOI;

using JalvaTor.TALVAVEL1_certificate.Forms.messages;

namespace JalvaTor.TALVAVEL1_certificate.Forms.certificate
{
    public partial class FrmCertificates : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared log4net logger for the form. It is used where a failure is logged directly rather
        /// than through ErrorMessage.ShowAndLog, such as settings saving, the duplicate and delete
        /// handlers and the PDF export.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(typeof(FrmCertificates));

        /// <summary>
        /// Holds the list shown in the main grid together with its paging, sorting, filter
        /// expressions and the selected certificate (getModel/setModel). Every handler reads the
        /// selection from here, and the same object is handed to each opened editor, so the editor
        /// works on this state.
        /// </summary>
        private CertificateListAction currentAction;

        /// <summary>
        /// Order and visibility of the main grid's columns as edited in the column dialog.
        /// InitColumnVisible builds it and RefreshMainGrid applies it, and the list order becomes
        /// the columns' display order.
        /// </summary>
        private IList<_ColumnVisible> mainGridColumnVisible;

        /// <summary>
        /// Name of the first visible column in the list above. Rows are selected through a cell of
        /// this column and CellFormatting paints the status colour into it, so it must name a
        /// visible column whenever the grid has rows.
        /// </summary>
        private string firstVisibleColumn;

        /// <summary>
        /// The first visible column as it was before the column dialog opened. CellFormatting
        /// paints that column's cells white again when the first visible column has changed, so the
        /// status colour does not stay on two columns.
        /// </summary>
        private string prevVisibleColumn;

        /// <summary>
        /// Data access for certificates, used here for lookups by reference number and for
        /// deletion. Other calls go through CertificateManager.Instance or through
        /// CertificateManager objects created on the spot.
        /// </summary>
        protected ICertificateManager currentManager;

        /// <summary>
        /// Per-user settings of this form, keyed by the form's Name. Grid layouts are read from it
        /// and written into it, and it is stored back into the user profile when the form closes.
        /// </summary>
        private FormSettings currentSettings;

        /// <summary>
        /// Says which page numbers the pager shows in its left, middle and right blocks and whether
        /// separators appear. It is rebuilt from the current page and the page count each time the
        /// list is rebound.
        /// </summary>
        private PagerStrategy pagerStrategy;

        /// <summary>
        /// Resource strings of this form. Confirmation texts and captions are looked up here in the
        /// culture set by the constructor.
        /// </summary>
        private System.Resources.ResourceManager localRm;

        /// <summary>
        /// Workstation the form works for, read once in InitForm. The unsynchronised-certificate
        /// checks are made against it.
        /// </summary>
        private Arm currentArm;

        /// <summary>
        /// Page to return to after the list was replaced by related certificates. The
        /// go-to-original and go-to-duplicate handlers set it, and btnReturnToList_Click restores
        /// it. It starts at page 1.
        /// </summary>
        private int PrevSelectPos = 1;

        /// <summary>
        /// Builds the form in a fixed order: the culture first, then the designer controls, then
        /// the manager, list action and resources, and last InitForm, which needs all of them. An
        /// exception from any step is rethrown to the code creating the form.
        /// </summary>
        public FrmCertificates()
        {
            // The culture has to be set before InitializeComponent. The designer code loads texts
            // and layout through a ComponentResourceManager, which picks resources by the thread's
            // CurrentUICulture.
            SetCultureInfo(Program.appSettings.Culture);

            InitializeComponent();

            // Replaces the designer's background colour with the opaque colour RGB(235, 229, 217).
            this.BackColor = System.Drawing.Color.FromArgb(255, 235, 229, 217);

            try
            {
                //Init DAO
                this.currentManager = new CertificateManager();

                //Init models,row count
                currentAction = new CertificateListAction();

                localRm = new System.Resources.ResourceManager(typeof(FrmCertificates));

                InitForm();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sets up everything that depends on the logged-in user and the workstation: filter
        /// rights, page size, the first data binding, grid layout and the unsynchronised-list
        /// button. The order of the last steps matters. InitMainGrid gives the columns their
        /// bindings, LoadSettings then overrides widths, order and visibility with the saved
        /// layout, and only then does InitColumnVisible read the final layout and find the first
        /// visible column.
        /// </summary>
        private void InitForm()
        {
            currentArm = GlobalContextService.GetCurrentArm();
            // Without a workstation the application is asked to exit. Application.Exit does not
            // stop this method, so the return is what keeps the rest from running.
            if (currentArm == null)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", "error_current_armundefined");
                Application.Exit();
                return;
            }

            var user = GlobalContextService.GetCurrentUser();
            // Without a user the form stays open, but nothing after this point is set up: no
            // settings, filter, page size or grid bindings.
            if (user == null)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", "error_current_userundefined");
                return;
            }

            //Инициализация пользовательских назстроек формы
            this.currentSettings = user.UserSettings.GetFormSettings(this.Name);
            // A user who has never closed this form has no stored settings, so an empty
            // FormSettings named after the form is used. LoadGridSettings then finds no grid
            // settings and keeps the designer layout.
            if (this.currentSettings == null)
            {
                this.currentSettings = new FormSettings(this.Name);
            }

            UserProfileManager userProfileManager = new UserProfileManager();
            // Users with the Expert role may switch the filter button freely, and the "Expert"
            // expression is cleared so all certificates are listed. Anyone else gets the button
            // pressed and locked, with the "Expert" expression set to their login.
            if (userProfileManager.IsHasRole(user, UserRoleTitle.Expert))
            {
                this.btnFilter.Enabled = true;
                currentAction.getExpression("Expert").ExpValue = null;
            }
            else
            {
                this.btnFilter.Checked = true;
                this.btnFilter.Enabled = false;
                currentAction.getExpression("Expert").ExpValue = user.Login;
            }
            // The page size comes from the user's settings. It is the scroller's RowCount, which
            // the paging code divides by.
            this.currentAction.RowCount = user.UserSettings.ItemCountOnPage;
            // Assigning a new DataSource raises DataSourceChanged, and
            // bsCertificates_DataSourceChanged then rebinds the grid and rebuilds the row counter
            // and the pager. Every place in this form that shows a new list goes through this same
            // assignment.
            this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);

            Scroller<Certificate> scroller = currentAction.getScroller();
            if (scroller != null)
            {
                // The pager starts on page 1. This PagerStrategy is provisional: UpdatePageLayer
                // builds a new one from the action's page and page count whenever the list is
                // rebound.
                scroller.SelectPos = 1;
                pagerStrategy = new PagerStrategy(scroller.SelectPos, (int)Math.Round(scroller.AllRowCount / (float)scroller.RowCount), 3, 3, 3);
            }

            // With no certificate the goods are bound by their type: under Mono the grid maps its columns to the
            // properties only when it is first bound, and goods bound later would show empty cells.
            bsCertificateItems.DataSource = currentAction.getModel()?.Items ?? (object)typeof(CertificateItem);

            InitMainGrid();

            LoadSettings();

            InitColumnVisible();

            // The unsynchronised-list button is shown while the workstation has certificates not
            // yet synchronised. Several handlers below re-evaluate this after a change.
            btnUnsyncList.Visible = CertificateManager.Instance.IsExistsUnsync(currentArm);
        }

        /// <summary>
        /// Only the main certificate grid gets its saved layout back, although SaveSettings stores
        /// both grids.
        /// </summary>
        private void LoadSettings()
        {
            LoadGridSettings(dgvCertificates);
        }

        /// <summary>
        /// Restores the visibility, width and display order of each column from the saved grid
        /// settings. When no settings exist, or their column count differs from the grid's, the
        /// saved layout is ignored as a whole. A layout stored for a different set of columns is
        /// therefore never applied in part.
        /// </summary>
        private void LoadGridSettings(DataGridView dataGridView)
        {
            var gridSettings = currentSettings.GetGridSettings(dataGridView.Name);
            if (gridSettings == null || gridSettings.ColumnSettingsList.Count != dataGridView.Columns.Count)
            {
                return;
            }
            dataGridView.RowHeadersWidth = gridSettings.RowHeadersWidth;
            DataGridViewColumn dgvColumn;
            foreach (ColumnSettings columnSettings in gridSettings.ColumnSettingsList)
            {
                // Columns are looked up by name, not by position, so the order of the entries in
                // the saved list does not matter. Names the grid does not know give null and are
                // skipped.
                dgvColumn = dataGridView.Columns[columnSettings.Name];
                if (dgvColumn != null)
                {
                    dgvColumn.Visible = columnSettings.Visible;
                    dgvColumn.Width = columnSettings.Width;
                    dgvColumn.DisplayIndex = columnSettings.DisplayIndex;
                }
            }
        }

        /// <summary>
        /// Writes the layout of both grids into the form settings and saves the user's profile.
        /// Only AppException is handled here, and it is logged. FrmCertificates_FormClosing wraps
        /// the call and catches anything else, so a failed save does not stop the form from
        /// closing.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                UserProfile user = GlobalContextService.GetCurrentUser();

                SaveGridSettings(dgvCertificates);
                SaveGridSettings(dgvCertificateItem);

                // The form settings are added to the user settings after both grids were written,
                // so they carry the current layouts.
                user.UserSettings.AddFormSettings(currentSettings);

                IUserProfileManager userProfileManager = new UserProfileManager();

                userProfileManager.SaveUserSettings(user);
            }
            catch (AppException e)
            {
                log.Error("error_saving_userSettings", e);
            }
        }

        /// <summary>
        /// Rewrites the stored layout of one grid from its current state. The column list is
        /// cleared and rebuilt, so columns no longer in the grid do not stay in the settings. Each
        /// entry records the column's position in the Columns collection next to its DisplayIndex.
        /// For example, the third column in the collection, dragged to the front, gets order 2 and
        /// DisplayIndex 0.
        /// </summary>
        private void SaveGridSettings(DataGridView dataGridView)
        {
            var gridSettings = currentSettings.GetGridSettings(dataGridView.Name);

            if (gridSettings == null)
            {
                gridSettings = new GridSettings(dataGridView.Name);
            }

            gridSettings.RowHeadersWidth = dataGridView.RowHeadersWidth;
            gridSettings.ColumnSettingsList.Clear();

            int columnOrder = 0;

            ColumnSettings columnSettings;

            foreach (DataGridViewColumn dgvColumn in dataGridView.Columns)
            {
                columnSettings = new ColumnSettings(dgvColumn.Name, dgvColumn.Visible, dgvColumn.DisplayIndex, columnOrder, dgvColumn.Width);
                gridSettings.ColumnSettingsList.Add(columnSettings);
                columnOrder++;
            }

            // The grid settings are handed back to the form settings even when they were just
            // created here, so a first save stores them too.
            currentSettings.AddGridSettings(gridSettings);
        }

        /// <summary>
        /// Sets both the formatting culture and the UI culture of the current thread. Besides
        /// choosing resource texts, this decides how numbers and dates are parsed and formatted
        /// later. One example is float.Parse of the print offsets in btnViewWe_Click, which uses
        /// this culture's decimal separator.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            CultureInfo ci = new CultureInfo(culture);

            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Builds the list edited by the column dialog from the grid's current layout. Columns are
        /// taken in display order, with ties broken by name, so the dialog shows them as the user
        /// sees them. ColumnId and ColumnBelmevelInfo are left out, so the dialog never changes
        /// them.
        /// </summary>
        private void InitColumnVisible()
        {
            mainGridColumnVisible = new List<_ColumnVisible>();
            var dgvColumns = from DataGridViewColumn dgvc in dgvCertificates.Columns orderby dgvc.DisplayIndex, dgvc.Name select dgvc;
            foreach (DataGridViewColumn dgvc in dgvColumns)
            {
                if (dgvc.Name.Equals("ColumnId") || dgvc.Name.Equals("ColumnBelmevelInfo"))
                    continue;
                mainGridColumnVisible.Add(new _ColumnVisible(dgvc.Name, dgvc.HeaderText, dgvc.Visible));
            }
            // The first visible column must be known before any row is formatted or selected.
            // CellFormatting, CellMouseDown and GoToCurrentRow all address cells through it.
            GetMinVisibleColumnIndex();
        }

        /// <summary>
        /// Binds each designer column to its Certificate or CertificateItem property and sets the
        /// fonts. A Tag set here names the field used for sorting when the header is clicked, for
        /// columns that display a different property. For example, ColumnCreated shows CreatedCert
        /// but sorts by "CreatedModified".
        /// </summary>
        private void InitMainGrid()
        {
            //Init header style
            this.dgvCertificates.RowHeadersWidth = 25;

            this.dgvCertificates.Columns["ColumnId"].DataPropertyName = "Id";
            this.dgvCertificates.Columns["ColumnBlankNo"].DataPropertyName = "BlankNo";
            // This numeric format pads to seven digits, so a blank number 4521 is shown as
            // 0004521. It applies only when the bound value is numeric.
            this.dgvCertificates.Columns["ColumnBlankNo"].DefaultCellStyle.Format = "0000000";
            this.dgvCertificates.Columns["ColumnReferenceNo"].DataPropertyName = "ReferenceNo";
            this.dgvCertificates.Columns["ColumnExpert"].DataPropertyName = "Expert";
            this.dgvCertificates.Columns["ColumnCreated"].DataPropertyName = "CreatedCert";
            // ColumnCreated and ColumnModified both carry the sort field "CreatedModified", so
            // clicking either header sorts by the same field.
            this.dgvCertificates.Columns["ColumnCreated"].Tag = "CreatedModified";
            this.dgvCertificates.Columns["ColumnSender"].DataPropertyName = "Sender";
            this.dgvCertificates.Columns["ColumnFormat"].DataPropertyName = "CertificateFormatDesc";
            this.dgvCertificates.Columns["ColumnFormat"].Tag = "CertificateFormat";
            this.dgvCertificates.Columns["ColumnValidTill"].DataPropertyName = "ValidTillCert";
            this.dgvCertificates.Columns["ColumnValidTill"].Tag = "ValidTill";
            this.dgvCertificates.Columns["ColumnMadeIn"].DataPropertyName = "MadeIn";
            this.dgvCertificates.Columns["ColumnRecipient"].DataPropertyName = "Recipient";
            this.dgvCertificates.Columns["ColumnDeclaration"].DataPropertyName = "DeclarationCert";
            this.dgvCertificates.Columns["ColumnDeclaration"].Tag = "Declaration";
            this.dgvCertificates.Columns["ColumnDeclaratorFio"].DataPropertyName = "DeclaratorFio";
            this.dgvCertificates.Columns["ColumnIssued"].DataPropertyName = "IssuedCert";
            this.dgvCertificates.Columns["ColumnIssued"].Tag = "Issued";
            this.dgvCertificates.Columns["ColumnIssuedExpert"].DataPropertyName = "IssuedExpert";
            this.dgvCertificates.Columns["ColumnModified"].DataPropertyName = "ModifiedCert";
            this.dgvCertificates.Columns["ColumnModified"].Tag = "CreatedModified";
            this.dgvCertificates.Columns["ColumnModificationComment"].DataPropertyName = "ModificationComment";
            this.dgvCertificates.Columns["ColumnHasDuplicate"].DataPropertyName = "HasDuplicate";
            this.dgvCertificates.Columns["ColumnDuplicateFor"].DataPropertyName = "DuplicateFor";
            this.dgvCertificates.Columns["ColumnComment"].DataPropertyName = "Comment";
            this.dgvCertificates.Columns["ColumnModifierExpert"].DataPropertyName = "ModifierExpert";
            this.dgvCertificates.Columns["ColumnSupportInfo"].DataPropertyName = "SupportInfo";
            this.dgvCertificates.Columns["ColumnContractSigned"].DataPropertyName = "IsContractSigned";
            this.dgvCertificates.Columns["ColumnContractSigned"].Tag = "ContractSigned";

            // Headers use a bold copy of the grid's font.
            this.dgvCertificates.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(this.dgvCertificates.Font, System.Drawing.FontStyle.Bold);

            this.dgvCertificates.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            //Init data style.
            this.dgvCertificates.DefaultCellStyle.Font = new System.Drawing.Font(this.dgvCertificates.DefaultCellStyle.Font.FontFamily, GlobalContextService.GetCurrentUser().UserSettings.GridFontSize);

            //Init header style
            this.dgvCertificateItem.RowHeadersWidth = 25;

            // ColumnItemId is bound to Id so dgvCertificateItem_CurrentCellChanged can tell a row
            // holding a real item from an empty one.
            this.dgvCertificateItem.Columns["ColumnItemId"].DataPropertyName = "Id";
            this.dgvCertificateItem.Columns["ColumnIdx"].DataPropertyName = "ItemOrder";
            // The goods grid gets explicit display positions and widths. The item order goes first
            // at 40 px, and the title is the widest column at 400 px.
            this.dgvCertificateItem.Columns["ColumnIdx"].DisplayIndex = 0;
            this.dgvCertificateItem.Columns["ColumnIdx"].Width = 40;
            this.dgvCertificateItem.Columns["ColumnPackageCount"].DataPropertyName = "PackageCount";
            this.dgvCertificateItem.Columns["ColumnPackageCount"].DisplayIndex = 1;
            this.dgvCertificateItem.Columns["ColumnPackageCount"].Width = 80;
            this.dgvCertificateItem.Columns["ColumnTitle"].DataPropertyName = "Title";
            this.dgvCertificateItem.Columns["ColumnTitle"].DisplayIndex = 3;
            this.dgvCertificateItem.Columns["ColumnTitle"].Width = 400;
            this.dgvCertificateItem.Columns["ColumnOrigin"].DataPropertyName = "Origin";
            this.dgvCertificateItem.Columns["ColumnOrigin"].DisplayIndex = 4;
            this.dgvCertificateItem.Columns["ColumnOrigin"].Width = 80;
            this.dgvCertificateItem.Columns["ColumnQuantity"].DataPropertyName = "Quantity";
            this.dgvCertificateItem.Columns["ColumnQuantity"].DisplayIndex = 5;
            this.dgvCertificateItem.Columns["ColumnQuantity"].Width = 80;
            this.dgvCertificateItem.Columns["ColumnOkeititle"].DataPropertyName = "Okeititle";
            this.dgvCertificateItem.Columns["ColumnOkeititle"].DisplayIndex = 6;
            this.dgvCertificateItem.Columns["ColumnOkeititle"].Width = 80;
            this.dgvCertificateItem.Columns["ColumnOkcod"].DataPropertyName = "Okcode";
            this.dgvCertificateItem.Columns["ColumnOkcod"].DisplayIndex = 7;
            this.dgvCertificateItem.Columns["ColumnOkcod"].Width = 80;
            this.dgvCertificateItem.Columns["ColumnInn"].DataPropertyName = "Inn";
            this.dgvCertificateItem.Columns["ColumnInn"].DisplayIndex = 8;
            this.dgvCertificateItem.Columns["ColumnInn"].Width = 160;

            this.dgvCertificateItem.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            this.dgvCertificateItem.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(this.dgvCertificateItem.Font, System.Drawing.FontStyle.Bold);

            // In both grids the cell font size comes from the user's GridFontSize setting, and the
            // font family stays that of the grid's default style.
            this.dgvCertificateItem.DefaultCellStyle.Font = new System.Drawing.Font(this.dgvCertificateItem.DefaultCellStyle.Font.FontFamily, GlobalContextService.GetCurrentUser().UserSettings.GridFontSize);
        }

        /// <summary>
        /// Picks the first visible column in the list's order. At least one column in the list must
        /// be visible, because First throws InvalidOperationException on an empty result. Since the
        /// list leaves out ColumnId, the chosen column is never ColumnId.
        /// </summary>
        private void GetMinVisibleColumnIndex()
        {
            var visibleColumn = from column in MainGridColumnVisible where column.Visible select column.ColumnName;
            firstVisibleColumn = visibleColumn.First<string>();
        }

        #region Refresh
        /// <summary>
        /// Shows the action's current list and the goods of its selected certificate. With no
        /// selected certificate the goods grid is given null and shows no rows.
        /// </summary>
        public void RefreshGrid()
        {
            // Each new list is bound from its first row: under Mono a current row past the end of
            // the new list makes the grid throw.
            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
            bsCertificateItems.DataSource = currentAction.getModel()?.Items;
            // Refresh forces the goods grid to repaint with its new source.
            dgvCertificateItem.Refresh();
        }

        /// <summary>
        /// Moves the grid's current cell to the row of the given certificate on the shown page.
        /// This fires CurrentCellChanged, which updates the selected model, the goods grid and the
        /// toolbar. Null selects the first row, and a certificate that is not on the page leaves
        /// the selection unchanged. The target cell is in the first visible column, because
        /// WinForms does not accept an invisible cell as the current cell.
        /// </summary>
        private void GoToCurrentRow(Certificate certificate)
        {
            if (dgvCertificates.Rows.Count == 0)
            {
                return;
            }

            if (certificate == null)
            {
                dgvCertificates.CurrentCell = dgvCertificates[firstVisibleColumn, 0];
                return;
            }

            // The rows are copied into an array so they can be queried with LINQ. Each row's
            // ColumnId cell holds the Id bound from the list.
            DataGridViewRow[] rows = new DataGridViewRow[dgvCertificates.Rows.Count];
            dgvCertificates.Rows.CopyTo(rows, 0);

            var rowIndex = from row in rows where certificate.Id == (int)row.Cells["ColumnId"].Value select row.Index;
            if (rowIndex == null || rowIndex.Count() == 0 || rowIndex.First() < 0)
            {
                return;
            }
            dgvCertificates.CurrentCell = dgvCertificates[firstVisibleColumn, rowIndex.First()];
        }

        /// <summary>
        /// Keeps the action's selected model in step with the grid. Without a current row holding
        /// an Id, the model is cleared. Otherwise the certificate with that Id is looked up in the
        /// action's list, becomes the model, has its goods bound and sets the toolbar for its
        /// status. If no certificate in the list has that Id, the previous model and toolbar stay
        /// as they were.
        /// </summary>
        private void dgvCertificates_CurrentCellChanged(object sender, EventArgs e)
        {
            if (this.dgvCertificates.CurrentRow == null || this.dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                this.currentAction.setModel(null);
                return;
            }

            var certificates = currentAction.List;
            var certificateArray = certificates.ToArray<Certificate>();

            var selectCertificate = from cert in certificateArray where cert.Id == (int)this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value select cert;

            if (selectCertificate == null || selectCertificate.Count() == 0 || selectCertificate.First() == null)
            {
                return;
            }

            this.currentAction.setModel(selectCertificate.First());
            // As in RefreshGrid, the goods binding is reset to its first row before the new goods
            // list is attached.
            bsCertificateItems.Position = 0;
            bsCertificateItems.DataSource = selectCertificate.First().Items;

            SetToolBar(currentAction.getModel());
        }

        /// <summary>
        /// Enables the toolbar buttons, and the main form's Edit button, according to the
        /// certificate's status. This form's MdiParent must be a FrmMainForm for the casts to work.
        /// The template button needs a valid format. Projected certificates can be edited and
        /// deleted, and they are issued or, for producer formats, preissued. An Issued certificate
        /// allows a duplicate only if it neither has one nor is one.
        /// </summary>
        private void SetToolBar(Certificate certificate)
        {
            btnTemplate.Enabled = ExtentionCertificateFormat.IsValidFormat(certificate.CertificateFormatType);
            switch (certificate.CertificateStatus)
            {
                case CertificateStatus.Projected:
                    ((FrmMainForm)this.MdiParent).btnEdit.Enabled = true;
                    this.btnEditWe.Enabled = true;
                    btnIssued.Enabled = ExtentionCertificateFormat.IsValidFormat(certificate.CertificateFormatType) && !ExtentionCertificateFormat.IsFormatForProducer(certificate.CertificateFormatType);
                    btnPreissued.Enabled = ExtentionCertificateFormat.IsValidFormat(certificate.CertificateFormatType) && ExtentionCertificateFormat.IsFormatForProducer(certificate.CertificateFormatType);
                    btnDuplicate.Enabled = false;
                    btnCorrupt.Enabled = false;
                    btnDelete.Enabled = true;

                    btnGoto.Enabled = true;
                    btnGotoBase.Enabled = false;
                    btnGotoDuplicate.Enabled = false;

                    break;
                case CertificateStatus.Issued:
                    ((FrmMainForm)this.MdiParent).btnEdit.Enabled = false;
                    this.btnEditWe.Enabled = false;
                    btnIssued.Enabled = false;
                    btnPreissued.Enabled = false;
                    btnDuplicate.Enabled = String.IsNullOrEmpty(certificate.HasDuplicate) && String.IsNullOrEmpty(certificate.DuplicateFor);
                    btnCorrupt.Enabled = String.IsNullOrEmpty(certificate.HasDuplicate);
                    btnDelete.Enabled = false;
                    btnGoto.Enabled = true;
                    btnGotoBase.Enabled = false;
                    btnGotoDuplicate.Enabled = !String.IsNullOrEmpty(certificate.HasDuplicate);
                    break;
                case CertificateStatus.Preissued:
                    ((FrmMainForm)this.MdiParent).btnEdit.Enabled = DateTime.Now.CompareTo(certificate.ValidTill) > 0;
                    this.btnEditWe.Enabled = DateTime.Now.CompareTo(certificate.ValidTill) > 0;
                    btnIssued.Enabled = ExtentionCertificateFormat.IsValidFormat(certificate.CertificateFormatType) && DateTime.Now.CompareTo(certificate.ValidTill) > 0;
                    btnPreissued.Enabled = false;
                    btnDuplicate.Enabled = String.IsNullOrEmpty(certificate.HasDuplicate) && String.IsNullOrEmpty(certificate.DuplicateFor) && DateTime.Now.CompareTo(certificate.ValidTill) < 0;
                    btnCorrupt.Enabled = String.IsNullOrEmpty(certificate.HasDuplicate) && DateTime.Now.CompareTo(certificate.ValidTill) < 0;
                    btnDelete.Enabled = false;
                    btnGoto.Enabled = true;
                    btnGotoBase.Enabled = false;
                    btnGotoDuplicate.Enabled = !String.IsNullOrEmpty(certificate.HasDuplicate);
                    break;
                case CertificateStatus.Deleted:
                    ((FrmMainForm)this.MdiParent).btnEdit.Enabled = false;
                    this.btnEditWe.Enabled = false;
                    btnIssued.Enabled = false;
                    btnPreissued.Enabled = false;
                    btnDuplicate.Enabled = false;
                    btnCorrupt.Enabled = false;
                    btnDelete.Enabled = false;
                    btnGoto.Enabled = true;
                    btnGotoBase.Enabled = false;
                    btnGotoDuplicate.Enabled = false;
                    break;
                case CertificateStatus.Corrupted:
                    ((FrmMainForm)this.MdiParent).btnEdit.Enabled = false;
                    this.btnEditWe.Enabled = false;
                    btnIssued.Enabled = false;
                    btnPreissued.Enabled = false;
                    btnDuplicate.Enabled = false;
                    btnCorrupt.Enabled = false;
                    btnDelete.Enabled = false;
                    btnGoto.Enabled = false;
                    btnGotoBase.Enabled = false;
                    btnGotoDuplicate.Enabled = false;
                    break;
                // Duplicated and Unauthentic certificates can still be marked corrupted. For an
                // Unauthentic one that names the certificate it duplicates, go-to-original is
                // enabled as well.
                case CertificateStatus.Duplicated:
                    ((FrmMainForm)this.MdiParent).btnEdit.Enabled = false;
                    this.btnEditWe.Enabled = false;
                    btnIssued.Enabled = false;
                    btnPreissued.Enabled = false;
                    btnDuplicate.Enabled = false;
                    btnCorrupt.Enabled = true;
                    btnDelete.Enabled = false;
                    btnGoto.Enabled = true;
                    btnGotoBase.Enabled = false;
                    btnGotoDuplicate.Enabled = false;
                    break;
                case CertificateStatus.Unauthentic:
                    ((FrmMainForm)this.MdiParent).btnEdit.Enabled = false;
                    this.btnEditWe.Enabled = false;
                    btnIssued.Enabled = false;
                    btnPreissued.Enabled = false;
                    btnDuplicate.Enabled = false;
                    btnCorrupt.Enabled = true;
                    btnDelete.Enabled = false;
                    btnGoto.Enabled = true;
                    btnGotoBase.Enabled = !String.IsNullOrEmpty(certificate.DuplicateFor);
                    btnGotoDuplicate.Enabled = false;
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Both Load and Shown maximise the form, in addition to the Maximized state set in the
        /// designer.
        /// </summary>
        private void FrmCertificates_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
        }

        private void FrmCertificates_Shown(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Shows the full title of the current goods row in the description box below the grids.
        /// The box is cleared first, so it stays empty when there is no current row or the row has
        /// no item Id.
        /// </summary>
        private void dgvCertificateItem_CurrentCellChanged(object sender, EventArgs e)
        {
            this.lbGoodDesc.Text = "";
            if (dgvCertificateItem.CurrentRow == null)
            {
                return;
            }
            if (dgvCertificateItem.CurrentRow.Index < 0)
            {
                return;
            }
            if (this.dgvCertificateItem.CurrentRow.Cells["ColumnItemId"].Value == null)
            {
                return;
            }
            // A null title gives an empty box, because Control.Text treats null as an empty
            // string.
            lbGoodDesc.Text = (string)this.dgvCertificateItem.CurrentRow.Cells["ColumnTitle"].Value;
        }

        //Кнопка отобразить колонки
        public void btnColumnVisible_Click(object sender, EventArgs e)
        {
            // Remembers the current first visible column before the dialog can change it, so
            // CellFormatting can clear the colour from it afterwards. The dialog gets this form
            // and is shown modally over it.
            prevVisibleColumn = firstVisibleColumn;
            FrmColumnVisible frmColumnVisible = new FrmColumnVisible(this);
            frmColumnVisible.ShowDialog(this);
        }

        /// <summary>
        /// Applies the edited column list. Each listed column gets its list position as
        /// DisplayIndex (first entry 0, second 1, and so on) and its visibility. The first visible
        /// column is then recomputed before the repaint, so CellFormatting colours the new column
        /// and whitens the one saved in prevVisibleColumn.
        /// </summary>
        internal void RefreshMainGrid()
        {
            int columnIndex = 0;
            foreach (_ColumnVisible _columnVisible in mainGridColumnVisible)
            {
                dgvCertificates.Columns[_columnVisible.ColumnName].DisplayIndex = columnIndex;
                dgvCertificates.Columns[_columnVisible.ColumnName].Visible = _columnVisible.Visible;
                columnIndex++;
            }
            GetMinVisibleColumnIndex();
            dgvCertificates.Refresh();
            dgvCertificates.Update();
        }

        /// <summary>
        /// Opens the search dialog with this form as owner. The dialog's FindCertificates event is
        /// routed to OnFindCertificates, which reloads the list.
        /// </summary>
        internal void ShowSearchForm()
        {
            FrmSearch frmSearch = new FrmSearch();
            frmSearch.Owner = this;

            frmSearch.FindCertificates += new FrmSearch.FindCertificatesEventHandler(this.OnFindCertificates);

            frmSearch.ShowDialog();
        }

        //Кнопки создать сертификаты
        private void btnNewCertificate_Click(object sender, EventArgs e)
        {
            this.btnNewWe_Click(sender, e);
        }

        /// <summary>
        /// Sets the context menu items for the certificate's status, with the same rules as
        /// SetToolBar. It also handles the contract-signed item: for Issued certificates it is
        /// shown and enabled, with its check mark taken from IsContractSigned. For Preissued it is
        /// disabled, and for the other statuses it is hidden.
        /// </summary>
        private void InitContextMenu(Certificate certificate)
        {
            contextMenutemplateToolStripMenuItem.Enabled = ExtentionCertificateFormat.IsValidFormat(certificate.CertificateFormatType);
            switch (certificate.CertificateStatus)
            {
                case CertificateStatus.Projected:
                    contextMenuissueToolStripMenuItem.Enabled = ExtentionCertificateFormat.IsValidFormat(certificate.CertificateFormatType) && !ExtentionCertificateFormat.IsFormatForProducer(certificate.CertificateFormatType);
                    cm_preissue.Enabled = ExtentionCertificateFormat.IsValidFormat(certificate.CertificateFormatType) && ExtentionCertificateFormat.IsFormatForProducer(certificate.CertificateFormatType);
                    contextMenuduplicateToolStripMenuItem.Enabled = false;
                    contextMenucorruptToolStripMenuItem.Enabled = false;
                    contextMenudeleteToolStripMenuItem.Enabled = true;
                    contextMenuoriginalCertificateToolStripMenuItem.Enabled = false;
                    contextMenuhasDuplicateToolStripMenuItem.Enabled = false;
                    cm_contract_signed.Visible = false;
                    break;
                case CertificateStatus.Issued:
                    contextMenuissueToolStripMenuItem.Enabled = false;
                    cm_preissue.Enabled = false;
                    contextMenuduplicateToolStripMenuItem.Enabled = String.IsNullOrEmpty(certificate.HasDuplicate) && String.IsNullOrEmpty(certificate.DuplicateFor);
                    contextMenucorruptToolStripMenuItem.Enabled = String.IsNullOrEmpty(certificate.HasDuplicate);
                    contextMenudeleteToolStripMenuItem.Enabled = false;
                    contextMenuoriginalCertificateToolStripMenuItem.Enabled = false;
                    contextMenuhasDuplicateToolStripMenuItem.Enabled = !String.IsNullOrEmpty(certificate.HasDuplicate);
                    cm_contract_signed.Visible = true;
                    cm_contract_signed.Enabled = true;
                    cm_contract_signed.Checked = certificate.IsContractSigned;
                    break;
                case CertificateStatus.Preissued:
                    contextMenuissueToolStripMenuItem.Enabled = ExtentionCertificateFormat.IsValidFormat(certificate.CertificateFormatType) && DateTime.Now.CompareTo(certificate.ValidTill) > 0;
                    cm_preissue.Enabled = false;
                    contextMenuduplicateToolStripMenuItem.Enabled = String.IsNullOrEmpty(certificate.HasDuplicate) && String.IsNullOrEmpty(certificate.DuplicateFor) && DateTime.Now.CompareTo(certificate.ValidTill) < 0;
                    contextMenucorruptToolStripMenuItem.Enabled = String.IsNullOrEmpty(certificate.HasDuplicate) && DateTime.Now.CompareTo(certificate.ValidTill) < 0;
                    contextMenudeleteToolStripMenuItem.Enabled = false;
                    contextMenuoriginalCertificateToolStripMenuItem.Enabled = false;
                    contextMenuhasDuplicateToolStripMenuItem.Enabled = !String.IsNullOrEmpty(certificate.HasDuplicate);
                    cm_contract_signed.Enabled = false;
                    break;
                case CertificateStatus.Deleted:
                    contextMenuissueToolStripMenuItem.Enabled = false;
                    cm_preissue.Enabled = false;
                    contextMenuduplicateToolStripMenuItem.Enabled = false;
                    contextMenucorruptToolStripMenuItem.Enabled = false;
                    contextMenudeleteToolStripMenuItem.Enabled = false;
                    contextMenuoriginalCertificateToolStripMenuItem.Enabled = false;
                    contextMenuhasDuplicateToolStripMenuItem.Enabled = false;
                    cm_contract_signed.Visible = false;
                    break;
                case CertificateStatus.Corrupted:
                    contextMenuissueToolStripMenuItem.Enabled = false;
                    cm_preissue.Enabled = false;
                    contextMenuduplicateToolStripMenuItem.Enabled = false;
                    contextMenucorruptToolStripMenuItem.Enabled = false;
                    contextMenudeleteToolStripMenuItem.Enabled = false;
                    contextMenuoriginalCertificateToolStripMenuItem.Enabled = false;
                    contextMenuhasDuplicateToolStripMenuItem.Enabled = false;
                    cm_contract_signed.Visible = false;
                    break;
                case CertificateStatus.Duplicated:
                    contextMenuissueToolStripMenuItem.Enabled = false;
                    cm_preissue.Enabled = false;
                    contextMenuduplicateToolStripMenuItem.Enabled = false;
                    contextMenucorruptToolStripMenuItem.Enabled = true;
                    contextMenudeleteToolStripMenuItem.Enabled = false;
                    contextMenuoriginalCertificateToolStripMenuItem.Enabled = false;
                    contextMenuhasDuplicateToolStripMenuItem.Enabled = false;
                    cm_contract_signed.Visible = false;
                    break;
                case CertificateStatus.Unauthentic:
                    contextMenuissueToolStripMenuItem.Enabled = false;
                    cm_preissue.Enabled = false;
                    contextMenuduplicateToolStripMenuItem.Enabled = false;
                    contextMenucorruptToolStripMenuItem.Enabled = true;
                    contextMenudeleteToolStripMenuItem.Enabled = false;
                    contextMenuoriginalCertificateToolStripMenuItem.Enabled = !String.IsNullOrEmpty(certificate.DuplicateFor);
                    contextMenuhasDuplicateToolStripMenuItem.Enabled = false;
                    cm_contract_signed.Visible = false;
                    break;
                default:
                    cm_contract_signed.Visible = false;
                    break;
            }
        }

        void contextMenunewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.btnNewCertificate_Click(sender, e);
        }

        /// <summary>
        /// Creates a new certificate from the selected one and opens it in the editor. The checks
        /// run in order: a free reference number must exist, then unsynchronised certificates are
        /// offered for synchronisation, and choosing OK opens the sync form and stops here. The
        /// source certificate is then loaded fresh by Id instead of being taken from the list, and
        /// Format1 sources are refused.
        /// </summary>
        void contextMenutemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CheckReferenceNr())
            {
                return;
            }
            if (BeforeChangeStatus() == System.Windows.Forms.DialogResult.OK)
            {
                ((FrmMainForm)this.MdiParent).OpenSyncForm(0);
                return;
            }

            if (this.dgvCertificates.CurrentRow == null || this.dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            CertificateManager certMan = new CertificateManager();
            Certificate cert = certMan.findModelById((int)this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);

            if (cert.CertificateFormatType.Equals(CertificateFormat.Format1))
            {
                ErrorMessage.Show("Предупреждение", "Сертификат на основании которого делается шаблон имеет Формат №1, это устаревший формат, на его основе нельзя сделать шаблон.");
                return;
            }

            // GetNewModelByTemplate builds the new model from the certificate with that Id and the
            // issuing country from the application settings. Null means no model was built, and
            // nothing opens.
            Certificate currentCertificate = currentAction.GetNewModelByTemplate((int)this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value, Program.appSettings.CountryIssued);

            if (currentCertificate == null)
            {
                return;
            }

            try
            {
                // The editor opens in NEW mode here, as for new certificates. Editing uses EDIT
                // and PREISSUEDSEARCH, and duplicates use DUPLICATE.
                FrmEditor frmEditor = new FrmEditor(CertificateFormMode.NEW, currentCertificate, this);
                InitShowEditor(frmEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("error_cant_open_editor", ex);
            }
        }

        /// <summary>
        /// Issues the selected certificate. After the sync offer, the certificate is validated, and
        /// a validation warning or error stops the issue and is shown with the certificate's Id.
        /// Otherwise ActionForm is shown for the Issued status, with its CertificateChanged event
        /// routed to OnCertificateChanged.
        /// </summary>
        void contextMenuissueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (BeforeChangeStatus() == System.Windows.Forms.DialogResult.OK)
            {
                ((FrmMainForm)this.MdiParent).OpenSyncForm(0);
                return;
            }

            if (this.dgvCertificates.CurrentRow == null || this.dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            // setModelById makes the certificate with the row's Id the action's model. The object
            // used below is that model, not the grid's bound row.
            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            Certificate currentCertificate = currentAction.getModel();

            if (currentCertificate == null)
            {
                return;
            }

            try
            {
                currentAction.ValidateBeforeIssue(currentCertificate);
            }
            catch (AppValidateWarningException warnEx)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowCertificateInvalid("message_error", warnEx.Message, currentCertificate.Id, this);
                return;
            }
            catch (AppValidateException ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowCertificateInvalid("message_error", ex.Message, currentCertificate.Id, this);
                return;
            }

            ActionForm frmActionForm = new ActionForm(currentCertificate, CertificateStatus.Issued, GlobalContextService.GetCurrentUser());
            InitShowActionForm(frmActionForm);
            DialogResult dRes = frmActionForm.ShowDialog();

            // On confirmation, certificates of non-producer formats are offered for printing, and
            // then the sync event is raised for this one Id.
            if (dRes == DialogResult.OK)
            {
                if (!ExtentionCertificateFormat.IsFormatForProducer(currentCertificate.CertificateFormatType))
                {
                    PrintIssuedCertificate(currentCertificate);
                }
                OnSyncCertificate(new[] { currentCertificate.Id });
            }
        }

        /// <summary>
        /// Asks whether to print, quoting the blank number, and on Yes opens the print form modally
        /// with this form as owner. A null certificate does nothing.
        /// </summary>
        private void PrintIssuedCertificate(Certificate certificate)
        {
            if (certificate == null)
            {
                return;
            }
            // The resource text and the blank number are joined directly, so any separator has to
            // be part of the resource string.
            string message = this.localRm.GetString("warning_attantionmessage_issued") + certificate.GetBlankNo();
            DialogResult dialogResult = MessageBox.Show(message, this.localRm.GetString("message_warning"), MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.No)
            {
                return;
            }

            FrmPrintCertificate frmPrintCertificate = new FrmPrintCertificate(certificate, GlobalContextService.GetCurrentUser());
            frmPrintCertificate.Owner = this;
            frmPrintCertificate.ShowDialog();
        }

        /// <summary>
        /// Sets the selected certificate to Deleted through ActionForm. On OK the sync event is
        /// raised with the Id of the action's model.
        /// </summary>
        void contextMenucancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.dgvCertificates.CurrentRow == null || this.dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (this.currentAction.getModel() == null)
            {
                return;
            }
            ActionForm fromActionForm = new ActionForm(this.currentAction.getModel(), CertificateStatus.Deleted, GlobalContextService.GetCurrentUser());
            InitShowActionForm(fromActionForm);
            DialogResult dRes = fromActionForm.ShowDialog();
            if (dRes == DialogResult.OK)
            {
                OnSyncCertificate(new[] { currentAction.getModel().Id });
            }
        }

        /// <summary>
        /// Same flow as the cancel handler above, with the target status Corrupted.
        /// </summary>
        void contextMenucorruptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.dgvCertificates.CurrentRow == null || this.dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (this.currentAction.getModel() == null)
            {
                return;
            }
            ActionForm fromActionForm = new ActionForm(this.currentAction.getModel(), CertificateStatus.Corrupted, GlobalContextService.GetCurrentUser());
            InitShowActionForm(fromActionForm);
            DialogResult dRes = fromActionForm.ShowDialog();
            if (dRes == DialogResult.OK)
            {
                OnSyncCertificate(new[] { currentAction.getModel().Id });
            }
        }

        /// <summary>
        /// Starts a duplicate of the selected certificate. A free reference number in the
        /// workstation's ReferenceNrStart to ReferenceNrEnd range must exist first. A
        /// ReferenceNrGenerateException is shown as a warning and other AppExceptions as errors;
        /// anything else is logged and shown as a system error. The action then builds the
        /// duplicate, which opens in the editor in DUPLICATE mode.
        /// </summary>
        void contextMenuduplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try  
            {
                Arm arm = GlobalContextService.GetCurrentArm();
                if (!currentAction.IsFreeReferenceNrInRange(arm, arm.ArmSettings.GetInt("ReferenceNrStart"), arm.ArmSettings.GetInt("ReferenceNrEnd")))
                {
                    return;
                }
            }
            catch(ReferenceNrGenerateException ex)
            {
                ErrorMessage.Show("message_warning", ex.Message);
                return;
            }
            catch (AppException ex)
            {
                ErrorMessage.Show("message_error", ex.Message);
                return;
            }
            catch (Exception ex)
            {
                log.Error("error_check_free_referenceNr", ex);
                ErrorMessage.Show("message_error", "system_error");
                return;
            }

            if (this.dgvCertificates.CurrentRow == null || this.dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }
            try
            {
                Certificate currentCertificate = currentAction.CreateDuplicateCertificate((int)this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value, Program.appSettings.CountryIssued);

                if (currentCertificate == null)
                {
                    return;
                }

                FrmEditor frmDuplicateEditor = new FrmEditor(CertificateFormMode.DUPLICATE, currentCertificate, this);
                InitShowEditor(frmDuplicateEditor);
            }
            catch (AppException ex)
            {
                log.Error(ex);
                ErrorMessage.Show("message_error", ex.Message);
                return;
            }
            catch (Exception ex)
            {
                log.Error("error_certificate_duplicate_operation", ex);
                ErrorMessage.Show("message_error", "error_certificate_duplicate_operation");
                return;
            }
        }

        /// <summary>
        /// Shows the certificate that the selected one duplicates. The list is replaced by the
        /// certificates related to the selected one and the previous page is saved for
        /// btnReturnToList_Click. The pager is then set to page 1 and the original is selected in
        /// the new list. Nothing changes when the certificate names no original or no certificate
        /// has that reference number.
        /// </summary>
        void contextMenuoriginalCertificateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.dgvCertificates.CurrentRow == null || this.dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            Certificate currentCertificate = currentAction.getModel();

            if (currentCertificate == null || String.IsNullOrEmpty(currentCertificate.DuplicateFor))
            {
                return;
            }

            Certificate originalCertificate = currentManager.GetCertificateByRefNo(currentCertificate.DuplicateFor);
            if (originalCertificate == null)
            {
                return;
            }

            currentAction.GetRelatedCertificates(currentCertificate);
            
            // The page has to be saved before SelectPos is overwritten, or the return button would
            // come back to page 1.
            PrevSelectPos = currentAction.getScroller().SelectPos;
            currentAction.getScroller().SelectPos = 1;

            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
            // GoToCurrentRow runs after the rebinding, so it searches the rows of the new list.
            GoToCurrentRow(originalCertificate);

            this.btnReturnToList.Visible = true;
        }

        /// <summary>
        /// Works like the go-to-original handler in the other direction: it follows HasDuplicate to
        /// the duplicate and selects it within the related list.
        /// </summary>
        void contextMenuhasDuplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.dgvCertificates.CurrentRow == null || this.dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            Certificate currentCertificate = currentAction.getModel();

            if (currentCertificate == null || String.IsNullOrEmpty(currentCertificate.HasDuplicate))
            {
                return;
            }

            Certificate hasDuplicateCertificate = currentManager.GetCertificateByRefNo(currentCertificate.HasDuplicate);
            if (hasDuplicateCertificate == null)
            {
                return;
            }

            currentAction.GetRelatedCertificates(currentCertificate);

            PrevSelectPos = currentAction.getScroller().SelectPos;
            currentAction.getScroller().SelectPos = 1;

            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
            GoToCurrentRow(hasDuplicateCertificate);

            this.btnReturnToList.Visible = true;
        }

        /// <summary>
        /// Deletes the selected certificate through the manager. Errors are logged and shown, but
        /// the list is reloaded in either case, so the grid shows the stored state after a failed
        /// delete too.
        /// </summary>
        void contextMenudeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.dgvCertificates.CurrentRow == null || this.dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            Certificate currentCertificate = currentAction.getModel();
            if (currentCertificate == null)
            {
                return;
            }
            try
            {
                this.currentManager.DeleteCertificate(currentCertificate);
            }
            catch (AppException ex)
            {
                log.Error(ex);
                ErrorMessage.Show("message_error", ex.Message);
            }
            catch (Exception ex)
            {
                log.Error("error_certificate_delete_operation", ex);
                ErrorMessage.Show("message_error", "error_certificate_delete_operation");
            }
            this.OnCertificateChanged(this, new EventArgs());
        }

        //Кнопки панели инструментов
        private void btnNewWe_Click(object sender, EventArgs e) { }

        /// <summary>
        /// Shows a print preview of the selected certificate using the TALVAVEL1_Template_Copy.frx
        /// template. The certificate is registered as a one-element list named "Certificate" and
        /// its goods as "Item". The band "Data1" is bound to "Item", so the band repeats once per
        /// good. The modal-emulation end event is raised in finally, so it follows the start event
        /// even after an error.
        /// </summary>
        public void btnViewWe_Click(object sender, EventArgs e)
        {
            if (dgvCertificates.CurrentRow == null)
            {
                return;
            }
            if (dgvCertificates.CurrentRow.Index < 0)
            {
                return;
            }

            if (this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (this.currentAction.getModel() == null)
            {
                return;
            }

            OnEmulateModalFormStart();
            try
            {
                Certificate certificate = currentAction.getModel();
                var certificateList = new List<Certificate>() { certificate };

                // Disposed when the block is left, also when preparing or showing fails.
                using FastReport.Report fastReport = new FastReport.Report();
                fastReport.Load(Path.GetDirectoryName(Application.ExecutablePath) + "\\Templates\\TALVAVEL1_Template_Copy.frx");

                // The last argument is FastReport's maximum nesting level, the depth to which
                // nested objects of the certificate are turned into data sources.
                fastReport.RegisterData(certificateList, "Certificate", FastReport.Data.BOConverterFlags.AllowFields, 3);
                fastReport.RegisterData(certificate.Items, "Item");

                FastReport.DataBand dataBand1 = (FastReport.DataBand)fastReport.FindObject("Data1");
                dataBand1.DataSource = fastReport.GetDataSource("Item");

                var formSettings = GlobalContextService.GetCurrentUser().UserSettings.GetFormSettings("FrmPrintCertificate");
                // The offsets come from the print form's saved settings. Missing settings or a
                // missing field count as 0.
                float printLeftMargin = formSettings == null || formSettings.GetFieldValue("tbLeftMargin") == null ? 0 : float.Parse(formSettings.GetFieldValue("tbLeftMargin"));
                float printTopMargin = formSettings == null || formSettings.GetFieldValue("tbTopMargin") == null ? 0 : float.Parse(formSettings.GetFieldValue("tbTopMargin"));

                FastReport.ReportPage reportPage = (FastReport.ReportPage)fastReport.FindObject("Page1");
                // Each offset moves the page content without changing its printable size, because
                // the opposite margin shrinks by the same amount. With a saved left offset of 5,
                // LeftMargin gains 5 and RightMargin loses 5. A negative offset shifts the content
                // the other way, and top and bottom work the same way.
                reportPage.LeftMargin += printLeftMargin;
                reportPage.RightMargin += -1f * printLeftMargin;
                reportPage.TopMargin += printTopMargin;
                reportPage.BottomMargin += -1f * printTopMargin;
                fastReport.Prepare();
                fastReport.ShowPrepared();
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("error_cant_preview", ex);
            }
            finally
            {
                OnEmulateModalFormEnd();
            }
        }

        /// <summary>
        /// Any mouse press on a data row, including a right-click, selects that row and moves the
        /// current cell to it. CurrentCellChanged therefore sets the model before the context menu
        /// opens. Presses on the header row, which has index -1, are ignored.
        /// </summary>
        private void dgvCertificates_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            this.dgvCertificates.Rows[e.RowIndex].Selected = true;
            this.dgvCertificates.CurrentCell = dgvCertificates[this.firstVisibleColumn, e.RowIndex];
        }

        /// <summary>
        /// Opens the selected certificate in the editor when it may be changed: Projected ones in
        /// EDIT mode, and Preissued ones past their ValidTill in PREISSUEDSEARCH mode. Other
        /// statuses, and a preissued certificate not yet past ValidTill, do nothing. A free
        /// reference number is required before any of this.
        /// </summary>
        public void btnEditWe_Click(object sender, EventArgs e)
        {
            if (!CheckReferenceNr())
            {
                return;
            }

            if (this.dgvCertificates.CurrentRow == null)
            {
                return;
            }
            if (this.dgvCertificates.CurrentRow.Index < 0)
            {
                return;
            }
            if (this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (this.currentAction.getModel() == null)
            {
                return;
            }

            if (this.currentAction.getModel().CertificateStatus.Equals(CertificateStatus.Projected))
            {
                try
                {
                    FrmEditor frmEditor = new FrmEditor(CertificateFormMode.EDIT, this.currentAction.getModel(), this);
                    InitShowEditor(frmEditor);
                }
                catch (Exception ex)
                {
                    JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("error_cant_open_editor", ex);
                }
            }
            else if (this.currentAction.getModel().CertificateStatus.Equals(CertificateStatus.Preissued))
            {
                if (DateTime.Now.CompareTo(this.currentAction.getModel().ValidTill) > 0)
                {
                    try
                    {
                        FrmEditor frmEditor = new FrmEditor(CertificateFormMode.PREISSUEDSEARCH, this.currentAction.getModel(), this);
                        InitShowEditor(frmEditor);
                    }
                    catch (Exception ex)
                    {
                        JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("error_cant_open_editor", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Runs for every cell painted in the main grid. The row's status colour from
        /// ExtentionCertificateStatus is put on the style of the row's cell in the first visible
        /// column. When the first visible column has changed, the cell in the former one is reset
        /// to white. Nothing is coloured until InitColumnVisible has found a first visible column.
        /// </summary>
        private void dgvCertificates_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (String.IsNullOrEmpty(firstVisibleColumn))
            {
                return;
            }
            //Выделяет цветом статус
            this.dgvCertificates.Rows[e.RowIndex].Cells[firstVisibleColumn].Style.BackColor = ExtentionCertificateStatus.GetColor(((JalvaTor.TALVAVEL1_certificate.models.Certificate)this.dgvCertificates.Rows[e.RowIndex].DataBoundItem).CertificateStatus);
            // The cell being painted takes the colour at once (Mono does not repaint after the style change).
            if (e.ColumnIndex == this.dgvCertificates.Columns[firstVisibleColumn].Index) e.CellStyle.BackColor = this.dgvCertificates.Rows[e.RowIndex].Cells[firstVisibleColumn].Style.BackColor;

            if (String.IsNullOrEmpty(prevVisibleColumn) || prevVisibleColumn.Equals(firstVisibleColumn))
            {
                return;
            }
            this.dgvCertificates.Rows[e.RowIndex].Cells[prevVisibleColumn].Style.BackColor = Color.White;
        }

        /// <summary>
        /// Sorts the list by the clicked column's field through the action and rebinds the grid.
        /// The header glyph then shows the action's direction for that field: ascending when the
        /// field has no sort entry or isAsc is true, descending otherwise.
        /// </summary>
        private void dgvCertificates_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var dgvColumn = dgvCertificates.Columns[e.ColumnIndex];

            // The sort field is the column's Tag when it holds a non-empty string, else its
            // DataPropertyName. ColumnFormat sorts by "CertificateFormat", ColumnSender by
            // "Sender", and a column with neither is not sorted.
            string columnName = dgvColumn.Tag != null && !String.IsNullOrEmpty((string)dgvColumn.Tag) ? (string)dgvColumn.Tag : dgvColumn.DataPropertyName;
            if (String.IsNullOrEmpty(columnName))
            {
                return;
            }

            this.currentAction.sort(columnName);
            this.RefreshGrid();
            dgvColumn.HeaderCell.SortGlyphDirection = currentAction.getSortField(columnName) == null || currentAction.getSortField(columnName).isAsc() ? System.Windows.Forms.SortOrder.Ascending : System.Windows.Forms.SortOrder.Descending; ;
            dgvCertificates.Refresh();
        }

        /// <summary>
        /// A double click edits the certificate when it may be edited and previews it otherwise.
        /// Because &amp;&amp; binds tighter than ||, the condition reads: Projected, or Preissued
        /// with the current time past ValidTill.
        /// </summary>
        private void dgvCertificates_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dgvCertificates.CurrentRow == null)
            {
                return;
            }

            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (this.currentAction.getModel() == null)
            {
                return;
            }

            if (currentAction.getModel().CertificateStatus == CertificateStatus.Projected ||
                (currentAction.getModel().CertificateStatus.Equals(CertificateStatus.Preissued)) &&
                DateTime.Now.CompareTo(currentAction.getModel().ValidTill) > 0)
            {
                btnEditWe_Click(sender, new EventArgs());
            }
            else
            {
                this.btnViewWe_Click(sender, new EventArgs());
            }
        }

        /// <summary>
        /// The toolbar buttons below only forward to the matching context-menu handlers, so both
        /// routes run the same checks and dialogs.
        /// </summary>
        private void btnTemplate_Click(object sender, EventArgs e)
        {
            contextMenutemplateToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnIssued_Click(object sender, EventArgs e)
        {
            contextMenuissueToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            contextMenucancelToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnCorrupt_Click(object sender, EventArgs e)
        {
            contextMenucorruptToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnDuplicate_Click(object sender, EventArgs e)
        {
            contextMenuduplicateToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            contextMenudeleteToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnGotoDuplicate_Click(object sender, EventArgs e)
        {
            contextMenuhasDuplicateToolStripMenuItem_Click(sender, new EventArgs());
        }

        private void btnGotoBase_Click(object sender, EventArgs e)
        {
            contextMenuoriginalCertificateToolStripMenuItem_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Disables the whole menu when no certificate row is current. Otherwise it sets the items
        /// for the action's selected model, which CurrentCellChanged has already updated for this
        /// row.
        /// </summary>
        private void contextMenuCertificate_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.dgvCertificates.CurrentRow == null || this.dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                contextMenuCertificate.Enabled = false;
                return;
            }
            contextMenuCertificate.Enabled = true;
            InitContextMenu(currentAction.getModel());
        }

        /// <summary>
        /// Any exception from saving the settings is caught here, and the form closes anyway.
        /// </summary>
        private void FrmCertificates_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                SaveSettings();
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Runs after every list change (see InitForm). ResetBindings(false) tells bound controls
        /// that values changed but the list's schema did not. The grid is then rebound and
        /// repainted at once, and the row counter and pager are rebuilt from the action's scroller.
        /// </summary>
        private void bsCertificates_DataSourceChanged(object sender, EventArgs e)
        {
            this.bsCertificates.ResetBindings(false);
            dgvCertificates.DataSource = bsCertificates;
            dgvCertificates.Invalidate();
            dgvCertificates.Update();
            UpdateScrollerLayer();
            UpdatePageLayer(currentAction.getScroller());
        }

        /// <summary>
        /// Rebuilds the page links in the pager row. tlpPager has fixed columns: first and previous
        /// in 0 and 1, left block 2, left separator 3, middle block 4, right separator 5, right
        /// block 6, and next and last in 7 and 8. Each block's panel is cleared and refilled, and
        /// its pager column gets an absolute width that fits its links. Nothing happens without a
        /// scroller or with a page size of 0.
        /// </summary>
        private void UpdatePageLayer(Scroller<JalvaTor.TALVAVEL1_certificate.models.Certificate> scroller)
        {
            if (scroller == null || scroller.RowCount == 0)
            {
                return;
            }

            // The strategy is built from the action's current page and page count, so the blocks
            // follow the page shown after the rebinding.
            pagerStrategy = new PagerStrategy(currentAction.getPage(), currentAction.getPageAmount(), 3, 3, 3);

            // First and previous can be clicked only when the scroller has an earlier page, and
            // next and last only when it has a later one.
            linkFirstPage.Enabled = scroller.hasPrev();
            linkPrevPage.Enabled = scroller.hasPrev();
            linkNextPage.Enabled = scroller.hasNext();
            linkLastPage.Enabled = scroller.hasNext();

            int colIndex = 0;

            //Create left block
            this.tlpLeftBlock.ColumnStyles.Clear();
            this.tlpLeftBlock.Controls.Clear();

            this.tlpLeftBlock.ColumnCount = pagerStrategy.getLeftSize();

            // Loop indexes are zero-based, so index i shows page i + 1. The current page's link is
            // created disabled with a 3D border. On page 2, for example, the link at index 1 is
            // the disabled one.
            for (int i = 0; i < pagerStrategy.getLeftSize(); i++)
            {
                this.tlpLeftBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));

                LinkLabel linkItem = null;

                int currentPage = currentAction.getPage();

                if (currentPage == i + 1)
                {
                    linkItem = CreateLinkPageNumber(i, false);
                }
                else
                {
                    linkItem = CreateLinkPageNumber(i, true);
                }

                this.tlpLeftBlock.Controls.Add(linkItem, colIndex, 0);
                colIndex++;
            }

            tlpPager.ColumnStyles[2].SizeType = SizeType.Absolute;
            // The width is 50 px per link plus 1 px per link. Three links give 153 px, and no
            // links give 0, which collapses the column.
            tlpPager.ColumnStyles[2].Width = (this.tlpLeftBlock.Controls.Count * 50) + this.tlpLeftBlock.Controls.Count;

            //create left separator
            this.tlpLeftSeparator.ColumnStyles.Clear();
            this.tlpLeftSeparator.Controls.Clear();

            // The "..." separator is added only when the strategy asks for one. Otherwise the
            // panel stays empty and its pager column gets width 0.
            if (pagerStrategy.hasLeftSeparator())
            {
                this.tlpLeftSeparator.ColumnCount = 1;
                this.tlpLeftSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
                this.tlpLeftSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
            }

            tlpPager.ColumnStyles[3].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[3].Width = (this.tlpLeftSeparator.Controls.Count * 50) + this.tlpLeftSeparator.Controls.Count;

            //create middleBlock
            this.tlpMiddleBlock.ColumnStyles.Clear();
            this.tlpMiddleBlock.Controls.Clear();

            this.tlpMiddleBlock.ColumnCount = pagerStrategy.getMiddleSize();

            colIndex = 0;
            // The middle block shows getMiddleSize() pages starting at index
            // getFirstNumberPageInMiddle(). With a first index of 4 and a size of 3, it shows
            // pages 5, 6 and 7.
            for (int i = pagerStrategy.getFirstNumberPageInMiddle(); i < pagerStrategy.getMiddleSize() + pagerStrategy.getFirstNumberPageInMiddle(); i++)
            {
                this.tlpMiddleBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));

                LinkLabel linkItem = null;

                if (currentAction.getPage() == i + 1)
                {
                    linkItem = CreateLinkPageNumber(i, false);
                }
                else
                {
                    linkItem = CreateLinkPageNumber(i, true);
                }

                this.tlpMiddleBlock.Controls.Add(linkItem, colIndex, 0);
                colIndex++;
            }
            tlpPager.ColumnStyles[4].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[4].Width = (this.tlpMiddleBlock.Controls.Count * 50) + this.tlpMiddleBlock.Controls.Count;

            //create right separator
            this.tlpRightSeparator.ColumnStyles.Clear();
            this.tlpRightSeparator.Controls.Clear();

            if (pagerStrategy.hasRightSeparator())
            {
                this.tlpRightSeparator.ColumnCount = 1;
                this.tlpRightSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
                this.tlpRightSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
            }

            tlpPager.ColumnStyles[5].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[5].Width = (this.tlpRightSeparator.Controls.Count * 50) + this.tlpRightSeparator.Controls.Count;

            //create right block
            this.tlpRightBlock.ColumnStyles.Clear();
            this.tlpRightBlock.Controls.Clear();

            this.tlpRightBlock.ColumnCount = pagerStrategy.getRightSize();
            colIndex = 0;

            // The right block runs from index getFirstNumberPageInRight() to the last page. With
            // 20 pages and a first index of 17, it shows pages 18 to 20.
            for (int i = pagerStrategy.getFirstNumberPageInRight(); i < pagerStrategy.getPageTotal(); i++)
            {
                this.tlpRightBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));

                LinkLabel linkItem = null;
                int currentPage = currentAction.getPage();

                if (currentPage == i + 1)
                {
                    linkItem = CreateLinkPageNumber(i, false);
                }
                else
                {
                    linkItem = CreateLinkPageNumber(i, true);
                }

                this.tlpRightBlock.Controls.Add(linkItem, colIndex, 0);
                colIndex++;
            }
            tlpPager.ColumnStyles[6].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[6].Width = (this.tlpRightBlock.Controls.Count * 50) + this.tlpRightBlock.Controls.Count;
        }

        /// <summary>
        /// Builds the "..." label placed between page blocks. It is disabled so it cannot be
        /// clicked and uses the same font as the page links.
        /// </summary>
        private Control CreatePageNumberSeparator()
        {
            LinkLabel linkItem = new LinkLabel();
            linkItem.Text = "...";
            linkItem.Dock = DockStyle.Fill;
            linkItem.Font = new System.Drawing.Font(linkItem.Font.FontFamily, 10, System.Drawing.FontStyle.Bold);
            linkItem.LinkColor = Color.Black;
            linkItem.TextAlign = ContentAlignment.MiddleCenter;
            linkItem.LinkBehavior = LinkBehavior.NeverUnderline;
            linkItem.Enabled = false;
            return linkItem;
        }

        /// <summary>
        /// Creates one page link from a zero-based page index. The text is the one-based number
        /// padded to three digits, so index 4 gives "005", and the Tag holds the one-based number 5
        /// for linkPageNumber_LinkClicked. The link for the current page is created disabled.
        /// </summary>
        private LinkLabel CreateLinkPageNumber(int pageNumber, bool active)
        {
            LinkLabel linkItem = new LinkLabel();
            linkItem.Text = (pageNumber + 1).ToString("000");
            linkItem.Dock = DockStyle.Fill;
            linkItem.Font = new System.Drawing.Font(linkItem.Font.FontFamily, 10, System.Drawing.FontStyle.Bold);
            linkItem.LinkColor = Color.Black;
            linkItem.TextAlign = Type.GetType("Mono.Runtime") == null ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft; // Mono clips a centred link
            linkItem.LinkBehavior = LinkBehavior.NeverUnderline;
            linkItem.Tag = pageNumber + 1;

            linkItem.LinkClicked += new LinkLabelLinkClickedEventHandler(linkPageNumber_LinkClicked);

            linkItem.Enabled = active;
            if (!active)
            {
                linkItem.BorderStyle = BorderStyle.Fixed3D;
            }
            else
            {
                linkItem.BorderStyle = BorderStyle.FixedSingle;
            }
            return linkItem;
        }

        /// <summary>
        /// Jumps to the page stored in the clicked link's Tag. The action is moved to that page and
        /// the scroller's SelectPos is set to the same number. The list is then rebound, which
        /// rebuilds the pager around the new page.
        /// </summary>
        private void linkPageNumber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (((LinkLabel)sender).Tag == null)
            {
                return;
            }

            int numberPage = (int)((LinkLabel)sender).Tag;

            currentAction.setPage(numberPage);
            currentAction.getScroller().SelectPos = numberPage;
            this.bsCertificates.Position = 0;
            this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
        }

        private void UpdateScrollerLayer()
        {
            // getFirst is zero-based, hence the + 1. With getFirst 20, getLast 30 and 45 rows in
            // total, the label reads "21 .. 30 из 45".
            this.lbPagesInfo.Text = (currentAction.getFirst() + 1) + " .. " + currentAction.getLast() + " из " + currentAction.getAllRowCount();
        }

         /// <summary>
         /// Each of the four arrow links moves the action and then keeps the scroller's SelectPos
         /// in step by hand before rebinding the list.
         /// </summary>
         private void linkFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
         {
             currentAction.first();
             currentAction.getScroller().SelectPos = 1;
             this.bsCertificates.Position = 0;
             this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
         }

         private void linkPrevPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
         {
             currentAction.prev();
             currentAction.getScroller().SelectPos -= 1;
             this.bsCertificates.Position = 0;
             this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
         }

         private void linkNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
         {
             currentAction.next();
             currentAction.getScroller().SelectPos += 1;
             this.bsCertificates.Position = 0;
             this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
         }

        private void linkLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
         {
             currentAction.last();
             // The last page number is the row count divided by the page size, rounded up: 45 rows
             // at 10 per page gives ceil(4.5) = 5.
             currentAction.getScroller().SelectPos = (int)Math.Ceiling((float)currentAction.getScroller().AllRowCount / currentAction.getScroller().RowCount);
             this.bsCertificates.Position = 0;
             this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
         }

        /// <summary>
        /// Switches the restriction to certificates issued by the current user: checked sets the
        /// "IssuedExpert" expression to the user's login, and unchecked clears it. The search is
        /// rerun and the pager returns to page 1.
        /// </summary>
        private void btnFilter_Click(object sender, EventArgs e)
        {
            if (btnFilter.Checked)
            {
                currentAction.getExpression("IssuedExpert").ExpValue = GlobalContextService.GetCurrentUser().Login;
            }
            else
            {
                currentAction.getExpression("IssuedExpert").ExpValue = null;
            }
            currentAction.find();
            currentAction.getScroller().SelectPos = 1;
            this.bsCertificates.Position = 0;
            this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
        }

        /// <summary>
        /// Leaves the related or unsynchronised list. The default search runs again and the page
        /// saved in PrevSelectPos is restored. The return button is then hidden and the
        /// unsynchronised button re-evaluated.
        /// </summary>
        private void btnReturnToList_Click(object sender, EventArgs e)
        {
            currentAction.defaultFind();
            currentAction.getScroller().SelectPos = PrevSelectPos;
            this.bsCertificates.Position = 0;
            this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
            this.btnReturnToList.Visible = false;
            this.btnUnsyncList.Visible = CertificateManager.Instance.IsExistsUnsync(currentArm);
        }

        //Функция обратного вызова
        //Функция обратного вызова формы поиска
        private void OnFindCertificates(object sender, EventArgs e)
        {
            // Called by FrmSearch through ShowSearchForm. It reruns the action's find with the
            // current expressions and then binds the result and the selected model's goods the
            // same way RefreshGrid does.
            currentAction.find();
            bsCertificates.Position = 0;
            bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
            bsCertificateItems.DataSource = currentAction.getModel()?.Items;
            dgvCertificateItem.Refresh();
        }

        /// <summary>
        /// Opens the print form for the selected certificate, after the same row and model checks
        /// as the other handlers.
        /// </summary>
        public void btnPrint_Click(object sender, EventArgs e)
        {
            if (this.dgvCertificates.CurrentRow == null)
            {
                return;
            }
            if (this.dgvCertificates.CurrentRow.Index < 0)
            {
                return;
            }

            if (this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (this.currentAction.getModel() == null)
            {
                return;
            }

            FrmPrintCertificate frmPrintCertificate = new FrmPrintCertificate(this.currentAction.getModel(), GlobalContextService.GetCurrentUser());
            frmPrintCertificate.Owner = this;
            frmPrintCertificate.ShowDialog();
        }

        #region печать
        private void toWordToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the full path of a template file in the executable's folder, or an empty string
        /// when the file does not exist. The name is appended after a backslash.
        /// </summary>
        private string checkPrintFormTemplate(string template) 
        {
            FileInfo reportTemplateFile = new FileInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\" + template);
            if (!reportTemplateFile.Exists)
            {
                return string.Empty;
            }
            
             return reportTemplateFile.FullName;
        }

        //Экспорт в PDF
        private void toPdfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Exports the selected certificate to a PDF named after its reference number, in a
            // folder the user picks. The folder dialog starts at the application base directory.
            // Export errors are logged and shown.
            if (this.dgvCertificates.CurrentRow == null)
            {
                return;
            }
            if (this.dgvCertificates.CurrentRow.Index < 0)
            {
                return;
            }

            if (this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (this.currentAction.getModel() == null)
            {
                return;
            }

            Certificate certificate = currentAction.getModel();

            //Стандартный диалог выбора папки, в которую сохраняется PDF-файл сертификата
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = AppDomain.CurrentDomain.BaseDirectory;
            folderBrowserDialog.ShowNewFolderButton = true;

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string plakatPath = folderBrowserDialog.SelectedPath;
                String fileName = plakatPath + "\\" + certificate.ReferenceNo + ".pdf";
                try
                {
                    // PrepareCertificatePrint loads and prepares the report, and it is disposed
                    // here once the export has finished.
                    var fastReport = PrepareCertificatePrint(certificate);

                    //экспорт сертификата в PDF-файл
                    FastReport.Export.Pdf.PDFExport export = new FastReport.Export.Pdf.PDFExport();
                    fastReport.Export(export, fileName);
                    fastReport.Dispose();
                }
                catch (Exception ex)
                {
                    log.Error("error_cant_export_into_pdf", ex);
                    JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.Show("message_error", "error_cant_export_into_pdf");
                }
            }
        }
        #endregion

        /// <summary>
        /// Called when the WYSIWYG editor opens: the toolbar is locked and EmulateModalFormStart is
        /// raised. OnWysiwygEditorClose reverses both steps, so the two calls must come in pairs.
        /// </summary>
        public void OnWysiwygEditorOpen(object sender, EventArgs e)
        {
            this.toolStrip1.Enabled = false;
            OnEmulateModalFormStart();
        }

        /// <summary>
        /// Tells subscribers that this form has started something that behaves as modal, such as
        /// the preview in btnViewWe_Click. EmulateModalFormEnd tells them it has finished.
        /// </summary>
        public event EmulateModalFormStartEventHandler EmulateModalFormStart;

        public virtual void OnEmulateModalFormStart()
        {
            if (EmulateModalFormStart != null)
            {
                EmulateModalFormStart(this, new EventArgs());
            }
        }

        public event EmulateModalFormEndEventHandler EmulateModalFormEnd;

        public virtual void OnEmulateModalFormEnd()
        {
            if (EmulateModalFormEnd != null)
            {
                EmulateModalFormEnd(this, new EventArgs());
            }
        }

        public void OnWysiwygEditorClose(object sender, EventArgs e)
        {
            this.toolStrip1.Enabled = true;
            OnEmulateModalFormEnd();
        }

        /// <summary>
        /// Reloads the default list and selects the first row, if there is one.
        /// </summary>
        public void OnCertificateChanged(object sender, EventArgs e)
        {
            // Subscribed to the CertificateChanged event of every editor and action form opened
            // from this form.
            GetAllCertificateList();
            GoToCurrentRow(null);
        }

        /// <summary>
        /// Hands the shared list action to the WYSIWYG editor and routes its CertificateChanged to
        /// OnCertificateChanged. The editor is then shown modally with the MDI parent as owner, and
        /// exceptions from showing it are caught and dropped.
        /// </summary>
        private void InitShowWysiwygEditor(WysiwygEditor.FrmWysiwygEditor frmEditor)
        {
            frmEditor.currentAction = currentAction;
            frmEditor.CertificateChanged += new WysiwygEditor.FrmWysiwygEditor.CertificateChangedEventHandler(OnCertificateChanged);
            try
            {
                frmEditor.ShowDialog(this.MdiParent);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Prepares an action form with this form as owner. The caller shows the dialog and acts on
        /// its result.
        /// </summary>
        private void InitShowActionForm(ActionForm frmAction)
        {
            frmAction.Owner = this;
            frmAction.CertificateChanged += new ActionForm.CertificateChangedEventHandler(OnCertificateChanged);
        }

        /// <summary>
        /// Runs the default search and shows its result, together with the goods of the selected
        /// model.
        /// </summary>
        public void GetAllCertificateList()
        {
            currentAction.defaultFind();
            RefreshGrid();
        }

        /// <summary>
        /// Checks that a free reference number remains in the configured range. Every failure
        /// returns false after a message: a missing workstation, a generation problem shown as a
        /// warning, an AppException, or any other exception. Callers use false to stop before an
        /// editor or action opens.
        /// </summary>
        private bool CheckReferenceNr()
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.Show("message_error", "error_current_armundefined");
                return false;
            }
            try
            {
                return currentAction.IsFreeReferenceNrInRange(arm, ArmSettingsHelper.ReferenceNrStart, ArmSettingsHelper.ReferenceNrEnd);
            }
            catch (ReferenceNrGenerateException ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_warning", ex.Message, ex);
                return false;
            }
            catch (AppException ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog(ex.Message, ex);
                return false;
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("error_check_free_referencenr", ex);
                return false;
            }
        }

        public event SyncCertificateEventHandler SyncCertificate;

        /// <summary>
        /// Raises SyncCertificate with the changed Ids. When there are subscribers, it then
        /// re-evaluates the unsynchronised button: with Ids, through the check overload that takes
        /// them; with an empty list, for the whole workstation.
        /// </summary>
        public virtual void OnSyncCertificate(IList<int> ids)
        {
            if (SyncCertificate != null)
            {
                SyncCertificate(this, new UnsyncEventArgs(ids));
                this.btnUnsyncList.Visible = ids.Count > 0 ? CertificateManager.Instance.IsExistsUnsync(currentArm, ids) : CertificateManager.Instance.IsExistsUnsync(currentArm);
            }
        }

        /// <summary>
        /// Loads the copy template and fills it the same way as the preview, without the print
        /// offsets, and returns it already prepared. The caller owns the returned report and must
        /// dispose it.
        /// </summary>
        public FastReport.Report PrepareCertificatePrint(Certificate certificate)
        {
            FastReport.Report fastReport = new FastReport.Report();

            var certificateList = new List<Certificate>() { certificate };

            fastReport.Load(Path.GetDirectoryName(Application.ExecutablePath) + "\\Templates\\TALVAVEL1_Template_Copy.frx");
            fastReport.RegisterData(certificateList, "Certificate", FastReport.Data.BOConverterFlags.AllowFields, 3);
            fastReport.RegisterData(certificate.Items, "Item");

            FastReport.DataBand dataBand1 = (FastReport.DataBand)fastReport.FindObject("Data1");
            dataBand1.DataSource = fastReport.GetDataSource("Item");
            fastReport.Prepare();

            return fastReport;
        }

        /// <summary>
        /// Opens an editor modally over the MDI parent. The editor gets this form's list action,
        /// and its CertificateChanged event triggers OnCertificateChanged. Exceptions thrown while
        /// the dialog is shown are written only to the console.
        /// </summary>
        private void InitShowEditor(FrmEditor frmEditor)
        {
            frmEditor.currentAction = currentAction;
            frmEditor.CertificateChanged += new FrmEditor.CertificateChangedEventHandler(OnCertificateChanged);
            try
            {
                frmEditor.ShowDialog(this.MdiParent);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Each btnNewFormatN handler creates an empty certificate of one format and opens it in
        /// NEW mode once BeforeCreateNew passes. Errors while building the model or the editor are
        /// logged and shown. Formats 1, 2, 5 to 8, 10, 12 and 15 use GetNewModel with the format;
        /// formats 3, 4, 9, 13 and 14 have their own factory methods.
        /// </summary>
        private void btnNewFormat1_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModel(Program.appSettings.CountryIssued, CertificateFormat.Format1), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void btnNewFormat2_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModel(Program.appSettings.CountryIssued, CertificateFormat.Format2), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void btnNewFormat3_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                // Format3 is built by its own factory method instead of GetNewModel.
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModelFormat3(Program.appSettings.CountryIssued), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        /// <summary>
        /// The cm_new_formatN menu items only forward to the matching toolbar handlers.
        /// </summary>
        private void cm_new_format1_Click(object sender, EventArgs e)
        {
            btnNewFormat1_Click(sender, e);
        }

        private void cm_new_format2_Click(object sender, EventArgs e)
        {
            btnNewFormat2_Click(sender, e);
        }

        private void cm_new_format3_Click(object sender, EventArgs e)
        {
            btnNewFormat3_Click(sender, e);
        }

        /// <summary>
        /// Preissues the selected certificate. Only producer formats qualify, and any other format
        /// returns without a message. After validation passes, ActionForm is shown for the
        /// Preissued status. On OK, printing is offered and the sync event is raised.
        /// </summary>
        private void cm_preissue_Click(object sender, EventArgs e)
        {
            if (this.dgvCertificates.CurrentRow == null || this.dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            Certificate currentCertificate = currentAction.getModel();

            if (currentCertificate == null || !ExtentionCertificateFormat.IsFormatForProducer(currentCertificate.CertificateFormatType))
            {
                return;
            }

            try
            {
                currentAction.ValidateBeforePreissue(currentCertificate);
            }
            catch (AppValidateWarningException warnEx)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowCertificateInvalid("message_error", warnEx.Message, currentCertificate.Id, this);
                return;
            }
            catch (AppValidateException ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowCertificateInvalid("message_error", ex.Message, currentCertificate.Id, this);
                return;
            }

            ActionForm actionForm = new ActionForm(currentCertificate, CertificateStatus.Preissued, GlobalContextService.GetCurrentUser());
            InitShowActionForm(actionForm);

            DialogResult dRes = actionForm.ShowDialog();
            if (dRes == DialogResult.OK)
            {
                PrintIssuedCertificate(currentCertificate);
                OnSyncCertificate(new[] { currentCertificate.Id });
            }
        }

        /// <summary>
        /// Public entry that opens a certificate in the editor by its Id, with the same status
        /// rules as btnEditWe_Click. It uses the editor constructor with the extra true argument.
        /// </summary>
        public void EditInvalidCertificate(int id)
        {
            if (!CheckReferenceNr())
            {
                return;
            }
            currentAction.setModelById(id);
            if (currentAction.getModel() == null)
            {
                return;
            }

            if (currentAction.getModel().CertificateStatus.Equals(CertificateStatus.Projected))
            {
                try
                {
                    FrmEditor frmEditor = new FrmEditor(CertificateFormMode.EDIT, this.currentAction.getModel(), this, true);
                    InitShowEditor(frmEditor);
                }
                catch (Exception ex)
                {
                    JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("error_cant_open_editor", ex);
                }
            }
            else if (currentAction.getModel().CertificateStatus.Equals(CertificateStatus.Preissued))
            {
                if (DateTime.Now.CompareTo(currentAction.getModel().ValidTill) > 0)
                {
                    try
                    {
                        FrmEditor frmEditor = new FrmEditor(CertificateFormMode.PREISSUEDSEARCH, this.currentAction.getModel(), this, true);
                        InitShowEditor(frmEditor);
                    }
                    catch (Exception ex)
                    {
                        JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("error_cant_open_editor", ex);
                    }
                }
            }
        }

        private void btnPreissued_Click(object sender, EventArgs e)
        {
            cm_preissue_Click(this, new EventArgs());
        }

        /// <summary>
        /// Switches the contract-signed mark of the selected certificate after a confirmation whose
        /// text depends on its current state. A signed certificate gets the cancel text, an
        /// unsigned one the accept text. On Yes the action stores the change and the sync event is
        /// raised. The list is then reloaded, which selects the first row.
        /// </summary>
        private void cm_contract_signed_Click(object sender, EventArgs e)
        {
            if (this.dgvCertificates.CurrentRow == null || this.dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            this.currentAction.setModelById(this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            int certificateIndex = this.dgvCertificates.SelectedRows[0].Index;
            Certificate certificate = currentAction.getModel();
            if (certificate == null)
            {
                return;
            }

            DialogResult dRes = MessageBox.Show(this, certificate.IsContractSigned ? localRm.GetString("contractSigned_cancel") : localRm.GetString("contractSigned_accept"), localRm.GetString("message_warning"), MessageBoxButtons.YesNo);

            if (dRes == DialogResult.No)
            {
                return;
            }
            else if (dRes == DialogResult.Yes)
            {
                currentAction.SetContractSigned(certificate);
                OnSyncCertificate(new[] { certificate.Id });
            }
            
            OnCertificateChanged(this, new EventArgs());
        }

        private void btnNewFormat4_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModelFormat4(Program.appSettings.CountryIssued), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void cm_new_format4_Click(object sender, EventArgs e)
        {
            btnNewFormat4_Click(sender, e);
        }

        private void btnNewFormat5_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModel(Program.appSettings.CountryIssued, CertificateFormat.Format5), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void cm_new_format5_Click(object sender, EventArgs e)
        {
            btnNewFormat5_Click(this, new EventArgs());
        }

        private void btnNewFormat6_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModel(Program.appSettings.CountryIssued, CertificateFormat.Format6), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void btnNewFormat7_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModel(Program.appSettings.CountryIssued, CertificateFormat.Format7), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void cm_new_format6_Click(object sender, EventArgs e)
        {
            btnNewFormat6_Click(this, new EventArgs());
        }

        private void cm_new_format7_Click(object sender, EventArgs e)
        {
            btnNewFormat7_Click(this, new EventArgs());
        }

        private void btnNewFormat8_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModel(Program.appSettings.CountryIssued, CertificateFormat.Format8), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void btnNewFormat9_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModelFormat9(Program.appSettings.CountryIssued), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void btnNewFormat10_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModel(Program.appSettings.CountryIssued, CertificateFormat.Format10), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void cm_new_format10_Click(object sender, EventArgs e)
        {
            btnNewFormat10_Click(this, new EventArgs());
        }

        private void cm_new_format8_Click(object sender, EventArgs e)
        {
            btnNewFormat8_Click(this, new EventArgs());
        }

        private void cm_new_format9_Click(object sender, EventArgs e)
        {
            btnNewFormat9_Click(this, new EventArgs());
        }

        private void btnNewFormat12_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModel(Program.appSettings.CountryIssued, CertificateFormat.Format12), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void btnNewFormat13_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModelFormat13(Program.appSettings.CountryIssued), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void cm_new_format12_Click(object sender, EventArgs e)
        {
            btnNewFormat12_Click(this, new EventArgs());
        }

        private void cm_new_format13_Click(object sender, EventArgs e)
        {
            btnNewFormat13_Click(this, new EventArgs());
        }

        /// <summary>
        /// Exports the search result to an .xls file built from the CertificateSearchResult.xls
        /// template. Row 6 of the template is a styled model row, and its styles are captured
        /// before the first certificate overwrites it. Header cells and filter lines are filled at
        /// their template positions first. They then move down together with rows 8 to 22 to make
        /// room for the certificate rows.
        /// </summary>
        private void mi_listToExcel_Click(object sender, EventArgs e)
        {
            IList<Certificate> certificates = currentAction.GetListForExcel();
            // GetAllCount gives the total number of certificates and the list's count gives the
            // number found; both are printed in the header block.
            SearchResult searchResult = new SearchResult(currentAction.GetExpressions(), CertificateManager.Instance.GetAllCount(), certificates.Count);
            JalvaTor.TALVAVEL1_certificate.util.GlobalResourceManager manager = new JalvaTor.TALVAVEL1_certificate.util.GlobalResourceManager(new CultureInfo(Program.appSettings.Culture));

            // The template is opened read-only and stays open until the workbook has been written.
            // The filled workbook is written to the file chosen in the save dialog.
            using (FileStream stream = new FileStream(Path.GetDirectoryName(Application.ExecutablePath) + "\\Templates\\CertificateSearchResult.xls", FileMode.Open, FileAccess.Read))
            {
                try
                {
                    IWorkbook workbook = new HSSFWorkbook(stream, true);
                    var sheet = workbook.GetSheet("Sheet1");

                    var tmpRow = sheet.GetRow(6);

                    // Styles of cells 1 to 9 of the model row, one for each output column in the
                    // order the columns are written below.
                    var styles = new List<ICellStyle>()
                        {
                            tmpRow.GetCell(1).CellStyle,
                            tmpRow.GetCell(2).CellStyle,
                            tmpRow.GetCell(3).CellStyle,
                            tmpRow.GetCell(4).CellStyle,
                            tmpRow.GetCell(5).CellStyle,
                            tmpRow.GetCell(6).CellStyle,
                            tmpRow.GetCell(7).CellStyle,
                            tmpRow.GetCell(8).CellStyle,
                            tmpRow.GetCell(9).CellStyle
                        };

                    Arm arm = GlobalContextService.GetCurrentArm();

                    // A non-empty BelmevelInfo workstation setting takes precedence over the chamber
                    // title.
                    sheet.GetRow(0).GetCell(1).SetCellValue(string.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo")) ? arm.Belmevel.Title : arm.ArmSettings.GetString("BelmevelInfo"));
                    // The workstation's Idx and today's date in dd.MM.yyyy format go into row 2.
                    sheet.GetRow(2).GetCell(2).SetCellValue(arm.Idx);
                    sheet.GetRow(2).GetCell(7).SetCellValue(DateTime.Now.ToString("dd.MM.yyyy"));

                    sheet.GetRow(8).GetCell(2).SetCellValue(searchResult.TotalCount);
                    sheet.GetRow(9).GetCell(2).SetCellValue(searchResult.ResultCount);

                    // Builds the period text from the search bounds. With both bounds it reads "…
                    // с A по B". With only the start it reads "… с A", with only the end
                    // "… по B". With neither it is the label followed by a space.
                    string issuedPeriod = "Период выдачи" + (searchResult.IssuedFrom.HasValue ? " с " + searchResult.IssuedFrom.Value.ToString("dd.MM.yyyy") : "") + " " + (searchResult.IssuedTo.HasValue ? " по " + searchResult.IssuedTo.Value.ToString("dd.MM.yyyy") : "");

                    sheet.GetRow(12).GetCell(1).SetCellValue(issuedPeriod);
                    sheet.GetRow(13).GetCell(1).SetCellValue("Номер сертификата: " + searchResult.ReferenceNo);
                    sheet.GetRow(14).GetCell(1).SetCellValue("Номер бланка: " + searchResult.BlankNo);
                    sheet.GetRow(15).GetCell(1).SetCellValue("Отправитель/Экспортер: " + searchResult.Sender);
                    sheet.GetRow(16).GetCell(1).SetCellValue("Получатель/Импортер: " + searchResult.Recipient);

                    CertificateStatus certStatus = ExtentionCertificateStatus.GetStatusByValue(searchResult.CertStatus);
                    // The status line stays empty when the search covered all statuses. Otherwise
                    // the status's description key is translated by the resource manager in the
                    // application culture.
                    sheet.GetRow(17).GetCell(1).SetCellValue("Статус сертификата: " + (searchResult.CertStatus == (int)CertificateStatus.ALL ? "" : manager.GetString(ExtentionCertificateStatus.GetDescription(certStatus))));
                    sheet.GetRow(18).GetCell(1).SetCellValue("Эксперт: " + searchResult.Expert);
                    // Contract line: no value means the filter was not used, 0 means certificates
                    // without a contract, and any other value means with a contract.
                    if (searchResult.ContractExist.HasValue)
                    {
                        if (searchResult.ContractExist == 0 && searchResult.ContractExist.HasValue)
                        {
                            sheet.GetRow(19).GetCell(1).SetCellValue("Контракт: Не имеет контракт");
                        }
                        else
                        {
                            sheet.GetRow(19).GetCell(1).SetCellValue("Контракт: Имеет контракт");
                        }
                    }
                    else
                    {
                        sheet.GetRow(19).GetCell(1).SetCellValue("Контракт: Не учитывать");
                    }
                    String product = "Продукция: ";
                    // Product titles are joined with ", ". With no list, or an empty one, the
                    // label stands alone.
                    if (searchResult.Products != null && searchResult.Products.Count > 0)
                    {
                        product += String.Join(", ", searchResult.Products.ToArray());
                    }
                    sheet.GetRow(20).GetCell(1).SetCellValue(product);

                    sheet.GetRow(21).GetCell(1).SetCellValue("Для служебных отметок: " + searchResult.SupportInfo);
                    sheet.GetRow(22).GetCell(1).SetCellValue("Критерий происхождения товара: " + searchResult.Criteria);

                    // ShiftRows moves rows 8 to 22 down by the certificate count minus 1, so the
                    // certificates fill rows from 6 without overwriting the summary. With 3
                    // certificates the summary moves to rows 10 to 24 and the certificates take
                    // rows 6, 7 and 8. With none, nothing is moved and no rows are written.
                    if (certificates.Count > 0)
                    {
                        sheet.ShiftRows(8, 22, certificates.Count - 1);
                    }


                    for (int i = 0; i < certificates.Count; i++)
                    {
                        // CreateRow replaces whatever row is at that index, which is why the model
                        // row's styles were read first.
                        var newRow = sheet.CreateRow(i + 6);

                        var newCell = newRow.CreateCell(1);
                        newCell.SetCellValue(certificates[i].ReferenceNo);
                        newCell.CellStyle = styles[0];
                        newCell = newRow.CreateCell(2);
                        // The blank number is written through GetBlankNo rather than the raw
                        // BlankNo property.
                        newCell.SetCellValue(certificates[i].GetBlankNo());
                        newCell.CellStyle = styles[1];
                        newCell = newRow.CreateCell(3);
                        newCell.SetCellValue(certificates[i].IssuedCert);
                        newCell.CellStyle = styles[2];
                        newCell = newRow.CreateCell(4);
                        newCell.SetCellValue(certificates[i].Sender);
                        newCell.CellStyle = styles[3];
                        newCell = newRow.CreateCell(5);
                        newCell.SetCellValue(certificates[i].Recipient);
                        newCell.CellStyle = styles[4];
                        newCell = newRow.CreateCell(6);
                        newCell.SetCellValue(certificates[i].Expert);
                        newCell.CellStyle = styles[5];
                        newCell = newRow.CreateCell(7);
                        newCell.SetCellValue(certificates[i].CertificateStatusStr);
                        newCell.CellStyle = styles[6];
                        newCell = newRow.CreateCell(8);
                        newCell.SetCellValue(certificates[i].ValidTillCert);
                        newCell.CellStyle = styles[7];
                        newCell = newRow.CreateCell(9);
                        newCell.SetCellValue(certificates[i].CertificateFormatDesc);
                        newCell.CellStyle = styles[8];

                    }

                    // A "download" folder under the application base directory is created if it is
                    // missing, and it is offered as the save location with a default file name.
                    DirectoryInfo downloadDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "download");
                    if (!downloadDir.Exists)
                    {
                        downloadDir.Create();
                    }

                    SaveFileDialog saveFile = new SaveFileDialog()
                    {
                        Title = "Сохранение результатов поиска",
                        InitialDirectory = downloadDir.FullName,
                        FileName = "Результаты поиска.xls",
                        Filter = "XLS|*.xls",
                        DefaultExt = "xls"
                    };
                    // Cancelling the dialog writes no file. FileMode.Create replaces an existing
                    // file of the same name.
                    if (saveFile.ShowDialog() == DialogResult.OK)
                    {
                        using (FileStream fs = new FileStream(saveFile.FileName, FileMode.Create, FileAccess.Write))
                        {
                            workbook.Write(fs);
                            fs.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("Ошибка при формировании Excel", ex);
                }
            }
        }

        private void btnNewFormat14_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModelFormat14(Program.appSettings.CountryIssued), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void btnNewFormat15_Click(object sender, EventArgs e)
        {
            if (!BeforeCreateNew())
            {
                return;
            }
            try
            {
                FrmEditor frmCreateEditor = new FrmEditor(CertificateFormMode.NEW, currentAction.GetNewModel(Program.appSettings.CountryIssued, CertificateFormat.Format15), this);
                InitShowEditor(frmCreateEditor);
            }
            catch (Exception ex)
            {
                JalvaTor.TALVAVEL1_certificate.Forms.messages.ErrorMessage.ShowAndLog("message_error", ex);
            }
        }

        private void cm_new_format14_Click(object sender, EventArgs e)
        {
            btnNewFormat14_Click(sender, e);
        }

        private void cm_new_format15_Click(object sender, EventArgs e)
        {
            btnNewFormat15_Click(sender, e);
        }

        /// <summary>
        /// Replaces the list with the certificates not yet synchronised and shows the return
        /// button. btnReturnToList_Click goes back to the default list from there.
        /// </summary>
        private void btnUnsyncList_Click(object sender, EventArgs e)
        {
            currentAction.UnsyncCertificates();
            this.bsCertificates.Position = 0;
            this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
            bsCertificateItems.DataSource = currentAction.getModel()?.Items;
            dgvCertificateItem.Refresh();
            this.btnReturnToList.Visible = true;
        }

        /// <summary>
        /// Offers synchronisation when the workstation has unsynchronised certificates, quoting
        /// their count. It returns the user's answer, or None when there is nothing to synchronise,
        /// and callers treat OK as "open the sync form and stop". The unsynchronised button is
        /// updated on the way.
        /// </summary>
        private DialogResult BeforeChangeStatus()
        {
            bool existsUnsync = CertificateManager.Instance.IsExistsUnsync(currentArm);
            btnUnsyncList.Visible = existsUnsync;
            if (existsUnsync)
            {
                    return ErrorMessage.ShowSyncWarning("Существуют несинхронизированные сертификаты " + CertificateManager.Instance.GetUnsyncCount(currentArm) + " шт.", "Синхронизировать");
            }

            return DialogResult.None;
        }

        /// <summary>
        /// Check before creating a certificate: a free reference number must exist. If the user
        /// then chooses to synchronise first, the sync form opens and creation is cancelled.
        /// </summary>
        private bool BeforeCreateNew()
        {
            if (!CheckReferenceNr())
            {
                return false;
            }

            if (BeforeChangeStatus() == System.Windows.Forms.DialogResult.OK)
            {
                ((FrmMainForm)this.MdiParent).OpenSyncForm(0);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check-box column whose cells are always drawn as disabled. The main grid uses it for the
        /// contract-signed column.
        /// </summary>
        public class DataGridViewDisableCheckBoxColumn : DataGridViewCheckBoxColumn
        {
            public DataGridViewDisableCheckBoxColumn()
                : base()
            {
                // The grid creates every cell of this column by cloning this template.
                this.CellTemplate = new DataGridViewDisableCheckBoxCell();
            }
        }

        /// <summary>
        /// Check-box cell that paints a disabled-looking box instead of the normal one.
        /// </summary>
        public class DataGridViewDisableCheckBoxCell : DataGridViewCheckBoxCell
        {
            private bool enabledValue;
            public bool Enabled
            {
                get { return enabledValue; }
                set { enabledValue = value; }
            }

            /// <summary>
            /// The grid copies cells from the column's template with Clone, so the override carries
            /// the Enabled value into each copy.
            /// </summary>
            public override object Clone()
            {
                DataGridViewDisableCheckBoxCell cell =
                    (DataGridViewDisableCheckBoxCell)base.Clone();
                cell.Enabled = this.Enabled;
                return cell;
            }

            public DataGridViewDisableCheckBoxCell()
                : base() { }

            /// <summary>
            /// Paints the background and border itself, then a check box near the cell centre. The
            /// box is checked only when the value is the bool true; false, null or any other value
            /// gives an unchecked box.
            /// </summary>
            protected override void Paint(Graphics graphics,
                                          Rectangle clipBounds,
                                          Rectangle cellBounds,
                                          int rowIndex,
                                          DataGridViewElementStates elementState,
                                          object value,
                                          object formattedValue,
                                          string errorText,
                                          DataGridViewCellStyle cellStyle,
                                          DataGridViewAdvancedBorderStyle advancedBorderStyle,
                                          DataGridViewPaintParts paintParts)
            {
                SolidBrush cellBackground =
                    new SolidBrush(cellStyle.BackColor);
                graphics.FillRectangle(cellBackground, cellBounds);
                cellBackground.Dispose();

                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);


                Rectangle border = cellBounds;
                Rectangle borderWidths = this.BorderWidths(advancedBorderStyle);
                border.X += borderWidths.X;
                border.Y += borderWidths.Y;
                border.Height -= borderWidths.Height;
                border.Width -= borderWidths.Width;

                Point cellLocation =
                new Point(cellBounds.X + cellBounds.Width / 2 - 7, cellBounds.Y + cellBounds.Height / 2 - 7);
                if (value is bool && (bool)value)
                {
                    CheckBoxRenderer.DrawCheckBox(graphics, cellLocation, System.Windows.Forms.VisualStyles.CheckBoxState.CheckedDisabled);
                }
                else
                {
                    CheckBoxRenderer.DrawCheckBox(graphics, cellLocation, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
                }
            }
        }

        /// <summary>
        /// Delegate of the SyncCertificate event. Its UnsyncEventArgs carries the Ids of the
        /// changed certificates.
        /// </summary>
        public delegate void SyncCertificateEventHandler(object sender, UnsyncEventArgs e);

        public delegate void EmulateModalFormStartEventHandler(object sender, EventArgs e);
        public delegate void EmulateModalFormEndEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Entry of the column list: the column's grid name, its header text and whether it is
        /// visible.
        /// </summary>
        public class _ColumnVisible
        {
            private string columnName;
            private string columnDisplayName;
            private bool visible;

            public string ColumnName
            {
                get { return columnName; }
                set { columnName = value; }
            }

            public string ColumnDisplayName
            {
                get { return columnDisplayName; }
                set { columnDisplayName = value; }
            }

            public bool Visible
            {
                get { return visible; }
                set { visible = value; }
            }

            public _ColumnVisible(string columnName, string columnDisplayName, bool visible)
            {
                this.columnName = columnName;
                this.columnDisplayName = columnDisplayName;
                this.visible = visible;
            }

        }

        /// <summary>
        /// Gives access to the column list: GetMinVisibleColumnIndex reads it, and the column
        /// dialog can reach it through this form. A list assigned here takes effect at the next
        /// RefreshMainGrid.
        /// </summary>
        public IList<_ColumnVisible> MainGridColumnVisible
        {
            get { return mainGridColumnVisible; }
            set { mainGridColumnVisible = value; }
        }

        /// <summary>
        /// Snapshot of the search conditions for the Excel header, read from the action's
        /// expressions. A key that is missing, or holds a value of another type, leaves the
        /// property null, or 0 for CertStatus.
        /// </summary>
        public class SearchResult
        {
            public String ReferenceNo
            {
                get;
                set;
            }

            public Int32? BlankNo
            {
                get;
                set;
            }

            public long TotalCount
            {
                get;
                set;
            }

            public long ResultCount
            {
                get;
                set;
            }

            public DateTime? IssuedFrom
            {
                get;
                set;
            }

            public DateTime? IssuedTo
            {
                get;
                set;
            }

            public String Sender
            {
                get;
                set;
            }

            public String Recipient
            {
                get;
                set;
            }

            public IList<String> Products
            {
                get;
                set;
            }

            public String Expert
            {
                get;
                set;
            }

            public int CertStatus
            {
                get;
                set;
            }

            public int? ContractExist
            {
                get;
                set;
            }

            public String SupportInfo
            {
                get;
                set;
            }

            public String Criteria
            {
                get;
                set;
            }

            public SearchResult(IDictionary<String, Expression> expressions, long totalCount, long resultCount)
            {
                this.TotalCount = totalCount;
                this.ResultCount = resultCount;

                if (expressions.ContainsKey("BlankNo"))
                {
                    // Each value is converted with as, so a value of the wrong type gives null
                    // instead of an exception. A "BlankNo" expression holding the string "12", for
                    // example, gives BlankNo null.
                    this.BlankNo = expressions["BlankNo"].ExpValue as int?;
                }
                if (expressions.ContainsKey("ReferenceNo"))
                {
                    this.ReferenceNo = expressions["ReferenceNo"].ExpValue as String;
                }
                if (expressions.ContainsKey("IssuedFrom"))
                {
                    this.IssuedFrom = expressions["IssuedFrom"].ExpValue as DateTime?;
                }
                if (expressions.ContainsKey("IssuedTo"))
                {
                    this.IssuedTo = expressions["IssuedTo"].ExpValue as DateTime?;
                }
                if (expressions.ContainsKey("Sender"))
                {
                    this.Sender = expressions["Sender"].ExpValue as string;
                }
                if (expressions.ContainsKey("Recipient"))
                {
                    this.Recipient = expressions["Recipient"].ExpValue as string;
                }
                if (expressions.ContainsKey("Expert"))
                {
                    // The expert filter is read from the "Expert" key that FrmSearch writes.
                    this.Expert = expressions["Expert"].ExpValue as string;
                }
                if (expressions.ContainsKey("Status"))
                {
                    // A boxed int is unboxed, and any other value gives 0.
                    this.CertStatus = expressions["Status"].ExpValue is int ? (int)expressions["Status"].ExpValue : 0;
                }
                if (expressions.ContainsKey("CertificateItem.Title"))
                {
                    // The value must be an IList<string>; any other type gives null, and the
                    // export then prints the product label alone.
                    this.Products = expressions["CertificateItem.Title"].ExpValue as IList<string>;
                }
                if (expressions.ContainsKey("SupportInfo"))
                {
                    this.SupportInfo = expressions["SupportInfo"].ExpValue as string;
                }
                if (expressions.ContainsKey("ContractExist"))
                {
                    this.ContractExist = expressions["ContractExist"].ExpValue as int?;
                }
                if (expressions.ContainsKey("CertificateItem.Criteria"))
                {
                    this.Criteria = expressions["CertificateItem.Criteria"].ExpValue as string;
                }
            }
        }

    }
}
