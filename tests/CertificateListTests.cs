/*
 * Drives the main window's certificate list through its forms against the shared database, one
 * test per behaviour. Each instance gets its own workstation, seeds certificates with Add and then
 * calls Open, which saves the current user's page size before the main window and its list open,
 * and collects posted ids in synced. Tests select rows, press toolbar items or call handlers by
 * reflection, and answer modal dialogs through Dialogs. They then compare the grid's row ids, the
 * page label, certificates reread from the database or an exported workbook.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.actionForm;
using JalvaTor.TALVAVEL1_certificate.Forms.admin.synchronization;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;
using JalvaTor.TALVAVEL1_certificate.Forms.editor;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using NPOI.HSSF.UserModel;
using Xunit;

namespace JalvaTor.Tests
{
	/// <summary>The certificate list of the main window: paging, sorting, filters, search, status actions, export.</summary>
	[Collection("db")]
	public class CertificateListTests : IDisposable
	{
		/// <summary>
		/// Static, so it keeps counting across the instances of one run. Each test gets a new
		/// chamber index from 600 up, which puts distinct chamber digits into its reference and
		/// blank numbers.
		/// </summary>
		static int nextIdx = 600;
		readonly Arm arm;
		FrmMainForm main;
		FrmCertificates list;
		/// <summary>
		/// Ids that the list posted, filled by the recorder set up in Open, in posting order.
		/// </summary>
		readonly List<int> synced = new List<int>();

		public CertificateListTests()
		{
			// NewArm also makes this workstation and the seed user current, so every certificate
			// Add saves and every list Open shows belongs to this test alone.
			arm = Database.NewArm(nextIdx++);
			arm.ArmSettings.SetString("ArchiveFilePath", "/tmp");
			arm.ArmSettings.SetInt("ReferenceNrStart", 1);
			arm.ArmSettings.SetInt("ReferenceNrEnd", 999);
		}

		/// <summary>Leaves the shared user with a page size that other tests' lists can live with.</summary>
		public void Dispose()
		{
			// Null-conditional because a test may fail before Open has created the window.
			main?.Dispose();
			GlobalContextService.GetCurrentUser().UserSettings.ItemCountOnPage = 50;
			UserProfileManager.Instance.SaveUserSettings(GlobalContextService.GetCurrentUser());
		}

		/// <summary>
		/// Reference number is the year's last digit, the chamber index padded to three digits and
		/// nr padded to six. Blank number is index times 1000 plus nr: for index 600 and nr 3 the
		/// reference ends in 600000003 and the blank is 600003.
		/// </summary>
		Certificate Add(int nr, CertificateStatus status, Action<Certificate> set = null, params string[] titles)
		{
			var c = new Certificate(CertificateFormat.Format5)
			{
				Arm = arm, ReferenceNo = DateTime.Now.Year % 10 + arm.Belmevel.Idx.ToString("000") + nr.ToString("000000"), BlankNo = arm.Belmevel.Idx * 1000 + nr,
				Status = (int)status, Issued = DateTime.Today, Declaration = DateTime.Today, Sender = "ООО Экспортер " + nr, Recipient = "Импортер " + nr, MadeIn = "Российская Федерация"
			};
			// With no titles given, DefaultIfEmpty supplies the single title "Товар nr", so every
			// certificate has at least one item.
			foreach (string title in titles.DefaultIfEmpty("Товар " + nr))
				c.AddCertificateItem().Title = title;
			// Runs after the items exist, so set may edit Items, and before saving, so its changes
			// are stored.
			set?.Invoke(c);
			// Reassigned because tests use the Id and fields of the model createModel returns.
			c = CertificateManager.Instance.createModel(c);
			CertificateManager.Instance.FillSearchCertificate(new List<Certificate> { c });
			return c;
		}

		/// <summary>The main window after login opens the list, which the user brings over the synchronization form (Список);
		/// posting changes is recorded instead of sent.</summary>
		void Open(int pageSize = 50)
		{
			UserProfile user = GlobalContextService.GetCurrentUser();
			// Saved before the window opens, so the list opens already paged at this size.
			user.UserSettings.ItemCountOnPage = pageSize;
			user.UserSettings.GridFontSize = 8;
			UserProfileManager.Instance.SaveUserSettings(user);
			main = Ui.OpenMain();
			Ui.Click(main, "btnList_Click");
			Ui.Pump();
			// Single throws unless exactly one list window is open.
			list = main.MdiChildren.OfType<FrmCertificates>().Single();
			Ui.RecordPosting(list, synced);
		}

		DataGridView Grid => Ui.Get<DataGridView>(list, "dgvCertificates");
		/// <summary>
		/// Ids of the displayed rows, top to bottom, compared with Ids(...). In the tests' expected
		/// orders newer certificates come first.
		/// </summary>
		int[] Rows => Grid.Rows.Cast<DataGridViewRow>().Select(r => (int)r.Cells["ColumnId"].Value).ToArray();
		int[] Ids(params Certificate[] cs) => cs.Select(c => c.Id).ToArray();
		string Pages => Ui.Get<Label>(list, "lbPagesInfo").Text;

		/// <summary>
		/// First throws when the certificate is not on the current page.
		/// </summary>
		DataGridViewRow Row(Certificate c) => Grid.Rows.Cast<DataGridViewRow>().First(r => (int)r.Cells["ColumnId"].Value == c.Id);
		/// <summary>
		/// Making a cell current makes its row the one the list's actions work on.
		/// </summary>
		void Select(Certificate c) => Grid.CurrentCell = Row(c).Cells["ColumnReferenceNo"];

		void Press(string item) => Ui.Get<ToolStripItem>(list, item).PerformClick();
		/// <summary>
		/// Found by name among public and non-public instance methods. An exception thrown by the
		/// handler reaches the test wrapped in TargetInvocationException.
		/// </summary>
		void Call(string method, params object[] args) => typeof(FrmCertificates).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(list, args);

		static Certificate Read(Certificate c)
		{
			// Closes the program's session first, so the lookup is not answered from objects the
			// old session still holds.
			NHibernateSessionManager.Instance.CloseSession();
			return CertificateManager.Instance.findModelById(c.Id);
		}


		/// <summary>Runs action; each dialog it opens is recorded and handed to answer (an action form is confirmed), then closed.</summary>
		static List<string> Dialogs(Action action, Action<Form> answer = null, DialogResult result = DialogResult.No)
		{
			// One entry per dialog: its type name, then the non-empty texts of the form and its
			// controls joined by " | ".
			var seen = new List<string>();
			// Forms already open, such as the main window and the list, are never treated as
			// dialogs.
			var before = Application.OpenForms.Cast<Form>().ToList();
			// A Windows Forms timer ticks on the UI thread inside the modal loop of a dialog that
			// action opened. That lets the test answer a ShowDialog call that keeps action
			// blocked.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				// Copied with ToList because closing a form changes Application.OpenForms during
				// enumeration.
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !before.Contains(f)).ToList())
				{
					// Stopped while a form is answered, so a tick cannot handle the same form
					// twice. It restarts afterwards for dialogs opened later.
					timer.Stop();
					seen.Add(form.GetType().Name + ": " + string.Join(" | ", new[] { form }.Concat(Ui.All(form)).Select(c => c.Text).Where(t => t != "")));
					if (answer != null) answer(form);
					else if (form is ActionForm) Ui.Click(form, "btnOk_Click");
					else form.DialogResult = result;
					// Setting DialogResult already ends a modal form, so Close is only needed when
					// the answer left it open.
					if (!form.IsDisposed && form.Visible) form.Close();
					timer.Start();
				}
			};
			timer.Start();
			// In finally, so a failing action cannot leave a timer answering dialogs of later
			// tests.
			try { action(); } finally { timer.Stop(); timer.Dispose(); }
			return seen;
		}

		List<int> Search(Action<FrmSearch> fill)
		{
			// Starts each search from the whole list rather than the previous result.
			list.GetAllCertificateList();
			Dialogs(() => list.ShowSearchForm(), f => { fill((FrmSearch)f); Ui.Click(f, "btnOk_Click"); });
			return Rows.ToList();
		}

		[Fact]
		public void TheListOpensAtStartInPagesAndColoursRowsByStatus()
		{
			// Certificate 1 is active, 2 cancelled and 3–5 projects.
			var cs = Enumerable.Range(1, 5).Select(i => Add(i, i == 1 ? CertificateStatus.ACTIVE : i == 2 ? CertificateStatus.CANCELED : CertificateStatus.PROJECT)).ToArray();
			Open(pageSize: 2);
			// With page size 2 the five rows make three pages, the first holding the two newest.
			Assert.Equal("1 .. 2 из 5", Pages);
			Assert.Equal(Ids(cs[4], cs[3]), Rows);
			LinkLabel page3 = Ui.All(list).OfType<LinkLabel>().Single(l => "003".Equals(l.Text));
			Select(cs[3]);
			// Page three holds only the oldest certificate, shown as 5 .. 5.
			Call("linkPageNumber_LinkClicked", page3, null);
			Assert.Equal(Ids(cs[0]), Rows);
			Assert.Equal("5 .. 5 из 5", Pages);
			Call("linkPrevPage_LinkClicked", null, null);
			Assert.Equal(Ids(cs[2], cs[1]), Rows);
			Call("linkFirstPage_LinkClicked", null, null);
			// First, last and previous end on page two: cs[2], a project, in row 0 and cs[1],
			// cancelled, in row 1.
			Call("linkLastPage_LinkClicked", null, null);
			Call("linkPrevPage_LinkClicked", null, null);
			// Reading FormattedValue raises the grid's cell formatting, so styles set there are
			// applied before they are checked.
			foreach (DataGridViewRow row in Grid.Rows) { var v = row.Cells["ColumnReferenceNo"].FormattedValue; }
			Assert.Equal(System.Drawing.Color.LightPink, Grid.Rows[1].Cells["ColumnReferenceNo"].Style.BackColor);
			Assert.Equal(System.Drawing.Color.White, Grid.Rows[0].Cells["ColumnReferenceNo"].Style.BackColor);
			// The list is drawn: the grid's background shows on the screen below its rows.
			using (var shot = new Bitmap(1, 1))
			{
				using (var screen = Graphics.FromImage(shot))
					screen.CopyFromScreen(Grid.PointToScreen(new Point(Grid.Width / 2, Grid.Height - 30)), Point.Empty, new Size(1, 1));
				// Compared with ToArgb because Color equality also compares named and unnamed
				// colours.
				Assert.Equal(Grid.BackgroundColor.ToArgb(), shot.GetPixel(0, 0).ToArgb());
			}
		}

		[Fact]
		public void AHeaderClickSortsByThatColumnAndASecondClickReverses()
		{
			var cs = new[] { Add(2, CertificateStatus.PROJECT), Add(1, CertificateStatus.PROJECT), Add(3, CertificateStatus.PROJECT) };
			Open();
			// Row index -1 marks a click on the header of the blank number column.
			var header = new DataGridViewCellMouseEventArgs(Grid.Columns["ColumnBlankNo"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			Call("dgvCertificates_ColumnHeaderMouseClick", Grid, header);
			// Blank numbers end in 1, 2 and 3 for cs[1], cs[0] and cs[2], so the ascending order
			// is cs[1], cs[0], cs[2].
			Assert.Equal(Ids(cs[1], cs[0], cs[2]), Rows);
			Call("dgvCertificates_ColumnHeaderMouseClick", Grid, header);
			Assert.Equal(Ids(cs[2], cs[0], cs[1]), Rows);
		}

		[Fact]
		public void ChosenColumnsAndWidthsAreKeptForTheNextList()
		{
			Add(1, CertificateStatus.PROJECT);
			Open();
			Dialogs(() => list.btnColumnVisible_Click(null, null), f =>
			{
				var columns = Ui.Get<CheckedListBox>(f, "clbColumns");
				// Checks the comment column in the column chooser, found by its caption.
				columns.SetItemChecked(columns.Items.IndexOf("Примечание"), true);
				Ui.Click(f, "btnOk_Click");
			});
			Assert.True(Grid.Columns["ColumnComment"].Visible);
			Grid.Columns["ColumnSender"].Width = 333;
			list.Close();
			Ui.Click(main, "btnList_Click");
			// Reassigned because the closed list is replaced by a new instance, which must bring
			// back both settings.
			list = main.MdiChildren.OfType<FrmCertificates>().Single();
			Assert.True(Grid.Columns["ColumnComment"].Visible);
			Assert.Equal(333, Grid.Columns["ColumnSender"].Width);
		}

		[Fact]
		public void MyCertificatesShowsOnlyThoseTheUserIssued()
		{
			// Issuing in a later test records "admin" as the issuing expert, so "admin" is the
			// current user.
			var mine = Add(1, CertificateStatus.ACTIVE, c => c.IssuedExpert = "admin");
			var other = Add(2, CertificateStatus.ACTIVE, c => c.IssuedExpert = "expert2");
			Open();
			// The first press shows only the user's own certificate. The second press shows all
			// again, newest first.
			Press("btnFilter");
			Assert.Equal(Ids(mine), Rows);
			Press("btnFilter");
			Assert.Equal(Ids(other, mine), Rows);
		}

		[Fact]
		public void TheUnsyncedListShowsIssuedNotYetSentAndLeadsBack()
		{
			var unsent = Add(1, CertificateStatus.ACTIVE);
			// The copy returned by UpdateSyncCertificate counts as sent and so stays out of the
			// unsynced list, as does the project.
			var sent = CertificateManager.Instance.UpdateSyncCertificate(Add(2, CertificateStatus.ACTIVE));
			var project = Add(3, CertificateStatus.PROJECT);
			Open();
			Assert.True(Ui.Get<ToolStripButton>(list, "btnUnsyncList").Available);
			Press("btnUnsyncList");
			Assert.Equal(Ids(unsent), Rows);
			Ui.Get<Button>(list, "btnReturnToList").PerformClick();
			Assert.Equal(Ids(project, sent, unsent), Rows);
		}

		[Fact]
		public void SearchFiltersByEachFieldAndShowsAnEmptyListWhenNothingMatches()
		{
			// Only a has a signed contract, a second item with origin "Д" and the items "Стол
			// дубовый" and "Стул".
			var a = Add(1, CertificateStatus.ACTIVE, c => { c.Sender = "ООО Альфа"; c.SupportInfo = "Для целей закупок"; c.Expert = "Иванов"; c.ContractSigned = DateTime.Now; c.Items[1].Origin = "Д"; }, "Стол дубовый", "Стул");
			// Dated ten days back, so an end date five days back matches only b.
			var b = Add(2, CertificateStatus.PROJECT, c => { c.Recipient = "Бета ГмбХ"; c.Issued = c.Declaration = DateTime.Today.AddDays(-10); }, "Шкаф");
			var c3 = Add(3, CertificateStatus.PROJECT, null, "Стол");
			Open();
			var shown = Rectangle.Empty;
			// The reference field takes the six-digit tail; "000002" is b's.
			Assert.Equal(Ids(b), Search(f => { shown = f.Bounds; Set(f, "tbRefNoNr", "000002"); }));
			Assert.True(Screen.PrimaryScreen.Bounds.Contains(shown), "The search form lies on the screen: " + shown);
			Assert.Equal(Ids(c3), Search(f => Set(f, "tbBlankNo", c3.BlankNo.ToString())));
			Assert.Equal(Ids(c3, b, a), Search(f => Set(f, "tbBlankNo", "1 2")));
			Assert.Equal(Ids(b), Search(f => { var to = Ui.Get<DateTimePicker>(f, "dtTo"); to.Value = DateTime.Today.AddDays(-5); to.Checked = true; }));
			// Lower-case input matches "ООО Альфа", so sender search ignores case.
			Assert.Equal(Ids(a), Search(f => Set(f, "tbSender", "альфа")));
			Assert.Equal(Ids(b), Search(f => Set(f, "tbRecipient", "бета")));
			Assert.Equal(Ids(a), Search(f => Ui.Get<ComboBox>(f, "cbStatus").SelectedValue = (int)CertificateStatus.ACTIVE));
			Assert.Equal(Ids(a), Search(f => Set(f, "tbServiceMark", "закупок")));
			Assert.Equal(Ids(a), Search(f => Set(f, "tbExpert", "иванов")));
			Assert.Equal(Ids(a), Search(f => Set(f, "tbCriteria", "Д")));
			// Index 1 finds only a, whose contract is signed; index 2 finds b and c3, which have
			// none.
			Assert.Equal(Ids(a), Search(f => Ui.Get<ComboBox>(f, "cbContract").SelectedIndex = 1));
			Assert.Equal(Ids(c3, b), Search(f => Ui.Get<ComboBox>(f, "cbContract").SelectedIndex = 2));
			// By default every title must match: a has both items, while c3 has only "Стол". The
			// partial "стол" still matches "Стол дубовый".
			Assert.Equal(Ids(a), Search(f => Goods(f, "стол", "стул")));
			// With "or" any title suffices, so all three match.
			Assert.Equal(Ids(c3, b, a), Search(f => { Goods(f, "стол", "шкаф"); Ui.Get<RadioButton>(f, "rbGoodsOr").Checked = true; }));
			Assert.Empty(Search(f => Set(f, "tbSender", "нет такого")));
			// An empty result shows "1 .. 0 из 0" on the page label.
			Assert.Equal("1 .. 0 из 0", Pages);
		}

		static void Set(Form f, string box, string text) => Ui.Get<Control>(f, box).Text = text;

		static void Goods(FrmSearch f, params string[] titles)
		{
			// Writes the titles into the first cell of successive rows; Rows[i] throws if the grid
			// has fewer rows.
			for (int i = 0; i < titles.Length; i++) Ui.Get<DataGridView>(f, "dgvGoodList").Rows[i].Cells[0].Value = titles[i];
		}

		[Fact]
		public void IssueAsksThenIssuesAndPostsTheCertificate()
		{
			var project = Add(1, CertificateStatus.PROJECT);
			Open();
			Select(project);
			// The action form is confirmed and the warning that follows gets No.
			var dialogs = Dialogs(() => Press("btnIssued"));
			Assert.StartsWith("ActionForm: ", dialogs[0]);
			Assert.StartsWith("MessageBoxForm: Предупреждение", dialogs[1]);
			Certificate issued = Read(project);
			Assert.Equal(CertificateStatus.ACTIVE, (CertificateStatus)issued.Status);
			Assert.Equal("admin", issued.IssuedExpert);
			// The issued certificate is posted once and recorded instead of sent.
			Assert.Equal(Ids(project), synced);
		}

		[Fact]
		public void AnOutdatedFormatIsNotIssuedAndAnUnsyncedOneAsksToSynchronizeFirst()
		{
			// Format 6 counts as outdated, so issuing refuses with a message and the status stays
			// a project.
			var old = Add(1, CertificateStatus.PROJECT, c => c.CertificateFormat = (byte)CertificateFormat.Format6);
			Open();
			Select(old);
			Assert.Contains(Dialogs(() => Press("btnIssued")), d => d.Contains("формат устарел"));
			Assert.Equal((int)CertificateStatus.PROJECT, Read(old).Status);

			// The list is not refreshed, so the outdated certificate stays selected. The new
			// active one is the single unsynced certificate.
			Add(2, CertificateStatus.ACTIVE);
			// Answering OK opens the synchronization window as a visible child of the main window.
			var dialogs = Dialogs(() => Press("btnIssued"), null, DialogResult.OK);
			Assert.Contains("Существуют несинхронизированные сертификаты 1 шт.", dialogs[0]);
			Assert.Contains(main.MdiChildren, f => f is FrmSynchronization && f.Visible);
		}

		[Fact]
		public void ProducerFormatsArePreIssuedOthersAreNot()
		{
			// Format 14 gets an expiry date and a quantity with its unit on its item.
			var medical = Add(1, CertificateStatus.PROJECT, c => { c.CertificateFormat = (byte)CertificateFormat.Format14; c.ValidTill = DateTime.Today.AddMonths(6); c.Items[0].Quantity = "1"; c.Items[0].Okeititle = "шт"; });
			var other = Add(2, CertificateStatus.PROJECT);
			Open();
			Select(other);
			// For a format-5 certificate, pre-issue opens no dialog and leaves the status
			// unchanged.
			Assert.Empty(Dialogs(() => Call("cm_preissue_Click", null, null)));
			Select(medical);
			Dialogs(() => Call("cm_preissue_Click", null, null));
			Assert.Equal((int)CertificateStatus.PREISSUED, Read(medical).Status);
			Assert.Equal((int)CertificateStatus.PROJECT, Read(other).Status);
		}

		[Fact]
		public void ContractSignedSpoilCancelAndDeleteChangeTheRows()
		{
			var signed = Add(1, CertificateStatus.ACTIVE);
			var spoiled = Add(2, CertificateStatus.ACTIVE);
			var cancelled = Add(3, CertificateStatus.ACTIVE);
			var project = Add(4, CertificateStatus.PROJECT);
			Open();
			Select(signed);
			// Yes on the warning sets the contract flag. A second Yes clears it again.
			Assert.StartsWith("MessageBoxForm: Предупреждение", Dialogs(() => Call("cm_contract_signed_Click", null, null), null, DialogResult.Yes)[0]);
			Assert.True((bool)Row(signed).Cells["ColumnContractSigned"].Value);
			Select(signed);
			Dialogs(() => Call("cm_contract_signed_Click", null, null), null, DialogResult.Yes);
			Assert.False((bool)Row(signed).Cells["ColumnContractSigned"].Value);
			Select(spoiled);
			Dialogs(() => Press("btnCorrupt"));
			Select(cancelled);
			Dialogs(() => Ui.Get<ToolStripMenuItem>(list, "contextMenucancelToolStripMenuItem").PerformClick());
			Select(project);
			// Deleting a project opens no dialog and removes it from both grid and database.
			Press("btnDelete");
			Assert.Equal(Ids(cancelled, spoiled, signed), Rows);
			// Spoiling sets EXPIRED_CORRECTED and records the current user as modifier.
			Assert.Equal((int)CertificateStatus.EXPIRED_CORRECTED, Read(spoiled).Status);
			Assert.Equal("admin", Read(spoiled).ModifierExpert);
			Assert.Equal((int)CertificateStatus.CANCELED, Read(cancelled).Status);
			Assert.Null(Read(project));
		}

		[Fact]
		public void DuplicateAndTemplateOpenTheEditorOnANewCopy()
		{
			var source = CertificateManager.Instance.UpdateSyncCertificate(Add(1, CertificateStatus.ACTIVE));
			var format1 = CertificateManager.Instance.UpdateSyncCertificate(Add(2, CertificateStatus.ACTIVE, c => c.CertificateFormat = (byte)CertificateFormat.Format1));
			var linked = CertificateManager.Instance.UpdateSyncCertificate(Add(3, CertificateStatus.EXPIRED, c => { c.HasDuplicate = c.DuplicateFor = "6000000001"; c.IssuedExpert = c.ModifierExpert = "admin"; }));
			Open();
			Select(source);
			FrmEditor editor = null;
			Dialogs(() => Press("btnDuplicate"), f => editor = (FrmEditor)f);
			// The editor's Tag holds a uint: 3 for a duplicate, 0 for a template.
			Assert.Equal(3u, editor.Tag);
			Assert.Equal(source.ReferenceNo, editor.currentCertificate.DuplicateFor);
			Assert.Equal((int)CertificateStatus.DUPLICATE, editor.currentCertificate.Status);

			Select(linked);
			Dialogs(() => Press("btnTemplate"), f => editor = (FrmEditor)f);
			Assert.Equal(0u, editor.Tag);
			Certificate copy = editor.currentCertificate;
			Assert.Equal((int)CertificateStatus.PROJECT, copy.Status);
			Assert.Equal(linked.Sender, copy.Sender);
			// A template copies fields such as the sender but drops both duplicate links and both
			// experts, which new string[4] compares as four nulls.
			Assert.Equal(new string[4], new[] { copy.HasDuplicate, copy.DuplicateFor, copy.IssuedExpert, copy.ModifierExpert });
			Select(format1);
			// A template of format 1 is refused with a message naming that format.
			Assert.Contains("Формат №1", Dialogs(() => Call("contextMenutemplateToolStripMenuItem_Click", null, null))[0]);
		}

		[Fact]
		public void GoToTheOriginalAndTheDuplicateThenBackToTheList()
		{
			var other = Add(1, CertificateStatus.PROJECT);
			// Built like Add's reference for nr 3, so it equals the duplicate's reference number.
			var original = Add(2, CertificateStatus.ACTIVE, c => c.HasDuplicate = DateTime.Now.Year % 10 + arm.Belmevel.Idx.ToString("000") + "000003");
			var duplicate = Add(3, CertificateStatus.DUPLICATE, c => c.DuplicateFor = original.ReferenceNo);
			Open();
			Select(duplicate);
			Call("contextMenuoriginalCertificateToolStripMenuItem_Click", null, null);
			// Sorted because only the pair's membership is checked here, not its order.
			Assert.Equal(new[] { original.Id, duplicate.Id }, Rows.OrderBy(i => i));
			Assert.Equal(original.Id, (int)Grid.CurrentRow.Cells["ColumnId"].Value);
			Call("contextMenuhasDuplicateToolStripMenuItem_Click", null, null);
			Assert.Equal(duplicate.Id, (int)Grid.CurrentRow.Cells["ColumnId"].Value);
			Ui.Get<Button>(list, "btnReturnToList").PerformClick();
			Assert.Equal(Ids(duplicate, original, other), Rows);
		}

		[Fact]
		public void TheFoundListIsExportedToExcel()
		{
			var a = Add(1, CertificateStatus.ACTIVE, c => c.Sender = "ООО Альфа");
			var b = Add(2, CertificateStatus.PROJECT, c => c.Sender = "АО Альфа-Трейд");
			Add(3, CertificateStatus.PROJECT);
			Open();
			Search(f => Set(f, "tbSender", "альфа"));
			// Joined without a separator, so BaseDirectory must end in one.
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "download", "Результаты поиска.xls");
			// Deleted first, so the workbook read below is the one this export writes.
			if (File.Exists(file)) File.Delete(file);
			Dialogs(() => Press("mi_listToExcel"), f => Ui.All(f).OfType<Button>().First(k => k.Text == "Save").PerformClick());

			using (var stream = File.OpenRead(file))
			{
				var sheet = new HSSFWorkbook(stream).GetSheet("Sheet1");
				// NPOI indices start at 0. Rows 6 and 7 hold b then a, the newest first, with the
				// reference number in column 1.
				Assert.Equal(new[] { b.ReferenceNo, a.ReferenceNo }, new[] { 6, 7 }.Select(r => sheet.GetRow(r).GetCell(1).StringCellValue));
				Assert.Equal("АО Альфа-Трейд", sheet.GetRow(6).GetCell(4).StringCellValue);
				// Row 10 holds the count of exported certificates, 2 here.
				Assert.Equal(2, sheet.GetRow(10).GetCell(2).NumericCellValue);
				// Row 16 repeats the search criterion as entered.
				Assert.Equal("Отправитель/Экспортер: альфа", sheet.GetRow(16).GetCell(1).StringCellValue);
			}
		}
	}
}
