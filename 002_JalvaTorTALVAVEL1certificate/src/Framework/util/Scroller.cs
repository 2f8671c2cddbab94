using System.Collections.Generic;

namespace JalvaTor.Framework.util
{
	/// <summary>
	/// Страница списка: смещение, размер страницы (0 и меньше - все записи), число всех записей и сами записи.
	/// </summary>
	public class Scroller<T>
	{
		public Scroller()
		{
			RetList = new List<T>();
		}

		public int StartPos { get; set; }

		public int RowCount { get; set; }

		public int AllRowCount { get; set; }

		/// <summary>Считать ли число всех записей при выборке.</summary>
		public bool GetAllRowCount { get; set; }

		public IList<T> RetList { get; set; }

		/// <summary>Номер страницы, который помнит форма списка.</summary>
		public int SelectPos { get; set; }

		public bool hasPrev()
		{
			return StartPos > 0;
		}

		public bool hasNext()
		{
			return RowCount > 0 && StartPos + RowCount < AllRowCount;
		}
	}
}
