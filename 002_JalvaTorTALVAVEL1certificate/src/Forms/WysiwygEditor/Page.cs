/*
 * An abstract WinForms form that shows one printed page in the WYSIWYG certificate editor: it
 * turns fixed inch sizes into pixels using the screen DPI, places itself inside the owning
 * FrmWysiwygEditor, and keeps an ordered list of MacroString rows stacked in a table of height
 * table_height_px. Most of the logic sums row or text heights against that table height to decide
 * whether the page overflows, is full or has room. When a row grows or shrinks, the page moves
 * text or whole rows to the next page, or pulls text back, through the owner and its currentAction
 * model object. Changes the owner must act on are raised as events that the certificate
 * constructor subscribes to the owner's handlers. Derived pages supply row creation, insertion,
 * lookup, table rendering and focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.Forms.controls;
using JalvaTor.Framework.action;
using System.Runtime.InteropServices;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using System.Threading;
using System.Globalization;
using JalvaTor.TALVAVEL1_certificate.Forms.abstractForm;

namespace JalvaTor.TALVAVEL1_certificate.Forms.WysiwygEditor
{
    [ConcreteClass(typeof(Form))]
    [System.ComponentModel.TypeDescriptionProvider(typeof(GeneralConcreteClassProvider))]
    public abstract class Page : Form
    {
        /// <summary>
        /// Page size in inches, turned into pixels in InitForm; at 96 DPI the width is 8.3 * 96 =
        /// 796.8, rounded to 797 px, and the height is 11.7 * 96 = 1123.2, rounded to 1123 px.
        /// </summary>
        private const double page_height_inch = 11.7;
        private const double page_width_inch = 8.3;
        /// <summary>
        /// In pixels, not inches: it is the gap above the first page and between pages in
        /// RelocatePage, and the offset from the owner's client corner in Page_Load.
        /// </summary>
        protected const int space_between_pages = 50;

        /// <summary>
        /// Margins in inches; top and bottom are scaled by DpiY and left and right by DpiX, so at
        /// 96 DPI the top margin is 0.4 * 96 = 38.4, rounded to 38 px.
        /// </summary>
        private const double page_padding_top_inch = 0.4;
        private const double page_padding_left_inch = 0.8;
        private const double page_padding_right_inch = 0.6;
        private const double page_padding_bottom_inch = 0.55;
        
        //Font
        protected const float DEFAULT_FONT_SIZE = 10f;
        protected const float MIN_FONT_SIZE = 6f;

        protected const double grafa12_height_inch = 2.8;
        protected const double grafa6_height_inch = 0.4;
        protected const double grafa6_width_inch = 0.35;
        protected const double grafa7_width_inch = 0.9;
        protected const double grafa8_width_inch = 3.0;
        protected const double grafa9_width_inch = 0.9;
        protected const double grafa10_width_inch = 0.9;
        protected const double grafa11_width_inch = 0.9;

        protected const double table_header_height_inch = 0.5;

        /// <summary>
        /// In pixels. IsFull reports the page as full once less than this much table height is
        /// left, even though some space may remain.
        /// </summary>
        private const int macro_string_minimum_height = 42;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the Certificate given to the second constructor; DeleteGoodByMacroString reads it
        /// back to set the model before deleting.
        /// </summary>
        protected BindingSource bsCertificate;

        /// <summary>
        /// Top of this page in the owner's client coordinates; RelocatePage recomputes it, and for
        /// pages after the first it is derived from the previous page's position.
        /// </summary>
        protected int location_y = space_between_pages;

        //obiekty graficzne
        protected System.Drawing.Graphics newGraphics;   // renders a drawing surface
        /// <summary>
        /// Zero until InitForm runs, then the page size in screen pixels used by MoveWindow and
        /// RelocatePage.
        /// </summary>
        protected int page_height_px;
        protected int page_width_px;

        /// <summary>
        /// Horizontal position that centres the page in the owner, set by RelocatePage.
        /// </summary>
        protected int location_x;

        protected int page_padding_top_px;
        protected int page_padding_left_px;
        protected int page_padding_right_px;
        protected int page_padding_bottom_px;

        /// <summary>
        /// Height in pixels available for rows; every overflow and free-space calculation in this
        /// class subtracts row or text heights from it.
        /// </summary>
        public int table_height_px;

        /// <summary>
        /// Page index; RelocatePage treats 0 as the first page and positions any other page below
        /// the one before it.
        /// </summary>
        public int pageNr;
        /// <summary>
        /// The editor that hosts the page; page lookup, page positions, row transfers and model
        /// actions all go through it.
        /// </summary>
        public FrmWysiwygEditor owner;

        /// <summary>
        /// These events are raised only through the protected On... methods below; the certificate
        /// constructor connects all of them to the owner except PageFontChanged.
        /// </summary>
        public delegate void PageContentMaximizeEventHandler(object sender, EventArgs e);
        public event PageContentMaximizeEventHandler PageContentMaximize;

        public delegate void PageContentMinimizeEventHandler(object sender, AfterMacroStringSizeChangeEventArgs e);
        public event PageContentMinimizeEventHandler PageContentMinimize;

        public delegate void PageFontChangeEventHandler(object sender, MacroStringFontChangeEventArgs e);
        public event PageFontChangeEventHandler PageFontChange;

        public delegate void PageFontChangedEventHandler(object sender, MacroStringEventArgs e);
        public event PageFontChangedEventHandler PageFontChanged;

        public delegate void DeleteGoodFromPageEventHandler(object sender, DeleteMacroStringEventArgs e);
        public event DeleteGoodFromPageEventHandler DeleteGoodFromPage;

        public delegate void InsertMacroStringOnPageBeforeEventHandler(object sender, InsertMacroStringBeforeEventArgs e);
        public event InsertMacroStringOnPageBeforeEventHandler InsertMacroStringOnPageBefore;

        /// <summary>
        /// Native call used by Page_Load to set position and size in one step; a TypeLoadException
        /// from it is caught there.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        protected static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The Graphics object comes from Graphics.FromHwnd in InitForm and is kept for the
            // page's lifetime, so it is released here together with the designer components.
            if (disposing && newGraphics != null)
            {
                newGraphics.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bsCertificate = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).BeginInit();
            this.SuspendLayout();
            // 
            // Page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 270);
            this.Name = "Page";
            this.Text = "Page";
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Rows in top-to-bottom order; height sums, the overflow search and
        /// GetFreeSpaceForThisString all rely on list order matching stacking order.
        /// </summary>
        public IList<MacroString> msList = new List<MacroString>();

        protected Page()
        {
            // The culture is set on the current thread before any controls are built, so it
            // affects everything else running on that thread, not just this page; an unknown
            // culture name makes the CultureInfo constructor throw.
            SetCultureInfo(Program.appSettings.Culture);

            InitializeComponent();
            // InitForm reads this.Handle, which creates the native window, so pixel sizes and
            // padding are ready before any derived constructor body runs.
            InitForm();
        }

        /// <summary>
        /// Chaining to this() means sizes are computed before the fields are set; owner must be
        /// non-null because its handler methods are bound to the page events right away.
        /// </summary>
        protected Page(Certificate certificate, int pageNr, FrmWysiwygEditor owner)
            : this()
        {
            this.bsCertificate.DataSource = certificate;
            this.pageNr = pageNr;
            this.owner = owner;

            this.PageContentMaximize += new PageContentMaximizeEventHandler(owner.OnPageContentMaximize);
            this.PageContentMinimize += new PageContentMinimizeEventHandler(owner.OnPageContentMinimize);
            this.PageFontChange += new PageFontChangeEventHandler(owner.OnPageFontChange);
            this.DeleteGoodFromPage += new DeleteGoodFromPageEventHandler(owner.OnDeleteGood);
            this.InsertMacroStringOnPageBefore += new InsertMacroStringOnPageBeforeEventHandler(owner.OnInsertMacroStringOnPageBefore);
        }

        private void SetCultureInfo(string culture)
        {
            CultureInfo newCulture = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = newCulture;
            Thread.CurrentThread.CurrentUICulture = newCulture;
        }

        protected virtual void InitForm()
        {
            // The DPI of this window's drawing surface drives every inch-to-pixel conversion
            // below.
            this.newGraphics = Graphics.FromHwnd(this.Handle);

            this.page_width_px = Convert.ToInt32(page_width_inch * newGraphics.DpiX);
            this.page_height_px = Convert.ToInt32(page_height_inch * newGraphics.DpiY);

            this.page_padding_top_px = Convert.ToInt32(page_padding_top_inch * newGraphics.DpiY);
            this.page_padding_left_px = Convert.ToInt32(page_padding_left_inch * newGraphics.DpiX);
            this.page_padding_right_px = Convert.ToInt32(page_padding_right_inch * newGraphics.DpiX);
            this.page_padding_bottom_px = Convert.ToInt32(page_padding_bottom_inch * newGraphics.DpiY);

            // Form padding is set from the margins, so docked or anchored child controls are laid
            // out inside them.
            this.Padding = new System.Windows.Forms.Padding(page_padding_left_px, page_padding_top_px, page_padding_right_px, page_padding_bottom_px);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // MoveWindow resizes the native window outside WinForms, so UpdateBounds must follow
            // to sync Bounds. RelocatePage then sets the real position. Under Mono user32 has no
            // MoveWindow; the size set by Page1/Page2 stands there.
            try
            {
                // Sets an initial position next to the owner's client corner plus the page gap and
                // sizes the window to the page's pixel dimensions.
                MoveWindow(this.Handle, owner.ClientRectangle.X + space_between_pages, owner.ClientRectangle.Y + space_between_pages, page_width_px, page_height_px, true);
            }
            catch (TypeLoadException)
            {
            }
            this.UpdateBounds();

            RelocatePage(0);
            
            
        }

        /// <summary>
        /// offset affects only page 0; every later page stacks under the value
        /// owner.GetPrevPageLocation returns, so pages must be relocated in increasing pageNr order
        /// for the chain to use fresh positions. Example: owner width 1000 and page width 797 give
        /// x = 203 / 2 = 101 (integer division); page 0 with offset 120 gets y = -120 + 50 = -70,
        /// and page 1 with height 1123 gets -70 + 1123 + 50 = 1103 if the previous location
        /// returned is -70. An owner narrower than the page gives a negative x.
        /// </summary>
        public void RelocatePage(int offset)
        {
            
            this.location_x = (owner.ClientSize.Width - this.page_width_px) / 2;

            if (pageNr == 0)
            {
                this.location_y = (-1 * offset) + space_between_pages;                
            }
            else
            {                
                this.location_y = owner.GetPrevPageLocation(this.pageNr) + this.page_height_px + space_between_pages;
            }
            
           
            this.Location = new System.Drawing.Point(location_x, location_y);
        }

        /// <summary>
        /// Each raise helper checks for subscribers first, so a page built with the parameterless
        /// constructor, which subscribes nothing, raises without error.
        /// </summary>
        protected virtual void OnPageContentMaximize()
        {
            if (PageContentMaximize != null)
                PageContentMaximize(this, new EventArgs());
        }

        protected virtual void OnPageContentMinimize(string fieldName)
        {
            if (PageContentMinimize != null)
                PageContentMinimize(this, new AfterMacroStringSizeChangeEventArgs(fieldName));
        }

        protected virtual void OnPageFontChange(float newFontSize, string fieldName)
        {
            if (PageFontChange != null)
                PageFontChange(this, new MacroStringFontChangeEventArgs(newFontSize, fieldName));
        }

        protected virtual void OnPageFontChanged(string fieldName)
        {
            // The second argument is always 0 here; only the field name is passed on.
            if (PageFontChanged != null)
                PageFontChanged(this, new MacroStringEventArgs(fieldName, 0));
        }

        protected virtual void OnDeleteGoodFromPage(MacroString macroString)
        {
            if (DeleteGoodFromPage != null)
                DeleteGoodFromPage(this, new DeleteMacroStringEventArgs(macroString));
        }

        protected virtual void OnInsertMacroStringOnPageBefore(MacroString macroString)
        {
            if (InsertMacroStringOnPageBefore != null)
                InsertMacroStringOnPageBefore(this, new InsertMacroStringBeforeEventArgs(macroString));

        }

        /// <summary>
        /// Row creation, insertion, lookup and rendering are left to derived pages; the transfer
        /// logic below calls AddMacroString, InsertMacroString, InsertMacroStringEnd and
        /// GetNextMacroString.
        /// </summary>
        public abstract void AddMacroString(CertificateItem item);

        public abstract void AddMacroString();

        public abstract void InsertMacroString(CertificateItem item, int idx);

        public abstract void InsertMacroString(CertificateItem item);

        public abstract void InsertMacroStringWithoutEvents(CertificateItem item);

        public abstract void InsertMacroStringEnd(CertificateItem item);

        public abstract void InsertMacroStringEndWithoutEvents(CertificateItem item);

        public abstract void RenderedTable();

        public abstract MacroString GetNextMacroString(MacroString macroString);

        public abstract MacroString GetNextMacroString(int pageNr);

        public abstract MacroString GetPrevMacroString(MacroString macroString);        

        /// <summary>
        /// sender must be a MacroString. If the space offered is less than one line of the field,
        /// nothing moves; otherwise the text that does not fit is taken from the row and sent to
        /// the page after the row's own page, which can differ from this page.
        /// </summary>
        public void OnMacroStringMaximize(object sender, MacroStringEventArgs e)
        {
            int minHeight = MacroStringUtils.GetRichTextBoxHeightLines((MacroString)sender, e.FieldName, 1);
            if (e.Available_size < minHeight)
                return;
            string textNew = ((MacroString)sender).GetTransferTextForMaximize(e.FieldName, e.Available_size);
            this.TransferOnNextPage(((MacroString)sender).owner.pageNr, e.FieldName, textNew, (CertificateItem)((MacroString)sender).bsCertificateItem.DataSource);
        }

        /// <summary>
        /// When a row shrinks, text for the field is pulled back from the row GetNextMacroString
        /// returns for this page number and appended at the cursor position, but only when the
        /// sender's item has a following sub-item in the model and the pulled text is not empty.
        /// </summary>
        public void OnMacroStringMinimize(object sender, MacroStringMinimizeEventArgs e)
        {
            MacroString ms = GetNextMacroString(this.pageNr);
            if (ms != null)
            {
                CertificateItem nextSubItem = GetNextSubItem((CertificateItem)((MacroString)sender).bsCertificateItem.DataSource);
                if (nextSubItem != null)
                {
                    string textNew = ms.GetTransferText(e.FieldName, e.Available_size);
                    if (!String.IsNullOrEmpty(textNew))
                        ((MacroString)sender).AddValueEnd(e.FieldName, textNew, e.Current_cursor_pos);
                }
            }           

        }

        /// <summary>
        /// Needs at least one row, since the last row is indexed. PageContentMinimize is raised at
        /// once if the field's text leaves no room; it is raised again at the end unless there is
        /// room for one line and no next row exists, in which case the method returns early. A page
        /// without room can therefore raise the event twice.
        /// </summary>
        public void OnAfterMacroStringMinimize(object sender, AfterMacroStringSizeChangeEventArgs e)
        {
            if (!this.IsFreeSpaceForTextOnPage(e.FieldName))            
                this.OnPageContentMinimize(e.FieldName);                                
            
            int freeSpace = this.GetFreeSpaceForText(e.FieldName);

            if (freeSpace >= MacroStringUtils.GetRichTextBoxHeightLines(msList[msList.Count - 1], MacroStringUtils.GetColumnNameMaximumHeightFont(msList[msList.Count - 1]), 1))
            {
                MacroString nextMs = GetNextMacroString(this.pageNr);
                if (nextMs == null)                                    
                    return;
            }      

            this.OnPageContentMinimize(e.FieldName);
        }

        /// <summary>
        /// If nothing overflows the owner is only notified. Otherwise the first row whose running
        /// height total passes the table height is found: for a table of 600 px and rows of 200,
        /// 250 and 300 the totals are 200, 450 and 750, so overflowIdx is 2.
        /// </summary>
        public void OnAfterMacroStringMaximize(object sender, AfterMacroStringSizeChangeEventArgs e)
        {
            if (this.IsOverflow() == false)
            {
                this.OnPageContentMaximize();
                return;
            }

            int sum = 0, overflowIdx = -1;

            foreach (MacroString ms in msList)
            {
                sum += ms.Height;
                if (sum > this.table_height_px)
                {
                    overflowIdx = this.msList.IndexOf(ms);
                    break;
                }
            }

            if (overflowIdx == -1)
                return;
           
            int c = msList.Count;
            
            bool first = true;

            // The loop runs from the last row back to the overflowing one, so lower indexes stay
            // valid if the owner removes moved rows. The last row is merged and moved, other rows
            // after the overflow are moved whole, and the overflowing row is handled last. With 4
            // rows and overflowIdx 1, row 3 is merged and moved, row 2 is moved and row 1 is split
            // or moved.
            for (int i = c; i > overflowIdx; i--)
            {
                int msIdx = i - 1;

                if ((first == false) && (msIdx > overflowIdx))
                {
                    this.owner.TransferMacroStringOnNextPage(this, msList[msIdx]);
                    this.OnPageContentMaximize();
                    continue;
                }
                else if (msIdx == overflowIdx)
                {
                    //Marker minHeight
                    int freeSpace = this.GetFreeSpaceForThisString(msList[msIdx]);
                    int minHeight = MacroStringUtils.GetRichTextBoxHeightLines(msList[msIdx], MacroStringUtils.GetColumnNameMaximumHeightFont(msList[msIdx]), 1);

                    // Space above the overflowing row that is no more than one line means the
                    // whole row is merged onto the next page; otherwise only the text beyond that
                    // space for e.FieldName moves on.
                    if (freeSpace <= minHeight)
                    {
                        this.owner.MergeAndTransferMacroStringOnNextPage(this, msList[msIdx]);
                        continue;
                    }
                    else
                    {
                        int freeRowsCount = freeSpace / minHeight;
                        string text = msList[msIdx].GetTransferTextForMaximize(e.FieldName, freeSpace);
                        this.TransferOnNextPage(this.pageNr, e.FieldName, text, (CertificateItem)msList[msIdx].bsCertificateItem.DataSource);
                        this.OnPageContentMaximize();
                    }
                }
                else if (first == true)
                {
                    this.owner.MergeAndTransferMacroStringOnNextPage(this, msList[msIdx]);                    
                    first = false;
                    this.OnPageContentMaximize();
                    continue;
                }
            }
        }

        /// <summary>
        /// Removes the sub-item from the model, then removes the row from the page its MacroString
        /// belongs to, which may not be this page.
        /// </summary>
        private void DeleteMacroString(MacroString mstring)
        {            
            this.owner.currentAction.DeleteSubItem((CertificateItem)mstring.bsCertificateItem.DataSource);

            Page page = this.owner.GetPageByNr(mstring.owner.pageNr);
            if (page == null)
                return;

            page.msList.Remove(mstring);
            mstring.Dispose();                    
        }

        /// <summary>
        /// withoutSubItem true removes and disposes only the row and leaves the model item in
        /// place.
        /// </summary>
        public virtual void DeleteMacroString(bool withoutSubItem, MacroString macroString)
        {
            if (!withoutSubItem)
                this.owner.currentAction.DeleteSubItem((CertificateItem)macroString.bsCertificateItem.DataSource);

            this.msList.Remove(macroString);
            macroString.Dispose();
        }
        

        /// <summary>
        /// pageNr here is the target page, not the source. A new sub-item holding value is created
        /// for that page and its row is appended at the end.
        /// </summary>
        internal void TransferOnPrevPage(int pageNr, string fieldName, string value, CertificateItem subItem)
        {
            Page prevPage = owner.GetPageByNr(pageNr);
            if (prevPage == null)
                return;

            CertificateItem newItem = owner.currentAction.AddNewSubItemForGui(prevPage.pageNr, fieldName, value, subItem);
            prevPage.InsertMacroStringEnd(newItem);
        }

        /// <summary>
        /// pageNr is the source page and the next page must exist, since it is used without a null
        /// check. If the sub-item has no following sub-item, a new one with value is created on the
        /// next page; otherwise value is prepended to the following sub-item's row on the next
        /// page. If that row is not found there, the method returns without placing the text.
        /// </summary>
        internal void TransferOnNextPage(int pageNr, string fieldName, string value, CertificateItem subItem)
        {
            if (string.IsNullOrEmpty(value))
                return;

            Page nextPage = owner.GetNextPageByNr(pageNr);

            CertificateItem nextSubItemInCurrentPage = owner.currentAction.GetNextSubItem(subItem);
            if (nextSubItemInCurrentPage == null)
            {
                CertificateItem newItem = owner.currentAction.AddNewSubItemForGui(nextPage.pageNr, fieldName, value, subItem);
                nextPage.InsertMacroString(newItem);
                return;
            }

            MacroString nextMacroString = GetMacroStringByItem(nextPage.pageNr, nextSubItemInCurrentPage);
            if (nextMacroString == null)
                return;

            nextMacroString.AddValueBegin(fieldName, value);
        }

        /// <summary>
        /// Moves a whole item: with no following sub-item, its row is deleted here and re-added on
        /// the next page. Otherwise the two sub-items are merged in the model and both rows are
        /// replaced by one row for the merged item on the next page; if the merge returns null,
        /// nothing changes.
        /// </summary>
        public void TransferItemOnNextPage(int pageNr, CertificateItem subItem)
        {
            Page pageCurrent = owner.GetPageByNr(pageNr);

            Page pageNext = owner.GetNextPageByNr(pageNr);

            CertificateItem nextSubItem = owner.currentAction.GetNextSubItem(subItem);
            if (nextSubItem == null)
            {
                pageCurrent.DeleteMacroString(subItem);
                pageNext.AddMacroString(subItem);
                return;
            }

            CertificateItem mergedItem = owner.currentAction.MergeSubItems(subItem, nextSubItem);
            if (mergedItem == null)
                return;

            pageCurrent.DeleteMacroString(subItem);
            pageNext.DeleteMacroString(nextSubItem);
            pageNext.AddMacroString(mergedItem);
        }

        /// <summary>
        /// Looks only on this page and removes only the row: the sub-item moves on to the next
        /// page and stays in the model.
        /// </summary>
        private void DeleteMacroString(CertificateItem subItem)
        {
            MacroString mstring = this.GetMacroStringByItem(pageNr, subItem);

            if (mstring == null)
                return;

            this.msList.Remove(mstring);
            mstring.Dispose();
            
        }

        /// <summary>
        /// Matching is by reference equality of the row's DataSource with subItem, and the first
        /// match wins; an unknown page gives null.
        /// </summary>
        public MacroString GetMacroStringByItem(int pageNr, CertificateItem subItem)
        {
            Page page = owner.GetPageByNr(pageNr);
            if (page == null || page.msList == null)
                return null;

            var msFound =
                from macroString in page.msList
                where macroString.bsCertificateItem.DataSource == subItem
                select macroString;

            if (msFound == null || msFound.Count() == 0)
                return null;

            return msFound.First();

        }

        public CertificateItem GetNextSubItem(CertificateItem subItem) {
            return owner.currentAction.GetNextSubItem(subItem);
        }

        /// <summary>
        /// Example: a table of 600 px holding rows of 570 px leaves 30 px, which is below 42, so
        /// the page counts as full.
        /// </summary>
        internal bool IsFull()
        {
            int freeSpace = this.table_height_px - this.GetWholeTableHeight();
            if ((freeSpace < 0) || (freeSpace < Page.macro_string_minimum_height))
                return true;

            return false;
        }

        /// <summary>
        /// Sums the heights of the rows listed before macroString: rows of 200 and 250 above it in
        /// a 600 px table leave 150. A row not in the list has index -1, so no rows count and the
        /// whole table height is returned.
        /// </summary>
        public int GetFreeSpaceForThisString(MacroString macroString)
        {
            int sum = msList
                .Where(x => msList.IndexOf(x) < msList.IndexOf(macroString))
                .Select(str => str.Height)
                .Sum();

            return this.table_height_px - sum;
        }

        /// <summary>
        /// Only a negative remainder counts; rows that fill the table exactly are not an overflow.
        /// </summary>
        public bool IsOverflow()
        {
            int freeSpace = this.table_height_px - this.GetWholeTableHeight();

            if (freeSpace < 0)
                return true;

            return false;
        }

        public void OnMacroStringFontChange(object sender, MacroStringFontChangeEventArgs e)
        {
            this.OnPageFontChange(e.NewFontSize, e.FieldName);
        }

        /// <summary>
        /// Text heights are summed per control position in tlpMain across the rows checked so far,
        /// so only positions 0 to 5 fit the array. Only tagged controls of exactly type RichTextBox
        /// count. A sum over the row's free space clamps the row to that space and returns true;
        /// otherwise a larger sum grows the row, so this check changes row heights as it runs.
        /// </summary>
        internal bool IsOverflowText()
        {
            int[] rtbSum = new int[6] {0, 0, 0, 0, 0, 0};

            foreach (MacroString msString in msList)
            {
                int freespace = GetFreeSpaceForThisString(msString);
                for (int i = 0; i < msString.tlpMain.Controls.Count; i++)
                {
                    Control ctrl = msString.tlpMain.Controls[i];
                    if (ctrl.Tag != null && ctrl.GetType().Equals(typeof(RichTextBox)))
                    {
                        rtbSum[i] += MacroStringUtils.GetRichTextBoxHeight((RichTextBox)ctrl);
                        if (rtbSum[i] > freespace)
                        {
                            msString.Height = freespace;
                            return true;
                        }

                        if (rtbSum[i] > msString.Height)
                            msString.Height = rtbSum[i];
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the field's text height in each row rather than the row heights, and can return a
        /// negative value when the text is taller than the table.
        /// </summary>
        internal int GetFreeSpaceForText(string fieldName)
        {
            int restSum = 0;

            foreach (MacroString msString in this.msList)
            {
                restSum += MacroStringUtils.GetRichTextBoxHeight(msString, fieldName);                
            }

            return this.table_height_px - restSum;
        }

        /// <summary>
        /// The one-line threshold comes from the first row only. With no rows, minHeight and sum
        /// stay 0, so the result is true whenever table_height_px is positive.
        /// </summary>
        public bool IsFreeSpaceForTextOnPage(string fieldName)
        {
            int sum = 0;

            bool first = true;

            int minHeight = 0;
            foreach (MacroString msString in this.msList)
            {
                if (first == true)
                {
                    minHeight = MacroStringUtils.GetRichTextBoxHeightLines(msString, MacroStringUtils.GetColumnNameMaximumHeightFont(msString), 1);
                    first = false;
                }

                sum += MacroStringUtils.GetRichTextBoxHeight(msString, fieldName);
            }

            int freespace = this.table_height_px - sum;
            if ((freespace >= minHeight) && freespace > 0)    //jeżeli pozostało jeszcze miejsce na pierwszej linii następnego pustego stringa
                return true;

            return false;
        }

        internal bool IsEmpty()
        {
            return this.msList == null || this.msList.Count == 0;
        }

        /// <summary>
        /// Sums control Height values, the same measure used by IsFull, IsOverflow and the overflow
        /// search.
        /// </summary>
        public int GetWholeTableHeight()
        {
            int ret = 0;

            foreach (MacroString macroString in msList)
            {
                ret += macroString.Height;
            }
            return ret;
        }

        public int GetFreeSpaceOnPage()
        {
            return this.table_height_px - this.GetWholeTableHeight();
        }

        /// <summary>
        /// Removal works with a new delegate because delegates bound to the same instance method
        /// compare equal; matching uses the exact RichTextBox type, as in the add method.
        /// </summary>
        public void RemoveContentsResizedHandlerInString()
        {
            foreach (MacroString macroString in msList)
            {
                foreach (Control ctrl in macroString.tlpMain.Controls)
                {
                    if (ctrl.GetType().Equals(typeof(RichTextBox)))
                        ((RichTextBox)ctrl).ContentsResized -= new ContentsResizedEventHandler(macroString.richTextBox_ContentsResized);
                }
            }
        }

        /// <summary>
        /// Each call subscribes again, so calling it twice without a removal in between makes every
        /// handler run twice per resize.
        /// </summary>
        public void AddContentsResizedHandlerInString()
        {
            foreach (MacroString macroString in msList)
            {
                foreach (Control ctrl in macroString.tlpMain.Controls)
                {
                    if (ctrl.GetType().Equals(typeof(RichTextBox)))
                        ((RichTextBox)ctrl).ContentsResized += new ContentsResizedEventHandler(macroString.richTextBox_ContentsResized);
                }
            }
        }

        public void OnDeleteGood(object sender, EventArgs e)
        {
            OnDeleteGoodFromPage((MacroString)sender);
        }

        /// <summary>
        /// Rows are matched by their item's Parent, not by the item itself; Single throws if more
        /// than one row on this page shares that parent.
        /// </summary>
        internal void FindDeleteMacroString(CertificateItem certificateItem, bool withoutSubItem)
        {
            var msFound =
                from mstring in this.msList
                where ((CertificateItem)mstring.bsCertificateItem.DataSource).Parent.Equals(certificateItem.Parent)
                select mstring;

            if (msFound == null || msFound.Count() == 0)
                return;

            MacroString msDeleted = msFound.Single<MacroString>();
            if (msDeleted == null)
                return;

            this.DeleteMacroString(withoutSubItem, msDeleted);
        }

        /// <summary>
        /// Same lookup by Parent as FindDeleteMacroString, but the whole item is deleted through
        /// DeleteItem instead of only a sub-item.
        /// </summary>
        internal void FindDeleteGood(CertificateItem certificateItem)
        {
            var msFound =
                            from mstring in this.msList
                            where ((CertificateItem)mstring.bsCertificateItem.DataSource).Parent.Equals(certificateItem.Parent)
                            select mstring;

            if (msFound == null || msFound.Count() == 0)
                return;

            MacroString msDeleted = msFound.Single<MacroString>();

            if (msDeleted == null)
                return;

            this.DeleteGoodByMacroString(msDeleted);
        }

        /// <summary>
        /// The cast requires currentAction to be an AbstractModelAction&lt;Certificate&gt;;
        /// pointing it at this page's certificate comes before the delete so the item is removed
        /// from that model.
        /// </summary>
        private void DeleteGoodByMacroString(MacroString macroString)
        {
            ((AbstractModelAction<Certificate>)this.owner.currentAction).setModel((Certificate)bsCertificate.DataSource);
            this.owner.currentAction.DeleteItem((CertificateItem)macroString.bsCertificateItem.DataSource);

            this.msList.Remove(macroString);
            macroString.Dispose();            
        }

        public void OnAddMacroString(object sender, EventArgs e)
        {
            this.AddMacroString();
        }

        public void OnInsertMacroStringBefore(object sender, EventArgs e)
        {
            this.OnInsertMacroStringOnPageBefore((MacroString)sender);
        }

        public void OnRichTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            owner.OnMainPanel_Focused(sender, new EventArgs());
        }

        /// <summary>
        /// Every row is validated, even after one fails, and the page is valid only if all rows
        /// are.
        /// </summary>
        public virtual bool ValidatePage()
        {
            bool valid = true;

            foreach (MacroString macroString in msList)
            {
                if (!macroString.ValidateString())
                    valid = false;
            }

            return valid;
        }

        public abstract void SetFocus();       
    }
}
