/*
 * Maps one BELMEVEL row with a number and a title; Arm rows refer to it.
 */
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
	/// <summary>
	/// Палата (по файлу регистрации: номер tppn и название tppa).
	/// </summary>
	[Class(Table = "BELMEVEL", NameType = typeof(Belmevel), Lazy = false)]
	public class Belmevel : AbstractModel
	{
		[Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
		[Generator(1, Class = "increment")]
		public virtual int Id { get; set; }

		[Property(0, Column = "IDX")]
		public virtual int Idx { get; set; }

		[Property(0, Column = "TITLE", Length = 500)]
		public virtual string Title { get; set; }

		public override string getDescription()
		{
			// Title "X" with Idx 5 gives "X(5)".
			return Title + "(" + Idx + ")";
		}
	}
}
