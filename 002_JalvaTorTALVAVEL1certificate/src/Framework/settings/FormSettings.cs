/*
 * Settings of one form, keyed by Name, with named field values and per-grid layouts kept in lists
 * that XmlSerializer stores inside UserSettings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTor.Framework.settings
{
	/// <summary>
	/// Настройки одной формы: значения полей и раскладки таблиц.
	/// </summary>
	public class FormSettings
	{
		public class FieldValue
		{
			[XmlAttribute] public string Name;
			[XmlAttribute] public string Value;
		}

		/// <summary>
		/// Used by XmlSerializer; it still creates empty lists, so Find never runs on null.
		/// </summary>
		public FormSettings() : this(null) { }

		public FormSettings(string formName)
		{
			Name = formName;
			Fields = new List<FieldValue>();
			GridSettingsList = new List<GridSettings>();
		}

		[XmlAttribute]
		public string Name { get; set; }

		public List<FieldValue> Fields { get; set; }

		public List<GridSettings> GridSettingsList { get; set; }

		/// <summary>Null, если значения нет.</summary>
		public string GetFieldValue(string fieldName)
		{
			// Returns the first field whose name matches exactly.
			FieldValue field = Fields.Find(f => f.Name == fieldName);
			return field == null ? null : field.Value;
		}

		/// <summary>Задаёт значение поля, добавляя поле, если его нет.</summary>
		public void SetFieldValue(string fieldName, string value)
		{
			FieldValue field = Fields.Find(f => f.Name == fieldName);
			if (field == null)
			{
				field = new FieldValue { Name = fieldName };
				Fields.Add(field);
			}
			field.Value = value;
		}

		/// <summary>Null, если настроек таблицы нет.</summary>
		public GridSettings GetGridSettings(string gridName)
		{
			return GridSettingsList.Find(g => g.Name == gridName);
		}

		public void AddGridSettings(GridSettings gridSettings)
		{
			// Removing by name first keeps one entry per grid name, with the newest at the end.
			GridSettingsList.RemoveAll(g => g.Name == gridSettings.Name);
			GridSettingsList.Add(gridSettings);
		}
	}
}
