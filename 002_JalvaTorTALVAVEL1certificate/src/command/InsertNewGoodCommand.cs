using JalvaTor.TALVAVEL1_certificate.action;

namespace JalvaTor.TALVAVEL1_certificate.command
{
    /// <summary>
    /// Добавляет товар в справочник. Execute всегда завершается исключением: AppAddNewReferenceElement
    /// ("reference_element_exists" или "reference_element_added") либо AppException при ошибке.
    /// </summary>
    public class InsertNewGoodCommand
    {
        private string title;

        public InsertNewGoodCommand(string title)
        {
            this.title = title;
        }

        public void Execute()
        {
            new GoodsListAction().InsertNew(title);
        }
    }
}
