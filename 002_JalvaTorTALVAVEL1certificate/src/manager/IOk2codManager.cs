/*
 * Declares the manager for Ok2cod reference records: it refreshes them from a reference file
 * received during sync for an Arm, clears them, and finds one by code.
 */
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// менеджер справочника ОК 017
    /// </summary>
	public interface IOk2codManager : IModelManager<Ok2cod>
    {
        void UpdateReference(Arm arm, Framework.events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e);

        void ClearReference();

        Ok2cod FindByCode(string code);
    }
}
