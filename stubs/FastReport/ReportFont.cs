// Stand-in for FastReport.Net (the commercial report engine, not served by any package registry),
// written for this project from its callers: the one font of the prepared pages. It is a TrueType
// file with Cyrillic letters, read here for glyph numbers and widths (line wrapping, PDF) and
// drawn by GDI+ on the screen and the printer, so both measure text alike.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Text;

namespace FastReport
{
	internal class ReportFont
	{
		private static ReportFont defaultFont;

		private readonly Dictionary<char, ushort> glyphs = new Dictionary<char, ushort>();
		private readonly ushort[] advances;

		public static ReportFont Default
		{
			get
			{
				if (defaultFont == null) defaultFont = new ReportFont(FindFile());
				return defaultFont;
			}
		}

		public readonly string FileName;
		public readonly byte[] Data;
		public readonly int UnitsPerEm, Ascent, Descent, XMin, YMin, XMax, YMax;

		/// <summary>
		/// The installed family of the file (every candidate lies in a system font folder);
		/// Mono's GDI+ draws only empty boxes with a family from a PrivateFontCollection.
		/// </summary>
		public readonly FontFamily Family;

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

		private ReportFont(string fileName)
		{
			FileName = fileName;
			Data = File.ReadAllBytes(fileName);
			using (PrivateFontCollection collection = new PrivateFontCollection())
			{
				collection.AddFontFile(fileName);
				Family = new FontFamily(collection.Families[0].Name);
			}

			int head = Table("head"), hhea = Table("hhea"), hmtx = Table("hmtx"), maxp = Table("maxp");
			UnitsPerEm = U16(head + 18);
			XMin = S16(head + 36);
			YMin = S16(head + 38);
			XMax = S16(head + 40);
			YMax = S16(head + 42);
			Ascent = S16(hhea + 4);
			Descent = S16(hhea + 6);
			int metricCount = U16(hhea + 34);
			advances = new ushort[U16(maxp + 4)];
			for (int i = 0; i < advances.Length; i++)
			{
				advances[i] = (ushort)U16(hmtx + 4 * Math.Min(i, metricCount - 1));
			}
			ReadCmap(Table("cmap"));
		}

		/// <summary>Glyph number of a character; 0 (the empty box) when the font lacks it.</summary>
		public ushort Glyph(char c)
		{
			ushort glyph;
			return glyphs.TryGetValue(c, out glyph) ? glyph : (ushort)0;
		}

		/// <summary>Advance width of a glyph in thousandths of the em.</summary>
		public int Width(ushort glyph)
		{
			return advances[glyph] * 1000 / UnitsPerEm;
		}

		public float Measure(string text, float size)
		{
			float width = 0;
			foreach (char c in text) width += advances[Glyph(c)];
			return width * size / UnitsPerEm;
		}

		/// <summary>
		/// Splits text at line breaks, then at spaces so that each piece fits the width; a word
		/// wider than the line is cut where it fills it.
		/// </summary>
		public List<string> Wrap(string text, float size, float width)
		{
			List<string> result = new List<string>();
			foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
			{
				string line = "";
				foreach (string word in paragraph.Split(' '))
				{
					string candidate = line == "" ? word : line + " " + word;
					if (Measure(candidate, size) <= width)
					{
						line = candidate;
						continue;
					}
					if (line != "") result.Add(line);
					line = word;
					while (line.Length > 1 && Measure(line, size) > width)
					{
						int fit = line.Length - 1;
						while (fit > 1 && Measure(line.Substring(0, fit), size) > width) fit--;
						result.Add(line.Substring(0, fit));
						line = line.Substring(fit);
					}
				}
				result.Add(line);
			}
			return result;
		}

		private int Table(string tag)
		{
			int count = U16(4);
			for (int i = 0; i < count; i++)
			{
				int record = 12 + 16 * i;
				if (Encoding.ASCII.GetString(Data, record, 4) == tag) return (int)U32(record + 8);
			}
			throw new InvalidDataException("В шрифте " + FileName + " нет таблицы " + tag);
		}

		/// <summary>Reads the Windows Unicode (3, 1) character map, format 4.</summary>
		private void ReadCmap(int cmap)
		{
			int subtable = -1;
			for (int i = 0; i < U16(cmap + 2); i++)
			{
				int record = cmap + 4 + 8 * i;
				if (U16(record) == 3 && U16(record + 2) == 1) subtable = cmap + (int)U32(record + 4);
			}
			if (subtable < 0 || U16(subtable) != 4) throw new InvalidDataException("В шрифте " + FileName + " нет карты символов Unicode");
			int segments = U16(subtable + 6) / 2;
			int ends = subtable + 14, starts = ends + 2 * segments + 2, deltas = starts + 2 * segments, offsets = deltas + 2 * segments;
			for (int s = 0; s < segments; s++)
			{
				int start = U16(starts + 2 * s), end = U16(ends + 2 * s), delta = U16(deltas + 2 * s), offset = U16(offsets + 2 * s);
				for (int c = start; c <= end && c != 0xFFFF; c++)
				{
					int glyph = offset == 0 ? c + delta : U16(offsets + 2 * s + offset + 2 * (c - start));
					if (offset != 0 && glyph != 0) glyph += delta;
					glyph &= 0xFFFF;
					if (glyph != 0 && glyph < advances.Length) glyphs[(char)c] = (ushort)glyph;
				}
			}
		}

		private int U16(int offset)
		{
			return (Data[offset] << 8) | Data[offset + 1];
		}

		private int S16(int offset)
		{
			return (short)U16(offset);
		}

		private uint U32(int offset)
		{
			return (uint)((Data[offset] << 24) | (Data[offset + 1] << 16) | (Data[offset + 2] << 8) | Data[offset + 3]);
		}
	}
}
