using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
	public interface IArmManager : IModelManager<Arm>
	{
		/// <summary>Перечитывает настройки рабочего места из базы.</summary>
		void LoadArmSettings(Arm arm);

		/// <summary>Записывает настройки рабочего места в базу.</summary>
		void SaveArmSettings(Arm arm);
	}
}
