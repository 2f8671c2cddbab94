namespace JalvaTor.Framework.util.enumeration
{
	/// <summary>
	/// Статус сертификата (колонка STATUS). Оба написания - синонимы одних значений.
	/// </summary>
	public enum CertificateStatus
	{
		/// <summary>Все статусы (только в списке поиска).</summary>
		ALL = 0,
		PREISSUED = 6,
		Preissued = PREISSUED,
		ACTIVE = 7,
		Issued = ACTIVE,
		EXPIRED_CORRECTED = 8,
		Corrupted = EXPIRED_CORRECTED,
		CANCELED = 9,
		Deleted = CANCELED,
		/// <summary>Дубликат (имеет DuplicateFor).</summary>
		DUPLICATE = 10,
		Unauthentic = DUPLICATE,
		EXPIRED = 11,
		Duplicated = EXPIRED,
		PROJECT = 12,
		Projected = PROJECT,
		DELETED = 13
	}
}
