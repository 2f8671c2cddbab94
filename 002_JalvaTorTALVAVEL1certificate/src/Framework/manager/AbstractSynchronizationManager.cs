using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.util.xml;
using log4net;
using static JalvaTor.Framework.events.InternetSyncEventArgs;
using static JalvaTor.Framework.util.xml.PojoClasses;

// Обмен с сервером палаты (центральной базой) - HTTP.
// Первый запрос идёт на http://sadr:sport файла регистрации, следующие - на точки доступа из ответа hello, по очереди:
// при WebException - следующая точка, после последней (или на hello) - AppSyncConnectionException.
// К каждому адресу добавляется ?tppn=<номер палаты>&arm=<номер рабочего места> (UrlConstructor); сертификат
// безопасности из хранилища пользователя, если он там есть, прикладывается к запросу (для точек доступа https).
// Ответы - XML в UTF-8 (кроме файлов), даты - yyyy-MM-ddTHH:mm:ss:
//   GET  /hello                  <hello><cdb url="точка доступа"/>... <msg>сообщение</msg>... [<icod>base64 нового файла регистрации</icod>]</hello>
//   GET  <точка>/<тип АРМ>/version   (GetArmTypeStr, GetVersionSuffix)
//                                <versions>[<program name version url/>] <file name version url/>...</versions>
//                                версия файла - целое число, версия программы - вида 1.2; program - только если есть установщик
//   GET  <url файла>             содержимое: схема *.xsd, справочник *.cod, установщик программы
//   POST <точка>/save            тело - пакет сертификатов (GetCertBody, схема certificatePackage.xsd); ответ
//                                <save status statusText><certificate blankNr status/>...
//                                  [<changes date><change id oldBlankNo oldReferenceNo oldStatus newBlankNo newReferenceNo newStatus/>...</changes>]</save>
//                                status пакета и сертификата: 0 - сохранён, 1 - заменил прежний, больше 1 - отвергнут
//                                (statusText - причина); changes - изменения центральной базы новее lastKnownChange пакета
//   GET  <точка>/restore         zip с одним пакетом сертификатов, которые сервер хранит для рабочего места
//   GET  <точка>/sim?number=<номер>  <simProject><row .../></simProject> (схема simProject.xsd)
//                                или журнал ошибок <errorJournal><error>текст</error>...</errorJournal>
namespace JalvaTor.Framework.manager
{
	/// <summary>
	/// Синхронизация рабочего места с сервером палаты (протокол - в начале файла).
	/// DoSync: hello, версии, все схемы XSD (в базу, зашифрованными), справочники новее версий рабочего места
	/// (GetReferenceUpdater - UpdateReference менеджера), пакет несинхронизированных сертификатов и ответ по ним,
	/// изменения центральной базы, установщик программы, если его версия новее.
	/// DoRestore: hello и restore в файл (OnAfterRestoreStepExecute). DoSimProject: hello и проект из SIM.
	/// </summary>
	public abstract class AbstractSynchronizationManager
	{
		protected static readonly ILog log = LogManager.GetLogger(typeof(AbstractSynchronizationManager));

		private readonly string certificateSecurityName;

		protected Arm _currentArm;
		protected HelloResponseInfo helloResponse;
		protected VersionResponseInfo versionResponse;
		protected SaveCertificate saveCertificate;
		protected CertificateChanges certificateChanges;
		protected string syncZipFilePath;
		protected string programUpdateFilePath;

		protected AbstractSynchronizationManager(Arm arm, string certificateSecurityName, CertificateType type)
		{
			_currentArm = arm;
			this.certificateSecurityName = certificateSecurityName;
		}

		public event EventHandler<HelloResponseEventArgs> HelloResponse;

		/// <summary>Сервер прислал новый файл регистрации; он уже записан в рабочее место.</summary>
		public event EventHandler SaveNewIcod;

		/// <summary>Путь к полученному установщику программы; null, если его нет.</summary>
		public string ProgramUpdateFilePath
		{
			get { return programUpdateFilePath; }
		}

		protected abstract void OnAfterSimProjectStepExecute(object sender, ContentEventArgs e);

		protected abstract void MakeCertificateChanges(CertificateChanges changes);

		protected abstract string GetCertBody(Arm arm);

		protected abstract void MakeSyncPostedCertificate(SaveCertificate saveCertificate);

		protected abstract void OnAfterRestoreStepExecute(object sender, ContentEventArgs e);

		protected abstract Type GetReferenceUpdater(FileVersion fileVersion);

		protected abstract string GetArmTypeStr();

		protected abstract void OnAfterProgramFileStepExecute(object sender, ProgramUpdateFileRecieveEventArgs e);

		protected abstract string GetVersionSuffix();

		public void DoSync()
		{
			IcodInfo icodInfo = _currentArm.ArmIcod.IcodInfo;
			programUpdateFilePath = null;
			OnEndpoints((urlConstructor, securityCertificate) =>
			{
				VersionStepHandler(urlConstructor, securityCertificate);

				// схемы раньше справочников: справочники проверяются по ним
				foreach (FileVersion fileVersion in versionResponse.files)
				{
					if (fileVersion.name.EndsWith(".xsd"))
					{
						XsdFileStepHandler(new UrlConstructor(icodInfo, fileVersion.url), securityCertificate, fileVersion);
					}
				}
				foreach (FileVersion fileVersion in versionResponse.files)
				{
					if (fileVersion.name.EndsWith(".xsd"))
					{
						continue;
					}
					ArmFileVersion armFileVersion = ArmFileVersionManager.Instance.GetArmFileVersion(_currentArm, fileVersion.name)
						?? CreateArmFileVersion(fileVersion.name);
					if (armFileVersion != null && armFileVersion.Version < int.Parse(fileVersion.version))
					{
						ReferenceFileStepHandler(new UrlConstructor(icodInfo, fileVersion.url), securityCertificate, fileVersion);
					}
				}

				saveCertificate = null;
				certificateChanges = null;
				SaveStep saveStep = new SaveStep(_currentArm, securityCertificate);
				saveStep.AfterStepExecute += OnAfterSaveStepExecute;
				saveStep.Execute(urlConstructor, GetCertBody(_currentArm), 30000);
				MakeSyncPostedCertificate(saveCertificate);
				if (certificateChanges != null)
				{
					MakeCertificateChanges(certificateChanges);
				}

				FileVersion programVersion = versionResponse.GetArmFileVersion();
				if (CheckVersion4Update(_currentArm.Version, programVersion.version))
				{
					Stream content = SendRequest(new UrlConstructor(icodInfo, programVersion.url).GetUrl(null), securityCertificate, null, 0);
					OnAfterProgramFileStepExecute(this, new ProgramUpdateFileRecieveEventArgs(content, programVersion.name));
				}
			});
		}

		/// <summary>Сертификаты, которые сервер хранит для рабочего места, - в файл targetFile.</summary>
		public void DoRestore(string targetFile)
		{
			syncZipFilePath = targetFile;
			OnEndpoints((urlConstructor, securityCertificate) =>
				OnAfterRestoreStepExecute(this, new ContentEventArgs(SendRequest(urlConstructor.GetUrl("restore"), securityCertificate, null, 0))));
		}

		/// <summary>Проект сертификата из SIM по номеру документа (ответ - в OnAfterSimProjectStepExecute).</summary>
		public void DoSimProject(string documentNr)
		{
			OnEndpoints((urlConstructor, securityCertificate) =>
				OnAfterSimProjectStepExecute(this, new ContentEventArgs(SendRequest(urlConstructor.GetUrl("sim?number=" + Uri.EscapeDataString(documentNr)), securityCertificate, null, 0))));
		}

		/// <summary>
		/// hello, затем steps на точках доступа по очереди, пока одна не ответит; WebException на последней
		/// (или на hello) - AppSyncConnectionException.
		/// </summary>
		private void OnEndpoints(Action<UrlConstructor, X509Certificate2> steps)
		{
			X509Certificate2 securityCertificate = GetSecurityCertificate(certificateSecurityName);
			UrlConstructor urlConstructor = new UrlConstructor(_currentArm.ArmIcod.IcodInfo);
			try
			{
				HelloStepHandler(urlConstructor, securityCertificate);
			}
			catch (WebException webException)
			{
				throw new AppSyncConnectionException("error_sync_##_connectionerror", webException);
			}

			int currentTry = 0;
			foreach (ProtoCfgInfo protoCfgInfo in helloResponse.cdbCfg)
			{
				currentTry++;
				try
				{
					urlConstructor.Update(protoCfgInfo);
					steps(urlConstructor, securityCertificate);
					return;
				}
				catch (WebException webException)
				{
					if (currentTry == helloResponse.cdbCfg.Count)
					{
						throw new AppSyncConnectionException("error_sync_##_connectionerror", webException);
					}
				}
			}
		}

		/// <summary>Строка версии справочника; имя класса - из имени файла: "ok2.cod" - "Ok2cod".</summary>
		private ArmFileVersion CreateArmFileVersion(string fileName)
		{
			string[] clazzParts = fileName.Split('.');
			if (clazzParts.Length != 2 || clazzParts[0].Length == 0)
			{
				return null;
			}
			ArmFileVersion armFileVersion = new ArmFileVersion();
			armFileVersion.Arm = _currentArm;
			armFileVersion.Clazz = char.ToUpper(clazzParts[0][0]) + clazzParts[0].Substring(1) + clazzParts[1];
			armFileVersion.FileName = fileName;
			armFileVersion.Version = 0;
			return ArmFileVersionManager.Instance.createModel(armFileVersion);
		}

		/// <summary>Сертификат безопасности из хранилища пользователя по имени; null, если его нет.</summary>
		protected X509Certificate2 GetSecurityCertificate(string name)
		{
			X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			try
			{
				store.Open(OpenFlags.ReadOnly);
				X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindBySubjectName, name, false);
				return found.Count > 0 ? found[0] : null;
			}
			catch (Exception ex)
			{
				log.Warn("security certificate " + name, ex);
				return null;
			}
			finally
			{
				store.Close();
			}
		}

		protected void HelloStepHandler(UrlConstructor urlConstructor, X509Certificate2 securityCertificate)
		{
			XmlElement root = LoadResponse(SendRequest(urlConstructor.GetUrl("hello"), securityCertificate, null, 0));
			helloResponse = new HelloResponseInfo();
			foreach (XmlElement element in root.SelectNodes("cdb"))
			{
				helloResponse.cdbCfg.Add(new ProtoCfgInfo { url = element.GetAttribute("url") });
			}
			foreach (XmlElement element in root.SelectNodes("msg"))
			{
				helloResponse.msgList.Add(element.InnerText);
			}
			XmlNode icod = root.SelectSingleNode("icod");
			if (icod != null)
			{
				helloResponse.icod = Convert.FromBase64String(icod.InnerText);
			}
			if (HelloResponse != null)
			{
				HelloResponse(this, new HelloResponseEventArgs(helloResponse));
			}
			if (helloResponse.icod != null)
			{
				_currentArm.Icod = helloResponse.icod;
				ArmManager.Instance.updateModel(_currentArm);
				if (SaveNewIcod != null)
				{
					SaveNewIcod(this, EventArgs.Empty);
				}
			}
		}

		protected void VersionStepHandler(UrlConstructor urlConstructor, X509Certificate2 securityCertificate)
		{
			XmlElement root = LoadResponse(SendRequest(urlConstructor.GetUrl(GetArmTypeStr() + "/" + GetVersionSuffix()), securityCertificate, null, 0));
			versionResponse = new VersionResponseInfo();
			XmlElement program = (XmlElement)root.SelectSingleNode("program");
			if (program != null)
			{
				versionResponse.program = ToFileVersion(program);
			}
			foreach (XmlElement element in root.SelectNodes("file"))
			{
				versionResponse.files.Add(ToFileVersion(element));
			}
		}

		/// <summary>Схема XSD - в базу (XsdSchema), зашифрованной.</summary>
		protected void XsdFileStepHandler(UrlConstructor urlConstructor, X509Certificate2 securityCertificate, FileVersion fileVersion)
		{
			MemoryStream content = SendRequest(urlConstructor.GetUrl(null), securityCertificate, null, 0);
			IXsdSchemaManager manager = new XsdSchemaManager();
			XsdSchema schema = manager.GetXsdSchemaByFileName(fileVersion.name);
			if (schema == null)
			{
				manager.createModel(new XsdSchema { FileName = fileVersion.name, FileContent = AESDecryptor.Encrypt(content.ToArray()) });
			}
			else
			{
				schema.FileContent = AESDecryptor.Encrypt(content.ToArray());
				manager.updateModel(schema);
			}
		}

		/// <summary>
		/// Справочник обновляет менеджер, которого называет GetReferenceUpdater (его статическое Instance и
		/// UpdateReference(Arm, ReferenceFileRecieveEventArgs)); без менеджера файл пропускается.
		/// </summary>
		protected void ReferenceFileStepHandler(UrlConstructor urlConstructor, X509Certificate2 securityCertificate, FileVersion fileVersion)
		{
			MemoryStream content = SendRequest(urlConstructor.GetUrl(null), securityCertificate, null, 0);
			Type updaterType = GetReferenceUpdater(fileVersion);
			if (updaterType == null)
			{
				log.Warn("no reference updater for " + fileVersion.name);
				return;
			}
			object updater = updaterType.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null, null);
			try
			{
				updaterType.GetMethod("UpdateReference", new[] { typeof(Arm), typeof(ReferenceFileRecieveEventArgs) })
					.Invoke(updater, new object[] { _currentArm, new ReferenceFileRecieveEventArgs(content, fileVersion) });
			}
			catch (TargetInvocationException ex)
			{
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			}
		}

		/// <summary>Ответ на пакет сертификатов - в saveCertificate и certificateChanges.</summary>
		protected void OnAfterSaveStepExecute(object sender, ContentEventArgs e)
		{
			XmlElement root = LoadResponse(e.Content);
			saveCertificate = new SaveCertificate();
			saveCertificate.status = uint.Parse(root.GetAttribute("status"));
			saveCertificate.statusText = root.GetAttribute("statusText");
			foreach (XmlElement element in root.SelectNodes("certificate"))
			{
				saveCertificate.errorList.Add(new CertificateError { blankNr = element.GetAttribute("blankNr"), status = uint.Parse(element.GetAttribute("status")) });
			}
			XmlElement changes = (XmlElement)root.SelectSingleNode("changes");
			if (changes != null)
			{
				certificateChanges = new CertificateChanges();
				certificateChanges.date = DateTime.Parse(changes.GetAttribute("date"), CultureInfo.InvariantCulture);
				foreach (XmlElement element in changes.SelectNodes("change"))
				{
					certificateChanges.certificateList.Add(new CertificateChange
					{
						id = int.Parse(element.GetAttribute("id")),
						oldBlankNo = int.Parse(element.GetAttribute("oldBlankNo")),
						oldReferenceNo = element.GetAttribute("oldReferenceNo"),
						oldStatus = int.Parse(element.GetAttribute("oldStatus")),
						newBlankNo = int.Parse(element.GetAttribute("newBlankNo")),
						newReferenceNo = element.GetAttribute("newReferenceNo"),
						newStatus = int.Parse(element.GetAttribute("newStatus"))
					});
				}
			}
		}

		/// <summary>Последнее применённое изменение центральной базы (наибольший id).</summary>
		protected void SaveNewArmSyncInfo(CertificateChanges changes)
		{
			ArmSyncInfo syncInfo = new ArmSyncInfo { Arm = _currentArm, SyncDate = DateTime.Now };
			foreach (CertificateChange change in changes.certificateList)
			{
				syncInfo.LastChangeId = Math.Max(syncInfo.LastChangeId, change.id);
			}
			new ArmSyncInfoManager().createModel(syncInfo);
		}

		/// <summary>Журнал ошибок сервера; null, если xml - не журнал.</summary>
		protected ErrorMsgSim ErrorSimHandler(string xml)
		{
			XmlDocument doc = XmlParser.Instance.LoadXml(xml);
			if (doc == null || doc.DocumentElement.Name != "errorJournal")
			{
				return null;
			}
			ErrorMsgSim errorMsgSim = new ErrorMsgSim();
			foreach (XmlElement element in doc.DocumentElement.SelectNodes("error"))
			{
				errorMsgSim.errorList.Add(element.InnerText);
			}
			return errorMsgSim;
		}

		/// <summary>Предложенная версия программы новее текущей; пустая или нечитаемая текущая - 0.0.</summary>
		protected bool CheckVersion4Update(string current, string offered)
		{
			Version offeredVersion;
			if (!Version.TryParse(WithMinor(offered), out offeredVersion))
			{
				return false;
			}
			Version currentVersion;
			if (!Version.TryParse(WithMinor(current), out currentVersion))
			{
				currentVersion = new Version(0, 0);
			}
			return offeredVersion > currentVersion;
		}

		private static string WithMinor(string version)
		{
			return version != null && !version.Contains(".") ? version + ".0" : version;
		}

		private static FileVersion ToFileVersion(XmlElement element)
		{
			return new FileVersion { name = element.GetAttribute("name"), version = element.GetAttribute("version"), url = element.GetAttribute("url") };
		}

		private static XmlElement LoadResponse(Stream content)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(content);
			return doc.DocumentElement;
		}

		/// <summary>
		/// Запрос к серверу: GET, а при body - POST body в UTF-8; ответ целиком в памяти. timeout в мс, 0 - по умолчанию.
		/// Ошибка соединения или HTTP - WebException.
		/// </summary>
		internal static MemoryStream SendRequest(string url, X509Certificate2 securityCertificate, string body, int timeout)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			if (timeout > 0)
			{
				request.Timeout = timeout;
			}
			if (securityCertificate != null)
			{
				request.ClientCertificates.Add(securityCertificate);
			}
			if (body != null)
			{
				byte[] data = Encoding.UTF8.GetBytes(body);
				request.Method = "POST";
				request.ContentType = "text/xml; charset=utf-8";
				request.ContentLength = data.Length;
				using (Stream requestStream = request.GetRequestStream())
				{
					requestStream.Write(data, 0, data.Length);
				}
			}
			MemoryStream content = new MemoryStream();
			using (WebResponse response = request.GetResponse())
			using (Stream responseStream = response.GetResponseStream())
			{
				responseStream.CopyTo(content);
			}
			content.Position = 0;
			return content;
		}
	}
}
