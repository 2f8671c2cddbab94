/*
 * Lists user profiles through the shared list action, stored by the UserProfileManager singleton.
 * Clear deletes every profile as one unit.
 */
using System;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.action
{
	/// <summary>
	/// Список пользователей.
	/// </summary>
	public class UserProfileListAction : AbstractModelListAction<UserProfile>
	{
		public override UserProfile getNewModel()
		{
			return new UserProfile();
		}

		protected override IModelManager<UserProfile> getModelManager()
		{
			return UserProfileManager.Instance;
		}

		/// <summary>Удаляет все записи в одной транзакции; ошибка - AppException("system_error").</summary>
		public void Clear()
		{
			NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;
			try
			{
				sessionManager.BeginTransaction();
				// The query "from UserProfile" matches every profile. Because the delete sits
				// between BeginTransaction and CommitTransaction, a failure is rolled back below
				// and no profiles are lost.
				sessionManager.GetSession().Delete("from UserProfile");
				sessionManager.CommitTransaction();
			}
			catch (Exception ex)
			{
				sessionManager.RollbackTransaction();
				throw new AppException("system_error", ex);
			}
		}
	}
}
