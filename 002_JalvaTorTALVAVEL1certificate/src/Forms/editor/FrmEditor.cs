/*
 * Edits one certificate. The header fields are bound through bsCertificate to the Certificate
 * model. The goods items are shown twenty at a time as CertificateItemString rows in tlpTable_1,
 * with Pager tracking the current page and which pages hold errors or warnings. The constructors
 * set the culture, build the controls, fill in the title and create the pager; bindings, enabled
 * states and the first rendered page wait for the Load event. Every page change rebuilds the row
 * list and re-checks both the page left and the page reached, and the page combo colours page
 * numbers by result. Save checks the data and hands the certificate to the action or manager for
 * the form mode, then closes the form and raises CertificateChanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.Forms.controls;
using System.ComponentModel;
using JalvaTor.TALVAVEL1_certificate.Forms.reference;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using System.Globalization;
using System.Threading;
using log4net;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using JalvaTor.TALVAVEL1_certificate.command;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util;
using JalvaTor.TALVAVEL1_certificate.manager;
using System.Linq.Expressions;
using JalvaTor.TALVAVEL1_certificate.util.exception;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;

namespace JalvaTor.TALVAVEL1_certificate.Forms.editor
{
    public partial class FrmEditor : Form
    {
        /// <summary>
        /// Logger for this form; the Excel import writes its progress and failures here.
        /// </summary>
        public static readonly ILog log = LogManager.GetLogger(typeof(FrmEditor));
        /// <summary>
        /// Upper bound on the number of goods items. The add and insert handlers refuse a new item
        /// once the certificate holds this many, and the row list starts with this capacity.
        /// </summary>
        private const int ITEM_LIMIT = 700;
        /// <summary>
        /// Point size used when a stored font size is empty or a font menu item carries no Tag.
        /// </summary>
        private const float DEFAULT_FONT_SIZE = 10f;
        /// <summary>
        /// Items per page of the goods table. Page p covers zero-based indexes (p-1)*20 to p*20-1,
        /// so the item at index 44 is on page 3.
        /// </summary>
        private const int pageSize = 20;

        /// <summary>
        /// Created in the public constructors; the duplicate save uses it to check the certificate
        /// and create the duplicate.
        /// </summary>
        public ICertificateManager currentManager;
        /// <summary>
        /// Not assigned in this class. Save and Excel import call it, so it has to hold an action
        /// before either is used.
        /// </summary>
        public CertificateListAction currentAction;
        /// <summary>
        /// The certificate being edited, and also the DataSource of bsCertificate. The Excel import
        /// and the preview tab replace this reference.
        /// </summary>
        public Certificate currentCertificate;
        /// <summary>
        /// Holds only the rows of the page on screen, not the whole certificate. An index into this
        /// list is a position on the page.
        /// </summary>
        private IList<CertificateItemString> itemStrings = new List<CertificateItemString>(ITEM_LIMIT);
        private IList<OkcodTotal> okcodList = new List<OkcodTotal>();
        /// <summary>
        /// Resource lookup for the duplicate-save confirmation texts, read in the culture set by
        /// the constructor.
        /// </summary>
        private System.Resources.ResourceManager localRm;

        /// <summary>
        /// Built in DataBinding and inserted into cmsContragent. cmsContragent_Opening makes
        /// visible only the items that belong to the box the menu opened on.
        /// </summary>
        private ToolStripMenuItem mi_choose_recipient;
        private ToolStripMenuItem mi_add_recipient;
        private ToolStripMenuItem mi_choose_sender;
        private ToolStripMenuItem mi_add_sender;
        private ToolStripMenuItem mi_choose_servicemark;
        private ToolStripMenuItem mi_servicemark_addString;
        /// <summary>
        /// List form that opened the editor. It prepares the print preview and is told to resync
        /// after a duplicate is saved.
        /// </summary>
        private FrmCertificates frmCertificates;
        private bool validateOpen;

        /// <summary>
        /// Pager over all certificate items. CreatePagerCertificateItems rebuilds it whenever the
        /// item count can change, and a rebuilt pager starts on page 1.
        /// </summary>
        private Pager pagerCertificateItems;

        private FrmEditor()
        {
            // Set before InitializeComponent, so the ComponentResourceManager used there reads
            // texts and layout for this culture.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
            // Mono's TextBox shows its own menu instead of ContextMenuStrip until ContextMenu is set.
            tbMadeIn.ContextMenu = tbDeclaratorFio.ContextMenu = tbExpert.ContextMenu = null;
            this.localRm = new System.Resources.ResourceManager(typeof(FrmEditor));
            // The preview tab shows the rendered report without FastReport's own toolbar.
            previewControl1.ToolbarVisible = false;
        }

        private FrmEditor(uint formMode, Certificate certificate)
            : this()
        {
            // The form mode is stored boxed in Tag. Every later (uint)this.Tag cast unboxes it,
            // which works only because a uint is stored here.
            this.Tag = formMode;
            currentManager = new CertificateManager();
            currentCertificate = certificate;
            // Sets the title, first item and pager. Bindings and enabled states wait for the Load
            // event.
            InitFrom(formMode);
        }

        /// <summary>
        /// Constructor for callers that pass the list form. frmCertificates is needed by the
        /// preview tab and by the duplicate save.
        /// </summary>
        public FrmEditor(uint formMode, Certificate certificate, FrmCertificates frmCertificates)
            : this()
        {
            this.frmCertificates = frmCertificates;
            this.Tag = formMode;
            currentManager = new CertificateManager();
            currentCertificate = certificate;
            InitFrom(formMode);
        }

        public FrmEditor(uint formMode, Certificate certificate, FrmCertificates frmCertificates, bool validateOpen)
            : this(formMode, certificate, frmCertificates)
        {
            this.validateOpen = validateOpen;
        }

        /// <summary>
        /// Sets both the formatting and the UI culture of the UI thread. The formatting culture
        /// also governs float.Parse in the font handlers and the short date text of the bound
        /// pickers.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            CultureInfo ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Mono's ContainerControl.Validate does nothing (it prints "not yet implemented"). Focus
        /// goes out to tabControl1 and back instead, which validates the focused field and the
        /// panels around it as Validate does on .NET: the field's pending binding is written and
        /// panel1_Validating joins the reference number.
        /// </summary>
        private new bool Validate()
        {
            Control active = ActiveControl;
            // Follows ActiveControl through nested containers, user controls included, down to the
            // innermost focused control. That control is the one given focus back afterwards.
            while (active is ContainerControl && ((ContainerControl)active).ActiveControl != null)
                active = ((ContainerControl)active).ActiveControl;
            tabControl1.Focus();
            if (active != null) active.Focus();
            // Always returns true; whether validation passed is not reported to the caller.
            return true;
        }

        private void InitFrom(uint formMode)
        {
            // Adds the mode to the window title; modes not listed leave the title unchanged.
            switch (formMode)
            {
                case CertificateFormMode.NEW: this.Text += ". Новый сертификат."; break;
                case CertificateFormMode.EDIT: this.Text += ". Редактирование сертификата."; break;
            }
            // Adds the certificate format name to the title; a format not listed adds nothing.
            switch (currentCertificate.CertificateFormatType)
            {
                case CertificateFormat.Format1: this.Text += " Формат №1 - Медицинские изделия"; break;
                case CertificateFormat.Format2: this.Text += " Формат №2 - Продукция машиностроения (разовый)"; break;
                case CertificateFormat.Format3: this.Text += " Формат №3 - Медицинские изделия (сроком действия до 1 года)"; break;
                case CertificateFormat.Format4: this.Text += " Формат №4 - Лекарственные препараты (сроком действия до 1 года)"; break;
                case CertificateFormat.Format5: this.Text += " Формат №5 - Прочие товары (разовый)"; break;
                case CertificateFormat.Format6: this.Text += " Формат №6 - Медицинские изделия (разовый)"; break;
                case CertificateFormat.Format7: this.Text += " Формат №7 - Лекарственные препараты (разовый)"; break;
                case CertificateFormat.Format8: this.Text += " Формат №8 - Радиоэлектроника (разовый)"; break;
                case CertificateFormat.Format9: this.Text += " Формат №9 - Радиоэлектроника (сроком действия до 1 года)"; break;
                case CertificateFormat.Format12: this.Text += " Формат №12 - Мебель (разовый)"; break;
                case CertificateFormat.Format13: this.Text += " Формат №13 - Мебель (срок действия до 1 года)"; break;
                case CertificateFormat.Format14: this.Text += " Формат №14 - Медицинские изделия (ПП 1875, срок действия до 1 года)"; break;
                case CertificateFormat.Format15: this.Text += " Формат №15 - Медицинские изделия (ПП 1875, разовый)"; break;
            }
            // In every mode except preissued search the certificate gets at least one item, so the
            // table never opens empty. A preissued search keeps the item list as it came.
            if (formMode != CertificateFormMode.PREISSUEDSEARCH && currentCertificate.Items.Count == 0)
            {
                currentCertificate.AddCertificateItem();
            }
            // The pager is ready on page 1 here; rows are rendered later by InitPages during Load.
            CreatePagerCertificateItems();
            // Excel import is offered only for a new certificate.
            btnExcel.Visible = formMode == CertificateFormMode.NEW;
        }

        /// <summary>
        /// Renders the current page, then sets which fields accept input. The comparisons rely on
        /// the numeric order of the CertificateFormMode values. "&lt; DUPLICATE" fields are
        /// editable only in modes ordered before DUPLICATE, and "&lt; PREISSUEDSEARCH" fields only
        /// in modes ordered before PREISSUEDSEARCH.
        /// </summary>
        private void InitPages(uint formMode)
        {
            // Builds the rows and pager controls for the current page; does nothing when no pager
            // exists yet.
            UpdateCertificateItemPageLayer();
            tbSender.Enabled = formMode < CertificateFormMode.DUPLICATE;
            tbRecipient.Enabled = formMode < CertificateFormMode.DUPLICATE;
            tbServiceMark.Enabled = formMode < CertificateFormMode.DUPLICATE;
            tbBlankNr.Enabled = formMode < CertificateFormMode.PREISSUEDSEARCH;
            // The year and chamber parts of the reference number are always locked. The year part
            // follows the issue date through dtIssued_ValueChanged.
            tbRefNoYNr.Enabled = false;
            tbRefNoBelmevelNr.Enabled = false;
            tbRefNoNr.Enabled = formMode < CertificateFormMode.PREISSUEDSEARCH;
            tbExpert.Enabled = formMode < CertificateFormMode.PREISSUEDSEARCH;
            dtIssued.Enabled = formMode < CertificateFormMode.PREISSUEDSEARCH;
            tbMadeIn.Enabled = formMode < CertificateFormMode.DUPLICATE;
            tbDeclaratorFio.Enabled = formMode < CertificateFormMode.PREISSUEDSEARCH;
            dtDeclarationDate.Enabled = formMode < CertificateFormMode.PREISSUEDSEARCH;
            // Producer formats make the recipient read-only and drop its context menu. They also
            // show the valid-till picker, which other formats hide.
            tbRecipient.ReadOnly = currentCertificate.CertificateFormatType.IsFormatForProducer();
            tbRecipient.ContextMenuStrip = currentCertificate.CertificateFormatType.IsFormatForProducer() ? null : cmsContragent;
            dtValidTill.Visible = currentCertificate.CertificateFormatType.IsFormatForProducer();
            lbValidDate.Visible = currentCertificate.CertificateFormatType.IsFormatForProducer();
            dtValidTill.Enabled = formMode < CertificateFormMode.DUPLICATE;
        }

        /// <summary>
        /// Binds the header fields to the model. Most Text and Font bindings use OnValidation, so
        /// the model changes only when the control validates. For that reason the menu, chooser and
        /// key handlers call WriteValue themselves after changing text. Called once, from Load,
        /// after InitPages.
        /// </summary>
        private void DataBinding()
        {
            bsCertificate.DataSource = currentCertificate;

            // Font is bound to the string property FSize1. FontFormat turns the stored size into a
            // Font, and FontSizeParse turns the control's Font back into size text.
            Binding grafa1FontBinding = new Binding("Font", bsCertificate, "FSize1", false, DataSourceUpdateMode.OnValidation);
            grafa1FontBinding.Format += FontFormat;
            grafa1FontBinding.Parse += FontSizeParse;
            tbSender.DataBindings.Add(grafa1FontBinding);
            tbSender.DataBindings.Add("Text", bsCertificate, "Sender", false, DataSourceUpdateMode.OnValidation);
            // Wheel events over the box move focus to the scroll panel.
            tbSender.MouseWheel += OnRichTextBox_MouseWheel;

            // The recipient is bound only outside producer formats. For producer formats the box
            // stays unbound and read-only, and ValidateForm skips its check.
            if (!currentCertificate.CertificateFormatType.IsFormatForProducer())
            {
                tbRecipient.DataBindings.Add("Text", bsCertificate, "Recipient", false, DataSourceUpdateMode.OnValidation);
                Binding grafa2FontBinding = new Binding("Font", bsCertificate, "FSize2", false, DataSourceUpdateMode.OnValidation);
                grafa2FontBinding.Format += FontFormat;
                grafa2FontBinding.Parse += FontSizeParse;
                tbRecipient.DataBindings.Add(grafa2FontBinding);
            }

            tbRecipient.MouseWheel += OnRichTextBox_MouseWheel;

            // The transport box gets only the wheel handler; it has no binding here.
            tbTransport.MouseWheel += OnRichTextBox_MouseWheel;

            Binding tbServiceMarkBinding = new Binding("Text", bsCertificate, "SupportInfo", false, DataSourceUpdateMode.OnValidation);
            tbServiceMark.DataBindings.Add(tbServiceMarkBinding);
            Binding grafa5FontBinding = new Binding("Font", bsCertificate, "FSize5", false, DataSourceUpdateMode.OnValidation);
            grafa5FontBinding.Format += FontFormat;
            grafa5FontBinding.Parse += FontSizeParse;
            tbServiceMark.DataBindings.Add(grafa5FontBinding);
            tbServiceMark.MouseWheel += OnRichTextBox_MouseWheel;


            // ValidTill is bound only for producer formats, the only ones that show the picker.
            // Formatting is enabled so ValidTillFormat and ValidTillParse run; the update mode is
            // the default one.
            if (currentCertificate.CertificateFormatType.IsFormatForProducer())
            {
                Binding tbValidTillBinding = new Binding("Value", bsCertificate, "ValidTill", true);
                tbValidTillBinding.Format += ValidTillFormat;
                tbValidTillBinding.Parse += ValidTillParse;
                dtValidTill.DataBindings.Add(tbValidTillBinding);
            }

            // Blank number is bound with OnPropertyChanged, so each edit goes through BlankNoToInt
            // into the model at once.
            Binding blankNoBinding = new Binding("Text", bsCertificate, "BlankNo", true, DataSourceUpdateMode.OnPropertyChanged);
            blankNoBinding.Format += BlankNoToString;
            blankNoBinding.Parse += BlankNoToInt;
            tbBlankNr.DataBindings.Add(blankNoBinding);

            // The three reference-number parts are not bound. They are filled once here from the
            // model and joined back into ReferenceNo by panel1_Validating.
            tbRefNoYNr.Text = ((Certificate)bsCertificate.DataSource).GetRefNoYNr();
            tbRefNoBelmevelNr.Text = ((Certificate)bsCertificate.DataSource).GetRefNoBelmevelNr();
            tbRefNoNr.Text = ((Certificate)bsCertificate.DataSource).GetRefNoNr().Trim();

            Binding tbExpertBinding = new Binding("Text", bsCertificate, "Expert", false, DataSourceUpdateMode.OnValidation);

            tbExpert.DataBindings.Add(tbExpertBinding);

            // DataSourceUpdateMode.Never: the label only shows BelmevelInfo. Its Font is bound to
            // FSize12, which grafa12FontSize_Click writes.
            lbBelmevelInfo.DataBindings.Add("Text", bsCertificate, "BelmevelInfo", false, DataSourceUpdateMode.Never);
            Binding grafa12FontBinding = new Binding("Font", bsCertificate, "FSize12", false, DataSourceUpdateMode.OnValidation);
            grafa12FontBinding.Format += FontFormat;
            grafa12FontBinding.Parse += FontSizeParse;
            lbBelmevelInfo.DataBindings.Add(grafa12FontBinding);

            // The date pickers' Text is bound as a short date ("d"): Mono parses a picker's Text
            // exactly in its own short format, so a full date-and-time string would throw.
            dtIssued.DataBindings.Add("Text", bsCertificate, "Issued", true, DataSourceUpdateMode.OnValidation, null, "d");

            // MadeIn is read-only and filled by the country chooser, which also calls WriteValue.
            tbMadeIn.DataBindings.Add("Text", bsCertificate, "MadeIn", false, DataSourceUpdateMode.OnPropertyChanged);
            tbDeclaratorFio.DataBindings.Add("Text", bsCertificate, "DeclaratorFio", false, DataSourceUpdateMode.OnValidation);
            // The declaration date is written to the model on every change. The issue date above
            // is written only when its picker validates.
            dtDeclarationDate.DataBindings.Add("Text", bsCertificate, "Declaration", true, DataSourceUpdateMode.OnPropertyChanged, null, "d");

            // Menu items created in code take their text from the shared resource keys "mi_choose"
            // and "mi_add". So the three choose items share one caption and the two add items
            // share another; only their handlers differ.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmEditor));
            this.mi_choose_sender = new ToolStripMenuItem();
            this.mi_choose_sender.Click += new System.EventHandler(this.mi_choose_sender_Click);
            this.mi_choose_sender.Name = "mi_choose";
            resources.ApplyResources(this.mi_choose_sender, "mi_choose");

            this.mi_choose_recipient = new ToolStripMenuItem();
            this.mi_choose_recipient.Click += new System.EventHandler(this.mi_choose_recipient_Click);
            this.mi_choose_recipient.Name = "mi_choose";
            resources.ApplyResources(this.mi_choose_recipient, "mi_choose");

            this.mi_choose_servicemark = new ToolStripMenuItem();
            this.mi_choose_servicemark.Click += new System.EventHandler(this.mi_choose_servicemark_Click);
            this.mi_choose_servicemark.Name = "mi_choose";
            resources.ApplyResources(this.mi_choose_servicemark, "mi_choose");

            this.mi_add_recipient = new global::System.Windows.Forms.ToolStripMenuItem();
            this.mi_add_recipient.Click += new global::System.EventHandler(this.mi_add_recipient_Click);
            this.mi_add_recipient.Name = "mi_add";
            resources.ApplyResources(this.mi_add_recipient, "mi_add");

            this.mi_add_sender = new global::System.Windows.Forms.ToolStripMenuItem();
            this.mi_add_sender.Click += new global::System.EventHandler(this.mi_add_sender_Click);
            this.mi_add_sender.Name = "mi_add";
            resources.ApplyResources(this.mi_add_sender, "mi_add");

            this.mi_servicemark_addString = new ToolStripMenuItem();
            this.mi_servicemark_addString.Click += new System.EventHandler(this.mi_servicemark_addString_Click);
            this.mi_servicemark_addString.Name = "mi_servicemark_addString";
            resources.ApplyResources(this.mi_servicemark_addString, "mi_servicemark_addString");

            // Each insert goes to index 0, so the last inserted ends up first. The final order is
            // servicemark_addString, add_recipient, add_sender, choose_servicemark,
            // choose_recipient, choose_sender, then the designer items. These items carry no Tag,
            // so the opening handler leaves them unchecked.
            this.cmsContragent.Items.Insert(0, this.mi_choose_sender);
            this.cmsContragent.Items.Insert(0, this.mi_choose_recipient);
            this.cmsContragent.Items.Insert(0, this.mi_choose_servicemark);
            this.cmsContragent.Items.Insert(0, this.mi_add_sender);
            this.cmsContragent.Items.Insert(0, this.mi_add_recipient);
            this.cmsContragent.Items.Insert(0, this.mi_servicemark_addString);
        }

        /// <summary>
        /// Model-to-control conversion that left-pads the number with zeros to seven characters: 42
        /// becomes "0000042". A value of seven or more digits passes unchanged, and conversions to
        /// other types are left alone.
        /// </summary>
        private void BlankNoToString(object sender, System.Windows.Forms.ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(string)) return;
            StringBuilder blankNr = new StringBuilder(cevent.Value.ToString());
            while (blankNr.Length < 7)
            {
                blankNr.Insert(0, "0");
            }
            cevent.Value = blankNr.ToString();
        }

        /// <summary>
        /// Control-to-model conversion of the blank number text.
        /// </summary>
        private void BlankNoToInt(object sender, System.Windows.Forms.ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(int)) return;
            // NumberStyles.Integer allows surrounding whitespace and a leading sign. The null
            // provider means the current culture. Text that is not a number (the emptied field)
            // gives 0, which the save refuses as a missing blank number.
            int blankNo;
            int.TryParse(cevent.Value.ToString(), NumberStyles.Integer, null, out blankNo);
            cevent.Value = blankNo;
        }

        private void GetRefNoNr(object sender, System.Windows.Forms.ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(string)) return;
            if (string.IsNullOrEmpty((string)cevent.Value)) return;
            cevent.Value = ((string)cevent.Value).Length <= 6 ? cevent.Value : ((string)cevent.Value).Substring(4);
        }

        private void SetRefNoNr(object sender, System.Windows.Forms.ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(string)) return;
        }

        /// <summary>
        /// Model-to-picker conversion. When the model has no date, the picker shows the current
        /// time passed through DateUtil.EndOfDay. Otherwise the stored date goes through the same
        /// helper.
        /// </summary>
        private void ValidTillFormat(object sender, System.Windows.Forms.ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(DateTime)) return;
            if (cevent.Value == null)
            {
                cevent.Value = DateUtil.EndOfDay(DateTime.Now);
                return;
            }
            cevent.Value = DateUtil.EndOfDay((DateTime)cevent.Value);
        }

        /// <summary>
        /// Picker-to-model conversion. The picked date goes through DateUtil.EndOfDay before it is
        /// stored, so both directions use the same normalisation.
        /// </summary>
        private void ValidTillParse(object sender, System.Windows.Forms.ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(DateTime)) return;
            cevent.Value = DateUtil.EndOfDay((DateTime)cevent.Value);
        }

        /// <summary>
        /// Saves according to the mode in Tag, then closes the form and raises CertificateChanged.
        /// Each mode branch catches its failures, shows and logs them, and returns before closing,
        /// so the user keeps the entered data and the error markers.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits the focused field's pending value and rejoins the reference number before
            // any check reads the model.
            this.Validate();
            //Проверка формы
            if ((uint)this.Tag == CertificateFormMode.NEW || (uint)this.Tag == CertificateFormMode.EDIT)
            {
                try
                {
                    // The inner try catches only the warning result. The user may save anyway, and
                    // answering No leaves the form open. Error results pass to the outer catches.
                    try
                    {
                        ValidateForm();
                    }
                    catch (AppValidateWarningException)
                    {
                        DialogResult warnResult = MessageBox.Show(this, "В сертификате найдены ошибки, все равно сохранить сертификат?", "Предупреждение", MessageBoxButtons.YesNo);
                        if (warnResult == DialogResult.No) return;
                    }
                    currentAction.SaveCertificateFromEditor(currentCertificate);
                }
                catch (Framework.exception.AppValidateException validEx)
                {
                    ErrorMessage.ShowAndLog(validEx.Message, validEx);
                    return;
                }
                catch (Framework.exception.AppException appEx)
                {
                    ErrorMessage.ShowAndLog(appEx.Message, appEx);
                    return;
                }
                catch (System.Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_certificate_save_newcertificate", ex);
                    return;
                }
            }
            else if ((uint)this.Tag == CertificateFormMode.DUPLICATE)
            {
                try
                {
                    // Duplicate: a form check of three header fields, then the manager's check,
                    // then a confirmation. Only after Yes is the duplicate created and the list
                    // told to resync this certificate's id.
                    ValidateFormDuplicate();
                    currentManager.ValidateDuplicate(currentCertificate, true);
                    DialogResult dlgr = MessageBox.Show(this, localRm.GetString("message_warning_save_duplicate"), localRm.GetString("message_warning"), MessageBoxButtons.YesNo);
                    if (dlgr == DialogResult.No) return;
                    currentManager.CreateDuplicateCertificate(currentCertificate);
                    frmCertificates.OnSyncCertificate(new int[] { this.currentCertificate.Id });
                }
                catch (Framework.exception.AppValidateException validEx)
                {
                    ErrorMessage.ShowAndLog(validEx.Message, validEx);
                    return;
                }
                catch (Framework.exception.AppException appEx)
                {
                    ErrorMessage.ShowAndLog(appEx.Message, appEx);
                    return;
                }
                catch (System.Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_certificate_save_newcertificate", ex);
                    return;
                }
            }
            else if ((uint)this.Tag == CertificateFormMode.PREISSUEDSEARCH)
            {
                try
                {
                    // Preissued search runs the same form check and then SavePreissuedFromEditor,
                    // without the override prompt that NEW and EDIT offer for warnings.
                    ValidateForm();
                    currentAction.SavePreissuedFromEditor(currentCertificate);
                }
                catch (Framework.exception.AppValidateException validEx)
                {
                    ErrorMessage.ShowAndLog(validEx.Message, validEx);
                    return;
                }
                catch (Framework.exception.AppException appEx)
                {
                    ErrorMessage.ShowAndLog(appEx.Message, appEx);
                    return;
                }
                catch (System.Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_certificate_save_newcertificate", ex);
                    return;
                }
            }
            // Reached after a branch succeeds, or when the mode matches none of the three
            // branches. Close raises FormClosed, and with it EditorClose, before
            // CertificateChanged is raised.
            this.Close();
            this.OnCertificateChanged();
        }

        /// <summary>
        /// Runs once when the form is first shown. It raises EditorOpen, renders the page and sets
        /// enabled states, binds the model, positions the layout, limits the issue date and, for
        /// stored certificates, marks errors at once.
        /// </summary>
        private void FrmEditor_Load(object sender, EventArgs e)
        {
            OnEditorOpen();
            InitPages((uint)this.Tag);
            DataBinding();
            // Centres the fixed 797-pixel layout horizontally in the panel. A panel 1000 wide
            // gives x = (1000 - 797) / 2 = 101; a panel narrower than 797 gives a negative x. The
            // top is the panel's padding plus its scroll offset.
            tlpMain.Location = new Point((panel1.Width - tlpMain.MinimumSize.Width) / 2, panel1.Padding.Top + panel1.AutoScrollPosition.Y);
            panel1.VerticalScroll.Value = 0;

            // For modes up to DUPLICATE, the issue date may go back at most two months, counted
            // from the start of that day. The year-part handler is attached only after the
            // bindings have set the initial date, so loading does not rewrite the reference
            // number.
            if ((uint)this.Tag <= CertificateFormMode.DUPLICATE)
            {
                Calendar cal = CultureInfo.InvariantCulture.Calendar;
                DateTime minDate = cal.AddMonths(DateTime.Now, -2);
                dtIssued.MinDate = DateUtil.BeginOfDay(minDate);
                this.dtIssued.ValueChanged += new System.EventHandler(this.dtIssued_ValueChanged);
            }
            // Edit and preissued search open with stored data already checked, so markers show
            // immediately. Both validation exceptions are swallowed here so the form still opens.
            if ((uint)this.Tag == CertificateFormMode.EDIT || (uint)this.Tag == CertificateFormMode.PREISSUEDSEARCH)
            {
                try
                {
                    ValidateForm();
                }
                catch (Framework.exception.AppValidateException)
                {
                }
                catch (AppValidateWarningException)
                {
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Called by a row that asks to be deleted; the row passes itself as sender.
        /// </summary>
        public void OnDeleteCertificateItemString(object sender, EventArgs e)
        {
            DeleteCertificateItemString(sender as CertificateItemString);
        }

        /// <summary>
        /// Removes the row's item from the certificate, keeps at least one item, rebuilds the pager
        /// and shows the right page. Then it focuses the first row and re-marks errors if that page
        /// has any.
        /// </summary>
        private void DeleteCertificateItemString(CertificateItemString currentString)
        {
            // If the page shows a single row, the delete empties that page, so the view moves one
            // page back. Example: with 21 items, page 2 holds item 21 alone; after the delete 20
            // items remain in one page, and page 1 is shown.
            bool isLastPage = (itemStrings.Count == 1);
            // The item is removed only if the row is on the current page and its item still
            // belongs to the certificate. Otherwise only the view is refreshed.
            if (itemStrings.Contains(currentString) &&
                currentString.GetCertificateItem() != null &&
                currentCertificate.Items.Contains(currentString.GetCertificateItem()))
            {
                currentCertificate.RemoveCertificateItem(currentString.GetCertificateItem());
            }
            // Deleting the last item adds a blank one, so the certificate is not left without
            // items.
            if ((bsCertificate.DataSource as Certificate).Items.Count == 0)
            {
                AddCertificateItem();
            }

            int currentPage = pagerCertificateItems.GetPageCurrent();
            // A rebuilt pager starts on page 1, so the remembered page is put back afterwards.
            CreatePagerCertificateItems();
            pagerCertificateItems.SetPageCurrent(isLastPage && currentPage > 1 ? (currentPage - 1) : currentPage);
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();
            tlpTable_1.Controls[0].Select();
            panel1.ScrollControlIntoView(tlpTable_1.Controls[0]);
            // A page marked as having an error gets its rows re-validated so their markers show.
            if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()))
            {
                ValidateCertificateItemStrings();
            }
        }

        /// <summary>
        /// Backing delegate with explicit add and remove that combine and detach handlers; raised
        /// at the start of Load.
        /// </summary>
        private EditorOpenEventHandler editorOpenHandler;
        public event EditorOpenEventHandler EditorOpen
        {
            add { editorOpenHandler = (EditorOpenEventHandler)Delegate.Combine(editorOpenHandler, value); }
            remove { editorOpenHandler = (EditorOpenEventHandler)Delegate.Remove(editorOpenHandler, value); }
        }
        public delegate void EditorOpenEventHandler(object sender, EventArgs e);

        public virtual void OnEditorOpen()
        {
            if (editorOpenHandler != null) editorOpenHandler(this, new EventArgs());
        }

        /// <summary>
        /// Backing delegate for EditorClose; raised from FormClosed, whether the form was saved,
        /// cancelled or closed from the window.
        /// </summary>
        private EditorCloseEventHandler editorCloseHandler;
        public event EditorCloseEventHandler EditorClose
        {
            add { editorCloseHandler = (EditorCloseEventHandler)Delegate.Combine(editorCloseHandler, value); }
            remove { editorCloseHandler = (EditorCloseEventHandler)Delegate.Remove(editorCloseHandler, value); }
        }
        public delegate void EditorCloseEventHandler(object sender, EventArgs e);

        public virtual void OnEditorClose()
        {
            if (editorCloseHandler != null) editorCloseHandler(this, new EventArgs());
        }

        private void FrmEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            OnEditorClose();
        }

        /// <summary>
        /// Backing delegate for CertificateChanged; raised only by btnSave_Click after a successful
        /// save, never by cancel.
        /// </summary>
        private CertificateChangedEventHandler certificateChangedHandler;
        public event CertificateChangedEventHandler CertificateChanged
        {
            add { certificateChangedHandler = (CertificateChangedEventHandler)Delegate.Combine(certificateChangedHandler, value); }
            remove { certificateChangedHandler = (CertificateChangedEventHandler)Delegate.Remove(certificateChangedHandler, value); }
        }
        public delegate void CertificateChangedEventHandler(object sender, EventArgs e);

        public virtual void OnCertificateChanged()
        {
            if (certificateChangedHandler != null) certificateChangedHandler(this, new EventArgs());
        }

        public void richTextBox_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            (sender as RichTextBox).Height = e.NewRectangle.Height;
        }

        /// <summary>
        /// Focus moves to the scrollable panel so the wheel scrolls the form instead of the rich
        /// text box content.
        /// </summary>
        public void OnRichTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            panel1.Focus();
        }

        private void AddCertificateItem(CertificateItem item)
        {
            CertificateItemString cis = new CertificateItemString(this, item, currentCertificate);
            itemStrings.Add(cis);
            RenderedItemsTable();
        }

        private void AddCertificateItem()
        {
            // The new item is last in the certificate, so the last page is shown with it.
            ((Certificate)bsCertificate.DataSource).AddCertificateItem();
            // A rebuilt pager starts on page 1, which LastPage below then moves off.
            CreatePagerCertificateItems();
            pagerCertificateItems.LastPage();
            UpdateCertificateItemPageLayer();
        }

        private void RenderedItemsTable()
        {
            tlpMain.SuspendLayout();
            tlpTable_1.SuspendLayout();

            tlpTable_1.Controls.Clear();
            tlpTable_1.RowCount = itemStrings.Count;
            tlpTable_1.RowStyles.Clear();
            tlpTable_1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            for (int i = 0; i < itemStrings.Count; i++)
            {
                tlpTable_1.Controls.Add(itemStrings[i], 0, i);
                itemStrings[i].Dock = DockStyle.Top;
                itemStrings[i].Width = tlpTable_1.Width;
                itemStrings[i].AttachStyleColumn(tlpTable.ColumnStyles);
            }

            tlpTable_1.ResumeLayout();
            tlpMain.ResumeLayout();
        }

        /// <summary>
        /// Checks the header fields and every item of the certificate. It sets markers on the
        /// header fields and on the rows of the shown page, then throws on errors or on warnings
        /// alone.
        /// </summary>
        private void ValidateForm()
        {
            ValidationResult validResult = new ValidationResult();
            Certificate cert = bsCertificate.DataSource as Certificate;
            if (cert == null) return;

            // Clears old markers on the header and on the page's rows, so only current problems
            // stay marked.
            ResetValidationErrors();

            // Each field is marked with the text that the model's indexer returns for the matching
            // property name.
            m_ErrorProvider.SetError(tbRefNoNr, cert["ReferenceNo"]);
            m_ErrorProvider.SetError(tbSender, cert["Sender"]);
            m_ErrorProvider.SetError(tbDeclaratorFio, cert["DeclaratorFio"]);
            m_ErrorProvider.SetError(tbExpert, cert["Expert"]);
            m_ErrorProvider.SetError(tbMadeIn, cert["MadeIn"]);
            if (!currentCertificate.CertificateFormatType.IsFormatForProducer())
            {
                m_ErrorProvider.SetError(tbRecipient, cert["Recipient"]);
            }

            // Checks every item of the certificate, not only the shown page. Items on other pages
            // affect the result but get no markers here.
            ValidationResult valRes = ValidateItemBeforeSaveProject();
            if (valRes.IsError) validResult.IsError = true;
            else if (valRes.IsWarning) validResult.IsWarning = true;
            // Markers are set only for rows on the page on screen.
            ValidateCertificateItemStrings();
            // A header marker or an item error throws AppValidateException. Warnings alone throw
            // AppValidateWarningException, which the NEW and EDIT save lets the user override.
            if (validResult.IsError || m_ErrorProvider.HasErrors) throw new AppValidateException("Не все данные заполнены правильно");
            if (!m_ErrorProvider.HasErrors && validResult.IsWarning) throw new AppValidateWarningException("Не все данные заполнены правильно");
        }

        /// <summary>
        /// Prepares the shared header menu before it shows. It commits pending input, checks the
        /// font size in use, enables edit items by selection and shows the choose and add items for
        /// the box the menu opened on.
        /// </summary>
        private void cmsContragent_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Validate();
            // The font items whose Tag equals the size of the box under the menu get a check mark.
            // A box at 10 pt checks the "10" item; items without a Tag are unchecked.
            float currFontSize = (sender as ContextMenuStrip).SourceControl.Font.Size;
            foreach (ToolStripItem item in (sender as ContextMenuStrip).Items)
            {
                // Separators are skipped because the cast to ToolStripMenuItem below would give
                // null for them.
                if (item is ToolStripSeparator) continue;
                if (item.Tag != null && float.Parse((string)item.Tag) == currFontSize)
                {
                    (item as ToolStripMenuItem).Checked = true;
                }
                else
                {
                    (item as ToolStripMenuItem).Checked = false;
                }
            }

            (sender as ContextMenuStrip).SourceControl.Focus();
            // Cut, copy and delete are enabled only when text is selected. Paste and select-all
            // stay enabled.
            if ((sender as ContextMenuStrip).SourceControl is TextBoxBase)
            {
                if (((sender as ContextMenuStrip).SourceControl as TextBoxBase).SelectedText.Length == 0)
                {
                    cmsContragent.Items["mi_contragent_cut"].Enabled = false;
                    cmsContragent.Items["mi_contragent_copy"].Enabled = false;
                    cmsContragent.Items["mi_contragent_delete"].Enabled = false;
                }
                else
                {
                    cmsContragent.Items["mi_contragent_cut"].Enabled = true;
                    cmsContragent.Items["mi_contragent_copy"].Enabled = true;
                    cmsContragent.Items["mi_contragent_delete"].Enabled = true;
                }
            }
            // Each box gets only its own choose and add items. The service-mark line item is shown
            // only for producer formats, and any other box hides all six code-built items.
            if ((sender as ContextMenuStrip).SourceControl.Equals(tbSender))
            {
                mi_choose_sender.Visible = true;
                mi_add_sender.Visible = true;
                mi_choose_recipient.Visible = false;
                mi_add_recipient.Visible = false;
                mi_choose_servicemark.Visible = false;
                mi_servicemark_addString.Visible = false;
            }
            else if ((sender as ContextMenuStrip).SourceControl.Equals(tbRecipient))
            {
                mi_choose_sender.Visible = false;
                mi_add_sender.Visible = false;
                mi_choose_recipient.Visible = true;
                mi_add_recipient.Visible = true;
                mi_choose_servicemark.Visible = false;
                mi_servicemark_addString.Visible = false;
            }
            else if ((sender as ContextMenuStrip).SourceControl.Equals(tbServiceMark))
            {
                mi_choose_sender.Visible = false;
                mi_add_sender.Visible = false;
                mi_choose_recipient.Visible = false;
                mi_add_recipient.Visible = false;
                mi_choose_servicemark.Visible = true;
                mi_servicemark_addString.Visible = currentCertificate.CertificateFormatType.IsFormatForProducer();
            }
            else
            {
                mi_choose_sender.Visible = false;
                mi_add_sender.Visible = false;
                mi_choose_recipient.Visible = false;
                mi_add_recipient.Visible = false;
                mi_choose_servicemark.Visible = false;
                mi_servicemark_addString.Visible = false;
            }
        }

        /// <summary>
        /// Opens the contragent list modally in choose mode. The pick arrives through ChooseModel,
        /// and the form is disposed after it closes.
        /// </summary>
        private void mi_choose_sender_Click(object sender, EventArgs e)
        {
            FrmContragents frmContragents = new FrmContragents(CertificateFormMode.CHOOSE, ContragentType.Sender);
            frmContragents.Owner = this;
            frmContragents.ChooseModel += OnChooseSender;
            frmContragents.ShowDialog();
            frmContragents.Dispose();
        }

        /// <summary>
        /// Writes the chosen title and pushes it to the model at once, since the Text binding
        /// otherwise waits for validation.
        /// </summary>
        private void OnChooseSender(object sender, ChooseEventArgs<Contragent> e)
        {
            tbSender.Text = e.ChoosenModel.Title;
            tbSender.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// Adds the trimmed sender text as a new contragent entry. An AppAddNewReferenceElement is
        /// shown as a warning without logging; other AppException cases are shown and logged.
        /// </summary>
        private void mi_add_sender_Click(object sender, EventArgs e)
        {
            try
            {
                InsertNewContragentCommand insertCommand = new InsertNewContragentCommand(this.tbSender.Text.Trim(), ContragentType.Sender);
                insertCommand.Execute();
            }
            catch (AppAddNewReferenceElement idrExist)
            {
                ErrorMessage.Show("message_warning", idrExist.Message);
            }
            catch (AppException appEx)
            {
                ErrorMessage.ShowAndLog(appEx.Message, appEx);
            }
        }

        /// <summary>
        /// Same steps as mi_choose_sender_Click, for the recipient list.
        /// </summary>
        private void mi_choose_recipient_Click(object sender, EventArgs e)
        {
            FrmContragents frmContragents = new FrmContragents(CertificateFormMode.CHOOSE, ContragentType.Recipient);
            frmContragents.Owner = this;
            frmContragents.ChooseModel += OnChooseRecipient;
            frmContragents.ShowDialog();
            frmContragents.Dispose();
        }

        private void OnChooseRecipient(object sender, ChooseEventArgs<Contragent> e)
        {
            tbRecipient.Text = e.ChoosenModel.Title;
            tbRecipient.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// Same steps as mi_add_sender_Click, using the recipient text and type.
        /// </summary>
        private void mi_add_recipient_Click(object sender, EventArgs e)
        {
            try
            {
                InsertNewContragentCommand insertCommand = new InsertNewContragentCommand(this.tbRecipient.Text.Trim(), ContragentType.Recipient);
                insertCommand.Execute();
            }
            catch (AppAddNewReferenceElement idrExist)
            {
                ErrorMessage.Show("message_warning", idrExist.Message);
            }
            catch (AppException appEx)
            {
                ErrorMessage.ShowAndLog(appEx.Message, appEx);
            }
        }

        /// <summary>
        /// These edit handlers find their target through the owning strip's SourceControl. That is
        /// why both cmsContragent and cmsGrafa12 can use them.
        /// </summary>
        private void mi_contragent_selectall_Click(object sender, EventArgs e)
        {
            Control control = (((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl);
            if (control is TextBoxBase)
            {
                (control as TextBoxBase).SelectAll();
            }
        }

        /// <summary>
        /// Removes the selection and puts the caret where it began. "abcdef" with start 2 and
        /// length 3 becomes "abf" with the caret at 2. The new text is then pushed to the model.
        /// </summary>
        private void mi_contragent_delete_Click(object sender, EventArgs e)
        {
            Control control = (((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl);
            if (control is TextBoxBase)
            {
                TextBoxBase txtB = (control as TextBoxBase);
                int selectStart = txtB.SelectionStart;
                int selectLength = txtB.SelectionLength;
                txtB.Text = txtB.Text.Remove(selectStart, selectLength);
                txtB.SelectionStart = selectStart;
                txtB.DataBindings["Text"].WriteValue();
            }
        }

        private void mi_contragent_paste_Click(object sender, EventArgs e)
        {
            // Acts only when the clipboard holds text.
            if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
            {
                Control control = (((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl);
                if (control is TextBoxBase)
                {
                    // Rich text boxes paste as plain Unicode text, so no formatting from the
                    // source is carried in.
                    if (control is RichTextBox)
                    {
                        (control as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                    }
                    else
                    {
                        (control as TextBoxBase).Paste();
                    }
                    (control as TextBoxBase).DataBindings["Text"].WriteValue();
                }
            }
        }

        private void mi_contragent_copy_Click(object sender, EventArgs e)
        {
            Control control = (((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl);
            if (control is TextBoxBase)
            {
                (control as TextBoxBase).Copy();
            }
        }

        private void mi_contragent_cut_Click(object sender, EventArgs e)
        {
            Control control = (((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl);
            if (control is TextBoxBase)
            {
                (control as TextBoxBase).Cut();
                (control as TextBoxBase).DataBindings["Text"].WriteValue();
            }
        }

        /// <summary>
        /// Sets the box font to the size in the item's Tag, keeping the font family. WriteValue
        /// then stores the size through FontSizeParse.
        /// </summary>
        private void mi_font_size_Click(object sender, EventArgs e)
        {
            float fontSize = (sender as ToolStripMenuItem).Tag != null ? float.Parse((string)(sender as ToolStripMenuItem).Tag) : DEFAULT_FONT_SIZE;
            Control control = (((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl);
            if (control is TextBoxBase)
            {
                (control as TextBoxBase).Font = new Font((control as TextBoxBase).Font.FontFamily, fontSize);
                (control as TextBoxBase).DataBindings["Font"].WriteValue();
            }
        }

        /// <summary>
        /// Runs when focus leaves panel1. It rebuilds ReferenceNo from the three trimmed parts in
        /// year, chamber, number order, so parts "A ", "B", " C" give "ABC".
        /// </summary>
        private void panel1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ((Certificate)bsCertificate.DataSource).ReferenceNo = tbRefNoYNr.Text.Trim() + tbRefNoBelmevelNr.Text.Trim() + tbRefNoNr.Text.Trim();
        }

        /// <summary>
        /// Called by a row to append an item. The item goes last, and the view jumps to the last
        /// page.
        /// </summary>
        public void OnAddCertificateItemString(object sender, EventArgs e)
        {
            if (currentCertificate.Items.Count < ITEM_LIMIT)
            {
                AddCertificateItem();
                // Refresh repaints the whole layout after the rows were rebuilt.
                tlpMain.Refresh();
            }
            else
            {
                ErrorMessage.Show("message_warning", string.Format("Количество товаров в сертификате ограниченно 700 записями. Добавление товара невозможно"));
            }
        }

        /// <summary>
        /// Called by a row to insert an item, subject to the same 700-item limit.
        /// </summary>
        public void OnInsertCertificateItemString(object sender, EventArgs e)
        {
            if (currentCertificate.Items.Count < ITEM_LIMIT)
            {
                InsertCertificateItem(sender as CertificateItemString);
            }
            else
            {
                ErrorMessage.Show("message_warning", string.Format("Количество товаров в сертификате ограниченно 700 записями. Добавление товара невозможно"));
            }
        }

        /// <summary>
        /// Inserts an item relative to the row's item, then rebuilds the pager on the same page and
        /// selects a row near the insert point. A row that is no longer on the page changes
        /// nothing.
        /// </summary>
        private void InsertCertificateItem(CertificateItemString currentString)
        {
            int indexCurrentItem;
            if (itemStrings.Contains(currentString) && currentString.GetCertificateItem() != null && currentCertificate.Items.Contains(currentString.GetCertificateItem()))
            {
                // The row's position on the page is remembered before the rows are rebuilt.
                indexCurrentItem = itemStrings.IndexOf(currentString);
                currentCertificate.InsertCertificateItem(currentString.GetCertificateItem());
            }
            else
            {
                return;
            }
            int currentPage = pagerCertificateItems.GetPageCurrent();
            CreatePagerCertificateItems();
            pagerCertificateItems.SetPageCurrent(currentPage);
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();
            // Selects the row before the remembered position. A row at page index 3 selects
            // control 2, while index 0, or an index past the list, selects control 0.
            int indexSelectedControl = indexCurrentItem < 1 || indexCurrentItem > itemStrings.Count ? 0 : indexCurrentItem - 1;
            tlpTable_1.Controls[indexSelectedControl].Select();
            panel1.ScrollControlIntoView(tlpTable_1.Controls[indexSelectedControl]);
        }

        /// <summary>
        /// Passes a column font change from one row to every row on the page.
        /// </summary>
        public void OnCertificateItemFontChange(object sender, MacroStringFontChangeEventArgs e)
        {
            if (sender == null || !(sender is Control)) return;
            foreach (CertificateItemString currentString in itemStrings)
            {
                currentString.FontChange(e.NewFontSize, e.FieldName);
            }
        }

        /// <summary>
        /// Turns a stored size string into a Font in the form's font family. A null or empty value
        /// gives 10 pt. Otherwise the text is parsed in the current culture, so "9,5" under a
        /// comma-decimal culture gives 9.5 pt.
        /// </summary>
        private void FontFormat(object sender, System.Windows.Forms.ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(Font)) return;
            if (string.IsNullOrEmpty((string)cevent.Value))
            {
                cevent.Value = new Font(this.Font.FontFamily, DEFAULT_FONT_SIZE); return;
            }
            cevent.Value = new Font(this.Font.FontFamily, float.Parse((string)cevent.Value));
        }

        /// <summary>
        /// Turns the control's Font back into its size text in the current culture. So 9.5 pt is
        /// stored as "9,5" under a comma-decimal culture, which FontFormat reads back the same way.
        /// </summary>
        private void FontSizeParse(object sender, System.Windows.Forms.ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(string)) return;
            cevent.Value = ((Font)cevent.Value).Size.ToString();
        }

        /// <summary>
        /// Switching to the preview tab renders the certificate from bsCertificate into
        /// previewControl1. If preparing or showing the report throws, the error is shown and
        /// logged and the switch is cancelled, so the user stays on the editor.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPageIndex == 1)
            {
                try
                {
                    // Re-reads the certificate from the binding source so the preview uses the
                    // object currently bound.
                    currentCertificate = bsCertificate.DataSource as Certificate;
                    FastReport.Report frPreview = frmCertificates.PrepareCertificatePrint(currentCertificate);
                    frPreview.Preview = previewControl1;
                    frPreview.Show();
                }
                catch (Exception excErr)
                {
                    ErrorMessage.ShowAndLog("Ошибка при просмотре акта", excErr);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Takes over clipboard and select-all keys for the bound boxes, so each change also
        /// reaches the model through WriteValue. Read-only and disabled boxes are left to default
        /// handling.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBoxBase && ((sender as TextBoxBase).ReadOnly || !(sender as TextBoxBase).Enabled)) return;
            if (
                ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.V))
                ||
                ((e.Modifiers == Keys.Shift) && (e.KeyCode == Keys.Insert))
                )
            {
                if (sender is TextBoxBase)
                {
                    if (sender is RichTextBox)
                    {
                        // After pasting, the caret is moved by the growth in length. Example: text
                        // of 10 characters with the caret at 4; pasting 5 characters makes it 15,
                        // and the caret goes to 4 + 15 - 10 = 9.
                        int txtLengthOld = (sender as TextBoxBase).TextLength;
                        int selectStart = (sender as TextBoxBase).SelectionStart;
                        (sender as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                        int txtLengthNew = (sender as TextBoxBase).TextLength;
                        int newSelectStart = selectStart + txtLengthNew - txtLengthOld;
                        (sender as TextBoxBase).SelectionStart = newSelectStart < 0 ? 0 : newSelectStart;
                    }
                    else
                    {
                        (sender as TextBoxBase).Paste();
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                    }
                }
                // Marking the key handled stops the box's own paste, so the text is not inserted
                // twice.
                e.Handled = true;
            }
            if (((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.A)))
            {
                if (sender is TextBoxBase)
                {
                    (sender as TextBoxBase).SelectAll();
                }
                e.Handled = true;
            }
            if (((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.X))
                ||
                ((e.Modifiers == Keys.Shift) && (e.KeyCode == Keys.Delete))
                )
            {
                // Cut is done only with a selection; the caret goes back to where the selection
                // began.
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0)
                {
                    int selectStart = (sender as TextBoxBase).SelectionStart;
                    (sender as TextBoxBase).Cut();
                    (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                    (sender as TextBoxBase).SelectionStart = selectStart;
                }
                e.Handled = true;
            }
            if (((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.C)))
            {
                // Copy is done only with a selection; the key is marked handled either way.
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0)
                {
                    (sender as TextBoxBase).Copy();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the code list modally in choose mode; the chosen entry's Description replaces the
        /// service-mark text.
        /// </summary>
        private void mi_choose_servicemark_Click(object sender, EventArgs e)
        {
            FrmChooseFcod frmFcod = new FrmChooseFcod(FormListMode.CHOOSE_FCOD_LIST);
            frmFcod.Owner = this;
            frmFcod.ChooseModel += OnChooseServiceMark;
            frmFcod.ShowDialog();
        }

        private void OnChooseServiceMark(object sender, ChooseEventArgs<Fcod> e)
        {
            tbServiceMark.Text = e.ChoosenModel.Description;
            // Pushed at once, since the Text binding otherwise waits for validation.
            tbServiceMark.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// These sizes apply to the chamber label lbBelmevelInfo, although the menu opens on tbExpert.
        /// The size is stored in FSize12 through FontSizeParse.
        /// </summary>
        private void grafa12FontSize_Click(object sender, EventArgs e)
        {
            float fontSize = (sender as ToolStripMenuItem).Tag != null ? float.Parse((string)(sender as ToolStripMenuItem).Tag) : DEFAULT_FONT_SIZE;
            lbBelmevelInfo.Font = new Font(lbBelmevelInfo.Font.FontFamily, fontSize);
            // A label never takes focus and so never validates, so the new size is pushed to
            // FSize12 here.
            lbBelmevelInfo.DataBindings["Font"].WriteValue();
        }

        /// <summary>
        /// Prepares the menu of the expert box. The check marks compare against lbBelmevelInfo, the
        /// label these sizes change, not the box the menu opened on.
        /// </summary>
        private void cmsGrafa12_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Validate();
            float currFontSize = lbBelmevelInfo.Font.Size;
            foreach (ToolStripItem item in (sender as ContextMenuStrip).Items)
            {
                if (item is ToolStripSeparator) continue;
                if (item.Tag != null && float.Parse((string)item.Tag) == currFontSize)
                {
                    (item as ToolStripMenuItem).Checked = true;
                }
                else
                {
                    (item as ToolStripMenuItem).Checked = false;
                }
            }

            (sender as ContextMenuStrip).SourceControl.Focus();
            // Cut, copy and delete are enabled only when text is selected in the box.
            if ((sender as ContextMenuStrip).SourceControl is TextBoxBase)
            {
                if (((sender as ContextMenuStrip).SourceControl as TextBoxBase).SelectedText.Length == 0)
                {
                    cmsGrafa12.Items["mi_grafa12_cut"].Enabled = false;
                    cmsGrafa12.Items["mi_grafa12_copy"].Enabled = false;
                    cmsGrafa12.Items["mi_grafa12_delete"].Enabled = false;
                }
                else
                {
                    cmsGrafa12.Items["mi_grafa12_cut"].Enabled = true;
                    cmsGrafa12.Items["mi_grafa12_copy"].Enabled = true;
                    cmsGrafa12.Items["mi_grafa12_delete"].Enabled = true;
                }
            }
        }

        /// <summary>
        /// Opens the country list modally in choose mode; the chosen entry's Titlep becomes the
        /// made-in text.
        /// </summary>
        private void mi_choose_madein_Click(object sender, EventArgs e)
        {
            FrmAcod frmAcod = new FrmAcod(FormListMode.CHOOSE_ACOD_LIST);
            frmAcod.Owner = this;
            frmAcod.ChooseModel += OnChooseCountry;
            frmAcod.ShowDialog();
        }

        private void OnChooseCountry(object sender, ChooseEventArgs<Acod> e)
        {
            tbMadeIn.Text = e.ChoosenModel.Titlep;
            // Pushed explicitly so the model gets the value set in code.
            tbMadeIn.DataBindings["Text"].WriteValue();
        }

        private void ValidateTable()
        {
            IList<CertificateItem> notValidItems = new List<CertificateItem>();
            foreach (CertificateItemString strCertItem in itemStrings)
            {
                strCertItem.ValidateStringWarning();
                CertificateItem certItem = strCertItem.bsCertificateItem.DataSource as CertificateItem;
                if (certItem != null && !certItem.IsValidString()) notValidItems.Add(certItem);
            }
            if (notValidItems.Count > 0) throw new AppValidateWarningException(
                string.Format(
                    "Неправильно заполнено {0} товаров. {1}", notValidItems.Count,
                   !currentCertificate.CertificateFormatType.IsFormatForProducer() ? "Необходимо, чтобы у каждого товара были заполнены поля ИНН, кол-во, единицы измерения, ОК код" : "Необходимо, чтобы у каждого товара были заполнены поля ИНН, ОК код")
                               );
        }

        /// <summary>
        /// Sets the INN on the sender row and on every row above it on the page. For a sender at
        /// page index 5, rows 5 down to 0 change.
        /// </summary>
        public void OnFillupInn(object sender, ChooseEventArgs<string> inn)
        {
            if (sender != null && sender is CertificateItemString)
            {
                for (int i = itemStrings.IndexOf(sender as CertificateItemString); i >= 0; i--)
                {
                    itemStrings[i].SetInn(inn.ChoosenModel);
                }
            }
        }

        /// <summary>
        /// Sets the INN on the sender row and on every row below it on the page. For a sender at
        /// index 5 of 20 rows, rows 5 to 19 change.
        /// </summary>
        public void OnFilldownInn(object sender, ChooseEventArgs<string> inn)
        {
            if (sender != null && sender is CertificateItemString)
            {
                for (int i = itemStrings.IndexOf(sender as CertificateItemString); i < itemStrings.Count; i++)
                {
                    itemStrings[i].SetInn(inn.ChoosenModel);
                }
            }
        }

        /// <summary>
        /// The valid-till date is appended as a new line in dd.MM.yyyy form. This item is shown
        /// only for the service mark box of producer formats, the only ones with a valid-till date.
        /// </summary>
        private void mi_servicemark_addString_Click(object sender, EventArgs e)
        {
            tbServiceMark.AppendText("\nДействителен до: " + this.dtValidTill.Value.ToString("dd.MM.yyyy"));
            // Appending to the text does not validate the box, so the text is pushed to the model
            // here.
            tbServiceMark.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// Same walk as OnFillupInn, setting the package count.
        /// </summary>
        public void OnFillupPackageCount(object sender, ChooseEventArgs<string> packageCount)
        {
            if (sender != null && sender is CertificateItemString)
            {
                for (int i = itemStrings.IndexOf(sender as CertificateItemString); i >= 0; i--)
                {
                    itemStrings[i].SetPackageCount(packageCount.ChoosenModel);
                }
            }
        }

        /// <summary>
        /// Same walk as OnFilldownInn, setting the package count.
        /// </summary>
        public void OnFilldownPackageCount(object sender, ChooseEventArgs<string> packageCount)
        {
            if (sender != null && sender is CertificateItemString)
            {
                for (int i = itemStrings.IndexOf(sender as CertificateItemString); i < itemStrings.Count; i++)
                {
                    itemStrings[i].SetPackageCount(packageCount.ChoosenModel);
                }
            }
        }

        /// <summary>
        /// Same walk as OnFillupInn, setting the criteria.
        /// </summary>
        public void OnFillupCriteria(object sender, ChooseEventArgs<string> criteria)
        {
            if (sender != null && sender is CertificateItemString)
            {
                for (int i = itemStrings.IndexOf(sender as CertificateItemString); i >= 0; i--)
                {
                    itemStrings[i].SetCriteria(criteria.ChoosenModel);
                }
            }
        }

        /// <summary>
        /// Same walk as OnFilldownInn, setting the criteria.
        /// </summary>
        public void OnFilldownCriteria(object sender, ChooseEventArgs<string> criteria)
        {
            if (sender != null && sender is CertificateItemString)
            {
                for (int i = itemStrings.IndexOf(sender as CertificateItemString); i < itemStrings.Count; i++)
                {
                    itemStrings[i].SetCriteria(criteria.ChoosenModel);
                }
            }
        }

        /// <summary>
        /// Same walk as OnFillupInn, setting the chosen unit code.
        /// </summary>
        public void OnFillupOkei(object sender, ChooseEventArgs<Okeicod> okei)
        {
            if (sender != null && sender is CertificateItemString)
            {
                for (int i = itemStrings.IndexOf(sender as CertificateItemString); i >= 0; i--)
                {
                    itemStrings[i].SetOkei(okei.ChoosenModel);
                }
            }
        }

        /// <summary>
        /// Same walk as OnFilldownInn, setting the chosen unit code.
        /// </summary>
        public void OnFilldownOkei(object sender, ChooseEventArgs<Okeicod> okei)
        {
            if (sender != null && sender is CertificateItemString)
            {
                for (int i = itemStrings.IndexOf(sender as CertificateItemString); i < itemStrings.Count; i++)
                {
                    itemStrings[i].SetOkei(okei.ChoosenModel);
                }
            }
        }

        /// <summary>
        /// Same walk as OnFillupInn, setting the code text.
        /// </summary>
        public void OnFillupOkcod(object sender, ChooseEventArgs<string> okcod)
        {
            if (sender != null && sender is CertificateItemString)
            {
                for (int i = itemStrings.IndexOf(sender as CertificateItemString); i >= 0; i--)
                {
                    itemStrings[i].SetOkcod(okcod.ChoosenModel);
                }
            }
        }

        /// <summary>
        /// Same walk as OnFilldownInn, setting the code text.
        /// </summary>
        public void OnFilldownOkcod(object sender, ChooseEventArgs<string> okcod)
        {
            if (sender != null && sender is CertificateItemString)
            {
                for (int i = itemStrings.IndexOf(sender as CertificateItemString); i < itemStrings.Count; i++)
                {
                    itemStrings[i].SetOkcod(okcod.ChoosenModel);
                }
            }
        }

        /// <summary>
        /// Clears the header markers and the markers of the rows on the shown page; rows of other
        /// pages are not built, so they hold none.
        /// </summary>
        private void ResetValidationErrors()
        {
            m_ErrorProvider.ClearErrors();
            foreach (CertificateItemString currStr in itemStrings)
            {
                currStr.ResetValidationErrors();
            }
        }

        /// <summary>
        /// Lets the user pick an .xls or .xlsx file and imports it into the current certificate.
        /// The form is then rebuilt from the returned certificate. App errors are shown and logged;
        /// any other failure is also written to the log.
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            string filePath;

            OpenFileDialog rDialog = new OpenFileDialog();
            rDialog.Filter = "XLS|*.xls|XLSX|*.xlsx";
            rDialog.Title = "Выбирите Excel-файл";
            rDialog.RestoreDirectory = true;
            if (rDialog.ShowDialog() == DialogResult.OK) filePath = rDialog.FileName;
            else filePath = string.Empty;
            // A cancelled dialog leaves the path empty, and the method returns without importing.
            if (String.IsNullOrEmpty(filePath)) return;
            try
            {
                // The import returns the certificate to show from now on, and it replaces
                // currentCertificate.
                currentCertificate = currentAction.ImportCertificateFromExcel(filePath, this.currentCertificate);
                log.Info("import finished");
                RefreshFormAfterImport();
                log.Info("refresh after import finished");
            }
            catch (AppException appEx)
            {
                ErrorMessage.ShowAndLog(appEx.Message, appEx);
                return;
            }
            catch (Exception ex)
            {
                log.Error("import error", ex);
                ErrorMessage.ShowAndLog("error_import_document", ex);
            }
        }

        /// <summary>
        /// Rebuilds the form after an import. It drops the old rows, keeps at least one item,
        /// rebinds the new certificate and rebuilds the pager on page 1. InitPages then renders the
        /// page and resets enabled states.
        /// </summary>
        private void RefreshFormAfterImport()
        {
            itemStrings.Clear();
            if (currentCertificate.Items.Count == 0)
            {
                currentCertificate.AddCertificateItem();
            }
            bsCertificate.DataSource = currentCertificate;
            // ResetBindings(false) makes every bound control re-read its value; the property list
            // is unchanged.
            bsCertificate.ResetBindings(false);
            CreatePagerCertificateItems();
            InitPages((uint)this.Tag);
        }

        /// <summary>
        /// Builds a row for the item and appends it to the page list. The caller renders all rows
        /// in one pass afterwards.
        /// </summary>
        private void AddCertificateItemWithoutRender(CertificateItem item)
        {
            CertificateItemString cis = new CertificateItemString(this, item, currentCertificate);
            itemStrings.Add(cis);
        }

        /// <summary>
        /// Duplicate-mode check. It marks only the reference number, declarator and expert, and
        /// throws AppValidateException if any marker is set; items are not checked.
        /// </summary>
        private void ValidateFormDuplicate()
        {
            bool isValid = true;
            Certificate cert = bsCertificate.DataSource as Certificate;
            if (cert == null) return;

            ResetValidationErrors();

            m_ErrorProvider.SetError(tbRefNoNr, cert["ReferenceNo"]);
            m_ErrorProvider.SetError(tbDeclaratorFio, cert["DeclaratorFio"]);
            m_ErrorProvider.SetError(tbExpert, cert["Expert"]);
            if (!isValid || m_ErrorProvider.HasErrors) throw new AppValidateException("Не все данные заполнены правильно");
        }

        /// <summary>
        /// Keeps the year part of the reference number in step with the issue date. The part is
        /// updated in the model and the box only when the value from GetLastNumOfYear differs from
        /// the stored one.
        /// </summary>
        private void dtIssued_ValueChanged(object sender, EventArgs e)
        {
            string currNrYNr = DateUtilImpl.GetLastNumOfYear(dtIssued.Value);
            string oldNrYNr = ((Certificate)bsCertificate.DataSource).GetRefNoYNr();
            if (!currNrYNr.Equals(oldNrYNr))
            {
                ((Certificate)bsCertificate.DataSource).SetRefNoYNr(currNrYNr);
                tbRefNoYNr.Text = ((Certificate)bsCertificate.DataSource).GetRefNoYNr();
            }
        }

        /// <summary>
        /// Refreshes the paging controls and the rows for the pager's current page.
        /// </summary>
        private void UpdateCertificateItemPageLayer()
        {
            if (pagerCertificateItems == null)
            {
                return;
            }

            // First and previous share HasPrevious; next and last share HasNext.
            this.linkFirstPager1.Enabled = pagerCertificateItems.HasPrevious();
            this.linkPrevPager1.Enabled = pagerCertificateItems.HasPrevious();
            this.linkNextPager1.Enabled = pagerCertificateItems.HasNext();
            this.linkLastPager1.Enabled = pagerCertificateItems.HasNext();
            UpdateCertificateItemList(pagerCertificateItems);
            // Setting SelectedValue raises the combo's change handler. That handler does nothing
            // here because the value equals the current page.
            cbTable1Pager.SelectedValue = pagerCertificateItems.GetPageCurrent();
            tbTable1Total.Text = pagerCertificateItems.GetPageTotal().ToString();
            // Counts all items of the certificate, not only those on the page.
            lbTable1Pager1.Text = "Всего товаров: " + currentCertificate.Items.Count;
        }

        /// <summary>
        /// Moves to the first page. Every page move repeats the same steps: remember the old page,
        /// move, re-check both pages so their colours in the combo are current, rebuild the rows,
        /// and show row markers if the new page is marked.
        /// </summary>
        private void linkFirstPager1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            int pageCurrent = pagerCertificateItems.GetPageCurrent();
            pagerCertificateItems.FirstPage();
            CertificateItemsPageValidate(pagerCertificateItems, pageCurrent);
            CertificateItemsPageValidate(pagerCertificateItems, pagerCertificateItems.GetPageCurrent());
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();
            if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()) || pagerCertificateItems.IsWarningPage(pagerCertificateItems.GetPageCurrent()))
            {
                foreach (CertificateItemString strCertItem in itemStrings)
                {
                    if (strCertItem.IsEmptyString()) continue;
                    strCertItem.ValidateStringError();
                    strCertItem.ValidateStringWarning();
                }
            }
        }

        /// <summary>
        /// Обновление списка записей на странице
        /// </summary>
        private void UpdateCertificateItemList(Pager pager)
        {
            // The row list is replaced and holds only the rows of the page shown. The fill-up and
            // fill-down handlers and ValidateCertificateItemStrings see only this page. The rows
            // it replaces are disposed once the table holds the new ones.
            IList<CertificateItemString> oldItemStrings = itemStrings;
            itemStrings = new List<CertificateItemString>();
            int i = 0;
            foreach (CertificateItem item in GetCertificateItems(pager))
            {
                AddCertificateItemWithoutRender(item);
                i++;
            }
            RenderedCertificateItemsTable();
            foreach (CertificateItemString oldItemString in oldItemStrings)
                oldItemString.Dispose();
        }


        /// <summary>
        /// Items for the pager's page: page 3 gives Skip(40).Take(20), the 41st to 60th items. The
        /// last page may hold fewer than 20.
        /// </summary>
        private IEnumerable<CertificateItem> GetCertificateItems(Pager pager)
        {
            return currentCertificate.Items.Skip(((pager.GetPageCurrent() - 1) * pageSize)).Take(pageSize);
        }

        /// <summary>
        /// Same steps as linkFirstPager1_LinkClicked, moving one page back.
        /// </summary>
        private void linkPrevPager1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            int pageCurrent = pagerCertificateItems.GetPageCurrent();
            pagerCertificateItems.Previous();
            CertificateItemsPageValidate(pagerCertificateItems, pageCurrent);
            CertificateItemsPageValidate(pagerCertificateItems, pagerCertificateItems.GetPageCurrent());
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();
            if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()) || pagerCertificateItems.IsWarningPage(pagerCertificateItems.GetPageCurrent()))
            {
                foreach (CertificateItemString strCertItem in itemStrings)
                {
                    if (strCertItem.IsEmptyString()) continue;
                    strCertItem.ValidateStringError();
                    strCertItem.ValidateStringWarning();
                }
            }
        }

        /// <summary>
        /// Same steps as linkFirstPager1_LinkClicked, moving one page forward.
        /// </summary>
        private void linkNextPager1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            int pageCurrent = pagerCertificateItems.GetPageCurrent();
            pagerCertificateItems.Forward();
            CertificateItemsPageValidate(pagerCertificateItems, pageCurrent);
            CertificateItemsPageValidate(pagerCertificateItems, pagerCertificateItems.GetPageCurrent());
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();
            if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()) || pagerCertificateItems.IsWarningPage(pagerCertificateItems.GetPageCurrent()))
            {
                foreach (CertificateItemString strCertItem in itemStrings)
                {
                    if (strCertItem.IsEmptyString()) continue;
                    strCertItem.ValidateStringError();
                    strCertItem.ValidateStringWarning();
                }
            }
        }

        /// <summary>
        /// Same steps as linkFirstPager1_LinkClicked, moving to the last page.
        /// </summary>
        private void linkLastPager1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            int pageCurrent = pagerCertificateItems.GetPageCurrent();
            pagerCertificateItems.LastPage();
            CertificateItemsPageValidate(pagerCertificateItems, pageCurrent);
            CertificateItemsPageValidate(pagerCertificateItems, pagerCertificateItems.GetPageCurrent());
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();
            if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()) || pagerCertificateItems.IsWarningPage(pagerCertificateItems.GetPageCurrent()))
            {
                foreach (CertificateItemString strCertItem in itemStrings)
                {
                    if (strCertItem.IsEmptyString()) continue;
                    strCertItem.ValidateStringError();
                    strCertItem.ValidateStringWarning();
                }
            }
        }

        /// <summary>
        /// Fills the page combo with one entry per page. The key string is displayed and the int
        /// value is selected; three pages give "1", "2", "3", and zero pages give an empty list.
        /// </summary>
        private void InitPagerCertificateItemList(Pager pager)
        {
            if (pager != null)
            {
                var pi = new Dictionary<string, object>();
                for (int i = 1; i <= pager.GetPageTotal(); i++)
                {
                    pi.Add(i.ToString(), i);
                }
                // The change handler is detached while the data source and selection are set, so
                // filling the combo does not trigger a page move.
                cbTable1Pager.SelectedValueChanged -= new System.EventHandler(this.cbTable1Pager_SelectedValueChanged);
                this.cbTable1Pager.DisplayMember = "Key";
                this.cbTable1Pager.ValueMember = "Value";
                this.cbTable1Pager.DataSource = new BindingSource(pi, null);
                cbTable1Pager.SelectedValue = pager.GetPageCurrent();
                cbTable1Pager.SelectedValueChanged += new System.EventHandler(this.cbTable1Pager_SelectedValueChanged);
            }
        }

        /// <summary>
        /// A page picked in the combo runs the same steps as the page links.
        /// </summary>
        private void cbTable1Pager_SelectedValueChanged(object sender, EventArgs e)
        {
            if (pagerCertificateItems != null)
            {
                object currValue = cbTable1Pager.SelectedValue;
                // Comparing with the current page stops the handler from reacting to the
                // SelectedValue that UpdateCertificateItemPageLayer sets.
                if (currValue != null && !currValue.Equals(pagerCertificateItems.GetPageCurrent()))
                {
                    int pageCurrent = pagerCertificateItems.GetPageCurrent();
                    // The cast holds because the combo values are the ints added in
                    // InitPagerCertificateItemList.
                    pagerCertificateItems.SetPageCurrent((int)currValue);
                    CertificateItemsPageValidate(pagerCertificateItems, pageCurrent);
                    CertificateItemsPageValidate(pagerCertificateItems, pagerCertificateItems.GetPageCurrent());
                    UpdateCertificateItemList(pagerCertificateItems);
                    UpdateCertificateItemPageLayer();
                    if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()) || pagerCertificateItems.IsWarningPage(pagerCertificateItems.GetPageCurrent()))
                    {
                        foreach (CertificateItemString strCertItem in itemStrings)
                        {
                            if (strCertItem.IsEmptyString()) continue;
                            strCertItem.ValidateStringError();
                            strCertItem.ValidateStringWarning();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the combo loses focus, its text is checked as a page number.
        /// </summary>
        private void cbTable1Pager_Leave(object sender, EventArgs e)
        {
            if (pagerCertificateItems != null)
            {
                string typedPageCurrent = cbTable1Pager.Text;
                int currentPage;
                bool success = int.TryParse(typedPageCurrent, out currentPage);
                // Text that does not parse or lies past the last page restores the current page.
                // "0" passes this test, but the next test needs a value above 0, so it changes
                // nothing. With 3 pages, "5" resets, and "2" while on page 1 selects page 2, which
                // runs the change handler.
                if (!success || currentPage < 0 || currentPage > pagerCertificateItems.GetPageTotal())
                {
                    cbTable1Pager.SelectedValue = pagerCertificateItems.GetPageCurrent();
                    return;
                }
                if (!String.IsNullOrEmpty(typedPageCurrent) && currentPage > 0 && currentPage <= pagerCertificateItems.GetPageTotal() && currentPage != pagerCertificateItems.GetPageCurrent())
                {
                    cbTable1Pager.SelectedValue = currentPage;
                }
            }
        }

        /// <summary>
        /// Page count is the item count divided by 20, rounded up. 41 items give ceil(2.05) = 3
        /// pages, 40 give 2 and 0 give 0. The page marks are computed before the combo is filled so
        /// it draws with them.
        /// </summary>
        private void CreatePagerCertificateItems()
        {
            pagerCertificateItems = new Pager(1, (int)Math.Ceiling(((double)currentCertificate.Items.Count / pageSize)));
            CertificateItemsPagesValidate(pagerCertificateItems);
            InitPagerCertificateItemList(pagerCertificateItems);
        }

        /// <summary>
        /// Marks every page for the whole certificate. On each page, the first item with an error
        /// marks the page as an error page and stops that page's scan. Warnings mark a warning page
        /// and the scan goes on. Blank items are skipped.
        /// </summary>
        private void CertificateItemsPagesValidate(Pager pager)
        {
            pager.ErrorPages.Clear();
            for (int i = 1; i <= pager.GetPageTotal(); i++)
            {
                IEnumerable<CertificateItem> itemList = currentCertificate.Items.Skip(((i - 1) * pageSize)).Take(pageSize);
                foreach (CertificateItem certItem in itemList)
                {
                    if (certItem.IsEmptyString()) continue;
                    ValidationResult validRes = certItem.ValidateError();
                    if (validRes.IsError)
                    {
                        pager.AddErrorPage(i);
                        break;
                    }
                    else if (validRes.IsWarning)
                    {
                        pager.AddWarningPage(i);
                    }
                }
            }
        }

        /// <summary>
        /// Owner-draws each page number: red for an error page, DeepSkyBlue for a warning page,
        /// black otherwise or before a pager exists.
        /// </summary>
        private void cbTable1Pager_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // An index of -1 means there is no item to draw; only the background is painted.
            if (e.Index < 0) return;
            KeyValuePair<string, object> item = (KeyValuePair<string, object>)((ComboBox)sender).Items[e.Index];
            Brush tBrush;
            if (pagerCertificateItems != null && item.Value != null)
            {
                if (pagerCertificateItems.IsErrorPage((int)item.Value))
                {
                    tBrush = Brushes.Red;
                }
                else if (pagerCertificateItems.IsWarningPage((int)item.Value))
                {
                    tBrush = Brushes.DeepSkyBlue;
                }
                else
                {
                    tBrush = Brushes.Black;
                }
            }
            else
            {
                tBrush = Brushes.Black;
            }
            e.Graphics.DrawString(item.Key ?? "", ((Control)sender).Font, tBrush, e.Bounds.X, e.Bounds.Y);
        }

        /// <summary>
        /// Re-checks one page and updates its marks; a page number outside 1 to the page total is
        /// ignored.
        /// </summary>
        private void CertificateItemsPageValidate(Pager pager, int page)
        {
            if (page > 0 && pager.GetPageTotal() >= page)
            {
                IEnumerable<CertificateItem> itemList = currentCertificate.Items.Skip(((page - 1) * pageSize)).Take(pageSize);
                int i = 0;
                // The page's error mark is removed before the check, so a page whose errors were
                // fixed loses its red colour.
                pager.DeleteErrorPage(page);
                foreach (CertificateItem certItem in itemList)
                {
                    i++;
                    ValidationResult validRes = certItem.ValidateError();
                    if (validRes.IsError)
                    {
                        pager.AddErrorPage(page);
                        break;
                    }
                    else if (validRes.IsWarning)
                    {
                        pager.AddWarningPage(page);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the table's rows with the current page list, suspending layout so the table is
        /// laid out once at the end.
        /// </summary>
        private void RenderedCertificateItemsTable()
        {
            tlpMain.SuspendLayout();
            tlpTable_1.SuspendLayout();

            tlpTable_1.Controls.Clear();
            tlpTable_1.RowCount = itemStrings.Count;
            tlpTable_1.RowStyles.Clear();
            for (int i = 0; i < itemStrings.Count; i++)
            {
                // Every row gets its AutoSize style: Mono gives the free height of the table
                // (MinimumSize 480) to rows without a style, which pulls the rows apart.
                tlpTable_1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                tlpTable_1.Controls.Add(itemStrings[i], 0, i);
                itemStrings[i].Dock = DockStyle.Top;
                // Each row takes the table's width.
                itemStrings[i].Width = tlpTable_1.Width;
            }

            tlpTable_1.ResumeLayout();
            tlpMain.ResumeLayout();
        }

        private void RefreshCurrentPageCertificateItems()
        {
            int pageCurrent = pagerCertificateItems.GetPageCurrent();
            pagerCertificateItems.SetPageCurrent(1);
            CertificateItemsPageValidate(pagerCertificateItems, pageCurrent);
            CertificateItemsPageValidate(pagerCertificateItems, pagerCertificateItems.GetPageCurrent());
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();
            if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()) || pagerCertificateItems.IsWarningPage(pagerCertificateItems.GetPageCurrent()))
            {
                foreach (CertificateItemString strCertItem in itemStrings)
                {
                    if (strCertItem.IsEmptyString()) continue;
                    strCertItem.ValidateStringError();
                    strCertItem.ValidateStringWarning();
                }
            }
        }

        /// <summary>
        /// Marks errors and warnings on the rows of the shown page; blank rows are skipped so an
        /// unused row gets no markers.
        /// </summary>
        private void ValidateCertificateItemStrings()
        {
            foreach (CertificateItemString strCertItem in itemStrings)
            {
                if (strCertItem.IsEmptyString()) continue;
                strCertItem.ValidateStringError();
                strCertItem.ValidateStringWarning();
            }
        }

        /// <summary>
        /// Checks every item of the certificate, skipping blank ones. The first error ends the scan
        /// with IsError set. A warning sets IsWarning and the scan goes on, since a later item may
        /// still have an error.
        /// </summary>
        private ValidationResult ValidateItemBeforeSaveProject()
        {
            ValidationResult validRes = new ValidationResult();

            IList<CertificateItem> list = currentCertificate.Items;
            foreach (CertificateItem currCertItem in list)
            {
                if (currCertItem.IsEmptyString()) continue;
                ValidationResult valRes = currCertItem.ValidateError();
                if (valRes.IsError)
                {
                    validRes.IsError = true;
                    break;
                }
                else if (valRes.IsWarning)
                {
                    validRes.IsWarning = true;
                }
            }
            return validRes;
        }
    }
}
