using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// менеджер справочников ТАМОЖНЯ
    /// </summary>
	public interface IContragentManager : IModelManager<Contragent>
    {
        /// <summary>
        /// The type argument must use the same numbering as in IsElementByTitleExists.
        /// </summary>
        Contragent InsertNew(string value, uint type);

        /// <summary>
        /// Loads the counterparty list.
        /// </summary>
        void FillContragentList();

        /// <summary>
        /// Empties the counterparty store.
        /// </summary>
        void Clear();

        /// <summary>
        /// Проверяет записи по типу наличие
        /// Возвращает true, если запись найдена
        /// </summary>
        /// <param name="title"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        bool IsElementByTitleExists(string title, uint type);
    }
}
