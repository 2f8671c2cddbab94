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
	public interface ICodFManager : IModelManager<Fcod>
    {
        #region Синхронизация

        /// <summary>
        /// Добавляет список записей в справочник без проверки на дубляж.
        /// </summary>
        /// <param name="list"></param>
        void InsertNewData(IList<Fcod> list);

        /// <summary>
        /// Refreshes the directory for the arm from the received reference file.
        /// </summary>
        void UpdateReference(Arm arm, Framework.events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e);

        /// <summary>
        /// Empties the directory.
        /// </summary>
        void ClearReference();

        /// <summary>
        /// Проверяет записи по типу наличие
        /// Возвращает true, если запись найдена
        /// </summary>
        /// <param name="title"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        bool IsElementByTitleExists(string title, uint type);

        #endregion
    }
}
