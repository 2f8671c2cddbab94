using System.Text;
using JalvaTor.Framework.util.xml;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.model
{
	/// <summary>
	/// Файл регистрации рабочего места (i.cod) и прочитанные из него сведения.
	/// </summary>
	public class ArmIcod
	{
		private IcodInfo icodInfo;

		public ArmIcod(byte[] icod)
		{
			Icod = icod;
		}

		public byte[] Icod { get; private set; }

		/// <summary>Сведения файла регистрации; null, если файла нет.</summary>
		public IcodInfo IcodInfo
		{
			get
			{
				if (icodInfo == null && Icod != null)
				{
					icodInfo = AbstractXmlParser.Instance.GetXmlParser().GetIcodInfo(XmlParser.Instance.LoadXml(Encoding.UTF8.GetString(Icod)));
				}
				return icodInfo;
			}
		}
	}
}
