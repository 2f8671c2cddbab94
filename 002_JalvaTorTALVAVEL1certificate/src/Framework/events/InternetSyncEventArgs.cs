using System;
using System.IO;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.events
{
	/// <summary>
	/// Аргументы событий шагов синхронизации с сервером палаты.
	/// </summary>
	public class InternetSyncEventArgs
	{
		/// <summary>
		/// Получен файл справочника.
		/// </summary>
		public class ReferenceFileRecieveEventArgs : EventArgs
		{
			public ReferenceFileRecieveEventArgs(Stream content, FileVersion fileVersion)
			{
				Content = content;
				FileVersion = fileVersion;
			}

			public Stream Content { get; private set; }

			public FileVersion FileVersion { get; private set; }
		}

		/// <summary>
		/// Получен ответ шага (тело ответа целиком в памяти).
		/// </summary>
		public class ContentEventArgs : EventArgs
		{
			public ContentEventArgs(Stream content)
			{
				Content = content;
			}

			public Stream Content { get; private set; }
		}

		/// <summary>
		/// Получен ответ hello.
		/// </summary>
		public class HelloResponseEventArgs : EventArgs
		{
			public HelloResponseEventArgs(HelloResponseInfo response)
			{
				Response = response;
			}

			public HelloResponseInfo Response { get; private set; }
		}

		/// <summary>
		/// Получен установщик программы: содержимое и имя файла на сервере.
		/// </summary>
		public class ProgramUpdateFileRecieveEventArgs : EventArgs
		{
			public ProgramUpdateFileRecieveEventArgs(Stream content, string fileName)
			{
				Content = content;
				FileName = fileName;
			}

			public Stream Content { get; private set; }

			public string FileName { get; private set; }
		}
	}
}
