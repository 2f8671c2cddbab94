namespace JalvaTor.Framework.util.enumeration
{
	/// <summary>
	/// Тип приложения (вид сертификатов); имя - префикс файла архива.
	/// </summary>
	public enum CertificateType
	{
		TALVAVEL1,
		GeoCert_GIZ
	}
}
