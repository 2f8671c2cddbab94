namespace JalvaTor.TALVAVEL1_certificate.Forms.messages
{
    /// <summary>
    /// Предупреждение перед синхронизацией или обновлением: основная кнопка (с заданным текстом)
    /// возвращает DialogResult.OK, Отмена - DialogResult.Cancel.
    /// </summary>
    public class FrmWarningSync : FrmWarningMessage
    {
        public FrmWarningSync(string title, string content, string btnText)
            : base(title, content)
        {
            SetBtnText(btnText);
        }
    }
}
