using System;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.util.attribute
{
	/// <summary>
	/// Описывает выражение отбора списка. Ключ выражения - name, иначе имя свойства
	/// (с "From"/"To" для DATE_FROM/DATE_TO); поле запроса - field, иначе имя свойства, иначе name.
	/// Выражение, поле которого не отображено в модели, хранит только значение формы поиска.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true)]
	public class CriterionElementAttribute : Attribute
	{
		public Condition value;
		public string name;
		public string field;
	}
}
