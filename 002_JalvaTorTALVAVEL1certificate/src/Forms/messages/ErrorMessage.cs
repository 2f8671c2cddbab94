using System;
using System.Windows.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;

namespace JalvaTor.TALVAVEL1_certificate.Forms.messages
{
    /// <summary>
    /// Статический класс для отображения диалоговых окон с оишбками и предупреждениями
    /// </summary>
    public static class ErrorMessage
    {
        /// <summary>
        /// Отображение диалогового окна с оишбкой и логгирование
        /// </summary>
        /// <param name="title">Заголовок окна</param>
        /// <param name="content">Сообщение об ошибке</param>
        /// <param name="ex">Ошибка</param>
        public static void ShowAndLog(string title, string content, Exception ex)
        {
            // ShowDialog blocks until the window closes, so logging runs only after the user
            // dismisses it. If showing the dialog throws, nothing is logged.
            FrmErrorMessage error = new FrmErrorMessage(title, content, ex);
            //Отображение окна
            error.ShowDialog();
            //Логгирование ошибки
            error.LogError();
        }

        /// <summary>
        /// Отображение диалогового окна с оишбкой и логгирование
        /// </summary>
        /// <param name="content">Сообщение об ошибке</param>
        /// <param name="ex">Ошибка</param>
        public static void ShowAndLog(string content, Exception ex)
        {
            // Same order as above: the dialog is shown first, and the error is logged only after
            // the window is closed.
            FrmErrorMessage error = new FrmErrorMessage(content, ex);
            //Отображение окна
            error.ShowDialog();
            //Логгирование ошибки
            error.LogError();
        }

        /// <summary>
        /// Отображение диалогового окна с оишбкой и логгирование
        /// </summary>
        /// <param name="title">Заголовок окна</param>
        /// <param name="content">Сообщение об ошибке</param>
        public static void ShowAndLog(string title, string content)
        {
            // No exception is passed here, so LogError can only record the title and message.
            FrmErrorMessage error = new FrmErrorMessage(title, content);
            //Отображение окна
            error.ShowDialog();
            //Логгирование ошибки
            error.LogError();
        }

        /// <summary>
        /// Отображение диалогового окна с оишбкой
        /// </summary>
        /// <param name="title">Заголовок окна</param>
        /// <param name="content">Сообщение об ошибке</param>
        public static void Show(string title, string content)
        {
            // Unlike ShowAndLog, this shows the dialog and never logs.
            FrmErrorMessage error = new FrmErrorMessage(title, content);
            //Отображение окна
            error.ShowDialog();
        }

        /// <summary>
        /// Отображение диалогового окна с оишбкой
        /// </summary>
        /// <param name="content">Сообщение об ошибке</param>
        /// <param name="ex">Ошибка</param>
        public static void Show(string content, Exception ex)
        {
            FrmErrorMessage error = new FrmErrorMessage(content, ex);
            //Отображение окна
            error.ShowDialog();
        }

        /// <summary>
        /// Modal window for an invalid certificate. The id and the owning FrmCertificates form are
        /// handed to the window, and nothing is returned to the caller.
        /// </summary>
        public static void ShowCertificateInvalid(string title, string content, int id, FrmCertificates frmCertificates)
        {
            FrmMessageCertificateInvalid error = new FrmMessageCertificateInvalid(title, content, id, frmCertificates);
            //Отображение окна
            error.ShowDialog();
        }

        /// <summary>
        /// Отображение диалогового окна с предупреждением и возвратом<br></br>
        /// значения диалога
        /// </summary>
        /// <param name="content">Сообщение о предупреждении</param>
        /// <returns><see cref="DialogResult"/></returns>
        public static DialogResult ShowWarning(string content)
        {
            // Both ShowWarning overloads pass the same "message_warning" title. The caller decides
            // what to do from the returned DialogResult.
            FrmWarningMessage warning = new FrmWarningMessage("message_warning", content);
            // Отображние диалогового окна
            DialogResult result = warning.ShowDialog();
            // Вернуть значение диалога
            return result;
        }

        /// <summary>
		/// Отображение диалогового окна с предупреждением и возвратом<br></br>
		/// значения диалога
		/// </summary>
		/// <param name="content">Сообщение о предупреждении</param>
		/// <returns><see cref="DialogResult"/></returns>
		public static DialogResult ShowWarning(string content, string btnText)
        {
            FrmWarningMessage warning = new FrmWarningMessage("message_warning", content);
            // The button text must be set before ShowDialog, or it would not be in place when the
            // window appears.
            warning.SetBtnText(btnText);
            // Отображние диалогового окна
            DialogResult result = warning.ShowDialog();
            // Вернуть значение диалога
            return result;
        }

        /// <summary>
        /// Unlike ShowWarning, the button text goes through the constructor. The result is returned
        /// so the caller can branch on it.
        /// </summary>
        public static DialogResult ShowSyncWarning(string content, string btnText)
        {
            FrmWarningSync warning = new FrmWarningSync("message_warning", content, btnText);
            return warning.ShowDialog();
        }
    }
}
