/*
 * Enumerates the certificate formats. Each member carries a one-character code through a custom
 * attribute, and most members also carry a Russian display text through DescriptionAttribute. The
 * descriptions name a product group and say whether the certificate is one-off or valid for up to
 * one year. The per-format validation methods of the certificate manager follow these members.
 */
using System.ComponentModel;

namespace JalvaTor.TALVAVEL1_certificate.util
{
    /// <summary>
    /// Формат сертификата
    /// </summary>
    public enum CertificateFormat
    {
        /// <summary>
        /// No explicit values are set, so Format1 has underlying value 0 and code "0"; through
        /// Format10 (value 9, code "9") the code is the underlying number written as a digit.
        /// </summary>
        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("0")]
        [Description("Медицинские изделия (старый)")]
        Format1,

        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("1")]
        [Description("Продукция машиностроения (разовый)")]
        Format2,

        /// <summary>
        /// Format3 and the other up-to-one-year formats 4, 9 and 13 each have their own save and
        /// preissue validation in ICertificateManager.
        /// </summary>
        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("2")]
        [Description("Медицинские изделия (сроком действия до 1 года)")]
        Format3,

        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("3")]
        [Description("Лекарственные препараты (сроком действия до 1 года)")]
        Format4,

        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("4")]
        [Description("Прочие (разовый)")]
        Format5,

        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("5")]
        [Description("Медицинские изделия (разовый)")]
        Format6,

        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("6")]
        [Description("Лекарственные препараты (разовый)")]
        Format7,

        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("7")]
        [Description("Радиоэлектронная продукция(разовый)")]
        Format8,

        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("8")]
        [Description("Радиоэлектронная продукция (сроком действия до 1 года)")]
        Format9,

        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("9")]
        [Description("Промышленная продукция (разовый)")]
        Format10,

        /// <summary>
        /// After "9" the codes continue with letters: Format11 has value 10 and code "A", Format12
        /// value 11 and code "B", Format13 value 12 and code "C".
        /// </summary>
        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("A")]
        Format11,

        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("B")]
        [Description("Мебель (разовый)")]
        Format12,

        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("C")]
        [Description("Мебель (срок действия до 1 года)")]
        Format13,

        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("D")]
        [Description("Медицинские изделия (ПП 1875, срок действия до 1 года)")]
        Format14,

        [JalvaTor.TALVAVEL1_certificate.util.attribute.CertificateFormat("D")]
        [Description("Медицинские изделия (ПП 1875, разовый)")]
        Format15,
    }
}
