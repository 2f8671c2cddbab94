// Stand-in for FastReport.Net (the commercial report engine, not served by any package registry),
// written for this project from its callers: the report objects the code looks up by name, the
// prepared pages they lay out, and the one font of those pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Xml;
using FastReport.Data;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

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
			float size = FontSize * 25.4f / 72f;
			float lineHeight = size * 1.25f;
			List<PreparedPage> result = new List<PreparedPage>();
			PreparedPage current = new PreparedPage(PaperWidth, PaperHeight, size);
			result.Add(current);
			float y = TopMargin;
			foreach (KeyValuePair<float, string> line in lines)
			{
				foreach (string piece in ReportFont.Wrap(line.Value, size, PaperWidth - LeftMargin - RightMargin - line.Key))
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
					path.AddString(line.Text, ReportFont.Family, (int)FontStyle.Regular, FontSize, new PointF(line.X, line.Y), StringFormat.GenericTypographic);
				}
				graphics.FillPath(Brushes.Black, path);
			}
		}
	}

	/// <summary>
	/// The one font of the prepared pages: a system TrueType file with Cyrillic letters. PDFsharp
	/// reads it through this resolver to measure the lines and to embed it in the PDF; GDI+ draws
	/// its installed family on the screen and the printer, so all of them measure text alike.
	/// </summary>
	internal class ReportFont : IFontResolver
	{
		private static readonly string FileName = FindFile();
		private static readonly XGraphics measure;

		/// <summary>
		/// The installed family of the file (every candidate lies in a system font folder);
		/// Mono's GDI+ draws only empty boxes with a family from a PrivateFontCollection.
		/// </summary>
		public static readonly FontFamily Family;

		static ReportFont()
		{
			using (PrivateFontCollection collection = new PrivateFontCollection())
			{
				collection.AddFontFile(FileName);
				Family = new FontFamily(collection.Families[0].Name);
			}
			GlobalFontSettings.FontResolver = new ReportFont();
			measure = XGraphics.CreateMeasureContext(new XSize(1000, 1000), XGraphicsUnit.Point, XPageDirection.Downwards);
		}

		private static string FindFile()
		{
			string[] candidates =
			{
				"/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
				"/usr/share/fonts/truetype/liberation/LiberationSans-Regular.ttf",
				"/usr/share/fonts/truetype/liberation2/LiberationSans-Regular.ttf",
				Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
			};
			foreach (string candidate in candidates)
			{
				if (File.Exists(candidate)) return candidate;
			}
			throw new FileNotFoundException("Не найден шрифт TrueType с кириллицей: " + string.Join(", ", candidates));
		}

		/// <param name="size">Em size in points.</param>
		public static XFont Create(double size)
		{
			return new XFont(Family.Name, size);
		}

		/// <summary>Every family PDFsharp asks for is the one file.</summary>
		public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
		{
			return new FontResolverInfo(FileName);
		}

		public byte[] GetFont(string faceName)
		{
			return File.ReadAllBytes(faceName);
		}

		/// <summary>Width of the text in millimetres.</summary>
		private static float Measure(string text, XFont font)
		{
			return (float)measure.MeasureString(text, font).Width * 25.4f / 72;
		}

		/// <summary>
		/// Splits text at line breaks, then at spaces so that each piece fits the width; a word
		/// wider than the line is cut where it fills it. Size and width in millimetres.
		/// </summary>
		public static List<string> Wrap(string text, float size, float width)
		{
			XFont font = Create(size * 72 / 25.4);
			List<string> result = new List<string>();
			foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
			{
				string line = "";
				foreach (string word in paragraph.Split(' '))
				{
					string candidate = line == "" ? word : line + " " + word;
					if (Measure(candidate, font) <= width)
					{
						line = candidate;
						continue;
					}
					if (line != "") result.Add(line);
					line = word;
					while (line.Length > 1 && Measure(line, font) > width)
					{
						int fit = line.Length - 1;
						while (fit > 1 && Measure(line.Substring(0, fit), font) > width) fit--;
						result.Add(line.Substring(0, fit));
						line = line.Substring(fit);
					}
				}
				result.Add(line);
			}
			return result;
		}
	}
}
