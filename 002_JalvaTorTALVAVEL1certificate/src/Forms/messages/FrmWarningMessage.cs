using System.Windows.Forms;

namespace JalvaTor.TALVAVEL1_certificate.Forms.messages
{
    /// <summary>
    /// Окно с предупреждением: OK (текст кнопки можно заменить) или Отмена.
    /// Заголовок и текст - ключи глобальных ресурсов или готовый текст.
    /// </summary>
    public partial class FrmWarningMessage : Form
    {
        public FrmWarningMessage(string title, string content)
        {
            InitializeComponent();
            Text = FrmErrorMessage.Translate(title);
            tbContent.Text = FrmErrorMessage.ToLines(FrmErrorMessage.Translate(content));
        }

        public void SetBtnText(string text)
        {
            btnOk.Text = FrmErrorMessage.Translate(text);
        }
    }
}
