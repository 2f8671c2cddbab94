/*
 * Starts the desktop application as a single instance. Main takes a machine-wide named mutex,
 * loads settings, applies the configured culture to the thread and to the global resource manager,
 * records the version in the registry and runs the starter form. When that form raises
 * SetCurrentArm, OnSetCurrentArm fills in the chosen Arm's default settings and resets its range
 * once the stored year has passed. The remaining static helpers read the assembly version and name
 * and rewrite the database alias entry. The mutex is held until Application.Run returns.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.settings;
using JalvaTor.TALVAVEL1_certificate.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.util.helper;
using JalvaTor.Framework.service;
using System.IO;
using System.Threading;

using log4net;
using System.Globalization;
using System.Collections.Generic;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using System.Text;
using System.Management;
using Microsoft.Win32;

namespace JalvaTor.TALVAVEL1_certificate
{
	internal static class Program
	{
		/// <summary>
		/// Глобальный настройки приложения
		/// </summary>
		public static AppSettings appSettings;
		/// <summary>
		/// Глобальный журнал приложения
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof(FrmStarter));


		/// <summary>
		/// Конструктор приложения
		/// </summary>
		[STAThread]
		private static void Main()
		{
			// журнал настраивается из секции log4net файла конфигурации программы
			log4net.Config.XmlConfigurator.Configure();
			try
			{
				// The Global\\ prefix places the mutex in the machine-wide namespace, so a second
				// copy started from any session fails WaitOne(0) at once and only shows the
				// warning; the using block releases the mutex after Application.Run returns.
				using (Mutex mu = new Mutex(false, "Global\\" + appGuid)) {
				if (!mu.WaitOne(0, false)) { MessageBox.Show("Приложение уже запущено.", "Предупреждение"); return; }
				appSettings = AppSettings.Instance;
                GlobalContextService.SetAssemblyName(Assembly.GetExecutingAssembly().FullName);
				GlobalContextService.SetAssembly(Assembly.GetExecutingAssembly());
				// The culture is applied before the resource manager is built so both use it; an
				// unknown culture name throws and lands in the catch below.
				CultureInfo currentCulture = SetCultureInfo(appSettings.Culture);
				IGlobalResourceManager globMgr = new JalvaTor.TALVAVEL1_certificate.util.
					GlobalResourceManager(currentCulture);
				GlobalContextService.SetGlobalResourseManager(globMgr);
				// Both WinForms calls have to run before the first form is created, which is why
				// they come before FrmStarter.
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				//запись версии в реестр для обработки приложениями ydfu, defu
				RegistryWriteVersion();
				FrmStarter frmStarter = new FrmStarter();
				frmStarter.SetCurrentArm += new FrmStarter.SetCurrentArmEventHandler(OnSetCurrentArm);
				Application.Run(frmStarter);
				}
			}
			catch (Exception ex)
			{
				// The exception is logged with its stack trace and shown to the user.
				log.Error(ex.Message, ex);
				MessageBox.Show(ex.Message, "Ошибка");
			}
		}

		/// <summary>
		/// Handles FrmStarter's choice of an Arm, and a null choice throws with a resource key.
		/// After the defaults are filled in, a nonzero RangeModifyYear below the current year
		/// triggers ResetRange: a stored year one below the current one resets, while zero or the
		/// current year leaves the range as it is.
		/// </summary>
		private static void OnSetCurrentArm(object sender, ChooseEventArgs<Arm> e)
		{
			Arm arm = e.ChoosenModel;
			if (arm == null)
			{
				throw new AppException("error_current_armundefined");
			}
			ArmSettingsHelper.InitDefaultArmSettings(arm.ArmSettings, arm);
			if (ArmSettingsHelper.RangeModifyYear != 0)
			{
				if (ArmSettingsHelper.RangeModifyYear < DateTime.Now.Year)
				{
					ArmSettingsHelper.ResetRange(arm.ArmSettings, arm);
				}
			}
		}

		private static CultureInfo SetCultureInfo(string culture)
		{
			CultureInfo ci = new CultureInfo(culture);
			Thread.CurrentThread.CurrentCulture = ci;
			Thread.CurrentThread.CurrentUICulture = ci;
			return ci;
		}



		#region SomeFunctionApps()

		public static string GetArmVersion()
		{
			string[] vers = Assembly.GetExecutingAssembly().GetName().Version.ToString().Split(new char[] { '.' });
			if (vers.Length < 2)
			{
				return Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
			return vers[0] + "." + vers[1];
		}

		public static string GetApplicationName()
		{
			// Lower-cased simple assembly name, without version or culture.
			return (Assembly.GetExecutingAssembly().GetName().Name).ToLower();
		}



		/// <summary>
		/// Изменение строки подключения
		/// </summary>
		public static void changeAlias()
		{
			// A failure to open the instances key, a missing DefaultInstance value, a missing
			// directory or a missing aliases.conf each return silently with nothing changed.
			RegistryKey fbrk;
			try
			{
				fbrk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Firebird Project\Firebird Server\Instances");
			}
			catch (Exception)
			{
				return;
			}

			if (fbrk == null)
			{ return; }

			string fbInstallPath = (string)fbrk.GetValue("DefaultInstance");
			fbrk.Close();
			if (string.IsNullOrEmpty(fbInstallPath))
			{
				return;
			}
			DirectoryInfo fbDir = new DirectoryInfo(fbInstallPath);
			if (!fbDir.Exists)
			{
				return;
			}
			FileInfo aliasesConf = new FileInfo(fbDir.FullName + "aliases.conf");
			if (!aliasesConf.Exists)
			{
				return;
			}
			String[] content = File.ReadAllLines(aliasesConf.FullName);
			List<String> ll = new List<string>();
			bool TALVAVEL1db_finded = false;
			// Every line starting with TALVAVEL1db is replaced by one pointing at Data\DBGZCT1.FDB
			// beside the executable, and all other lines keep their order; if no such line exists,
			// one is appended at the end.
			foreach (string line in content)
			{
				if (line.StartsWith("TALVAVEL1db"))
				{
					ll.Add("TALVAVEL1db = " + Path.GetDirectoryName(Application.ExecutablePath) + @"\Data\DBGZCT1.FDB");
					TALVAVEL1db_finded = true;
				}
				else
				{
					ll.Add(line);
				}
			}
			if (!TALVAVEL1db_finded)
				ll.Add("TALVAVEL1db = " + Path.GetDirectoryName(Application.ExecutablePath) + @"\Data\DBGZCT1.FDB");
			if (ll.Count > 0)
			{
				content = new String[ll.Count];
				ll.CopyTo(content);
				// The file is written back in code page 1251.
				File.WriteAllLines(aliasesConf.FullName, content, Encoding.GetEncoding(1251));
			}
		}

		/// <summary>
		/// записывает текущую версию в реестр.
		/// </summary>
		private static void RegistryWriteVersion()
		{
			RegistryKey rk;
			try
			{
				// The key is opened writable, and OpenSubKey does not create it, so a missing key
				// means no version is written.
				rk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Quabelix\TALVAVEL1", true);
			}
			catch (Exception) { return; }

			if (rk != null)
			{
				rk.SetValue("Version", GetArmVersion());
				rk.Close();
			}
		}

		/// <summary>
		/// Name part of the single-instance mutex taken in Main.
		/// </summary>
		private static string appGuid = "C742BBF3-2066-4317-A896-FB27A05CAEC3";
		#endregion
	}
}
