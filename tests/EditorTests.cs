/*
 * Drives the certificate editor through its own event handlers, on a fresh workstation per test,
 * and checks the results both on screen and in the database. Start must run first, because New,
 * Edit, Fill and Saved read the arm and list it sets. Modal windows are handled by a timer that
 * polls Application.OpenForms while the triggering call is blocked in the dialog. Dialogs is the
 * core of that, Answer and OnModal build on it, and Choose builds on OnModal. Saved clears the
 * session before reading, so the checks see stored rows rather than the editor's in-memory
 * objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;
using JalvaTor.TALVAVEL1_certificate.Forms.controls;
using JalvaTor.TALVAVEL1_certificate.Forms.editor;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using ErrorProvider = JalvaTor.TALVAVEL1_certificate.Forms.controls.ErrorProvider;

namespace JalvaTor.Tests
{
	/// <summary>The certificate editor, opened from the certificate list of the main window, with its goods rows.</summary>
	[Collection("db")]
	public class EditorTests : IDisposable
	{
		/// <summary>
		/// Static, so each Start in the process takes the next index: the first gets 700, the next
		/// 701, and so on.
		/// </summary>
		static int nextIdx = 700;
		Arm arm;
		FrmMainForm main;
		FrmCertificates list;
		/// <summary>
		/// Filled by Ui.RecordPosting in place of real posting; the duplicate test expects it to
		/// hold exactly the duplicate's Id.
		/// </summary>
		readonly List<int> synced = new List<int>();

		/// <summary>A workstation after its first start (expired key, settings); the main window opens the list; posting is recorded instead of sent.</summary>
		void Start()
		{
			// Post-increment: this arm gets the current value and the counter moves on for the
			// next test.
			arm = Database.NewArm(nextIdx++);
			// These settings are written before Ui.OpenMain, so they are already stored when the
			// main window and its list open.
			arm.ArmSettings.SetString("ArchiveFilePath", "/tmp");
			arm.ArmSettings.SetInt("ReferenceNrStart", 1);
			arm.ArmSettings.SetInt("ReferenceNrEnd", 999);
			main = Ui.OpenMain();
			// Single throws unless the main window opened exactly one certificate list as an MDI
			// child.
			list = main.MdiChildren.OfType<FrmCertificates>().Single();
			Ui.RecordPosting(list, synced);
		}

		/// <summary>
		/// main stays null when Start was never called, hence the null-conditional.
		/// </summary>
		public void Dispose() => main?.Dispose();


		/// <summary>
		/// Builds the dialog signature the tests compare against: the type name, then the non-empty
		/// Text of the form and of every control, joined by " | ". A warning box, for example,
		/// gives "MessageBoxForm: Предупреждение | Yes | No".
		/// </summary>
		static string Texts(Form form) => form.GetType().Name + ": " + string.Join(" | ", new[] { form }.Concat(Ui.All(form)).Select(c => c.Text).Where(t => t != ""));

		/// <summary>Runs action; each dialog it opens (not one open before) is handed to answer, then closed if still open.</summary>
		static void Dialogs(Action action, Action<Form> answer)
		{
			// An exception in answer is captured rather than thrown, because it happens inside the
			// dialog's message loop. The first one captured is rethrown after action returns, with
			// its original stack.
			ExceptionDispatchInfo failure = null;
			// Forms already open, such as the main window or an outer dialog when calls are
			// nested, are snapshotted so they are never answered here.
			var before = Application.OpenForms.Cast<Form>().ToList();
			// A Windows Forms timer ticks on the UI thread, and its ticks are also dispatched by a
			// modal dialog's message loop. That is how the callback can act while action is
			// blocked in ShowDialog.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				// The matches are copied with ToList, because closing a form changes OpenForms
				// while it is being enumerated.
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !before.Contains(f)).ToList())
				{
					// The timer is paused while answer runs. Otherwise its ticks, delivered by a
					// nested dialog's loop, would see that dialog (it is not in before) and answer
					// it a second time.
					timer.Stop();
					// Only the first failure is kept; later ones are dropped by the ??.
					try { answer(form); } catch (Exception ex) { failure = failure ?? ExceptionDispatchInfo.Capture(ex); }
					// Covers answers that only read or fill the form without ending it.
					if (!form.IsDisposed && form.Visible) form.Close();
					timer.Start();
				}
			};
			timer.Start();
			// The finally stops and disposes the timer even when action throws, so no ticks fire
			// during later code.
			try { action(); } finally { timer.Stop(); timer.Dispose(); }
			failure?.Throw();
		}

		/// <summary>
		/// Setting DialogResult on a modal form ends its ShowDialog with that result. Each dialog
		/// is answered the same way, OK by default, and its signature is recorded in order.
		/// </summary>
		static List<string> Answer(Action action, DialogResult answer = DialogResult.OK)
		{
			var seen = new List<string>();
			Dialogs(action, form => { seen.Add(Texts(form)); form.DialogResult = answer; });
			return seen;
		}

		/// <summary>Runs open, which shows a modal T, and works in it; any other dialog fails the test.</summary>
		static void OnModal<T>(Action open, Action<T> work) where T : Form
		{
			// done enforces exactly one dialog of type T. A second dialog, or one of another type,
			// throws; Dialogs captures that and rethrows it after open returns.
			bool done = false;
			Dialogs(open, form =>
			{
				if (done || !(form is T t)) throw new Exception("Unexpected dialog " + Texts(form));
				done = true;
				work(t);
			});
			// Checked after open returns, so a T that never appeared fails the test rather than
			// passing silently.
			Assert.True(done, typeof(T).Name + " did not open");
		}

		/// <summary>Opens a reference chooser, selects the model's row and presses "Выбрать".</summary>
		static void Choose(Action open, object model)
		{
			// Reads the property named Id by reflection, so one helper serves every reference
			// model type.
			Func<object, object> id = m => m?.GetType().GetProperty("Id").GetValue(m);
			OnModal<Form>(open, chooser =>
			{
				DataGridView grid = Ui.All(chooser).OfType<DataGridView>().First();
				// A row matches only if both its type and its Id equal the model's. The first
				// visible cell is used because DataGridView refuses an invisible cell as
				// CurrentCell.
				grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => r.DataBoundItem?.GetType() == model.GetType() && id(r.DataBoundItem).Equals(id(model)))
					.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
				// Single fails unless the chooser has exactly one button with this caption.
				Ui.All(chooser).OfType<Button>().Single(b => b.Text == "Выбрать").PerformClick();
			});
		}

		/// <summary>What a user does in a field: focus it and type; going on to the next field validates it.</summary>
		static void Type(Control box, string text)
		{
			box.Focus();
			box.Text = text;
		}

		/// <summary>A menu item clicked on the control the menu opened on (a right-click sets SourceControl).</summary>
		static void MenuClick(Control owner, string menu, Control source, string item)
		{
			// SourceControl has no public setter, so the private field behind it is set by
			// reflection before the item is clicked. The handler then sees the control the menu
			// was opened on.
			typeof(ContextMenuStrip).GetField("source_control", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Ui.Get<ContextMenuStrip>(owner, menu), source);
			Ui.Get<ToolStripMenuItem>(owner, item).PerformClick();
		}

		static Control Box(object owner, string name) => Ui.Get<Control>(owner, name);

		/// <summary>
		/// Only the rows of the page currently shown are controls in the table. After 21 goods, the
		/// second page yields a single row.
		/// </summary>
		static List<CertificateItemString> Rows(FrmEditor editor) => Box(editor, "tlpTable_1").Controls.OfType<CertificateItemString>().ToList();

		static T Reference<T>(T model)
		{
			// Saves in its own committed transaction and returns the same instance, which now
			// carries the identifier NHibernate assigned; Choose matches on that Id.
			var session = NHibernateSessionManager.Instance.GetSession();
			using (var tx = session.BeginTransaction()) { session.Save(model); tx.Commit(); }
			return model;
		}

		/// <summary>
		/// The handler name is built from the format, e.g. 5 gives btnNewFormat5_Click; work runs
		/// inside the modal FrmEditor it opens.
		/// </summary>
		void New(int format, Action<FrmEditor> work) => OnModal(() => Ui.Click(list, "btnNewFormat" + format + "_Click"), work);

		void Select(Certificate c)
		{
			// Reloads the list first, so certificates stored or changed through the manager appear
			// in the grid.
			list.GetAllCertificateList();
			var grid = Ui.Get<DataGridView>(list, "dgvCertificates");
			// Single fails if the certificate is missing from the grid or listed twice.
			grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((Certificate)r.DataBoundItem).Id == c.Id).Cells.Cast<DataGridViewCell>().First(x => x.Visible);
		}

		void Edit(Certificate c, Action<FrmEditor> work)
		{
			Select(c);
			OnModal(() => list.btnEditWe_Click(null, EventArgs.Empty), work);
		}

		/// <summary>
		/// The blank number typed is arm.Id, so it differs between workstations. The sender is a
		/// parameter so a test can leave it empty.
		/// </summary>
		void Fill(FrmEditor editor, string sender)
		{
			Type(editor.tbSender, sender);
			Type(Box(editor, "tbRecipient"), "Получатель Э7");
			Type(Box(editor, "tbDeclaratorFio"), "Иванов И.И.");
			Type(Box(editor, "tbMadeIn"), "Российская Федерация");
			Type(Box(editor, "tbBlankNr"), arm.Id.ToString());
		}

		/// <summary>
		/// An empty result means the save showed no dialog at all; every dialog that does appear
		/// gets the same answer.
		/// </summary>
		static List<string> Save(FrmEditor editor, DialogResult answer = DialogResult.OK) => Answer(() => Ui.Click(editor, "btnSave_Click"), answer);

		IList<Certificate> Saved()
		{
			// Clearing the session drops cached entities, so the list is read from the database
			// rather than from objects the editor still holds.
			NHibernateSessionManager.Instance.GetSession().Clear();
			return CertificateManager.Instance.getList(null, null, null).RetList.Where(c => c.Arm.Id == arm.Id).ToList();
		}

		/// <summary>A saved project, then changed as issuing or pre-issuing would.</summary>
		Certificate Project(int format, Action<Certificate> change)
		{
			// Saved().Single() below relies on this workstation having no certificate yet.
			New(format, editor =>
			{
				Fill(editor, "Отправитель Э7");
				Type(Box(Rows(editor)[0], "tbTitle"), "Товар");
				Assert.Empty(Save(editor));
			});
			Certificate c = Saved().Single();
			change(c);
			// The change is stored with updateModelWithoutValidate, outside the editor.
			CertificateManager.Instance.updateModelWithoutValidate(c);
			return c;
		}

		[Fact]
		public void NewCertificateOfEachOfferedFormatOpensWithFieldsByFormat()
		{
			Start();
			// Format 11 is not in this list.
			foreach (int n in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 13, 14, 15 })
				New(n, editor =>
				{
					// Producer formats show the valid-till date and make the recipient read-only;
					// every other format does the reverse.
					bool producer = editor.currentCertificate.CertificateFormatType.IsFormatForProducer();
					Assert.Equal("Format" + n, editor.currentCertificate.CertificateFormatType.ToString());
					Assert.Contains("Новый сертификат.", editor.Text);
					Assert.Equal(producer, Box(editor, "dtValidTill").Visible);
					Assert.Equal(producer, Ui.Get<RichTextBox>(editor, "tbRecipient").ReadOnly);
					Assert.True(editor.tbSender.Enabled && Box(editor, "tbRefNoNr").Enabled && !Box(editor, "tbRefNoYNr").Enabled);
					Assert.Single(Rows(editor));
				});
		}

		[Fact]
		public void SaveJoinsTheReferenceNumberAndCreatesTheCertificateWithItsGoodsRows()
		{
			Start();
			New(5, editor =>
			{
				Fill(editor, "Отправитель Э7");
				Type(Box(editor, "tbRefNoNr"), "000777");
				Type(Box(Rows(editor)[0], "tbTitle"), "Товар 1");
				Ui.Click(Rows(editor)[0], "mi_ms_add_Click");
				Type(Box(Rows(editor)[1], "tbTitle"), "Товар 2");
				Assert.Empty(Save(editor));
			});
			Certificate saved = Saved().Single();
			// The reference number is the year part, then the belmevel index padded to three
			// digits, then the typed number. An index of 5 gives "005", so the number ends in
			// "005000777".
			Assert.Equal(DateUtilImpl.GetLastNumOfYear(DateTime.Now) + arm.Belmevel.Idx.ToString("000") + "000777", saved.ReferenceNo);
			// Fill typed arm.Id as the blank number.
			Assert.Equal(arm.Id, saved.BlankNo);
			Assert.Equal(new[] { "Товар 1", "Товар 2" }, saved.Items.Select(i => i.Title));
			// The list shows the new certificate's goods.
			Assert.Equal(new object[] { "Товар 1", "Товар 2" }, Ui.Get<DataGridView>(list, "dgvCertificateItem").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["ColumnTitle"].Value));
		}

		[Fact]
		public void AMissingRequiredFieldIsMarkedAndTheSaveRefused()
		{
			Start();
			New(5, editor =>
			{
				Fill(editor, "");
				// Clearing the blank number is expected to write 0 through the binding, not to
				// leave the previous value.
				Type(Box(editor, "tbBlankNr"), "");
				Assert.Equal(0, ((Certificate)Ui.Get<BindingSource>(editor, "bsCertificate").DataSource).BlankNo);
				// Not a number; it must be flagged on the goods row's own error provider.
				Type(Box(Rows(editor)[0], "tbQuantity"), "много");
				Assert.Contains(Save(editor), d => d.Contains("Не все данные заполнены правильно"));
				Assert.True(Ui.Get<ErrorProvider>(editor, "m_ErrorProvider").IsErrorControl(editor.tbSender));
				Assert.True(Ui.Get<ErrorProvider>(Rows(editor)[0], "m_ErrorProvider").IsErrorControl(Box(Rows(editor)[0], "tbQuantity")));
				// The editor stays open after a refused save.
				Assert.True(editor.Visible);
				// The quantity alone, not a number, refuses the save too.
				Fill(editor, "Отправитель Э7");
				Type(Box(Rows(editor)[0], "tbTitle"), "Товар");
				Assert.Contains(Save(editor), d => d.Contains("Не все данные заполнены правильно"));
			});
			// Neither attempt stored anything.
			Assert.Empty(Saved());
		}

		[Fact]
		public void AWarningAsksBeforeSaving()
		{
			Start();
			New(5, editor =>
			{
				Fill(editor, "Отправитель Э7");
				Type(Box(Rows(editor)[0], "tbTitle"), "Товар");
				Type(Box(Rows(editor)[0], "tbInn"), "7707083893");
				// Answering No cancels the save. The only dialog shown is the warning, and the
				// OKPD field of the row is marked by the warning provider, not the error provider.
				Assert.Equal("MessageBoxForm: Предупреждение | Yes | No", Save(editor, DialogResult.No).Single());
				Assert.Empty(Saved());
				Assert.True(Ui.Get<ErrorProvider>(Rows(editor)[0], "m_WarningProvider").IsErrorControl(Box(Rows(editor)[0], "tbOkcode")));
				// Answering Yes to the same warning stores the certificate.
				Save(editor, DialogResult.Yes);
			});
			Assert.Equal("7707083893", Saved().Single().Items.Single().Inn);
		}

		[Fact]
		public void AProjectShownInTheListReopensTheSameAndIsEditedAndSaved()
		{
			Start();
			Edit(Project(5, c => { }), editor =>
			{
				Assert.Contains("Редактирование", editor.Text);
				Assert.Equal(new[] { "Отправитель Э7", "Товар" }, new[] { editor.tbSender.Text, Box(Rows(editor)[0], "tbTitle").Text });
				Type(editor.tbSender, "Другой Э7");
				Type(Box(Rows(editor)[0], "tbTitle"), "Другой товар");
				Assert.Empty(Save(editor));
			});
			Certificate saved = Saved().Single();
			Assert.Equal(new[] { "Другой Э7", "Другой товар" }, new[] { saved.Sender, saved.Items.Single().Title });
			// Saving an existing certificate sets its modification time.
			Assert.NotNull(saved.Modified);
		}

		[Fact]
		public void ADuplicateOfAnIssuedCertificateIsSavedAfterConfirmation()
		{
			Start();
			// Issued status and expert are set directly, as issuing would set them.
			Certificate issued = Project(5, c => { c.Status = (int)CertificateStatus.ACTIVE; c.IssuedExpert = "admin"; });
			Select(issued);
			List<string> dialogs = null;
			OnModal<FrmEditor>(() => Ui.Click(list, "contextMenuduplicateToolStripMenuItem_Click"), editor =>
			{
				Assert.False(editor.tbSender.Enabled);
				Type(Box(editor, "tbBlankNr"), "7654321");
				// Yes answers the one warning that the save of a duplicate shows.
				dialogs = Save(editor, DialogResult.Yes);
			});
			Assert.Equal("MessageBoxForm: Предупреждение | Yes | No", dialogs.Single());
			Certificate duplicate = Saved().Single(c => c.Id != issued.Id);
			// The duplicate points at the original through DuplicateFor, takes over its issuing
			// expert, and the original's HasDuplicate holds the duplicate's number.
			Assert.Equal(new[] { issued.ReferenceNo, "admin" }, new[] { duplicate.DuplicateFor, duplicate.IssuedExpert });
			Assert.Equal((int)CertificateStatus.DUPLICATE, duplicate.Status);
			Assert.Equal(duplicate.ReferenceNo, Saved().Single(c => c.Id == issued.Id).HasDuplicate);
			// Only the duplicate is posted; the original's save is not.
			Assert.Equal(new[] { duplicate.Id }, synced);
		}

		[Fact]
		public void APreissuedOneWhoseTermHasPassedIsEditedInQuantityAndUnitOnly()
		{
			Start();
			Okeicod unit = Reference(new Okeicod { Code = "796", LocalSymbol = "шт Э7" });
			// A pre-issued certificate of format 14 whose valid-till date is yesterday.
			Edit(Project(14, c => { c.Status = (int)CertificateStatus.PREISSUED; c.ValidTill = DateTime.Today.AddDays(-1); }), editor =>
			{
				CertificateItemString row = Rows(editor).Single();
				Assert.False(editor.tbSender.Enabled || Box(row, "tbTitle").Enabled);
				Type(Box(row, "tbQuantity"), "3");
				// The unit chooser writes both the unit symbol and its code into the item, as the
				// last assertion checks.
				Choose(() => Ui.Click(row, "mi_choose_okei_Click"), unit);
				Assert.Empty(Save(editor));
			});
			CertificateItem item = Saved().Single().Items.Single();
			Assert.Equal(new[] { "3", "шт Э7", "796" }, new[] { item.Quantity, item.Okeititle, item.Okeicode });
		}

		[Fact]
		public void GoodsRowsAreAddedInsertedDeletedPagedByTwentyMarkedFilledAndSized()
		{
			Start();
			// arm.Id in the title keeps the country name distinct between runs.
			var country = Reference(new Acod { Code = "RU", Titlep = "Россия Э7 " + arm.Id });
			New(5, editor =>
			{
				Certificate c = editor.currentCertificate;
				Func<int, string, Control> cell = (row, name) => Box(Rows(editor)[row], name);
				var page = Ui.Get<ComboBox>(editor, "cbTable1Pager");
				Type(Box(editor, "tbMadeIn"), country.Titlep);
				// Deleting the only row still leaves one item, so the table is never empty.
				Ui.Click(Rows(editor)[0], "mi_ms_delete_Click");
				Assert.Single(c.Items);
				// Each add goes after the last shown row. 21 goods make two pages of 20, and the
				// second page shows a single row.
				for (int i = 0; i < 20; i++) Ui.Click(Rows(editor).Last(), "mi_ms_add_Click");
				Assert.Single(Rows(editor));
				Assert.Equal(new[] { "Всего товаров: 21", "2" }, new[] { Box(editor, "lbTable1Pager1").Text, Box(editor, "tbTable1Total").Text });
				// This row is the 21st good; its INN gives a warning, not an error.
				Type(cell(0, "tbInn"), "7707083893");
				List<CertificateItemString> left = Rows(editor);
				page.SelectedValue = 1;
				Assert.Equal(20, Rows(editor).Count);
				// Changing page disposes the row controls of the page left and builds new ones
				// from the items.
				Assert.True(left.All(r => r.IsDisposed), "the rows of the page left are disposed");
				Type(cell(2, "tbInn"), "1234567890");
				Type(cell(1, "tbPackageCount"), "1 коробка");
				Ui.Click(Rows(editor)[1], "mi_fillupPackageCount_Click");
				Type(cell(5, "tbCriteria"), "П");
				Ui.Click(Rows(editor)[5], "mi_filldownCriteria_Click");
				// The empty item inserted at row 3 shifts the later items down, so it is the one
				// at index 3.
				Ui.Click(Rows(editor)[3], "mi_ms_insert_Click");
				Assert.True(c.Items.Count == 22 && c.Items[3].IsEmptyString(), "inserted");
				Assert.Equal(2, c.Items.Count(i => i.PackageCount == "1 коробка"));
				Assert.Equal(15, c.Items.Count(i => i.Origin == "П"));
				var pager = Ui.Get<Pager>(editor, "pagerCertificateItems");
				// Page 1 holds the erroneous INN of row 2, and page 2 holds only the 21st good
				// with its warning.
				Assert.Equal(new[] { true, false, true }, new[] { pager.IsErrorPage(1), pager.IsErrorPage(2), pager.IsWarningPage(2) });
				// Going away and back rebuilds page 1's rows, so the error mark must come from the
				// item's state, not from the earlier controls.
				page.SelectedValue = 2;
				page.SelectedValue = 1;
				Assert.True(Ui.Get<ErrorProvider>(Rows(editor)[2], "m_ErrorProvider").IsErrorControl(cell(2, "tbInn")));

				MenuClick(Rows(editor)[0], "cmsMacroString", cell(0, "tbTitle"), "mi_font_size_12");
				MenuClick(editor, "cmsContragent", editor.tbSender, "mi_contragent_font8");
				// The goods row's title menu sets FSize8 and the sender menu sets FSize1.
				Assert.Equal(new[] { "12", "8" }, new[] { c.FSize8, c.FSize1 });
			});
		}

		[Fact]
		public void ReferenceChoosersFillTheCertificateAndItsGoodsRow()
		{
			Start();
			var sender = Reference(new Contragent { Title = "С Э7", Type = ContragentType.Sender });
			var recipient = Reference(new Contragent { Title = "П Э7", Type = ContragentType.Recipient });
			var country = Reference(new Acod { Code = "Э7", Titlep = "Ст Э7" });
			var mark = Reference(new Fcod { Type = 2, Description = "О Э7" });
			var criterion = Reference(new Fcod { Type = 3, Code = "КЭ7" });
			var package = Reference(new Ecod { Title = "Я Э7" });
			var okcode = Reference(new OkcodTotal { Code = "26.20.17", Formats = "4" });
			var unit = Reference(new Okeicod { Code = "166", LocalSymbol = "К Э7" });
			var producer = Reference(new Wmicod { Inn = "7707083893", Title = "З Э7", Code = "ЗЭ7" });
			New(5, editor =>
			{
				CertificateItemString row = Rows(editor)[0];
				Choose(() => Ui.Click(editor, "mi_choose_sender_Click"), sender);
				Choose(() => Ui.Click(editor, "mi_choose_recipient_Click"), recipient);
				Choose(() => Ui.Click(editor, "mi_choose_madein_Click"), country);
				Choose(() => Ui.Click(editor, "mi_choose_servicemark_Click"), mark);
				Choose(() => Ui.Click(row, "mi_choose_packageType_Click"), package);
				Choose(() => Ui.Click(row, "mi_choose_criteria_Click"), criterion);
				Choose(() => Ui.Click(row, "mi_choose_okcode_Click"), okcode);
				Choose(() => Ui.Click(row, "mi_choose_okei_Click"), unit);
				Choose(() => Ui.Click(row, "mi_choose_producer_Click"), producer);
				Certificate c = editor.currentCertificate;
				CertificateItem item = c.Items.Single();
				Assert.Equal(new[] { sender.Title, recipient.Title, "Ст Э7", "О Э7" }, new[] { c.Sender, c.Recipient, c.MadeIn, c.SupportInfo });
				// The producer chooser fills the INN and writes the title as the producer's title
				// and code joined by a space.
				Assert.Equal(new[] { "Я Э7", "КЭ7", "26.20.17", "К Э7", "166", "7707083893", "З Э7 ЗЭ7" },
					new[] { item.PackageCount, item.Origin, item.Okcode, item.Okeititle, item.Okeicode, item.Inn, item.Title });
			});
		}

		[Fact]
		public void SenderAndRecipientAreAddedToTheReferenceList()
		{
			Start();
			// arm.Id makes the title unique, so the LIKE query below finds only this test's rows.
			string title = "Новый Э7 " + arm.Id;
			List<string> added = null, again = null;
			New(5, editor =>
			{
				Type(editor.tbSender, title);
				Type(Box(editor, "tbRecipient"), title + " П");
				added = Answer(() => { Ui.Click(editor, "mi_add_sender_Click"); Ui.Click(editor, "mi_add_recipient_Click"); });
				// A second add of the same sender must show a different message from the first,
				// and it adds no row.
				again = Answer(() => Ui.Click(editor, "mi_add_sender_Click"));
			});
			// The prefix matches both the sender title and the recipient title, which ends in "
			// П".
			var stored = NHibernateSessionManager.Instance.GetSession().QueryOver<Contragent>().WhereRestrictionOn(c => c.Title).IsLike(title + "%").List();
			Assert.Equal(new uint[] { ContragentType.Sender, ContragentType.Recipient }, stored.Select(c => c.Type).OrderBy(t => t));
			Assert.Equal(2, added.Count);
			Assert.NotEqual(added[0], again.Single());
		}

		/// <summary>The layout ExcelProjectParser reads: header cells, goods from row 14 (a second good with no number, then a blank row),
		/// the "Grafa12" marker, graph 13 with the declaration date as an Excel date.</summary>
		static void Workbook(IWorkbook book, string file)
		{
			// NPOI indexes rows and cells from 0. GetRow ?? CreateRow reuses row 14, which gets
			// two cells.
			ISheet sheet = book.CreateSheet("Проект");
			foreach (var (r, c, v) in new[] { (1, 0, "Из Excel"), (5, 0, "Excel П"), (10, 3, ""), (14, 0, "1"), (14, 2, "Т 1"), (15, 2, "Т 2"), (17, 0, "12."), (23, 3, ""), (24, 3, "Петров П.П.") })
				(sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(v);
			// A DateTime is stored as a numeric Excel date, which the parser must read back as the
			// declaration date.
			sheet.CreateRow(25).CreateCell(3).SetCellValue(new DateTime(2026, 12, 1));
			// The marker is a cell comment with the text "Grafa12", attached to the "12." cell.
			IComment marker = sheet.CreateDrawingPatriarch().CreateCellComment(book.GetCreationHelper().CreateClientAnchor());
			marker.String = book.GetCreationHelper().CreateRichTextString("Grafa12");
			sheet.GetRow(17).GetCell(0).CellComment = marker;
			using (var stream = File.Create(file)) book.Write(stream);
		}

		[Theory]
		[InlineData("xls")]
		[InlineData("xlsx")]
		public void TheGoodsTableIsImportedFromExcelIntoANewCertificate(string type)
		{
			Start();
			string file = Path.Combine(Path.GetTempPath(), "editor-import-" + arm.Id + "." + type);
			// HSSF writes the binary .xls format and XSSF writes .xlsx; each runs through the same
			// layout.
			Workbook(type == "xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook(), file);
			New(5, editor =>
			{
				OnModal<Form>(() => Ui.Click(editor, "btnExcel_Click"), dialog =>
				{
					// Ui.OpenFile fills in the file dialog that btnExcel_Click opens.
					Assert.True(Ui.OpenFile(dialog, file));
				});
				Assert.Equal(new[] { "Т 1", "Т 2" }, Rows(editor).Select(r => Box(r, "tbTitle").Text));
				// The import fills the header fields and builds one goods row per good.
				Assert.Equal("Из Excel", editor.tbSender.Text);
				Type(Box(editor, "tbMadeIn"), "Российская Федерация");
				Type(Box(editor, "tbBlankNr"), arm.Id.ToString());
				Assert.Empty(Save(editor));
			});
			File.Delete(file);
			Certificate saved = Saved().Single();
			// The recipient, the declarator and the declaration date from the sheet are first
			// visible once saved.
			Assert.Equal(new[] { "Excel П", "Петров П.П." }, new[] { saved.Recipient, saved.DeclaratorFio });
			Assert.Equal(new DateTime(2026, 12, 1), saved.Declaration);
			Assert.Equal(new[] { "Т 1", "Т 2" }, saved.Items.Select(i => i.Title));

			// Without the marker the goods run to the sheet's last row, here one with no first cell, under empty header rows.
			IWorkbook plain = type == "xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
			// Only row 15 has a cell, so every header row the parser reads is empty, and the goods
			// end at the sheet's last row.
			plain.CreateSheet("Проект").CreateRow(15).CreateCell(2).SetCellValue("Т 3");
			using (var stream = File.Create(file)) plain.Write(stream);
			// The import is called directly with a blank format 5 certificate, without the editor.
			Certificate imported = new CertificateListAction().ImportCertificateFromExcel(file, new Certificate(CertificateFormat.Format5));
			File.Delete(file);
			Assert.Equal("Т 3", imported.Items.Single().Title);
		}
	}
}
