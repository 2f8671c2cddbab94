/*
 * Tests the reference lists opened from the main menu: senders, recipients, goods and package
 * types. It also covers their rebuild from issued certificates and the choosers of the search form
 * and of a goods row. Each test creates its own workstation with Database.NewArm and marks its
 * data with "R5", so rows from other tests do not interfere. Modal windows are driven by OnModal,
 * whose timer finds the first visible modal form that matches and runs work on it while the
 * opening call is blocked. Handlers are invoked by name through reflection, and list contents are
 * read from the forms' "bsList" binding source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;
using JalvaTor.TALVAVEL1_certificate.Forms.controls;
using JalvaTor.TALVAVEL1_certificate.Forms.reference;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using Xunit;

namespace JalvaTor.Tests
{
	/// <summary>Reference lists opened from the main menu, their rebuild from issued certificates, and the choosers.</summary>
	[Collection("db")]
	public class ReferenceTests
	{
		/// <summary>Runs open, which shows a modal form that match picks, and does work on it once it is up; closes it if work leaves it open.</summary>
		static void OnModal(Func<Form, bool> match, Action open, Action<Form> work)
		{
			// An exception in work is captured here and rethrown after open returns, not thrown
			// inside the modal loop.
			ExceptionDispatchInfo failure = null;
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				// There is no snapshot of forms open earlier, so match must exclude any modal form
				// already up. Message matches by type name, so it is not confused with the
				// FrmContragent that is open while it runs.
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && match(f));
				if (form == null) return;
				// Stopping at the first match makes work run only once; a nested OnModal inside
				// work uses its own timer.
				timer.Stop();
				try { work(form); } catch (Exception ex) { failure = ExceptionDispatchInfo.Capture(ex); }
				// Work that already ended the dialog is left alone; otherwise the dialog is closed
				// here so open can return.
				if (!form.IsDisposed && form.Visible) form.Close();
			};
			timer.Start();
			// The timer is stopped and disposed even when open throws.
			try { open(); } finally { timer.Stop(); timer.Dispose(); }
			failure?.Throw();
		}

		/// <summary>
		/// Matches by type and casts the form before handing it to work.
		/// </summary>
		static void OnModal<T>(Action open, Action<T> work) where T : Form => OnModal(f => f is T, open, f => work((T)f));

		/// <summary>The title of the message box that open shows.</summary>
		static string Message(Action open)
		{
			string title = null;
			// Stays null if no message box appeared.
			OnModal(f => f.GetType().Name == "MessageBoxForm", open, f => title = f.Text);
			return title;
		}

		/// <summary>Calls a handler of the form or of one of its base forms.</summary>
		static void Handler(object form, string name, EventArgs args = null)
		{
			// DeclaredOnly is used type by type because GetMethod does not return private methods
			// declared on a base class. Walking BaseType finds handlers that the list forms
			// inherit.
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				// The form itself is passed as sender, with EventArgs.Empty when no args are
				// given.
				if (m != null) { m.Invoke(form, new object[] { form, args ?? EventArgs.Empty }); return; }
			}
			throw new MissingMethodException(name);
		}

		static DataGridView Grid(Control form)
		{
			// Depth-first search: a grid directly on the control wins, otherwise each child is
			// searched in order; the result is null when there is none.
			return form.Controls.OfType<DataGridView>().FirstOrDefault() ?? form.Controls.Cast<Control>().Select(Grid).FirstOrDefault(g => g != null);
		}

		static List<string> Cells(Control form)
		{
			// Cell values of every row, flattened row by row; Convert.ToString turns a null value
			// into "".
			return Grid(form).Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => Convert.ToString(c.Value)).ToList();
		}

		/// <summary>Opens a chooser with open, checks the rows it lists, and chooses the row holding text.</summary>
		static void Choose<T>(Action open, string text, Action<List<string>> check = null) where T : Form
		{
			OnModal<T>(open, chooser =>
			{
				check?.Invoke(Cells(chooser));
				DataGridView grid = Grid(chooser);
				// Picks the first visible cell whose text equals text, which makes its row
				// current. The button is then searched among all descendants.
				grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).First(c => c.Visible && Convert.ToString(c.Value) == text);
				((Button)chooser.Controls.Find("btnChoose", true).Single()).PerformClick();
			});
		}

		static IEnumerable<M> Rows<M>(Form list)
		{
			// The binding source's list reflects the filter typed in tbFilter, which the filter
			// checks rely on.
			return Ui.Get<BindingSource>(list, "bsList").List.Cast<M>();
		}

		static void Select<M>(Form list, Func<M, bool> which)
		{
			var rows = Rows<M>(list).ToList();
			// Moves the binding source's current position to the first matching row.
			Ui.Get<BindingSource>(list, "bsList").Position = rows.IndexOf(rows.First(which));
		}

		static void Issue(Arm arm, string referenceNo, CertificateStatus status, string sender, string recipient, string goods)
		{
			// The blank number comes from the reference number after its first four characters:
			// "6504000001" gives "000001", which is 1.
			var c = new Certificate(CertificateFormat.Format2) { Arm = arm, ReferenceNo = referenceNo, BlankNo = int.Parse(referenceNo.Substring(4)),
				Status = (int)status, Issued = DateTime.Today, Declaration = DateTime.Today, Sender = sender, Recipient = recipient };
			c.AddCertificateItem().Title = goods;
			CertificateManager.Instance.createModel(c);
		}

		[Fact]
		public void SendersAndRecipientsFromTheMenuAreAddedEditedAndFilteredEachInItsOwnList()
		{
			Database.NewArm(501);
			var main = Ui.OpenMain();
			Ui.Click(main, "menuContragents_Click");
			var senders = main.MdiChildren.OfType<FrmContragents>().Single();
			OnModal<FrmContragent>(() => Handler(senders, "btnAdd_Click"), dialog =>
			{
				Ui.Get<RichTextBox>(dialog, "tbInfo1").Text = "ООО Сосна R5";
				Ui.Click(dialog, "btnOk_Click");
			});
			Select<Contragent>(senders, c => c.Title == "ООО Сосна R5");
			OnModal<FrmContragent>(() => Handler(senders, "btnEdit_Click"), dialog =>
			{
				Ui.Get<RichTextBox>(dialog, "tbInfo1").Text += ", Москва";
				Ui.Click(dialog, "btnOk_Click");
			});
			Assert.Contains(Rows<Contragent>(senders), c => c.Title == "ООО Сосна R5, Москва" && c.Type == ContragentType.Sender);

			// The filter ignores case: "сосна r5" matches "Сосна R5".
			Ui.Get<TextBox>(senders, "tbFilter").Text = "сосна r5";
			Assert.Single(Rows<Contragent>(senders));
			Ui.Get<TextBox>(senders, "tbFilter").Text = "ель";
			Assert.DoesNotContain(Rows<Contragent>(senders), c => c.Title.Contains("Сосна R5"));

			Ui.Click(main, "menuRecipientImporterToolStripMenuItem_Click");
			// The recipient list is a separate MDI child and must not show the new sender.
			var recipients = main.MdiChildren.OfType<FrmContragents>().Single(f => f != senders);
			Assert.DoesNotContain(Rows<Contragent>(recipients), c => c.Title.Contains("Сосна R5"));
			main.Dispose();
		}

		[Fact]
		public void AContragentNeedsATitleAndACancelledEditChangesNothing()
		{
			Database.NewArm(502);
			var main = Ui.OpenMain();
			Ui.Click(main, "menuRecipientImporterToolStripMenuItem_Click");
			var recipients = main.MdiChildren.OfType<FrmContragents>().Single();
			string warning = null;
			OnModal<FrmContragent>(() => Handler(recipients, "btnAdd_Click"), dialog =>
			{
				Ui.Get<RichTextBox>(dialog, "tbInfo1").Text = "  ";
				// A blank title shows a warning and leaves the dialog open, so the title can be
				// corrected and OK pressed again.
				warning = Message(() => Ui.Click(dialog, "btnOk_Click"));
				Ui.Get<RichTextBox>(dialog, "tbInfo1").Text = "Импортёр R5";
				Ui.Click(dialog, "btnOk_Click");
			});
			Assert.Equal("Предупреждение", warning);
			Assert.Contains(Rows<Contragent>(recipients), c => c.Title == "Импортёр R5" && c.Type == ContragentType.Recipient);

			Select<Contragent>(recipients, c => c.Title == "Импортёр R5");
			OnModal<FrmContragent>(() => Handler(recipients, "btnEdit_Click"), dialog =>
			{
				Ui.Get<RichTextBox>(dialog, "tbInfo1").Text = "Другое имя";
				// Cancel discards the edited title.
				Ui.Click(dialog, "btnCancel_Click");
			});
			Assert.Contains(Rows<Contragent>(recipients), c => c.Title == "Импортёр R5");
			main.Dispose();
		}

		[Fact]
		public void GoodsAndPackageTypesFromTheMenuAreAddedOnceFromTheSearchTextAndEditedInTheGrid()
		{
			Database.NewArm(503);
			var main = Ui.OpenMain();
			Ui.Click(main, "menuGoodsToolStripMenuItem_Click");
			Ui.Click(main, "menuPackagesToolStripMenuItem_Click");
			var goods = main.MdiChildren.OfType<FrmProducts>().Single();
			var packages = main.MdiChildren.OfType<FrmEcod>().Single();

			Ui.Get<TextBox>(goods, "tbFilter").Text = "Стол дубовый R5";
			// The add button takes its value from the filter text; a second add of the same text
			// is refused and leaves one row.
			Assert.Contains(Ui.AnswerDialogs(() => Handler(goods, "btnAdd_Click")), d => d.Contains("Элемент добавлен в справочник"));
			Assert.Contains(Ui.AnswerDialogs(() => Handler(goods, "btnAdd_Click")), d => d.Contains("Такой элемент уже есть в справочнике"));
			Assert.Single(Rows<Goods>(goods));

			Ui.Get<TextBox>(packages, "tbFilter").Text = "Ящик R5";
			Assert.Contains(Ui.AnswerDialogs(() => Handler(packages, "btnAdd_Click")), d => d.Contains("Элемент добавлен в справочник"));

			// A code longer than its column is refused, shown, and the list is read again; the next edit is saved.
			Handler(goods, "btnEdit_Click");
			Rows<Goods>(goods).Single().Code = "12345678901234567890";
			// A code longer than its column fails on save, shows FrmErrorMessage, and the list is
			// read again.
			Assert.Contains(Ui.AnswerDialogs(() => Handler(goods, "dgvList_CellEndEdit", new DataGridViewCellEventArgs(0, 0))), d => d.StartsWith("FrmErrorMessage"));
			Ui.Pump();
			Assert.NotEqual("12345678901234567890", Rows<Goods>(goods).Single().Code);
			Handler(goods, "btnEdit_Click");
			Rows<Goods>(goods).Single().Code = "9403";
			Handler(goods, "dgvList_CellEndEdit", new DataGridViewCellEventArgs(0, 0));
			Handler(packages, "btnEdit_Click");
			Rows<Ecod>(packages).Single().Code = 12;
			Handler(packages, "dgvList_CellEndEdit", new DataGridViewCellEventArgs(0, 0));

			// Closing the session makes the managers read the stored values, not the cached
			// objects.
			NHibernateSessionManager.Instance.CloseSession();
			Assert.Equal("9403", GoodsManager.Instance.getList(null, null, null).RetList.Single(g => g.RuName == "Стол дубовый R5").Code);
			Assert.Equal(12, CodEManager.Instance.getList(null, null, null).RetList.Single(p => p.Title == "Ящик R5").Code);
			main.Dispose();
		}

		[Fact]
		public void RebuildingFromTheMenuTakesContragentsAndGoodsOfIssuedCertificatesOnly()
		{
			Arm arm = Database.NewArm(504);
			// One issued and one project certificate; only the issued one may feed the lists.
			Issue(arm, "6504000001", CertificateStatus.ACTIVE, "Экспортёр R5", "Покупатель R5", "Кресло R5");
			Issue(arm, "6504000002", CertificateStatus.PROJECT, "Проект R5", "Проект R5", "Диван R5");
			var main = Ui.OpenMain();

			// Answering No to the confirmation skips the rebuild.
			Assert.DoesNotContain(Ui.AnswerDialogs(() => Ui.Click(main, "menuFillContragentListToolStripMenuItem_Click"), DialogResult.No),
				d => d.Contains("Справочник контрагентов заполнен"));
			Assert.Contains(Ui.AnswerDialogs(() => Ui.Click(main, "menuFillContragentListToolStripMenuItem_Click"), DialogResult.Yes),
				d => d.Contains("Справочник контрагентов заполнен"));
			Ui.AnswerDialogs(() => Ui.Click(main, "menuFillGoodsListToolStripMenuItem_Click"), DialogResult.Yes);

			Ui.Click(main, "menuContragents_Click");
			Ui.Click(main, "menuRecipientImporterToolStripMenuItem_Click");
			Ui.Click(main, "menuGoodsToolStripMenuItem_Click");
			// Assumes MdiChildren keeps the order of opening: the sender list first, then the
			// recipient list.
			var lists = main.MdiChildren.OfType<FrmContragents>().ToList();
			Assert.Contains(Rows<Contragent>(lists[0]), c => c.Title == "Экспортёр R5");
			Assert.Contains(Rows<Contragent>(lists[1]), c => c.Title == "Покупатель R5");
			Assert.DoesNotContain(Rows<Contragent>(lists[0]).Concat(Rows<Contragent>(lists[1])), c => c.Title == "Проект R5");
			var goods = Rows<Goods>(main.MdiChildren.OfType<FrmProducts>().Single()).Select(g => g.RuName).ToList();
			Assert.Contains("Кресло R5", goods);
			Assert.DoesNotContain("Диван R5", goods);
			main.Dispose();
		}

		[Fact]
		public void ChoosersOfTheSearchFormFillItsFields()
		{
			Database.NewArm(505);
			GlobalContextService.GetCurrentUser().UserSettings.GridFontSize = 8;
			ContragentManager.Instance.createModel(new Contragent { Title = "Отправитель R5", Type = ContragentType.Sender });
			ContragentManager.Instance.createModel(new Contragent { Title = "Получатель R5", Type = ContragentType.Recipient });
			GoodsManager.Instance.createModel(new Goods("Шкаф R5"));
			CodFManager.Instance.createModel(new Fcod { Type = 3, Code = "КR5", Description = "Критерий R5" });
			CodFManager.Instance.createModel(new Fcod { Type = 2, Code = "ОR5", Description = "Отметка R5" });
			var main = Ui.OpenMain();
			OnModal<FrmSearch>(() => Ui.Click(main, "btnSearch_Click"), search =>
			{
				// The sender chooser must not list recipients, and the criteria chooser lists only
				// Fcod of type 3, not the type 2 mark.
				Choose<FrmContragents>(() => Ui.Click(search, "btnChooseSender_Click"), "Отправитель R5", rows => Assert.DoesNotContain("Получатель R5", rows));
				Choose<FrmContragents>(() => Ui.Click(search, "btnChooseRecipient_Click"), "Получатель R5");
				Choose<FrmProducts>(() => Ui.Click(search, "btnChooseGoods_Click"), "Шкаф R5");
				Choose<FrmChooseFcod>(() => Ui.Click(search, "btnCriteria_Click"), "КR5", rows => Assert.DoesNotContain("ОR5", rows));
				Choose<FrmChooseFcod>(() => Ui.Click(search, "btnChooseOrigin_Click"), "ОR5");
				Assert.Equal("Отправитель R5", Ui.Get<RichTextBox>(search, "tbSender").Text);
				Assert.Equal("Получатель R5", Ui.Get<RichTextBox>(search, "tbRecipient").Text);
				Assert.Contains("Шкаф R5", Cells(Ui.Get<DataGridView>(search, "dgvGoodList").Parent));
				Assert.Equal("КR5", Ui.Get<TextBox>(search, "tbCriteria").Text);
				// The service-mark chooser writes the description, not the code.
				Assert.Equal("Отметка R5", Ui.Get<TextBox>(search, "tbServiceMark").Text);
			});
			main.Dispose();
		}

		/// <summary>The goods row's code choosers that the editor tests do not reach: OKPD2, and OK codes of the certificate's format only.</summary>
		[Fact]
		public void CodeChoosersOfAGoodsRowListOnlyCodesOfTheCertificatesFormat()
		{
			Database.NewArm(506);
			OkcodTotalManager.Instance.createModel(new OkcodTotal { Code = "R5.01", Title = "Формат 2", Formats = "1" });
			OkcodTotalManager.Instance.createModel(new OkcodTotal { Code = "R5.03", Title = "Формат 4", Formats = "3" });
			Ok2codManager.Instance.createModel(new Ok2cod { Code = "R5.21", Title = "ОКПД2 формата 2", Formats = "1" });
			var certificate = new Certificate(CertificateFormat.Format2);
			CertificateItem item = certificate.AddCertificateItem();
			// The row is hosted in a shown form so its controls exist when the choosers open from
			// it.
			var row = new CertificateItemString(item, certificate);
			var host = new Form();
			host.Controls.Add(row);
			host.Show();

			// For a format 2 certificate, only the OK code tagged for it is listed, and the choice
			// is written into item.Okcode.
			Choose<FrmOkcodTotal>(() => Ui.Click(row, "mi_choose_okcode_Click"), "R5.01", rows => Assert.DoesNotContain("R5.03", rows));
			Assert.Equal("R5.01", item.Okcode);
			Choose<FrmOk2code>(() => Ui.Click(row, "mi_choose_ok2code_Click"), "R5.21");
			// The OKPD2 chooser writes into the same Okcode field, replacing the earlier choice.
			Assert.Equal("R5.21", item.Okcode);
			host.Dispose();
		}
	}
}
