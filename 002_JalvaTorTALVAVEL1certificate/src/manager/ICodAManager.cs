using System.Collections.Generic;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// менеджер справочника АБ
    /// </summary>
	public interface ICodAManager : IModelManager<Acod>
    {
        #region Синхронизация

        /// <summary>
        /// Добавляет список записей в справочник без проверки на дубляж.
        /// </summary>
        /// <param name="list"></param>
        void InsertNewData(IList<Acod> list);

        /// <summary>
        /// Возвращает код по типу элемента
        /// </summary>
        /// <param name="title"></param>
        /// <param name="caseField"></param>
        /// <returns></returns>
        string GetCodeByTitle(string title, string caseField);

        /// <summary>
        /// Возвращает записи по типу по маске
        /// </summary>
        /// <param name="title"></param>
        /// <param name="caseField"></param>
        /// <returns></returns>
        IList<Acod> GetAcodByTitleMask(string title, string caseField);

        /// <summary>
        /// Возвращает запись по коду
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Acod GetAcodByCode(string code);

        /// <summary>
        /// Refreshes this directory for the arm from a received reference file.
        /// </summary>
        void UpdateReference(Arm arm, Framework.events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e);

        /// <summary>
        /// Empties the directory, for example before a full reload.
        /// </summary>
        void ClearReference();

        #endregion
    }
}
