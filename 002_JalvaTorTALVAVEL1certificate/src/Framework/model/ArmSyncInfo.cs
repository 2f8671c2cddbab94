/*
 * Maps one ARM_SYNC_INFO row holding a change counter and a date for an Arm.
 */
using System;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
	/// <summary>
	/// Последнее изменение сервера, применённое рабочим местом при синхронизации.
	/// </summary>
	[Class(Table = "ARM_SYNC_INFO", NameType = typeof(ArmSyncInfo), Lazy = false)]
	public class ArmSyncInfo : AbstractModel
	{
		[Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
		[Generator(1, Class = "increment")]
		public virtual int Id { get; set; }

		/// <summary>
		/// The Arm is loaded by a separate select when the row is read.
		/// </summary>
		[ManyToOne(0, Column = "ARM", ClassType = typeof(Arm), Fetch = FetchMode.Select)]
		public virtual Arm Arm { get; set; }

		[Property(0, Column = "LASTCHANGEID")]
		public virtual int LastChangeId { get; set; }

		[Property(0, Column = "SYNCDATE")]
		public virtual DateTime SyncDate { get; set; }

		public override string getDescription()
		{
			// The description is just the counter as text.
			return LastChangeId.ToString();
		}
	}
}
