using System;
using System.Windows.Forms;
using JalvaTor.Framework.service;
using log4net;

namespace JalvaTor.TALVAVEL1_certificate.Forms.messages
{
    /// <summary>
    /// Окно с сообщением об ошибке. Заголовок и текст - ключи глобальных ресурсов или готовый текст.
    /// </summary>
    public partial class FrmErrorMessage : Form
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FrmErrorMessage));

        private readonly Exception exception;

        public FrmErrorMessage(string title, string content, Exception ex)
        {
            InitializeComponent();
            exception = ex;
            Text = Translate(title);
            string text = Translate(content);
            // Текст исключения добавляется, если он говорит что-то сверх основного сообщения
            if (ex != null && Translate(ex.Message) != text)
            {
                text += "\n\n" + Translate(ex.Message);
            }
            tbContent.Text = ToLines(text);
        }

        public FrmErrorMessage(string content, Exception ex)
            : this("message_error", content, ex)
        {
        }

        public FrmErrorMessage(string title, string content)
            : this(title, content, null)
        {
        }

        /// <summary>
        /// Запись показанного сообщения и исключения (если есть) в журнал.
        /// </summary>
        public void LogError()
        {
            log.Error(Text + ": " + tbContent.Text, exception);
        }

        /// <summary>
        /// Переводы строк в тексте сообщения - в виде, который понимает многострочное поле.
        /// </summary>
        internal static string ToLines(string text)
        {
            return text == null ? null : text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        /// <summary>
        /// Перевод ключа через глобальные ресурсы; текст, не являющийся ключом, возвращается как есть.
        /// </summary>
        internal static string Translate(string text)
        {
            IGlobalResourceManager rm = GlobalContextService.GetGlobalResourseManager();
            return rm == null ? text : rm.GetString(text);
        }
    }
}
