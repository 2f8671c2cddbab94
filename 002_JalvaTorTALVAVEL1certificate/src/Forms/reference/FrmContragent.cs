/*
 * Edit dialog for one Contragent whose Title is bound to the first text box. OK writes that text
 * into the model, then saves it through a ContragentListAction, updating when Id is above zero and
 * creating otherwise. Both OK and Cancel raise UpdateList before closing, so a subscriber is told
 * whenever the dialog ends through one of its buttons.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Resources;
using System.Threading;

using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    public partial class FrmContragent : Form
    {
        /// <summary>
        /// The instance being edited; the binding writes straight into it, so the caller's object
        /// holds the edit.
        /// </summary>
        private Contragent currentModel = null;
        public ContragentListAction currentAction;
        private ResourceManager localRm;

        public delegate void UpdateListEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raises UpdateList only if a handler is attached.
        /// </summary>
        public virtual void OnUpdateList()
        {
            if (UpdateList != null)
            {
                UpdateList(this, new EventArgs());
            }
        }

        public event UpdateListEventHandler UpdateList;

        #region Constructors and methods

        //Конструктор, принимающий в качестве параметра Заказчика
        private FrmContragent(Contragent contragent)
        {
            this.SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();

            this.currentModel = contragent;
            this.currentAction = new ContragentListAction();
        }

        public FrmContragent(Contragent contragent, uint type)
            : this(contragent)
        {
            // A new row takes the type of the list it is added to.
            if (contragent != null && contragent.Id <= 0)
                contragent.Type = type;
            this.InitForm();
        }

        private void SetCultureInfo(string culture)
        {
            CultureInfo ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
                               

        private void InitForm()
        {
            // Created before the null check so the message texts in btnOk_Click have a resource
            // source.
            this.localRm = new ResourceManager(typeof(FrmContragent));

            if (this.currentModel == null)
                return;
            
            this.bsContragent.DataSource = this.currentModel;

            // Two-way link from the box's Text to Title; btnOk_Click writes it back through
            // DataBindings[0], the only binding added.
            this.tbInfo1.DataBindings.Add(new Binding("Text", this.bsContragent, "Title"));
        }

        #endregion

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Title is required; text made only of whitespace counts as empty.
            if (String.IsNullOrEmpty(this.tbInfo1.Text.Trim()))
            {
                MessageBox.Show(localRm.GetString("warning.contragentinfo.isempty"), localRm.GetString("message.warning"), MessageBoxButtons.OK);
                return;
            }

            // List change notices are held off while the box writes back to the model, then
            // turned on again.
            this.bsContragent.RaiseListChangedEvents = false;
            // Pushes the current text into Title now, so the model saved below holds what is on
            // screen.
            this.tbInfo1.DataBindings[0].WriteValue();

            this.bsContragent.RaiseListChangedEvents = true;

            this.currentAction.setModel(this.currentModel);
            // Id above zero means a stored record; zero or below, as the constructor checks for
            // new rows, means a new one.
            if (this.currentModel.Id > 0)
            {   
                this.currentAction.updateModel();            
            }
            else
            {
                this.currentAction.createModel();
            }

            this.OnUpdateList();
       
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Raised on cancel too, so a listener refreshes whether or not anything was saved.
            this.OnUpdateList();
       
            this.Close();
        }

    }
}
