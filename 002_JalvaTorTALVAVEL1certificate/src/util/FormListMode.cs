namespace JalvaTor.TALVAVEL1_certificate.util
{
    /// <summary>
    /// Режимы форм-списков справочников, открываемых из редактора.
    /// </summary>
    public static class FormListMode
    {
        /// <summary>
        /// FrmChooseFcod: служебные отметки (тип 2), как в FrmSearch.
        /// </summary>
        public const uint CHOOSE_FCOD_LIST = 2;
        /// <summary>
        /// FrmAcod: выбор страны, показывает Titlep.
        /// </summary>
        public const uint CHOOSE_ACOD_LIST = 3;
    }
}
