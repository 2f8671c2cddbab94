/*
 * Reads the first ROW element under any ROWDATA descendant of an XML document's root and copies
 * its attributes into a new IcodInfo, converting some of them to ints and one to a date.
 * GetInstance hands out one lazily created shared parser. A null document, or one with no matching
 * row, yields null. Failures while converting the numeric and date attributes surface as
 * AppParseException carrying an attribute-specific message key.
 */
using System;
using System.Xml;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.xml;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.TALVAVEL1_certificate.util.xml
{
    class XmlParserImpl : IXmlParser
    {
        
        private static XmlParserImpl _instance = null;
        /// <summary>
        /// Creates the instance on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static IXmlParser GetInstance()
        {
            if (_instance == null) 
            {
                _instance = new XmlParserImpl();
            }
            return _instance;
        }

        public IcodInfo GetIcodInfo(XmlDocument doc)
        {
            if (doc == null)
            {
                return null;
            }
            XmlElement root = doc.DocumentElement;
            // The descendant axis matches ROWDATA at any depth below the root, not only direct
            // children, and each match contributes its ROW children in document order.
            XmlNodeList items = root.SelectNodes("descendant::ROWDATA/ROW");
           
            if (items == null || items.Count == 0)
            {
                return null;
            }
            // Only the first matching row is read; any later rows are ignored.
            XmlElement icoditem = (XmlElement)items[0]; 
            IcodInfo res = new IcodInfo();
            // Plain string attributes are copied outside any try block, so if one is absent,
            // GetNamedItem returns null and the resulting NullReferenceException propagates
            // unwrapped.
            res.armKey = icoditem.Attributes.GetNamedItem("tppk").InnerText;
            
            try
            {
                string tmp = icoditem.Attributes.GetNamedItem("NumLocale").InnerText;
                if (tmp == null || tmp.Trim().Equals(""))
                {
                    throw new AppParseException("error_parse_icod_numlocale");
                }
                res.armNr = int.Parse(tmp);
            }
            catch (Exception e)
            {
                // This catch also wraps the AppParseException thrown just above, as well as any
                // FormatException or OverflowException from int.Parse, so callers see one
                // exception type per attribute; for example, NumLocale="12a" fails to parse and
                // becomes error_parse_icod_numlocale, with the FormatException as its inner
                // exception.
                throw new AppParseException("error_parse_icod_numlocale", e);
            }
            try
            {
                string tmp = icoditem.Attributes.GetNamedItem("kend").InnerText;
                if (tmp == null || tmp.Trim().Equals(""))
                {
                    throw new AppParseException("error_parse_icod_kend");
                }
                // The date format is decided by DateUtil, and anything it throws is wrapped under
                // error_parse_icod_kend.
                res.keyExpiration = DateUtil.GetDateFromString(tmp);
            }
            catch (Exception e)
            {
                throw new AppParseException("error_parse_icod_kend", e);
            }
            
            res.sertType = icoditem.Attributes.GetNamedItem("PK_Code").InnerText;
            res.serverAddr = icoditem.Attributes.GetNamedItem("sadr").InnerText;
            try
            {
                string tmp = icoditem.Attributes.GetNamedItem("sport").InnerText;
                if (tmp == null || tmp.Trim().Equals(""))
                {
                    throw new AppParseException("error_parse_icod_sport");
                }
                // int.Parse accepts surrounding whitespace, so " 443 " gives 443.
                res.serverPort = int.Parse(tmp);
            }
            catch (Exception e)
            {
                throw new AppParseException("error_parse_icod_sport", e);
            }
            
            res.belmevelName = icoditem.Attributes.GetNamedItem("tppa").InnerText;
            try
            {
                string tmp = icoditem.Attributes.GetNamedItem("tppn").InnerText;
                if (tmp == null || tmp.Trim().Equals(""))
                {
                    throw new AppParseException("error_parse_icod_tppn");
                }
                res.belmevelNr = int.Parse(tmp);
            }
            catch (Exception e)
            {
                throw new AppParseException("error_parse_icod_tppn", e);
            }
            res.belmevelCity = icoditem.Attributes.GetNamedItem("tppc").InnerText;

            // The result is returned only after every attribute has been read, so callers never
            // receive a partly filled IcodInfo.
            return res;
        }
    }
}
