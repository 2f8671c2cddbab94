using System;

namespace JalvaTor.Framework.util.xml
{
	/// <summary>
	/// Данные, которыми рабочее место обменивается с сервером палаты (поля - как в XML).
	/// </summary>
	public class PojoClasses
	{
		/// <summary>
		/// Сведения файла регистрации рабочего места (ROWDATA/ROW).
		/// </summary>
		public class IcodInfo
		{
			/// <summary>Ключ рабочего места (tppk).</summary>
			public string armKey;
			/// <summary>Номер рабочего места (NumLocale).</summary>
			public int armNr;
			/// <summary>Срок действия ключа (kend).</summary>
			public DateTime keyExpiration;
			/// <summary>Имя сертификата безопасности (PK_Code).</summary>
			public string sertType;
			/// <summary>Адрес сервера (sadr).</summary>
			public string serverAddr;
			/// <summary>Порт сервера (sport).</summary>
			public int serverPort;
			/// <summary>Название палаты (tppa).</summary>
			public string belmevelName;
			/// <summary>Номер палаты (tppn).</summary>
			public int belmevelNr;
			/// <summary>Город палаты (tppc).</summary>
			public string belmevelCity;
		}

		/// <summary>
		/// Версия файла на сервере: имя, адрес для загрузки, номер версии.
		/// </summary>
		public class FileVersion
		{
			public string name;
			public string url;
			public string version;
		}

		/// <summary>
		/// Изменение сертификата, сделанное в центральной базе: прежние и новые номер, номер бланка и статус.
		/// </summary>
		public class CertificateChange
		{
			public int id;
			public int oldBlankNo;
			public string oldReferenceNo;
			public int oldStatus;
			public int newBlankNo;
			public string newReferenceNo;
			public int newStatus;
		}
	}
}
