using System.Collections.Generic;
using JalvaTor.Framework.util;
using NHibernate;

namespace JalvaTor.Framework.manager
{
	/// <summary>
	/// Хранение моделей одного класса: создание, изменение, удаление, поиск, списки.
	/// </summary>
	public interface IModelManager<T>
	{
		T createModel(T model);

		T updateModel(T model);

		T updateModelWithoutValidate(T model);

		void eraseModel(T model);

		T findModelById(object id);

		/// <summary>
		/// Страница списка по выражениям и сортировке; scroller и sorts могут быть null (все записи).
		/// </summary>
		Scroller<T> getList(Scroller<T> scroller, ICollection<Expression> expressions, ICollection<SortField> sorts);

		/// <summary>Сохраняет новую модель без проверки в транзакции вызывающего.</summary>
		void createModelInTransactionQuiet(ISession session, T model);

		void eraseModelInTransactionQuiet(ISession session, T model);

		void updateModelInTransaction(ISession session, T model);
	}
}
