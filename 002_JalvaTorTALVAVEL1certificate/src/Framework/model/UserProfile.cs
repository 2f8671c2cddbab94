/*
 * NHibernate-mapped user with a login, a password hash, Roles and Permissions as separated lists,
 * and settings kept as XML text in Settings. UserSettings deserializes that text on first read and
 * keeps the object. UserSettingsToXml turns the current object back into text, which must be put
 * into Settings for it to be persisted.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using JalvaTor.Framework.settings;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
	/// <summary>
	/// Пользователь: логин, хеш пароля, роли и права (ключи функций через запятую), настройки.
	/// </summary>
	[Class(Table = "USERPROFILE", NameType = typeof(UserProfile), Lazy = false)]
	public class UserProfile : AbstractModel
	{
		/// <summary>
		/// One serializer is shared by all instances, because building an XmlSerializer is costly.
		/// </summary>
		private static readonly XmlSerializer settingsSerializer = new XmlSerializer(typeof(UserSettings));
		private UserSettings userSettings;

		[Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
		[Generator(1, Class = "increment")]
		public virtual int Id { get; set; }

		[Property(0, Column = "LOGIN", Length = 50)]
		public virtual string Login { get; set; }

		/// <summary>Хеш пароля (см. Authenticator).</summary>
		[Property(0, Column = "PASSWORD", Length = 100)]
		public virtual string Password { get; set; }

		[Property(0, Column = "ROLES", Length = 255)]
		public virtual string Roles { get; set; }

		[Property(0, Column = "PERMISSIONS", Length = 2000)]
		public virtual string Permissions { get; set; }

		/// <summary>Настройки в виде XML (см. UserSettings).</summary>
		[Property(0, Column = "SETTINGS", Length = 1000000)]
		public virtual string Settings { get; set; }

		public virtual UserSettings UserSettings
		{
			get
			{
				if (userSettings == null)
				{
					// Null or empty text gives default settings, and invalid XML throws from
					// Deserialize.
					userSettings = string.IsNullOrEmpty(Settings) ? new UserSettings()
						: (UserSettings)settingsSerializer.Deserialize(new StringReader(Settings));
				}
				return userSettings;
			}
			// Replacing the object leaves Settings unchanged.
			set { userSettings = value; }
		}

		/// <summary>Текущие настройки пользователя в виде XML.</summary>
		public virtual string UserSettingsToXml()
		{
			StringWriter writer = new StringWriter();
			// Reading UserSettings here creates default settings when nothing was loaded.
			settingsSerializer.Serialize(writer, UserSettings);
			return writer.ToString();
		}

		public virtual bool IsPermitted(string permissionKey)
		{
			return Split(Permissions).Contains(permissionKey);
		}

		public virtual bool HasRole(string role)
		{
			return Split(Roles).Contains(role);
		}

		private static string[] Split(string list)
		{
			// Commas and spaces both separate entries and empty parts are dropped, so "admin,
			// user" yields admin and user; matching is exact and case-sensitive.
			return (list ?? "").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
		}

		public override string getDescription()
		{
			return Login;
		}
	}
}
