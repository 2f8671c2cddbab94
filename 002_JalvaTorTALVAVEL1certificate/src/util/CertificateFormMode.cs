namespace JalvaTor.TALVAVEL1_certificate.util
{
    /// <summary>
    /// Режимы редактора сертификата (FrmEditor) и режим выбора справочников. Константы uint, а не
    /// enum: FrmEditor сравнивает с ними uint и пишет их в case. Поля, сравниваемые с DUPLICATE, редактируются
    /// в режимах меньше 3, с PREISSUEDSEARCH — меньше 4.
    /// </summary>
    public static class CertificateFormMode
    {
        public const uint NEW = 0;
        public const uint EDIT = 1;
        public const uint DUPLICATE = 3;
        public const uint PREISSUEDSEARCH = 4;
        /// <summary>
        /// Режим выбора формы справочника.
        /// </summary>
        public const uint CHOOSE = 1;
    }
}
