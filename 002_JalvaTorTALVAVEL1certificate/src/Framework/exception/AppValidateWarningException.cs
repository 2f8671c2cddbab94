namespace JalvaTor.Framework.exception
{
	/// <summary>
	/// Предупреждение проверки: пользователь может продолжить.
	/// </summary>
	public class AppValidateWarningException : AppException
	{
		public AppValidateWarningException(string key) : base(key) { }
	}
}
