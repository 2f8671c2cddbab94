/*
 * Turns XML exports into model objects: reference-code lists and certificates. The code-list
 * parsers share one shape: the framework's PreParse step produces a document, then each ROW
 * element under a ROWDATA element becomes one object filled from its attributes. The certificate
 * parsers load the XML themselves and validate it against an XSD fetched through XsdSchemaManager.
 * They then deserialize row elements with XmlSerializer and overwrite the date fields from the
 * row's attributes. Failures in the certificate path surface as AppParseException keyed by a
 * message code, while the code-list path returns null for an unusable document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.xml;
using JalvaTor.TALVAVEL1_certificate.models;
using FrameworkXmlParser = JalvaTor.Framework.util.xml.XmlParser;

namespace JalvaTor.TALVAVEL1_certificate.util.xml {
	/// <summary>
	/// Init must run before GetInstance, which casts the inherited shared Instance and so returns
	/// null until then.
	/// </summary>
	public class XmlParser : AbstractXmlParser {

		public static void Init() {
			Instance = new XmlParser();
		}

		protected static XmlParser GetInstance() {
			return (XmlParser)Instance;
		}

		/// <summary>
		/// Supplies the XmlParserImpl singleton as this parser's IXmlParser.
		/// </summary>
		public override IXmlParser GetXmlParser() {
			return XmlParserImpl.GetInstance();
		}

        #region fcod
        /// <summary>
        /// The schema name goes to PreParse together with the content; a null document from it
        /// yields null, not an empty list.
        /// </summary>
        public static IList<Fcod> ParseFcod(string content, string schema) {
            XmlDocument doc = FrameworkXmlParser.Instance.PreParse(content, schema);
            return GetFcod(doc);
        }
        private static IList<Fcod> GetFcod(XmlDocument doc) {
            if (doc == null) {
                return null;
            }
            XmlElement root = doc.DocumentElement;
            if (root == null) {
                return null;
            }
            // Selects ROW children of any ROWDATA element below the root; XPath names are
            // case-sensitive, so lowercase row elements are not matched.
            XmlNodeList rowList = root.SelectNodes("descendant::ROWDATA/ROW");
            if (rowList == null) {
                return null;
            }
            IList<Fcod> res = new List<Fcod>();
            foreach (XmlElement el in rowList) {
                Fcod code = new Fcod();
                try {
                    // A missing part attribute makes GetNamedItem return null and InnerText throw;
                    // that, like a non-numeric or negative value such as "-1", lands in the catch
                    // and sets Type 2.
                    code.Type = UInt32.Parse(el.Attributes.GetNamedItem("part").InnerText);
                } catch (Exception) {
                    code.Type = 2; // cod is wrong
                }
                // Code and en are required: a row lacking either throws NullReferenceException out
                // of the method and no list is returned.
                code.Code = el.Attributes.GetNamedItem("code").InnerText;
                code.Description = el.Attributes.GetNamedItem("en").InnerText;
                res.Add(code);
            }
            return res;
        }
        #endregion

        #region ecod
        public static IList<Ecod> ParseEcod(string content, string schema) {
            XmlDocument doc = FrameworkXmlParser.Instance.PreParse(content, schema);
            return GetEcod(doc);
        }
        private static IList<Ecod> GetEcod(XmlDocument doc) {
            if (doc == null) {
                return null;
            }
            XmlElement root = doc.DocumentElement;
            if (root == null) {
                return null;
            }
            XmlNodeList rowList = root.SelectNodes("descendant::ROWDATA/ROW");
            if (rowList == null) {
                return null;
            }
            IList<Ecod> res = new List<Ecod>();
            foreach (XmlElement el in rowList) {
                Ecod code = new Ecod();
                try {
                    // A missing, non-numeric or out-of-range code becomes 0; the ru attribute
                    // below has no such fallback and must be present.
                    code.Code = Int32.Parse(el.Attributes.GetNamedItem("code").InnerText);
                } catch (Exception) {
                    code.Code = 0; // cod is wrong
                }
                code.Title = el.Attributes.GetNamedItem("ru").InnerText;
                res.Add(code);
            }
            return res;
        }
        #endregion

        #region acod
        public static IList<Acod> ParseAcod(string content, string schema) {
            XmlDocument doc = FrameworkXmlParser.Instance.PreParse(content, schema);
            return GetAcod(doc);
        }
        private static IList<Acod> GetAcod(XmlDocument doc) {
            if (doc == null) {
                return null;
            }
            XmlElement root = doc.DocumentElement;
            if (root == null) {
                return null;
            }
            XmlNodeList rowList = root.SelectNodes("descendant::ROWDATA/ROW");
            if (rowList == null) {
                return null;
            }
            IList<Acod> res = new List<Acod>();
            foreach (XmlElement el in rowList) {
                Acod code = new Acod();
                // All four attributes are required; any absent one aborts the whole list with an
                // exception.
                code.Code = el.Attributes.GetNamedItem("alpha").InnerText;
                code.Titlei = el.Attributes.GetNamedItem("IP").InnerText;
                code.Titlep = el.Attributes.GetNamedItem("PP").InnerText;
                code.Titlev = el.Attributes.GetNamedItem("VP").InnerText;
                res.Add(code);
            }
            return res;
        }
        #endregion

        #region SimProject
        /// <summary>
        /// Returns the first row element below the root as a Certificate, or null when there is
        /// none; every failure before or during deserializing throws AppParseException.
        /// </summary>
        public static Certificate ParseSimProject(string content, string schema) {
            XmlDocument doc = FrameworkXmlParser.Instance.LoadXml(content);
            if (doc == null) {
                throw new AppParseException("error_readingXml_" + schema);
            }

            // The schema is looked up by file name; a missing entry stops parsing before any
            // validation takes place.
            IXsdSchemaManager manager = new XsdSchemaManager();
            XsdSchema remoteSchema = manager.GetXsdSchemaByFileName(schema);
            if (remoteSchema == null) {
                throw new AppParseException("error_loading_xsd_" + schema);
            }
            String remoteXsdContent = remoteSchema.DecryptedContent;
            // The parsed schema document serves only to check that the decrypted text loads as
            // XML; validation below works from the text itself.
            XmlDocument remoteSchemaContent = FrameworkXmlParser.Instance.LoadXml(remoteXsdContent);
            if (remoteSchemaContent == null) {
                throw new AppParseException("error_readingXml_" + schema);
            }
            XmlSchemaValidator validator = new XmlSchemaValidator();
            // Unlike the package path, a validation failure here is reported without the
            // validator's error detail.
            bool valid = validator.ValidXmlDoc(doc, String.Empty, remoteXsdContent);
            if (!valid) {
                throw new AppParseException("error_schema_validate_" + schema);
            }
            XmlElement root = doc.DocumentElement;
            if (root == null) {
                throw new AppParseException("error_parsing_simproject_cantfindroot");
            }
            // Only the first row descendant is read; any further rows are ignored.
            XmlNode rowNode = root.SelectSingleNode("descendant::row");
            if (rowNode == null) {
                return null;
            }
            Certificate result;
            try {
                // The row's outer XML is fed to the serializer on its own, so the Certificate XML
                // mapping must accept row as the root element.
                XmlSerializer deserializer = new XmlSerializer(typeof(Certificate));
                XmlElement element = (XmlElement)rowNode;
                XmlReader reader = XmlReader.Create(new StringReader(element.OuterXml));
                result = (Certificate)deserializer.Deserialize(reader);
                // The dates are set from attributes after deserializing, replacing whatever the
                // serializer produced; DateTime.Parse follows the current culture, so ambiguous
                // numeric forms depend on the machine's settings.
                result.Created = element.Attributes.GetNamedItem("created") == null
                    ? DateTime.MinValue
                    : DateTime.Parse(element.Attributes.GetNamedItem("created").InnerText);
                result.Modified = element.Attributes.GetNamedItem("modified") == null
                    ? DateTime.MinValue
                    : DateTime.Parse(element.Attributes.GetNamedItem("modified").InnerText);
                // A missing issued or declaration attribute falls back to the current time,
                // whereas created and modified fall back to DateTime.MinValue.
                result.Issued = element.Attributes.GetNamedItem("issued") == null
                    ? DateTime.Now
                    : DateTime.Parse(element.Attributes.GetNamedItem("issued").InnerText);
                result.Declaration = element.Attributes.GetNamedItem("declaration") == null
                    ? DateTime.Now
                    : DateTime.Parse(element.Attributes.GetNamedItem("declaration").InnerText);
            } catch (Exception e) {
                // Serializer, cast and date-parsing errors are all wrapped, with the original
                // exception as the inner cause.
                throw new AppParseException("error_parsing_simproject", e);
            }
            return result;
        }
        #endregion

        #region Certificate Package
        /// <summary>
        /// Opens the zip at filePath with the arm's key, reads every row as a Certificate and
        /// returns them with the package's lastKnownChange; a null arm or missing IcodInfo throws
        /// before any parsing.
        /// </summary>
        public static PojoClasses.CertificatePackage ParseCertificatePackage(string filePath, Arm arm, string schema) {
            PojoClasses.CertificatePackage pack = new PojoClasses.CertificatePackage();

            XmlDocument doc = FrameworkXmlParser.Instance.LoadXmlFromDecrypteZipFile(filePath, arm.ArmIcod.IcodInfo.armKey);
            if (doc == null) {
                throw new AppParseException("error_readingXml_" + schema);
            }

            IXsdSchemaManager manager = new XsdSchemaManager();
            XsdSchema remoteSchema = manager.GetXsdSchemaByFileName(schema);
            if (remoteSchema == null) {
                throw new AppParseException("error_loading_xsd_" + schema);
            }
            String remoteXsdContent = remoteSchema.DecryptedContent;
            XmlDocument remoteSchemaContent = FrameworkXmlParser.Instance.LoadXml(remoteXsdContent);
            if (remoteSchemaContent == null) {
                throw new AppParseException("error_readingXml_" + schema);
            }
            XmlSchemaValidator validator = new XmlSchemaValidator();
            bool valid = validator.ValidXmlDoc(doc, String.Empty, remoteXsdContent);
            if (!valid) {
                // Here the validator's ValidationError is passed along with the message code.
                throw new AppParseException("error_schema_validate_" + schema, validator.ValidationError);
            }
            XmlElement root = doc.DocumentElement;
            if (root == null) {
                throw new AppParseException("error_parsing_certificatePackage_cantfindroot");
            }
            // Only the first arm element anywhere below the root supplies lastKnownChange; with no
            // arm element the field keeps its default.
            XmlNode mainNode = root.SelectSingleNode("descendant::arm");
            if (mainNode != null) {
                try {
                    // A missing attribute makes InnerText throw NullReferenceException, caught
                    // below as 0; an empty value leaves the field untouched, and a non-numeric one
                    // such as "abc" aborts the parse.
                    string str = mainNode.Attributes.GetNamedItem("lastKnownChange").InnerText;
                    if (!string.IsNullOrEmpty(str)) {
                        pack.lastKnownChange = Int32.Parse(str);
                    }
                } catch (NullReferenceException) {
                    pack.lastKnownChange = 0;
                } catch (Exception e) {
                    throw new AppParseException("error_parsing_certificatePackage_cantfindattribute_lastknownchange", e);
                }
            }

            // Rows are gathered from the whole document, not only under the arm element; with no
            // row elements, pack comes back with only lastKnownChange set and no certificates
            // added.
            XmlNodeList nodeList = root.SelectNodes("descendant::row");
            if (nodeList == null) {
                return pack;
            }
            // One serializer is built and reused for every row.
            XmlSerializer deserializer = new XmlSerializer(typeof(Certificate));
            foreach (XmlElement element in nodeList) {
                try {
                    XmlReader reader = XmlReader.Create(new StringReader(element.OuterXml));
                    Certificate cert = (Certificate)deserializer.Deserialize(reader);
                    // Here all four dates default to DateTime.MinValue when absent, unlike
                    // ParseSimProject's current-time defaults for issued and declaration.
                    cert.Created = element.Attributes.GetNamedItem("created") == null
                        ? DateTime.MinValue
                        : DateTime.Parse(element.Attributes.GetNamedItem("created").InnerText);
                    cert.Modified = element.Attributes.GetNamedItem("modified") == null
                        ? DateTime.MinValue
                        : DateTime.Parse(element.Attributes.GetNamedItem("modified").InnerText);
                    cert.Issued = element.Attributes.GetNamedItem("issued") == null
                        ? DateTime.MinValue
                        : DateTime.Parse(element.Attributes.GetNamedItem("issued").InnerText);
                    cert.Declaration = element.Attributes.GetNamedItem("declaration") == null
                        ? DateTime.MinValue
                        : DateTime.Parse(element.Attributes.GetNamedItem("declaration").InnerText);
                    // validTill and contractSigned are optional: they are assigned only when the
                    // attribute is present, and contractSigned only when it is also non-empty.
                    if (element.Attributes.GetNamedItem("validTill") != null) {
                        cert.ValidTill = DateTime.Parse(element.Attributes.GetNamedItem("validTill").InnerText);
                    }
                    if (element.Attributes.GetNamedItem("contractSigned") != null && !String.IsNullOrEmpty(element.Attributes.GetNamedItem("contractSigned").InnerText)) {
                        cert.ContractSigned = DateTime.Parse(element.Attributes.GetNamedItem("contractSigned").InnerText);
                    }
                    // Each certificate keeps a reference to the arm whose key opened the package.
                    cert.Arm = arm;
                    pack.certificates.Add(cert);
                } catch (Exception e) {
                    // One bad row aborts the whole package; certificates already added are lost
                    // with it, since pack is never returned.
                    throw new AppParseException("error_parsing_certificatePackage", e);
                }
            }
            return pack;
        }
        #endregion

        #region WMI Код 
        public static IList<Wmicod> ParseWmi(string content, string schema) {
            XmlDocument doc = FrameworkXmlParser.Instance.PreParse(content, schema);
            return GetWmi(doc);
        }
        private static IList<Wmicod> GetWmi(XmlDocument doc) {
            if (doc == null) {
                return null;
            }
            XmlElement root = doc.DocumentElement;
            if (root == null) {
                return null;
            }
            XmlNodeList rowList = root.SelectNodes("descendant::ROWDATA/ROW");
            if (rowList == null) {
                return null;
            }
            IList<Wmicod> res = new List<Wmicod>();
            foreach (XmlElement el in rowList) {
                Wmicod code = new Wmicod();
                // Title, code, inn and address are all required; a row missing any of them throws
                // out of the method.
                code.Title = el.Attributes.GetNamedItem("title").InnerText;
                code.Code = el.Attributes.GetNamedItem("code").InnerText;
                code.Inn = el.Attributes.GetNamedItem("inn").InnerText;
                code.Address = el.Attributes.GetNamedItem("address").InnerText;
                res.Add(code);
            }
            return res;
        }
        #endregion WMI Код 

        #region OKC Код
        public static IList<Okcod> ParseOkcod(string content, string schema) {
            XmlDocument doc = FrameworkXmlParser.Instance.PreParse(content, schema);
            return GetOkcod(doc);
        }
        private static IList<Okcod> GetOkcod(XmlDocument doc) {
            if (doc == null) {
                return null;
            }
            XmlElement root = doc.DocumentElement;
            if (root == null) {
                return null;
            }
            XmlNodeList rowList = root.SelectNodes("descendant::ROWDATA/ROW");
            if (rowList == null) {
                return null;
            }
            IList<Okcod> res = new List<Okcod>();
            foreach (XmlElement el in rowList) {
                Okcod code = new Okcod();
                code.Title = el.Attributes.GetNamedItem("title").InnerText;
                code.Code = el.Attributes.GetNamedItem("code").InnerText;
                // formats is optional and stays at the model's default when absent; title and code
                // are required.
                if (el.Attributes.GetNamedItem("formats") != null) {
                    code.Formats = el.Attributes.GetNamedItem("formats").InnerText;
                }
                res.Add(code);
            }
            return res;
        }
        #endregion OKC Код

        #region OKEI Код
        public static IList<Okeicod> ParseOkeicod(string content, string schema) {
            XmlDocument doc = FrameworkXmlParser.Instance.PreParse(content, schema);
            return GetOkeicod(doc);
        }

        private static IList<Okeicod> GetOkeicod(XmlDocument doc) {
            if (doc == null)
                return null;
            XmlElement root = doc.DocumentElement;
            if (root == null) {
                return null;
            }
            XmlNodeList rowList = root.SelectNodes("descendant::ROWDATA/ROW");
            if (rowList == null) {
                return null;
            }
            IList<Okeicod> res = new List<Okeicod>();
            foreach (XmlElement el in rowList) {
                // All four attributes are required; the initializer throws on the first one
                // missing, before the row is added.
                Okeicod code = new Okeicod {
                    Title = el.Attributes.GetNamedItem("title").InnerText,
                    Code = el.Attributes.GetNamedItem("code").InnerText,
                    LocalSymbol = el.Attributes.GetNamedItem("localSymbol").InnerText,
                    InternationalSymbol = el.Attributes.GetNamedItem("internationalSymbol").InnerText
                };
                res.Add(code);
            }
            return res;
        }

        #endregion OKEI Код

        #region OKM Код
        public static IList<Ok2cod> ParseOk2cod(string content, string schema) {
            XmlDocument doc = FrameworkXmlParser.Instance.PreParse(content, schema);
            return GetOk2cod(doc);
        }

        private static IList<Ok2cod> GetOk2cod(XmlDocument doc) {
            if (doc == null)
                return null;
            XmlElement root = doc.DocumentElement;
            if (root == null) {
                return null;
            }
            XmlNodeList rowList = root.SelectNodes("descendant::ROWDATA/ROW");
            if (rowList == null) {
                return null;
            }
            IList<Ok2cod> res = new List<Ok2cod>();
            foreach (XmlElement el in rowList) {
                Ok2cod code = new Ok2cod();
                code.Title = el.Attributes.GetNamedItem("title").InnerText;
                code.Code = el.Attributes.GetNamedItem("code").InnerText;
                // Same rule as the OKC list: formats is optional, while title and code are
                // required.
                if (el.Attributes.GetNamedItem("formats") != null) {
                    code.Formats = el.Attributes.GetNamedItem("formats").InnerText;
                }
                res.Add(code);
            }
            return res;
        }
        #endregion
    }	
}
