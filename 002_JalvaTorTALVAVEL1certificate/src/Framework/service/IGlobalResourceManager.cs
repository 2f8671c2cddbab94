namespace JalvaTor.Framework.service
{
	/// <summary>
	/// Глобальные строки приложения по ключу; неизвестный ключ возвращается как есть.
	/// </summary>
	public interface IGlobalResourceManager
	{
		string GetString(string key);
	}
}
