/*
 * Shows and edits one row of a certificate's goods table. Item order, package count, title and
 * criteria (tagged "Origin") sit in one row, and quantity over unit and INN over the OK code are
 * stacked in two nested panels. Each field's text is bound to a CertificateItem, and the fonts of
 * most fields are bound to size strings on the Certificate. When a rich box's content height
 * changes, the row grows or shrinks and raises size events to its owning Page. The page can then
 * pull or push text between rows through the public transfer and add-value methods, which cut text
 * and write it back to the item. The shared skip flag makes the resize that follows such a cut
 * change only the height, without raising the events again. The owner must be set, and one of the
 * Attach methods called, before the row is shown, because most handlers use owner without a null
 * check.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.TALVAVEL1_certificate.command;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util.exception;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.Forms.reference;
using JalvaTor.TALVAVEL1_certificate.Forms.WysiwygEditor;
using JalvaTor.TALVAVEL1_certificate.Forms.events;


namespace JalvaTor.TALVAVEL1_certificate.Forms.controls
{
    public partial class MacroString : UserControl
    {
        /// <summary>
        /// Font size used when a stored size string is empty and when a font menu item has no Tag.
        /// </summary>
        private const float DEFAULT_FONT_SIZE = 10.0f;
        private const int TEXT_PADDING = 5;

        /// <summary>
        /// Page that hosts this row. MaximizeCtrl, MinimizeCtrl, CuttingText, the Attach methods
        /// and the mouse-wheel forwarder use it without a null check. Only SetMacroString and
        /// MacroString_Resize check it for null.
        /// </summary>
        public Page owner;

        public MacroString()
        {
            // Runs before InitializeComponent because ApplyResources takes the current UI culture
            // to pick localized texts. The thread culture also decides the decimal separator used
            // by float.Parse in FontFormat and by Size.ToString in FontSizeParse.
            SetCultureInfo( Program.appSettings.Culture );
            InitializeComponent();

            // Wheel events on the three rich boxes go to the owner page, so a wheel turn before
            // owner is set would fail.
            tbPackageCount.MouseWheel += new MouseEventHandler(richTextBox_MouseWheel);
            tbTitle.MouseWheel += new MouseEventHandler(richTextBox_MouseWheel);
            tbCriteria.MouseWheel += new MouseEventHandler(richTextBox_MouseWheel);

            foreach (RichTextBox box in new RichTextBox[] { tbTitle, tbPackageCount, tbCriteria })
                MacroStringUtils.ContentsResizedOnTextChanged(box, richTextBox_ContentsResized);
        }

        /// <summary>
        /// Binds the row to an item and a certificate without an owner. SetMacroString is not run
        /// here, so every field keeps its designer enabled state.
        /// </summary>
        public MacroString( CertificateItem item, Certificate certificate ) : this()
        {
            SetupControls(item, certificate);
        }

        /// <summary>
        /// Runs in order: this(), SetupControls, the owner assignment, then SetMacroString. Owner
        /// is still null while the bindings are added, which is why FontFormat falls back to this
        /// control's own Font.
        /// </summary>
        public MacroString( Page owner, CertificateItem item, Certificate certificate )
            : this( item, certificate )
        {
            this.owner = owner;
            SetMacroString();

        }

        /// <summary>
        /// Gives the six columns fixed widths of 34, 88, 324, 80 and 84 pixels, and the sixth takes
        /// the remaining width. Subscribes all eight owner handlers. Calling it twice adds
        /// duplicate handlers, and richTextBox_ContentsResized then throws on the next content
        /// resize.
        /// </summary>
        public void AttachMacroString(TableLayoutColumnStyleCollection columnStyles)
        {
            tlpMain.ColumnStyles[0].SizeType = SizeType.Absolute;
            tlpMain.ColumnStyles[0].Width = 34;
            
            tlpMain.ColumnStyles[1].SizeType = SizeType.Absolute;
            tlpMain.ColumnStyles[1].Width = 88;
            
            tlpMain.ColumnStyles[2].SizeType = SizeType.Absolute;
            tlpMain.ColumnStyles[2].Width = 324;
            
            tlpMain.ColumnStyles[3].SizeType = SizeType.Absolute;
            tlpMain.ColumnStyles[3].Width = 80;
            
            tlpMain.ColumnStyles[4].SizeType = SizeType.Absolute;
            tlpMain.ColumnStyles[4].Width = 84;
            
            tlpMain.ColumnStyles[5].SizeType = SizeType.Percent;
            tlpMain.ColumnStyles[5].Width = 100;
            
            MacroStringMaximize += owner.OnMacroStringMaximize;
            AfterMacroStringMaximize += owner.OnAfterMacroStringMaximize;
            AfterMacroStringMinimize += owner.OnAfterMacroStringMinimize;
            MacroStringFontChange += owner.OnMacroStringFontChange;
            MacroStringMinimize += owner.OnMacroStringMinimize;
            
            DeleteGood += owner.OnDeleteGood;
            AddMacroString += owner.OnAddMacroString;
            InsertMacroStringBefore += owner.OnInsertMacroStringBefore;
        }

        /// <summary>
        /// Copies each given column width to the same index in tlpMain, but the last column always
        /// becomes 100 percent. For example, six styles give five absolute widths plus a fill
        /// column. Only the font, delete, add and insert events are wired, so resizing raises no
        /// maximize or minimize handlers for this row.
        /// </summary>
        public void AttachMacroStringWithoutEvents(TableLayoutColumnStyleCollection columnStyles)
        {
            int i = 0;
            foreach (ColumnStyle column in columnStyles)
            {
                // The last given style ends the loop. The widths of later tlpMain columns, if any,
                // stay as the designer set them.
                if(i == (columnStyles.Count - 1))
                {
                    tlpMain.ColumnStyles[i].SizeType = SizeType.Percent;
                    tlpMain.ColumnStyles[i].Width = 100;
                    break;
                }
                tlpMain.ColumnStyles[i].SizeType = SizeType.Absolute;
                tlpMain.ColumnStyles[i].Width = column.Width;
                i++;
            }
            MacroStringFontChange += owner.OnMacroStringFontChange;
            DeleteGood += owner.OnDeleteGood;
            AddMacroString += owner.OnAddMacroString;
            InsertMacroStringBefore += owner.OnInsertMacroStringBefore;
        }

        /// <summary>
        /// Sets both cultures on the current thread, so they hold for every control created on it
        /// afterwards, not only this one.
        /// </summary>
        private void SetCultureInfo( string culture ){
            System.Globalization.CultureInfo culInfo = new System.Globalization.CultureInfo( culture );
            System.Threading.Thread.CurrentThread.CurrentCulture = culInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = culInfo;
        }

        /// <summary>
        /// Makes the whole row, including its context menu, read-only when the page's mode, unboxed
        /// from owner.Tag as uint, is FORM_MODE_DUPLICATE or higher. Lower modes make it editable.
        /// With no owner or no Tag, the enabled states are left unchanged.
        /// </summary>
        private void SetMacroString(){
            if (owner == null)
                return;

            if (owner.Tag == null)
                return;

            tbItemOrder.Enabled = (uint) owner.Tag < (uint)FormMode.FORM_MODE_DUPLICATE;
            tbPackageCount.Enabled = (uint) owner.Tag < (uint)FormMode.FORM_MODE_DUPLICATE;
            tbTitle.Enabled = (uint) owner.Tag < (uint)FormMode.FORM_MODE_DUPLICATE;
            tbCriteria.Enabled = (uint) owner.Tag < (uint)FormMode.FORM_MODE_DUPLICATE;
            tbInn.Enabled = (uint) owner.Tag < (uint)FormMode.FORM_MODE_DUPLICATE;
            tbQuantity.Enabled = (uint) owner.Tag < (uint)FormMode.FORM_MODE_DUPLICATE;
            tbOkei.Enabled = (uint) owner.Tag < (uint)FormMode.FORM_MODE_DUPLICATE;
            tbOkcode.Enabled = (uint) owner.Tag < (uint)FormMode.FORM_MODE_DUPLICATE;
            
            cmsMacroString.Enabled = (uint) owner.Tag < (uint)FormMode.FORM_MODE_DUPLICATE;
        }

        /// <summary>
        /// Turns the stored size string into a Font in the page's font family, and an empty size
        /// gives DEFAULT_FONT_SIZE. The string is parsed with the thread culture, the same one
        /// FontSizeParse writes with. Before owner is set (Mono formats a binding as soon as it is
        /// added) the string's own inherited font gives the family.
        /// </summary>
        private void FontFormat( object sender, ConvertEventArgs cevent ){
            // Conversions to any other type are left as they are.
            if( cevent.DesiredType != typeof( System.Drawing.Font ) )
                return;

            // The value is cast to string, so the bound FSize property must be a string. For
            // example, "9" gives a 9 pt font in the page's family, and null or "" gives 10 pt.
            // Text that is not a number in the thread culture makes float.Parse throw.
            if (string.IsNullOrEmpty((string)cevent.Value))
                cevent.Value = new System.Drawing.Font( (owner != null ? owner.Font : Font).FontFamily, DEFAULT_FONT_SIZE );
            else
                cevent.Value = new System.Drawing.Font( (owner != null ? owner.Font : Font).FontFamily, float.Parse((string)cevent.Value));
        }

        /// <summary>
        /// Reverse of FontFormat. Only the size is written back, for example a 9.5 pt font becomes
        /// "9.5" or "9,5" depending on culture. The family is taken from the page again on every
        /// Format.
        /// </summary>
        private void FontSizeParse( object sender, ConvertEventArgs cevent ){
            if( cevent.DesiredType != typeof( string ) )
                return;

            cevent.Value = ((System.Drawing.Font)cevent.Value).Size.ToString();
        }

        /// <summary>
        /// The four size events carry the Tag of the rich box that resized, such as "Title".
        /// richTextBox_ContentsResized allows at most one handler on each of them.
        /// </summary>
        public  event MacroStringMaximizeEventHandler MacroStringMaximize;
        public  event AfterMacroStringMaximizeEventHandler AfterMacroStringMaximize;
        public event MacroStringFontChangeEventHandler MacroStringFontChange;
        public event AfterMacroStringMinimizeEventHandler AfterMacroStringMinimize;
        public event MacroStringMinimizeEventHandler MacroStringMinimize;
        
        public event DeleteGoodEventHandler DeleteGood;
        public event AddMacroStringEventHandler AddMacroString;
        public event InsertMacroStringBeforeEventHandler InsertMacroStringBefore;

        /// <summary>
        /// available_size is the free height, in pixels, that the owner reports for this row when
        /// the content outgrows it.
        /// </summary>
        protected virtual void OnMacroStringMaximize( string fieldName, int available_size )
        {
            if( MacroStringMaximize != null )
                MacroStringMaximize(this, new MacroStringEventArgs( fieldName, available_size ));
        }

        protected virtual void OnAfterMacroStringMaximize(string fieldName)
        {
            if (AfterMacroStringMaximize != null)
                AfterMacroStringMaximize(this, new AfterMacroStringSizeChangeEventArgs( fieldName ));
        }

        protected virtual void OnMacroStringFontChange(float newFontSize, string fieldName)
        {
            if (MacroStringFontChange != null)
                MacroStringFontChange(this, new MacroStringFontChangeEventArgs(newFontSize, fieldName));
        }

        protected virtual void OnAfterMacroStringMinimize(string fieldName)
        {
            if (AfterMacroStringMinimize != null)
                AfterMacroStringMinimize(this, new AfterMacroStringSizeChangeEventArgs(fieldName));
        }
        
        /// <summary>
        /// MinimizeCtrl passes the shrink offset as available_size, along with the caret position
        /// from before the event.
        /// </summary>
        protected virtual void OnMacroStringMinimize(string fieldName, int available_size, int current_cursor_pos)
        {
            if (MacroStringMinimize != null)
                MacroStringMinimize(this, new MacroStringMinimizeEventArgs(fieldName, available_size, current_cursor_pos));
        }


        /// <summary>
        /// The delete, add and insert events only notify the owner. This control changes nothing
        /// itself for them.
        /// </summary>
        protected virtual void OnDeleteGood()
        {
            if(DeleteGood != null)
                DeleteGood(this, new System.EventArgs());
        }

        protected virtual void OnAddMacroString()
        {
            if(AddMacroString != null)
                AddMacroString(this, new System.EventArgs());
        }

        protected virtual void OnInsertMacroStringBefore()
        {
            if(InsertMacroStringBefore != null)
                InsertMacroStringBefore(this, new System.EventArgs());
        }

        public delegate void MacroStringMaximizeEventHandler(object sender, MacroStringEventArgs e);
        public delegate void AfterMacroStringMaximizeEventHandler(object sender, AfterMacroStringSizeChangeEventArgs e);
        public delegate void MacroStringFontChangeEventHandler(object sender, MacroStringFontChangeEventArgs e);
        public delegate void AfterMacroStringMinimizeEventHandler(object sender, AfterMacroStringSizeChangeEventArgs e);
        public delegate void MacroStringMinimizeEventHandler(object sender, MacroStringMinimizeEventArgs e);
        
        
        public delegate void DeleteGoodEventHandler(object sender, System.EventArgs e);
        public delegate void AddMacroStringEventHandler(object sender, System.EventArgs e);
        public delegate void InsertMacroStringBeforeEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Holds the user's clipboard text while CuttingText performs its own Cut, so that it can
        /// be put back afterwards. It is reset to empty once restored.
        /// </summary>
        private string clipboard;
        /// <summary>
        /// These chooser items are created in SetupControls, not in the designer, so they stay null
        /// until SetupControls has run. cmsMacroString_Opening sets their Visible property without
        /// a check.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mi_choose_packageType;
        private System.Windows.Forms.ToolStripMenuItem mi_choose_criteria;
        private System.Windows.Forms.ToolStripMenuItem mi_choose_okcode;
        private System.Windows.Forms.ToolStripMenuItem mi_choose_producer;
        private System.Windows.Forms.ToolStripMenuItem mi_choose_okei;
        /// <summary>
        /// Set by CuttingText so that the content resize caused by its own Cut only adjusts Height
        /// and does not call the owner again. MaximizeCtrl and MinimizeCtrl clear it on their
        /// normal paths.
        /// </summary>
        public bool skip;

        /// <summary>
        /// Font bindings use OnPropertyChanged, so a font change goes straight to the certificate.
        /// Most text bindings use OnValidation, so the item is updated only when the control
        /// validates or WriteValue is called. That is why every programmatic text change in this
        /// control is followed by WriteValue.
        /// </summary>
        public void SetupControls( CertificateItem item, Certificate certificate )
        {
            bsCertificate.DataSource = certificate;
            bsCertificateItem.DataSource = item;
            
            // Font sizes come from certificate columns FSize6 to FSize10, one per table column:
            // item order FSize6, package count FSize7, title FSize8 and criteria FSize9.
            Binding tbItemOrderFontBinding = new Binding("Font", this.bsCertificate, "FSize6", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            tbItemOrderFontBinding.Format += new ConvertEventHandler(FontFormat);
            tbItemOrderFontBinding.Parse += new ConvertEventHandler(FontSizeParse);
            this.tbItemOrder.DataBindings.Add(tbItemOrderFontBinding);
            this.tbItemOrder.DataBindings.Add("Text", this.bsCertificateItem, "itemOrder", false, System.Windows.Forms.DataSourceUpdateMode.OnValidation);
            
            Binding tbPackageCountFontBinding = new Binding("Font", this.bsCertificate, "FSize7", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            tbPackageCountFontBinding.Format += new ConvertEventHandler(FontFormat);
            tbPackageCountFontBinding.Parse += new ConvertEventHandler(FontSizeParse);
            this.tbPackageCount.DataBindings.Add(tbPackageCountFontBinding);
            this.tbPackageCount.DataBindings.Add("Text", this.bsCertificateItem, "PackageCount", false, System.Windows.Forms.DataSourceUpdateMode.OnValidation);
            
            Binding tbTitleFontBinding = new Binding("Font", this.bsCertificate, "FSize8", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            tbTitleFontBinding.Format += new ConvertEventHandler(FontFormat);
            tbTitleFontBinding.Parse += new ConvertEventHandler(FontSizeParse);
            this.tbTitle.DataBindings.Add(tbTitleFontBinding);
            this.tbTitle.DataBindings.Add("Text", this.bsCertificateItem, "Title", false, System.Windows.Forms.DataSourceUpdateMode.OnValidation);
            
            Binding tbOriginFontBinding = new Binding("Font", this.bsCertificate, "FSize9", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            tbOriginFontBinding.Format += new ConvertEventHandler(FontFormat);
            tbOriginFontBinding.Parse += new ConvertEventHandler(FontSizeParse);
            this.tbCriteria.DataBindings.Add(tbOriginFontBinding);
            this.tbCriteria.DataBindings.Add("Text", this.bsCertificateItem, "Origin", false, System.Windows.Forms.DataSourceUpdateMode.OnValidation);
            
            Binding tbQuantityFontBinding = new Binding("Font", this.bsCertificate, "FSize10", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            tbQuantityFontBinding.Format += new ConvertEventHandler(FontFormat);
            tbQuantityFontBinding.Parse += new ConvertEventHandler(FontSizeParse);
            this.tbQuantity.DataBindings.Add(tbQuantityFontBinding);
            this.tbQuantity.DataBindings.Add("Text", this.bsCertificateItem, "Quantity", false, System.Windows.Forms.DataSourceUpdateMode.OnValidation);
            
            // Quantity and unit share FSize10, so a font change for either one shows in both.
            Binding tbOkeiFontBinding = new Binding("Font", this.bsCertificate, "FSize10", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            tbOkeiFontBinding.Format += new ConvertEventHandler(FontFormat);
            tbOkeiFontBinding.Parse += new ConvertEventHandler(FontSizeParse);
            this.tbOkei.DataBindings.Add(tbOkeiFontBinding);
            this.tbOkei.DataBindings.Add("Text", this.bsCertificateItem, "Okeititle", false, System.Windows.Forms.DataSourceUpdateMode.OnValidation);

            // INN and OK code have no font binding and write on every change. The context menu
            // hides the font items for these two.
            this.tbInn.DataBindings.Add("Text", this.bsCertificateItem, "Inn", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            this.tbOkcode.DataBindings.Add("Text", this.bsCertificateItem, "Okcode", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            // A new resource manager localizes the runtime menu items. All five share the resource
            // key "mi_choose" and so show the same text.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroString));
            this.mi_choose_packageType = new System.Windows.Forms.ToolStripMenuItem();
			this.mi_choose_packageType.Click += new System.EventHandler(this.mi_choose_packageType_Click);
			this.mi_choose_packageType.Name = "mi_choose";
            resources.ApplyResources(this.mi_choose_packageType, "mi_choose");

            this.mi_choose_okcode = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_choose_okcode.Click += new System.EventHandler(this.mi_choose_okcode_Click);
            this.mi_choose_okcode.Name = "mi_choose";
            resources.ApplyResources(this.mi_choose_okcode, "mi_choose");

            this.mi_choose_criteria = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_choose_criteria.Click += new System.EventHandler(this.mi_choose_criteria_Click);
            this.mi_choose_criteria.Name = "mi_choose";
            resources.ApplyResources(this.mi_choose_criteria, "mi_choose");

            this.mi_choose_okei = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_choose_okei.Click += new System.EventHandler(this.mi_choose_okei_Click);
            this.mi_choose_okei.Name = "mi_choose";
            resources.ApplyResources(this.mi_choose_okei, "mi_choose");

            this.mi_choose_producer = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_choose_producer.Click += new System.EventHandler(this.mi_choose_producer_Click);
            this.mi_choose_producer.Name = "mi_choose";
            resources.ApplyResources(this.mi_choose_producer, "mi_choose");

		    // Each Insert goes to index 0, so the menu reads, from the top: producer, unit, OK
		    // code, criteria, package type.
		    this.cmsMacroString.Items.Insert(0, this.mi_choose_packageType);
            this.cmsMacroString.Items.Insert(0, this.mi_choose_criteria);
            this.cmsMacroString.Items.Insert(0, this.mi_choose_okcode);
            this.cmsMacroString.Items.Insert(0, this.mi_choose_okei);
            this.cmsMacroString.Items.Insert(0, this.mi_choose_producer);
            
        }

        /// <summary>
        /// newSize is the new content height and offset is how far it shrank. If the owner reports
        /// room for at least one line of the column-name text, measured at its tallest font, the
        /// owner is asked to pull text back into this row. The early returns leave skip set.
        /// </summary>
        private void MinimizeCtrl(int newSize, int offset, RichTextBox sender )
        {
            int cursor_position = sender.SelectionStart;
            int free_space_for_text = owner.GetFreeSpaceForText((string)sender.Tag);
            if (free_space_for_text <= 0)
                return;

            string min_size_string = MacroStringUtils.GetColumnNameMaximumHeightFont(this);
            if (string.IsNullOrEmpty(min_size_string))
                return;

            int height = MacroStringUtils.GetRichTextBoxHeightLines(this, min_size_string, 1);
            if (free_space_for_text >= height)
            {
                if (!skip)
                    OnMacroStringMinimize((string)sender.Tag, offset, cursor_position);
            }

            // The row takes the tallest of the three boxes' measured heights, newSize and the
            // minimum. For example, box heights 42, 60 and 30 with newSize 50 and minimum 42 give
            // max(50, 60, 50, 42) = 60.
            int PLUS_HEIGHT = Math.Max(MacroStringUtils.GetRichTextBoxHeight(tbPackageCount), newSize);
            int TNVED_HEIGHT = Math.Max(MacroStringUtils.GetRichTextBoxHeight(tbTitle), newSize);
            int ORIGIN_HEIGHT = Math.Max(MacroStringUtils.GetRichTextBoxHeight(tbCriteria), newSize);

            Height = Math.Max(Math.Max(PLUS_HEIGHT, TNVED_HEIGHT), Math.Max(ORIGIN_HEIGHT, MinimumSize.Height));

            if (!skip)
                OnAfterMacroStringMinimize((string)sender.Tag);

            skip = false;
        }

        /// <summary>
        /// With skip set, the row grows to the content height without asking the owner. Otherwise a
        /// height above the owner's free space raises the maximize event with that space and caps
        /// the row there. For example, newSize 120 with free space 90 raises the event with 90 and
        /// sets Height to 90. AfterMacroStringMaximize is raised in both cases.
        /// </summary>
        private void MaximizeCtrl( int newSize, RichTextBox sender )
        {
            if (skip)
            {
                Height = newSize;
            }
            else
            {
                int free_space = owner.GetFreeSpaceForThisString( this );
                if (newSize > free_space)
                {
                    OnMacroStringMaximize((string)sender.Tag, free_space);
                    Height = free_space;
                }
                else
                {
                    Height = newSize;
                }
            }
            OnAfterMacroStringMaximize((string)sender.Tag);

            skip = false;
        }

        /// <summary>
        /// Finds the RichTextBox tagged fieldName among tlpMain's direct children, compared by
        /// exact type. It cuts text from the start of that box. Lines equal to offset divided by
        /// the one-line height h are taken, measured at the right edge one line above the bottom of
        /// that many lines. For example, offset 50 and h 16 give 3 lines. An offset below h returns
        /// "" and cuts nothing.
        /// </summary>
        public string GetTransferText(string fieldName, int offset)
        {
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.Tag != null && ((string)ctrl.Tag).Equals(fieldName) && ctrl.GetType().Equals(typeof(RichTextBox)))
                {
                    if (string.IsNullOrEmpty(ctrl.Text))
                        return string.Empty;
                    int height = MacroStringUtils.GetRichTextBoxHeightLines((RichTextBox)ctrl, 1);
                    if (offset < height)
                        return string.Empty;
                    int lines_count = offset / height;
                    int height2 = MacroStringUtils.GetRichTextBoxHeightLines((RichTextBox)ctrl, lines_count);
                    int char_index = ((RichTextBox)ctrl).GetCharIndexFromPosition(new System.Drawing.Point(ctrl.Width, height2 - height));
                    int line_index = ((RichTextBox)ctrl).GetLineFromCharIndex(char_index);
                    string res = string.Empty;
                    // When the found position lies on the last line, the whole text is taken and
                    // cut.
                    if (line_index == ((RichTextBox)ctrl).Lines.Count() - 1)
                    {
                        res = ctrl.Text.Substring(0);
                        ((RichTextBox)ctrl).Select(0, ((RichTextBox)ctrl).TextLength);
                    }
                    else
                    {
                        res = ctrl.Text.Substring(0, char_index);
                        // A line break at the cut point is selected as well, so the remaining text
                        // does not start with an empty line. It stays out of the returned string.
                        if (ctrl.Text[char_index].Equals('\n'))
                            ((RichTextBox)ctrl).Select(0, char_index + 1);
                        else ((RichTextBox)ctrl).Select(0, char_index);
                    }
                    if (res.EndsWith("\n"))
                        res = res.Substring(0, res.Length - 1);
                    CuttingText((RichTextBox)ctrl);
                    return res;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Saves the user's clipboard text, sets skip before Cut so the resulting resize does not
        /// call the owner, then cuts and puts the saved text back. Setting it back with copy false
        /// keeps it on the clipboard only while the application runs. If the user had no text on
        /// the clipboard, the cut text stays there. The item is then updated, and the row is
        /// removed when all its checked fields are empty.
        /// </summary>
        private void CuttingText(RichTextBox richTextBox)
        {
            try
            {
                // Clipboard access throws while another process holds the clipboard. The error is
                // shown and the cut still goes ahead. An empty clipboard has no data object under Mono.
                if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
                    clipboard = (string)Clipboard.GetDataObject().GetData(DataFormats.Text);
            }
            catch (Exception ex)
            {
                ErrorMessage.Show(ex.StackTrace, ex);
            }

            skip = true;

            richTextBox.Cut();

            if (!string.IsNullOrEmpty(clipboard))
            {
                System.Windows.Forms.Clipboard.SetDataObject(new DataObject(DataFormats.Text, clipboard), false);
                clipboard = string.Empty;
            }

            // The Text binding updates only on validation, so the cut is pushed to the item
            // explicitly before the emptiness check.
            richTextBox.DataBindings["Text"].WriteValue();

            if (MacroStringIsEmpty())
                owner.DeleteMacroString(false, this);
        }

        /// <summary>
        /// Checks only tlpMain's direct children whose exact type is RichTextBox or TextBox: item
        /// order, package count, title and criteria. The boxes inside the two nested panels are not
        /// visited.
        /// </summary>
        private bool MacroStringIsEmpty()
        {
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.GetType().Equals(typeof(RichTextBox)) || ctrl.GetType().Equals(typeof(TextBox)))
                {
                    if (!string.IsNullOrEmpty(ctrl.Text))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Takes everything from the line crossing y = freeSpace (or the box's own height when
        /// freeSpace is 0 or less) to the end. For example, in "ab\ncd" with 'c' at the boundary,
        /// the selection starts one character earlier at "\n". The leading break is then dropped,
        /// so "cd" is returned and "ab" stays.
        /// </summary>
        private string GetTransferText(RichTextBox sender, int freeSpace)
        {
            int char_index = sender.GetCharIndexFromPosition(new System.Drawing.Point(0, freeSpace <= 0 ? sender.Height : freeSpace));

            // On the empty line after a final line break the index is the text length (Mono):
            // there is nothing below the point to move.
            if (string.IsNullOrEmpty(sender.Text) || char_index == 0 || char_index >= sender.TextLength)
                return string.Empty;

            string res = string.Empty;
            if(sender.Text[char_index].Equals('\n'))
            {
                sender.Select(char_index, sender.TextLength - char_index + 1);
                res = sender.Text.Substring(char_index);
            }
            else
            {
                sender.Select(char_index - 1, sender.TextLength - char_index + 1);
                res = sender.Text.Substring(char_index - 1);
            }
            // A lone "\n" is returned unchanged, since stripping it would leave nothing.
            if (res.Length > 1 && res.StartsWith("\n"))
                res = res.Substring(1);

            CuttingText(sender);

            return res;
        }

        /// <summary>
        /// Looks up the RichTextBox tagged fieldName by exact type among tlpMain's direct children.
        /// It returns the text below freeSpace pixels and removes that text from this row. An
        /// unknown field or an empty box gives "".
        /// </summary>
        public string GetTransferTextForMaximize(string fieldName, int freeSpace)
        {
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.Tag != null && ((string)ctrl.Tag).Equals(fieldName) && ctrl.GetType().Equals(typeof(RichTextBox)))
                {
                    if (string.IsNullOrEmpty(ctrl.Text))
                        return string.Empty;

                    return GetTransferText((RichTextBox)ctrl, freeSpace);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same lookup as the maximize variant, but it returns and removes the text above
        /// freeSpace, from the start of the box.
        /// </summary>
        public string GetTransferTextForMinimize(string fieldName, int freeSpace)
        {
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.Tag != null && ((string)ctrl.Tag).Equals(fieldName) && ctrl.GetType().Equals(typeof(RichTextBox)))
                {
                    if (string.IsNullOrEmpty(ctrl.Text))
                        return string.Empty;

                    return GetTransferTextForMinimize((RichTextBox)ctrl, freeSpace);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Takes the text before the character at y = freeSpace. For example, with "ab\ncd" and the
        /// boundary at 'c', "ab\n" is cut, "ab" is returned and "cd" stays. There is no end-of-text
        /// check here, so a point past the last line takes the whole text.
        /// </summary>
        private string GetTransferTextForMinimize(RichTextBox sender, int freeSpace)
        {
            int char_index = sender.GetCharIndexFromPosition(new System.Drawing.Point(0,freeSpace <=0 ? sender.Height : freeSpace));
            
            if (string.IsNullOrEmpty(sender.Text) || char_index == 0)
                return string.Empty;

            string res = string.Empty;
           
            
            sender.Select(0, char_index);
            res = sender.Text.Substring(0, char_index);

            
            if (res.EndsWith("\n"))
                res = res.Substring(0, res.Length - 1);

            CuttingText(sender);

            return res;
        }

        /// <summary>
        /// Puts value as a new first line: existing "ab" with value "x" becomes "x\nab", and an
        /// empty box gets just "x". A fieldName with no matching RichTextBox changes nothing.
        /// </summary>
        public void AddValueBegin( string fieldName, string value )
        {
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.Tag != null && ((string) ctrl.Tag).Equals(fieldName) && ctrl.GetType().Equals(typeof(RichTextBox)))
                {
                    string text = ctrl.Text;
                    ctrl.Text = value + (string.IsNullOrEmpty(text) ? "" : ("\n" + text));
                    ctrl.DataBindings["Text"].WriteValue();
                    break;
                }
            }
        }

        /// <summary>
        /// Always adds a line break before value, so an empty box becomes "\nvalue". A cursor_pos
        /// of 0 leaves the caret where setting Text put it, and any other value moves the caret to
        /// that index.
        /// </summary>
        public void AddValueEnd( string fieldName, string value, int cursor_pos )
        {
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.Tag != null && ((string)ctrl.Tag).Equals(fieldName) && ctrl.GetType().Equals(typeof(RichTextBox)))
                {
                    ctrl.Text = ctrl.Text + "\n" + value;
                    ctrl.DataBindings["Text"].WriteValue();
                    if (cursor_pos != 0)
                    {
                        ((RichTextBox)ctrl).SelectionStart = cursor_pos;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Shrinks the row by offset after a row has been inserted above it. If the result would be
        /// below the minimum height, the whole item goes to the page pageNr instead. For example,
        /// Height 60 with offset 30 and minimum 42 moves the item, while Height 100 becomes 70.
        /// Text below the new height in each rich box is then sent to owner.pageNr, which may
        /// differ from the pageNr argument.
        /// </summary>
        internal void AfterInsertNewMarcoString(int pageNr, int offset)
        {
            if (this.MinimumSize.Height > (this.Height - offset)){
                owner.TransferItemOnNextPage(pageNr, (CertificateItem) bsCertificateItem.DataSource);
                return;
            }
            this.Height -= offset;
            int newSize = this.Height;
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.GetType().Equals(typeof(RichTextBox)))
                {
                    string transferText = GetTransferText((RichTextBox)ctrl, newSize);
                    if (!string.IsNullOrEmpty(transferText))
                        owner.TransferOnNextPage(owner.pageNr, (string)ctrl.Tag, transferText, (CertificateItem)bsCertificateItem.DataSource);
                }
            }
        }


        /// <summary>
        /// Throws when any of the four size events has more than one handler. Nothing happens when
        /// the new content height equals the row height or the box is empty. A taller content
        /// height grows the row. A shorter one shrinks it with offset = Height - new + 1, so Height
        /// 80 and content 60 give 21.
        /// </summary>
        public void richTextBox_ContentsResized(object sender, ContentsResizedEventArgs e)
        {

            if (MacroStringMaximize != null && MacroStringMaximize.GetInvocationList().Count() > 1
                || AfterMacroStringMaximize != null && AfterMacroStringMaximize.GetInvocationList().Count() > 1
                || MacroStringMinimize != null && MacroStringMinimize.GetInvocationList().Count() > 1
                || AfterMacroStringMinimize != null && AfterMacroStringMinimize.GetInvocationList().Count() > 1)
                throw new Exception("wrong number of event handler");

            if (e.NewRectangle.Height == this.Height || string.IsNullOrEmpty(((RichTextBox)sender).Text))
                return;

            if( e.NewRectangle.Height > this.Height)
                MaximizeCtrl(e.NewRectangle.Height, (RichTextBox)sender);
            else
                MinimizeCtrl(e.NewRectangle.Height, this.Height - e.NewRectangle.Height + 1, (RichTextBox)sender);
            
        }

       
        /// <summary>
        /// Focuses the clicked field first, then sets up the menu for it. Font items are hidden for
        /// INN and OK code, which have no font binding. For other fields, only the item whose Tag
        /// matches the current font size is checked.
        /// </summary>
        private void cmsMacroString_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ((ContextMenuStrip)sender).SourceControl.Focus();

            if(((ContextMenuStrip)sender).SourceControl.Equals(tbInn) || ((ContextMenuStrip)sender).SourceControl.Equals(tbOkcode))
            {
                mi_font_size_6.Visible = false;
                mi_font_size_7.Visible = false;
                mi_font_size_8.Visible = false;
                mi_font_size_9.Visible = false;
                mi_font_size_10.Visible = false;
            }
            else
            {
                mi_font_size_6.Visible = true;
                mi_font_size_7.Visible = true;
                mi_font_size_8.Visible = true;
                mi_font_size_9.Visible = true;
                mi_font_size_10.Visible = true;
                float fromSize = ((ContextMenuStrip) sender).SourceControl.Font.Size;
                // Every non-separator item is cast to ToolStripMenuItem. Items without a Tag, such
                // as the chooser and edit items, are always unchecked.
                foreach (ToolStripItem tsi in ((ContextMenuStrip) sender).Items)
                    if (!(tsi is ToolStripSeparator))
                    {
                        if (tsi.Tag != null && (float.Parse((string) tsi.Tag) == fromSize))
                        {
                            (tsi as ToolStripMenuItem).Checked = true;
                        }
                        else {
                            (tsi as ToolStripMenuItem).Checked = false;
                        }
                    }
            }


            object ctrl = ((ContextMenuStrip)sender).SourceControl;

            // Cut, copy and delete are enabled only when a rich box has a selection. For other
            // source controls they keep whatever state the last opening left.
            if( ctrl is RichTextBox )
            {
                if ((ctrl as RichTextBox).SelectedText.Length == 0)
                {

                    cmsMacroString.Items["cutToolStripMenuItem"].Enabled = false;
                    cmsMacroString.Items["copyToolStripMenuItem"].Enabled = false;
                    cmsMacroString.Items["deleteToolStripMenuItem"].Enabled = false;
                }
                else 
                {
                    cmsMacroString.Items["cutToolStripMenuItem"].Enabled = true;
                    cmsMacroString.Items["copyToolStripMenuItem"].Enabled = true;
                    cmsMacroString.Items["deleteToolStripMenuItem"].Enabled = true;
                }
            }
                

            // Only the chooser for the clicked field is shown. The title field gets none, and any
            // control not listed hides all five.
            if (((ContextMenuStrip)sender).SourceControl.Equals(tbPackageCount))
            {
                mi_choose_packageType.Visible = true;
                mi_choose_criteria.Visible = false;
                mi_choose_okcode.Visible = false;
                mi_choose_okei.Visible = false;
                mi_choose_producer.Visible = false;
            }
            else if (((ContextMenuStrip)sender).SourceControl.Equals(tbTitle))
            {
                mi_choose_packageType.Visible = false;
                mi_choose_criteria.Visible = false;
                mi_choose_okcode.Visible = false;
                mi_choose_okei.Visible = false;
                mi_choose_producer.Visible = false;
            }
            else if (((ContextMenuStrip)sender).SourceControl.Equals(tbCriteria))
            {
                mi_choose_packageType.Visible = false;
                mi_choose_criteria.Visible = true;
                mi_choose_okcode.Visible = false;
                mi_choose_okei.Visible = false;
                mi_choose_producer.Visible = false;
            }
            else if (((ContextMenuStrip)sender).SourceControl.Equals(tbOkei))
            {
                mi_choose_packageType.Visible = false;
                mi_choose_criteria.Visible = false;
                mi_choose_okcode.Visible = false;
                mi_choose_okei.Visible = true;
                mi_choose_producer.Visible = false;
            }
            else if (((ContextMenuStrip)sender).SourceControl.Equals(tbOkcode))
            {
                mi_choose_packageType.Visible = false;
                mi_choose_criteria.Visible = false;
                mi_choose_okcode.Visible = true;
                mi_choose_okei.Visible = false;
                mi_choose_producer.Visible = false;
            }
            else if (((ContextMenuStrip)sender).SourceControl.Equals(tbInn))
            {
                mi_choose_packageType.Visible = false;
                mi_choose_criteria.Visible = false;
                mi_choose_okcode.Visible = false;
                mi_choose_okei.Visible = false;
                mi_choose_producer.Visible = true;
            }
            else
            {
                mi_choose_packageType.Visible = false;
                mi_choose_criteria.Visible = false;
                mi_choose_okcode.Visible = false;
                mi_choose_okei.Visible = false;
                mi_choose_producer.Visible = false;
            }


        }

        /// <summary>
        /// Takes the size from the item's Tag, for example "8" gives 8f, and raises the font event
        /// with the field's Tag, such as "Title". The row does not change any font itself.
        /// </summary>
        private void mi_font_size_Click(object sender, System.EventArgs e)
        {
            var origin = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            var sourceControl = origin.SourceControl;

            float size = ((ToolStripMenuItem)sender).Tag == null ? DEFAULT_FONT_SIZE : float.Parse((string)(((ToolStripMenuItem)sender).Tag));

            OnMacroStringFontChange(size, (string)sourceControl.Tag);
        }

        /// <summary>
        /// Pending edits are written to the item before the modal list opens. The chosen goods
        /// title is appended to the title box, preceded by a space when the box already has text.
        /// </summary>
        private void mi_choose_good_Click(object sender, System.EventArgs e)
        {
            SaveChanges();

            FrmWmiList goodsList = new FrmWmiList(CertificateFormMode.CHOOSE);
            goodsList.Owner = owner;
            goodsList.ChooseModel += new FrmWmiList.ChooseModelEventHandler(OnChooseGoods);
            goodsList.ShowDialog();
        }

        private void OnChooseGoods( object sender, ChooseEventArgs<Wmicod> e )
        {
            tbTitle.AppendText((string.IsNullOrEmpty(tbTitle.Text) ? "" : " ") + e.ChoosenModel.Title);
            tbTitle.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// Saves pending edits, then opens the package list modally. The chosen title is appended
        /// to the package count box.
        /// </summary>
        private void mi_choose_packageType_Click(object sender, System.EventArgs e)
        {
            SaveChanges();

            FrmEcod eCodList = new FrmEcod(CertificateFormMode.CHOOSE);
            eCodList.Owner = owner;
            eCodList.ChooseModel += new FrmEcod.ChooseModelEventHandler(OnChoosePackage);
            eCodList.ShowDialog();
        }

        private void OnChoosePackage( object sender, ChooseEventArgs<Ecod> e )
        {
            tbPackageCount.AppendText((string.IsNullOrEmpty(tbPackageCount.Text) ? "" : " ") + e.ChoosenModel.Title);
            tbPackageCount.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// Opens the criteria list modally after saving pending edits. The chosen entry's Code, not
        /// its title, is appended to the criteria box.
        /// </summary>
        private void mi_choose_criteria_Click(object sender, System.EventArgs e)
        {
            SaveChanges();

            FrmChooseFcod fCodList = new FrmChooseFcod(3);
            fCodList.Owner = owner;
            fCodList.ChooseModel += new FrmChooseFcod.ChooseModelEventHandler(OnChooseCriteria);
            fCodList.ShowDialog();
        }

        private void OnChooseCriteria( object sender, ChooseEventArgs<Fcod> e )
        {
            tbCriteria.AppendText( ( string.IsNullOrEmpty( tbCriteria.Text ) ? "" : " " ) + e.ChoosenModel.Code);
            tbCriteria.DataBindings["Text"].WriteValue();
        }


        /// <summary>
        /// The add, delete and insert menu items only raise their events. The owner's handlers do
        /// the work.
        /// </summary>
        private void mi_ms_add_Click(object sender, EventArgs e)
        {
            OnAddMacroString();
        }

        private void mi_ms_delete_Click(object sender, EventArgs e)
        {
            OnDeleteGood();
        }

        private void mi_ms_insert_Click(object sender, EventArgs e)
        {
            OnInsertMacroStringBefore();
        }

        /// <summary>
        /// Creates a package reference entry from the trimmed package text.
        /// AppAddNewReferenceElement is shown as a warning, other AppException errors are shown and
        /// logged, and any other exception propagates.
        /// </summary>
        private void mi_add_packageType_Click(object sender, System.EventArgs e)
        {
            try
            {
                InsertNewPackageCommand command = new InsertNewPackageCommand(tbPackageCount.Text.Trim());
                command.Execute();
            }
            catch (AppAddNewReferenceElement ex)
            {
                ErrorMessage.Show("message_warning", ex.Message);
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Same flow as for packages, creating a goods entry from the trimmed title text.
        /// </summary>
        private void mi_add_good_Click(object sender, System.EventArgs e)
        {
            try
            {
                InsertNewGoodCommand command = new InsertNewGoodCommand(tbTitle.Text.Trim());
                command.Execute();
            }
            catch (AppAddNewReferenceElement ex)
            {
                ErrorMessage.Show("message_warning", ex.Message);
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Keeps the row between MinimumSize.Height and the owner's table height. Setting Height
        /// here raises Resize again, and that second call leaves the height as it is because it is
        /// already in range.
        /// </summary>
        public void MacroString_Resize(object sender, System.EventArgs e)
        {
            if (sender != null && owner != null)
            {
                if (Height > owner.table_height_px)
                    Height = owner.table_height_px;
                if (Height < MinimumSize.Height)
                    Height = MinimumSize.Height;
            }
        }

        /// <summary>
        /// Keys are field Tags such as "Title". Null or empty values are skipped, and each
        /// remaining value is prepended to its field.
        /// </summary>
        internal void AddValuesBegin( Hashtable values )
        {
            foreach (string key in values.Keys)
                if (!string.IsNullOrEmpty((string)values[key]))
                {
                    AddValueBegin(key, (string)values[key]);
                }
        }

        /// <summary>
        /// Writes pending text to the item for tlpMain's direct children that have a Tag and are
        /// exactly a RichTextBox or TextBox. The fields in the nested panels are not visited.
        /// </summary>
        internal void SaveChanges()
        {
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.Tag != null && ctrl.Tag != "")
                    if (ctrl.GetType().Equals(typeof(RichTextBox)) || ctrl.GetType().Equals(typeof(TextBox)))
                    {
                        ctrl.DataBindings["Text"].WriteValue();
                    }
            }
        }

        /// <summary>
        /// Appends each non-empty value on a new line and leaves the caret alone, since the cursor
        /// position passed is 0.
        /// </summary>
        internal void AddValuesEnd(Hashtable values)
        {
            foreach (string key in values.Keys)
                if (!string.IsNullOrEmpty((string)values[key]))
                {
                    AddValueEnd(key, (string)values[key], 0);
                }
        }

        /// <summary>
        /// position is one-based, so 5 puts the caret after the fourth character. A position of 0
        /// gives -1, which the SelectionStart setter rejects with an exception.
        /// </summary>
        internal void SetSelection( string fieldName, int position )
        {
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.Tag != null && ((string) ctrl.Tag).Equals(fieldName) && ctrl.GetType().Equals(typeof(RichTextBox)))
                {
                    ((RichTextBox) ctrl).SelectionStart = position - 1;
                    break;
                }
            }
        }

        /// <summary>
        /// Removing with a new delegate works because delegates with the same target and method
        /// compare equal. Each Add should be matched by a Remove, or the handler runs once more per
        /// resize, on top of the subscription made by the designer.
        /// </summary>
        public void RemoveContentsResizedHandlerInString()
        {
            foreach (Control ctrl in tlpMain.Controls )
            {
                if (ctrl.GetType().Equals(typeof(RichTextBox)))
                {
                    ((RichTextBox)ctrl).ContentsResized -= new ContentsResizedEventHandler(richTextBox_ContentsResized);
                }
            }
        }

        public void AddContentsResizedHandlerInString()
        {
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl.GetType().Equals(typeof(RichTextBox)))
                {
                    ((RichTextBox)ctrl).ContentsResized += new ContentsResizedEventHandler(richTextBox_ContentsResized);
                }
            }
        }

        /// <summary>
        /// Forwards wheel events to the page, so owner must be set.
        /// </summary>
        public void richTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            owner.OnRichTextBox_MouseWheel(sender, e);
        }

        /// <summary>
        /// Unlike CuttingText, this cut leaves the clipboard holding the cut text and does not set
        /// skip, so the resize that follows can raise the size events.
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var origin = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            var ctrl = origin.SourceControl;

            if (ctrl is RichTextBox)
            {
                (ctrl as RichTextBox).Cut();
                (ctrl as RichTextBox).DataBindings["Text"].WriteValue();
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var origin = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            var ctrl = origin.SourceControl;

            if (ctrl is RichTextBox)
            {
                (ctrl as RichTextBox).Copy();
            }
        }

        /// <summary>
        /// Does nothing unless the clipboard holds text. Rich boxes paste it as plain Unicode text,
        /// so no formatting is carried in. Other text boxes use their own Paste, and the result is
        /// written to the item.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
            {
                var origin = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
                var ctrl = origin.SourceControl;

                if (ctrl is TextBoxBase)
                {
                    if (ctrl is RichTextBox)
                    {
                        (ctrl as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                    }
                    else
                    {
                        (ctrl as TextBoxBase).Paste();
                    }
                    (ctrl as TextBoxBase).DataBindings["Text"].WriteValue();
                }
            }
        }

        /// <summary>
        /// Removes the selection through Text, leaving the clipboard untouched. Setting Text moves
        /// the caret, so it is put back at the old selection start.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var origin = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            var ctrl = origin.SourceControl;

            if (ctrl is RichTextBox)
            {
                RichTextBox tb = ctrl as RichTextBox;
                int start = tb.SelectionStart;
                int len = tb.SelectionLength;
                tb.Text = tb.Text.Remove(start, len);
                tb.SelectionStart = start;
                tb.DataBindings["Text"].WriteValue();
            }
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var origin = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            var ctrl = origin.SourceControl;

            if (ctrl is RichTextBox)
            {
                (ctrl as RichTextBox).SelectAll();
            }
        }

        /// <summary>
        /// A row with no CertificateItem counts as valid. Order, quantity and INN are checked only
        /// on the first sub-item of its parent. Package count and origin are checked on the item
        /// the page's current action returns for this one. The item's indexer supplies the error
        /// text for each field.
        /// </summary>
        public bool ValidateString()
        {
            CertificateItem ci = bsCertificateItem.DataSource as CertificateItem;

            if( ci == null )
                return true;

            // A row's sub-item is not in the certificate's Items and has no certificate of its
            // own, while the INN check reads the certificate's country.
            ci.Certificate = (Certificate)bsCertificate.DataSource;

            if (ci.Parent.SubItems.IndexOf(ci) == 0)
            {
                m_ErrorProvider.SetError(tbItemOrder, ci["ItemOrder"]);
                m_ErrorProvider.SetError(tbQuantity, ci["Quantity"]);
                m_ErrorProvider.SetError(tbInn, ci["Inn"]);
            }

            CertificateItem collapseItem = owner.owner.currentAction.GetCollapseCertificateItem(ci);
            if (collapseItem != null)
            {
                m_ErrorProvider.SetError(tbPackageCount, collapseItem["PackageCount"]);
                m_ErrorProvider.SetError(tbCriteria, collapseItem["Origin"]);
            }

            return !m_ErrorProvider.HasErrors;
        }

        /// <summary>
        /// Saves pending edits and opens the OK code list modally. The chosen code replaces the box
        /// text instead of being appended.
        /// </summary>
        private void mi_choose_okcode_Click(object sender, EventArgs e)
        {
            SaveChanges();

            FrmOkcode list = new FrmOkcode(CertificateFormMode.CHOOSE);
            list.Owner = owner;
            list.ChooseModel +=new FrmOkcode.ChooseModelEventHandler(OnChooseOkcode);
            list.ShowDialog();
        }

        private void OnChooseOkcode(object sender, ChooseEventArgs<Okcod> e)
        {
            tbOkcode.Text = e.ChoosenModel.Code;
            tbOkcode.DataBindings["Text"].WriteValue();
        }

        private void mi_choose_okei_Click(object sender, EventArgs e)
        {
            SaveChanges();

            FrmOkeicod list = new FrmOkeicod(CertificateFormMode.CHOOSE);
            list.Owner = owner;
            list.ChooseModel +=new FrmOkeicod.ChooseModelEventHandler(OnChooseOkeicod);
            list.ShowDialog();
        }

        /// <summary>
        /// The box shows the unit's local symbol, while the unit code is stored directly on the
        /// item, since no control is bound to it.
        /// </summary>
        private void OnChooseOkeicod(object sender, ChooseEventArgs<Okeicod> e)
        {
            tbOkei.Text = e.ChoosenModel.LocalSymbol;
            tbOkei.DataBindings["Text"].WriteValue();

            (this.bsCertificateItem.DataSource as CertificateItem).Okeicode = e.ChoosenModel.Code;
        }

        /// <summary>
        /// Uses the goods list to pick a producer. The chosen entry's INN replaces the INN box, and
        /// its title and code are appended to the title.
        /// </summary>
        private void mi_choose_producer_Click(object sender, EventArgs e)
        {
            SaveChanges();

            FrmWmiList goodsList = new FrmWmiList(CertificateFormMode.CHOOSE);
            goodsList.Owner = owner;
            goodsList.ChooseModel += new FrmWmiList.ChooseModelEventHandler(OnChooseProducer);
            goodsList.ShowDialog();
        }

        private void OnChooseProducer(object sender, ChooseEventArgs<Wmicod> e)
        {
            tbInn.Text = e.ChoosenModel.Inn;
            tbInn.DataBindings["Text"].WriteValue();

            tbTitle.AppendText((string.IsNullOrEmpty(tbTitle.Text) ? "" : " ") + e.ChoosenModel.Title + " " + e.ChoosenModel.Code);
            tbTitle.DataBindings["Text"].WriteValue();
        }
    }
}
