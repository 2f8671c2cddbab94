/*
 * Declares the OkcodTotal reference manager; unlike the Okcod manager it has no file update, only
 * clearing and lookup by code.
 */
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// менеджер справочника ОКПД
    /// </summary>
	public interface IOkcodTotalManager : IModelManager<OkcodTotal>
    {
        void ClearReference();

        OkcodTotal FindByCode(string code);
    }
}
