using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastReport.Preview;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;
using JalvaTor.TALVAVEL1_certificate.Forms.editor;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using Xunit;

namespace JalvaTor.Tests
{
	/// <summary>Preview, print and PDF of a certificate from the list, the editor and the main window.</summary>
	[Collection("db")]
	public class PrintTests
	{
		/// <summary>A valid certificate of a new workstation (chamber idx), with one item.</summary>
		static Certificate NewCertificate(int idx, string title)
		{
			Arm arm = Database.NewArm(idx);
			var c = new Certificate(CertificateFormat.Format5)
			{
				Arm = arm, ReferenceNo = "6" + idx + "000001", BlankNo = 8000000 + idx, Status = (int)CertificateStatus.PROJECT,
				Issued = DateTime.Today, Declaration = DateTime.Today, Sender = "ООО Экспортер " + idx, Recipient = "Импортер " + idx,
				MadeIn = "Российская Федерация", DeclaratorFio = "Петров П. П.", Expert = "admin"
			};
			CertificateItem item = c.AddCertificateItem();
			item.Title = title;
			item.Idx = 1;
			item.Quantity = "12";
			return CertificateManager.Instance.createModel(c);
		}

		/// <summary>The certificate list of the main window, newest first.</summary>
		static FrmCertificates OpenList(FrmMainForm main)
		{
			Ui.Click(main, "btnList_Click");
			Ui.Pump();
			return main.MdiChildren.OfType<FrmCertificates>().Single();
		}

		/// <summary>Runs a job that opens modal windows, closes each and returns the ink of each preview among them.</summary>
		static List<List<Point>> Previewed(Action job)
		{
			var shown = new List<List<Point>>();
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
				{
					shown.AddRange(form.Controls.OfType<PreviewControl>().Select(Ink));
					form.DialogResult = DialogResult.Cancel;
				}
			};
			timer.Start();
			try { job(); }
			finally { timer.Stop(); timer.Dispose(); }
			return shown;
		}

		/// <summary>The dark pixels (the text) that a preview draws, drawn into a bitmap of 96 dpi.</summary>
		static List<Point> Ink(PreviewControl preview)
		{
			var ink = new List<Point>();
			using (var shot = new Bitmap(preview.Width, preview.Height))
			{
				preview.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
				for (int y = 0; y < shot.Height; y++)
					for (int x = 0; x < shot.Width; x++)
						if (shot.GetPixel(x, y).GetBrightness() < 0.4f) ink.Add(new Point(x, y));
			}
			return ink;
		}

		[Fact]
		public void ViewFromTheListShowsTheCertificateInAPreviewWindow()
		{
			NewCertificate(801, "Стол дубовый");
			using (var main = Ui.OpenMain())
			{
				FrmCertificates list = OpenList(main);
				List<List<Point>> shown = Previewed(() => list.btnViewWe_Click(list, EventArgs.Empty));
				Assert.NotEmpty(Assert.Single(shown));
			}
		}

		[Fact]
		public void EditorPreviewTabShowsTheValuesBeingEdited()
		{
			Certificate c = NewCertificate(802, "Шкаф");
			using (var main = Ui.OpenMain())
			{
				FrmCertificates list = OpenList(main);
				var editor = new FrmEditor(CertificateFormMode.EDIT, CertificateManager.Instance.findModelById(c.Id), list);
				editor.Show();
				Ui.Pump();
				var tabs = Ui.Get<TabControl>(editor, "tabControl1");
				var preview = Ui.Get<PreviewControl>(editor, "previewControl1");
				tabs.SelectedIndex = 1;
				Ui.Pump();
				List<Point> saved = Ink(preview);
				tabs.SelectedIndex = 0;
				Ui.Get<RichTextBox>(editor, "tbSender").Text = "ООО Новый экспортер";
				Ui.Get<RichTextBox>(editor, "tbSender").DataBindings["Text"].WriteValue();
				tabs.SelectedIndex = 1;
				Ui.Pump();
				Assert.Equal(1, tabs.SelectedIndex);
				Assert.NotEmpty(saved);
				Assert.NotEqual(saved, Ink(preview));
				editor.Dispose();
			}
		}

		[Fact]
		public void IssueOffersToPrintThatCertificateOnItsBlank()
		{
			Certificate c = NewCertificate(803, "Кресло");
			using (var main = Ui.OpenMain())
			{
				FrmCertificates list = OpenList(main);
				List<string> dialogs = Ui.AnswerDialogs(() => Ui.Click(list, "contextMenuissueToolStripMenuItem_Click"));
				// Confirmed, then asked whether to print (the box's text is drawn, not a control), then the print form.
				Assert.Equal(new[] { "ActionForm", "MessageBoxForm", "FrmPrintCertificate" }, dialogs.Select(d => d.Split(':')[0]));
				Assert.Contains("Сертификат № " + c.ReferenceNo + ", бланк № " + c.GetBlankNo(), dialogs[2]);
			}
		}

		[Fact]
		public void MainWindowPrintButtonOpensThePrintFormOfTheCurrentCertificate()
		{
			Certificate c = NewCertificate(804, "Диван");
			using (var main = Ui.OpenMain())
			{
				OpenList(main);
				List<string> dialogs = Ui.AnswerDialogs(() => Ui.Click(main, "btnPrint_Click"), DialogResult.Cancel);
				Assert.Contains(dialogs, d => d.StartsWith("FrmPrintCertificate") && d.Contains("Сертификат № " + c.ReferenceNo + ", бланк № " + c.GetBlankNo()));
			}
		}

		[Fact]
		public void ExportWritesTheCertificateToReferenceNoPdfInTheChosenFolder()
		{
			Certificate c = NewCertificate(805, "Комод");
			string pdf = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, c.ReferenceNo + ".pdf");
			File.Delete(pdf);
			using (var main = Ui.OpenMain())
			{
				FrmCertificates list = OpenList(main);
				// The folder dialog is answered OK: it keeps the folder it starts in, the program's own.
				Ui.AnswerDialogs(() => Ui.Click(list, "toPdfToolStripMenuItem_Click"));
			}
			string text = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }).StandardOutput.ReadToEnd();
			Assert.Contains("ReferenceNo: " + c.ReferenceNo, text);
			Assert.Contains("Recipient: Импортер 805", text);
			Assert.Contains("Title: Комод", text);
		}

		[Fact]
		public void MarginsKeptByThePrintFormShiftThePreview()
		{
			Certificate c = NewCertificate(806, "Тумба");
			// The left and top edges of the text that the list's view shows after the print form kept these margins.
			Func<string, string, Point> viewedAfter = (left, top) =>
			{
				var print = new FrmPrintCertificate(c, GlobalContextService.GetCurrentUser());
				Ui.Get<TextBox>(print, "tbLeftMargin").Text = left;
				Ui.Get<TextBox>(print, "tbTopMargin").Text = top;
				// Without a printer the print itself fails; the margins are kept before it.
				Ui.AnswerDialogs(() => Ui.Click(print, "btnPrint_Click"));
				print.Dispose();
				// The main window reloads the user's settings from the database.
				using (var main = Ui.OpenMain())
				{
					FrmCertificates list = OpenList(main);
					List<Point> ink = Previewed(() => list.btnViewWe_Click(list, EventArgs.Empty)).Single();
					return new Point(ink.Min(p => p.X), ink.Min(p => p.Y));
				}
			};
			Point plain = viewedAfter("0", "0"), shifted = viewedAfter("7", "4");
			Assert.Equal(7 * 96 / 25.4, shifted.X - plain.X, 1.0);
			Assert.Equal(4 * 96 / 25.4, shifted.Y - plain.Y, 1.0);
		}
	}
}
