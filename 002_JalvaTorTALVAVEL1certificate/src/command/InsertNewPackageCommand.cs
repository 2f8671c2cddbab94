using JalvaTor.TALVAVEL1_certificate.action;

namespace JalvaTor.TALVAVEL1_certificate.command
{
    /// <summary>
    /// Добавляет вид упаковки в справочник. Execute всегда завершается исключением:
    /// AppAddNewReferenceElement ("reference_element_exists" или "reference_element_added") либо
    /// AppException при ошибке.
    /// </summary>
    public class InsertNewPackageCommand
    {
        private string title;

        public InsertNewPackageCommand(string title)
        {
            this.title = title;
        }

        public void Execute()
        {
            new CodEListAction().InsertNew(title);
        }
    }
}
