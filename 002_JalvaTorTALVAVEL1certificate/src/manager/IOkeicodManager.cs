using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// менеджер справочника ОК 015
    /// </summary>
	public interface IOkeicodManager : IModelManager<Okeicod>
    {
        /// <summary>
        /// Refreshes this directory for the arm from the received reference file.
        /// </summary>
        void UpdateReference(Arm arm, Framework.events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e);

        /// <summary>
        /// Empties the directory before reload.
        /// </summary>
        void ClearReference();

        /// <summary>
        /// Возвращает запись по ее полю оп_код_окей
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Okeicod FindByCode(string code);

        /// <summary>
        /// Возвращает запись по ее символу
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        Okeicod FindByLocaleSymbol(string symbol);
    }
}
