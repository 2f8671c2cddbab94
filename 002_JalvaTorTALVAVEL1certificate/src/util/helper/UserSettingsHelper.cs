/*
 * Extension helper that loads a user's stored settings, fills page-size and grid-font defaults,
 * saves the result and makes that user the current one.
 */
using JalvaTor.Framework.manager;
using JalvaTor.Framework.service;
using JalvaTor.Framework.model;
using JalvaTor.Framework.settings;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.Forms;

namespace JalvaTor.TALVAVEL1_certificate.util.helper
{
	public static class UserSettingsHelper
	{
		public static UserProfile InitDefaultUserSettings(this UserSettings userSettings, UserProfile user)
		{
            IUserProfileManager mgr = UserProfileManager.Instance;
            mgr.LoadUserSettings(user);
			// Only zero values are replaced, so 0 items per page becomes 1000 and a zero font size
			// becomes 7; SaveUserSettings runs even when nothing changed.
			if (user.UserSettings.ItemCountOnPage == 0) {
                user.UserSettings.ItemCountOnPage = 1000;
			}
			if (user.UserSettings.GridFontSize == 0) {
                user.UserSettings.GridFontSize = 7;
			}
            mgr.SaveUserSettings(user);
            GlobalContextService.SetCurrentUser(user);
			return user;
		}
	}
}
