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
	}
}
