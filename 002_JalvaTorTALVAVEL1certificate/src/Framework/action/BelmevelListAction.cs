/*
 * Lists Belmevel records through the shared list action and can delete the whole table in one
 * transaction. Storage goes through a private manager that only names the model class and adds
 * nothing to the common operations.
 */
using System;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.action
{
	/// <summary>
	/// Список палат.
	/// </summary>
	public class BelmevelListAction : AbstractModelListAction<Belmevel>
	{
		/// <summary>Палаты хранятся без своего менеджера: только общие операции.</summary>
		private class BelmevelManager : OrmModelManager<Belmevel>
		{
			public override Type getModelClass()
			{
				return typeof(Belmevel);
			}
		}

		/// <summary>
		/// This static instance is shared by every BelmevelListAction, so getModelManager returns
		/// the same manager each time.
		/// </summary>
		private static readonly BelmevelManager manager = new BelmevelManager();

		public override Belmevel getNewModel()
		{
			return new Belmevel();
		}

		protected override IModelManager<Belmevel> getModelManager()
		{
			return manager;
		}

		/// <summary>Удаляет все записи в одной транзакции; ошибка - AppException("system_error").</summary>
		public void Clear()
		{
			NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;
			try
			{
				sessionManager.BeginTransaction();
				sessionManager.GetSession().Delete("from Belmevel");
				sessionManager.CommitTransaction();
			}
			catch (Exception ex)
			{
				// The rollback runs before rethrowing, so a failed bulk delete leaves no rows
				// removed. The caller sees only the resource key system_error, with the cause as
				// the inner exception.
				sessionManager.RollbackTransaction();
				throw new AppException("system_error", ex);
			}
		}
	}
}
