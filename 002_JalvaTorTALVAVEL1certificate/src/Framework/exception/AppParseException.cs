using System;

namespace JalvaTor.Framework.exception
{
	/// <summary>
	/// Ошибка разбора XML (справочники, пакеты сертификатов, файл регистрации).
	/// </summary>
	public class AppParseException : AppException
	{
		public AppParseException(string key) : base(key) { }

		public AppParseException(string key, Exception inner) : base(key, inner) { }
	}
}
