using System.Net;

namespace JalvaTor.Framework.exception
{
	/// <summary>
	/// Сервер палаты недоступен: ни одна точка доступа не ответила.
	/// </summary>
	public class AppSyncConnectionException : AppSyncException
	{
		public AppSyncConnectionException(string key, WebException inner) : base(key, inner) { }
	}
}
