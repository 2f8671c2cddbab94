using System.Collections.Generic;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// менеджер справочников ТАМОЖНЯ
    /// </summary>
	public interface ICodEManager : IModelManager<Ecod>
    {
        #region Синхронизация

        /// <summary>
        /// Добавляет список записей в справочник без проверки на дубляж.
        /// </summary>
        /// <param name="list"></param>
        void InsertNewData(IList<Ecod> list);

        /// <summary>
        /// Same reference file update contract as the other code directories.
        /// </summary>
        void UpdateReference(Arm arm, Framework.events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e);

        /// <summary>
        /// Empties the directory.
        /// </summary>
        void ClearReference();

        /// <summary>
        /// Проверяет записи по типу наличие<br />
        /// Возвращает true, если запись найдена
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        bool IsElementByTitleExists(string title);
        
        #endregion
    }
}
