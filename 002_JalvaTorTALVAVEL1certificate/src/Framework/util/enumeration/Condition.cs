namespace JalvaTor.Framework.util.enumeration
{
	/// <summary>
	/// Условие отбора. Разные написания одного условия - синонимы; нулевой член - равенство.
	/// </summary>
	public enum Condition
	{
		EQ = 0,
		EQUAL = EQ,
		Equal = EQ,
		Equals = EQ,
		EQUALS = EQ,
		EQUALLY = EQ,
		TEXT_EQ = EQ,
		NOTEQUAL,
		/// <summary>LIKE со значением как есть.</summary>
		LIKE,
		Like = LIKE,
		/// <summary>LIKE без учёта регистра со значением как есть.</summary>
		ILIKE,
		/// <summary>Содержит: %значение%, без учёта регистра.</summary>
		Contains,
		/// <summary>Начинается с: значение%, без учёта регистра.</summary>
		START_LIKE,
		IN,
		In_OR = IN,
		/// <summary>Поле &gt;= значения; ключ выражения - имя поля + "From".</summary>
		DATE_FROM,
		/// <summary>Поле &lt;= значения; ключ выражения - имя поля + "To".</summary>
		DATE_TO,
		/// <summary>Поле IS NOT NULL; значение не передаётся в запрос.</summary>
		NOT_NULL_ONLY
	}
}
