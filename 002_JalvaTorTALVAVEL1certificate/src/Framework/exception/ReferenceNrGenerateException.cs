namespace JalvaTor.Framework.exception
{
	/// <summary>
	/// В диапазоне рабочего места нет свободного регистрационного номера.
	/// </summary>
	public class ReferenceNrGenerateException : AppException
	{
		public ReferenceNrGenerateException(string key) : base(key) { }
	}
}
