/*
 * Drives FrmWysiwygEditor through its own event handlers on certificates that are built as the
 * certificate list builds them, then checks the pages, the rows, the bound models and what reaches
 * the database. Each test calls NewCertificate, then Open, and then works on Rows. Type, Menu and
 * Choose stand in for typing and clicks, and modal windows are answered by timers that tick inside
 * the modal loop. Save presses the save button, and Saved reads back only the current
 * workstation's certificates. The SIM tests register their workstation with the SyncServer fixture
 * and place a sample document on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;
using JalvaTor.TALVAVEL1_certificate.Forms.controls;
using JalvaTor.TALVAVEL1_certificate.Forms.WysiwygEditor;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using JalvaTor.TALVAVEL1_certificate.util.helper;
using Xunit;

namespace JalvaTor.Tests
{
	/// <summary>The WYSIWYG editor on A4 pages, run on a certificate as FrmCertificates.InitShowWysiwygEditor sets it up.</summary>
	[Collection("db")]
	public class WysiwygTests : IClassFixture<SyncServer>, IDisposable
	{
		const uint NEW = (uint)FormMode.FORM_MODE_NEW;
		/// <summary>
		/// This is static because each test runs on a new instance. Every NewCertificate call
		/// without a registered workstation takes the next index from 410, so no two tests share a
		/// workstation, and Saved filters on that workstation.
		/// </summary>
		static int nextIdx = 410;
		readonly SyncServer server;
		FrmWysiwygEditor editor;
		Arm arm;

		public WysiwygTests(SyncServer server)
		{
			this.server = server;
		}

		public void Dispose() => editor?.Dispose();

		/// <summary>A new certificate of a new workstation, as the list makes it, with goods titled "Товар 1".."Товар n".</summary>
		Certificate NewCertificate(int goods, Arm registered = null)
		{
			arm = registered ?? Database.NewArm(nextIdx++);
			arm.ArmSettings.SetInt("ReferenceNrStart", 1);
			arm.ArmSettings.SetInt("ReferenceNrEnd", 999);
			Certificate c = new CertificateListAction().GetNewModel("RU", CertificateFormat.Format2);
			// Tying the blank number to the workstation id keeps it distinct per test, and
			// ANewCertificate... checks that exactly this number is remembered as LastBlankNr.
			c.BlankNo = 1000000 + arm.Id;
			c.Sender = "ООО Экспортер";
			c.Recipient = "Импортер";
			for (int i = 1; i <= goods; i++) c.AddCertificateItem().Title = "Товар " + i;
			return c;
		}

		/// <summary>The editor as InitShowWysiwygEditor sets it up (its action, CertificateChanged), shown.</summary>
		FrmWysiwygEditor Open(uint mode, Certificate certificate, FrmCertificates list = null)
		{
			editor = new FrmWysiwygEditor(mode, certificate, list) { currentAction = new CertificateListAction() };
			// This counts CertificateChanged events. A completed save must leave it at 1, and a
			// refused save must leave it at 0.
			editor.CertificateChanged += (s, e) => changed++;
			editor.Show();
			Ui.Pump();
			return editor;
		}

		int changed;

		/// <summary>
		/// Rows are flattened page by page, so an index or First and Last run across page
		/// boundaries in display order.
		/// </summary>
		IEnumerable<MacroString> Rows => editor.pages.SelectMany(p => p.msList);

		static RichTextBox Title(MacroString row) => Ui.Get<RichTextBox>(row, "tbTitle");

		/// <summary>Typing at the end of a box: each piece is entered as a keystroke would put it.</summary>
		static void Type(TextBoxBase box, params string[] pieces)
		{
			box.Focus();
			foreach (string piece in pieces)
			{
				// The caret is moved to the end before each piece, and replacing the empty
				// selection inserts the piece as a keystroke would, so the editor's change
				// handlers run once per piece.
				box.SelectionStart = box.TextLength;
				box.SelectedText = piece;
				Ui.Pump(2);
			}
		}

		List<string> Save(DialogResult answer = DialogResult.OK) => Ui.AnswerDialogs(() => Ui.Click(editor, "btnSave_Click"), answer);

		IList<Certificate> Saved()
		{
			// Clearing the session makes getList read from the database rather than return objects
			// the editor already holds in memory.
			NHibernateSessionManager.Instance.GetSession().Clear();
			return CertificateManager.Instance.getList(null, null, null).RetList.Where(c => c.Arm.Id == arm.Id).ToList();
		}

		static T Reference<T>(T model)
		{
			var session = NHibernateSessionManager.Instance.GetSession();
			// The reference is committed in its own transaction so that the chooser's list can
			// find it.
			using (var tx = session.BeginTransaction()) { session.Save(model); tx.Commit(); }
			return model;
		}

		/// <summary>A menu item of a row, clicked on the row's field the menu was opened on.</summary>
		static void Menu(MacroString row, string field, string item)
		{
			var menu = Ui.Get<ContextMenuStrip>(row, "cmsMacroString");
			// This sets the menu's private source control through reflection, so the item acts as
			// if the menu had been opened over that field without showing the menu.
			typeof(ContextMenuStrip).GetField("source_control", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(menu, Ui.Get<Control>(row, field));
			Ui.Get<ToolStripMenuItem>(row, item).PerformClick();
		}

		/// <summary>Opens a row's reference chooser, selects the model's row and presses "Выбрать".</summary>
		static void Choose(MacroString row, string handler, object model)
		{
			bool chosen = false;
			// Ui.Click blocks while the chooser runs modally, so this timer does the choosing from
			// inside that modal loop. It stops first so that a later tick does not act on the
			// chooser a second time.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form chooser in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
				{
					timer.Stop();
					var all = chooser.Controls.Cast<Control>().SelectMany(Flatten).ToList();
					DataGridView grid = all.OfType<DataGridView>().First();
					// The row is matched on its Id property. The current cell must be a visible
					// one, because DataGridView rejects a hidden cell as the current cell.
					grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => Equals(Id(r.DataBoundItem), Id(model))).Cells.Cast<DataGridViewCell>().First(c => c.Visible);
					all.OfType<Button>().Single(b => b.Text == "Выбрать").PerformClick();
					chosen = true;
				}
			};
			timer.Start();
			// The timer is disposed even if the click throws, so no leftover tick can act on a
			// later test's windows.
			try { Ui.Click(row, handler); } finally { timer.Dispose(); }
			// If no modal chooser appeared, this fails with the handler's name as the message.
			Assert.True(chosen, handler);
		}

		/// <summary>
		/// This returns null for a null model or for a type without an Id property.
		/// </summary>
		static object Id(object model) => model?.GetType().GetProperty("Id")?.GetValue(model);

		static IEnumerable<Control> Flatten(Control c) => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(Flatten));

		[Fact]
		public void TheGoodsAreLaidOutOnTheFirstPageAndTheNextPagesInOrder()
		{
			// With 30 goods the first page (Page1) fills up, and the rest flow onto a single Page2
			// placed below it, with titles still in item order.
			Open(NEW, NewCertificate(30));

			Assert.IsType<Page1>(editor.pages[0]);
			Assert.True(editor.pages.Count == 2 && editor.pages[1] is Page2 && editor.pages[0].IsFull() && !editor.pages[1].IsFull());
			Assert.Equal(Enumerable.Range(1, 30).Select(i => "Товар " + i), Rows.Select(r => Title(r).Text));
			Assert.True(editor.pages[1].Location.Y > editor.pages[0].Location.Y + editor.pages[0].Height);
			Assert.All(editor.pages, p => Assert.True(p.GetWholeTableHeight() <= p.table_height_px));
		}

		[Fact]
		public void AGoodsGroupIsAddedOnTheFirstPageThatIsNotFull()
		{
			Certificate c = NewCertificate(0);
			Open(NEW, c);
			Assert.Single(Rows); // an empty certificate gets one group

			Ui.Click(editor, "btnAddNewMacroString_Click");

			Assert.Equal(2, editor.pages[0].msList.Count);
			Assert.Equal(2, c.Items.Count);
			// The row's bound item is tied to the new good c.Items[1] through its Parent.
			Assert.Same(c.Items[1], ((CertificateItem)editor.pages[0].msList[1].bsCertificateItem.DataSource).Parent);
		}

		[Fact]
		public void RowsAreAddedInsertedBeforeTheirGoodAndDeletedWithTheWholeGood()
		{
			Certificate c = NewCertificate(2);
			Open(NEW, c);

			// Add appends an empty good at the end, and insert puts one before the clicked row's
			// good. An empty title is null on the model but an empty string in the row.
			Ui.Click(Rows.First(), "mi_ms_add_Click");
			Assert.Equal(new[] { "Товар 1", "Товар 2", null }, c.Items.Select(i => i.Title));
			Ui.Click(Rows.ElementAt(1), "mi_ms_insert_Click");
			Assert.Equal(new[] { "Товар 1", null, "Товар 2", null }, c.Items.Select(i => i.Title));
			Assert.Equal(new[] { "Товар 1", "", "Товар 2", "" }, Rows.Select(r => Title(r).Text));

			// Deleting the first row removes its whole good from the certificate and from the
			// rows.
			Ui.Click(Rows.First(), "mi_ms_delete_Click");

			Assert.Equal(new[] { null, "Товар 2", null }, c.Items.Select(i => i.Title));
			Assert.Equal(new[] { "", "Товар 2", "" }, Rows.Select(r => Title(r).Text));
		}

		[Fact]
		public void AFontSizeChosenInAColumnIsStoredAndTheRowsAreRebuiltWithIt()
		{
			Certificate c = NewCertificate(2);
			Open(NEW, c);

			Menu(Rows.First(), "tbTitle", "mi_font_size_8");
			Menu(Rows.Last(), "tbPackageCount", "mi_font_size_6");

			// The size chosen for the title column goes to FSize8 and the one for the package
			// count column goes to FSize7. Every row is rebuilt with both sizes, not only the
			// clicked rows.
			Assert.Equal(new[] { "8", "6" }, new[] { c.FSize8, c.FSize7 });
			Assert.All(Rows, r => Assert.Equal(new[] { 8f, 6f }, new[] { Title(r).Font.Size, Ui.Get<RichTextBox>(r, "tbPackageCount").Font.Size }));
		}

		[Fact]
		public void TheRowMenuChoosersFillTheGoodsRow()
		{
			var package = Reference(new Ecod { Title = "Ящик В11" });
			var criterion = Reference(new Fcod { Type = 3, Code = "КВ11" });
			var okcode = Reference(new Okcod { Code = "28.41.12", Title = "Станки В11" });
			var unit = Reference(new Okeicod { Code = "796", LocalSymbol = "шт В11" });
			var producer = Reference(new Wmicod { Inn = "7707083893", Title = "Завод В11", Code = "ЗВ11" });
			Certificate c = NewCertificate(1);
			Open(NEW, c);
			MacroString row = Rows.Single();

			Choose(row, "mi_choose_packageType_Click", package);
			Choose(row, "mi_choose_criteria_Click", criterion);
			Choose(row, "mi_choose_okcode_Click", okcode);
			Choose(row, "mi_choose_okei_Click", unit);
			Choose(row, "mi_choose_producer_Click", producer);

			CertificateItem item = (CertificateItem)row.bsCertificateItem.DataSource;
			// The package title fills PackageCount and the criterion code fills Origin. The unit
			// fills both Okeititle and Okeicode, and the producer sets Inn and appends its title
			// and code to the goods title.
			Assert.Equal(new[] { "Ящик В11", "КВ11", "28.41.12", "шт В11", "796", "7707083893", "Товар 1 Завод В11 ЗВ11" },
				new[] { item.PackageCount, item.Origin, item.Okcode, item.Okeititle, item.Okeicode, item.Inn, item.Title });
		}

		[Fact]
		public void TextThatNoLongerFitsOnAPageMovesToTheNextPageAndIsSavedWithItsGood()
		{
			// The 17 goods fit on one page, so the lines typed next are what overflow it.
			Certificate c = NewCertificate(17);
			Open(NEW, c);
			Assert.Single(editor.pages);
			MacroString last = editor.pages[0].msList.Last();

			// The overflow must move the text without asking anything. The break and the final
			// word are typed as separate pieces, so the last piece lands after the move.
			Assert.Empty(Ui.AnswerDialogs(() => Type(Title(last), "\nстрока 1", "\nстрока 2", "\n", "строка 3")));

			Assert.Equal(2, editor.pages.Count);
			Assert.True(Title(last).Focused); // typing goes on where it was
			Assert.Equal(17, editor.pages[0].msList.Count);
			MacroString moved = editor.pages[1].msList.Single();
			// The moved row belongs to the same good as the row that was typed in, so the text
			// that was split across pages is one title.
			Assert.Same(((CertificateItem)last.bsCertificateItem.DataSource).Parent, ((CertificateItem)moved.bsCertificateItem.DataSource).Parent);
			Assert.Contains("строка 3", Title(moved).Text);
			Assert.DoesNotContain("строка 3", Title(last).Text);
			Assert.True(editor.pages[0].GetWholeTableHeight() <= editor.pages[0].table_height_px);

			Assert.Empty(Save());
			string[] lines = Saved().Single().Items.Last().Title.Split('\n');
			// The saved title holds every line joined by '\n'. The order is compared sorted,
			// because the order in which the parts are joined is not checked.
			Assert.Equal(new[] { "Товар 17", "строка 1", "строка 2", "строка 3" }.OrderBy(l => l), lines.OrderBy(l => l));
		}

		[Fact]
		public void ANewCertificateIsSavedWithItsGoodsAndItsBlankNumberIsRemembered()
		{
			Certificate c = NewCertificate(2);
			Open(NEW, c);
			Type(Title(Rows.First()), " новый");

			Assert.Empty(Save());

			Certificate saved = Saved().Single();
			Assert.Equal(new[] { "Товар 1 новый", "Товар 2" }, saved.Items.Select(i => i.Title));
			Assert.Equal(c.BlankNo, GlobalContextService.GetCurrentArm().ArmSettings.GetInt("LastBlankNr"));
			// A successful save closes and disposes the editor and raises CertificateChanged
			// exactly once.
			Assert.True(editor.IsDisposed && changed == 1);
		}

		[Fact]
		public void AWarningAboutIncompleteGoodsIsAskedAndNoStopsTheSave()
		{
			Certificate c = NewCertificate(1);
			Open(NEW, c);
			// A good with only a quantity typed counts as incomplete, which triggers the warning.
			Type(Ui.Get<TextBox>(Rows.Single(), "tbQuantity"), "5");

			List<string> dialogs = Save(DialogResult.No);

			Assert.Equal("MessageBoxForm: Предупреждение | Yes | No", dialogs.Single());
			Assert.Empty(Saved());
			// Answering No leaves nothing in the database, keeps the editor open and raises no
			// change.
			Assert.True(editor.Visible && changed == 0);
		}

		[Fact]
		public void ADuplicateIsSavedForItsSourceAndHandedOnForSynchronization()
		{
			Certificate source = NewCertificate(1);
			source.Status = (int)CertificateStatus.ACTIVE;
			new CertificateListAction().SaveCertificateFromEditor(source);
			Certificate duplicate = new CertificateListAction().CreateDuplicateCertificate(source.Id, "RU");
			duplicate.BlankNo = 2000000 + arm.Id;
			UserSettingsHelper.InitDefaultUserSettings(GlobalContextService.GetCurrentUser().UserSettings, GlobalContextService.GetCurrentUser());
			var list = new FrmCertificates();
			IList<int> synced = null;
			list.SyncCertificate += (s, e) => synced = e.Ids;
			Open((uint)FormMode.FORM_MODE_DUPLICATE, duplicate, list);
			// In duplicate mode the goods titles cannot be edited.
			Assert.False(Title(Rows.Single()).Enabled);

			Assert.Empty(Save());

			Certificate saved = Saved().Single(x => x.Id != source.Id);
			// The duplicate records the source's reference number in DuplicateFor, and the source
			// records the duplicate's number in HasDuplicate.
			Assert.Equal(new[] { source.ReferenceNo, "Товар 1" }, new[] { saved.DuplicateFor, saved.Items.Single().Title });
			Assert.Equal(saved.ReferenceNo, Saved().Single(x => x.Id == source.Id).HasDuplicate);
			// Saving through the list's editor hands exactly the duplicate's id to the list's
			// SyncCertificate event.
			Assert.Equal(new[] { saved.Id }, synced);
			list.Dispose();
		}

		/// <summary>The stand-in's SIM sample, dated today (a project is issued within two months); the schemas from a synchronization.</summary>
		Arm SimServer(int tppn)
		{
			Arm registered = server.NewArm(tppn);
			// The synchronization is run here so the workstation has the schemas before any
			// download.
			new SynchronizationManager(registered).DoSync();
			string sample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "sync-server", "sim", "100001.xml"));
			Directory.CreateDirectory(Path.Combine(server.Home, "sim"));
			// Every ISO date part, for example 2020-01-31T, is replaced with today's date while
			// the time after the T is kept, so the project stays within its two months.
			File.WriteAllText(Path.Combine(server.Home, "sim", "100001.xml"), Regex.Replace(File.ReadAllText(sample), @"\d{4}-\d\d-\d\dT", DateTime.Today.ToString("yyyy-MM-dd") + "T"));
			return registered;
		}

		/// <summary>Presses "Загрузить из SIM", enters the document number and downloads; returns the dialogs it showed.</summary>
		List<string> DownloadSim(string number)
		{
			var dialogs = new List<string>();
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				// This handles each modal window in turn. The SIM window gets the number and runs
				// the download with its dialogs collected, and any other window is recorded by its
				// title and closed. The timer restarts after each window so that later windows are
				// handled too.
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
				{
					timer.Stop();
					if (form is FrmSimConnection sim)
					{
						Ui.Get<TextBox>(sim, "tbDocumentNr").Text = number;
						dialogs.AddRange(Ui.AnswerDialogs(() => Ui.Click(sim, "btnDownload_Click")));
						// The window is closed only if the download has not already disposed it.
						if (!sim.IsDisposed) sim.Close();
					}
					else { dialogs.Add(form.Text); form.Close(); }
					timer.Start();
				}
			};
			timer.Start();
			try { Ui.Click(editor, "btnSim_Click"); } finally { timer.Dispose(); }
			return dialogs;
		}

		[Fact]
		public void AProjectDownloadedFromTheServerFillsTheNewCertificateAndIsSaved()
		{
			Certificate c = NewCertificate(1, SimServer(430));
			Open(NEW, c);

			Assert.Empty(DownloadSim("100001"));

			Assert.Equal(new[] { "Станок токарный ТВ-16", "Запасные части к станкам" }, Rows.Select(r => Title(r).Text));
			Assert.Empty(Save());
			Certificate saved = Saved().Single();
			// The reference and blank numbers stay those of the new certificate, while the sender,
			// the PROJECT status and the two goods come from the downloaded project.
			Assert.Equal(new object[] { c.ReferenceNo, c.BlankNo, "ООО \"Экспортер\", г. Москва, ул. Заводская, 1", (int)CertificateStatus.PROJECT, 2 },
				new object[] { saved.ReferenceNo, saved.BlankNo, saved.Sender, saved.Status, saved.Items.Count });
		}

		[Fact]
		public void AnUnknownDocumentNumberShowsTheServersErrorAndKeepsTheCertificate()
		{
			Certificate c = NewCertificate(1, SimServer(431));
			Open(NEW, c);

			List<string> dialogs = DownloadSim("999");

			Assert.Contains(dialogs, d => d.Contains("Документ SIM 999 не найден"));
			Assert.Equal("Товар 1", Title(Rows.Single()).Text);
			// After the error the editor still holds the same certificate object with its goods
			// unchanged.
			Assert.Same(c, editor.currentCertificate);
		}
	}
}
