namespace JalvaTor.Framework.model
{
	/// <summary>
	/// Режим редактора сертификата (FrmWysiwygEditor). Значения совпадают с CertificateFormMode:
	/// строки товаров сравнивают режим владельца с 3 (DUPLICATE) и 4.
	/// </summary>
	public enum FormMode
	{
		FORM_MODE_NEW = 0,
		FORM_MODE_EDIT = 1,
		FORM_MODE_MOVE = 2,
		FORM_MODE_DUPLICATE = 3
	}
}
