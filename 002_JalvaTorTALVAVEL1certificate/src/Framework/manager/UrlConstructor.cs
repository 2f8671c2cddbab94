using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.manager
{
	/// <summary>
	/// Адреса запросов к серверу палаты (см. AbstractSynchronizationManager). Первый адрес -
	/// http://sadr:sport файла регистрации, после hello - точка доступа (Update); адрес файла задаётся целиком.
	/// К каждому адресу добавляются номер палаты и номер рабочего места.
	/// </summary>
	public class UrlConstructor
	{
		private readonly IcodInfo icodInfo;
		private readonly string fileUrl;
		private string baseUrl;

		public UrlConstructor(IcodInfo icodInfo)
		{
			this.icodInfo = icodInfo;
			baseUrl = "http://" + icodInfo.serverAddr + ":" + icodInfo.serverPort;
		}

		public UrlConstructor(IcodInfo icodInfo, string url)
			: this(icodInfo)
		{
			fileUrl = url;
		}

		public void Update(ProtoCfgInfo protoCfgInfo)
		{
			baseUrl = protoCfgInfo.url;
		}

		/// <summary>Адрес шага step на текущей точке доступа, а для адреса файла - сам этот адрес.</summary>
		public string GetUrl(string step)
		{
			string url = fileUrl ?? baseUrl.TrimEnd('/') + "/" + step;
			return url + (url.Contains("?") ? "&" : "?") + "tppn=" + icodInfo.belmevelNr + "&arm=" + icodInfo.armNr;
		}
	}
}
