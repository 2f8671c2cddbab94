using JalvaTor.TALVAVEL1_certificate.action;

namespace JalvaTor.TALVAVEL1_certificate.command
{
    /// <summary>
    /// Добавляет контрагента (отправителя или получателя) в справочник. Execute всегда завершается
    /// исключением: AppAddNewReferenceElement ("reference_element_exists" или "reference_element_added")
    /// либо AppException при ошибке.
    /// </summary>
    public class InsertNewContragentCommand
    {
        private string title;
        private uint type;

        public InsertNewContragentCommand(string title, uint type)
        {
            this.title = title;
            this.type = type;
        }

        public void Execute()
        {
            new ContragentListAction().InsertNew(title, type);
        }
    }
}
