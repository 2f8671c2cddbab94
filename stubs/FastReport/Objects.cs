// Stand-in for FastReport.Net (the commercial report engine, not served by any package registry),
// written for this project from its callers: the report objects the code looks up by name, and
// the prepared pages they lay out.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml;
using FastReport.Data;

namespace FastReport
{
	public class Base
	{
		public string Name { get; set; }
	}

	public class DataBand : Base
	{
		/// <summary>Prepare prints the rows of this source as numbered blocks.</summary>
		public DataSourceBase DataSource { get; set; }
	}

	/// <summary>A page of the template; sizes and margins in millimetres.</summary>
	public class ReportPage : Base
	{
		/// <summary>Text size in points.</summary>
		private const float FontSize = 9f;

		internal readonly List<DataBand> Bands = new List<DataBand>();

		internal ReportPage(XmlElement element)
		{
			Name = element.GetAttribute("Name");
			PaperWidth = Attribute(element, "PaperWidth", 210);
			PaperHeight = Attribute(element, "PaperHeight", 297);
			LeftMargin = Attribute(element, "LeftMargin", 10);
			TopMargin = Attribute(element, "TopMargin", 10);
			RightMargin = Attribute(element, "RightMargin", 10);
			BottomMargin = Attribute(element, "BottomMargin", 10);
		}

		internal float PaperWidth { get; private set; }
		internal float PaperHeight { get; private set; }

		public float LeftMargin { get; set; }
		public float TopMargin { get; set; }
		public float RightMargin { get; set; }
		public float BottomMargin { get; set; }

		private static float Attribute(XmlElement element, string name, float defaultValue)
		{
			string value = element.GetAttribute(name);
			return value == "" ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Wraps the (indent, text) lines to the width between the margins and starts a new page
		/// when the next line would cross the bottom margin.
		/// </summary>
		internal List<PreparedPage> Layout(List<KeyValuePair<float, string>> lines)
		{
			ReportFont font = ReportFont.Default;
			float size = FontSize * 25.4f / 72f;
			float lineHeight = size * 1.25f;
			List<PreparedPage> result = new List<PreparedPage>();
			PreparedPage current = new PreparedPage(PaperWidth, PaperHeight, size);
			result.Add(current);
			float y = TopMargin;
			foreach (KeyValuePair<float, string> line in lines)
			{
				foreach (string piece in font.Wrap(line.Value, size, PaperWidth - LeftMargin - RightMargin - line.Key))
				{
					if (y + lineHeight > PaperHeight - BottomMargin && current.Lines.Count > 0)
					{
						current = new PreparedPage(PaperWidth, PaperHeight, size);
						result.Add(current);
						y = TopMargin;
					}
					current.Lines.Add(new PreparedLine { X = LeftMargin + line.Key, Y = y, Text = piece });
					y += lineHeight;
				}
			}
			return result;
		}
	}

	internal class PreparedLine
	{
		/// <summary>Top left corner of the line, in millimetres from the page's top left corner.</summary>
		public float X, Y;
		public string Text;
	}

	internal class PreparedPage
	{
		public readonly float Width, Height, FontSize;
		public readonly List<PreparedLine> Lines = new List<PreparedLine>();

		/// <param name="fontSize">Em size in millimetres.</param>
		public PreparedPage(float width, float height, float fontSize)
		{
			Width = width;
			Height = height;
			FontSize = fontSize;
		}

		/// <summary>
		/// Draws the lines as filled outlines; the graphics' world units must be millimetres.
		/// Mono's printer graphics places DrawString text in points while shapes go in hundredths
		/// of an inch, so text outlines keep both at the same place.
		/// </summary>
		public void Draw(Graphics graphics)
		{
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (GraphicsPath path = new GraphicsPath())
			{
				foreach (PreparedLine line in Lines)
				{
					path.AddString(line.Text, ReportFont.Default.Family, (int)FontStyle.Regular, FontSize, new PointF(line.X, line.Y), StringFormat.GenericTypographic);
				}
				graphics.FillPath(Brushes.Black, path);
			}
		}
	}
}
