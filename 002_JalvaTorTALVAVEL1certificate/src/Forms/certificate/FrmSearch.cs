/*
 * Dialog that edits the certificate search filter held by the owning FrmCertificates window. On
 * load it checks the owner. InitForm then builds the status, contract and goods controls and
 * copies each stored expression value from owner.CurrentAction into its control. The recipient,
 * sender, service mark, criteria and goods buttons open modal reference forms, and their
 * ChooseModel events fill the fields. On OK, InitSearch writes every control back into the same
 * named expressions, raises FindCertificates and closes, so subscribers read the updated
 * CurrentAction rather than any event data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using JalvaTor.TALVAVEL1_certificate.Forms.reference;
using JalvaTor.TALVAVEL1_certificate.models;
using System.Resources;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using JalvaTor.TALVAVEL1_certificate.util;

namespace JalvaTor.TALVAVEL1_certificate.Forms.certificate
{
    public partial class FrmSearch : Form
    {
        public delegate void FindCertificatesEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Uses the plain sender/EventArgs shape, so it carries no filter values; handlers must
        /// read the owner's CurrentAction instead.
        /// </summary>
        public event FindCertificatesEventHandler FindCertificates;
        /// <summary>
        /// Stays null until InitForm creates it, so InitSatusList and the tooltip setup only work
        /// after that assignment.
        /// </summary>
        private ResourceManager localRm;

        /// <summary>
        /// Raises FindCertificates with an empty EventArgs when at least one handler is attached
        /// and does nothing otherwise; InitSearch calls it only after every expression has been
        /// written.
        /// </summary>
        public virtual void OnFindCertificates()
        {
            if (FindCertificates != null)
            {
                FindCertificates(this, new EventArgs());
            }
        }

        public FrmSearch()
        {
            // The culture is set before InitializeComponent so that the ApplyResources calls there
            // load resources for this UI culture; the setting stays on the UI thread after the
            // form closes.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
       }

        private void SetCultureInfo(string culture)
        {
            // An unknown culture name makes the CultureInfo constructor throw, so the form cannot
            // be created with such a setting.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(culture);
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Maps display text to status number for the GeoCert_GIZ statuses, using localRm's
        /// translation when there is one and the raw description otherwise; two statuses ending up
        /// with the same text would make Dictionary.Add throw.
        /// </summary>
        private void InitSatusList()
        {
            Dictionary<string, int> ds = new Dictionary<string, int>();
            string localDescription;
            foreach (var status in Framework.util.enumeration.ExtentionCertificateStatus.GetValuesByCertificateType(Framework.util.enumeration.CertificateType.GeoCert_GIZ))
            {
                localDescription = localRm.GetString(Framework.util.enumeration.ExtentionCertificateStatus.GetDescription(status));
                if (string.IsNullOrEmpty(localDescription))
                {
                    ds.Add(Framework.util.enumeration.ExtentionCertificateStatus.GetDescription(status), (int)status);
                }
                else
                {
                    ds.Add(localDescription, (int)status);
                }
            }
            // A dictionary bound through BindingSource exposes its KeyValuePair items, so Key is
            // shown and Value becomes SelectedValue.
            cbStatus.DisplayMember = "Key";
            cbStatus.ValueMember = "Value";
            cbStatus.DataSource = new BindingSource(ds, null);
            // Attached after DataSource is set, so the initial binding does not raise it, while
            // the SelectedValue assignment in InitForm does.
            cbStatus.SelectedValueChanged += new EventHandler(cbStatus_SelectedValueChanged);
        }

        private void InitContractList()
        {
            Dictionary<string, int?> ds = new Dictionary<string, int?>();
            // The first entry carries null, meaning no contract value; InitForm selects it by
            // index 0 and InitSearch stores the null unchanged.
            ds.Add("Не учитывать",null);
            ds.Add("Имеет контракт", 1);
            ds.Add("Не имеет контракт", 0);


            cbContract.DisplayMember = "Key";
            cbContract.ValueMember = "Value";
            cbContract.DataSource = new BindingSource(ds, null);
        }

        /// <summary>
        /// Creates exactly ten empty rows; with AllowUserToAddRows off the count stays ten, which
        /// InitForm and OnChooseGoods rely on.
        /// </summary>
        private void InitGoodsGrid()
        {
            dgvGoodList.RowHeadersWidth = 4;
            dgvGoodList.Rows.Add(10);
        }

        /// <summary>
        /// Order matters here: localRm must exist before InitSatusList, and the status and contract
        /// lists must be bound before their SelectedValue is set below.
        /// </summary>
        private void InitForm()
        {
            FrmCertificates owner = ((FrmCertificates)this.Owner);
            //Инит локального ресурса
            localRm = new ResourceManager(typeof(FrmSearch));
            // And is the default; a stored Or flag read further down may clear it.
            rbGoodsAnd.Checked = true;
            //Инит СТАТУСОВ документов
            InitSatusList();
            //Инит типов контракты для формы
            InitContractList();
            //Инит полей номенкулатуры(10 пунков)
            InitGoodsGrid();

            //---------- Инит поля выбора номера КМ ----------
            // кем зарезервирован
            string referenceNo = (string)owner.CurrentAction.getExpression("ReferenceNo").ExpValue;
            // Only RefYear and RefNoNr are restored into the boxes; the combined ReferenceNo is
            // rebuilt by InitSearch on every search.
            tbRefNoYNr.Text = owner.CurrentAction.getExpression("RefYear").ExpValue == null ?
               string.Empty : (string)owner.CurrentAction.getExpression("RefYear").ExpValue;
            // код провинции
            tbRefNoBelmevelNr.Text = Framework.service.GlobalContextService.GetCurrentArm().Belmevel.Idx.ToString("000");
            // The code is padded to three digits (7 becomes "007") and cannot be edited, so every
            // search carries the current Arm's Belmevel code as RefNoBelmevelNr.
            tbRefNoBelmevelNr.Enabled = false;
            // номер
            tbRefNoNr.Text = owner.CurrentAction.getExpression("RefNoNr").ExpValue == null ?
                string.Empty : (string)owner.CurrentAction.getExpression("RefNoNr").ExpValue;
            //---------- Инит поля номер бланка КМ ----------
            tbBlankNo.Text = owner.CurrentAction.getExpression("BlankNo").ExpValue == null ?
                string.Empty : owner.CurrentAction.getExpression("BlankNo").ExpValue.ToString();
            //---------- Инит поля даты выдачи КМ ----------
            DateTime? date = (DateTime?)owner.CurrentAction.getExpression("IssuedFrom").ExpValue;
            // An unchecked picker means no bound on that side, and its Value is left as it was.
            if (date == null)
            {
                dtFrom.Checked = false;
            }
            else
            {
                dtFrom.Checked = true;
                dtFrom.Value = date.Value;
            }
            date = (DateTime?)owner.CurrentAction.getExpression("IssuedTo").ExpValue;
            if (date == null)
            {
                dtTo.Checked = false;
            }
            else
            {
                dtTo.Checked = true;
                dtTo.Value = date.Value;
            }
            //---------- Инит поля Кому выдан ----------
            tbRecipient.Text = (string)owner.CurrentAction.getExpression("Recipient").ExpValue;
            //---------- Инит поля От кого ----------
            tbSender.Text = (string)owner.CurrentAction.getExpression("Sender").ExpValue;
            //---------- Инит поля статуса документа ----------
            cbStatus.SelectedValue = owner.CurrentAction.getExpression("Status").ExpValue == null ?
                (int)Framework.util.enumeration.CertificateStatus.ALL : (int)owner.CurrentAction.getExpression("Status").ExpValue;
            //---------- Инит поля служебного знака происхождения ----------
            tbServiceMark.Text = (string)owner.CurrentAction.getExpression("SupportInfo").ExpValue;
            //---------- Инит поля эксперта ----------
            tbExpert.Text = (string)owner.CurrentAction.getExpression("Expert").ExpValue;
            //---------- Инит поля кода критерия ----------
            tbCriteria.Text = (string)owner.CurrentAction.getExpression("CertificateItem.Criteria").ExpValue;
            // ---------- Инит поля контракт ----------
            if (((int?)owner.CurrentAction.getExpression("ContractExist").ExpValue) == null)
            {
                // Index 0 is the null entry that InitContractList adds first.
                cbContract.SelectedIndex = 0;
            }
            else
            {
                this.cbContract.SelectedValue = (int?)owner.CurrentAction.getExpression("ContractExist").ExpValue;
            }

            //---------- Инит поля стоварной позиции ----------
            List<string> goodsList = new List<string>();
            // Only a List<string> is accepted, and any other stored type leaves the grid empty.
            // The list must not be longer than the ten rows from InitGoodsGrid, because each entry
            // is written by row index.
            object objectGoodsList = owner.CurrentAction.getExpression("CertificateItem.Title").ExpValue;
            if (objectGoodsList != null && objectGoodsList is List<string>)
            {
                goodsList = objectGoodsList as List<string>;
            }
            int i = 0;
            foreach (string goodsElem in goodsList)
            {
                dgvGoodList.Rows[i].Cells[0].Value = goodsElem;
                i++;
            }
            //------------ Инит радиокнопок ИЛИ И --------------
            object goodsOr = owner.CurrentAction.getExpression("CertificateItem.Title.Or").ExpValue;
            // Only rbGoodsAnd is set; the stored flag means Or, so true unchecks And and false
            // checks it.
            if (goodsOr != null && goodsOr is bool)
            {
                rbGoodsAnd.Checked = !(bool)goodsOr;
            }
            
            //--------------------- Инит Кнопок -------------------------
            ttChoose.SetToolTip(btnChooseGoods, localRm.GetString("label_choose_button"));
            // The five pick buttons share one tooltip text, the five single-clear buttons another,
            // and the clear-all goods button a third.
            ttChoose.SetToolTip(btnChooseOrigin, localRm.GetString("label_choose_button"));
            ttChoose.SetToolTip(btnChooseRecipient, localRm.GetString("label_choose_button"));
            ttChoose.SetToolTip(btnChooseSender, localRm.GetString("label_choose_button"));
            ttChoose.SetToolTip(btnCriteria, localRm.GetString("label_choose_button"));

            ttDelete.SetToolTip(btnDeleteGoods, localRm.GetString("label_delete_button"));
            ttDelete.SetToolTip(btnRecipientClear, localRm.GetString("label_delete_button"));
            ttDelete.SetToolTip(btnSenderClear, localRm.GetString("label_delete_button"));
            ttDelete.SetToolTip(btnOriginClear, localRm.GetString("label_delete_button"));
            ttDelete.SetToolTip(btnCriteriaClear, localRm.GetString("label_delete_button"));

            ttDeleteAll.SetToolTip(btnGoodsClear, localRm.GetString("label_clear_button"));
        }

        /// <summary>
        /// GetType is compared exactly, so a subclass of FrmCertificates is rejected as well; in
        /// that case the form closes without reading any filter.
        /// </summary>
        private void FrmSearch_Load(object sender, EventArgs e)
        {
            if (this.Owner.GetType() != typeof(FrmCertificates))
            {
                this.Close();
                return;
            }
            InitForm();
        }
        
        private void btnOk_Click(object sender, EventArgs e)
        {
            InitSearch();
        }

        /// <summary>
        /// Each control goes back to its named expression. Blank or whitespace-only text becomes
        /// null, which InitForm reads back as an empty box. The status ALL is stored as null, and
        /// InitForm maps null back to ALL.
        /// </summary>
        private void InitSearch()
        {
            FrmCertificates owner = ((FrmCertificates)this.Owner);
            //---------- Иниц поиска по полю КМ ----------
              // кем зарезервирован
            string refNoCombiner = null;
            // The reference number is kept twice: as separate parts and as one concatenated
            // ReferenceNo.
            owner.CurrentAction.getExpression("RefYear").ExpValue = string.IsNullOrEmpty(tbRefNoYNr.Text) ? null : tbRefNoYNr.Text;
            // Lines.FirstOrDefault gives null for an empty box, and adding null to a string adds
            // nothing, so empty parts simply drop out.
            refNoCombiner += tbRefNoYNr.Lines.FirstOrDefault();
            //код провинции
            owner.CurrentAction.getExpression("RefNoBelmevelNr").ExpValue = string.IsNullOrEmpty(tbRefNoBelmevelNr.Text) ? null : tbRefNoBelmevelNr.Text;
            refNoCombiner += tbRefNoBelmevelNr.Lines.FirstOrDefault();
            // номер
            owner.CurrentAction.getExpression("RefNoNr").ExpValue = string.IsNullOrEmpty(tbRefNoNr.Text) ? null : tbRefNoNr.Text;
            refNoCombiner += tbRefNoNr.Lines.FirstOrDefault();
            // Соедиительный элиминатор
            refNoCombiner += "%";
            // Because "%" is always appended, refNoCombiner is never empty and ReferenceNo is
            // never null. For example, boxes holding "12", "007" and "345" give "12007345%", and
            // only the fixed code gives "007%".
            owner.CurrentAction.getExpression("ReferenceNo").ExpValue = string.IsNullOrEmpty(refNoCombiner) ? null : refNoCombiner;
            //---------- Инит поиска по заначению номера бланка ----------
            // Text that is not a number (digits with a gap, "1 2") sets no blank-number filter, as an empty box does.
            int blankNo;
            // Spaces are trimmed first. A value outside the int range, such as 99999999999, also
            // fails TryParse and stores null.
            owner.CurrentAction.getExpression("BlankNo").ExpValue = int.TryParse(tbBlankNo.Text.Trim(), out blankNo) ? (int?)blankNo : null;
            //---------- Инит поиска по диапазону дать выдачи ----------
            owner.CurrentAction.getExpression("IssuedFrom").ExpValue = dtFrom.Checked ? Framework.util.DateUtil.BeginOfDay(dtFrom.Value) : (DateTime?)null;
            // From goes through DateUtil.BeginOfDay and To through DateUtil.EndOfDay. An unchecked
            // picker stores null for its end only, so one-sided ranges are kept.
            owner.CurrentAction.getExpression("IssuedTo").ExpValue = dtTo.Checked ? Framework.util.DateUtil.EndOfDay(dtTo.Value) : (DateTime?)null;
            //---------- Инит поиска по полю Кому выдан ----------
            owner.CurrentAction.getExpression("Recipient").ExpValue = string.IsNullOrEmpty(tbRecipient.Text.Trim()) ? null : tbRecipient.Text.Trim();
            //---------- Инит поиска по полю От кого ----------
            owner.CurrentAction.getExpression("Sender").ExpValue = string.IsNullOrEmpty(tbSender.Text.Trim()) ? null : tbSender.Text.Trim();
            //---------- Инит поиска по Статусу документа ----------
            owner.CurrentAction.getExpression("Status").ExpValue = (int)cbStatus.SelectedValue == (int)Framework.util.enumeration.CertificateStatus.ALL ? null : (int?)(int)cbStatus.SelectedValue;
            //---------- Инит поиска по служебному знаку происхождения ----------
            owner.CurrentAction.getExpression("SupportInfo").ExpValue = string.IsNullOrEmpty(tbServiceMark.Text.Trim()) ? null : tbServiceMark.Text.Trim();
            //---------- Инит поиска по полю Эксперт ----------
            owner.CurrentAction.getExpression("Expert").ExpValue = string.IsNullOrEmpty(tbExpert.Text.Trim()) ? null : tbExpert.Text.Trim();
            //---------- Инит поиска по полю Критерий ----------
            owner.CurrentAction.getExpression("CertificateItem.Criteria").ExpValue = string.IsNullOrEmpty(tbCriteria.Text.Trim()) ? null : tbCriteria.Text.Trim();
            // ---------- Инит поля контракт ----------
                owner.CurrentAction.getExpression("ContractExist").ExpValue = (int?)cbContract.SelectedValue;
            //---------- Инит поиска по полю Товарная позиция ----------
            List<string> goodsList = dgvGoodList.Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[0].Value).Where(str => !(string.IsNullOrEmpty(str) || string.IsNullOrEmpty(str.Trim()))).Select(str => str.Trim()).ToList();
            // Cells that are null, empty or whitespace are dropped and the rest are trimmed, so "
            // salt ", "" and null give ["salt"]. With no goods, the Or flag is cleared together
            // with the list, so no stale flag remains.
            if (goodsList.Count == 0)
            {
                owner.CurrentAction.getExpression("CertificateItem.Title").ExpValue = null;
                owner.CurrentAction.getExpression("CertificateItem.Title.Or").ExpValue = null;
            }
            else
            {
                owner.CurrentAction.getExpression("CertificateItem.Title").ExpValue = goodsList;
                owner.CurrentAction.getExpression("CertificateItem.Title.Or").ExpValue = !rbGoodsAnd.Checked;
            }


            // Handlers run synchronously here, before Close, and read the values just written.
            this.OnFindCertificates();
            this.Close();
        }
        
        private void btnChooseRecipient_Click(object sender, EventArgs e)
        {
            this.tbRecipient.Text = "";
            // The box is cleared first, so closing the picker without a choice leaves it empty.
            // ShowDialog blocks until the picker closes, and Dispose is needed because a form
            // shown modally is not disposed when it closes.
            FrmContragents frmContagents = new FrmContragents(CertificateFormMode.CHOOSE, ContragentType.Recipient) { Owner = this };
            frmContagents.ChooseModel += new FrmContragents.ChooseModelEventHandler(OnChooseRecipient);
            frmContagents.ShowDialog();
            frmContagents.Dispose();
        }

        private void OnChooseRecipient(object sender, ChooseEventArgs<Contragent> e)
        {
            // Only the chosen contragent's Title text is kept in the box.
            this.tbRecipient.Text = e.ChoosenModel.Title;
        }

        private void btnChooseSender_Click(object sender, EventArgs e)
        {
            this.tbSender.Text = "";
            // Same flow as the recipient picker, but with ContragentType.Sender and the sender
            // box.
            FrmContragents frmContagents = new FrmContragents(CertificateFormMode.CHOOSE, ContragentType.Sender) { Owner = this };
            frmContagents.ChooseModel += new FrmContragents.ChooseModelEventHandler(OnChooseSender);
            frmContagents.ShowDialog();
            frmContagents.Dispose();
        }

        private void OnChooseSender(object sender, ChooseEventArgs<Contragent> e)
        {
            this.tbSender.Text = e.ChoosenModel.Title;
        }

        private void btnRecipientClear_Click(object sender, EventArgs e)
        {
            this.tbRecipient.Text = "";
        }

        private void btnSenderClear_Click(object sender, EventArgs e)
        {
            this.tbSender.Text = "";
        }

        /// <summary>
        /// The cast needs a selected status, because an empty selection would leave SelectedValue
        /// null.
        /// </summary>
        private void cbStatus_SelectedValueChanged(object sender, EventArgs e)
        {
            int status = (int)cbStatus.SelectedValue;
        }

        private void btnChooseOrigin_Click(object sender, EventArgs e)
        {
            // Unlike the recipient, sender and criteria pickers, this one does not clear the box
            // first, so a cancelled choice keeps the old text.
            FrmChooseFcod frmChooseServiceMark = new FrmChooseFcod(FormListMode.CHOOSE_FCOD_LIST) { Owner = this };
            frmChooseServiceMark.ChooseModel += new FrmChooseFcod.ChooseModelEventHandler(OnChooseServiceMark);
            frmChooseServiceMark.ShowDialog();
            frmChooseServiceMark.Dispose();
        }

        private void OnChooseServiceMark(object sender, ChooseEventArgs<Fcod> e)
        {
            // The service mark takes the Fcod Description, while the criteria picker takes its
            // Code.
            this.tbServiceMark.Text = e.ChoosenModel.Description;
        }

        private void btnOriginClear_Click(object sender, EventArgs e)
        {
            this.tbServiceMark.Text = "";
        }

        private void btnCriteria_Click(object sender, EventArgs e)
        {
            this.tbCriteria.Text = "";
            // The box is cleared first, and the picker is built with 3 rather than a FormListMode
            // value; the chosen item's Code fills the box.
            FrmChooseFcod frmChooseCriteria = new FrmChooseFcod(3) { Owner = this };
            frmChooseCriteria.ChooseModel += new FrmChooseFcod.ChooseModelEventHandler(OnChooseCriteria);
            frmChooseCriteria.ShowDialog();
            frmChooseCriteria.Dispose();
        }

        private void OnChooseCriteria(object sender, ChooseEventArgs<Fcod> e)
        {
            this.tbCriteria.Text = e.ChoosenModel.Code;
        }

        private void btnCriteriaClear_Click(object sender, EventArgs e)
        {
            this.tbCriteria.Text = "";
        }

        private void btnChooseGoods_Click(object sender, EventArgs e)
        {
            // Each choice from the goods picker lands in a single grid row through OnChooseGoods.
            FrmProducts FrmGoodsRef = new FrmProducts(CertificateFormMode.CHOOSE) { Owner = this };
            FrmGoodsRef.ChooseModel += new FrmProducts.ChooseModelEventHandler(OnChooseGoods);
            FrmGoodsRef.ShowDialog();
            FrmGoodsRef.Dispose();
        }

        private void OnChooseGoods(object sender, ChooseEventArgs<Goods> e)
        {
             // With no current row, the last row is chosen when there are fewer than ten rows and
             // the second to last otherwise, which is row index 8 for the grid from InitGoodsGrid.
             // The chosen RuName overwrites whatever that row held.
             if (dgvGoodList.CurrentRow == null)
            {
                 if (dgvGoodList.Rows.Count < 10)
                {
                     dgvGoodList.CurrentCell = dgvGoodList[0, dgvGoodList.Rows.Count  - 1];
                }
                else
                {
                    this.dgvGoodList.CurrentCell = dgvGoodList[0, dgvGoodList.Rows.Count  - 2];
                }
            }
            this.dgvGoodList.CurrentRow.Cells["ColumnGoodTitle"].Value = e.ChoosenModel.RuName;
        }

        private void btnDeleteGoods_Click(object sender, EventArgs e)
        {
            // Only the current cell is blanked; the row itself stays, so the grid keeps ten rows.
            if (dgvGoodList.CurrentRow  ==  null ||  dgvGoodList.CurrentCell == null)
            {
                 return;
            }
            dgvGoodList.CurrentCell.Value = string.Empty;
        }

        private void btnGoodsClear_Click(object sender, EventArgs e)
        {
            // Cells get empty strings rather than null, and InitSearch drops both kinds.
            foreach (DataGridViewRow row in dgvGoodList.Rows)
            {
                row.Cells[0].Value = string.Empty;
            }
        }
        
        private void dgvGoodList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Edits are cancelled only while the grid holds more than ten rows.
            if (dgvGoodList.Rows.Count > 10)
            {
                e.Cancel = true;
            }
        }
    }
}
