using System;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.action
{
	/// <summary>
	/// Список рабочих мест (вместе с версиями их файлов).
	/// </summary>
	public class ArmListAction : AbstractModelListAction<Arm>
	{
		public override Arm getNewModel()
		{
			return new Arm();
		}

		protected override IModelManager<Arm> getModelManager()
		{
			return ArmManager.Instance;
		}

		/// <summary>Удаляет все записи в одной транзакции; ошибка - AppException("system_error").</summary>
		public void Clear()
		{
			NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;
			try
			{
				sessionManager.BeginTransaction();
				sessionManager.GetSession().Delete("from Arm");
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
