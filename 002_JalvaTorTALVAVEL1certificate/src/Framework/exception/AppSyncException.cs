using System;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.exception
{
	/// <summary>
	/// Ошибка синхронизации с сервером палаты. Message - ключ ресурса (или текст причины от сервера).
	/// </summary>
	public class AppSyncException : AppException
	{
		/// <summary>Журнал ошибок, присланный сервером; null, если его нет.</summary>
		public readonly ErrorMsgSim ServerError;

		public AppSyncException(string key) : base(key) { }

		public AppSyncException(string key, Exception inner) : base(key, inner) { }

		public AppSyncException(string key, ErrorMsgSim serverError) : base(key)
		{
			ServerError = serverError;
		}
	}
}
