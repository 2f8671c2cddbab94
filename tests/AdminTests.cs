using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.security;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.admin;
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
		static readonly byte[] SampleIcod = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "registration", "i.cod"));

		/// <summary>A new workstation that carries the sample (expired) registration file.</summary>
		static Arm RegisteredArm(int idx)
		{
			Arm arm = Database.NewArm(idx);
			arm.Icod = SampleIcod;
			ArmManager.Instance.updateModel(arm);
			return arm;
		}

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

		[Fact]
		public void AUserAddedWithSomePermissionsLogsInAndSeesOnlyTheirMenus()
		{
			Arm arm = Database.NewArm(953);
			var form = new FrmUser(new UserProfile(), 0);
			form.Show();
			Ui.Pump();
			Ui.Get<TextBox>(form, "tbLogin").Text = "clerk953";
			Ui.Get<TextBox>(form, "tbPassword").Text = "p953";
			Ui.Get<TextBox>(form, "tbPasswordRepeat").Text = "p953";
			CheckedListBox permissions = Ui.Get<CheckedListBox>(form, "clbPermissions");
			permissions.SetItemChecked(10, true); // Поиск сертификатов
			permissions.SetItemChecked(18, true); // Статистика
			Ui.Click(form, "btnSave_Click");
			Assert.Equal(DialogResult.OK, form.DialogResult);

			var users = new FrmUsers(arm);
			users.Show();
			Ui.Pump();
			Assert.Contains(Ui.Get<DataGridView>(users, "dgvUsers").Rows.Cast<DataGridViewRow>(), r => "clerk953".Equals(r.Cells[0].Value));
			users.Dispose();

			Assert.Throws<AppException>(() => Authenticator.Instance.Authenticate("clerk953", "wrong", arm, true));
			Authenticator.Instance.Authenticate("clerk953", "p953", arm, true);
			var main = new FrmMainForm();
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

		/// <summary>The new file replaces the key in the database and in Data\i.cod; its expiry is read from it, so an expired key stays expired.</summary>
		[Fact]
		public void ANewRegistrationFileReplacesTheWorkstationsKey()
		{
			Arm arm = RegisteredArm(955);
			byte[] renewed = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(SampleIcod).Replace("kend=\"20201231\"", "kend=\"20211231\""));
			var form = new FrmModifyArm();
			bool saved = false;
			form.SavedNewIcod += (s, e) => saved = true;
			form.Show();
			Ui.Pump();
			typeof(FrmModifyArm).GetField("icod", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, renewed);
			Ui.Click(form, "btnSave_Click");

			Assert.True(saved);
			NHibernateSessionManager.Instance.CloseSession();
			IcodInfo info = ArmManager.Instance.findModelById(arm.Id).ArmIcod.IcodInfo;
			Assert.Equal(new DateTime(2021, 12, 31), info.keyExpiration.Date);
			Assert.True(info.keyExpiration < DateTime.Today);
			Assert.Equal(renewed, File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "i.cod")));
		}

		[Fact]
		public void StatisticsCountTheCertificatesIssuedInThePeriodByStatus()
		{
			Arm arm = RegisteredArm(956);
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
			var main = new FrmMainForm();
			var dialogs = Ui.AnswerDialogs(() => typeof(FrmMainForm).GetMethod("FrmMainForm_FormClosing", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(main, new object[] { main, new FormClosingEventArgs(CloseReason.UserClosing, false) }));
			main.Dispose();
			Assert.Empty(dialogs);
			using (var archive = Ionic.Zip.ZipFile.Read(Path.Combine(dir, "TALVAVEL1_957_01.zip")))
			{
				Assert.Equal(new[] { "DBGZCT1.FDB" }, archive.EntryFileNames.ToArray());
			}
			Directory.Delete(dir, true);
		}

		[Fact]
		public void CertificatesUpToTodayAreDeletedFromTheMenuAfterConfirmationAndThenRestoreIsAllowed()
		{
			Arm arm = Database.NewArm(958);
			Issued(arm, 9581, (int)CertificateStatus.ACTIVE, DateTime.Today);
			var main = new FrmMainForm();
			var dialogs = Ui.AnswerDialogs(() => Ui.Click(main, "menuRestoreFromArchiveToolStripMenuItem_Click"), DialogResult.Cancel);
			Assert.Contains(dialogs, d => d.Contains("База данных уже содержит сертификаты"));

			Ui.AnswerDialogs(() => Ui.Click(main, "cleanCertificateToolStripMenuItem_Click"), DialogResult.Cancel);
			Assert.False(new CertificateListAction().IsEmptyCertificateTable(arm));
			Ui.AnswerDialogs(() => Ui.Click(main, "cleanCertificateToolStripMenuItem_Click"), DialogResult.OK);
			Assert.True(new CertificateListAction().IsEmptyCertificateTable(arm));
			dialogs = Ui.AnswerDialogs(() => Ui.Click(main, "menuRestoreFromArchiveToolStripMenuItem_Click"), DialogResult.Cancel);
			Assert.Contains(dialogs, d => d.Contains("Архивы (*.zip)"));
			main.Dispose();
		}

		/// <summary>The full clean's steps (the menu item then ends the process): an archive made before brings everything back.</summary>
		[Fact]
		public void ArchiveHoldsTheDatabaseAndRestoreBringsBackWhatAFullCleanRemoved()
		{
			Arm arm = Database.NewArm(951);
			string dir = TempDir();
			ArchiveManager.Instance.CreateArchive(dir, CertificateType.TALVAVEL1);
			string zip = Path.Combine(dir, "TALVAVEL1_951_01.zip");
			using (var archive = Ionic.Zip.ZipFile.Read(zip))
			{
				string database = new FbConnectionStringBuilder(ConfigurationManager.ConnectionStrings["TALVAVEL1db"].ConnectionString).Database;
				Assert.Equal(new FileInfo(database).Length, archive["DBGZCT1.FDB"].UncompressedSize);
			}

			var session = NHibernateSessionManager.Instance.GetSession();
			using (var tx = session.BeginTransaction())
			{
				session.CreateSQLQuery("delete from certificate").ExecuteUpdate();
				tx.Commit();
			}
			new ContragentListAction().Clear();
			new UserProfileListAction().Clear();
			new ArmListAction().Clear();
			new BelmevelListAction().Clear();
			new GoodsListAction().Clear();
			Assert.Empty(new UserProfileListAction().List);
			Assert.Empty(new ArmListAction().List);
			Assert.Empty(new BelmevelListAction().List);

			ArchiveManager.Instance.RestoreFromArchive(zip);
			Assert.Equal("admin", UserProfileManager.Instance.findModelById(1).Login);
			Assert.Equal(951, ArmManager.Instance.findModelById(arm.Id).Belmevel.Idx);
			Directory.Delete(dir, true);
		}

		/// <summary>As the main form's "load XSD schema": encrypted, found by file name, a second load replaces it.</summary>
		[Fact]
		public void AnXsdSchemaIsStoredEncryptedAndReplacedByItsFileName()
		{
			IXsdSchemaManager manager = new XsdSchemaManager();
			foreach (string content in new[] { "<xs:schema id=\"1\"/>", "<xs:schema id=\"2\"/>" })
			{
				byte[] encrypted = AESDecryptor.Encrypt(Encoding.UTF8.GetBytes(content));
				XsdSchema schema = manager.GetXsdSchemaByFileName("admintest.xsd");
				if (schema == null)
				{
					manager.createModel(new XsdSchema { FileName = "admintest.xsd", FileContent = encrypted });
				}
				else
				{
					schema.FileContent = encrypted;
					manager.updateModel(schema);
				}
			}
			NHibernateSessionManager.Instance.CloseSession();
			XsdSchema stored = manager.GetXsdSchemaByFileName("admintest.xsd");
			Assert.NotEqual("<xs:schema id=\"2\"/>", Encoding.UTF8.GetString(stored.FileContent));
			Assert.Equal("<xs:schema id=\"2\"/>", stored.DecryptedContent);
		}

		/// <summary>The synchronization file (as the synchronization form's "save to file" writes it) is decrypted with the workstation's key into a zip beside it.</summary>
		[Fact]
		public void ASynchronizationFileIsDecryptedIntoAZipOfItsPackage()
		{
			Arm arm = RegisteredArm(959);
			Issued(arm, 9591, (int)CertificateStatus.ACTIVE, DateTime.Today);
			string dir = TempDir();
			var recovery = new RecoveryManager();
			recovery.SaveSynchronizationFile(arm, dir);
			string cod = Directory.GetFiles(dir, "*.cod").Single();
			Assert.ThrowsAny<Ionic.Zip.ZipException>(() => Ionic.Zip.ZipFile.Read(cod).Dispose());

			recovery.DecryptSynchronizationFile(arm, cod);
			using (var zip = Ionic.Zip.ZipFile.Read(Path.ChangeExtension(cod, ".zip")))
			using (var reader = new StreamReader(zip.Entries.Single().OpenReader()))
			{
				Assert.Contains("1959009591", reader.ReadToEnd());
			}
			Directory.Delete(dir, true);
		}

		[Fact]
		public void ArchiveIntoAMissingFolderIsRefused()
		{
			Database.NewArm(952);
			var ex = Assert.Throws<AppException>(() => ArchiveManager.Instance.CreateArchive("/tmp/no-such-folder-951", CertificateType.TALVAVEL1));
			Assert.Equal("error_archivedir_notfound", ex.Message);
		}

		[Fact]
		public void AboutAndTheUserManualOpenFromTheHelpMenu()
		{
			Database.NewArm(960);
			var main = new FrmMainForm();
			Assert.Contains(Ui.AnswerDialogs(() => Ui.Click(main, "menuAboutToolStripMenuItem_Click")), d => d.StartsWith("FrmAbout"));
			Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "gzst1.chm")));
			Ui.AnswerDialogs(() => Ui.Click(main, "menuUserManualToolStripMenuItem_Click"));
			main.Dispose();
		}
	}
}
