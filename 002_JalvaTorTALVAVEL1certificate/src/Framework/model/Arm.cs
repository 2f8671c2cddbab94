/*
 * NHibernate-mapped workstation record holding its Belmevel, the registration file bytes, XML
 * settings and the file versions it holds. The raw Icod and Settings columns back two parsed
 * views, ArmIcod and ArmSettings, each built on first read and cached in a field.
 */
using System.Collections.Generic;
using JalvaTor.Framework.settings;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
	/// <summary>
	/// Рабочее место эксперта (АРМ): номер, палата, файл регистрации и настройки.
	/// </summary>
	[Class(Table = "ARM", NameType = typeof(Arm), Lazy = false)]
	public class Arm : AbstractModel
	{
		private byte[] icod;
		private ArmIcod armIcod;
		private ArmSettings armSettings;

		public Arm()
		{
			// Starts with an empty list, so a new Arm can take versions before it is saved.
			ArmFileVersion = new List<ArmFileVersion>();
		}

		/// <summary>
		/// NHibernate generates increment ids itself from the current maximum.
		/// </summary>
		[Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
		[Generator(1, Class = "increment")]
		public virtual int Id { get; set; }

		/// <summary>Номер рабочего места (NumLocale файла регистрации).</summary>
		[Property(0, Column = "IDX")]
		public virtual int Idx { get; set; }

		/// <summary>Версия программы рабочего места.</summary>
		[Property(0, Column = "VERSION", Length = 20)]
		public virtual string Version { get; set; }

		/// <summary>
		/// The Belmevel is loaded together with the Arm through a join.
		/// </summary>
		[ManyToOne(0, Column = "BELMEVEL", ClassType = typeof(Belmevel), Fetch = FetchMode.Join)]
		public virtual Belmevel Belmevel { get; set; }

		/// <summary>Содержимое файла регистрации (i.cod).</summary>
		[Property(0, Column = "ICOD")]
		public virtual byte[] Icod
		{
			get { return icod; }
			// New bytes drop the cached ArmIcod, so it is rebuilt from them on the next read.
			set { icod = value; armIcod = null; }
		}

		/// <summary>Настройки в виде XML (см. ArmSettings).</summary>
		[Property(0, Column = "SETTINGS", Length = 1000000)]
		public virtual string Settings { get; set; }

		/// <summary>
		/// Inverse: the ARM column is written from ArmFileVersion.Arm, so each version must point
		/// back to this Arm; cascade all saves and deletes versions along with it.
		/// </summary>
		[Bag(0, Inverse = true, Lazy = false, Cascade = "all")]
		[Key(1, Column = "ARM")]
		[OneToMany(2, ClassType = typeof(ArmFileVersion))]
		public virtual ICollection<ArmFileVersion> ArmFileVersion { get; set; }

		public virtual ArmIcod ArmIcod
		{
			get { return armIcod ?? (armIcod = new ArmIcod(icod)); }
		}

		public virtual ArmSettings ArmSettings
		{
			// Parsed only once: later Settings changes are not reread, and edits to the returned
			// object do not change Settings by themselves.
			get { return armSettings ?? (armSettings = ArmSettings.FromXml(Settings)); }
			set { armSettings = value; }
		}

		public override string getDescription()
		{
			// At least two digits: Idx 7 gives "07".
			return Idx.ToString("00");
		}
	}
}
