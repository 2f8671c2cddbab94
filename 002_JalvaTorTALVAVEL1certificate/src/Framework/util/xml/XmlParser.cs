using System;
using System.IO;
using System.Xml;
using Ionic.Zip;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using log4net;

namespace JalvaTor.Framework.util.xml
{
	/// <summary>
	/// Загрузка XML: из строки, с проверкой по схеме из базы, из зашифрованного zip-файла.
	/// Ошибки дают null.
	/// </summary>
	public class XmlParser
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(XmlParser));
		private static readonly XmlParser instance = new XmlParser();

		public static XmlParser Instance { get { return instance; } }

		public XmlDocument LoadXml(string content)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(content);
				return doc;
			}
			catch (Exception e)
			{
				log.Error("error_readingXml", e);
				return null;
			}
		}

		/// <summary>
		/// Документ, прошедший проверку по схеме xsdFileName, хранимой в базе; иначе null.
		/// </summary>
		public XmlDocument PreParse(string content, string xsdFileName)
		{
			XmlDocument doc = LoadXml(content);
			XsdSchema schema = new XsdSchemaManager().GetXsdSchemaByFileName(xsdFileName);
			if (doc == null || schema == null)
			{
				return null;
			}
			XmlSchemaValidator validator = new XmlSchemaValidator();
			if (!validator.ValidXmlDoc(doc, string.Empty, schema.DecryptedContent))
			{
				log.Error("error_schema_validate_" + xsdFileName, validator.ValidationError);
				return null;
			}
			return doc;
		}

		/// <summary>
		/// Файл, зашифрованный ключом рабочего места, - zip с одним XML-документом.
		/// </summary>
		public XmlDocument LoadXmlFromDecrypteZipFile(string path, string key)
		{
			try
			{
				byte[] zip = AESDecryptor.Decrypt(File.ReadAllBytes(path), key);
				using (ZipFile zipFile = ZipFile.Read(new MemoryStream(zip)))
				using (StreamReader reader = new StreamReader(zipFile[0].OpenReader()))
				{
					return LoadXml(reader.ReadToEnd());
				}
			}
			catch (Exception e)
			{
				log.Error("error_readingXml " + path, e);
				return null;
			}
		}
	}
}
