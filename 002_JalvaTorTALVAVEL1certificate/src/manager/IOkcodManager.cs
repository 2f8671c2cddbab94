/*
 * Declares the Okcod reference manager, which updates entries from a reference file received
 * during sync, clears them, and finds one by code.
 */
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.Framework.model;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// менеджер справочника ОК 005
    /// </summary>
	public interface IOkcodManager : IModelManager<Okcod>
    {
        void UpdateReference(Arm arm, Framework.events.InternetSyncEventArgs.ReferenceFileRecieveEventArgs e);

        void ClearReference();

        Okcod FindByCode(string code);

    }
}
