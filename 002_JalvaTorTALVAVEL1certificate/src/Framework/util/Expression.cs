using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.util
{
	/// <summary>
	/// Выражение отбора списка: условие над полем модели и значение. Пустое значение (null) не отбирает.
	/// </summary>
	public class Expression
	{
		public Expression(Condition fieldCondition, string fieldName, bool negate, bool ignoreCase, string key, object expValue)
		{
			FieldCondition = fieldCondition;
			FieldName = fieldName;
			Negate = negate;
			IgnoreCase = ignoreCase;
			Key = key ?? fieldName;
			ExpValue = expValue;
		}

		public Condition FieldCondition { get; private set; }

		public string FieldName { get; private set; }

		/// <summary>Отбирать записи, НЕ подходящие под условие.</summary>
		public bool Negate { get; private set; }

		/// <summary>Сравнение без учёта регистра (для EQ, LIKE).</summary>
		public bool IgnoreCase { get; private set; }

		/// <summary>Ключ выражения в списке выражений действия.</summary>
		public string Key { get; private set; }

		public object ExpValue { get; set; }

		/// <summary>
		/// Условие HQL над alias.FieldName с параметром :FieldName (:FieldNameFrom, :FieldNameTo для дат),
		/// значение которого передаётся как есть.
		/// </summary>
		public static string produceCriterionForNative(Expression e, string alias)
		{
			string field = alias + "." + e.FieldName;
			string param = ":" + e.FieldName;
			string result;
			switch (e.FieldCondition)
			{
				case Condition.NOTEQUAL: result = field + " <> " + param; break;
				case Condition.LIKE: result = e.IgnoreCase ? "lower(" + field + ") like lower(" + param + ")" : field + " like " + param; break;
				case Condition.ILIKE: result = "lower(" + field + ") like lower(" + param + ")"; break;
				case Condition.Contains: result = "lower(" + field + ") like lower('%' || " + param + " || '%')"; break;
				case Condition.START_LIKE: result = "lower(" + field + ") like lower(" + param + " || '%')"; break;
				case Condition.IN: result = field + " in (" + param + ")"; break;
				case Condition.DATE_FROM: result = field + " >= " + param + "From"; break;
				case Condition.DATE_TO: result = field + " <= " + param + "To"; break;
				case Condition.NOT_NULL_ONLY: result = field + " is not null"; break;
				default: result = e.IgnoreCase ? "lower(" + field + ") = lower(" + param + ")" : field + " = " + param; break;
			}
			return e.Negate ? "not (" + result + ")" : result;
		}
	}
}
