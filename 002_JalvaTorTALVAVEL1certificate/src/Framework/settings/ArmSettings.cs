/*
 * String key-value store for workstation settings, with typed accessors that keep every value as
 * text. FromXml reads the settings/setting key-value format that ToXml writes, so a round trip
 * keeps all keys.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTor.Framework.settings
{
	/// <summary>
	/// Настройки рабочего места: пары ключ-значение, хранятся в ARM.SETTINGS как XML.
	/// Отсутствующий ключ даёт null, 0 или false.
	/// </summary>
	public class ArmSettings
	{
		private readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public string GetString(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : null;
		}

		public void SetString(string key, string value)
		{
			values[key] = value;
		}

		public int GetInt(string key)
		{
			int value;
			// Missing or non-numeric text gives 0.
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public void SetInt(string key, int value)
		{
			values[key] = value.ToString();
		}

		public bool GetBool(string key)
		{
			// Only the exact text "True", as bool.ToString writes it, reads as true.
			return GetString(key) == bool.TrueString;
		}

		public void SetBool(string key, bool value)
		{
			values[key] = value.ToString();
		}

		public string ToXml()
		{
			// Null values are written as empty strings, so they come back as "" rather than null.
			return new XElement("settings", values.Select(v => new XElement("setting", new XAttribute("key", v.Key), new XAttribute("value", v.Value ?? "")))).ToString();
		}

		public static ArmSettings FromXml(string xml)
		{
			ArmSettings settings = new ArmSettings();
			if (!string.IsNullOrEmpty(xml))
			{
				foreach (XElement setting in XElement.Parse(xml).Elements("setting"))
				{
					// A repeated key keeps its last value; a setting without a key attribute
					// throws, because the dictionary rejects a null key.
					settings.values[(string)setting.Attribute("key")] = (string)setting.Attribute("value");
				}
			}
			return settings;
		}
	}
}
