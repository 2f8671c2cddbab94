/*
 * Validates an XmlDocument against XSD text and keeps the first problem found.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace JalvaTor.Framework.util.xml
{
	/// <summary>
	/// Проверка документа по тексту схемы XSD; первая ошибка - в ValidationError.
	/// </summary>
	public class XmlSchemaValidator
	{
		public Exception ValidationError { get; private set; }

		public bool ValidXmlDoc(XmlDocument doc, string targetNamespace, string xsdText)
		{
			ValidationError = null;
			try
			{
				XmlSchemaSet schemas = new XmlSchemaSet();
				schemas.Add(string.IsNullOrEmpty(targetNamespace) ? null : targetNamespace, XmlReader.Create(new StringReader(xsdText)));
				doc.Schemas = schemas;
				// Once one warning or error is recorded, later ones are ignored; validation goes
				// on, but the result is already false.
				doc.Validate((sender, e) => { if (ValidationError == null) ValidationError = e.Exception; });
			}
			catch (Exception e)
			{
				// A schema that cannot be parsed lands here too and also yields false.
				ValidationError = e;
			}
			return ValidationError == null;
		}
	}
}
