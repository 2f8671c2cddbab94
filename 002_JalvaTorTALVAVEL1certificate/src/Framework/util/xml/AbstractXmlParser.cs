namespace JalvaTor.Framework.util.xml
{
	/// <summary>
	/// Разборщик приложения; приложение назначает Instance при запуске.
	/// </summary>
	public abstract class AbstractXmlParser
	{
		public static AbstractXmlParser Instance { get; protected set; }

		public abstract IXmlParser GetXmlParser();
	}
}
