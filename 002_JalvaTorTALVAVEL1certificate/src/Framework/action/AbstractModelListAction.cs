using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.action
{
	/// <summary>
	/// Список моделей: выражения отбора из атрибутов [CriterionElement] модели, сортировка, постраничный вывод.
	/// </summary>
	public abstract class AbstractModelListAction<T> : AbstractModelAction<T> where T : class
	{
		protected Scroller<T> scroller = new Scroller<T> { GetAllRowCount = true };
		protected IList<T> list;
		protected IDictionary<string, Expression> expressions;
		protected IList<SortField> sortFields = new List<SortField>();
		private readonly IList<SortField> defaultSortFields = new List<SortField>();

		protected AbstractModelListAction()
		{
			setDefaultExpressions();
		}

		/// <summary>Текущая страница списка; при первом обращении список выбирается.</summary>
		public IList<T> List
		{
			get
			{
				if (list == null)
				{
					find();
				}
				return list;
			}
		}

		/// <summary>Размер страницы; 0 - все записи.</summary>
		public int RowCount
		{
			set { scroller.RowCount = value; }
		}

		/// <summary>
		/// Выражения всех атрибутов [CriterionElement] модели и её свойств, без значений.
		/// </summary>
		protected virtual void setDefaultExpressions()
		{
			expressions = new Dictionary<string, Expression>();
			foreach (CriterionElementAttribute attr in typeof(T).GetCustomAttributes<CriterionElementAttribute>())
			{
				AddExpression(attr, null);
			}
			foreach (PropertyInfo property in typeof(T).GetProperties())
			{
				foreach (CriterionElementAttribute attr in property.GetCustomAttributes<CriterionElementAttribute>())
				{
					AddExpression(attr, property.Name);
				}
			}
		}

		private void AddExpression(CriterionElementAttribute attr, string property)
		{
			string suffix = attr.value == Condition.DATE_FROM ? "From" : attr.value == Condition.DATE_TO ? "To" : "";
			string key = attr.name ?? property + suffix;
			expressions[key] = new Expression(attr.value, attr.field ?? property ?? attr.name, false, false, key, null);
		}

		/// <summary>Выражение по ключу; неизвестный ключ - KeyNotFoundException.</summary>
		public Expression getExpression(string key)
		{
			return expressions[key];
		}

		/// <summary>
		/// Сортировка по полю: clear - убрать прочие поля, isDefault - восстанавливать её в defaultFind.
		/// </summary>
		protected void setSort(string fieldName, bool clear, bool isDefault, SortField.Order order)
		{
			SetSort(sortFields, fieldName, clear, order);
			if (isDefault)
			{
				SetSort(defaultSortFields, fieldName, clear, order);
			}
		}

		private static void SetSort(IList<SortField> sorts, string fieldName, bool clear, SortField.Order order)
		{
			if (clear)
			{
				sorts.Clear();
			}
			SortField existing = sorts.FirstOrDefault(s => s.FieldName == fieldName);
			if (existing != null)
			{
				sorts.Remove(existing);
			}
			sorts.Insert(0, new SortField(fieldName, order));
		}

		/// <summary>Сортирует по полю (повторно - в обратном порядке) и выбирает список заново.</summary>
		public void sort(string fieldName)
		{
			SortField current = getSortField(fieldName);
			setSort(fieldName, true, false, current != null && current.isAsc() ? SortField.Order.DESC : SortField.Order.ASC);
			updateList();
		}

		/// <summary>Поле сортировки; null, если по нему не сортируется.</summary>
		public SortField getSortField(string fieldName)
		{
			return sortFields.FirstOrDefault(s => s.FieldName == fieldName);
		}

		public Scroller<T> getScroller()
		{
			return scroller;
		}

		/// <summary>Выбирает текущую страницу по выражениям и сортировке.</summary>
		protected virtual IList<T> updateList()
		{
			scroller = getModelManager().getList(scroller, expressions.Values, sortFields);
			list = scroller.RetList;
			return list;
		}

		/// <summary>Поиск с первой страницы по текущим выражениям.</summary>
		public void find()
		{
			scroller.StartPos = 0;
			scroller.GetAllRowCount = true;
			updateList();
		}

		/// <summary>Поиск с выражениями и сортировкой по умолчанию.</summary>
		public void defaultFind()
		{
			setDefaultExpressions();
			sortFields = new List<SortField>(defaultSortFields);
			find();
		}

		/// <summary>Номер текущей страницы, с единицы.</summary>
		public int getPage()
		{
			return scroller.RowCount > 0 ? scroller.StartPos / scroller.RowCount + 1 : 1;
		}

		public int getPageAmount()
		{
			return scroller.RowCount > 0 ? Math.Max(1, (scroller.AllRowCount + scroller.RowCount - 1) / scroller.RowCount) : 1;
		}

		/// <summary>Переход на страницу с номером page (с единицы).</summary>
		public void setPage(int page)
		{
			scroller.StartPos = Math.Max(0, (page - 1) * scroller.RowCount);
			updateList();
		}

		/// <summary>Смещение первой записи страницы (с нуля).</summary>
		public int getFirst()
		{
			return scroller.StartPos;
		}

		/// <summary>Номер последней записи страницы (с единицы).</summary>
		public int getLast()
		{
			return scroller.StartPos + List.Count;
		}

		public int getAllRowCount()
		{
			return scroller.AllRowCount;
		}

		public void first()
		{
			setPage(1);
		}

		public void prev()
		{
			setPage(getPage() - 1);
		}

		public void next()
		{
			setPage(getPage() + 1);
		}

		public void last()
		{
			setPage(getPageAmount());
		}
	}
}
