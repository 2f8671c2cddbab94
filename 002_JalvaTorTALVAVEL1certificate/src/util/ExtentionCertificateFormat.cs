/*
 * Helpers over CertificateFormat enum values. They use reflection to read a format string or a
 * description from attributes on the enum member, map an integer back to a member, and test
 * whether a value belongs to one of two fixed sets of members. Both attribute lookups fall back to
 * the member's name when the attribute is absent.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using JalvaTor.TALVAVEL1_certificate.util.attribute;

namespace JalvaTor.TALVAVEL1_certificate.util
{
    public static class ExtentionCertificateFormat
    {
        public static string GetCertificateFormat(this Enum currentEnum)
        {
            string output;
            // The member's field is looked up by its name, because the attributes are attached to
            // that field.
            FieldInfo fi = currentEnum.GetType().GetField(currentEnum.ToString());
            CertificateFormatAttribute attribute = (CertificateFormatAttribute)Attribute.GetCustomAttribute(fi, typeof(CertificateFormatAttribute));
            if (attribute != null)
            {
                output = attribute.certificateFormat;
            }
            else
            {
                output = currentEnum.ToString();
            }
            return output;
        }

        /// <summary>
        /// Scans every defined member in turn. An integer that matches none returns Format1: for
        /// example, if no member has the value 999, GetFormatByValue(999) returns Format1.
        /// </summary>
        public static CertificateFormat GetFormatByValue(int value)
        {
            foreach (CertificateFormat td in Enum.GetValues(typeof(CertificateFormat)))
            {
                if ((int)td == value)
                {
                    return td;
                }
            }
            return CertificateFormat.Format1;
        }

        public static string GetDescription(int value)
        {
            // An unknown integer is first mapped to Format1, so it returns Format1's description
            // rather than failing.
            CertificateFormat td = GetFormatByValue(value);
            string description = string.Empty;
            FieldInfo field  = td.GetType().GetField(td.ToString());
            DescriptionAttribute attributes = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            if (attributes != null )
            {
                description = attributes.Description;
            }
            else
            {
                description = td.ToString();
            }
            return description;
        }

        public static Boolean IsFormatForProducer(this Enum currentEnum)
        {
           // Enum.Equals is true only for a boxed CertificateFormat with the same value, so a
           // value of any other enum type gives false.
           return currentEnum.Equals(CertificateFormat.Format3)
                || currentEnum.Equals(CertificateFormat.Format4)
                || currentEnum.Equals(CertificateFormat.Format9)
                || currentEnum.Equals(CertificateFormat.Format13)
                || currentEnum.Equals(CertificateFormat.Format14);
        }

        public static Boolean IsValidFormat(this Enum currentEnum)
        {
            return !currentEnum.Equals(CertificateFormat.Format1)
                && !currentEnum.Equals(CertificateFormat.Format2)
                && !currentEnum.Equals(CertificateFormat.Format8)
                && !currentEnum.Equals(CertificateFormat.Format9)
                && !currentEnum.Equals(CertificateFormat.Format12)
                && !currentEnum.Equals(CertificateFormat.Format13);
        }
    }
}
