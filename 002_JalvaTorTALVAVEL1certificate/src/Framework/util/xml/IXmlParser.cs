using System.Xml;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.util.xml
{
	/// <summary>
	/// Разбор файла регистрации рабочего места.
	/// </summary>
	public interface IXmlParser
	{
		IcodInfo GetIcodInfo(XmlDocument doc);
	}
}
