/*
 * Extends the generic model manager for CertificateSearch with a lookup by id that runs in an
 * NHibernate session the caller passes in.
 */
using NHibernate;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// менеджер сертификатов поиска</summary>
	public interface ICertificateSearchManager : IModelManager<CertificateSearch>
    {
        CertificateSearch FindModelByIdInSession(ISession session, object id);
    }
}
