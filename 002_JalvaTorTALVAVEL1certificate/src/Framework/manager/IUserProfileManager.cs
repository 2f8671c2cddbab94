using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
	public interface IUserProfileManager : IModelManager<UserProfile>
	{
		/// <summary>Перечитывает настройки пользователя из базы.</summary>
		void LoadUserSettings(UserProfile user);

		/// <summary>Записывает настройки пользователя в базу.</summary>
		void SaveUserSettings(UserProfile user);
	}
}
