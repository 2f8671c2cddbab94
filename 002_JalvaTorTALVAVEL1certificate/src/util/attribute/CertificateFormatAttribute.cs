/*
 * Attaches a certificate-format code string to a field and keeps it unchanged in the public
 * certificateFormat field.
 */
using System;

namespace JalvaTor.TALVAVEL1_certificate.util.attribute
{
    /// <summary>
    /// Однобуквенный код формата сертификата.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CertificateFormatAttribute : Attribute
    {
        public string certificateFormat;

        public CertificateFormatAttribute(string code)
        {
            certificateFormat = code;
        }
    }
}
