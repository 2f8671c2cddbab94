/*
 * Lays out a certificate's goods as a stack of page forms inside a scrolling panel and keeps the
 * rows (macro strings) flowing between pages as their content grows, shrinks or changes font.
 * InitPages builds page 1 plus as many Page2 pages as the items need, and ReloadDocument collapses
 * the sub-items back into whole goods through the action, discards every page and builds them
 * again. Pages call back into the public handlers, which move, split or merge rows across
 * neighbouring pages, so each page's pageNr must match its index in pages, which ReindexPages
 * restores. Saving validates, reloads, persists according to the form mode kept in Tag and records
 * the blank number in the ARM settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using log4net;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;
using JalvaTor.TALVAVEL1_certificate.Forms.controls;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util.exception;

namespace JalvaTor.TALVAVEL1_certificate.Forms.WysiwygEditor
{
    public partial class FrmWysiwygEditor : Form
    {
        /// <summary>
        /// One logger shared by every instance; only the SIM download errors are written to it
        /// here.
        /// </summary>
        public static readonly ILog log = LogManager.GetLogger(typeof(FrmWysiwygEditor));

        /// <summary>
        /// Created in the public constructor; used only by the DUPLICATE branch of saving.
        /// </summary>
        public ICertificateManager currentManager;
        /// <summary>
        /// Nothing in this class assigns this field, so it must be set before the form loads:
        /// InitPages, saving, merging and validation all call it.
        /// </summary>
        public CertificateListAction currentAction;
        /// <summary>
        /// Pages in display order: index 0 is the Page1, the rest are Page2. Each page's pageNr is
        /// expected to equal its index here.
        /// </summary>
        public List<Page> pages = new List<Page>();
        /// <summary>
        /// Last known vertical scroll position, passed to RelocatePage so reindexed pages are
        /// placed relative to the current scroll.
        /// </summary>
        private int pageOffset = 0;

        /// <summary>
        /// The certificate being edited; a SIM download replaces it with a new object.
        /// </summary>
        public Certificate currentCertificate;
        private ResourceManager localRm;

        private FrmCertificates frmCertificates;

        /// <summary>
        /// The culture is set before InitializeComponent so ApplyResources picks the localized
        /// texts and layout for that UI culture.
        /// </summary>
        private FrmWysiwygEditor()
        {
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();

            // Init Resources
            localRm = new ResourceManager(typeof(FrmWysiwygEditor));
        }

        /// <summary>
        /// The mode is boxed into Tag as a uint and read back everywhere with (uint)Tag, so Tag
        /// must keep holding a uint. Pages are not built here but on Load.
        /// </summary>
        public FrmWysiwygEditor(uint formMode, Certificate certificate)
            : this()
        {
            this.Tag = formMode;
            this.currentManager = new CertificateManager();

            this.currentCertificate = certificate;

            InitFrom(formMode);
        }

        /// <summary>
        /// Needed for DUPLICATE mode: saving a duplicate calls OnSyncCertificate on this list form.
        /// </summary>
        public FrmWysiwygEditor(uint formMode, Certificate certificate, FrmCertificates frmCertificates)
            : this(formMode, certificate)
        {
            this.frmCertificates = frmCertificates;
        }

        /// <summary>
        /// Sets both the formatting culture and the UI culture of the current thread, which also
        /// governs later ToString calls such as the font sizes stored in OnPageFontChange.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            CultureInfo info = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = info;
            Thread.CurrentThread.CurrentUICulture = info;
        }

        private void InitFrom(uint formMode)
        {
            // Adding rows depends on the numeric order of FormMode: every mode numbered below
            // DUPLICATE may add rows. SIM import and the Word button are enabled only for a new
            // certificate.
            btnAddNewMacroString.Enabled = (formMode < (int)FormMode.FORM_MODE_DUPLICATE);
            btnSim.Enabled = (formMode == (int)FormMode.FORM_MODE_NEW);
            btnWord.Enabled = (formMode == (int)FormMode.FORM_MODE_NEW);
        }

        private void InitPages(uint formMode, Certificate certificate)
        {
            // A reload runs this again: the handlers are taken off first, so each is added once.
            mainPanel.ScrollMouseWheel -= mainPanel_ScrollMouseWheel;
            // Both the Designer and this method subscribe the wheel and vertical handlers;
            // removing first keeps the count from growing on every reload.
            mainPanel.ScrollVertical -= mainPanel_ScrollVertical;
            mainPanel.ScrollHorizontal -= OnScrollHorizontal;
            mainPanel.ScrollMouseWheel += mainPanel_ScrollMouseWheel;
            mainPanel.ScrollVertical += mainPanel_ScrollVertical;
            mainPanel.ScrollHorizontal += OnScrollHorizontal;

            // The action returns the certificate prepared for display and the parameter is rebound
            // to it; the currentCertificate field itself is not reassigned here.
            certificate = currentAction.InitCertificateForGui(certificate);

            // TopLevel false lets the page form be hosted as a child control of the panel; it gets
            // pageNr 0.
            var page1 = new Page1(formMode, certificate, 0, this) { TopLevel = false };
            pages.Add(page1);
            mainPanel.Controls.Add(page1);

            try
            {
                // An exception from Show is only written to the console; loading goes on with
                // page1 already in the list.
                page1.Show();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }

            // Each good places only its first sub-item; when the current page reports full, pageNr
            // advances and a new page is appended as needed. Example: if page 0 fills after three
            // goods, the fourth moves pageNr to 1 and AddNewPage creates page 1. Each item is
            // assumed to have at least one sub-item.
            int pageNr = 0;
            foreach (CertificateItem certificateItem in certificate.Items)
            {
                while (pageNr >= pages.Count) AddNewPage();
                while (pages[pageNr].IsFull())
                {
                    pageNr++;
                    if (pageNr >= pages.Count) AddNewPage();
                }
                // The page itself lets the row flow on through the content handlers below if it
                // does not fit.
                pages[pageNr].AddMacroString(certificateItem.SubItems[0]);
            }

            // Если нет товаров в сертификате - добавим одну группу
            if (pages[0].msList.Count == 0)
                pages[0].AddMacroString();
        }

        private void FrmWysiwygEditor_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Every page is validated even after one fails, then a single AppValidateException is
        /// raised.
        /// </summary>
        private void ValidatePages()
        {
            bool isValid = true;
            foreach (Page page in pages)
            {
                if (!page.ValidatePage()) isValid = false;
            }

            if (!isValid) throw new AppValidateException("Не все данные заполнены правильно");
        }

        private void ClosePages()
        {
            // Closes each MDI child of this form.
            Form[] forms = this.MdiChildren;
            foreach (Form form in forms)
            {
                form.Close();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Hands the edited certificate to the action first; its BlankNo is read back through
            // getModel at the end of saving.
            this.currentAction.setModel(currentCertificate);
            // ValidateChildren commits the pending values of the rows before the pages are
            // checked (Form.Validate, for the focused control, does nothing under Mono).
            ValidateChildren();

            // ValidateTable runs only if ValidatePages did not throw. A warning asks Yes/No and
            // saving continues on Yes; a validation error is shown and the form stays open.
            try
            {
                ValidatePages();
                ValidateTable();
            }
            catch (AppValidateWarningException ex)
            {
                DialogResult result = MessageBox.Show(
                    this,
                    ex.Message + " Продолжить?",
                    localRm.GetString("message_warning"),
                    MessageBoxButtons.YesNo
                    );
                if (result == DialogResult.No) return;
            }
            catch (AppValidateException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
                return;
            }

            // The rows are bound to sub-items: they are collapsed into the goods (and the pages
            // rebuilt on them) before saving. NEW, EDIT and MOVE save through the action.
            // DUPLICATE creates a copy and refreshes it in the list form.
            ReloadDocument();
            // Modes other than these four persist nothing but still go on to the ARM settings and
            // closing.
            if ((uint)this.Tag == (uint)FormMode.FORM_MODE_NEW || (uint)this.Tag == (uint)FormMode.FORM_MODE_EDIT || (uint)this.Tag == (uint)FormMode.FORM_MODE_MOVE)
            {
                try
                {
                    this.currentAction.SaveCertificateFromEditor(this.currentCertificate);
                }
                catch (AppValidateException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_certificate_save_newcertificate", ex);
                    return;
                }
            }
            else if ((uint)this.Tag == (uint)FormMode.FORM_MODE_DUPLICATE)
            {
                try
                {
                    this.currentManager.CreateDuplicateCertificate(this.currentCertificate);
                    // The list form is told to refresh the certificate by its Id.
                    this.frmCertificates.OnSyncCertificate(new int[] { this.currentCertificate.Id });
                }
                catch (AppValidateException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (AppException ex)
                {
                    ErrorMessage.ShowAndLog(ex.Message, ex);
                    return;
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_certificate_save_newcertificate", ex);
                    return;
                }
            }

            // Load before set so the other ARM settings are kept; the saved LastBlankNr is the
            // BlankNo of the action's model. Skipped for MOVE and when no ARM is current.
            if ((uint)this.Tag != (uint)FormMode.FORM_MODE_MOVE)
            {
                Arm currentArm = GlobalContextService.GetCurrentArm();
                if (currentArm != null)
                {
                    IArmManager armManager = ArmManager.Instance;
                    armManager.LoadArmSettings(currentArm);
                    currentArm.ArmSettings.SetInt("LastBlankNr", currentAction.getModel().BlankNo);
                    armManager.SaveArmSettings(currentArm);
                    GlobalContextService.SetCurrentArm(currentArm);
                }
            }

            // Every failure above returns early, so the form stays open and CertificateChanged is
            // raised only after a save that went through.
            Close();
            OnCertificateChanged();
        }

        private void FrmWysiwygEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        internal Page2 AddNewPage()
        {
            // Mono gives the keyboard focus to a form being shown, even one that is not top level:
            // the field being typed in, whose text flows onto the new page, takes it back.
            Control typing = ActiveControl;
            // Walks down nested container controls to the innermost focused control, which is the
            // one refocused after Show.
            while (typing is ContainerControl && ((ContainerControl)typing).ActiveControl != null)
                typing = ((ContainerControl)typing).ActiveControl;

            // The new page is always appended, so its pageNr is the current count and the index
            // rule holds. It is built from currentCertificate, not from the object InitPages
            // prepared.
            Page2 page2 = new Page2((uint)Tag, currentCertificate, pages.Count, this);
            page2.TopLevel = false;
            pages.Add(page2);
            mainPanel.Controls.Add(page2);
            page2.Show();
            if (typing != null)
                typing.Focus();
            return page2;
        }

        /// <summary>
        /// Returns page pageNr+1, or appends a new one when it does not exist. Example: with two
        /// pages and pageNr 1, the check 1 &lt; 2 holds and page 2 is created. Since AddNewPage
        /// appends at the end, the created page is the next one only when pageNr is the last page.
        /// </summary>
        public Page GetNextPageByNr(int pageNr)
        {
            if (pages.Count - 1 < pageNr + 1 || pages[pageNr + 1] == null)
                return AddNewPage();
            else
                return pages[pageNr + 1];
        }

        /// <summary>
        /// Out-of-range numbers, negative or too large, give null instead of an exception, so
        /// callers check for null.
        /// </summary>
        public Page GetPageByNr(int pageNr)
        {
            try
            {
                return pages[pageNr];
            }
            catch (ArgumentOutOfRangeException e)
            {
                return null;
            }
        }

        public void ActivateCurrentPage(int pageNr)
        {
            // A missing page is ignored; the page is scrolled to only when it is a descendant of
            // this form.
            Page activePage = GetPageByNr(pageNr);
            if (activePage != null)
            {
                if (this.Contains(activePage))
                {
                    Point autoScrollPoint = this.ScrollToControl(activePage);
                    this.SetDisplayRectLocation(autoScrollPoint.X, -autoScrollPoint.Y);
                    this.ScrollControlIntoView(activePage);
                }
            }
        }

        /// <summary>
        /// Removing shifts the later pages down one index, so their pageNr values are reset right
        /// after.
        /// </summary>
        public void DeletePage(int pageNr)
        {
            Page page = GetPageByNr(pageNr);
            if (page == null)
                return;
            pages.Remove(page);
            page.Dispose();
            ReindexPages();
        }

        /// <summary>
        /// Disposes every page without reindexing; callers rebuild the list with InitPages right
        /// afterwards.
        /// </summary>
        private void DeleteAllPages()
        {
            while (pages.Count > 0)
            {
                Page page = pages[0];
                pages.Remove(page);
                page.Dispose();
            }
        }

        /// <summary>
        /// Y of the previous page's location, or 0 for the first page, which has none before it.
        /// </summary>
        internal int GetPrevPageLocation(int pageNr)
        {
            Page prevPage = GetPageByNr(pageNr - 1);
            if (prevPage != null)
                return prevPage.Location.Y;
            return 0;
        }

        /// <summary>
        /// Page 0 has no predecessor and gives null; a number past the end throws from the list
        /// indexer.
        /// </summary>
        internal Page GetPrevPageByNr(int pageNr)
        {
            if (pageNr == 0)
                return null;
            else
                return pages[pageNr - 1];
        }

        /// <summary>
        /// The open event is raised before the pages exist; the first page gets focus once they are
        /// built.
        /// </summary>
        private void FrmWysiwygEditor_Load(object sender, EventArgs e)
        {
            System.Windows.Forms.Clipboard.Clear();
            OnWysiwygEditorOpen();
            InitPages((uint)Tag, currentCertificate);
            pages[0].SetFocus();
        }

        /// <summary>
        /// Throws when the list is empty.
        /// </summary>
        internal Page GetLastPage()
        {
            return pages[pages.Count - 1];
        }

        internal void AfterDeleteGood()
        {
            // Goes backwards so deleting a page does not shift pages not yet visited; DeletePage
            // reindexes each time, so pageNr still equals the index. The Page1 is kept even when
            // it has no rows.
            for (int i = pages.Count - 1; i >= 0; i--)
            {
                if (pages[i].GetType() != typeof(Page1) && pages[i].msList.Count == 0)
                {
                    DeletePage(pages[i].pageNr);
                }
            }
            ReindexPages();
        }

        /// <summary>
        /// Restores the rule that pageNr equals the index and repositions each page for the current
        /// scroll offset.
        /// </summary>
        public void ReindexPages()
        {
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].pageNr = i;
                pages[i].RelocatePage(pageOffset);
            }
        }



        private void btnAddNewMacroString_Click(object sender, EventArgs e)
        {
            // The row goes to the first page that is not full; if every page is full, nothing is
            // added.
            foreach (Page page in pages)
            {
                if (!page.IsFull())
                {
                    page.AddMacroString();
                    return;
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mainPanel_ScrollVertical(object sender, ScrollEventArgs e)
        {
            // Keeps the scroll position for later reindexing.
            pageOffset = e.NewValue;
        }

        public void mainPanel_ScrollMouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel event carries no new value, so the panel's position after the scroll is
            // read instead.
            pageOffset = this.mainPanel.AutoScrollVPos;
        }

        /// <summary>
        /// The row control is not moved: it is dropped from this page and the next page builds a
        /// new row from the same bound item. The resize handlers are detached while removing so the
        /// removal does not start another reflow.
        /// </summary>
        public void TransferMacroStringOnNextPage(Page page, MacroString macroString)
        {
            Page nextPage = GetNextPageByNr(page.pageNr);
            page.RemoveContentsResizedHandlerInString();
            page.msList.Remove(macroString);
            page.AddContentsResizedHandlerInString();
            nextPage.InsertMacroString((CertificateItem)macroString.bsCertificateItem.DataSource);
            page.Refresh();
            nextPage.Refresh();
        }

        /// <summary>
        /// The row's item is appended on the previous page; a page left with no rows is closed and
        /// deleted, which renumbers the later pages.
        /// </summary>
        public void TransferMacroStringOnPrevPage(Page page, MacroString macroString)
        {
            Page prevPage = GetPrevPageByNr(page.pageNr);
            page.msList.Remove(macroString);

            prevPage.AddMacroString((CertificateItem)macroString.bsCertificateItem.DataSource);
            if (page.IsEmpty())
            {
                page.Close();
                DeletePage(page.pageNr);
            }
            else page.Refresh();
            prevPage.Refresh();
        }

        public void MergeAndTransferMacroStringOnNextPage(Page page, MacroString macroString)
        {
            // With no further sub-item of the same good after this row, the row simply moves whole
            // to the next page.
            CertificateItem nextSubItem = page.GetNextSubItem((CertificateItem)macroString.bsCertificateItem.DataSource);
            if (nextSubItem == null)
            {
                TransferMacroStringOnNextPage(page, macroString);
            }
            else
            {
                MacroString nextMacroString = page.GetNextMacroString(page.pageNr);

                // The row is merged only with a next row of the same good (same Parent); if the
                // next row belongs to another good, or there is none, nothing moves.
                if (nextMacroString != null && ((CertificateItem)nextMacroString.bsCertificateItem.DataSource).Parent.Equals(((CertificateItem)macroString.bsCertificateItem.DataSource).Parent))
                {
                    // The action combines both sub-items into one; the row here is removed and the
                    // next page's row replaced by the merged item, so the good keeps a single
                    // continuation.
                    CertificateItem mergedItem = currentAction.MergeSubItems((CertificateItem)macroString.bsCertificateItem.DataSource, (CertificateItem)nextMacroString.bsCertificateItem.DataSource);

                    page.RemoveContentsResizedHandlerInString();
                    page.msList.Remove(macroString);
                    page.RenderedTable();
                    page.AddContentsResizedHandlerInString();

                    Page nextPage = GetNextPageByNr(page.pageNr);
                    nextPage.msList.Remove(nextMacroString);
                    nextPage.InsertMacroString(mergedItem);
                    nextPage.Refresh();
                }
            }
        }

        public void OnPageContentMaximize(object sender, EventArgs e)
        {
            // A sender that is not one of the pages is ignored. Later pages are checked too, since
            // rows pushed onto them can make them overflow in turn.
            int pos = pages.IndexOf((Page)sender);
            if (pos == -1) return;

            for (int i = pos; i < pages.Count; i++)
            {
                if (pages[i].IsOverflow())
                {
                    int height = 0;
                    int transferPos = -1;

                    // Finds the first row whose running height passes the table height. Example:
                    // table height 500 with rows of 200, 200 and 150 gives sums 200, 400, 550, so
                    // transferPos is 2.
                    foreach (MacroString ms in pages[i].msList)
                    {
                        height += ms.Height;
                        if (height > pages[i].table_height_px)
                        {
                            transferPos = pages[i].msList.IndexOf(ms);
                            break;
                        }
                    }

                    if (transferPos != -1)
                    {
                        bool first = true;
                        // Rows are taken from the end down to transferPos, so the lower indices
                        // still being visited stay valid while rows are removed. The last row is
                        // merged onward, middle rows move whole, and the row at transferPos is
                        // split. With three rows and transferPos 1: j=3 merges row 2, j=2 splits
                        // row 1. When transferPos is the last row, the split branch runs and no
                        // merge happens.
                        for (int j = pages[i].msList.Count; j > transferPos; j--)
                        {
                            if ((first) || ((j - 1) == transferPos))
                            {
                                if ((j - 1) == transferPos)
                                {
                                    MacroString ms = pages[i].msList[j - 1];

                                    int freeSpaceHeight = pages[i].GetFreeSpaceForThisString(ms);

                                    int nameHeight = MacroStringUtils.GetRichTextBoxHeightLines(ms,
                                        MacroStringUtils.GetColumnNameMaximumHeightFont(ms), 1);

                                    // The row is split only if more than one line in its tallest
                                    // name font fits in the space left; each tagged cell then
                                    // sends its overflowing text to the next page. Otherwise the
                                    // whole row moves.
                                    if (freeSpaceHeight > nameHeight)
                                    {
                                        foreach (Control ctl in ms.tlpMain.Controls)
                                        {
                                            if (ctl.Tag != null)
                                            {
                                                string text = ms.GetTransferTextForMaximize((string)ctl.Tag, freeSpaceHeight);
                                                pages[i].TransferOnNextPage(pages[i].pageNr, (string)ctl.Tag, text,
                                                    (CertificateItem)ms.bsCertificateItem.DataSource);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        TransferMacroStringOnNextPage(pages[i], ms);
                                    }
                                }
                                else if (first)
                                {
                                    MergeAndTransferMacroStringOnNextPage(pages[i], pages[i].msList[j - 1]);
                                    first = false;
                                }
                            }
                            else
                            {
                                TransferMacroStringOnNextPage(pages[i], pages[i].msList[j - 1]);
                            }
                        }
                    }
                }
            }
        }

        public void OnPageContentMinimize(object sender, AfterMacroStringSizeChangeEventArgs e)
        {
            int pos = pages.IndexOf((Page)sender);
            // Nothing is pulled back onto the last page, since no page follows it, or for a sender
            // not in the list.
            if (pos == -1 || pos == pages.Count - 1) return;

            for (int i = pos; i < pages.Count; i++)
            {
                if (pages[i].IsFreeSpaceForTextOnPage(e.FieldName))
                {
                    // Free height is the table height minus the current table height, compared
                    // with one line of the changed field in the page's last row.
                    int freeHeight = pages[i].table_height_px - pages[i].GetWholeTableHeight();
                    int newHeight = MacroStringUtils.GetRichTextBoxHeightLines(pages[i].msList[pages[i].msList.Count - 1], e.FieldName, 1);

                    if (freeHeight >= newHeight)
                    {
                        MacroString nextMS = pages[i].GetNextMacroString(pages[i].pageNr);
                        if (nextMS != null)
                        {
                            // If the last row's good continues in a further sub-item, text of the
                            // changed field is pulled from the next row and appended to the last
                            // row here.
                            CertificateItem subItem = pages[i].GetNextSubItem((CertificateItem)pages[i].msList[pages[i].msList.Count - 1].bsCertificateItem.DataSource);
                            if (subItem != null)
                            {
                                string text = nextMS.GetTransferText(e.FieldName, freeHeight);

                                if (!string.IsNullOrEmpty(text))
                                {
                                    pages[i].msList[pages[i].msList.Count - 1].AddValueEnd(e.FieldName, text, 0);
                                }
                            }
                            else
                            {
                                if (subItem == null)
                                {
                                    // The next row, a different good, is pulled back only if at
                                    // least a minimal row fits; a throwaway MacroString supplies
                                    // that minimum height.
                                    if (freeHeight >= (new MacroString()).MinimumSize.Height)
                                    {
                                        // A row that fits whole moves back; otherwise only as much
                                        // of its content as fits becomes a new first sub-item on
                                        // this page.
                                        if (freeHeight >= nextMS.Height)
                                            TransferMacroStringOnPrevPage(nextMS.owner, nextMS);
                                        else
                                        {
                                            // Keyed by field tag; Hashtable.Add throws on a
                                            // duplicate key, so each tagged control must have its
                                            // own Tag.
                                            Hashtable ht = new Hashtable(6);
                                            bool hasValues = false;
                                            foreach (Control ctl in nextMS.tlpMain.Controls)
                                            {
                                                if (ctl.GetType() == typeof(TextBox) && ctl.Tag != null && !string.IsNullOrEmpty((string)ctl.Tag))
                                                {
                                                    if (!string.IsNullOrEmpty(ctl.Text.Trim()))
                                                    {
                                                        ht.Add(ctl.Tag, ctl.Text);
                                                        ctl.Text = string.Empty;
                                                        // Writing the cleared text back to the bound item
                                                        // keeps the value from staying in both rows.
                                                        ctl.DataBindings["Text"].WriteValue();
                                                        hasValues = true;
                                                    }
                                                }
                                                if (ctl.GetType() == typeof(RichTextBox) && ctl.Tag != null && !string.IsNullOrEmpty((string)ctl.Tag))
                                                {
                                                    ht.Add(ctl.Tag, nextMS.GetTransferTextForMinimize((string)ctl.Tag, freeHeight));
                                                    if (!string.IsNullOrEmpty((string)ht[ctl.Tag]))
                                                        hasValues = true;
                                                }
                                            }
                                            // No new sub-item is created when nothing was
                                            // collected.
                                            if (hasValues)
                                            {
                                                pages[i].InsertMacroStringEnd(currentAction.AddFirstNewSubItemForGui(
                                                    pages[i].pageNr, ht, (CertificateItem)nextMS.bsCertificateItem.DataSource));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public void OnPageFontChange(object sender, MacroStringFontChangeEventArgs e)
        {
            // Each known field's new size is stored as text on its font-size property; an unknown
            // field name changes nothing but still triggers the reload.
            if (string.IsNullOrEmpty(e.FieldName))
                return;

            switch (e.FieldName)
            {
                case "PackageCount":
                    currentCertificate.FSize7 = e.NewFontSize.ToString();
                    break;
                case "Title":
                    currentCertificate.FSize8 = e.NewFontSize.ToString();
                    break;
                case "Origin":
                    currentCertificate.FSize9 = e.NewFontSize.ToString();
                    break;
                case "Brutto":
                    currentCertificate.FSize10 = e.NewFontSize.ToString();
                    break;
                case "Documents":
                    currentCertificate.FSize11 = e.NewFontSize.ToString();
                    break;
            }

            // A full rebuild reflows every row with the new font.
            ReloadDocument();
        }

        public void OnDeleteGood(object sender, DeleteMacroStringEventArgs e)
        {
            CertificateItem certificateItem = (CertificateItem)e.CurrentMacroString.bsCertificateItem.DataSource;
            // The list holds one entry per row of the good, so a page appears once for each of its
            // rows of that good.
            IList<Page> fPages = FindPagesForGood(certificateItem);
            if (fPages == null || fPages.Count == 0)
            {
                return;
            }

            // Every entry but the last removes only the row; the last one removes the good itself,
            // and the reload then rebuilds the pages from the certificate.
            for (int i = 0; i < fPages.Count; i++)
            {
                if (i == fPages.Count - 1)
                    fPages[i].FindDeleteGood(certificateItem);
                else fPages[i].FindDeleteMacroString(certificateItem, true);
            }

            ReloadDocument();
        }

        private IList<Page> FindPagesForGood(CertificateItem certificateItem)
        {
            // Pages in page order then row order, one per row whose item has the same Parent as
            // the given item; an empty list when there are none.
            var result = pages.SelectMany(page => page.msList, (page, mstring) => new
            {
                page,
                mstring
            })
                .Where(e => ((CertificateItem)e.mstring.bsCertificateItem.DataSource).Parent.Equals(certificateItem.Parent))
                .Select(e => e.page);
            if (result == null || result.Count() < 0) return null;

            return result.ToList();
        }

        private void ReloadDocument()
        {
            // Collapse must come first so sub-items split across pages become whole goods before
            // the pages are discarded and rebuilt.
            currentAction.CollapseCertificateItem(currentCertificate);
            DeleteAllPages();
            InitPages((uint)Tag, currentCertificate);
        }

        public void OnInsertMacroStringOnPageBefore(Object sender, InsertMacroStringBeforeEventArgs e)
        {
            Page page = (Page)sender;

            // Only checks that the row is on the sending page.
            int fndPos = page.msList.IndexOf(e.CurrentMacroString);
            if (fndPos < 0) return;

            // The new sub-item goes before the first row of the good anywhere in the document, not
            // before the clicked row.
            MacroString firstMS = GetFirstMacroStringByParentItem(((CertificateItem)e.CurrentMacroString.bsCertificateItem.DataSource).Parent);
            if (firstMS == null) return;

            CertificateItem newSubItem = currentAction.InsertNewItemForGui(currentCertificate, ((CertificateItem)firstMS.bsCertificateItem.DataSource).Parent);
            if (newSubItem == null) return;

            int pos = firstMS.owner.msList.IndexOf(firstMS);
            if (pos < 0) return;
            firstMS.owner.InsertMacroString(newSubItem, pos);
        }

        /// <summary>
        /// First row, in page then row order, whose item's Parent equals the given good; null when
        /// none matches.
        /// </summary>
        private MacroString GetFirstMacroStringByParentItem(CertificateItem parentItem)
        {
            var result = pages.SelectMany(page => page.msList, (page, mstring) => new
            {
                page,
                mstring
            })
                .Where(e => ((CertificateItem)e.mstring.bsCertificateItem.DataSource).Parent.Equals(parentItem))
                .Select(e => e.mstring);
            if (result == null || result.Count() <= 0) return null;

            return result.ToArray()[0];
        }

        private MacroString GetPrevMacroString(Page currentPage, MacroString macroString)
        {
            // Prefers the previous row on the same page; otherwise the action's previous item is
            // looked up.
            MacroString resultMacroString = currentPage.GetPrevMacroString(macroString);
            if (resultMacroString == null)
            {
                CertificateItem prevItem = currentAction.GetPrevItem(currentCertificate, (CertificateItem)macroString.bsCertificateItem.DataSource);
                // With no previous item, the first row of page 0 is returned, or null when page 0
                // has no rows.
                if (prevItem == null && pages[0].msList.Count > 0)
                {
                    return pages[0].msList[0];
                }
                else if (prevItem == null && pages[0].msList.Count == 0)
                {
                    return null;
                }

                // Otherwise the first row belonging to the previous good, or null when none of its
                // rows is shown.
                var result = pages.SelectMany(page => page.msList, (page, mstring) => new
                {
                    page,
                    mstring
                })
                    .Where(e => ((CertificateItem)e.mstring.bsCertificateItem.DataSource).Parent.Equals(prevItem))
                    .Select(e => e.mstring);
                if (result == null || result.Count() <= 0) return null;

                return result.ToArray()[0];
            }
            else return resultMacroString;
        }

        private void btnSim_Click(object sender, EventArgs e)
        {
            // ShowDialog does not dispose the dialog on close, so it is disposed explicitly after
            // it returns.
            FrmSimConnection frmSimConnection = new FrmSimConnection();
            frmSimConnection.Owner = this;
            frmSimConnection.SimDownloadDocument += OnSimDownloadDocument;
            frmSimConnection.ShowDialog();
            frmSimConnection.Dispose();
        }

        private void OnSimDownloadDocument(object sender, SimDownloadDocumentEventArgs e)
        {
            try
            {
                // The current blank and reference numbers are passed in so they carry over to the
                // imported certificate. If preparation throws, the old certificate stays; if the
                // reload throws, the new one is already in place.
                this.currentCertificate = currentAction.SimDocumentPrepare(e.Document, this.currentCertificate.BlankNo, this.currentCertificate.ReferenceNo, Program.appSettings.AppType);

                ReloadDocument();
            }
            catch (AppException appException)
            {
                ErrorMessage.Show("message_error", appException.Message);
                log.Error("error_sim_document_download", appException);
            }
            catch (Exception exception)
            {
                ErrorMessage.Show("message_error", "system_error");
                log.Error("error_sim_document_download", exception);
            }
        }

        private void btnWord_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised from Load before the pages are built.
        /// </summary>
        public event WysiwygEditorOpenEventHandler WysiwygEditorOpen;
        public delegate void WysiwygEditorOpenEventHandler(object sender, EventArgs e);

        public virtual void OnWysiwygEditorOpen()
        {
            if (WysiwygEditorOpen != null)
                WysiwygEditorOpen(this, new EventArgs());
        }

        /// <summary>
        /// Raised from FormClosed, on every close including cancel.
        /// </summary>
        public event WysiwygEditorCloseEventHandler WysiwygEditorClose;
        public delegate void WysiwygEditorCloseEventHandler(object sender, EventArgs e);

        public virtual void OnWysiwygEditorClose()
        {
            if (WysiwygEditorClose != null)
                WysiwygEditorClose(this, new EventArgs());
        }

        private void FrmWysiwygEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            OnWysiwygEditorClose();
        }

        /// <summary>
        /// Raised only at the end of a successful save.
        /// </summary>
        public event CertificateChangedEventHandler CertificateChanged;
        public delegate void CertificateChangedEventHandler(object sender, EventArgs e);

        public virtual void OnCertificateChanged()
        {
            if (CertificateChanged != null)
                CertificateChanged(this, new EventArgs());
        }

        private void OnScrollHorizontal(object sender, ScrollEventArgs e)
        {

        }

        private void OnScrollVertical(object sender, ScrollEventArgs e)
        {

        }

        public void OnMainPanel_Focused(object sender, EventArgs e)
        {
            // Moves the keyboard focus to the scrolling panel.
            mainPanel.Focus();
        }

        private void ValidateTable()
        {
            IList<CertificateItem> errorItemList = new List<CertificateItem>();

            CertificateItem item, currentItem;
            foreach (Page page in pages)
            {
                foreach (MacroString mstring in page.msList)
                {
                    // Each row's item is mapped to its collapsed good by the action; a null result
                    // is skipped.
                    item = mstring.bsCertificateItem.DataSource as CertificateItem;
                    currentItem = currentAction.GetCollapseCertificateItem(item);

                    if (currentItem != null && !currentItem.IsValidString())
                    {
                        // Counts distinct row items whose good fails IsValidString.
                        if (!errorItemList.Contains(item)) errorItemList.Add(item);
                    }
                }
            }

            // Raised as a warning, so saving asks the user and may still go on.
            if (errorItemList.Count > 0)
                throw new AppValidateWarningException(
                    string.Format("Неправильно заполнено {0} товаров. Необходимо, чтобы у каждого товара были заполнены поля ИНН, кол-во, единицы измерения.", errorItemList.Count)
                    );
        }
    }
}
