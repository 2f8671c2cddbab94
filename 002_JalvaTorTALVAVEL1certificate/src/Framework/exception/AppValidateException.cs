namespace JalvaTor.Framework.exception
{
	/// <summary>
	/// Ошибка проверки модели перед сохранением или сменой статуса.
	/// </summary>
	public class AppValidateException : AppException
	{
		public AppValidateException(string key) : base(key) { }
	}
}
