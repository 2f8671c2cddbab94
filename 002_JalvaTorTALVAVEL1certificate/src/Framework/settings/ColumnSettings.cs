/*
 * Layout of one grid column, serialized by XmlSerializer as attributes inside GridSettings.
 */
using System.Xml.Serialization;

namespace JalvaTor.Framework.settings
{
	/// <summary>
	/// Колонка таблицы: видимость, порядок показа, исходный порядок и ширина.
	/// </summary>
	public class ColumnSettings
	{
		/// <summary>
		/// XmlSerializer needs this parameterless constructor.
		/// </summary>
		public ColumnSettings() { }

		public ColumnSettings(string name, bool visible, int displayIndex, int columnOrder, int width)
		{
			Name = name;
			Visible = visible;
			DisplayIndex = displayIndex;
			ColumnOrder = columnOrder;
			Width = width;
		}

		[XmlAttribute] public string Name { get; set; }
		[XmlAttribute] public bool Visible { get; set; }
		[XmlAttribute] public int DisplayIndex { get; set; }
		[XmlAttribute] public int ColumnOrder { get; set; }
		[XmlAttribute] public int Width { get; set; }
	}
}
