/*
 * Maps one ARM_FILE_VERSION row: which file, in which version, an Arm holds for the model named by
 * Clazz.
 */
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
	/// <summary>
	/// Версия файла (справочника), полученного рабочим местом с сервера.
	/// Clazz - имя модели справочника в приложении.
	/// </summary>
	[Class(Table = "ARM_FILE_VERSION", NameType = typeof(ArmFileVersion), Lazy = false)]
	public class ArmFileVersion : AbstractModel
	{
		[Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
		[Generator(1, Class = "increment")]
		public virtual int Id { get; set; }

		/// <summary>
		/// This side writes the row's ARM column, so it must be set; the Arm is loaded by a
		/// separate select.
		/// </summary>
		[ManyToOne(0, Column = "ARM", ClassType = typeof(Arm), Fetch = FetchMode.Select)]
		public virtual Arm Arm { get; set; }

		[Property(0, Column = "CLAZZ", Length = 100)]
		public virtual string Clazz { get; set; }

		[Property(0, Column = "FILENAME", Length = 255)]
		public virtual string FileName { get; set; }

		[Property(0, Column = "VERSION")]
		public virtual int Version { get; set; }

		public override string getDescription()
		{
			// FileName "a.xml" with Version 3 gives "a.xml(3)".
			return FileName + "(" + Version + ")";
		}
	}
}
