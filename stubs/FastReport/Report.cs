// Stand-in for FastReport.Net (the commercial report engine, not served by any package registry),
// written for this project from its callers. Report.Load reads a .frx that names a page and a data
// band, RegisterData keeps the business objects, Prepare lays their public values out as text
// lines, ShowPrepared/Show show them, Print prints them and Export writes them (PDFExport).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;
using FastReport.Data;
using FastReport.Export;
using FastReport.Preview;

namespace FastReport
{
	public class Report : IDisposable
	{
		private readonly List<ReportPage> pages = new List<ReportPage>();
		private readonly List<DataSourceBase> dataSources = new List<DataSourceBase>();

		internal List<PreparedPage> PreparedPages { get; private set; }

		/// <summary>Where Show/ShowPrepared put the prepared pages; null opens a window.</summary>
		public PreviewControl Preview { get; set; }

		/// <summary>Reads the ReportPage elements of the .frx and their DataBand elements.</summary>
		public void Load(string fileName)
		{
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			pages.Clear();
			foreach (XmlElement pageElement in document.DocumentElement.SelectNodes("ReportPage"))
			{
				ReportPage page = new ReportPage(pageElement);
				foreach (XmlElement bandElement in pageElement.SelectNodes("DataBand"))
				{
					page.Bands.Add(new DataBand { Name = bandElement.GetAttribute("Name") });
				}
				pages.Add(page);
			}
		}

		public void RegisterData(IEnumerable data, string name, BOConverterFlags flags, int maxNestingLevel)
		{
			dataSources.Add(new DataSourceBase(name, data, flags));
		}

		public void RegisterData(IEnumerable data, string name)
		{
			RegisterData(data, name, BOConverterFlags.None, 1);
		}

		/// <summary>A page or a band by name, or null.</summary>
		public Base FindObject(string name)
		{
			foreach (ReportPage page in pages)
			{
				if (page.Name == name) return page;
				DataBand band = page.Bands.Find(b => b.Name == name);
				if (band != null) return band;
			}
			return null;
		}

		public DataSourceBase GetDataSource(string name)
		{
			return dataSources.Find(d => d.Name == name);
		}

		/// <summary>
		/// Each data source in the order registered: a heading per row (numbered when the row
		/// comes from a band's source), then "Name: value" for each of the row's non-empty values.
		/// </summary>
		public void Prepare()
		{
			PreparedPages = new List<PreparedPage>();
			foreach (ReportPage page in pages)
			{
				List<KeyValuePair<float, string>> lines = new List<KeyValuePair<float, string>>();
				foreach (DataSourceBase dataSource in dataSources)
				{
					bool inBand = page.Bands.Exists(b => b.DataSource == dataSource);
					int rowNo = 0;
					foreach (object row in dataSource.Data)
					{
						rowNo++;
						if (lines.Count > 0) lines.Add(new KeyValuePair<float, string>(0, ""));
						lines.Add(new KeyValuePair<float, string>(0, inBand ? dataSource.Name + " " + rowNo : dataSource.Name));
						foreach (KeyValuePair<string, string> value in dataSource.GetValues(row))
						{
							lines.Add(new KeyValuePair<float, string>(5, value.Key + ": " + value.Value));
						}
					}
				}
				PreparedPages.AddRange(page.Layout(lines));
			}
		}

		/// <summary>Shows the prepared pages in Preview, or else in a modal window.</summary>
		public void ShowPrepared()
		{
			if (Preview != null)
			{
				Preview.ShowPages(PreparedPages);
				return;
			}
			using (Form form = new Form())
			{
				PreviewControl previewControl = new PreviewControl();
				previewControl.Dock = DockStyle.Fill;
				form.Text = "Предварительный просмотр";
				form.Size = new System.Drawing.Size(880, 900);
				form.StartPosition = FormStartPosition.CenterScreen;
				form.Controls.Add(previewControl);
				previewControl.ShowPages(PreparedPages);
				form.ShowDialog();
			}
		}

		public void Show()
		{
			Prepare();
			ShowPrepared();
		}

		/// <summary>Prints the prepared pages on the default printer.</summary>
		public void Print()
		{
			int pageIndex = 0;
			using (PrintDocument document = new PrintDocument())
			{
				document.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					// The printer's graphics count in hundredths of an inch; the pages in millimetres.
					e.Graphics.ScaleTransform(100f / 25.4f, 100f / 25.4f);
					PreparedPages[pageIndex].Draw(e.Graphics);
					pageIndex++;
					e.HasMorePages = pageIndex < PreparedPages.Count;
				};
				document.Print();
			}
		}

		public void Export(ExportBase export, string fileName)
		{
			export.Write(PreparedPages, fileName);
		}

		public void Dispose()
		{
			// Nothing unmanaged is held: the font is shared by all reports.
		}
	}
}
