/*
 * Edits one item row of a certificate: eight text fields are bound through bsCertificateItem to a
 * CertificateItem, and the fonts of six of them to per-column size strings on the Certificate held
 * in bsCertificate. Construction runs in a fixed order: culture and designer layout, then
 * SetupControls for the bindings and the extra menu items, then, when an editor is given,
 * SetMacroString and the wiring of the row's events to the editor's handlers. The context menu
 * adapts to the field it opens on, offering reference choosers, fill up and fill down, row add,
 * insert and delete, font sizes and clipboard commands. Rich text fields grow and shrink the row
 * to fit their contents, and two error providers show field errors and paired-field warnings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.util.exception;
using JalvaTor.TALVAVEL1_certificate.Forms.reference;
using JalvaTor.TALVAVEL1_certificate.command;
using System.Globalization;
using System.Threading;
using JalvaTor.TALVAVEL1_certificate.Forms.editor;
using JalvaTor.Framework.exception;

namespace JalvaTor.TALVAVEL1_certificate.Forms.controls
{
    public partial class CertificateItemString : UserControl
    {
        /// <summary>
        /// Size in points used when a stored size string is empty (FontFormat) and when a font menu
        /// item has no Tag (mi_font_size_Click).
        /// </summary>
        private const float DEFAULT_FONT_SIZE = 10;
        /// <summary>
        /// Floor for the row height. The constructor replaces the 44 given here with
        /// MinimumSize.Height read after InitializeComponent, which the designer code also sets to
        /// 44. MinimizeCtrl never sets the row below this value, and richTextBox_ContentsResized
        /// treats content heights at or below it as a request to shrink.
        /// </summary>
        private int DEFAULT_MIN_HEIGHT = 44;

        /// <summary>
        /// Editor hosting the row, assigned by the three-argument constructor. SetMacroString
        /// returns early while it is null, but the okei and quantity branches of
        /// cmsMacroString_Opening read owner.Tag and richTextBox_MouseWheel calls into owner, so
        /// rows that reach those paths must be built with an editor.
        /// </summary>
        public FrmEditor owner;
        /// <summary>
        /// Second provider for cross-field warnings: quantity with okei and inn with okcode are
        /// checked as pairs in ValidateStringWarning. Keeping it apart from m_ErrorProvider lets
        /// ValidateStringError and ValidateStringWarning report separately, while
        /// ResetValidationErrors clears both.
        /// </summary>
        private ErrorProvider m_WarningProvider;

        /// <summary>
        /// Context-menu items built in code by CreateMenu rather than by the designer;
        /// cmsMacroString_Opening switches their visibility so that a field shows the chooser and
        /// fill commands that belong to it.
        /// </summary>
        private ToolStripMenuItem mi_choose_packageType;
        private ToolStripMenuItem mi_choose_criteria;
        private ToolStripMenuItem mi_choose_okcode;
        private ToolStripMenuItem mi_choose_producer;
        private ToolStripMenuItem mi_choose_okei;
        private ToolStripMenuItem mi_fillup_inn;
        private ToolStripMenuItem mi_filldown_inn;
        private ToolStripMenuItem mi_fillup_packageCount;
        private ToolStripMenuItem mi_filldown_packageCount;
        private ToolStripMenuItem mi_fillup_criteria;
        private ToolStripMenuItem mi_filldown_criteria;
        private ToolStripMenuItem mi_fillup_okei;
        private ToolStripMenuItem mi_filldown_okei;
        private ToolStripMenuItem mi_fillup_okcod;
        private ToolStripMenuItem mi_filldown_okcod;

        /// <summary>
        /// The culture is set before InitializeComponent so that ApplyResources, which reads the
        /// current UI culture, loads the localized layout and texts. After the designer layout the
        /// constructor adds the warning provider, takes the designer's minimum height as the row's
        /// floor, and routes width changes of the three rich text boxes into the same resize
        /// handler as content changes.
        /// </summary>
        public CertificateItemString()
        {
            SetCultureInfo(Program.appSettings.Culture);

            InitializeComponent();

            // создаем провайдера для ошибок связанных с полями, которые работают
            // только совместно с другими полями
            m_WarningProvider = new ErrorProvider(components);
            ((System.ComponentModel.ISupportInitialize)(m_WarningProvider)).BeginInit();
            // цвет подсветки полей, вызвавших ошибки
            m_WarningProvider.SetErrorBackColor(tbOkei, Color.FromArgb(220, 230, 255));
            // Warnings tint quantity and okei light blue, apart from the pink the designer gives
            // m_ErrorProvider; inn and okcode also receive warnings but get no colour set here.
            m_WarningProvider.SetErrorBackColor(tbQuantity, Color.FromArgb(220, 230, 255));
            // Ties the provider to this row, as the designer code does for m_ErrorProvider.
            m_WarningProvider.ContainerControl = this;
            ((System.ComponentModel.ISupportInitialize)(m_WarningProvider)).EndInit();

            // размер минимальной высоты элемента
            DEFAULT_MIN_HEIGHT = this.MinimumSize.Height ;

            // Here a new width (wrapping) resizes the row too.
            foreach (RichTextBox box in new RichTextBox[] { tbTitle, tbPackageCount, tbCriteria })
                box.ClientSizeChanged += MacroStringUtils.ContentsResizedOnTextChanged(box, richTextBox_ContentsResized);
        }

        /// <summary>
        /// Builds a row bound to the given item without an editor: SetupControls runs after the
        /// default constructor, but owner stays null, so SetMacroString is not called, field
        /// enabling keeps the designer settings and no events are wired to an editor. Fonts then
        /// take their family from the row's own font.
        /// </summary>
        public CertificateItemString(CertificateItem item, Certificate certificate)
            :this()
        {            
            SetupControls(item, certificate);
        }

        /// <summary>
        /// Constructor used inside the editor. The chained call has already run SetupControls, so
        /// bsCertificate holds the certificate when SetMacroString reads it; owner has to be
        /// assigned before that call, because SetMacroString returns at once while owner is null.
        /// </summary>
        public CertificateItemString(FrmEditor owner, CertificateItem item, Certificate certificate)
            : this(item, certificate)
        {
            this.owner = owner;
            SetMacroString();

            // Hands row commands to the editor: add, insert, delete, font change and the ten fill
            // up and fill down events are raised by this row and handled by the editor's methods.
            this.AddCertificateItemString += owner.OnAddCertificateItemString;
            this.InsertCertificateItemString += owner.OnInsertCertificateItemString;
            this.CertificateItemFontChange += owner.OnCertificateItemFontChange;
            this.DeleteCertificateItemString += owner.OnDeleteCertificateItemString;
            // The wheel handlers are attached only when an editor exists, because
            // richTextBox_MouseWheel calls owner.OnRichTextBox_MouseWheel directly.
            this.tbTitle.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.richTextBox_MouseWheel);
            this.tbPackageCount.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.richTextBox_MouseWheel);
            this.tbCriteria.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.richTextBox_MouseWheel);
            this.FillupInn += owner.OnFillupInn;
            this.FilldownInn += owner.OnFilldownInn;
            this.FillupPackageCount += owner.OnFillupPackageCount;
            this.FilldownPackageCount += owner.OnFilldownPackageCount;
            this.FillupCriteria += owner.OnFillupCriteria;
            this.FilldownCriteria += owner.OnFilldownCriteria;
            this.FillupOkei += owner.OnFillupOkei;
            this.FilldownOkei += owner.OnFilldownOkei;
            this.FillupOkcod += owner.OnFillupOkcod;
            this.FilldownOkcod += owner.OnFilldownOkcod;
        }

        /// <summary>
        /// Sets the culture of the calling thread, so it affects every culture-dependent format and
        /// parse on that thread afterwards, not just this row. float.Parse in FontFormat and
        /// ToString in FontSizeParse both use it, which keeps stored sizes round-tripping: under a
        /// culture with a comma separator 10.5 is written as "10,5" and read back the same way. An
        /// unknown culture name makes the CultureInfo constructor throw.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            // Установка языка и формата вывода данных
            CultureInfo culture_info = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = culture_info;
            Thread.CurrentThread.CurrentUICulture = culture_info;
        }

        /// <summary>
        /// Applies the editor's form mode, a uint boxed in owner.Tag, to the fields: modes ordered
        /// below DUPLICATE leave them enabled, other modes disable them. PREISSUEDSEARCH then
        /// re-enables quantity and okei wherever it sits in that order, so its check has to follow
        /// the blanket settings. Producer formats in an enabled mode additionally lock packaging,
        /// okei and quantity.
        /// </summary>
        private void SetMacroString()
        {
            if (owner == null)
                return;

            // The (uint) unboxing below needs Tag to hold exactly a boxed uint; a value of another
            // boxed type throws InvalidCastException.
            if (owner.Tag == null)
                return;

            tbItemOrder.Enabled = ((uint)owner.Tag < CertificateFormMode.DUPLICATE);
            tbPackageCount.Enabled = ((uint)owner.Tag < CertificateFormMode.DUPLICATE);
            tbTitle.Enabled = ((uint)owner.Tag < CertificateFormMode.DUPLICATE);
            tbCriteria.Enabled = ((uint)owner.Tag < CertificateFormMode.DUPLICATE);
            tbInn.Enabled = ((uint)owner.Tag < CertificateFormMode.DUPLICATE);
            tbQuantity.Enabled = ((uint)owner.Tag < CertificateFormMode.DUPLICATE);
            tbOkei.Enabled = ((uint)owner.Tag < CertificateFormMode.DUPLICATE);
            tbOkcode.Enabled = ((uint)owner.Tag < CertificateFormMode.DUPLICATE);
            if ((uint)owner.Tag == CertificateFormMode.PREISSUEDSEARCH)
            {
                tbOkei.Enabled = true;
                tbQuantity.Enabled = true;
            }

            // The certificate comes from the binding source filled by SetupControls; if it is
            // missing, certificate is null and the format check below throws.
            Certificate certificate = bsCertificate.DataSource as Certificate;
            // Removing a field's context menu also takes away its chooser, fill, row and font
            // commands, so these fields can then change only through the editor's own actions.
            // ShortcutsEnabled false additionally turns off the keyboard shortcuts of the two
            // PromptedTextBox fields.
            if ((uint)owner.Tag < CertificateFormMode.DUPLICATE && ExtentionCertificateFormat.IsFormatForProducer(certificate.CertificateFormatType))
            {
                // режим для производителя                
                tbPackageCount.ReadOnly = true;
                tbPackageCount.ContextMenuStrip = null;

                tbOkei.ReadOnly = true;
                tbOkei.ShortcutsEnabled = false;
                tbOkei.ContextMenuStrip = null;

                tbQuantity.ReadOnly = true;
                tbQuantity.ShortcutsEnabled = false;
                tbQuantity.ContextMenuStrip = null;

            }
        }

        /// <summary>
        /// Turns a stored size string into a Font. The family always comes from owner's font; only
        /// the size comes from the certificate. Mono formats a binding as soon as it is added, before
        /// the owner is set; the row's own (inherited) font gives the family then.
        /// </summary>
        private void FontFormat(Object sender, ConvertEventArgs cevent)
        {
            // Creates the font with appropriate size.
            if (cevent.DesiredType != typeof(Font))
                return;

            // Example: "12" gives a 12 pt font in the owner's family, and an empty or null value
            // gives DEFAULT_FONT_SIZE, 10 pt. A string that is not a number in the current culture
            // makes float.Parse throw FormatException.
            if (String.IsNullOrEmpty((String)cevent.Value))
            {
                cevent.Value = new Font((owner != null ? owner.Font : Font).FontFamily, DEFAULT_FONT_SIZE);
                return;
            }

            cevent.Value = new Font((owner != null ? owner.Font : Font).FontFamily, float.Parse((String)cevent.Value));
        }

        /// <summary>
        /// Reverse of FontFormat, used when the binding writes back: a 12 pt font becomes "12", and
        /// 10.5 pt becomes "10.5" or "10,5" depending on the current culture. Only the size is
        /// stored; the family is dropped and comes back from owner's font on the next format.
        /// </summary>
        private void FontSizeParse(Object sender, ConvertEventArgs cevent)
        {
            // Converts the font size (float) to a string.            
            if (cevent.DesiredType != typeof(String))
                return;

            cevent.Value = ((Font)cevent.Value).Size.ToString();
        }

        /// <summary>
        /// Binds the row. Per field, a Font binding reads a size string from one of the
        /// certificate's FSize6 to FSize10 through FontFormat and writes it back through
        /// FontSizeParse, and a Text binding ties the text to the item. Most Text bindings use
        /// OnValidation, so typed text reaches the item only when the control validates; that is
        /// why menu handlers call SaveChanges or WriteValue before acting. Run it once per row: a
        /// second call adds a second binding for the same property, which DataBindings rejects with
        /// ArgumentException, and inserts the menu items again.
        /// </summary>
        public void SetupControls(CertificateItem item, Certificate certificate)
        {            
            bsCertificate.DataSource = certificate;
            bsCertificateItem.DataSource = item;

            Binding itemOrderBinding = new Binding("Font", bsCertificate, "FSize6", false, DataSourceUpdateMode.OnPropertyChanged );
            itemOrderBinding.Format += new ConvertEventHandler(this.FontFormat); //Use custom formatting to binding.
            itemOrderBinding.Parse += new ConvertEventHandler(this.FontSizeParse); // make revers convert.            
            tbItemOrder.DataBindings.Add(itemOrderBinding);
            tbItemOrder.DataBindings.Add("Text", bsCertificateItem, "itemOrder", false, DataSourceUpdateMode.OnValidation);

            Binding packageCountBinding = new Binding("Font", bsCertificate, "FSize7", false, DataSourceUpdateMode.OnPropertyChanged);
            packageCountBinding.Format += new ConvertEventHandler(this.FontFormat); //Use custom formatting to binding.
            packageCountBinding.Parse += new ConvertEventHandler(this.FontSizeParse); // make revers convert.            
            tbPackageCount.DataBindings.Add(packageCountBinding);
            tbPackageCount.DataBindings.Add("Text", bsCertificateItem, "PackageCount", false, DataSourceUpdateMode.OnValidation);

            Binding titleBinding = new Binding("Font", bsCertificate, "FSize8", false, DataSourceUpdateMode.OnPropertyChanged);
            titleBinding.Format += new ConvertEventHandler(this.FontFormat); //Use custom formatting to binding.
            titleBinding.Parse += new ConvertEventHandler(this.FontSizeParse); // make revers convert.            
            tbTitle.DataBindings.Add(titleBinding);
            tbTitle.DataBindings.Add("Text", bsCertificateItem, "Title", false, DataSourceUpdateMode.OnValidation);

            Binding criteriaBinding = new Binding("Font", bsCertificate, "FSize9", false, DataSourceUpdateMode.OnPropertyChanged);
            criteriaBinding.Format += new ConvertEventHandler(this.FontFormat); //Use custom formatting to binding.
            criteriaBinding.Parse += new ConvertEventHandler(this.FontSizeParse); // make revers convert.            
            tbCriteria.DataBindings.Add(criteriaBinding);
            tbCriteria.DataBindings.Add("Text", bsCertificateItem, "Origin", false, DataSourceUpdateMode.OnValidation);

            // Quantity and okei share FSize10. Quantity's font binding does not write back by
            // itself (DataSourceUpdateMode.Never), so okei's font is the one that changes the
            // stored size when the user picks a font size; cmsMacroString_Opening hides the font
            // items for quantity.
            Binding numberBinding = new Binding("Font", bsCertificate, "FSize10", false, DataSourceUpdateMode.Never);
            numberBinding.Format += new ConvertEventHandler(this.FontFormat); //Use custom formatting to binding.
            numberBinding.Parse += new ConvertEventHandler(this.FontSizeParse); // make revers convert.            
            tbQuantity.DataBindings.Add(numberBinding);
            tbQuantity.DataBindings.Add("Text", bsCertificateItem, "Quantity", false, DataSourceUpdateMode.OnValidation);

            Binding okeiBinding = new Binding("Font", bsCertificate, "FSize10", false, DataSourceUpdateMode.OnPropertyChanged);
            okeiBinding.Format += new ConvertEventHandler(this.FontFormat); //Use custom formatting to binding.
            okeiBinding.Parse += new ConvertEventHandler(this.FontSizeParse); // make revers convert.            
            tbOkei.DataBindings.Add(okeiBinding);
            tbOkei.DataBindings.Add("Text", bsCertificateItem, "Okeititle", false, DataSourceUpdateMode.OnValidation);

            // Inn and okcode get no Font binding and push each text change to the item
            // immediately. mi_font_size_Click reads DataBindings["Font"], so it depends on
            // cmsMacroString_Opening hiding the font items for these two fields.
            tbInn.DataBindings.Add("Text", bsCertificateItem, "Inn", false, DataSourceUpdateMode.OnPropertyChanged);

            tbOkcode.DataBindings.Add("Text", bsCertificateItem, "Okcode", false, DataSourceUpdateMode.OnPropertyChanged);

            CreateMenu(certificate.CertificateFormatType);
        }

        /// <summary>
        /// Builds the fifteen code-made menu items. Texts come from MacroString's resources, so
        /// several items share a resource key: the five choosers use "mi_choose", and the fill
        /// items use "mi_fillup" or "mi_filldown". Items also share Name values, so the code here
        /// refers to them through these fields and not through Items[name]. The Text literals are
        /// fallbacks that ApplyResources overwrites when the resource set holds a Text entry for
        /// the key.
        /// </summary>
        private void CreateMenu(CertificateFormat certificateFormat)
        {
            // Creates the menu for the application.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MacroString));
                        
            mi_choose_packageType = new ToolStripMenuItem();
            mi_choose_packageType.Click += new System.EventHandler(this.mi_choose_packageType_Click);
            mi_choose_packageType.Name = "mi_choose";
            resources.ApplyResources(mi_choose_packageType, "mi_choose");

            mi_choose_okcode = new ToolStripMenuItem();
            mi_choose_okcode.Click += new System.EventHandler(this.mi_choose_okcode_Click);
            mi_choose_okcode.Name = "mi_choose";
            resources.ApplyResources(mi_choose_okcode, "mi_choose");

            mi_choose_criteria = new ToolStripMenuItem();
            mi_choose_criteria.Click += new System.EventHandler(this.mi_choose_criteria_Click);
            mi_choose_criteria.Name = "mi_choose";
            resources.ApplyResources(mi_choose_criteria, "mi_choose");

            mi_choose_okei = new ToolStripMenuItem();
            mi_choose_okei.Click += new System.EventHandler(this.mi_choose_okei_Click);
            mi_choose_okei.Name = "mi_choose";
            resources.ApplyResources(mi_choose_okei, "mi_choose");

            mi_choose_producer = new ToolStripMenuItem();
            mi_choose_producer.Click += new System.EventHandler(this.mi_choose_producer_Click);
            mi_choose_producer.Name = "mi_choose";
            resources.ApplyResources(mi_choose_producer, "mi_choose");

            mi_fillup_inn = new ToolStripMenuItem();
            mi_fillup_inn.Click += new System.EventHandler(this.mi_fillupInn_Click);
            mi_fillup_inn.Name = "mi_fillup";
            mi_fillup_inn.Text = "Установить значение вверх";//mi_fillup
            resources.ApplyResources(mi_fillup_inn, "mi_fillup");

            mi_filldown_inn = new ToolStripMenuItem();
            mi_filldown_inn.Click += new System.EventHandler(this.mi_filldownInn_Click);
            mi_filldown_inn.Name = "mi_filldown";
            mi_filldown_inn.Text = "Установить значение вниз";//mi_filldown
            resources.ApplyResources(mi_filldown_inn, "mi_filldown");

            mi_fillup_packageCount = new ToolStripMenuItem();
            mi_fillup_packageCount.Click += new System.EventHandler(this.mi_fillupPackageCount_Click);
            mi_fillup_packageCount.Name = "mi_fillup";
            mi_fillup_packageCount.Text = "Установить значение вверх";//mi_fillup
            resources.ApplyResources(mi_fillup_packageCount, "mi_fillup");

            mi_filldown_packageCount = new ToolStripMenuItem();
            mi_filldown_packageCount.Click += new System.EventHandler(this.mi_filldownPackageCount_Click);
            mi_filldown_packageCount.Name = "mi_filldown";
            mi_filldown_packageCount.Text = "Установить значение вниз";//mi_filldown
            resources.ApplyResources(mi_filldown_packageCount, "mi_filldown");


            mi_fillup_criteria = new ToolStripMenuItem();
            mi_fillup_criteria.Click += new System.EventHandler(this.mi_fillupCriteria_Click);
            mi_fillup_criteria.Name = "mi_fillup";
            mi_fillup_criteria.Text = "Установить значение вверх";//mi_fillup
            resources.ApplyResources(mi_fillup_criteria, "mi_fillup");

            mi_filldown_criteria = new ToolStripMenuItem();
            mi_filldown_criteria.Click += new System.EventHandler(this.mi_filldownCriteria_Click);
            mi_filldown_criteria.Name = "mi_filldown";
            mi_filldown_criteria.Text = "Установить значение вниз";//mi_filldown
            resources.ApplyResources(mi_filldown_criteria, "mi_filldown");

            mi_fillup_okei = new ToolStripMenuItem();
            mi_fillup_okei.Click += new System.EventHandler(this.mi_fillupOkei_Click);
            mi_fillup_okei.Name = "mi_fillup";
            mi_fillup_okei.Text = "Установить значение вверх";//mi_fillup
            resources.ApplyResources(mi_fillup_okei, "mi_fillup");

            mi_filldown_okei = new ToolStripMenuItem();
            mi_filldown_okei.Click += new System.EventHandler(this.mi_filldownOkei_Click);
            mi_filldown_okei.Name = "mi_filldown";
            mi_filldown_okei.Text = "Установить значение вниз";//mi_filldown
            resources.ApplyResources(mi_filldown_okei, "mi_filldown");

            mi_fillup_okcod = new ToolStripMenuItem();
            mi_fillup_okcod.Click += new System.EventHandler(this.mi_fillupOkcod_Click);
            mi_fillup_okcod.Name = "mi_fillup";
            mi_fillup_okcod.Text = "Установить значение вверх";//mi_fillup
            resources.ApplyResources(mi_fillup_okcod, "mi_fillup");

            mi_filldown_okcod = new ToolStripMenuItem();
            mi_filldown_okcod.Click += new System.EventHandler(this.mi_filldownOkcod_Click);
            mi_filldown_okcod.Name = "mi_filldown";
            mi_filldown_okcod.Text = "Установить значение вниз";//mi_filldown
            resources.ApplyResources(mi_filldown_okcod, "mi_filldown");


            // Index 0 is where the designer's toolStripSeparator3 sat, so these fifteen end up
            // above it. The resulting order is choosers, fill pairs, separator3,
            // add/insert/delete, separator2, font sizes, separator1, clipboard commands;
            // cmsMacroString_Opening shows separator3 exactly when some field-specific item above
            // it is visible.
            this.cmsMacroString.Items.Insert(0, mi_choose_packageType);
            this.cmsMacroString.Items.Insert(1, mi_choose_criteria);
            this.cmsMacroString.Items.Insert(2, mi_choose_okcode);
            this.cmsMacroString.Items.Insert(3, mi_choose_okei);
            this.cmsMacroString.Items.Insert(4, mi_choose_producer);
            this.cmsMacroString.Items.Insert(5, mi_fillup_inn);
            this.cmsMacroString.Items.Insert(6, mi_filldown_inn);
            this.cmsMacroString.Items.Insert(7, mi_fillup_packageCount);
            this.cmsMacroString.Items.Insert(8, mi_filldown_packageCount);
            this.cmsMacroString.Items.Insert(9, mi_fillup_criteria);
            this.cmsMacroString.Items.Insert(10, mi_filldown_criteria);
            this.cmsMacroString.Items.Insert(11, mi_fillup_okei);
            this.cmsMacroString.Items.Insert(12, mi_filldown_okei);
            this.cmsMacroString.Items.Insert(13, mi_fillup_okcod);
            this.cmsMacroString.Items.Insert(14, mi_filldown_okcod);
        }

        /// <summary>
        /// Fits the row to its tallest rich text box. Each box's height from
        /// MacroStringUtils.GetRichTextBoxHeight is raised to at least newSize, and the largest of
        /// those is raised to at least DEFAULT_MIN_HEIGHT. Example with newSize 44 and box heights
        /// 30, 60 and 20: that gives 44, 60 and 44, so the minimum and the row both become 60; with
        /// 30, 40 and 20 the row falls back to 44.
        /// </summary>
        private void MinimizeCtrl(int newSize, RichTextBox sender)
        {
            // минимизация размера строки

            // определение максимального размера тех textBox, которые пуст 
            int pckgCount = Math.Max(MacroStringUtils.GetRichTextBoxHeight(this.tbPackageCount), newSize);
            int title = Math.Max(MacroStringUtils.GetRichTextBoxHeight(this.tbTitle), newSize);
            int origin = Math.Max(MacroStringUtils.GetRichTextBoxHeight(this.tbCriteria), newSize);
            int textBoxHeight = Math.Max(Math.Max(pckgCount, title), Math.Max(origin, DEFAULT_MIN_HEIGHT));

            // нужно для того чтобы не было бесконечной рекурсии
            // The minimum goes first: a Height below the old minimum would be clamped to it, and
            // the row could never shrink.
            this.MinimumSize = new System.Drawing.Size(0, Math.Max(textBoxHeight, DEFAULT_MIN_HEIGHT));
            this.Height = textBoxHeight;
        }

        /// <summary>
        /// Grows the row for a box whose contents outgrew it: raising MinimumSize above the current
        /// size makes the control enlarge itself to the new minimum, so Height needs no separate
        /// set. Shrinking later goes through MinimizeCtrl, which lowers the minimum first.
        /// </summary>
        private void MaximizeCtrl(int newSize, RichTextBox sender)
        {
            this.MinimumSize = new System.Drawing.Size(0, newSize);
        }

        /// <summary>
        /// Decides whether a rich text box's new content height should grow or shrink the whole
        /// row. Heights at or below DEFAULT_MIN_HEIGHT re-fit the row to its tallest box;
        /// mi_font_size_Click uses this by passing an empty rectangle of height 0. Otherwise the
        /// handler does nothing when the height equals the row's or the box is empty, grows the row
        /// for taller content, and shrinks it for shorter content only when about a full line was
        /// lost.
        /// </summary>
        public void richTextBox_ContentsResized(object sender, ContentsResizedEventArgs e)
        {

            Control ctrl = sender as Control;

            // для того чтобы при МИНИМИЗИРОВАНИИ не сработал MAXIMIZE и не было 
            // бесконечной рекурсии
            if (e.NewRectangle.Height <= DEFAULT_MIN_HEIGHT)
            {
                MinimizeCtrl(DEFAULT_MIN_HEIGHT, (RichTextBox)sender);
                return;
            }

            // this.Height is the row, while ctrl.Height below is the box: content exactly as tall
            // as the row needs no change, and an emptied box does not move the row here.
            if (e.NewRectangle.Height == this.Height ||
                String.IsNullOrEmpty(((RichTextBox)sender).Text))                                
            {
                return;
            }

            // Example: a 60 px box whose content now needs 80 px calls MaximizeCtrl(80), and the
            // row grows to 80.
            if (e.NewRectangle.Height > ctrl.Height)
            {
                MaximizeCtrl(e.NewRectangle.Height, (RichTextBox)sender);
            }
            else
            {
                if (e.NewRectangle.Height < ctrl.Height)
                {
                    // With a one-line height of 21 px for the box's font and an 80 px box, content
                    // of 70 px gives 20 <= 10, false, so nothing shrinks; content of 55 px gives
                    // 20 <= 25 and the row is re-fitted with MinimizeCtrl(55). If the name lookup
                    // finds no box the one-line height is 0, and the test holds for any shrink.
                    if (GetRichTextBoxHeightLines(ctrl.Name,1) - 1 <= ctrl.Height - e.NewRectangle.Height)
                    {
                        MinimizeCtrl(e.NewRectangle.Height, (RichTextBox)sender);
                    }
                }
            }
        }

        /// <summary>
        /// Prepares the menu for the field it opens on. Validate first pushes the focused field's
        /// pending OnValidation text into the item, then focus moves to the field the menu was
        /// opened on.
        /// </summary>
        private void cmsMacroString_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Validate();
            ((ContextMenuStrip)sender).SourceControl.Focus();
            // Inn and okcode have no Font binding and quantity's binding does not write back, so
            // their font items and separator2 are hidden; mi_font_size_Click would fail on inn and
            // okcode because DataBindings["Font"] is null there.
            if (((ContextMenuStrip)sender).SourceControl.Equals(tbInn) ||
                ((ContextMenuStrip)sender).SourceControl.Equals(tbOkcode) ||
                ((ContextMenuStrip)sender).SourceControl.Equals(tbQuantity))
            {
                mi_font_size_8.Visible = false;
                mi_font_size_9.Visible = false;
                mi_font_size_10.Visible = false;
                mi_font_size_11.Visible = false;
                mi_font_size_12.Visible = false;
                toolStripSeparator2.Visible = false;
            }
            else
            {

                mi_font_size_8.Visible = true;
                mi_font_size_9.Visible = true;
                mi_font_size_10.Visible = true;
                mi_font_size_11.Visible = true;
                mi_font_size_12.Visible = true;

                // Устанавливаем флажок на пункте меню в соответствии с шрифтом.
                float fontSize = ((ContextMenuStrip)sender).SourceControl.Font.Size;
                // Checks the font item whose Tag matches the field's size and unchecks the rest.
                // Every item this control puts in the menu is a ToolStripMenuItem or a separator,
                // so the as-cast gives no null; items without a Tag, such as the choosers, are
                // simply unchecked. Example: a 10 pt field checks the item tagged "10", and a
                // field at 10.5 pt checks none.
                foreach (ToolStripItem item in ((ContextMenuStrip)sender).Items)
                {
                    if (item is ToolStripSeparator)
                        continue;
                    if (item.Tag != null  && float.Parse((String)item.Tag) == fontSize)
                    {
                        (item as ToolStripMenuItem).Checked = true;
                        continue;
                    }
                    (item as ToolStripMenuItem).Checked = false;
                }
                toolStripSeparator2.Visible = true;

            }

            Object sourceCtrl = ((ContextMenuStrip)sender).SourceControl;
            if (sourceCtrl != null && sourceCtrl is RichTextBox)
            {
                if ((sourceCtrl as RichTextBox).SelectedText.Length == 0)
                {
                    // Строчка не выбрана.Заблокировать пункты меню-вырезать, скопировать, удалить.
                    cmsMacroString.Items["cutToolStripMenuItem"].Enabled = false;
                    cmsMacroString.Items["copyToolStripMenuItem"].Enabled = false;
                    cmsMacroString.Items["deleteToolStripMenuItem"].Enabled = false;
                }
                else
                {
                    // Строчка выбрана.Активировать пункты меню-вырезать, скопировать, удалить.
                    cmsMacroString.Items["cutToolStripMenuItem"].Enabled = true;
                    cmsMacroString.Items["copyToolStripMenuItem"].Enabled = true;
                    cmsMacroString.Items["deleteToolStripMenuItem"].Enabled = true;
                }
            }

            // From here each recognised field shows its own chooser and fill pair and returns.
            // Packaging offers the package-type chooser and fill up and down for package count;
            // the title field below shows none of these items.
            if (((ContextMenuStrip)sender).SourceControl.Equals(tbPackageCount))
            {
                mi_choose_packageType.Visible = true;
                mi_choose_criteria.Visible = false;
                mi_choose_okcode.Visible = false;
                mi_choose_okei.Visible = false;
                mi_choose_producer.Visible = false;
                mi_fillup_inn.Visible = false;
                mi_filldown_inn.Visible = false;
                mi_fillup_packageCount.Visible = true;
                mi_filldown_packageCount.Visible = true;
                mi_fillup_criteria.Visible = false;
                mi_filldown_criteria.Visible = false;
                mi_fillup_okei.Visible = false;
                mi_filldown_okei.Visible = false;
                mi_fillup_okcod.Visible = false;
                mi_filldown_okcod.Visible = false;

                toolStripSeparator3.Visible = true;
                return;
            }

            if (((ContextMenuStrip)sender).SourceControl.Equals(tbTitle))
            {
                mi_choose_packageType.Visible = false; ;
                mi_choose_criteria.Visible = false;
                mi_choose_okcode.Visible = false;
                mi_choose_okei.Visible = false;
                mi_choose_producer.Visible = false;
                mi_fillup_inn.Visible = false;
                mi_filldown_inn.Visible = false;
                mi_fillup_packageCount.Visible = false;
                mi_filldown_packageCount.Visible = false;
                mi_fillup_criteria.Visible = false;
                mi_filldown_criteria.Visible = false;
                mi_fillup_okei.Visible = false;
                mi_filldown_okei.Visible = false;
                mi_fillup_okcod.Visible = false;
                mi_filldown_okcod.Visible = false;


                toolStripSeparator3.Visible = false;
                return;
            }

            if (((ContextMenuStrip)sender).SourceControl.Equals(tbCriteria))
            {
                mi_choose_packageType.Visible = false; ;
                mi_choose_criteria.Visible = true;
                mi_choose_okcode.Visible = false;
                mi_choose_okei.Visible = false;
                mi_choose_producer.Visible = false;
                mi_fillup_inn.Visible = false;
                mi_filldown_inn.Visible = false;
                mi_fillup_packageCount.Visible = false;
                mi_filldown_packageCount.Visible = false;
                mi_fillup_criteria.Visible = true;
                mi_filldown_criteria.Visible = true;
                mi_fillup_okei.Visible = false;
                mi_filldown_okei.Visible = false;
                mi_fillup_okcod.Visible = false;
                mi_filldown_okcod.Visible = false;


                toolStripSeparator3.Visible = true;
                return;
            }

            if (((ContextMenuStrip)sender).SourceControl.Equals(tbOkei))
            {
                // In PREISSUEDSEARCH mode the okei menu hides the row add, insert and delete
                // commands and separator2, keeping separator1 before the clipboard commands.
                if ((uint)owner.Tag == CertificateFormMode.PREISSUEDSEARCH)//Редактирование замещаемого сертификата
                {
                    mi_ms_add.Visible = false;
                    mi_ms_insert.Visible = false;
                    mi_ms_delete.Visible = false;
                    toolStripSeparator2.Visible = false;
                    toolStripSeparator1.Visible = true;
                }
                mi_choose_packageType.Visible = false; ;
                mi_choose_criteria.Visible = false;
                mi_choose_okcode.Visible = false;
                mi_choose_okei.Visible = true;
                mi_choose_producer.Visible = false;
                mi_fillup_inn.Visible = false;
                mi_filldown_inn.Visible = false;
                mi_fillup_packageCount.Visible = false;
                mi_filldown_packageCount.Visible = false;
                mi_fillup_criteria.Visible = false;
                mi_filldown_criteria.Visible = false;
                mi_fillup_okei.Visible = true;
                mi_filldown_okei.Visible = true;
                mi_fillup_okcod.Visible = false;
                mi_filldown_okcod.Visible = false;

                toolStripSeparator3.Visible = true;
                return;
            }

            // Quantity has no return: after the PREISSUEDSEARCH adjustment it matches neither
            // okcode nor inn and falls through to the final block, which hides every
            // field-specific item and separator3.
            if (((ContextMenuStrip)sender).SourceControl.Equals(tbQuantity))
            {
                if ((uint)owner.Tag == CertificateFormMode.PREISSUEDSEARCH)//Редактирование замещаемого сертификата
                {
                    mi_ms_add.Visible = false;
                    mi_ms_insert.Visible = false;
                    mi_ms_delete.Visible = false;
                    toolStripSeparator2.Visible = false;
                    toolStripSeparator1.Visible = false;
                }
            }

            if (((ContextMenuStrip)sender).SourceControl.Equals(tbOkcode))
            {
                mi_choose_packageType.Visible = false;                   
                mi_choose_criteria.Visible = false;
                mi_choose_okcode.Visible = true;
                mi_choose_okei.Visible = false;
                mi_choose_producer.Visible = false;
                mi_fillup_inn.Visible = false;
                mi_filldown_inn.Visible = false;
                mi_fillup_packageCount.Visible = false;
                mi_filldown_packageCount.Visible = false;
                mi_fillup_criteria.Visible = false;
                mi_filldown_criteria.Visible = false;
                mi_fillup_okei.Visible = false;
                mi_filldown_okei.Visible = false;
                mi_fillup_okcod.Visible = true;
                mi_filldown_okcod.Visible = true;

                toolStripSeparator3.Visible = true;
                return;
            }

            if (((ContextMenuStrip)sender).SourceControl.Equals(tbInn))
            {
                mi_choose_packageType.Visible = false;
                mi_choose_criteria.Visible = false;
                mi_choose_okcode.Visible = false;
                mi_choose_okei.Visible = false;
                mi_choose_producer.Visible = true;
                mi_fillup_inn.Visible = true;
                mi_filldown_inn.Visible = true;
                mi_fillup_packageCount.Visible = false;
                mi_filldown_packageCount.Visible = false;
                mi_fillup_criteria.Visible = false;
                mi_filldown_criteria.Visible = false;
                mi_fillup_okei.Visible = false;
                mi_filldown_okei.Visible = false;
                mi_fillup_okcod.Visible = false;
                mi_filldown_okcod.Visible = false;

                toolStripSeparator3.Visible = true;
                return;
            }
            // Reached for the item-order field and for quantity, which get clipboard, row and, for
            // item order, font commands only.
            mi_choose_packageType.Visible = false;
            mi_choose_criteria.Visible = false;
            mi_choose_okcode.Visible = false;
            mi_choose_okei.Visible = false;
            mi_choose_producer.Visible = false;
            mi_fillup_inn.Visible = false;
            mi_filldown_inn.Visible = false;
            mi_fillup_packageCount.Visible = false;
            mi_filldown_packageCount.Visible = false;
            mi_fillup_criteria.Visible = false;
            mi_filldown_criteria.Visible = false;
            mi_fillup_okei.Visible = false;
            mi_filldown_okei.Visible = false;
            mi_fillup_okcod.Visible = false;
            mi_filldown_okcod.Visible = false;
            toolStripSeparator3.Visible = false;
        }

        /// <summary>
        /// Applies the size tagged on the clicked item to the field's font, keeping its family,
        /// then writes it through the Font binding so FontSizeParse stores it in that column's
        /// FSize property on the certificate. Example: the item tagged "12" sets 12 pt and stores
        /// "12". For rich text fields the empty rectangle passed to richTextBox_ContentsResized has
        /// height 0, which takes the shrink path and re-fits the row to the new font.
        /// </summary>
        private void mi_font_size_Click(System.Object sender, System.EventArgs e)
        {
            // The clicked item's Owner is the context menu, whose SourceControl is the field the
            // menu was opened on.
            ContextMenuStrip menu = (ContextMenuStrip)((ToolStripMenuItem)sender).Owner;
            Control sourceControl = menu.SourceControl;

            float newFontSize = ((ToolStripMenuItem)sender).Tag == null ? DEFAULT_FONT_SIZE : float.Parse((String)((ToolStripMenuItem)sender).Tag);
            sourceControl.Font = new Font(sourceControl.Font.FontFamily, newFontSize);
            sourceControl.DataBindings["Font"].WriteValue();
            
            if (sourceControl is RichTextBox)
            {
                this.richTextBox_ContentsResized(sourceControl, new ContentsResizedEventArgs(new System.Drawing.Rectangle()));
            }
        }
        
        public void FontChange(float newFontSize, string fieldName)
        {
            if (String.IsNullOrEmpty(fieldName))
                return;
        }

        /// <summary>
        /// Raised with the new size and the field name in MacroStringFontChangeEventArgs; the
        /// editor subscribes in the three-argument constructor.
        /// </summary>
        public event CertificateItemFontChangeEventHandler CertificateItemFontChange;

        protected virtual void OnCertificateItemFontChange(float newFontSize, String fieldName)
        {
            
            if (CertificateItemFontChange != null)
            {
                CertificateItemFontChange(this, new MacroStringFontChangeEventArgs(newFontSize, fieldName));
            }
        }

        /// <summary>
        /// Saves pending text, then opens the product list modally in CHOOSE mode with the editor
        /// as owner; the picked product is delivered to OnChooseProducts through ChooseModel.
        /// </summary>
        private void mi_choose_good_Click(object sender, EventArgs e)
        {
            SaveChanges();

            FrmProducts frmFilter = new FrmProducts(CertificateFormMode.CHOOSE);

            frmFilter.ChooseModel += new FrmProducts.ChooseModelEventHandler(OnChooseProducts);
            frmFilter.Owner = owner as Form;
            frmFilter.ShowDialog();

        }

        private void OnChooseProducts(object sender, ChooseEventArgs<Goods> e)
        {
        }

        /// <summary>
        /// Raised by the add command with this row as sender.
        /// </summary>
        public event AddCertificateItemStringEventHandler AddCertificateItemString;

        protected virtual void OnAddCertificateItemString()
        {
            if (AddCertificateItemString != null)
            {
                AddCertificateItemString(this, new EventArgs());
            }
        }

        /// <summary>
        /// SaveChanges runs before the event so that text still waiting for validation is in the
        /// item before the editor acts on the rows.
        /// </summary>
        private void mi_ms_add_Click(System.Object sender, System.EventArgs e)
        {
            SaveChanges();
            OnAddCertificateItemString();
        }

        private void mi_ms_delete_Click(object sender, EventArgs e)
        {
            SaveChanges();
            OnDeleteCertificateItemString();
        }

        /// <summary>
        /// Raised by the delete command with this row as sender, after SaveChanges.
        /// </summary>
        public event DeleteCertificateItemStringEventHandler DeleteCertificateItemString;

        protected virtual void OnDeleteCertificateItemString()
        {
            if (DeleteCertificateItemString != null)
            {
                DeleteCertificateItemString(this, new EventArgs());
            }
        }

        private void mi_ms_insert_Click(System.Object sender, System.EventArgs e)
        {
            SaveChanges();
            OnInsertCertificateItemString();
        }

        /// <summary>
        /// Raised by the insert command with this row as sender, after SaveChanges.
        /// </summary>
        public event InsertCertificateItemStringEventHandler InsertCertificateItemString;

        protected virtual void OnInsertCertificateItemString()
        {
            if (InsertCertificateItemString != null)
            {
                InsertCertificateItemString(this, new EventArgs());
            }
        }



        /// <summary>
        /// Adds the trimmed title as a new goods entry through InsertNewGoodCommand.
        /// AppAddNewReferenceElement is shown as a warning without logging, any other AppException
        /// is shown and logged, and other exception types propagate.
        /// </summary>
        private void mi_add_good_Click(object sender, EventArgs e)
        {
            try
            {
                InsertNewGoodCommand command = new InsertNewGoodCommand(tbTitle.Text.Trim());
                command.Execute();
            }
            catch (AppAddNewReferenceElement ex)
            {
                ErrorMessage.Show(
                "message_warning",
                ex.Message);
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Forces the eight Text bindings to write now, since most of them update the item only on
        /// validation. SetupControls must have run: without a Text binding DataBindings["Text"] is
        /// null and the call throws. Inn and okcode already update on each change, so writing them
        /// here just repeats their current value.
        /// </summary>
        internal void SaveChanges()
        {
            tbItemOrder.DataBindings["Text"].WriteValue();
            tbPackageCount.DataBindings["Text"].WriteValue();
            tbTitle.DataBindings["Text"].WriteValue();
            tbQuantity.DataBindings["Text"].WriteValue();
            tbCriteria.DataBindings["Text"].WriteValue();
            tbOkcode.DataBindings["Text"].WriteValue();
            tbOkei.DataBindings["Text"].WriteValue();
            tbInn.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// Attached by the editor constructor only, since it forwards the wheel to owner.
        /// </summary>
        public void richTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            // Перехват события колёсика мышки для того чтобы не терялась позиция
            // каретки после прокрутки строки мышкой. 
            int caret_position = 0;
            if (sender is RichTextBox)
            {
                caret_position = (sender as RichTextBox).SelectionStart;                
            }
            owner.OnRichTextBox_MouseWheel(sender, e);
            if (sender is RichTextBox)
            {
                (sender as RichTextBox).SelectionStart = caret_position;
            }

        }

        /// <summary>
        /// Cut works on the menu's SourceControl, and WriteValue pushes the shortened text into the
        /// item at once instead of waiting for validation.
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object sourceCtrl = ((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl;
            if (sourceCtrl is TextBoxBase)
            {
                (sourceCtrl as TextBoxBase).Cut();
                (sourceCtrl as TextBoxBase).DataBindings["Text"].WriteValue();
            }
        }

        /// <summary>
        /// Copy leaves the text unchanged, so no binding write follows.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object sourceCtrl = ((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl;
            if (sourceCtrl is TextBoxBase)
            {
                (sourceCtrl as TextBoxBase).Copy();
            }
        }

        /// <summary>
        /// Pastes only when the clipboard holds text. Rich text fields paste in the UnicodeText
        /// format, so they receive plain characters without formatting; the result then goes to the
        /// item straight away.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
            {
                object sourceCtrl = ((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl;
                if (sourceCtrl is TextBoxBase)
                {
                    if (sourceCtrl is RichTextBox)
                    {
                        (sourceCtrl as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));

                    }
                    else
                    {
                        (sourceCtrl as TextBoxBase).Paste();
                    }
                    (sourceCtrl as TextBoxBase).DataBindings["Text"].WriteValue();
                }

            }
        }

        /// <summary>
        /// Removes the selection by rebuilding Text, then restores the caret, which the Text
        /// assignment moves. Example: "abcdef" with selection start 2 and length 3 becomes "abf"
        /// with the caret at 2; with no selection nothing is removed.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object sourceCtrl = ((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl;
            if (sourceCtrl is TextBoxBase)
            {
                TextBoxBase sourceTextBox = (sourceCtrl as TextBoxBase);
                int caret_position = sourceTextBox.SelectionStart;
                int len = sourceTextBox.SelectionLength;

                sourceTextBox.Text = sourceTextBox.Text.Remove(caret_position, len);
                sourceTextBox.SelectionStart = caret_position;
                sourceTextBox.DataBindings["Text"].WriteValue();

            }
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object sourceCtrl = ((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl;
            if (sourceCtrl is TextBoxBase)
            {
                (sourceCtrl as TextBoxBase).SelectAll();
            }
        }

        /// <summary>
        /// Returns the Name of the rich text box with the largest font, scanning tlpMain's children
        /// in the order the designer added them: title, package count, criteria. The running
        /// maximum is kept as whole points and the test is strict, so ties go to the earlier box.
        /// Example: title 10, package count 12, criteria 12 gives "tbPackageCount"; when no size
        /// exceeds 0 the result is String.Empty.
        /// </summary>
        public string GetColumnNameMaximumHeightFont()
        {
            // возвращет имя объекта с максимальным шрифтом
            String col_name = String.Empty;
            int height = 0;
            foreach (Control ctrl in tlpMain.Controls)
            {
                if (ctrl is RichTextBox)
                {
                    if (ctrl.Font.Size > height)
                    {
                        height = (int)ctrl.Font.Size;
                        col_name = ctrl.Name;
                    }
                }

            }
            return col_name;
        }

        /// <summary>
        /// Looks the box up by Name among tlpMain's direct children, which hold the three rich text
        /// boxes; a name not found there, or one naming a box that is not a RichTextBox, gives 0.
        /// </summary>
        public int GetRichTextBoxHeightLines(String fieldName, int line_count)
        {
            // возвращает высоту textBox-а с заданным количеством строк с учетом
            // размера шрифта данного контрола

            foreach (Control control in tlpMain.Controls)
            {
                if (control.Name.Equals(fieldName) && control is RichTextBox)
                {
                    return GetRichTextBoxHeightLines((RichTextBox)control, line_count);
                }
            }

            return 0;
        }

        /// <summary>
        /// Height for line_count lines in the box's font: one line is measured from a single space
        /// with TextRenderer, multiplied by the count, plus the gap between the box's bounds and
        /// client height. Example: a 16 px line, 2 px of gap and 3 lines give 50.
        /// </summary>
        public int GetRichTextBoxHeightLines(RichTextBox ctrl, int line_count)
        {
            // возвращает высоту textBox-а с заданным количеством строк с учетом
            // размера шрифта данного контрола           

            Font ctrlFont = ctrl.Font;

            int ctrlBoundHeight = ctrl.Bounds.Height;
            int ctrlClientHeight = ctrl.ClientSize.Height;
            int height = ctrlBoundHeight - ctrlClientHeight;
            float rHeight = TextRenderer.MeasureText(" ", ctrlFont).Height * line_count + height;

            return (int)rHeight;
        }

        /// <summary>
        /// Chooser pattern shared by the mi_choose handlers: pending text is saved, a reference
        /// list opens modally in CHOOSE mode with the editor as owner, and its ChooseModel event
        /// hands back the picked entry, which the callback writes into the field and at once into
        /// the item.
        /// </summary>
        private void mi_choose_packageType_Click(object sender, EventArgs e)
        {
            SaveChanges();

            FrmEcod frmFilter = new FrmEcod(CertificateFormMode.CHOOSE);
            frmFilter.ChooseModel += new FrmEcod.ChooseModelEventHandler(OnChoosePackage);
            frmFilter.Owner = owner as Form;
            frmFilter.ShowDialog();

        }

        /// <summary>
        /// Appends the chosen package type's title, with a separating space when the field already
        /// has text: "10" plus a title "box" gives "10 box", and an empty field gives "box".
        /// </summary>
        private void OnChoosePackage(object sender, ChooseEventArgs<Ecod> e)
        {
            tbPackageCount.AppendText(((String.IsNullOrEmpty(tbPackageCount.Text))?"":" ") + e.ChoosenModel.Title);
            tbPackageCount.DataBindings["Text"].WriteValue();
        }

        private void mi_choose_okcode_Click(object sender, EventArgs e)
        {
            SaveChanges();

            // The okcode list is opened for the certificate's format, converted from its format
            // type.
            FrmOkcodTotal frmFilter = new FrmOkcodTotal(CertificateFormMode.CHOOSE,ExtentionCertificateFormat.GetCertificateFormat((bsCertificate.DataSource as Certificate).CertificateFormatType ));
            frmFilter.ChooseModel += new FrmOkcodTotal.ChooseModelEventHandler(OnChooseOkcode);
            frmFilter.Owner = owner as Form;
            frmFilter.ShowDialog();
        }

        /// <summary>
        /// Replaces the field's text instead of appending, unlike the package and criteria
        /// choosers.
        /// </summary>
        private void OnChooseOkcode(object sender, ChooseEventArgs<OkcodTotal> e)
        {
            tbOkcode.Text = e.ChoosenModel.Code;
            tbOkcode.DataBindings["Text"].WriteValue();
        }

        private void mi_choose_ok2code_Click(object sender, EventArgs e)
        {
            SaveChanges();

            FrmOk2code frmFilter = new FrmOk2code(CertificateFormMode.CHOOSE , (bsCertificate.DataSource as Certificate).CertificateFormat);
            frmFilter.ChooseModel += new FrmOk2code.ChooseModelEventHandler(OnChooseOk2code);
            frmFilter.Owner = owner as Form;
            frmFilter.ShowDialog();
        }

        /// <summary>
        /// Writes an Ok2cod code into the same tbOkcode field that OnChooseOkcode fills.
        /// </summary>
        private void OnChooseOk2code(object sender, ChooseEventArgs<Ok2cod> e)
        {
            tbOkcode.Text = e.ChoosenModel.Code;           
            tbOkcode.DataBindings["Text"].WriteValue();
        }

        private void mi_choose_okei_Click(object sender, EventArgs e)
        {
            SaveChanges();

            FrmOkeicod frmFilter = new FrmOkeicod(CertificateFormMode.CHOOSE);
            frmFilter.ChooseModel += new FrmOkeicod.ChooseModelEventHandler(OnChooseOkeicod);
            frmFilter.Owner = owner as Form;
            frmFilter.ShowDialog();
        }

        /// <summary>
        /// Keeps the unit's two values in step: the field and its bound Okeititle show the local
        /// symbol, while the code goes straight to the item's Okeicode, which has no control of its
        /// own. SetOkei and tbOkei_KeyDown update the same pair.
        /// </summary>
        private void OnChooseOkeicod(object sender, ChooseEventArgs<Okeicod> e)
        {
            tbOkei.Text = e.ChoosenModel.LocalSymbol;
            tbOkei.DataBindings["Text"].WriteValue();
            (bsCertificateItem.DataSource as CertificateItem).Okeicode = e.ChoosenModel.Code;           
        }

        private void mi_choose_producer_Click(object sender, EventArgs e)
        {
            SaveChanges();

            FrmWmiList frmFilter = new FrmWmiList(CertificateFormMode.CHOOSE);
            frmFilter.ChooseModel += new FrmWmiList.ChooseModelEventHandler(OnChooseProducer);
            frmFilter.Owner = owner as Form;
            frmFilter.ShowDialog();
        }

        /// <summary>
        /// The producer fills two fields: inn is replaced with its Inn, and the title gets the
        /// producer's title and code appended, after a space when the title already has text.
        /// </summary>
        private void OnChooseProducer(object sender, ChooseEventArgs<Wmicod> e)
        {
            tbInn.Text = e.ChoosenModel.Inn;
            tbInn.DataBindings["Text"].WriteValue();
            tbTitle.AppendText(((String.IsNullOrEmpty(tbTitle.Text))?"":" ") + e.ChoosenModel.Title + " " + e.ChoosenModel.Code);
            tbTitle.DataBindings["Text"].WriteValue();
        }

        private void mi_choose_criteria_Click(object sender, EventArgs e)
        {
            SaveChanges();

            FrmChooseFcod frmFilter = new FrmChooseFcod(3);
            frmFilter.ChooseModel += new FrmChooseFcod.ChooseModelEventHandler(OnChooseCriteria);
            frmFilter.Owner = owner as Form;
            frmFilter.ShowDialog();
        }

        /// <summary>
        /// Criteria codes accumulate: each choice appends its code after a space, so picking A and
        /// then B gives "A B".
        /// </summary>
        private void OnChooseCriteria(object sender, ChooseEventArgs<Fcod> e)
        {
            tbCriteria.AppendText(((String.IsNullOrEmpty(tbCriteria.Text))?"":" ") + e.ChoosenModel.Code);
            tbCriteria.DataBindings["Text"].WriteValue();
        }


        /// <summary>
        /// Replaces the paste, select-all, cut and copy keys in the three rich text boxes so that
        /// each change reaches the item at once through WriteValue. Matching compares e.Modifiers
        /// exactly, so a combination such as Ctrl+Shift+V is not caught here.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {

            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.V) ||
                (e.Modifiers == Keys.Shift && e.KeyCode == Keys.Insert))
            {
                // прячем стандартный textBox.Paste. 
                // Работает он некорректно-вставляется только первая строка из нескольких. 
                if (sender is TextBoxBase)
                {
                    if (sender is RichTextBox)
                    {
                        // The caret moves by the change in length: caret 4 in a 10-character text,
                        // pasting 5 characters, gives length 15 and caret 9. When the paste
                        // replaced a selection longer than the inserted text the change is
                        // negative, and the position is kept at 0 or above.
                        int first_length = (sender as TextBoxBase).TextLength;
                        int caret_position = (sender as TextBoxBase).SelectionStart;
                        (sender as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                        int second_length = (sender as TextBoxBase).TextLength;
                        int position = caret_position + second_length - first_length;  
                        (sender as TextBoxBase).SelectionStart = position < 0 ? 0 : position;
                    }
                    else
                    {
                        (sender as TextBoxBase).Paste();
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                    }
                    
                }
                e.Handled = true;
            }
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                if (sender is TextBoxBase)
                    (sender as TextBoxBase).SelectAll();
                e.Handled = true;

            }

            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.X) ||
                (e.Modifiers == Keys.Shift && e.KeyCode == Keys.Delete))
            {
                if (sender is TextBoxBase)
                {
                    if ((sender as TextBoxBase).SelectedText.Length > 0)
                    {
                        // Cut moves the caret; restoring the old selection start leaves it where
                        // the removed text began.
                        int caret_position = (sender as TextBoxBase).SelectionStart;
                        (sender as TextBoxBase).Cut();
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                        (sender as TextBoxBase).SelectionStart = caret_position;
                    }                    
                }
                // The key is marked handled whether or not anything was cut.
                e.Handled = true;
            }

            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.C))
            {
                if (sender is TextBoxBase)
                {
                    if ((sender as TextBoxBase).SelectedText.Length > 0)
                    {
                        (sender as TextBoxBase).Copy();
                    }
                }
                e.Handled = true;

            }

        }

        private void tbTitle_MouseDown(object sender, MouseEventArgs e)
        {

        }


        /// <summary>
        /// Fill up and fill down: each field's pair raises its event with the field's value and
        /// leaves the rest to the editor's handler. SetInn and the other setters below write a
        /// value into a row and push it to the item at once.
        /// </summary>
        public event FillupInnEventHandler FillupInn;

        protected virtual void OnFillupInn(ChooseEventArgs<String> e)
        {
            if (FillupInn != null)
            {
                FillupInn(this, e);
            }
        }

        /// <summary>
        /// Nothing is raised for an empty or blank field; the value passed on is the untrimmed
        /// text.
        /// </summary>
        private void mi_fillupInn_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbInn.Text.Trim()))
                this.OnFillupInn(new ChooseEventArgs<string>(tbInn.Text));
        }

        public event FilldownInnEventHandler FilldownInn;

        protected virtual void OnFilldownInn(ChooseEventArgs<String> e)
        {
            if (FilldownInn != null)
            {
                FilldownInn(this, e);
            }
        }

        private void mi_filldownInn_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbInn.Text.Trim()))
                this.OnFilldownInn(new ChooseEventArgs<string>(tbInn.Text));
        }

        /// <summary>
        /// Assigning Text skips validation, so WriteValue makes the item hold the new value before
        /// the setter returns.
        /// </summary>
        public void SetInn(String inn)
        {
            tbInn.Text = inn;
            tbInn.DataBindings["Text"].WriteValue();
        }

        public event FillupPackageCountEventHandler FillupPackageCount;

        protected virtual void OnFillupPackageCount(ChooseEventArgs<String> e)
        {
            if (FillupPackageCount != null)
            {
                FillupPackageCount(this, e);
            }
        }

        private void mi_fillupPackageCount_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbPackageCount.Text.Trim()))
                this.OnFillupPackageCount(new ChooseEventArgs<string>(tbPackageCount.Text));
        }

        public event FilldownPackageCountEventHandler FilldownPackageCount;

        protected virtual void OnFilldownPackageCount(ChooseEventArgs<String> e)
        {
            if (FilldownPackageCount != null)
            {
                FilldownPackageCount(this, e);
            }
        }

        private void mi_filldownPackageCount_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbPackageCount.Text.Trim()))
                this.OnFilldownPackageCount(new ChooseEventArgs<string>(tbPackageCount.Text));
        }

        /// <summary>
        /// Package count's Text binding updates on validation, so without WriteValue the item would
        /// keep the old value until the field validated.
        /// </summary>
        public void SetPackageCount(String packageCount)
        {

            tbPackageCount.Text = packageCount;
            tbPackageCount.DataBindings["Text"].WriteValue();
        }

        public event FillupCriteriaEventHandler FillupCriteria;

        protected virtual void OnFillupCriteria(ChooseEventArgs<String> e)
        {
            if (FillupCriteria != null)
            {
                FillupCriteria(this, e);
            }
        }

        private void mi_fillupCriteria_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbCriteria.Text.Trim()))
                this.OnFillupCriteria(new ChooseEventArgs<string>(tbCriteria.Text));
        }

        public event FilldownCriteriaEventHandler FilldownCriteria;

        protected virtual void OnFilldownCriteria(ChooseEventArgs<String> e)
        {
            if (FilldownCriteria != null)
            {
                FilldownCriteria(this, e);
            }
        }

        private void mi_filldownCriteria_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbCriteria.Text.Trim()))
                this.OnFilldownCriteria(new ChooseEventArgs<string>(tbCriteria.Text));
        }

        public void SetCriteria(String criteria)
        {
            tbCriteria.Text = criteria;
            tbCriteria.DataBindings["Text"].WriteValue();
        }


        public event FillupOkeiEventHandler FillupOkei;

        protected virtual void OnFillupOkei(Okeicod okei)
        {
            if (FillupOkei != null)
            {
                FillupOkei(this, new ChooseEventArgs<Okeicod>(okei));
            }
        }

        /// <summary>
        /// Okei travels as a whole Okeicod, so the receiving side gets symbol and code together.
        /// The unit is looked up first by the code stored on the item, then, if that yields
        /// nothing, by the displayed symbol; when neither lookup finds it no event is raised.
        /// Example: with no stored code and the text "kg", FindByLocaleSymbol("kg") decides.
        /// </summary>
        private void mi_fillupOkei_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbOkei.Text.Trim()))
            {
                // Ищем Окей в базе.
                String okcode = (bsCertificateItem.DataSource as CertificateItem).Okeicode;
                Okeicod okei = null;
                OkeicodManager manager = new OkeicodManager();

                // 1. Ищем по коду
                if (!String.IsNullOrEmpty(okcode))
                {
                    okei = manager.FindByCode(okcode);
                    if (okei != null)
                        this.OnFillupOkei(okei);
                }

                // 2.Ища по коду не получилось ищем по локальному символу.
                if (okei == null)
                {
                    Okeicod okeiBySymbol = manager.FindByLocaleSymbol(tbOkei.Text);
                    if (okeiBySymbol != null)
                        this.OnFillupOkei(okeiBySymbol);
                }
            }
        }
        
        public event FilldownOkeiEventHandler FilldownOkei;

        protected virtual void OnFilldownOkei(Okeicod okei)
        {
            if (FilldownOkei != null)
            {
                FilldownOkei(this, new ChooseEventArgs<Okeicod>(okei));
            }
        }

        /// <summary>
        /// Same lookup order as mi_fillupOkei_Click, raising FilldownOkei instead.
        /// </summary>
        private void mi_filldownOkei_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbOkei.Text.Trim()))
            {
                // Ищем Окей в базе.
                String okcode = (bsCertificateItem.DataSource as CertificateItem).Okeicode;
                Okeicod okei = null;
                OkeicodManager manager = new OkeicodManager();

                // 1. Ищем по коду
                if (!String.IsNullOrEmpty(okcode))
                {
                    okei = manager.FindByCode(okcode);
                    if (okei != null)
                        this.OnFilldownOkei(okei);

                }

                // 2.Ища по коду не получилось ищем по локальному символу.
                if (okei == null)
                {
                    Okeicod okeiBySymbol = manager.FindByLocaleSymbol(tbOkei.Text);
                    if (okeiBySymbol != null)
                        this.OnFilldownOkei(okeiBySymbol);
                }

            }

        }

        /// <summary>
        /// Receiving side of the okei fill: sets symbol and code together, as OnChooseOkeicod does;
        /// okei must not be null.
        /// </summary>
        public void SetOkei(Okeicod okei)
        {
            tbOkei.Text = okei.LocalSymbol;
            tbOkei.DataBindings["Text"].WriteValue();
            (bsCertificateItem.DataSource as CertificateItem).Okeicode = okei.Code;
        }

        public event FillupOkcodEventHandler FillupOkcod;

        protected virtual void OnFillupOkcod(ChooseEventArgs<String> e)
        {
            if (FillupOkcod != null)
            {
                FillupOkcod(this, e);
            }
        }

        private void mi_fillupOkcod_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbOkcode.Text.Trim()))
                this.OnFillupOkcod(new ChooseEventArgs<string>(tbOkcode.Text));
        }

        public event FilldownOkcodEventHandler FilldownOkcod;

        protected virtual void OnFilldownOkcod(ChooseEventArgs<String> e)
        {
            if (FilldownOkcod != null)
            {
                FilldownOkcod(this, e);
            }
        }

        private void mi_filldownOkcod_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbOkcode.Text.Trim()))
                this.OnFilldownOkcod(new ChooseEventArgs<string>(tbOkcode.Text));
        }

        public void SetOkcod(String okcod)
        {
            tbOkcode.Text = okcod;
            tbOkcode.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// Shows per-field errors: each checked field gets the message the item's indexer returns
        /// for its column name. The title is not checked here, and okei and okcode appear only in
        /// the pairs of ValidateStringWarning. Returns true when the provider reports no errors,
        /// and also when no item is bound.
        /// </summary>
        public bool ValidateStringError()
        {
            CertificateItem item = bsCertificateItem.DataSource as CertificateItem;

            if (item == null)
                return true;
            // проверка на ошибки

            m_ErrorProvider.SetError(tbItemOrder, item["ItemOrder"]);            
            m_ErrorProvider.SetError(tbQuantity, item["Quantity"]);            
            m_ErrorProvider.SetError(tbInn, item["Inn"]);            
            m_ErrorProvider.SetError(tbPackageCount, item["PackageCount"]);                        
            m_ErrorProvider.SetError(tbCriteria, item["Origin"]);                        


            return (this.m_ErrorProvider.HasErrors ? false : true);
        }

        /// <summary>
        /// Pair warnings: Grafa10 covers quantity with okei and Grafa11 covers inn with okcode, the
        /// same pairs tlpGrafa10 and tlpGrafa11 stack in one cell, and both fields of a pair get
        /// the same message. A pair is set again only while IsErrorControl reports neither of its
        /// fields, so a shown warning stays until ResetValidationErrors clears the provider.
        /// </summary>
        public bool ValidateStringWarning()
        {
            CertificateItem item = bsCertificateItem.DataSource as CertificateItem;

            if (item == null)
                return true;
            // проверка на warning'и

            if (!m_WarningProvider.IsErrorControl(tbQuantity) &&
                !m_WarningProvider.IsErrorControl(tbOkei))
            {
                m_WarningProvider.SetError(tbQuantity, item["Grafa10"]);
                m_WarningProvider.SetError(tbOkei, item["Grafa10"]);
            }

            if (!m_WarningProvider.IsErrorControl(tbInn) &&
                !m_WarningProvider.IsErrorControl(tbOkcode))
            {
                m_WarningProvider.SetError(tbInn, item["Grafa11"]);
                m_WarningProvider.SetError(tbOkcode, item["Grafa11"]);
            }

            return (this.m_WarningProvider.HasErrors ? false : true);
        }

        /// <summary>
        /// Okei is read-only, so Delete and Backspace clear the whole unit: the emptied symbol goes
        /// to the item through WriteValue and Okeicode is set to null, so symbol and code do not
        /// disagree.
        /// </summary>
        private void tbOkei_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                tbOkei.Text = String.Empty;
                tbOkei.DataBindings["Text"].WriteValue();
                (bsCertificateItem.DataSource as CertificateItem).Okeicode = null;
            }
        }

        /// <summary>
        /// Same clearing for the read-only okcode field, which has no separate code to reset.
        /// </summary>
        private void tbOkcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                tbOkcode.Text = String.Empty;
                tbOkcode.DataBindings["Text"].WriteValue();
            }
        }

        /// <summary>
        /// Clears both providers, so the next validation calls can set errors and pair warnings
        /// afresh.
        /// </summary>
        public void ResetValidationErrors()
        {
            // сброс ошибок
            this.m_ErrorProvider.ClearErrors();
            this.m_WarningProvider.ClearErrors();
        }


        /// <summary>
        /// Copies the size type and width of each given column style onto tlpMain's column at the
        /// same index, so the row's columns follow the given layout. The collection must not hold
        /// more styles than tlpMain has columns, or the index runs past tlpMain.ColumnStyles and
        /// throws.
        /// </summary>
        public void AttachStyleColumn(System.Windows.Forms.TableLayoutColumnStyleCollection columnStyles)
        {
            int i = 0;
            foreach (ColumnStyle columnStyle in columnStyles)
            {
                this.tlpMain.ColumnStyles[i].SizeType = columnStyle.SizeType;
                this.tlpMain.ColumnStyles[i++].Width = columnStyle.Width;
            }
        }

        /// <summary>
        /// Returns null when the bound source is not a CertificateItem.
        /// </summary>
        public CertificateItem GetCertificateItem()
        {
            return bsCertificateItem.DataSource as CertificateItem;
        }


        public bool IsEmptyString()
        {
            return false;
        }

        #region Nested type: DeleteCertificateItemStringEventHandler

        /// <summary>
        /// Handler types for the row's events: the okei fill events carry a whole Okeicod, the
        /// other fill events the field text, and add, insert and delete plain EventArgs.
        /// </summary>
        public delegate void AddCertificateItemStringEventHandler(object sender, EventArgs e);

        public delegate void CertificateItemFontChangeEventHandler(object sender, MacroStringFontChangeEventArgs e);

        public delegate void DeleteCertificateItemStringEventHandler(object sender, EventArgs e);

        public delegate void FilldownCriteriaEventHandler(object sender , ChooseEventArgs<String> e);
        public delegate void FilldownInnEventHandler(object sender, ChooseEventArgs<String> e);
        public delegate void FilldownOkcodEventHandler(object sender, ChooseEventArgs<String> e);
        public delegate void FilldownOkeiEventHandler(object sender, ChooseEventArgs<Okeicod> e);
        public delegate void FilldownPackageCountEventHandler(object sender, ChooseEventArgs<String> e);
        public delegate void FillupCriteriaEventHandler(object sender , ChooseEventArgs<String> e);
        public delegate void FillupInnEventHandler(object sender, ChooseEventArgs<String> e);
        public delegate void FillupOkcodEventHandler(object sender, ChooseEventArgs<String> e);
        public delegate void FillupOkeiEventHandler(object sender, ChooseEventArgs<Okeicod> e);
        public delegate void FillupPackageCountEventHandler(object sender, ChooseEventArgs<String> e);
        public delegate void InsertCertificateItemStringEventHandler(object sender, EventArgs e);

        #endregion
    }
}
