/*
 * Persists UserProfile through OrmModelManager and adds role checks, plus reading and writing of
 * the Settings column through HQL that touches only that column. Instance is the shared singleton.
 */
using System;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.manager
{
	/// <summary>
	/// Пользователи, их роли и настройки.
	/// </summary>
	public class UserProfileManager : OrmModelManager<UserProfile>, IUserProfileManager
	{
		private static readonly UserProfileManager instance = new UserProfileManager();

		public static UserProfileManager Instance { get { return instance; } }

		public override Type getModelClass()
		{
			return typeof(UserProfile);
		}

		public bool IsHasRole(UserProfile user, UserRoleTitle role)
		{
			// The enum member name is the role text matched against Roles.
			return user.HasRole(role.ToString());
		}

		public void LoadUserSettings(UserProfile user)
		{
			user.Settings = SessionManager.GetSession().CreateQuery("select u.Settings from UserProfile u where u.Id = :id")
				.SetParameter("id", user.Id).UniqueResult<string>();
			// Clearing the cached object makes the next UserSettings read deserialize the freshly
			// loaded text.
			user.UserSettings = null;
		}

		public void SaveUserSettings(UserProfile user)
		{
			// Serializes the in-memory settings first, so the update writes their current state.
			user.Settings = user.UserSettingsToXml();
			SessionManager.BeginTransaction();
			SessionManager.GetSession().CreateQuery("update UserProfile set Settings = :settings where Id = :id")
				.SetParameter("settings", user.Settings).SetParameter("id", user.Id).ExecuteUpdate();
			SessionManager.CommitTransaction();
		}
	}
}
