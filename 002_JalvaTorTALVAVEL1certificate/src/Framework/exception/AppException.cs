using System;

namespace JalvaTor.Framework.exception
{
	/// <summary>
	/// Исключение приложения. Message хранит ключ ресурса, который показывает интерфейс.
	/// </summary>
	public class AppException : Exception
	{
		public AppException(string key) : base(key) { }

		public AppException(string key, Exception inner) : base(key, inner) { }

		public AppException(Exception inner) : base(inner.Message, inner) { }
	}
}
