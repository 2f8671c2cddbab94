using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalvaTor.TALVAVEL1_certificate.Forms.messages
{
    /// <summary>
    /// Окно ожидания на время длительной операции. Показывается модально в потоке BackgroundWorker
    /// и закрывается само, как только у него выставлен CancellationPending (в том числе ещё до показа)
    /// или работа завершена.
    /// </summary>
    public partial class FrmProgress : Form
    {
        private readonly BackgroundWorker worker;

        public FrmProgress(BackgroundWorker worker, string resKey)
        {
            InitializeComponent();
            this.worker = worker;
            lbMessage.Text = FrmErrorMessage.Translate(resKey);
        }

        /// <summary>
        /// Режим (окно синхронизации передаёт 1) выглядит так же, как обычный.
        /// </summary>
        public FrmProgress(BackgroundWorker worker, string resKey, int mode)
            : this(worker, resKey)
        {
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (worker.CancellationPending || !worker.IsBusy)
            {
                timer.Stop();
                Close();
            }
        }
    }
}
