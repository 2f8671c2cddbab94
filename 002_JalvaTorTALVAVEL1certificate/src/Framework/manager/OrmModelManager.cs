/*
 * Generic NHibernate persistence for one model type. createModel, updateModel,
 * updateModelWithoutValidate and eraseModel each run their work through InTransaction, which
 * reuses the caller's active transaction or opens, flushes and commits its own. The *InTransaction
 * methods take a session directly, for callers already inside a transaction. Only
 * createModelInTransaction and updateModelInTransaction call validateModel. Detached models go
 * through Attach or EvictOther, which evict any other loaded instance with the same id before
 * Update or Delete. getList builds paged, sorted criteria queries from Expression and SortField
 * lists and silently drops fields the mapping does not know.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Engine;
using NHibernate.Metadata;
using Expression = JalvaTor.Framework.util.Expression;

namespace JalvaTor.Framework.manager
{
	/// <summary>
	/// Хранение моделей через NHibernate. Каждая операция без транзакции вызывающего выполняется в своей
	/// транзакции; модели, прочитанные в другой сессии, присоединяются к текущей.
	/// </summary>
	public abstract class OrmModelManager<T> : IModelManager<T> where T : class
	{
		/// <summary>
		/// Type used for metadata lookups, Get and criteria; UserProfileManager, for example,
		/// returns typeof(UserProfile).
		/// </summary>
		public abstract Type getModelClass();

		/// <summary>
		/// Every manager goes through this one singleton, so they all share its session and
		/// transaction handling.
		/// </summary>
		protected NHibernateSessionManager SessionManager
		{
			get { return NHibernateSessionManager.Instance; }
		}

		/// <summary>Проверка модели перед сохранением; бросает AppValidateException.</summary>
		protected virtual T validateModel(T model, bool isNew)
		{
			// The base accepts every model unchanged; an override's return value is the instance
			// that gets saved or attached.
			return model;
		}

		public virtual T createModel(T model)
		{
			return InTransaction(session => createModelInTransaction(session, model));
		}

		public virtual T updateModel(T model)
		{
			// Returns the same model, now attached to the session unless it was already there.
			return InTransaction(session => { updateModelInTransaction(session, model); return model; });
		}

		public virtual T updateModelWithoutValidate(T model)
		{
			// Skips validateModel, so the model's changes are flushed as they stand.
			return InTransaction(session => { Attach(session, model); return model; });
		}

		public virtual void eraseModel(T model)
		{
			// The model is returned only to fit InTransaction's signature, and the result is
			// dropped.
			InTransaction(session => { eraseModelInTransactionQuiet(session, model); return model; });
		}

		public T findModelById(object id)
		{
			IClassMetadata meta = SessionManager.SessionFactory.GetClassMetadata(getModelClass());
			// The id is converted to the mapped identifier type, so a string "42" or a long 42
			// reaches Get as the int 42 these int Id mappings use; this runs on the current
			// session, outside InTransaction.
			return (T)SessionManager.GetSession().Get(getModelClass(), Convert.ChangeType(id, meta.IdentifierType.ReturnedClass));
		}

		public T createModelInTransaction(ISession session, T model)
		{
			// If validation throws, Save is never reached.
			session.Save(validateModel(model, true));
			return model;
		}

		public void createModelInTransactionQuiet(ISession session, T model)
		{
			session.Save(model);
		}

		public void updateModelInTransaction(ISession session, T model)
		{
			Attach(session, validateModel(model, false));
		}

		public void eraseModelInTransactionQuiet(ISession session, T model)
		{
			// A detached copy can be deleted only after any other loaded instance with the same id
			// is evicted; otherwise it would clash with the instance the session already holds.
			if (!session.Contains(model))
			{
				EvictOther(session, model);
			}
			session.Delete(model);
		}

		public Scroller<T> getList(Scroller<T> scroller, ICollection<Expression> expressions, ICollection<SortField> sorts)
		{
			// A null scroller means default paging settings.
			if (scroller == null)
			{
				scroller = new Scroller<T>();
			}
			try
			{
				ISession session = SessionManager.GetSession();
				if (scroller.GetAllRowCount)
				{
					// Counting is a separate row-count query with the same filters but no order or
					// paging.
					scroller.AllRowCount = Convert.ToInt32(CreateCriteria(session, expressions).SetProjection(Projections.RowCount()).UniqueResult());
					if (scroller.RowCount > 0 && scroller.StartPos >= scroller.AllRowCount)
					{
						// A StartPos past the end moves to the first row of the last page: with
						// AllRowCount 25 and RowCount 10, (25-1)/10*10 = 20; with AllRowCount 0,
						// -1/10 truncates to 0, so StartPos becomes 0.
						scroller.StartPos = Math.Max(0, (scroller.AllRowCount - 1) / scroller.RowCount * scroller.RowCount);
					}
				}
				// The criteria are built again because the count query carries a row-count
				// projection.
				ICriteria criteria = CreateCriteria(session, expressions);
				IClassMetadata meta = session.SessionFactory.GetClassMetadata(getModelClass());
				// Unmapped sort fields, dotted paths included, are skipped silently; the rest
				// apply in the order given.
				foreach (SortField sort in (sorts ?? new SortField[0]).Where(s => IsMapped(meta, s.FieldName)))
				{
					criteria.AddOrder(sort.isAsc() ? Order.Asc(sort.FieldName) : Order.Desc(sort.FieldName));
				}
				// A RowCount of zero or less means no paging, so every matching row is returned.
				if (scroller.RowCount > 0)
				{
					criteria.SetFirstResult(scroller.StartPos).SetMaxResults(scroller.RowCount);
				}
				scroller.RetList = criteria.List<T>();
				// With no count query and no paging, the list size is the full count.
				if (!scroller.GetAllRowCount && scroller.RowCount <= 0)
				{
					scroller.AllRowCount = scroller.RetList.Count;
				}
				return scroller;
			}
			catch (Exception e)
			{
				// Any failure, including a bad expression value, is wrapped under the
				// error_model_list key.
				throw new AppException("error_model_list", e);
			}
		}

		/// <summary>
		/// Отбор по выражениям со значением; выражения над неотображёнными полями не отбирают.
		/// Поле "Коллекция.Свойство" отбирает модели, у которых есть подходящий элемент коллекции.
		/// </summary>
		private ICriteria CreateCriteria(ISession session, ICollection<Expression> expressions)
		{
			ICriteria criteria = session.CreateCriteria(getModelClass());
			IClassMetadata meta = session.SessionFactory.GetClassMetadata(getModelClass());
			foreach (Expression e in expressions ?? new Expression[0])
			{
				// Expressions with a null value are skipped, so NOT_NULL_ONLY also needs a
				// non-null ExpValue to take effect.
				if (e.ExpValue == null)
				{
					continue;
				}
				int dot = e.FieldName.IndexOf('.');
				// A plain field must be the identifier or a mapped property; a field starting with
				// a dot (dot == 0) or naming an unknown property adds no restriction.
				if (dot < 0 && IsMapped(meta, e.FieldName))
				{
					criteria.Add(GetCriterion(e, e.FieldName));
				}
				else if (dot > 0 && IsMapped(meta, e.FieldName.Substring(0, dot)))
				{
					string path = e.FieldName.Substring(0, dot);
					// For "Items.Name" the collection Items is aliased as "Items" so the criterion
					// resolves through it. Matching through an id subquery instead of a join keeps
					// each model once, even when several elements match.
					DetachedCriteria sub = DetachedCriteria.For(getModelClass()).CreateAlias(path, path)
						.Add(GetCriterion(e, e.FieldName)).SetProjection(Projections.Id());
					criteria.Add(Subqueries.PropertyIn(meta.IdentifierPropertyName, sub));
				}
			}
			return criteria;
		}

		private static bool IsMapped(IClassMetadata meta, string field)
		{
			// Exact, case-sensitive match against the mapped names.
			return field == meta.IdentifierPropertyName || meta.PropertyNames.Contains(field);
		}

		private static ICriterion GetCriterion(Expression e, string field)
		{
			object value = e.ExpValue;
			ICriterion criterion;
			switch (e.FieldCondition)
			{
				case Condition.NOTEQUAL: criterion = Restrictions.Not(Restrictions.Eq(field, value)); break;
				// LIKE and ILIKE pass the value as given, so the caller supplies the wildcards.
				case Condition.LIKE: criterion = e.IgnoreCase ? Restrictions.InsensitiveLike(field, value) : Restrictions.Like(field, value); break;
				case Condition.ILIKE: criterion = Restrictions.InsensitiveLike(field, value); break;
				// Contains and START_LIKE add wildcards through MatchMode and always ignore case.
				case Condition.Contains: criterion = Restrictions.InsensitiveLike(field, value.ToString(), MatchMode.Anywhere); break;
				case Condition.START_LIKE: criterion = Restrictions.InsensitiveLike(field, value.ToString(), MatchMode.Start); break;
				// IN needs an enumerable value, and each element becomes one entry of the IN list.
				case Condition.IN: criterion = Restrictions.In(field, ((IEnumerable)value).Cast<object>().ToArray()); break;
				// DATE_FROM and DATE_TO are inclusive bounds.
				case Condition.DATE_FROM: criterion = Restrictions.Ge(field, value); break;
				case Condition.DATE_TO: criterion = Restrictions.Le(field, value); break;
				case Condition.NOT_NULL_ONLY: criterion = Restrictions.IsNotNull(field); break;
				// EQ and any other condition fall back to equality.
				default: criterion = e.IgnoreCase ? Restrictions.Eq(field, value).IgnoreCase() : Restrictions.Eq(field, value); break;
			}
			// Negate wraps any condition, so NOTEQUAL with Negate yields equality.
			return e.Negate ? Restrictions.Not(criterion) : criterion;
		}

		/// <summary>
		/// Выполняет действие в транзакции: в транзакции вызывающего или в своей, которая подтверждается
		/// (при ошибке - откатывается).
		/// </summary>
		private T InTransaction(Func<ISession, T> action)
		{
			ISession session = SessionManager.GetSession();
			ITransaction current = session.GetCurrentTransaction();
			// A caller's active transaction is reused and left for the caller to commit or roll
			// back.
			bool own = current == null || !current.IsActive;
			if (own)
			{
				SessionManager.BeginTransaction();
			}
			try
			{
				T result = action(session);
				// Flush runs even inside the caller's transaction, so database errors surface
				// here, inside the try.
				session.Flush();
				if (own)
				{
					SessionManager.CommitTransaction();
				}
				return result;
			}
			catch (Exception)
			{
				// When the transaction belongs to the caller, nothing is rolled back here and the
				// exception simply propagates.
				if (own)
				{
					// The failed changes stay queued in the session: the next operation opens a new one.
					SessionManager.RollbackTransaction();
					SessionManager.CloseSession();
				}
				throw;
			}
		}

		/// <summary>Присоединяет модель к сессии для сохранения изменений.</summary>
		private void Attach(ISession session, T model)
		{
			// A model the session already contains needs nothing, because its changes are tracked
			// and flushed.
			if (!session.Contains(model))
			{
				EvictOther(session, model);
				session.Update(model);
			}
		}

		/// <summary>Убирает из сессии другой экземпляр той же записи, если он там есть.</summary>
		private static void EvictOther(ISession session, T model)
		{
			ISessionImplementor impl = session.GetSessionImplementation();
			// The persister is resolved from the model itself, then the id is read from it and
			// used to look up the persistence context.
			var persister = impl.GetEntityPersister(null, model);
			object id = persister.GetIdentifier(model);
			object other = impl.PersistenceContext.GetEntity(impl.GenerateEntityKey(id, persister));
			if (other != null)
			{
				session.Evict(other);
			}
		}
	}
}
