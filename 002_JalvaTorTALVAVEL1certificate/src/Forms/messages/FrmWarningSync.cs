using System.Windows.Forms;

namespace JalvaTor.TALVAVEL1_certificate.Forms.messages
{
    /// <summary>
    /// Предупреждение перед синхронизацией или обновлением: основная кнопка (с заданным текстом)
    /// возвращает DialogResult.OK, Отмена - DialogResult.Cancel.
    /// </summary>
    public partial class FrmWarningSync : Form
    {
        public FrmWarningSync(string title, string content, string btnText)
        {
            InitializeComponent();
            Text = FrmErrorMessage.Translate(title);
            tbContent.Text = FrmErrorMessage.ToLines(FrmErrorMessage.Translate(content));
            btnOk.Text = FrmErrorMessage.Translate(btnText);
        }
    }
}
