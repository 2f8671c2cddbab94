/*
 * Reads three appSettings keys once, when the singleton is created, with a default for each
 * missing key.
 */
using System;
using System.Configuration;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.settings
{
	/// <summary>
	/// Настройки приложения из файла конфигурации (appSettings): Culture, CountryIssued, AppType.
	/// </summary>
	public class AppSettings
	{
		private static readonly AppSettings instance = new AppSettings();

		private AppSettings()
		{
			Culture = ConfigurationManager.AppSettings["Culture"] ?? "ru-RU";
			CountryIssued = ConfigurationManager.AppSettings["CountryIssued"] ?? "RU";
			// A missing AppType means TALVAVEL1; an unknown name makes Enum.Parse throw, which
			// fails the type initializer and every later use of Instance.
			AppType = (CertificateType)Enum.Parse(typeof(CertificateType), ConfigurationManager.AppSettings["AppType"] ?? "TALVAVEL1");
		}

		public static AppSettings Instance { get { return instance; } }

		public string Culture { get; private set; }

		/// <summary>Код страны выдачи сертификата (COD_A_COUNTRYINFO.CODE).</summary>
		public string CountryIssued { get; private set; }

		public CertificateType AppType { get; private set; }
	}
}
