using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.security;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.admin;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using Xunit;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Tests
{
	/// <summary>Administration: users, password, registration file, statistics, archives, cleaning, XSD schemas, .cod files.</summary>
	[Collection("db")]
	public class AdminTests
	{
		/// <summary>The reference number starts with a year digit and the chamber, as the list's default mask expects.</summary>
		static Certificate Issued(Arm arm, int blankNo, int status, DateTime issued)
		{
			return CertificateManager.Instance.createModel(new Certificate(CertificateFormat.Format2)
			{
				Arm = arm, ReferenceNo = "1" + arm.Belmevel.Idx + blankNo.ToString("000000"), BlankNo = blankNo, Status = status, Issued = issued, Declaration = issued
			});
		}

		static string TempDir()
		{
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		}

		/// <summary>The main window is closed by the user (its FormClosing handler; a Close would end the run's message loop).</summary>
		static List<string> Close(FrmMainForm main)
		{
			return Ui.AnswerDialogs(() => typeof(FrmMainForm).GetMethod("FrmMainForm_FormClosing", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(main, new object[] { main, new FormClosingEventArgs(CloseReason.UserClosing, false) }));
		}

		[Fact]
		public void AUserAddedWithSomePermissionsLogsInAndSeesOnlyTheirMenus()
		{
			Arm arm = Database.NewArm(953);
			var user = new UserProfile();
			var form = new FrmUser(user, 0);
			form.Show();
			Ui.Pump();
			Ui.Get<TextBox>(form, "tbLogin").Text = "admin";
			Ui.Get<TextBox>(form, "tbPassword").Text = "p953";
			Ui.Get<TextBox>(form, "tbPasswordRepeat").Text = "p953";
			CheckedListBox permissions = Ui.Get<CheckedListBox>(form, "clbPermissions");
			permissions.SetItemChecked(10, true); // Поиск сертификатов
			permissions.SetItemChecked(18, true); // Статистика
			// A login that exists is refused and shown; the next save works.
			Assert.Contains(Ui.AnswerDialogs(() => Ui.Click(form, "btnSave_Click")), d => d.Contains("Не удалось сохранить пользователя"));
			Ui.Get<TextBox>(form, "tbLogin").Text = "clerk953";
			Assert.Empty(Ui.AnswerDialogs(() => Ui.Click(form, "btnSave_Click")));
			Assert.Equal(DialogResult.OK, form.DialogResult);
			// A refused save of the existing user gives it back its old login.
			var edit = new FrmUser(user, 0);
			edit.Show();
			Ui.Pump();
			Ui.Get<TextBox>(edit, "tbLogin").Text = "admin";
			Assert.Contains(Ui.AnswerDialogs(() => Ui.Click(edit, "btnSave_Click")), d => d.Contains("Не удалось сохранить пользователя"));
			Assert.Equal("clerk953", user.Login);
			edit.Dispose();

			var users = new FrmUsers(arm);
			users.Show();
			Ui.Pump();
			Assert.Contains(Ui.Get<DataGridView>(users, "dgvUsers").Rows.Cast<DataGridViewRow>(), r => "clerk953".Equals(r.Cells[0].Value));
			users.Dispose();

			Assert.Throws<AppException>(() => Authenticator.Instance.Authenticate("clerk953", "wrong", arm, true));
			Authenticator.Instance.Authenticate("clerk953", "p953", arm, true);
			var main = Ui.OpenMain();
			Assert.True(Ui.Get<ToolStripMenuItem>(main, "menuStatisticsToolStripMenuItem").Enabled);
			Assert.True(Ui.Get<ToolStripMenuItem>(main, "menuSearchToolStripMenuItem").Enabled);
			Assert.False(Ui.Get<ToolStripMenuItem>(main, "menuUsersToolStripMenuItem").Enabled);
			Assert.False(Ui.Get<ToolStripMenuItem>(main, "menuChangePasswordToolStripMenuItem").Enabled);
			Assert.False(Ui.Get<ToolStripMenuItem>(main, "menuCreateArchiveToolStripMenuItem").Enabled);
			main.Dispose();
		}

		[Fact]
		public void APasswordIsChangedOnlyWithTheRightOldPassword()
		{
			Database.NewArm(954);
			var user = UserProfileManager.Instance.createModel(new UserProfile { Login = "user954", Password = Authenticator.HashPassword("old"), Roles = "", Permissions = "change_password" });
			var form = new FrmUser(user, 1);
			form.Show();
			Ui.Pump();
			Ui.Get<TextBox>(form, "tbOldPassword").Text = "wrong";
			Ui.Get<TextBox>(form, "tbPassword").Text = "new";
			Ui.Get<TextBox>(form, "tbPasswordRepeat").Text = "new";
			Assert.Contains(Ui.AnswerDialogs(() => Ui.Click(form, "btnSave_Click")), d => d.Contains("Старый пароль указан неверно"));

			Ui.Get<TextBox>(form, "tbOldPassword").Text = "old";
			Ui.Click(form, "btnSave_Click");
			NHibernateSessionManager.Instance.CloseSession();
			Assert.Equal(Authenticator.HashPassword("new"), UserProfileManager.Instance.findModelById(user.Id).Password);
		}

		/// <summary>A file that is not a registration file is refused; a new one replaces the key in the database and in Data\i.cod; its
		/// expiry is read from it, so an expired key stays expired.</summary>
		[Fact]
		public void ANewRegistrationFileReplacesTheWorkstationsKey()
		{
			Arm arm = Database.NewArm(955);
			byte[] renewed = Encoding.UTF8.GetBytes(File.ReadAllText(Database.SampleIcod).Replace("kend=\"20201231\"", "kend=\"20211231\""));
			var form = new FrmModifyArm();
			bool saved = false;
			form.SavedNewIcod += (s, e) => saved = true;
			string dir = TempDir();
			File.WriteAllText(Path.Combine(dir, "text.cod"), "не файл регистрации");
			File.WriteAllBytes(Path.Combine(dir, "renewed.cod"), renewed);
			form.Show();
			Ui.Pump();
			Assert.Contains(Ui.AnswerDialogs(() => Ui.Click(form, "btnChooseFile_Click"), file: Path.Combine(dir, "text.cod")), d => d.Contains("Файл не является файлом регистрации"));
			Assert.False(Ui.Get<Button>(form, "btnSave").Enabled);
			Ui.AnswerDialogs(() => Ui.Click(form, "btnChooseFile_Click"), file: Path.Combine(dir, "renewed.cod"));
			Ui.Click(form, "btnSave_Click");

			Assert.True(saved);
			NHibernateSessionManager.Instance.CloseSession();
			IcodInfo info = ArmManager.Instance.findModelById(arm.Id).ArmIcod.IcodInfo;
			Assert.Equal(new DateTime(2021, 12, 31), info.keyExpiration.Date);
			Assert.True(info.keyExpiration < DateTime.Today);
			Assert.Equal(renewed, File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "i.cod")));
			Directory.Delete(dir, true);
		}

		[Fact]
		public void StatisticsCountTheCertificatesIssuedInThePeriodByStatus()
		{
			Arm arm = Database.NewArm(956);
			Issued(arm, 9561, (int)CertificateStatus.ACTIVE, DateTime.Today);
			Issued(arm, 9562, (int)CertificateStatus.ACTIVE, DateTime.Today);
			Issued(arm, 9563, (int)CertificateStatus.ACTIVE, DateTime.Today.AddDays(-10));
			Issued(arm, 9564, (int)CertificateStatus.CANCELED, DateTime.Today);
			var form = new FrmCertificateStat();
			form.Show();
			Ui.Get<DateTimePicker>(form, "dtFrom").Value = DateTime.Today.AddDays(-1);
			Ui.Get<DateTimePicker>(form, "dtTo").Value = DateTime.Today;
			Ui.Click(form, "btnShow_Click");

			var rows = Ui.Get<DataGridView>(form, "dgvStat").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value).ToList();
			Assert.Equal(new[] { "ВЫДАН=2", "ВСЕГО=2" }, rows);
			form.Dispose();
		}

		[Fact]
		public void ClosingTheMainWindowArchivesTheDatabaseIntoTheArchiveFolder()
		{
			Arm arm = Database.NewArm(957);
			string dir = TempDir();
			arm.ArmSettings.SetString("ArchiveFilePath", dir);
			var main = Ui.OpenMain();
			var dialogs = Close(main);
			main.Dispose();
			Assert.Empty(dialogs);
			using (var archive = Ionic.Zip.ZipFile.Read(Path.Combine(dir, "TALVAVEL1_957_01.zip")))
			{
				Assert.Equal(new[] { "DBGZCT1.FDB" }, archive.EntryFileNames.ToArray());
			}
			Directory.Delete(dir, true);
		}

		[Fact]
		public void CertificatesUpToTodayAreDeletedFromTheMenuAfterConfirmation()
		{
			Arm arm = Database.NewArm(958);
			Issued(arm, 9581, (int)CertificateStatus.ACTIVE, DateTime.Today);
			var main = Ui.OpenMain();
			Ui.AnswerDialogs(() => Ui.Click(main, "cleanCertificateToolStripMenuItem_Click"), DialogResult.Cancel);
			Assert.False(new CertificateListAction().IsEmptyCertificateTable(arm));
			Ui.AnswerDialogs(() => Ui.Click(main, "cleanCertificateToolStripMenuItem_Click"), DialogResult.OK);
			Assert.True(new CertificateListAction().IsEmptyCertificateTable(arm));
			main.Dispose();
		}

		/// <summary>Refused while the workstation holds certificates; once they are cleaned, the archive chosen in the file dialog
		/// (here the one written on closing) replaces the database.</summary>
		[Fact]
		public void RestoreFromTheMenuBringsBackTheArchivedDatabase()
		{
			Arm arm = Database.NewArm(951);
			string dir = TempDir();
			arm.ArmSettings.SetString("ArchiveFilePath", dir);
			Certificate archived = Issued(arm, 9511, (int)CertificateStatus.ACTIVE, DateTime.Today);
			var xsd = new XsdSchemaManager();
			foreach (string name in new[] { "a951.xsd", "b951.xsd" })
				xsd.createModel(new XsdSchema { FileName = name, FileContent = new byte[1] });
			var main = Ui.OpenMain();
			Close(main);
			// Removed after the archive, then a new start saves one: its ids stop below the archive's.
			var session = NHibernateSessionManager.Instance.GetSession();
			using (var tx = session.BeginTransaction())
			{
				session.CreateSQLQuery("delete from XSD_SCHEMA where FILENAME in ('a951.xsd', 'b951.xsd')").ExecuteUpdate();
				tx.Commit();
			}
			NHibernateSessionManager.Instance.CloseSessionFactory();
			xsd.createModel(new XsdSchema { FileName = "c951.xsd", FileContent = new byte[1] });
			Assert.Contains(Ui.AnswerDialogs(() => Ui.Click(main, "menuRestoreFromArchiveToolStripMenuItem_Click"), DialogResult.Cancel),
				d => d.Contains("База данных уже содержит сертификаты"));
			Ui.AnswerDialogs(() => Ui.Click(main, "cleanCertificateToolStripMenuItem_Click"));
			Contragent later = ContragentManager.Instance.createModel(new Contragent { Title = "После архива 951", Type = ContragentType.Sender });

			var dialogs = Ui.AnswerDialogs(() => Ui.Click(main, "menuRestoreFromArchiveToolStripMenuItem_Click"), file: Path.Combine(dir, "TALVAVEL1_951_01.zip"));

			Assert.DoesNotContain(dialogs, d => d.StartsWith("MessageBoxForm"));
			Assert.Single(main.MdiChildren.OfType<FrmCertificates>());
			NHibernateSessionManager.Instance.CloseSession();
			Assert.Equal(9511, CertificateManager.Instance.findModelById(archived.Id).BlankNo);
			Assert.Null(ContragentManager.Instance.findModelById(later.Id));
			// The next save takes an id after the restored rows.
			string file = Path.Combine(dir, "d951.xsd");
			File.WriteAllText(file, "<xs:schema/>");
			Assert.DoesNotContain(Ui.AnswerDialogs(() => Ui.Click(main, "loadXsdSchemeToolStripMenuItem_Click"), file: file), d => d.StartsWith("FrmErrorMessage"));
			Assert.Equal(3L, Database.Scalar("select count(*) from XSD_SCHEMA where FILENAME in ('a951.xsd', 'b951.xsd', 'd951.xsd')"));
			main.Dispose();
			Directory.Delete(dir, true);
		}

		/// <summary>Everything goes, users too, then the program ends (Environment.Exit: so it runs in a process of its own, Main
		/// below), and the next start is a first start. The other workstations' certificates, which it leaves and which would
		/// keep their workstations, go first.</summary>
		[Fact]
		public void AFullCleanFromTheMenuEmptiesTheDatabaseAndEndsTheProgram()
		{
			Arm arm = Database.NewArm(961);
			Issued(arm, 9611, (int)CertificateStatus.ACTIVE, DateTime.Today);
			ContragentManager.Instance.createModel(new Contragent { Title = "Отправитель 961", Type = ContragentType.Sender });
			GoodsManager.Instance.createModel(new Goods("Товар 961"));
			var session = NHibernateSessionManager.Instance.GetSession();
			using (var tx = session.BeginTransaction())
			{
				session.CreateSQLQuery("delete from certificate where arm <> ?").SetParameter(0, arm.Id).ExecuteUpdate();
				tx.Commit();
			}
			NHibernateSessionManager.Instance.CloseSession();

			var child = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TALVAVEL1.Tests.exe") + "\" " + arm.Id) { UseShellExecute = false });
			bool ended = child.WaitForExit(120000);
			if (!ended) child.Kill();

			Assert.True(ended);
			Assert.Equal(255, child.ExitCode);
			foreach (string table in new[] { "CERTIFICATE", "CONTRAGENT", "USERPROFILE", "ARM", "BELMEVEL", "GOODS" })
				Assert.Equal(0L, Database.Scalar("select count(*) from " + table));
			// The next start (a new process: a new session factory) is a first start: the workstation is registered from
			// Data\i.cod and the seed user logs in.
			NHibernateSessionManager.Instance.CloseSessionFactory();
			File.Copy(Database.SampleIcod, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "i.cod"), true);
			var starter = new FrmStarter();
			Arm chosen = null;
			starter.SetCurrentArm += (s, e) => GlobalContextService.SetCurrentArm(chosen = e.ChoosenModel);
			starter.Show();
			Ui.Pump();
			Ui.Get<TextBox>(starter, "tbLogin").Text = "admin";
			Ui.Get<TextBox>(starter, "tbPassword").Text = "admin";
			Ui.AnswerDialogs(() => { Ui.Click(starter, "btnOk_Click"); Ui.Pump(); });
			Assert.Equal(1, chosen.Belmevel.Idx);
			Assert.Equal(1, GlobalContextService.GetCurrentUser().Id);
			Application.OpenForms.OfType<FrmMainForm>().Last().Dispose();
			starter.Dispose();
		}

		/// <summary>The full clean's own process: the main window of workstation args[0] with the seed user, as after login; the
		/// confirmation answered OK.</summary>
		static void Main(string[] args)
		{
			Database.Init();
			GlobalContextService.SetCurrentArm(ArmManager.Instance.findModelById(int.Parse(args[0])));
			GlobalContextService.SetCurrentUser(UserProfileManager.Instance.findModelById(1));
			FrmMainForm main = Ui.OpenMain();
			Ui.AnswerDialogs(() => Ui.Click(main, "fullCleanDBToolStripMenuItem_Click"));
		}

		/// <summary>Stored encrypted under its file name; a second load of that name, from another folder, replaces it.</summary>
		[Fact]
		public void AnXsdSchemaLoadedFromTheMenuIsStoredEncryptedAndReplacedByItsFileName()
		{
			Database.NewArm(962);
			var main = Ui.OpenMain();
			foreach (string content in new[] { "<xs:schema id=\"1\"/>", "<xs:schema id=\"2\"/>" })
			{
				string file = Path.Combine(TempDir(), "admintest.xsd");
				File.WriteAllText(file, content);
				Ui.AnswerDialogs(() => Ui.Click(main, "loadXsdSchemeToolStripMenuItem_Click"), file: file);
				Directory.Delete(Path.GetDirectoryName(file), true);
			}
			main.Dispose();
			NHibernateSessionManager.Instance.CloseSession();
			Assert.Equal(1L, Database.Scalar("select count(*) from XSD_SCHEMA where FILENAME = ?", "admintest.xsd"));
			XsdSchema stored = new XsdSchemaManager().GetXsdSchemaByFileName("admintest.xsd");
			Assert.NotEqual("<xs:schema id=\"2\"/>", Encoding.UTF8.GetString(stored.FileContent));
			Assert.Equal("<xs:schema id=\"2\"/>", stored.DecryptedContent);
		}

		/// <summary>A synchronization file (as the synchronization form's "save to file" writes it) chosen in the file dialog is
		/// decrypted with the workstation's key into a zip of its package beside it.</summary>
		[Fact]
		public void ASynchronizationFileChosenFromTheMenuIsDecryptedIntoAZipOfItsPackage()
		{
			Arm arm = Database.NewArm(959);
			Issued(arm, 9591, (int)CertificateStatus.ACTIVE, DateTime.Today);
			string dir = TempDir();
			new RecoveryManager().SaveSynchronizationFile(arm, dir);
			string cod = Directory.GetFiles(dir, "*.cod").Single();
			var main = Ui.OpenMain();

			Ui.AnswerDialogs(() => Ui.Click(main, "decryptFileMenuItem_Click"), file: cod);

			main.Dispose();
			using (var zip = Ionic.Zip.ZipFile.Read(Path.ChangeExtension(cod, ".zip")))
			using (var reader = new StreamReader(zip.Entries.Single().OpenReader()))
			{
				Assert.Contains("1959009591", reader.ReadToEnd());
			}
			Directory.Delete(dir, true);
		}

		[Fact]
		public void AboutOpensFromTheHelpMenu()
		{
			Database.NewArm(960);
			var main = Ui.OpenMain();
			Assert.Contains(Ui.AnswerDialogs(() => Ui.Click(main, "menuAboutToolStripMenuItem_Click")), d => d.StartsWith("FrmAbout"));
			main.Dispose();
		}
	}
}
