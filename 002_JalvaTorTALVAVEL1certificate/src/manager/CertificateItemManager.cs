/*
 * Binds the generic ORM manager to CertificateItem through getModelClass and exposes one shared
 * instance.
 */
using System;
using JalvaTor.Framework.manager;
using JalvaTor.TALVAVEL1_certificate.models;

namespace JalvaTor.TALVAVEL1_certificate.manager
{
    /// <summary>
    /// Товарные позиции сертификатов.
    /// </summary>
    public class CertificateItemManager : OrmModelManager<CertificateItem>
    {
        /// <summary>
        /// Created once when the type is initialised; Instance always returns this object.
        /// </summary>
        private static readonly CertificateItemManager instance = new CertificateItemManager();

        public static CertificateItemManager Instance
        {
            get { return instance; }
        }

        public override Type getModelClass()
        {
            return typeof(CertificateItem);
        }
    }
}
