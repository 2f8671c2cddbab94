using System;

namespace JalvaTor.Framework.util.attribute
{
	/// <summary>
	/// Менеджер, который обновляет справочник модели из файла синхронизации.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ManagerClassAttribute : Attribute
	{
		public Type manager;
	}
}
