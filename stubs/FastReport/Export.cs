// Stand-in for FastReport.Net (the commercial report engine, not served by any package registry),
// written for this project from its callers: export of the prepared pages, here only to PDF.
using System.Collections.Generic;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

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
	/// PDFsharp writes the pages: each line as text in the report's font, which it embeds
	/// (the glyphs used), so Cyrillic shows and can be copied.
	/// </summary>
	public class PDFExport : ExportBase
	{
		private const double PointsPerMm = 72 / 25.4;

		internal override void Write(List<PreparedPage> pages, string fileName)
		{
			using (PdfDocument document = new PdfDocument())
			{
				foreach (PreparedPage page in pages)
				{
					PdfPage pdfPage = document.AddPage();
					pdfPage.Width = XUnit.FromMillimeter(page.Width);
					pdfPage.Height = XUnit.FromMillimeter(page.Height);
					XFont font = ReportFont.Create(page.FontSize * PointsPerMm);
					using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
					{
						foreach (PreparedLine line in page.Lines)
						{
							// Top left: the baseline lies one ascent below the line's top, as on the screen.
							if (line.Text != "") graphics.DrawString(line.Text, font, XBrushes.Black, line.X * PointsPerMm, line.Y * PointsPerMm, XStringFormats.TopLeft);
						}
					}
				}
				document.Save(fileName);
			}
		}
	}
}
