/*
 * Layout of one named grid, its row-header width and column list, serialized inside FormSettings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTor.Framework.settings
{
	/// <summary>
	/// Раскладка таблицы: ширина заголовков строк и колонки.
	/// </summary>
	public class GridSettings
	{
		/// <summary>
		/// Serializer constructor, which still creates an empty column list.
		/// </summary>
		public GridSettings() : this(null) { }

		public GridSettings(string gridName)
		{
			Name = gridName;
			ColumnSettingsList = new List<ColumnSettings>();
		}

		[XmlAttribute]
		public string Name { get; set; }

		public int RowHeadersWidth { get; set; }

		public List<ColumnSettings> ColumnSettingsList { get; set; }
	}
}
