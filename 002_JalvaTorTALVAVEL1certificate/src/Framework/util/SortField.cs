/*
 * Pairs a field name with an ascending or descending order; the name is fixed, but the order can
 * change later.
 */
namespace JalvaTor.Framework.util
{
	/// <summary>
	/// Поле сортировки списка.
	/// </summary>
	public class SortField
	{
		public enum Order { ASC, DESC }

		public SortField(string fieldName, Order orders)
		{
			FieldName = fieldName;
			Orders = orders;
		}

		public string FieldName { get; private set; }

		public Order Orders { get; set; }

		public bool isAsc()
		{
			return Orders == Order.ASC;
		}
	}
}
