using System;
using System.Collections.Generic;
using System.Linq;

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

		/// <summary>
		/// Точка доступа к центральной базе из ответа hello: адрес, к которому добавляется имя шага.
		/// </summary>
		public class ProtoCfgInfo
		{
			public string url;
		}

		/// <summary>
		/// Ответ hello: точки доступа, сообщения сервера, новый файл регистрации (если сервер его прислал).
		/// </summary>
		public class HelloResponseInfo
		{
			public IList<ProtoCfgInfo> cdbCfg = new List<ProtoCfgInfo>();
			public IList<string> msgList = new List<string>();
			public byte[] icod;
		}

		/// <summary>
		/// Ответ шага версий: установщик программы (если сервер его держит) и файлы (схемы XSD, справочники).
		/// </summary>
		public class VersionResponseInfo
		{
			public FileVersion program;
			public IList<FileVersion> files = new List<FileVersion>();

			/// <summary>Версия программы на сервере; без установщика - пустая (version = null).</summary>
			public FileVersion GetArmFileVersion()
			{
				return program ?? new FileVersion();
			}

			/// <summary>Файл по имени; null, если сервер его не держит.</summary>
			public FileVersion GetFileVersion(string name)
			{
				return files.FirstOrDefault(f => f.name == name);
			}
		}

		/// <summary>
		/// Журнал ошибок, которым сервер отвечает вместо данных.
		/// </summary>
		public class ErrorMsgSim
		{
			public IList<string> errorList = new List<string>();
		}

		/// <summary>
		/// Изменения центральной базы для рабочего места: дата, до которой сертификаты удаляются, и изменения.
		/// </summary>
		public class CertificateChanges
		{
			public DateTime date;
			public IList<CertificateChange> certificateList = new List<CertificateChange>();
		}

		/// <summary>
		/// Ответ на пакет сертификатов: status 0 или 1 - принят, больше 1 - отвергнут (statusText - причина);
		/// errorList - ответ по каждому сертификату.
		/// </summary>
		public class SaveCertificate
		{
			public uint status;
			public string statusText;
			public IList<CertificateError> errorList = new List<CertificateError>();
		}

		/// <summary>
		/// Ответ по одному сертификату пакета: status 0 - сохранён, 1 - заменил прежний, больше 1 - отвергнут.
		/// </summary>
		public class CertificateError
		{
			public uint status;
			public string blankNr;
		}
	}
}
