/*
 * Builds one XML text for a package of certificates from a single arm. The root element carries
 * program, version and arm-number attributes, followed by the arm's serialized info and a
 * certificates list of rows. Each Certificate, and the ArmInfo, goes through XmlSerializer into a
 * temporary document and is imported into the package. The dates that Certificate hides from XML
 * are then added to each row as attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using JalvaTor.Framework.model;
using JalvaTor.TALVAVEL1_certificate.models;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.TALVAVEL1_certificate.util.xml
{
    /// <summary>
    /// Пакет сертификатов в XML - то, что читает XmlParser.ParseCertificatePackage (схема certificatePackage.xsd):
    /// &lt;certificatePackage program programVersion programFullVersion belmevelNr armNr dateOfCreate&gt;
    ///   &lt;arm lastKnownChange …/&gt; (PojoClasses.ArmInfo)
    ///   &lt;certificates&gt;&lt;row … created modified issued declaration validTill contractSigned&gt;&lt;CERTIFICATE_ITEM …/&gt;…&lt;/row&gt;…&lt;/certificates&gt;
    /// &lt;/certificatePackage&gt;
    /// Даты - yyyy-MM-ddTHH:mm:ss.
    /// </summary>
    public static class XmlBuilder
    {
        public static string BuildCertificatePackage(Arm arm, IList<Certificate> certificates)
        {
            // arm and its ArmIcod must both be set, because their IcodInfo numbers fill the root
            // attributes.
            IcodInfo icodInfo = arm.ArmIcod.IcodInfo;
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("certificatePackage");
            doc.AppendChild(root);
            root.SetAttribute("program", Program.GetApplicationName());
            root.SetAttribute("programVersion", Program.GetArmVersion());
            root.SetAttribute("programFullVersion", Assembly.GetExecutingAssembly().GetName().Version.ToString());
            root.SetAttribute("belmevelNr", icodInfo.belmevelNr.ToString());
            root.SetAttribute("armNr", icodInfo.armNr.ToString());
            root.SetAttribute("dateOfCreate", FormatDate(DateTime.Now));
            root.AppendChild(ToElement(doc, new XmlSerializer(typeof(PojoClasses.ArmInfo)), new PojoClasses.ArmInfo(arm)));

            XmlElement list = doc.CreateElement("certificates");
            root.AppendChild(list);
            // This serializer is built once and reused for every certificate in the loop.
            XmlSerializer serializer = new XmlSerializer(typeof(Certificate));
            foreach (Certificate certificate in certificates)
            {
                XmlElement row = ToElement(doc, serializer, certificate);
                // Certificate marks its dates XmlIgnore, so they are written here: Issued and
                // Declaration always appear, and the nullable dates only when they have a value.
                row.SetAttribute("created", FormatDate(certificate.Created));
                if (certificate.Modified.HasValue)
                {
                    row.SetAttribute("modified", FormatDate(certificate.Modified.Value));
                }
                row.SetAttribute("issued", FormatDate(certificate.Issued));
                row.SetAttribute("declaration", FormatDate(certificate.Declaration));
                if (certificate.ValidTill.HasValue)
                {
                    row.SetAttribute("validTill", FormatDate(certificate.ValidTill.Value));
                }
                if (certificate.ContractSigned.HasValue)
                {
                    row.SetAttribute("contractSigned", FormatDate(certificate.ContractSigned.Value));
                }
                list.AppendChild(row);
            }
            // The document has no XML declaration node, so the returned text starts at the root
            // element.
            return doc.OuterXml;
        }

        private static string FormatDate(DateTime date)
        {
            // The sortable "s" pattern gives yyyy-MM-ddTHH:mm:ss with no offset, whatever the
            // culture.
            return date.ToString("s");
        }

        private static XmlElement ToElement(XmlDocument doc, XmlSerializer serializer, object value)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from adding
            // xmlns:xsi and xmlns:xsd to each element.
            namespaces.Add(string.Empty, string.Empty);
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, value, namespaces);
            XmlDocument part = new XmlDocument();
            part.LoadXml(writer.ToString());
            // A node from another XmlDocument cannot be appended directly, so ImportNode makes a
            // deep copy that belongs to doc.
            return (XmlElement)doc.ImportNode(part.DocumentElement, true);
        }
    }
}
