using System.Collections.Generic;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// менеджер справочника WMI
    /// </summary>
	public interface IWmiManager : IModelManager<Wmicod>
    {
        #region Синхронизация

        /// <summary>
        /// Добавляет список записей в справочник без проверки на дубляж.
        /// </summary>
        /// <param name="list"></param>
        void InsertNewData(IList<Wmicod> list);

        /// <summary>
        /// Refreshes the WMI directory for the arm from the received reference file.
        /// </summary>
        void UpdateReference(Framework.model.Arm arm, Framework.events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e);

        /// <summary>
        /// Empties the WMI directory.
        /// </summary>
        void ClearReference();

        #endregion
    }
}
