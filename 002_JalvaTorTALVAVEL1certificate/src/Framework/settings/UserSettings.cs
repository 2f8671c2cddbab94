using System.Collections.Generic;

namespace JalvaTor.Framework.settings
{
	/// <summary>
	/// Настройки пользователя; хранятся в USERPROFILE.SETTINGS как XML (XmlSerializer).
	/// </summary>
	public class UserSettings
	{
		public UserSettings()
		{
			FormSettingsList = new List<FormSettings>();
		}

		public int ItemCountOnPage { get; set; }

		public int GridFontSize { get; set; }

		public List<FormSettings> FormSettingsList { get; set; }

		/// <summary>Null, если настроек формы нет.</summary>
		public FormSettings GetFormSettings(string formName)
		{
			return FormSettingsList.Find(f => f.Name == formName);
		}

		/// <summary>Добавляет настройки формы, заменяя прежние с тем же именем.</summary>
		public void AddFormSettings(FormSettings formSettings)
		{
			FormSettingsList.RemoveAll(f => f.Name == formSettings.Name);
			FormSettingsList.Add(formSettings);
		}
	}
}
