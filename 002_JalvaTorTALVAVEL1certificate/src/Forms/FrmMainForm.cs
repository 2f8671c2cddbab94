/*
 * Acts as the MDI shell of the certificate application. The constructor applies the configured
 * culture, builds the designer controls, then reads the current Arm and user from
 * GlobalContextService and enables each tagged menu item and navigation button according to the
 * user's permissions. Menu and button handlers either open one child form per type, finding an
 * existing child by exact type and activating it, or forward to the open certificate list form's
 * own handlers. Four BackgroundWorkers keep long work off the message loop: search data after a
 * CDB import, a progress dialog during restore, posting unsynchronized certificates, and the
 * version check. currentArm is shared state, refreshed whenever a new Icod is saved, and closing
 * the window closes the NHibernate session and then requests an archive.
 */
using System;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Resources;
using System.Globalization;
using log4net;
using Ascend.Windows.Forms;
using Ionic.Zip;

using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util;
using JalvaTor.Framework.security;

using JalvaTor.TALVAVEL1_certificate.util.helper;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using JalvaTor.TALVAVEL1_certificate.Forms.admin;
using JalvaTor.TALVAVEL1_certificate.Forms.admin.synchronization;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using JalvaTor.TALVAVEL1_certificate.Forms.reference;

using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.util.exception;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms.WysiwygEditor;

namespace JalvaTor.TALVAVEL1_certificate.Forms
{
    public class FrmMainForm : Form
    {
        /// <summary>
        /// Shared by every instance; only the permission refresh after a new Icod and the version
        /// check write to it directly, and the other paths report through ErrorMessage.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(typeof(FrmMainForm));

        /// <summary>
        /// Holds this form's warning and error texts. It is created only after InitializeComponent,
        /// so handlers that read strings from it assume the constructor has finished.
        /// </summary>
        private ResourceManager localRm;
        /// <summary>
        /// Set by InitForm and again by OnSavedNewIcod. It is read by the load handler, the users
        /// form, the decrypt action, the version check and the sync worker, and the last two read
        /// it from a worker thread.
        /// </summary>
        private Arm currentArm;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem certificateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuChangePasswordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuExitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuSearchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuEditToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuPrintToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuAdminToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuUsersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuSyncToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuStatisticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuUserManualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuAboutToolStripMenuItem;
        private Ascend.Windows.Forms.NavigationPane leftNavigatePanel;
        private Ascend.Windows.Forms.NavigationPanePage navigationPanePage1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbSearch;
        private System.Windows.Forms.Label lbEdit;
        private System.Windows.Forms.Label lbPrint;
        private System.Windows.Forms.Label lbView;
        private System.Windows.Forms.Label lbList;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnList;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnView;
        private System.Windows.Forms.ToolStripMenuItem menuWindowsToolStripMenuItem;
        public System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnColumnsVisible;
        private System.Windows.Forms.Label lbColumnsVisible;
        private System.Windows.Forms.ToolStripMenuItem menuArchives;
        private System.Windows.Forms.ToolStripMenuItem menuCreateArchiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuRestoreFromArchiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuImportFromCdbToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuReferences;
        private System.Windows.Forms.ToolStripMenuItem menuSenderExporter;
        private System.Windows.Forms.ToolStripMenuItem menuRecipientImporterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuGoodsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuPackagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menuFillReferences;
        private System.Windows.Forms.ToolStripMenuItem menuFillContragentListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuFillGoodsListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuColumnsVisibleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modifyArmToolStripMenuItem;
        /// <summary>
        /// Fills search data on a worker thread after a CDB import; its argument must be a
        /// List&lt;Certificate&gt;.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.ToolStripMenuItem cleanCertificateToolStripMenuItem;
        /// <summary>
        /// Does no work of its own: its DoWork only hosts the modal progress dialog while a restore
        /// runs on the UI thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwRestoreArchive;
        private System.Windows.Forms.ToolStripMenuItem fullCleanDBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadXsdSchemeToolStripMenuItem;
        /// <summary>
        /// Posts unsynchronized certificates when the certificate list raises SyncCertificate;
        /// requests that arrive while it is busy are dropped.
        /// </summary>
        private System.ComponentModel.BackgroundWorker syncWorker;
        /// <summary>
        /// Its HelpNamespace is set in the constructor to the CHM file under the Data folder, and
        /// the user manual item opens that file.
        /// </summary>
        private System.Windows.Forms.HelpProvider helpProvider1;
        /// <summary>
        /// Started by the load handler only while idle; its result decides whether the sync form
        /// opens in mode 2.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwCheckVersion;
        private System.Windows.Forms.ToolStripMenuItem decryptFileMenuItem;

        #region Constructor

        /// <summary>
        /// The order of steps matters here. The culture is set first so that ApplyResources inside
        /// InitializeComponent loads texts for that UI culture. The controls must exist before the
        /// help path is set and before InitForm walks the menus and the navigation panel.
        /// </summary>
        public FrmMainForm()
        {
            // Only the constructing thread gets this culture. A culture name that does not exist
            // makes the CultureInfo constructor throw before any window is built.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();

            localRm = new ResourceManager(typeof(JalvaTor.TALVAVEL1_certificate.Forms.FrmMainForm));
            // Assigned after InitializeComponent, so this path replaces any value that
            // ApplyResources gave helpProvider1.
            helpProvider1.HelpNamespace = AppDomain.CurrentDomain.BaseDirectory + "Data\\gzst1.chm";
            InitForm();
        }

        /// <summary>
        /// Runs from the constructor and again from OnSavedNewIcod. Each run re-reads the Arm and
        /// the user and re-applies permissions. When either is missing it shows an error and asks
        /// the application to exit.
        /// </summary>
        private void InitForm()
        {
            currentArm = GlobalContextService.GetCurrentArm();
            if (null == currentArm)
            {
                ErrorMessage.ShowAndLog("message_error", "error_current_armundefined");
                // Application.Exit does not stop this method, so the return keeps the permission
                // walk from running without an Arm.
                Application.Exit();
                return;
            }

            UserProfile user = GlobalContextService.GetCurrentUser();
            if (null == user)
            {
                ErrorMessage.ShowAndLog("message_error", "error_current_userundefined");
                Application.Exit();
                return;
            }
            InitMainMenu(user);
            InitNavigationPanel(user);
        }

        /// <summary>
        /// Scans only the first control of each page, which here is tableLayoutPanel1, and goes one
        /// level deep. Each child with a Tag gets Enabled set from IsPermitted. For example,
        /// btnEdit is tagged "certificate_update" and is disabled for a user without that
        /// permission. The labels have no Tag and are left as they are.
        /// </summary>
        private void InitNavigationPanel(UserProfile user)
        {
            new UserProfileManager();

            // установка доступных функций
            foreach (NavigationPanePage page in leftNavigatePanel.NavigationPages)
            {
                // A page without controls is skipped, because Controls[0] would throw on an empty
                // collection.
                if (page.Controls.Count > 0)
                {
                    foreach (Control ctrl in page.Controls[0].Controls)
                    {
                        if (ctrl.Tag != null)
                        {
                            // A Tag has to be a string; a Tag of any other type makes this cast
                            // throw InvalidCastException.
                            ctrl.Enabled = user.IsPermitted((string)ctrl.Tag);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks three levels of the menu. Top-level items are the first level, their drop-down
        /// items the second, and the items under a submenu the third. For example, menuArchives has
        /// no Tag and is not touched, while its child menuCreateArchiveToolStripMenuItem, tagged
        /// "ldb_create_archive", is checked at the third level. Items without a Tag, such as exit
        /// or the XSD loader, keep their designer state.
        /// </summary>
        private void InitMainMenu(UserProfile user)
        {
            // установка доступных функций
            foreach (ToolStripMenuItem menuItem in mainMenu.Items)
            {
                if (menuItem.Tag != null)
                {
                    menuItem.Enabled = user.IsPermitted((string)menuItem.Tag);
                }
                foreach (ToolStripItem menuItem2 in menuItem.DropDownItems)
                {
                    // Separators among the drop-down items fail this test and are skipped, along
                    // with their non-existent children.
                    if (menuItem2 is ToolStripMenuItem)
                    {
                        if (menuItem2.Tag != null)
                        {
                            menuItem2.Enabled = user.IsPermitted((string)menuItem2.Tag);
                        }

                        foreach (ToolStripItem menuItem3 in ((ToolStripMenuItem)menuItem2).DropDownItems)
                        {
                            // This third level reaches the Archives, References and Fill
                            // References submenus; their items are checked only when they are menu
                            // items with a Tag.
                            if (menuItem3 is ToolStripMenuItem && (menuItem3.Tag != null))
                            {
                                menuItem3.Enabled = user.IsPermitted((string)menuItem3.Tag);
                            }
                        }
                    }
                }
            }
        }
        #endregion Constructor

        #region Main menu
        /// <summary>
        /// The list menu item and the list button share one code path.
        /// </summary>
        private void listToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnList_Click(sender, new EventArgs());
        }
        private void menuGoodsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a new instance on every click; unlike the certificate forms, this handler does
            // not look for an existing child.
            FrmProducts form = new FrmProducts(0);
            form.MdiParent = this;
            form.Show();
        }

        /// <summary>
        /// Reuses the open certificate list if there is one; otherwise it creates and wires a new
        /// list. In both cases it then opens that list's search form. A list created here is not
        /// maximized, unlike one created from the list button.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            bool isFind = IsExistChildForm(typeof(FrmCertificates));
            FrmCertificates form;
            if (isFind)
            {
                form = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
                // Guards the cast in case no matching child is found on this second lookup;
                // without it, Activate and Show would be called on null.
                if (null == form)
                {
                    return;
                }
                ActivateMdiChild(form);
            }
            else
            {
                form = new FrmCertificates();
                InitCertificateListForm(form);
            }
            form.Show();
            form.ShowSearchForm();
        }

        /// <summary>
        /// Matches children by exact runtime type, so a subclass of the requested form never
        /// matches. Returns the first match in MdiChildren order, or null when there is none.
        /// </summary>
        private Form GetMdiChildForm(Type type)
        {
            var forms = MdiChildren.ToList()
                                   .Where(x => x.GetType() == type).ToList();
            if (!forms.Any())
            {
                return null;
            }
            return forms.First();
        }

        /// <summary>
        /// Uses the same exact-type test as GetMdiChildForm, so the two agree on whether a child
        /// exists.
        /// </summary>
        private bool IsExistChildForm(Type type)
        {
            return MdiChildren.ToList().Exists(x => x.GetType() == type);
        }

        /// <summary>
        /// Runs as the Load event and is also called directly after child forms close and after a
        /// restore, so its effects can happen more than once. It opens either the settings dialog
        /// or the certificate list. Then, if the Arm's key has expired, it opens the sync form and
        /// skips the version check.
        /// </summary>
        private void FrmMainForm_Load(object sender, EventArgs e)
        {
            // The UserProfile returned by InitDefaultUserSettings, not the context user itself,
            // supplies the permission check below.
            UserProfile user = UserSettingsHelper.InitDefaultUserSettings(GlobalContextService.GetCurrentUser().UserSettings,
                                                                          GlobalContextService.GetCurrentUser());
            if (user.IsPermitted("frm_certificates"))
            {
                try
                {
                    // Without an archive path, the settings dialog opens modally, outside the MDI
                    // area, and the certificate list is not opened on this pass.
                    if (string.IsNullOrEmpty(ArmSettingsHelper.ArchiveFilePath))
                    {
                        FrmSettings form = new FrmSettings()
                        {
                            WindowState = FormWindowState.Maximized
                        };
                        form.ShowDialog(this);
                    }
                    else
                    {
                        FrmCertificates form = new FrmCertificates();
                        InitCertificateListForm(form);
                        form.WindowState = FormWindowState.Maximized;
                        form.Show();
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            // The expiry moment is first passed through DateUtil.EndOfDay. If the result is
            // earlier than now, the sync form opens in mode 1 instead of the version check.
            if (DateUtil.EndOfDay(currentArm.ArmIcod.IcodInfo.keyExpiration).CompareTo(DateTime.Now) < 0)
            {
                FrmSynchronization frmSync = new FrmSynchronization(1);
                frmSync.MdiParent = this;
                frmSync.WindowState = FormWindowState.Maximized;
                frmSync.SavedNewIcod += new FrmSynchronization.SavedNewIcodEventHandler(OnSavedNewIcod);
                // Mono: the list's queued window events run first; handled after the list shrinks behind this form,
                // they restore the grid's old size while its X window stays unmapped, and the grid is not drawn again.
                Application.DoEvents();
                frmSync.Show();
                // Returning here means the version check does not start while the key is expired.
                return;
            }
            // The IsBusy test matters because this method can run again while a check is still
            // going, and RunWorkerAsync throws InvalidOperationException on a busy worker.
            if (!bwCheckVersion.IsBusy) bwCheckVersion.RunWorkerAsync();
        }

        /// <summary>
        /// Bound in the designer to the sender/exporter item, so the contragent list opens filtered
        /// by ContragentType.Sender.
        /// </summary>
        private void menuContragents_Click(object sender, EventArgs e)
        {
            FrmContragents form = new FrmContragents(0, ContragentType.Sender);
            form.MdiParent = this;
            form.Show();
        }

        private void contragentsToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Asks first, because filling replaces the contragent reference list. On Yes it calls
        /// FillContragentList. An exception of any type ends in the localized error box instead of
        /// the success message.
        /// </summary>
        private void menuFillContragentListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this, localRm.GetString("message_warning_contragents_clean"),
                                localRm.GetString("message_warning"), MessageBoxButtons.YesNo);
            if (DialogResult.No == result)
            {
                return;
            }

            IContragentManager contragentManager = new ContragentManager();
            try
            {
                contragentManager.FillContragentList();
                ErrorMessage.Show("message_warning", "Справочник контрагентов заполнен");
            }
            catch
            {
                MessageBox.Show(this, localRm.GetString("message_error_fillcontragents"), localRm.GetString("message_error"), MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Sets both the formatting culture and the resource culture of the calling thread; worker
        /// threads keep their own culture.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            CultureInfo info = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = info;
            Thread.CurrentThread.CurrentUICulture = info;
        }

        /// <summary>
        /// Opens a new contragent list for ContragentType.Recipient on every click.
        /// </summary>
        private void menuRecipientImporterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmContragents form = new FrmContragents(0, ContragentType.Recipient);
            form.MdiParent = this;
            form.Show();
        }

        /// <summary>
        /// Opens a new FrmEcod on every click, passing 0 to its constructor.
        /// </summary>
        private void menuPackagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmEcod form = new FrmEcod(0);
            form.MdiParent = this;
            form.Show();
        }

        /// <summary>
        /// The search menu item and the search button share btnSearch_Click.
        /// </summary>
        private void menuSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnSearch_Click(sender, e);
        }

        /// <summary>
        /// Import is allowed only while the certificate table of the current Arm is empty. When the
        /// modal import dialog finishes, OnImoportFromCbdFinished refreshes the list and fills
        /// search data.
        /// </summary>
        private void menuImportFromCdbToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CertificateListAction action = new CertificateListAction();

            // проверяем пустая таблица или нет
            if (!action.IsEmptyCertificateTable(GlobalContextService.GetCurrentArm()))
            {
                ErrorMessage.Show("message_warning", "warning_databaseisnotempty");
                return;
            }
            FrmImportDataFromCdb form = new FrmImportDataFromCdb();
            form.ImoportFromCbdFinished += new FrmImportDataFromCdb.ImoportFromCbdFinishedEventHandler(OnImoportFromCbdFinished);
            form.ShowDialog();
        }

        /// <summary>
        /// Shows or reloads the certificate list first. It then passes the imported certificates to
        /// backgroundWorker, which casts its argument back to List&lt;Certificate&gt;.
        /// </summary>
        private void OnImoportFromCbdFinished(object sender, RestoreFromCbdFinishedEventArgs e)
        {
            btnList_Click(sender, new EventArgs());

            // Requires the exact runtime type List<Certificate>, so a null list or any other
            // collection type starts no worker and cannot fail the cast in DoWork.
            if ((e.Certificates != null) && (e.Certificates.GetType().Equals(typeof(List<Certificate>))))
            {
                backgroundWorker.RunWorkerAsync(e.Certificates);
            }
        }
        /// <summary>
        /// Keeps one sync form. A new form is created in mode 0 and subscribed to SavedNewIcod only
        /// once, so reusing the form does not add a second handler.
        /// </summary>
        private void menuSyncToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isFind = IsExistChildForm(typeof(FrmSynchronization));
            FrmSynchronization form;
            if (isFind)
            {
                form = (FrmSynchronization)GetMdiChildForm(typeof(FrmSynchronization));
                if (null == form)
                {
                    return;
                }
                ActivateMdiChild(form);
            }
            else
            {
                form = new FrmSynchronization(0);
                form.MdiParent = this;
                form.SavedNewIcod += new FrmSynchronization.SavedNewIcodEventHandler(OnSavedNewIcod);
            }
            form.WindowState = FormWindowState.Maximized;
            form.Show();
        }

        /// <summary>
        /// Does nothing when no certificate list is open. Otherwise it activates the list and runs
        /// its edit action, which acts on that form's own state.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            bool isFind = IsExistChildForm(typeof(FrmCertificates));
            if (!isFind)
            {
                return;
            }
            FrmCertificates form = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
            if (null == form)
            {
                return;
            }
            ActivateMdiChild(form);
            form.btnEditWe_Click(sender, new EventArgs());
        }

        private void menuEditToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnEdit_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Works like editing: with no open list nothing happens, and with one the list's view
        /// action runs.
        /// </summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            bool isFind = IsExistChildForm(typeof(FrmCertificates));
            if (!isFind)
            {
                return;
            }
            FrmCertificates form = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
            if (null == form)
            {
                return;
            }
            ActivateMdiChild(form);
            form.btnViewWe_Click(sender, new EventArgs());
        }

        private void menuViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnView_Click(sender, new EventArgs());
        }

        /// <summary>
        /// An open list is reloaded through GetAllCertificateList before it is activated, and a new
        /// list is wired through InitCertificateListForm. In both cases the list ends up maximized.
        /// </summary>
        private void btnList_Click(object sender, EventArgs e)
        {
            bool isFind = IsExistChildForm(typeof(FrmCertificates));
            FrmCertificates form;
            if (isFind)
            {
                form = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
                if (null == form)
                {
                    return;
                }
                form.GetAllCertificateList();
                ActivateMdiChild(form);
            }
            else
            {
                form = new FrmCertificates();
                InitCertificateListForm(form);
            }
            form.WindowState = FormWindowState.Maximized;
            form.Show();
        }

        private void menuExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Ends the message loop when the shell closes, whatever other top-level windows remain.
        /// </summary>
        private void FrmMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }
        /// <summary>
        /// Keeps one settings form. ItemCountChange is wired to OnReopenCertificatesForm only when
        /// the form is created, so the list is rebuilt once per change.
        /// </summary>
        private void menuSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isFind = IsExistChildForm(typeof(FrmSettings));
            FrmSettings form;
            if (isFind)
            {
                form = (FrmSettings)GetMdiChildForm(typeof(FrmSettings));
                if (null == form)
                {
                    return;
                }
                ActivateMdiChild(form);
            }
            else
            {
                form = new FrmSettings();
                form.MdiParent = this;
                form.ItemCountChange += new FrmSettings.ItemCountChangeEventHandler(OnReopenCertificatesForm);
            }
            form.WindowState = FormWindowState.Maximized;
            form.Show();
        }

        /// <summary>
        /// An existing users form is brought to the front instead of being activated through
        /// ActivateMdiChild. It keeps the Arm it was given when created, even if currentArm has
        /// changed since.
        /// </summary>
        private void menuUsersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isFind = IsExistChildForm(typeof(FrmUsers));
            FrmUsers form;
            if (isFind)
            {
                form = (FrmUsers)GetMdiChildForm(typeof(FrmUsers));
                if (null == form)
                {
                    return;
                }
                form.BringToFront();
            }
            else
            {
                form = new FrmUsers(currentArm);
                form.MdiParent = this;
            }
            form.Show();
        }

        /// <summary>
        /// Asks first, because filling replaces the goods reference list. Unlike the contragent
        /// fill, success shows no message, and any failure shows the localized error box.
        /// </summary>
        private void menuFillGoodsListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this, localRm.GetString("message_warning_goods_clean"),
                                                  localRm.GetString("message_warning"), MessageBoxButtons.YesNo);
            if (DialogResult.No == result)
            {
                return;
            }

            IGoodsManager goodsManager = new GoodsManager();
            try
            {
                goodsManager.FillGoods();
            }
            catch
            {
                MessageBox.Show(this, localRm.GetString("message_error_fillgoods"), localRm.GetString("message_error"), MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Does nothing without an open certificate list; otherwise the list's print action runs.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            bool isFind = IsExistChildForm(typeof(FrmCertificates));
            if (!isFind)
            {
                return;
            }
            FrmCertificates form = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
            if (null == form)
            {
                return;
            }
            ActivateMdiChild(form);
            form.btnPrint_Click(sender, new EventArgs());
        }

        private void menuPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnPrint_Click(sender, e);
        }

        /// <summary>
        /// Shared by the navigation button and the admin menu item, because the designer binds both
        /// to this handler. The list is opened first when needed, since the column dialog belongs
        /// to the list form.
        /// </summary>
        private void btnColumnsVisible_Click(object sender, EventArgs e)
        {
            bool isFind = IsExistChildForm(typeof(FrmCertificates));
            FrmCertificates form;
            if (isFind)
            {
                form = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
                if (null == form)
                {
                    return;
                }
                ActivateMdiChild(form);
            }
            else
            {
                form = new FrmCertificates();
                InitCertificateListForm(form);
            }
            form.WindowState = FormWindowState.Maximized;
            form.Show();

            // видимость колонок
            form.btnColumnVisible_Click(sender, e);
        }

        /// <summary>
        /// The password form gets the current user with mode 1 and runs modally, owned by this
        /// window.
        /// </summary>
        private void menuChangePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserProfile currentUser = GlobalContextService.GetCurrentUser();
            FrmUser formUser = new FrmUser(currentUser, 1);
            formUser.Owner = this;
            formUser.ShowDialog();
        }
        #endregion Main menu

        /// <summary>
        /// Raised by a certificate list that behaves like a modal window inside the MDI area. The
        /// shell is maximized and repainted, then the menu and navigation panel are locked. They
        /// stay locked until OnEmulateModalFormEnd runs.
        /// </summary>
        public void OnEmulateModalFormStart(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
            // Processes pending messages so the maximize is drawn before the controls are
            // disabled.
            Application.DoEvents();
            // и основное меню
            mainMenu.Enabled = false;
            leftNavigatePanel.Enabled = false;
        }

        /// <summary>
        /// Undoes OnEmulateModalFormStart; it enables the menu and panel as a whole, and the
        /// per-item permission states inside them are not changed.
        /// </summary>
        public void OnEmulateModalFormEnd(object sender, EventArgs e)
        {
            // разблокируем
            // основное меню
            mainMenu.Enabled = true;
            leftNavigatePanel.Enabled = true;
        }

        /// <summary>
        /// Raised by the sync and Arm-change forms after a new Icod is saved. It reloads the Arm,
        /// authenticates the current login and password again against it (passing false as the last
        /// argument), then runs InitForm to re-apply permissions. A failure is logged and leaves
        /// the old permission state in place.
        /// </summary>
        public void OnSavedNewIcod(object sender, EventArgs e)
        {
            currentArm = GlobalContextService.GetCurrentArm();

            if (null == currentArm)
            {
                log.Error("error_current_armundefined");
                // The key is shown as literal text here, not looked up in localRm.
                MessageBox.Show("error_current_armundefined", "error", MessageBoxButtons.OK);
                return;
            }
            try
            {
                Authenticator auth = Authenticator.Instance;
                auth.Authenticate(GlobalContextService.GetCurrentUser().Login,
                                  GlobalContextService.GetCurrentUser().Password,
                                  currentArm, false);
                // InitForm reads the Arm and user once more and may exit the application if either
                // has disappeared.
                InitForm();
            }
            catch (Exception ex)
            {
                log.Error("error_update_user_permissions", ex);
            }
        }

        /// <summary>
        /// Every FrmCertificates created in this class goes through here before Show, so it becomes
        /// an MDI child and its modal and sync events reach this shell.
        /// </summary>
        private void InitCertificateListForm(FrmCertificates form)
        {
            form.MdiParent = this;
            form.EmulateModalFormStart += new FrmCertificates.EmulateModalFormStartEventHandler(OnEmulateModalFormStart);
            form.EmulateModalFormEnd += new FrmCertificates.EmulateModalFormEndEventHandler(OnEmulateModalFormEnd);
            form.SyncCertificate += new FrmCertificates.SyncCertificateEventHandler(OnSyncCertificate);
        }

        #region Arm Modification
        /// <summary>
        /// Closes the children first; closing a certificate list re-runs the load handler. DoEvents
        /// then processes the queued messages before the modal Arm dialog opens, and a saved Icod
        /// comes back through OnSavedNewIcod.
        /// </summary>
        private void modifyArmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChildFormsClose();
            Application.DoEvents();
            FrmModifyArm form = new FrmModifyArm();
            form.SavedNewIcod += new FrmModifyArm.SavedNewIcodEventHandler(OnSavedNewIcod);
            form.ShowDialog();
        }

        private void ChildFormsMaximumSizeChanged()
        {
            Form[] childrenForms = MdiChildren;
            foreach (Form childForm in childrenForms)
            {
                childForm.WindowState = FormWindowState.Maximized;
                if (childForm.GetType().Equals(typeof(FrmWysiwygEditor)))
                {
                    ((FrmWysiwygEditor)childForm).ReindexPages();
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Iterates over a snapshot array, because closing a child removes it from MdiChildren.
        /// Forms opened by the load handler during the loop are not in the snapshot, so they stay
        /// open.
        /// </summary>
        private void ChildFormsClose()
        {
            Form[] childrenForms = MdiChildren;
            foreach (Form childForm in childrenForms)
            {
                childForm.Close();
                if (childForm.GetType().Equals(typeof(FrmCertificates)))
                {
                    // Each closed certificate list triggers a full load pass, which may open a new
                    // list, the settings dialog, the sync form or the version check.
                    FrmMainForm_Load(this, new EventArgs()); // открывваем окно с сертфикатами в форме настроек, если нет файла архивов
                }
            }
        }
        #endregion Arm Modification

        /// <summary>
        /// The folder dialog starts at My Computer. The chosen folder and the application type go
        /// to the ArchiveManager singleton, and both catch branches report the same error key.
        /// </summary>
        private void menuCreateArchiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    ArchiveManager archiveManager = ArchiveManager.Instance;
                    archiveManager.CreateArchive(folderBrowserDialog.SelectedPath, Program.appSettings.AppType);
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog("error_create_archive", ex);
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_create_archive", ex);
                }
            }
        }

        /// <summary>
        /// Restore is allowed only while the certificate table is empty. The restore itself runs on
        /// the UI thread, while the progress dialog runs on its own worker thread. After the
        /// restore, the load handler reopens the list over the restored data.
        /// </summary>
        private void menuRestoreFromArchiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CertificateListAction action = new CertificateListAction();

            // проверяем пустая таблица или нет
            if (!action.IsEmptyCertificateTable(GlobalContextService.GetCurrentArm()))
            {
                ErrorMessage.Show("message_warning", "warning_databaseisnotempty");
                return;
            }

            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = localRm.GetString("label_opendialog_zip_file");
            fileDialog.InitialDirectory = ArmSettingsHelper.ArchiveFilePath;
            fileDialog.CheckPathExists = true;
            fileDialog.CheckFileExists = true;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The child forms are closed without reopening the list: the load below opens
                    // it once, over the restored data.
                    foreach (Form childForm in MdiChildren)
                        childForm.Close();
                    Application.DoEvents();
                    // The resource key becomes e.Argument of bwRestoreArchive_DoWork, which uses
                    // it as the progress dialog's text.
                    bwRestoreArchive.RunWorkerAsync("label_restore_from_archive");
                    ArchiveManager archiveManager = ArchiveManager.Instance;

                    // Blocks this thread until the restore ends; only the dialog on the worker
                    // thread keeps responding in the meantime.
                    archiveManager.RestoreFromArchive(fileDialog.FileName);

                    FrmMainForm_Load(this, new EventArgs());
                    // CancelAsync only sets CancellationPending. Closing the dialog is left to
                    // FrmProgress, which was given the worker.
                    bwRestoreArchive.CancelAsync();
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog("error_restore_archive", ex);
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_restore_archive", ex);
                }
                finally
                {
                    // Repeated here so the failure paths also signal the progress form. A second
                    // call only sets the same flag again, and WorkerSupportsCancellation is true.
                    bwRestoreArchive.CancelAsync();
                }
            }
        }

        /// <summary>
        /// Keeps one statistics form. MdiParent and WindowState are set on both the new and the
        /// reused form before Show.
        /// </summary>
        private void menuStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isFind = IsExistChildForm(typeof(FrmCertificateStat));
            FrmCertificateStat form;
            if (isFind)
            {
                form = (FrmCertificateStat)GetMdiChildForm(typeof(FrmCertificateStat));
                if (null == form)
                {
                    return;
                }
                ActivateMdiChild(form);
            }
            else
            {
                form = new FrmCertificateStat();
            }
            form.MdiParent = this;
            form.WindowState = FormWindowState.Maximized;
            try
            {
                form.Show();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region backgroundWorker
        /// <summary>
        /// Lets the worker run SetEnabled on the UI thread through Invoke.
        /// </summary>
        private delegate void SetEnabledDelegate(bool enable);

        /// <summary>
        /// Runs on a worker thread. It disables search, fills the search data for the imported
        /// certificates, and reports any exception through ErrorMessage. Search is enabled again in
        /// RunWorkerCompleted, which runs because every exception is caught here.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CertificateManager certificateManager = new CertificateManager();
            // The cast cannot fail, because OnImoportFromCbdFinished starts the worker only with
            // an exact List<Certificate>.
            List<Certificate> certificates = (List<Certificate>)e.Argument;

            SetEnabledDelegate setEnabledDelegate = new SetEnabledDelegate(SetEnabled);
            // Controls may only be changed on the thread that created them; Invoke marshals the
            // call there and waits until it has run.
            Invoke(setEnabledDelegate, new Object[] { false });
            try
            {
                certificateManager.FillSearchCertificate(certificates);
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog("error_background_searchcertificate_fill", ex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_background_searchcertificate_fill", ex);
            }
        }
        /// <summary>
        /// Changes only the search button and the search menu item; all other controls keep their
        /// state.
        /// </summary>
        private void SetEnabled(bool enable)
        {
            btnSearch.Enabled = enable;
            menuSearchToolStripMenuItem.Enabled = enable;
        }
        /// <summary>
        /// Raised once DoWork returns, so search is switched back on after the fill.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetEnabledDelegate setEnabledDelegate = new SetEnabledDelegate(SetEnabled);
            Invoke(setEnabledDelegate, new Object[] { true });
        }
        #endregion backgroundWorker

        /// <summary>
        /// Asks with OK/Cancel, then deletes certificates of the current Arm with the end of today
        /// as the cutoff. Errors show the exception's message. The open list is reloaded even when
        /// the delete failed.
        /// </summary>
        private void cleanCertificateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show(localRm.GetString("label_cleandb_certificates"), localRm.GetString("message_warning"), MessageBoxButtons.OKCancel);
            if (dialogResult == DialogResult.Cancel)
            {
                return;
            }
            try
            {
                CertificateListAction action = new CertificateListAction();
                action.DeleteCertificates(GlobalContextService.GetCurrentArm(), DateUtil.EndOfDay(DateTime.Now));
            }
            catch (AppException ex)
            {
                MessageBox.Show(this, ex.Message, localRm.GetString("message_error"), MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, localRm.GetString("message_error"), MessageBoxButtons.OK);
            }

            FrmCertificates form = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
            if (null == form)
            {
                return;
            }
            form.GetAllCertificateList();
        }

        /// <summary>
        /// The worker thread stays inside ShowDialog, so the worker ends only when the progress
        /// dialog closes.
        /// </summary>
        private void bwRestoreArchive_DoWork(object sender, DoWorkEventArgs e)
        {
            FrmProgress frmProgress = new FrmProgress((BackgroundWorker)sender, (string)e.Argument);
            frmProgress.ShowDialog();
        }

        /// <summary>
        /// Asks with OK/Cancel, then empties the certificate table and the reference, user, Arm and
        /// BELMEVEL lists. If an AppException occurs, it is shown and the application keeps
        /// running. Otherwise the session is closed and the process ends.
        /// </summary>
        private void fullCleanDBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show(localRm.GetString("label_fullcleandb"), localRm.GetString("message_warning"), MessageBoxButtons.OKCancel);
            if (dialogResult == DialogResult.Cancel)
            {
                return;
            }
            try
            {
                CertificateListAction certificateAction = new CertificateListAction();
                // Certificates go first, then the reference lists, users, ARMs and BELMEVEL records in
                // this order. Exceptions other than AppException leave this handler uncaught.
                certificateAction.DeleteCertificates(GlobalContextService.GetCurrentArm(), DateUtil.EndOfDay(DateTime.Now));

                ContragentListAction contragentAction = new ContragentListAction();
                contragentAction.Clear();

                UserProfileListAction userAction = new UserProfileListAction();
                userAction.Clear();

                ArmListAction armAction = new ArmListAction();
                armAction.Clear();

                BelmevelListAction belmevelAction = new BelmevelListAction();
                belmevelAction.Clear();

                GoodsListAction goodsGroupsAction = new GoodsListAction();
                goodsGroupsAction.Clear();
            }
            catch (AppException ex)
            {
                // The exception's message is passed as the first argument, where other calls pass
                // a resource key.
                ErrorMessage.ShowAndLog(ex.Message, ex);
                return;
            }
            NHibernateSessionManager.Instance.CloseSession();
            // Environment.Exit ends the process at once with code -1. FormClosing does not run, so
            // ArchiveBeforeFinish is not called after a full clean.
            Environment.Exit(-1);
        }

        /// <summary>
        /// Shows the about box modally.
        /// </summary>
        private void menuAboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmAbout form = new FrmAbout();
            form.ShowDialog();
        }

        /// <summary>
        /// Raised by the settings form when its item count changes. It acts only when a certificate
        /// list is open: it closes the list and, if the user is still allowed, opens a new one so
        /// the new setting takes effect.
        /// </summary>
        private void OnReopenCertificatesForm(object sender, EventArgs e)
        {
            // перезагружаем страницу сертификатов
            FrmCertificates form = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
            if (null != form)
            {
                form.Close();
                UserProfile user = UserSettingsHelper.InitDefaultUserSettings(GlobalContextService.GetCurrentUser().UserSettings,
                                                                          GlobalContextService.GetCurrentUser());
                if (user.IsPermitted("frm_certificates"))
                {
                    FrmCertificates formNew = new FrmCertificates();
                    InitCertificateListForm(formNew);
                    formNew.WindowState = FormWindowState.Maximized;
                    formNew.Show();
                }
            }
        }

        #region Schema
        /// <summary>
        /// Opens the dialog in the executable's folder. The chosen file's bytes are encrypted with
        /// AESDecryptor.Encrypt, then either saved as a new schema under the file name or written
        /// into the existing schema found by that name. Any exception is reported as
        /// "error_load_xsd".
        /// </summary>
        private void loadXsdSchemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DirectoryInfo rootDir = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath));
            OpenFileDialog openFileDlg = new OpenFileDialog()
            {
                Title = "Select xsd scheme",
                Filter = "Xsd scheme|*.xsd",
                InitialDirectory = rootDir.FullName
            };
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(openFileDlg.FileName);
                    if (!fileInfo.Exists)
                    {
                        // Covers the file being removed between the dialog and the read.
                        return;
                    }
                    IXsdSchemaManager xsdSchemaManager = new XsdSchemaManager();
                    XsdSchema xsdSchema = xsdSchemaManager.GetXsdSchemaByFileName(fileInfo.Name);

                    byte[] readByte;
                    // The path is rebuilt with a backslash separator from the folder and name of
                    // the chosen file.
                    using (FileStream fileStream = new FileStream(fileInfo.DirectoryName + "\\" + fileInfo.Name, FileMode.Open, FileAccess.Read))
                    {
                        readByte = new byte[fileStream.Length];
                        fileStream.Read(readByte, 0, readByte.Length);
                    }

                    // шифрование перед сохранением
                    byte[] encrypteByte = AESDecryptor.Encrypt(readByte);

                    // With no stored schema of that file name a new record is created; otherwise
                    // only the content of the stored one is replaced, and its name stays the same.
                    if (null == xsdSchema)
                    {
                        XsdSchema schemaInDb = new XsdSchema();
                        schemaInDb.FileContent = new byte[encrypteByte.Length];
                        schemaInDb.FileContent = encrypteByte;
                        schemaInDb.FileName = fileInfo.Name;
                        schemaInDb = xsdSchemaManager.createModel(schemaInDb);
                    }
                    else
                    {
                        xsdSchema.FileContent = new byte[encrypteByte.Length];
                        xsdSchema.FileContent = encrypteByte;
                        xsdSchema = xsdSchemaManager.updateModel(xsdSchema);
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_load_xsd", ex);
                }
            }
        }
        #endregion Schema

        /// <summary>
        /// Called from FormClosing. When no archive folder is configured, the archive goes to a
        /// "backup" folder under the application base directory, which is created if it is missing.
        /// An AppException is shown with its own message as the key; any other exception is shown
        /// as "error_archive_beforefinish".
        /// </summary>
        private void ArchiveBeforeFinish()
        {
            // This local variable hides the field and is read fresh from the context; here it is
            // only used to stop when no Arm is set.
            Arm currentArm = GlobalContextService.GetCurrentArm();
            if (null == currentArm)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
                return;
            }
            try
            {
                string archiveDir = ArmSettingsHelper.ArchiveFilePath;
                if (string.IsNullOrEmpty(archiveDir))
                {
                    archiveDir = AppDomain.CurrentDomain.BaseDirectory + "backup";
                    DirectoryInfo dirInfo = new DirectoryInfo(archiveDir);
                    if (!dirInfo.Exists)
                    {
                        dirInfo.Create();
                    }
                }
                // тип программы, код ТПП, код АРМа
                ArchiveManager.Instance.CreateArchive(archiveDir, Program.appSettings.AppType);
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_archive_beforefinish", ex);
            }
        }

        private void CreateArchive(string archivePath, string archiveFileName)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(archivePath);
            if (!dirInfo.Exists)
            {
                throw new AppException("error_archivedir_notfound");
            }
            string aliasPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\Data\\DBGZCT1.FDB";
            if (string.IsNullOrEmpty(aliasPath))
            {
                throw new AppException("error_alias_path_notfound");
            }
            FileInfo databaseFile = new FileInfo(aliasPath);
            if (!databaseFile.Exists)
            {
                throw new AppException("error_alias_path_notfound");
            }
            try
            {
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                {
                    zip.AddFile(aliasPath, "");
                    zip.Save(archivePath + "\\" + archiveFileName);
                }
            }
            catch (Exception ex)
            {
                throw new AppException("error_create_archive", ex);
            }
        }

        /// <summary>
        /// The session is closed before the archive is written, and neither step cancels the close,
        /// since e.Cancel is never set.
        /// </summary>
        private void FrmMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            NHibernateSessionManager.Instance.CloseSession();
            ArchiveBeforeFinish();
        }

        #region Synchronization
        /// <summary>
        /// Raised by the certificate list. It starts syncWorker only when it is idle, so a request
        /// made during a run is not queued.
        /// </summary>
        private void OnSyncCertificate(object sender, UnsyncEventArgs e)
        {
            if (!IsSyncWorkerBusy())
            {
                syncWorker.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Runs on a worker thread. A failed post is caught here and turned into the
        /// unsynchronized-certificates warning.
        /// </summary>
        private void syncWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker thread's session from an earlier run would return its cached, stale certificates.
            NHibernateSessionManager.Instance.CloseSession();
            // The worker first closes the session; this check and the certificate list below then
            // read through whatever session the manager opens after that. If nothing is
            // unsynchronized, the worker ends without posting.
            if (CertificateManager.Instance.IsExistsUnsync(currentArm))
            {
                SynchronizationManager syncMgr = new SynchronizationManager(currentArm);
                try
                {
                    syncMgr.DoSyncCertificate(CertificateManager.Instance.GetUnsyncCertificates(currentArm));
                }
                catch (Exception ex)
                {
                    UnsyncWarningMessage(ex);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. It checks the unsync state again after the failure and warns
        /// only if certificates are still waiting; otherwise the exception is dropped. For example,
        /// a count of 3 fills the count slot in the localized format, followed by " \n" and the
        /// list text.
        /// </summary>
        private void UnsyncWarningMessage(Exception ex)
        {
            ICertificateManager cerManager = new CertificateManager();
            if (cerManager.IsExistsUnsync(currentArm))
            {
                // The count is nullable; String.Format writes a null argument as an empty string.
                int? countUnsync = cerManager.GetUnsyncCount(currentArm);
                string warning = String.Format(GlobalContextService.GetGlobalResourseManager().GetString("warning_exists_unsync"),
                    countUnsync) + " \n" + cerManager.GetUnsyncCertificatesToString(currentArm);
                // Shown by the window's own thread: a dialog of the worker thread hangs Mono's X11 driver
                // while this thread draws (seen when the list refreshes after a save).
                Invoke((MethodInvoker)(() => ErrorMessage.ShowAndLog("message_warning", warning, ex)));
            }
        }
        #endregion synchronization

        /// <summary>
        /// Opens the CHM file path that the constructor stored in helpProvider1.
        /// </summary>
        private void menuUserManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, helpProvider1.HelpNamespace);
        }

        #region Version
        /// <summary>
        /// Runs on a worker thread. When a newer version is reported, the sync warning's return
        /// value is stored as e.Result for bwCheckVersion_RunWorkerCompleted. An AppException is
        /// only logged, and e.Result then stays null.
        /// </summary>
        private void bwCheckVersion_DoWork(object sender, DoWorkEventArgs e)
        {
            SynchronizationManager syncMgr = new SynchronizationManager(currentArm);
            try
            {
                syncMgr.CheckVersion();
            }
            catch (AppSyncNewVersion ex)
            {
                // The exception's message is the resource key of a format string that takes the
                // new version as its argument, and "Обновить" is passed as the second argument.
                e.Result = ErrorMessage.ShowSyncWarning(String.Format(GlobalContextService.GetGlobalResourseManager().GetString(ex.Message),
                    ex.NewVerion), "Обновить");
            }
            catch (AppException ex)
            {
                log.Error(ex.Message, ex);
            }
        }
        #endregion Version

        #region Decrypt file
        /// <summary>
        /// Passes the chosen .cod file and the current Arm to RecoveryManager. The dialog restores
        /// the previous directory when it closes, and any exception is reported as
        /// "error_decrypt_file".
        /// </summary>
        private void decryptFileMenuItem_Click(object sender, EventArgs e)
        {
            DirectoryInfo rootDir = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath));
            OpenFileDialog openFileDlg = new OpenFileDialog()
            {
                Title = "Select cod file",
                Filter = "COD|*.cod",
                RestoreDirectory = true,
                InitialDirectory = rootDir.FullName
            };
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(openFileDlg.FileName);
                    if (!fileInfo.Exists)
                    {
                        return;
                    }
                    RecoveryManager recoveryMgr = new RecoveryManager();
                    recoveryMgr.DecryptSynchronizationFile(currentArm, fileInfo.FullName);
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_decrypt_file", ex);
                }
            }
        }
        #endregion Decrypt file

        /// <summary>
        /// The same busy test that OnSyncCertificate uses before starting the worker.
        /// </summary>
        public bool IsSyncWorkerBusy()
        {
            return syncWorker.IsBusy;
        }
        /// <summary>
        /// Only sets CancellationPending on syncWorker. CancelAsync requires
        /// WorkerSupportsCancellation, which InitializeComponent sets to true.
        /// </summary>
        public void CancelSyncWorker()
        {
            syncWorker.CancelAsync();
        }

        /// <summary>
        /// The cast requires e.Result to be a boxed DialogResult. A null result, as left when an
        /// AppException was logged, opens nothing.
        /// </summary>
        private void bwCheckVersion_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((e.Result != null) && (DialogResult.OK == (DialogResult)e.Result))
            {
                OpenSyncForm(2);
            }
        }

        /// <summary>
        /// Unlike the sync menu item, this always replaces an open sync form, so the requested mode
        /// takes effect. The new form is subscribed to SavedNewIcod, maximized and activated.
        /// </summary>
        public void OpenSyncForm(uint mode)
        {
            bool isFind = IsExistChildForm(typeof(FrmSynchronization));
            FrmSynchronization form;
            if (isFind)
            {
                form = (FrmSynchronization)GetMdiChildForm(typeof(FrmSynchronization));
                if (null != form)
                {
                    form.Close();
                }
            }
            form = new FrmSynchronization(mode);
            form.MdiParent = this;
            form.SavedNewIcod += new FrmSynchronization.SavedNewIcodEventHandler(OnSavedNewIcod);
            form.WindowState = FormWindowState.Maximized;
            form.Show();
            ActivateMdiChild(form);
        }

        /// <summary>
        /// Disposes the components container when one exists, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The Tag strings set here are the permission keys that InitMainMenu and
        /// InitNavigationPanel read, so renaming a Tag changes who can use that item.
        /// tableLayoutPanel1 has to stay the first control of navigationPanePage1 for the button
        /// scan to reach it. menuWindowsToolStripMenuItem is the MDI window list, and all four
        /// workers allow cancellation.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMainForm));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuChangePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuArchives = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCreateArchiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRestoreFromArchiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuImportFromCdbToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyArmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuReferences = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSenderExporter = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRecipientImporterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGoodsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPackagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFillReferences = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFillContragentListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFillGoodsListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cleanCertificateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fullCleanDBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadXsdSchemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decryptFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.certificateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAdminToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUsersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuColumnsVisibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUserManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leftNavigatePanel = new Ascend.Windows.Forms.NavigationPane();
            this.navigationPanePage1 = new Ascend.Windows.Forms.NavigationPanePage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnColumnsVisible = new System.Windows.Forms.Button();
            this.lbColumnsVisible = new System.Windows.Forms.Label();
            this.btnList = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnView = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.lbList = new System.Windows.Forms.Label();
            this.lbPrint = new System.Windows.Forms.Label();
            this.lbView = new System.Windows.Forms.Label();
            this.lbEdit = new System.Windows.Forms.Label();
            this.lbSearch = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.bwRestoreArchive = new System.ComponentModel.BackgroundWorker();
            this.syncWorker = new System.ComponentModel.BackgroundWorker();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.bwCheckVersion = new System.ComponentModel.BackgroundWorker();
            this.mainMenu.SuspendLayout();
            this.leftNavigatePanel.SuspendLayout();
            this.navigationPanePage1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.certificateToolStripMenuItem,
            this.menuAdminToolStripMenuItem,
            this.menuHelpToolStripMenuItem,
            this.menuWindowsToolStripMenuItem});
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.MdiWindowListItem = this.menuWindowsToolStripMenuItem;
            this.mainMenu.Name = "mainMenu";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuChangePasswordToolStripMenuItem,
            this.toolStripSeparator1,
            this.menuArchives,
            this.toolStripSeparator2,
            this.menuReferences,
            this.toolStripSeparator3,
            this.menuFillReferences,
            this.toolStripSeparator4,
            this.menuExitToolStripMenuItem,
            this.cleanCertificateToolStripMenuItem,
            this.fullCleanDBToolStripMenuItem,
            this.loadXsdSchemeToolStripMenuItem,
            this.decryptFileMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // menuChangePasswordToolStripMenuItem
            // 
            this.menuChangePasswordToolStripMenuItem.Name = "menuChangePasswordToolStripMenuItem";
            resources.ApplyResources(this.menuChangePasswordToolStripMenuItem, "menuChangePasswordToolStripMenuItem");
            this.menuChangePasswordToolStripMenuItem.Tag = "change_password";
            this.menuChangePasswordToolStripMenuItem.Click += new System.EventHandler(this.menuChangePasswordToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuArchives
            // 
            this.menuArchives.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCreateArchiveToolStripMenuItem,
            this.menuRestoreFromArchiveToolStripMenuItem,
            this.menuImportFromCdbToolStripMenuItem,
            this.modifyArmToolStripMenuItem});
            this.menuArchives.Name = "menuArchives";
            resources.ApplyResources(this.menuArchives, "menuArchives");
            // 
            // menuCreateArchiveToolStripMenuItem
            // 
            this.menuCreateArchiveToolStripMenuItem.Name = "menuCreateArchiveToolStripMenuItem";
            resources.ApplyResources(this.menuCreateArchiveToolStripMenuItem, "menuCreateArchiveToolStripMenuItem");
            this.menuCreateArchiveToolStripMenuItem.Tag = "ldb_create_archive";
            this.menuCreateArchiveToolStripMenuItem.Click += new System.EventHandler(this.menuCreateArchiveToolStripMenuItem_Click);
            // 
            // menuRestoreFromArchiveToolStripMenuItem
            // 
            this.menuRestoreFromArchiveToolStripMenuItem.Name = "menuRestoreFromArchiveToolStripMenuItem";
            resources.ApplyResources(this.menuRestoreFromArchiveToolStripMenuItem, "menuRestoreFromArchiveToolStripMenuItem");
            this.menuRestoreFromArchiveToolStripMenuItem.Tag = "ldb_restore_from_archive";
            this.menuRestoreFromArchiveToolStripMenuItem.Click += new System.EventHandler(this.menuRestoreFromArchiveToolStripMenuItem_Click);
            // 
            // menuImportFromCdbToolStripMenuItem
            // 
            this.menuImportFromCdbToolStripMenuItem.Name = "menuImportFromCdbToolStripMenuItem";
            resources.ApplyResources(this.menuImportFromCdbToolStripMenuItem, "menuImportFromCdbToolStripMenuItem");
            this.menuImportFromCdbToolStripMenuItem.Tag = "cdb_import";
            this.menuImportFromCdbToolStripMenuItem.Click += new System.EventHandler(this.menuImportFromCdbToolStripMenuItem_Click);
            // 
            // modifyArmToolStripMenuItem
            // 
            this.modifyArmToolStripMenuItem.Name = "modifyArmToolStripMenuItem";
            resources.ApplyResources(this.modifyArmToolStripMenuItem, "modifyArmToolStripMenuItem");
            this.modifyArmToolStripMenuItem.Click += new System.EventHandler(this.modifyArmToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuReferences
            // 
            this.menuReferences.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSenderExporter,
            this.menuRecipientImporterToolStripMenuItem,
            this.menuGoodsToolStripMenuItem,
            this.menuPackagesToolStripMenuItem});
            this.menuReferences.Name = "menuReferences";
            resources.ApplyResources(this.menuReferences, "menuReferences");
            // 
            // menuSenderExporter
            // 
            this.menuSenderExporter.Name = "menuSenderExporter";
            resources.ApplyResources(this.menuSenderExporter, "menuSenderExporter");
            this.menuSenderExporter.Tag = "sender_exporter";
            this.menuSenderExporter.Click += new System.EventHandler(this.menuContragents_Click);
            // 
            // menuRecipientImporterToolStripMenuItem
            // 
            this.menuRecipientImporterToolStripMenuItem.Name = "menuRecipientImporterToolStripMenuItem";
            resources.ApplyResources(this.menuRecipientImporterToolStripMenuItem, "menuRecipientImporterToolStripMenuItem");
            this.menuRecipientImporterToolStripMenuItem.Tag = "recipient_importer";
            this.menuRecipientImporterToolStripMenuItem.Click += new System.EventHandler(this.menuRecipientImporterToolStripMenuItem_Click);
            // 
            // menuGoodsToolStripMenuItem
            // 
            this.menuGoodsToolStripMenuItem.Name = "menuGoodsToolStripMenuItem";
            resources.ApplyResources(this.menuGoodsToolStripMenuItem, "menuGoodsToolStripMenuItem");
            this.menuGoodsToolStripMenuItem.Tag = "goods_list";
            this.menuGoodsToolStripMenuItem.Click += new System.EventHandler(this.menuGoodsToolStripMenuItem_Click);
            // 
            // menuPackagesToolStripMenuItem
            // 
            this.menuPackagesToolStripMenuItem.Name = "menuPackagesToolStripMenuItem";
            resources.ApplyResources(this.menuPackagesToolStripMenuItem, "menuPackagesToolStripMenuItem");
            this.menuPackagesToolStripMenuItem.Tag = "packages_list";
            this.menuPackagesToolStripMenuItem.Click += new System.EventHandler(this.menuPackagesToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuFillReferences
            // 
            this.menuFillReferences.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFillContragentListToolStripMenuItem,
            this.menuFillGoodsListToolStripMenuItem});
            this.menuFillReferences.Name = "menuFillReferences";
            resources.ApplyResources(this.menuFillReferences, "menuFillReferences");
            // 
            // menuFillContragentListToolStripMenuItem
            // 
            this.menuFillContragentListToolStripMenuItem.Name = "menuFillContragentListToolStripMenuItem";
            resources.ApplyResources(this.menuFillContragentListToolStripMenuItem, "menuFillContragentListToolStripMenuItem");
            this.menuFillContragentListToolStripMenuItem.Tag = "fill_contragent_list";
            this.menuFillContragentListToolStripMenuItem.Click += new System.EventHandler(this.menuFillContragentListToolStripMenuItem_Click);
            // 
            // menuFillGoodsListToolStripMenuItem
            // 
            this.menuFillGoodsListToolStripMenuItem.Name = "menuFillGoodsListToolStripMenuItem";
            resources.ApplyResources(this.menuFillGoodsListToolStripMenuItem, "menuFillGoodsListToolStripMenuItem");
            this.menuFillGoodsListToolStripMenuItem.Tag = "fill_goods_list";
            this.menuFillGoodsListToolStripMenuItem.Click += new System.EventHandler(this.menuFillGoodsListToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // menuExitToolStripMenuItem
            // 
            resources.ApplyResources(this.menuExitToolStripMenuItem, "menuExitToolStripMenuItem");
            this.menuExitToolStripMenuItem.Name = "menuExitToolStripMenuItem";
            this.menuExitToolStripMenuItem.Click += new System.EventHandler(this.menuExitToolStripMenuItem_Click);
            // 
            // cleanCertificateToolStripMenuItem
            // 
            this.cleanCertificateToolStripMenuItem.Name = "cleanCertificateToolStripMenuItem";
            resources.ApplyResources(this.cleanCertificateToolStripMenuItem, "cleanCertificateToolStripMenuItem");
            this.cleanCertificateToolStripMenuItem.Click += new System.EventHandler(this.cleanCertificateToolStripMenuItem_Click);
            // 
            // fullCleanDBToolStripMenuItem
            // 
            this.fullCleanDBToolStripMenuItem.Name = "fullCleanDBToolStripMenuItem";
            resources.ApplyResources(this.fullCleanDBToolStripMenuItem, "fullCleanDBToolStripMenuItem");
            this.fullCleanDBToolStripMenuItem.Click += new System.EventHandler(this.fullCleanDBToolStripMenuItem_Click);
            // 
            // loadXsdSchemeToolStripMenuItem
            // 
            this.loadXsdSchemeToolStripMenuItem.Name = "loadXsdSchemeToolStripMenuItem";
            resources.ApplyResources(this.loadXsdSchemeToolStripMenuItem, "loadXsdSchemeToolStripMenuItem");
            this.loadXsdSchemeToolStripMenuItem.Click += new System.EventHandler(this.loadXsdSchemeToolStripMenuItem_Click);
            // 
            // decryptFileMenuItem
            // 
            this.decryptFileMenuItem.Name = "decryptFileMenuItem";
            resources.ApplyResources(this.decryptFileMenuItem, "decryptFileMenuItem");
            this.decryptFileMenuItem.Click += new System.EventHandler(this.decryptFileMenuItem_Click);
            // 
            // certificateToolStripMenuItem
            // 
            this.certificateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSearchToolStripMenuItem,
            this.menuEditToolStripMenuItem,
            this.menuViewToolStripMenuItem,
            this.menuPrintToolStripMenuItem,
            this.listToolStripMenuItem});
            this.certificateToolStripMenuItem.Name = "certificateToolStripMenuItem";
            resources.ApplyResources(this.certificateToolStripMenuItem, "certificateToolStripMenuItem");
            // 
            // menuSearchToolStripMenuItem
            // 
            resources.ApplyResources(this.menuSearchToolStripMenuItem, "menuSearchToolStripMenuItem");
            this.menuSearchToolStripMenuItem.Name = "menuSearchToolStripMenuItem";
            this.menuSearchToolStripMenuItem.Tag = "frm_search";
            this.menuSearchToolStripMenuItem.Click += new System.EventHandler(this.menuSearchToolStripMenuItem_Click);
            // 
            // menuEditToolStripMenuItem
            // 
            resources.ApplyResources(this.menuEditToolStripMenuItem, "menuEditToolStripMenuItem");
            this.menuEditToolStripMenuItem.Name = "menuEditToolStripMenuItem";
            this.menuEditToolStripMenuItem.Tag = "certificate_update";
            this.menuEditToolStripMenuItem.Click += new System.EventHandler(this.menuEditToolStripMenuItem_Click);
            // 
            // menuViewToolStripMenuItem
            // 
            resources.ApplyResources(this.menuViewToolStripMenuItem, "menuViewToolStripMenuItem");
            this.menuViewToolStripMenuItem.Name = "menuViewToolStripMenuItem";
            this.menuViewToolStripMenuItem.Tag = "certificate_view";
            this.menuViewToolStripMenuItem.Click += new System.EventHandler(this.menuViewToolStripMenuItem_Click);
            // 
            // menuPrintToolStripMenuItem
            // 
            resources.ApplyResources(this.menuPrintToolStripMenuItem, "menuPrintToolStripMenuItem");
            this.menuPrintToolStripMenuItem.Name = "menuPrintToolStripMenuItem";
            this.menuPrintToolStripMenuItem.Tag = "certificate_print";
            this.menuPrintToolStripMenuItem.Click += new System.EventHandler(this.menuPrintToolStripMenuItem_Click);
            // 
            // listToolStripMenuItem
            // 
            resources.ApplyResources(this.listToolStripMenuItem, "listToolStripMenuItem");
            this.listToolStripMenuItem.Name = "listToolStripMenuItem";
            this.listToolStripMenuItem.Tag = "frm_certificates";
            this.listToolStripMenuItem.Click += new System.EventHandler(this.listToolStripMenuItem_Click);
            // 
            // menuAdminToolStripMenuItem
            // 
            this.menuAdminToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuUsersToolStripMenuItem,
            this.menuSettingsToolStripMenuItem,
            this.menuSyncToolStripMenuItem,
            this.menuStatisticsToolStripMenuItem,
            this.menuColumnsVisibleToolStripMenuItem});
            this.menuAdminToolStripMenuItem.Name = "menuAdminToolStripMenuItem";
            resources.ApplyResources(this.menuAdminToolStripMenuItem, "menuAdminToolStripMenuItem");
            // 
            // menuUsersToolStripMenuItem
            // 
            resources.ApplyResources(this.menuUsersToolStripMenuItem, "menuUsersToolStripMenuItem");
            this.menuUsersToolStripMenuItem.Name = "menuUsersToolStripMenuItem";
            this.menuUsersToolStripMenuItem.Tag = "admin_users";
            this.menuUsersToolStripMenuItem.Click += new System.EventHandler(this.menuUsersToolStripMenuItem_Click);
            // 
            // menuSettingsToolStripMenuItem
            // 
            resources.ApplyResources(this.menuSettingsToolStripMenuItem, "menuSettingsToolStripMenuItem");
            this.menuSettingsToolStripMenuItem.Name = "menuSettingsToolStripMenuItem";
            this.menuSettingsToolStripMenuItem.Tag = "admin_settings";
            this.menuSettingsToolStripMenuItem.Click += new System.EventHandler(this.menuSettingsToolStripMenuItem_Click);
            // 
            // menuSyncToolStripMenuItem
            // 
            resources.ApplyResources(this.menuSyncToolStripMenuItem, "menuSyncToolStripMenuItem");
            this.menuSyncToolStripMenuItem.Name = "menuSyncToolStripMenuItem";
            this.menuSyncToolStripMenuItem.Tag = "admin_sync";
            this.menuSyncToolStripMenuItem.Click += new System.EventHandler(this.menuSyncToolStripMenuItem_Click);
            // 
            // menuStatisticsToolStripMenuItem
            // 
            resources.ApplyResources(this.menuStatisticsToolStripMenuItem, "menuStatisticsToolStripMenuItem");
            this.menuStatisticsToolStripMenuItem.Name = "menuStatisticsToolStripMenuItem";
            this.menuStatisticsToolStripMenuItem.Tag = "admin_statistics";
            this.menuStatisticsToolStripMenuItem.Click += new System.EventHandler(this.menuStatisticsToolStripMenuItem_Click);
            // 
            // menuColumnsVisibleToolStripMenuItem
            // 
            this.menuColumnsVisibleToolStripMenuItem.Name = "menuColumnsVisibleToolStripMenuItem";
            resources.ApplyResources(this.menuColumnsVisibleToolStripMenuItem, "menuColumnsVisibleToolStripMenuItem");
            this.menuColumnsVisibleToolStripMenuItem.Tag = "admin_columns_settings";
            this.menuColumnsVisibleToolStripMenuItem.Click += new System.EventHandler(this.btnColumnsVisible_Click);
            // 
            // menuHelpToolStripMenuItem
            // 
            this.menuHelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuUserManualToolStripMenuItem,
            this.menuAboutToolStripMenuItem});
            this.menuHelpToolStripMenuItem.Name = "menuHelpToolStripMenuItem";
            resources.ApplyResources(this.menuHelpToolStripMenuItem, "menuHelpToolStripMenuItem");
            // 
            // menuUserManualToolStripMenuItem
            // 
            resources.ApplyResources(this.menuUserManualToolStripMenuItem, "menuUserManualToolStripMenuItem");
            this.menuUserManualToolStripMenuItem.Name = "menuUserManualToolStripMenuItem";
            this.menuUserManualToolStripMenuItem.Click += new System.EventHandler(this.menuUserManualToolStripMenuItem_Click);
            // 
            // menuAboutToolStripMenuItem
            // 
            resources.ApplyResources(this.menuAboutToolStripMenuItem, "menuAboutToolStripMenuItem");
            this.menuAboutToolStripMenuItem.Name = "menuAboutToolStripMenuItem";
            this.menuAboutToolStripMenuItem.Click += new System.EventHandler(this.menuAboutToolStripMenuItem_Click);
            // 
            // menuWindowsToolStripMenuItem
            // 
            this.menuWindowsToolStripMenuItem.Name = "menuWindowsToolStripMenuItem";
            resources.ApplyResources(this.menuWindowsToolStripMenuItem, "menuWindowsToolStripMenuItem");
            // 
            // leftNavigatePanel
            // 
            this.leftNavigatePanel.ButtonActiveGradientHighColor = System.Drawing.Color.FromArgb(255, 225, 155);
            this.leftNavigatePanel.ButtonActiveGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.leftNavigatePanel.ButtonBorderColor = System.Drawing.SystemColors.MenuHighlight;
            this.leftNavigatePanel.ButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.leftNavigatePanel.ButtonForeColor = System.Drawing.SystemColors.ControlText;
            this.leftNavigatePanel.ButtonGradientHighColor = System.Drawing.SystemColors.ButtonHighlight;
            this.leftNavigatePanel.ButtonGradientLowColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.leftNavigatePanel.ButtonHighlightGradientHighColor = System.Drawing.Color.White;
            this.leftNavigatePanel.ButtonHighlightGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.leftNavigatePanel.CaptionBorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.leftNavigatePanel.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.leftNavigatePanel.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.leftNavigatePanel.CaptionGradientHighColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.leftNavigatePanel.CaptionGradientLowColor = System.Drawing.SystemColors.ActiveCaption;
            this.leftNavigatePanel.Controls.Add(this.navigationPanePage1);
            this.leftNavigatePanel.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.leftNavigatePanel, "leftNavigatePanel");
            this.leftNavigatePanel.FooterGradientHighColor = System.Drawing.SystemColors.ButtonHighlight;
            this.leftNavigatePanel.FooterGradientLowColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.leftNavigatePanel.FooterHeight = 30;
            this.leftNavigatePanel.FooterHighlightGradientHighColor = System.Drawing.Color.White;
            this.leftNavigatePanel.FooterHighlightGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.leftNavigatePanel.Name = "leftNavigatePanel";
            this.leftNavigatePanel.NavigationPages.AddRange(new Ascend.Windows.Forms.NavigationPanePage[] {
            this.navigationPanePage1});
            this.leftNavigatePanel.VisibleButtonCount = 1;
            // 
            // navigationPanePage1
            // 
            this.navigationPanePage1.ActiveGradientHighColor = System.Drawing.Color.FromArgb(255, 225, 155);
            this.navigationPanePage1.ActiveGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            resources.ApplyResources(this.navigationPanePage1, "navigationPanePage1");
            this.navigationPanePage1.BackColor = System.Drawing.SystemColors.Info;
            this.navigationPanePage1.ButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.navigationPanePage1.ButtonForeColor = System.Drawing.SystemColors.ControlText;
            this.navigationPanePage1.Controls.Add(this.tableLayoutPanel1);
            this.navigationPanePage1.GradientHighColor = System.Drawing.SystemColors.ButtonHighlight;
            this.navigationPanePage1.GradientLowColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.navigationPanePage1.HighlightGradientHighColor = System.Drawing.Color.White;
            this.navigationPanePage1.HighlightGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.navigationPanePage1.Image = null;
            this.navigationPanePage1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.navigationPanePage1.ImageFooter = null;
            this.navigationPanePage1.ImageIndex = -1;
            this.navigationPanePage1.ImageIndexFooter = -1;
            this.navigationPanePage1.ImageKey = "";
            this.navigationPanePage1.ImageKeyFooter = "";
            this.navigationPanePage1.ImageList = null;
            this.navigationPanePage1.ImageListFooter = null;
            this.navigationPanePage1.Key = "navigationPanePage1";
            this.navigationPanePage1.Name = "navigationPanePage1";
            this.navigationPanePage1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.navigationPanePage1.ToolTipText = null;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnColumnsVisible, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.lbColumnsVisible, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.btnList, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.btnPrint, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnView, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnEdit, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbList, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.lbPrint, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.lbView, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lbEdit, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbSearch, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnSearch, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnColumnsVisible
            // 
            resources.ApplyResources(this.btnColumnsVisible, "btnColumnsVisible");
            this.btnColumnsVisible.Name = "btnColumnsVisible";
            this.btnColumnsVisible.Tag = "frm_certificates";
            this.btnColumnsVisible.UseVisualStyleBackColor = true;
            this.btnColumnsVisible.Click += new System.EventHandler(this.btnColumnsVisible_Click);
            // 
            // lbColumnsVisible
            // 
            resources.ApplyResources(this.lbColumnsVisible, "lbColumnsVisible");
            this.lbColumnsVisible.Name = "lbColumnsVisible";
            // 
            // btnList
            // 
            resources.ApplyResources(this.btnList, "btnList");
            this.btnList.Name = "btnList";
            this.btnList.Tag = "frm_certificates";
            this.btnList.UseVisualStyleBackColor = true;
            this.btnList.Click += new System.EventHandler(this.btnList_Click);
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Tag = "certificate_print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnView
            // 
            resources.ApplyResources(this.btnView, "btnView");
            this.btnView.Name = "btnView";
            this.btnView.Tag = "certificate_view";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Tag = "certificate_update";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // lbList
            // 
            resources.ApplyResources(this.lbList, "lbList");
            this.lbList.Name = "lbList";
            // 
            // lbPrint
            // 
            resources.ApplyResources(this.lbPrint, "lbPrint");
            this.lbPrint.Name = "lbPrint";
            // 
            // lbView
            // 
            resources.ApplyResources(this.lbView, "lbView");
            this.lbView.Name = "lbView";
            // 
            // lbEdit
            // 
            resources.ApplyResources(this.lbEdit, "lbEdit");
            this.lbEdit.Name = "lbEdit";
            // 
            // lbSearch
            // 
            resources.ApplyResources(this.lbSearch, "lbSearch");
            this.lbSearch.Name = "lbSearch";
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Tag = "frm_search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // bwRestoreArchive
            // 
            this.bwRestoreArchive.WorkerSupportsCancellation = true;
            this.bwRestoreArchive.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwRestoreArchive_DoWork);
            // 
            // syncWorker
            // 
            this.syncWorker.WorkerSupportsCancellation = true;
            this.syncWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.syncWorker_DoWork);
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // bwCheckVersion
            // 
            this.bwCheckVersion.WorkerSupportsCancellation = true;
            this.bwCheckVersion.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwCheckVersion_DoWork);
            this.bwCheckVersion.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwCheckVersion_RunWorkerCompleted);
            // 
            // FrmMainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.leftNavigatePanel);
            this.Controls.Add(this.mainMenu);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.mainMenu;
            this.Name = "FrmMainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmMainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMainForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMainForm_FormClosing);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.leftNavigatePanel.ResumeLayout(false);
            this.navigationPanePage1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form Designer generated code
    }
}
