using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.Forms.WysiwygEditor
{
    /// <summary>
    /// Следующая страница (дополнительный лист): как первая, но без графы 12 - шапка таблицы
    /// товаров (графы 6-11) и строки товаров на весь лист.
    /// </summary>
    public class Page2 : Page1
    {
        public Page2(uint formMode, Certificate certificate, int pageNr, FrmWysiwygEditor owner)
            : base(formMode, certificate, pageNr, owner, false)
        {
        }
    }
}
