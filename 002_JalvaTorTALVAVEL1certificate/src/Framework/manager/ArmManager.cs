/*
 * Singleton ORM manager for workstations. The Settings XML is read and written through separate
 * HQL queries on that one column, and converted to and from ArmSettings. File-version lookups are
 * delegated to ArmFileVersionManager, and FixArmFileVersion copies stored version numbers onto the
 * workstation's in-memory entries.
 */
using System;
using JalvaTor.Framework.model;
using JalvaTor.Framework.settings;

namespace JalvaTor.Framework.manager
{
	/// <summary>
	/// Рабочие места и их настройки.
	/// </summary>
	public class ArmManager : OrmModelManager<Arm>, IArmManager
	{
		private static readonly ArmManager instance = new ArmManager();

		public static ArmManager Instance { get { return instance; } }

		public override Type getModelClass()
		{
			return typeof(Arm);
		}

		public void LoadArmSettings(Arm arm)
		{
			// Settings is fetched by its own query, not taken from the already loaded entity, and
			// then parsed into ArmSettings.
			arm.Settings = SessionManager.GetSession().CreateQuery("select a.Settings from Arm a where a.Id = :id")
				.SetParameter("id", arm.Id).UniqueResult<string>();
			arm.ArmSettings = ArmSettings.FromXml(arm.Settings);
		}

		public void SaveArmSettings(Arm arm)
		{
			// The XML is serialized first, so the in-memory string matches what the bulk update
			// writes.
			arm.Settings = arm.ArmSettings.ToXml();
			SessionManager.BeginTransaction();
			SessionManager.GetSession().CreateQuery("update Arm set Settings = :settings where Id = :id")
				.SetParameter("settings", arm.Settings).SetParameter("id", arm.Id).ExecuteUpdate();
			SessionManager.CommitTransaction();
		}

		/// <summary>Версия файла рабочего места по имени файла; null, если её нет.</summary>
		public ArmFileVersion GetArmFileVersion(Arm arm, string fileName)
		{
			return ArmFileVersionManager.Instance.GetArmFileVersion(arm, fileName);
		}

		/// <summary>Версии файлов в рабочем месте (в памяти) приводятся к версиям в базе.</summary>
		public void FixArmFileVersion(Arm arm)
		{
			foreach (ArmFileVersion armFileVersion in arm.ArmFileVersion)
			{
				ArmFileVersion stored = GetArmFileVersion(arm, armFileVersion.FileName);
				// Entries with no stored row keep their in-memory version.
				if (stored != null)
				{
					armFileVersion.Version = stored.Version;
				}
			}
		}
	}
}
