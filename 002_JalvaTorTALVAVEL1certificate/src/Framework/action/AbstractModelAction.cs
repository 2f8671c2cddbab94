using JalvaTor.Framework.manager;

namespace JalvaTor.Framework.action
{
	/// <summary>
	/// Действие над одной моделью: текущая модель, её создание и изменение через менеджер.
	/// </summary>
	public abstract class AbstractModelAction<T> where T : class
	{
		protected T model;

		public abstract T getNewModel();

		protected abstract IModelManager<T> getModelManager();

		public T getModel()
		{
			return model;
		}

		public void setModel(T model)
		{
			this.model = model;
		}

		/// <summary>Текущей становится модель с этим Id (null, если её нет).</summary>
		public void setModelById(object id)
		{
			model = getModelManager().findModelById(id);
		}

		public void createModel()
		{
			model = getModelManager().createModel(model);
		}

		public void updateModel()
		{
			model = getModelManager().updateModel(model);
		}
	}
}
