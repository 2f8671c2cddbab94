/*
 * Serves CertificateSearch records through one shared manager instance, and loads a record by id
 * in a session the caller supplies.
 */
using JalvaTor.Framework.manager;
using System;
using JalvaTor.TALVAVEL1_certificate.models;
using NHibernate;
namespace JalvaTor.TALVAVEL1_certificate.manager
{
    public class CertificateSearchManager : OrmModelManager<CertificateSearch>, ICertificateSearchManager
    {
        public static CertificateSearchManager Instance
        {
            get { return Nested.CertificateSearchManager; }
        }

        public override Type getModelClass()
        {
            return typeof(CertificateSearch);
        }

        public CertificateSearch FindModelByIdInSession(ISession session, object id)
        {
            // The id is converted to the Id property's type before lookup, so a string "42"
            // becomes 42 when Id is an int; input that can't be converted makes Convert.ChangeType
            // throw.
            object key = Convert.ChangeType(id, typeof(CertificateSearch).GetProperty("Id").PropertyType);
            return session.Get<CertificateSearch>(key);
        }

        private class Nested
        {
            /// <summary>
            /// Created once by the runtime's type initializer.
            /// </summary>
            internal static readonly CertificateSearchManager CertificateSearchManager = new CertificateSearchManager();
        }
    }
}
