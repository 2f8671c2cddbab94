namespace JalvaTor.Framework.model
{
	/// <summary>
	/// Базовый класс моделей, отображаемых в базу.
	/// </summary>
	public abstract class AbstractModel
	{
		public abstract string getDescription();

		/// <summary>Поверхностная копия модели.</summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
