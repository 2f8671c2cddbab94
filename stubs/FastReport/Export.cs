// Stand-in for FastReport.Net (the commercial report engine, not served by any package registry),
// written for this project from its callers: export of the prepared pages, here only to PDF.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace FastReport.Export
{
	public abstract class ExportBase
	{
		internal abstract void Write(List<PreparedPage> pages, string fileName);
	}
}

namespace FastReport.Export.Pdf
{
	/// <summary>
	/// Writes a PDF 1.4 file: each line as text in the report's TrueType font, embedded whole as a
	/// Type0 (Identity-H) font, so Cyrillic shows and can be copied (ToUnicode map).
	/// </summary>
	public class PDFExport : ExportBase
	{
		private const float PointsPerMm = 72f / 25.4f;

		private readonly List<long> offsets = new List<long>();
		private Stream output;

		internal override void Write(List<PreparedPage> pages, string fileName)
		{
			ReportFont font = ReportFont.Default;
			SortedDictionary<ushort, char> used = new SortedDictionary<ushort, char>();
			foreach (PreparedPage page in pages)
			{
				foreach (PreparedLine line in page.Lines)
				{
					foreach (char c in line.Text) used[font.Glyph(c)] = c;
				}
			}

			offsets.Clear();
			using (output = new FileStream(fileName, FileMode.Create))
			{
				// Objects: 1 catalog, 2 page tree, 3-7 the font, then a page and its content each.
				Write("%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
				StringBuilder kids = new StringBuilder();
				for (int i = 0; i < pages.Count; i++) kids.Append(8 + 2 * i).Append(" 0 R ");
				Object(1, "<< /Type /Catalog /Pages 2 0 R >>");
				Object(2, "<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");

				string name = Name(Path.GetFileNameWithoutExtension(font.FileName));
				Object(3, "<< /Type /Font /Subtype /Type0 /BaseFont /" + name + " /Encoding /Identity-H /DescendantFonts [4 0 R] /ToUnicode 7 0 R >>");
				StringBuilder widths = new StringBuilder();
				foreach (ushort glyph in used.Keys) widths.Append(glyph).Append(" [").Append(font.Width(glyph)).Append("] ");
				Object(4, "<< /Type /Font /Subtype /CIDFontType2 /BaseFont /" + name
					+ " /CIDSystemInfo << /Registry (Adobe) /Ordering (Identity) /Supplement 0 >> /FontDescriptor 5 0 R /CIDToGIDMap /Identity /W [" + widths + "] >>");
				Object(5, "<< /Type /FontDescriptor /FontName /" + name + " /Flags 32 /FontBBox [" + Em(font, font.XMin) + " " + Em(font, font.YMin) + " "
					+ Em(font, font.XMax) + " " + Em(font, font.YMax) + "] /ItalicAngle 0 /Ascent " + Em(font, font.Ascent) + " /Descent " + Em(font, font.Descent)
					+ " /CapHeight " + Em(font, font.Ascent) + " /StemV 80 /FontFile2 6 0 R >>");
				Stream(6, "/Length1 " + font.Data.Length + " /Filter /FlateDecode", Compress(font.Data));
				Stream(7, "", Encoding.ASCII.GetBytes(ToUnicode(used)));

				for (int i = 0; i < pages.Count; i++)
				{
					PreparedPage page = pages[i];
					Object(8 + 2 * i, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + Number(page.Width * PointsPerMm) + " " + Number(page.Height * PointsPerMm)
						+ "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (9 + 2 * i) + " 0 R >>");
					Stream(9 + 2 * i, "", Encoding.ASCII.GetBytes(Content(page, font)));
				}

				long xref = output.Position;
				StringBuilder table = new StringBuilder("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
				foreach (long offset in offsets) table.Append(offset.ToString("0000000000")).Append(" 00000 n \n");
				table.Append("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
				Write(table.ToString());
			}
		}

		/// <summary>Each line placed with its baseline one ascent below its top.</summary>
		private static string Content(PreparedPage page, ReportFont font)
		{
			StringBuilder content = new StringBuilder("BT\n/F1 " + Number(page.FontSize * PointsPerMm) + " Tf\n");
			float ascent = page.FontSize * font.Ascent / font.UnitsPerEm;
			foreach (PreparedLine line in page.Lines)
			{
				content.Append("1 0 0 1 " + Number(line.X * PointsPerMm) + " " + Number((page.Height - line.Y - ascent) * PointsPerMm) + " Tm <");
				foreach (char c in line.Text) content.Append(font.Glyph(c).ToString("X4"));
				content.Append("> Tj\n");
			}
			return content.Append("ET\n").ToString();
		}

		private static string ToUnicode(SortedDictionary<ushort, char> used)
		{
			StringBuilder map = new StringBuilder("/CIDInit /ProcSet findresource begin\n12 dict begin\nbegincmap\n"
				+ "/CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0 >> def\n/CMapName /Adobe-Identity-UCS def\n/CMapType 2 def\n"
				+ "1 begincodespacerange\n<0000> <FFFF>\nendcodespacerange\n");
			List<KeyValuePair<ushort, char>> pairs = new List<KeyValuePair<ushort, char>>(used);
			// At most 100 entries per block.
			for (int start = 0; start < pairs.Count; start += 100)
			{
				int count = System.Math.Min(100, pairs.Count - start);
				map.Append(count + " beginbfchar\n");
				for (int i = start; i < start + count; i++)
				{
					map.Append("<" + pairs[i].Key.ToString("X4") + "> <" + ((int)pairs[i].Value).ToString("X4") + ">\n");
				}
				map.Append("endbfchar\n");
			}
			return map.Append("endcmap\nCMapName currentdict /CMap defineresource pop\nend\nend\n").ToString();
		}

		/// <summary>zlib format (RFC 1950): header, raw deflate, Adler-32.</summary>
		private static byte[] Compress(byte[] data)
		{
			MemoryStream result = new MemoryStream();
			result.WriteByte(0x78);
			result.WriteByte(0x9C);
			using (DeflateStream deflate = new DeflateStream(result, CompressionMode.Compress, true))
			{
				deflate.Write(data, 0, data.Length);
			}
			uint a = 1, b = 0;
			foreach (byte value in data)
			{
				a = (a + value) % 65521;
				b = (b + a) % 65521;
			}
			uint adler = (b << 16) | a;
			result.WriteByte((byte)(adler >> 24));
			result.WriteByte((byte)(adler >> 16));
			result.WriteByte((byte)(adler >> 8));
			result.WriteByte((byte)adler);
			return result.ToArray();
		}

		private void Object(int number, string body)
		{
			offsets.Add(output.Position);
			Write(number + " 0 obj\n" + body + "\nendobj\n");
		}

		private void Stream(int number, string entries, byte[] data)
		{
			offsets.Add(output.Position);
			Write(number + " 0 obj\n<< /Length " + data.Length + " " + entries + " >>\nstream\n");
			output.Write(data, 0, data.Length);
			Write("\nendstream\nendobj\n");
		}

		private void Write(string text)
		{
			byte[] bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(text);
			output.Write(bytes, 0, bytes.Length);
		}

		private static string Name(string text)
		{
			StringBuilder name = new StringBuilder();
			foreach (char c in text)
			{
				if (c < 128 && char.IsLetterOrDigit(c) || c == '-') name.Append(c);
			}
			return name.ToString();
		}

		private static int Em(ReportFont font, int value)
		{
			return value * 1000 / font.UnitsPerEm;
		}

		private static string Number(float value)
		{
			return value.ToString("0.##", CultureInfo.InvariantCulture);
		}
	}
}
