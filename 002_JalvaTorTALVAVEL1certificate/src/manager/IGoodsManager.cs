using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// менеджер справочника Номенклатура
    /// </summary>
	public interface IGoodsManager : IModelManager<Goods>
    {
        /// <summary>
        /// Loads the goods directory.
        /// </summary>
        void FillGoods();

        /// <summary>
        /// Empties the goods directory.
        /// </summary>
        void Clear();

        /// <summary>
        /// Проверяет на наличие.
        /// Возвращает true, если запись найдена
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        bool IsElementByTitleExists(string title);
    }
}
