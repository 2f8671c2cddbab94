/*
 * Base for forms that report a chosen MODEL value, and a request to refresh a list, through two
 * events. Subclasses call OnChooseModel or OnUpdateList to raise them, and subscribers receive the
 * model wrapped in ChooseEventArgs<MODEL>. The constructor creates the component container, which
 * Dispose releases later.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using JalvaTor.TALVAVEL1_certificate.Forms.events;

namespace JalvaTor.TALVAVEL1_certificate.Forms.abstractForm
{
    [TypeDescriptionProvider(typeof(Form))]
    public abstract class AbstractModelForm<MODEL> : AbstractForm
    {
        public delegate void ChooseModelEventHandler(Object sender, ChooseEventArgs<MODEL> e);
        public event ChooseModelEventHandler ChooseModel;
        public delegate void UpdateListEventHandler(Object sender, EventArgs e);
        public event UpdateListEventHandler UpdateList;

        private IContainer components;

        public AbstractModelForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Вызов события выбора
        /// </summary>
        /// <param name="model">Модель, которую выбрали в списке</param>
        public virtual void OnChooseModel(MODEL model)
        {
            // With no subscribers the event field is null, so the call is skipped instead of
            // throwing.
            if (ChooseModel != null)
            {
                ChooseModel(this, new ChooseEventArgs<MODEL>(model));
            }
        }

        /// <summary>
        /// Вызов события обновления списка
        /// </summary>
        public virtual void OnUpdateList()
        {
            // Same null guard as OnChooseModel; subscribers get an empty EventArgs because the
            // event carries no data.
            if (UpdateList != null)
            {
                UpdateList(this, new EventArgs());
            }
        }

        /// <summary>
        /// Left empty, so this base adds no setup of its own to InitForm.
        /// </summary>
        protected override void InitForm()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and is released only on explicit
            // disposal, before the base form disposes itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "AbstractFormModel";
        }
    }
}
