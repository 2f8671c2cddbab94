/*
 * Runs the program's synchronization against a local Python server started from a temporary copy
 * of its folder. The fixture picks a free port, writes i.cod files pointing at it and names the
 * folder where the server stores what each workstation sent. Each test registers its own chamber
 * number, so server folders and certificates of different tests do not collide. Tests create
 * certificates through CertificateManager, drive the forms with Ui's reflection helpers, and check
 * the database through Database.Scalar and the files the server wrote. One server process serves
 * every test of the class and is killed, with its folder, in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.TALVAVEL1_certificate;
using JalvaTor.TALVAVEL1_certificate.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.admin.synchronization;
using JalvaTor.TALVAVEL1_certificate.Forms.certificate;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using Xunit;

namespace JalvaTor.Tests
{
	/// <summary>
	/// The sync server stand-in (stubs/sync-server/server.py) from a copy of its folder, on a free port; workstations
	/// registered from an i.cod pointing at that port, with an expired key like the sample.
	/// </summary>
	public class SyncServer : IDisposable
	{
		/// <summary>
		/// The Guid makes the folder unique for each fixture, so runs never share server files.
		/// </summary>
		public readonly string Home = Path.Combine(Path.GetTempPath(), "talvavel1-sync-" + Guid.NewGuid().ToString("N"));
		public readonly int Port;
		readonly Process process;

		public SyncServer()
		{
			// The path climbs four levels from the test output folder to the repository's
			// stubs/sync-server folder.
			string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "sync-server"));
			Directory.CreateDirectory(Path.Combine(Home, "files"));
			// Only server.py and the files folder are copied, so edits that tests make to served
			// files stay in the temporary copy.
			File.Copy(Path.Combine(source, "server.py"), Path.Combine(Home, "server.py"));
			foreach (string file in Directory.GetFiles(Path.Combine(source, "files")))
				File.Copy(file, Path.Combine(Home, "files", Path.GetFileName(file)));
			// Port 0 lets the system choose a free port; the listener is stopped at once so
			// python3 can bind that port.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			// The server reads its own i.cod, with chamber 0 and the same port.
			File.WriteAllText(Path.Combine(Home, "i.cod"), Icod(0, Port));
			// Standard output is redirected to detect readiness, and standard error is read
			// asynchronously with an empty handler so its pipe keeps being drained.
			process = Process.Start(new ProcessStartInfo("python3", "server.py i.cod") { WorkingDirectory = Home, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			process.ErrorDataReceived += (s, e) => { }; // its request log
			process.BeginErrorReadLine();
			// ReadLine blocks the constructor until that line arrives, so no test connects before
			// the server listens.
			process.StandardOutput.ReadLine(); // printed once it listens
		}

		/// <summary>
		/// The number is padded to twelve digits in tppk, so 1001 gives TEST000000001001, and sadr
		/// and sport aim the workstation at this server.
		/// </summary>
		public static string Icod(int tppn, int port)
		{
			return "<DATAPACKET Version=\"2.0\"><ROWDATA><ROW tppk=\"TEST" + tppn.ToString("000000000000") + "\" NumLocale=\"1\" kend=\"20201231\" PK_Code=\"test\""
				+ " sadr=\"127.0.0.1\" sport=\"" + port + "\" tppa=\"Тестовая палата " + tppn + "\" tppn=\"" + tppn + "\" tppc=\"Тест\"/></ROWDATA></DATAPACKET>";
		}

		/// <summary>A workstation of chamber tppn registered as the login window does, made current with the seed admin.</summary>
		public Arm NewArm(int tppn, int port = 0)
		{
			// Each chamber gets its own file. A port other than 0 points the workstation
			// elsewhere, as the tests with a closed port and with port 1 do.
			string icod = Path.Combine(Home, tppn + ".cod");
			File.WriteAllText(icod, Icod(tppn, port == 0 ? Port : port));
			Arm arm = FrmStarter.RegisterArm(icod);
			// The expired key makes the main window open synchronization in mode 1, which Behind
			// relies on.
			Assert.True(arm.ArmIcod.IcodInfo.keyExpiration < DateTime.Today);
			GlobalContextService.SetCurrentArm(arm);
			// User 1 is taken as the seed admin.
			GlobalContextService.SetCurrentUser(UserProfileManager.Instance.findModelById(1));
			return arm;
		}

		/// <summary>The folder where the server keeps what a workstation of chamber tppn sent.</summary>
		public string ArmData(int tppn)
		{
			// The folder name pads the number to three digits and adds _01: 1001 gives 1001_01 and
			// 5 gives 005_01.
			return Path.Combine(Home, "data", tppn.ToString("000") + "_01");
		}

		public void Dispose()
		{
			// The process is killed and awaited before the folder is deleted, so the folder is not
			// removed while the server is still running.
			process.Kill();
			process.WaitForExit();
			Directory.Delete(Home, true);
		}
	}

	/// <summary>Synchronization with the central server (stand-in), files of synchronization data and the program update.</summary>
	[Collection("db")]
	public class SyncTests : IClassFixture<SyncServer>
	{
		/// <summary>
		/// Shared by every test of the class through IClassFixture, which is why each test uses a
		/// distinct chamber number.
		/// </summary>
		readonly SyncServer server;

		public SyncTests(SyncServer server)
		{
			this.server = server;
		}

		static Certificate NewCertificate(Arm arm, int blankNo, bool withGoods = true)
		{
			// Every certificate gets the same status and today's dates; ReferenceNo is RU plus the
			// blank number, so 101 gives RU101, which the server file checks look for.
			var c = new Certificate(CertificateFormat.Format2)
			{
				Arm = arm, ReferenceNo = "RU" + blankNo, BlankNo = blankNo, Status = 7, Issued = DateTime.Today, Declaration = DateTime.Today,
				Sender = "ООО Экспортер", Recipient = "Импортер"
			};
			// With withGoods false the certificate has no item, as the import test does for blank
			// 502.
			if (withGoods) c.AddCertificateItem().Title = "Товар " + blankNo;
			// The object returned by createModel is passed on, so callers query with the Id it
			// carries.
			return CertificateManager.Instance.createModel(c);
		}

		static string Unzip(string codFile, Arm arm)
		{
			// Decryption is expected to write a .zip beside the .cod file. Single requires that
			// archive to hold exactly one entry, which is read as UTF-8 text.
			new RecoveryManager().DecryptSynchronizationFile(arm, codFile);
			using (ZipFile zip = ZipFile.Read(Path.ChangeExtension(codFile, ".zip")))
			using (var reader = new StreamReader(zip.Entries.Single().OpenReader(), Encoding.UTF8))
				return reader.ReadToEnd();
		}

		/// <summary>Runs action; each dialog it opens is answered with its accept button (Save of a file dialog) or OK.</summary>
		static void Accept(Action action)
		{
			// Unlike AnswerDialogs, this records nothing and prefers the accept button, so a file
			// dialog confirms its proposed name.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				// ToList copies the open forms first, because clicking can close forms and change
				// OpenForms during the loop.
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					if (form.AcceptButton != null) form.AcceptButton.PerformClick(); else form.DialogResult = DialogResult.OK;
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
		}

		static string EmptyFolder(string path)
		{
			// Removing the folder beforehand means the single file found afterwards was written by
			// this run.
			if (Directory.Exists(path)) Directory.Delete(path, true);
			return path;
		}

		/// <summary>The synchronization form of mode 0, which the main window opens only while the key is in force.</summary>
		static FrmSynchronization OpenSyncForm()
		{
			// Mode 0 is built directly because, with the expired key, the main window opens mode 1
			// instead.
			var form = new FrmSynchronization(0);
			form.Show();
			Ui.Pump();
			return form;
		}

		/// <summary>The synchronization form the main window opens in mode 1 behind the expired key.</summary>
		static FrmSynchronization Behind(FrmMainForm main) => main.MdiChildren.OfType<FrmSynchronization>().Single();

		[Fact]
		public void SynchronizationUpdatesReferencesPostsCertificatesAndAppliesTheServersChanges()
		{
			Arm arm = server.NewArm(1001);
			Certificate posted = NewCertificate(arm, 101);
			Certificate changed = NewCertificate(arm, 102);
			// A changes.xml in the workstation's server folder makes the server return one change,
			// id 5, renumbering certificate 102 to 103 with a new status.
			Directory.CreateDirectory(server.ArmData(1001));
			File.WriteAllText(Path.Combine(server.ArmData(1001), "changes.xml"), "<changes date=\"2000-01-01T00:00:00\"><change id=\"5\" oldBlankNo=\"102\""
				+ " oldReferenceNo=\"RU102\" oldStatus=\"7\" newBlankNo=\"103\" newReferenceNo=\"RU103\" newStatus=\"9\"/></changes>");

			FrmMainForm main = Ui.OpenMain();
			FrmSynchronization form = Behind(main);
			var dialogs = Ui.AnswerDialogs(() => Ui.Click(form, "btnStart_Click"));

			// Only progress windows may appear; any message or error dialog fails the test.
			Assert.DoesNotContain(dialogs, d => !d.StartsWith("FrmProgress"));
			Assert.Contains("Сертификатов рабочего места 1001_01 в центральной базе: 0", Ui.Get<RichTextBox>(form, "rtbLog").Text);
			// Each reference file the server offers must have a stored version above 0 after the
			// first synchronization.
			foreach (string file in new[] { "a.cod", "e.cod", "f.cod", "ok.cod", "ok2.cod", "okei.cod", "wmi.cod" })
				Assert.True(ArmFileVersionManager.Instance.GetArmFileVersion(arm, file).Version > 0, file);
			// Exactly one row with this code shows the reference data reached COD_OK_TOTAL once.
			Assert.Equal(1L, Database.Scalar("select count(*) from COD_OK_TOTAL where CODE = ?", "10.11.11.110"));
			Assert.Equal(File.ReadAllText(Path.Combine(server.Home, "files", "certificatePackage.xsd")),
				new XsdSchemaManager().GetXsdSchemaByFileName("certificatePackage.xsd").DecryptedContent);
			// sync = 1 marks the posted certificate, and the server keeps it as
			// certificates/101.xml.
			Assert.Equal(1, Database.Scalar("select sync from CERTIFICATE where id = ?", posted.Id));
			Assert.Contains("referenceNo=\"RU101\"", File.ReadAllText(Path.Combine(server.ArmData(1001), "certificates", "101.xml")));
			// The renumbered certificate is posted again as 103 with status 9, and the local row
			// keeps its Id but takes the new blank number and status.
			Assert.Contains("status=\"9\"", File.ReadAllText(Path.Combine(server.ArmData(1001), "certificates", "103.xml")));
			Assert.Equal(9, Database.Scalar("select status from CERTIFICATE where id = ? and blankno = 103", changed.Id));
			// The highest applied change id, 5, is stored for the workstation.
			Assert.Equal(5, Database.Scalar("select max(lastchangeid) from ARM_SYNC_INFO where arm = ?", arm.Id));

			// A newer unit list with a code longer than its column stops the update with an error; its version stays, so the next
			// synchronization loads the file again.
			string okei = Path.Combine(server.Home, "files", "okei.cod"), units = File.ReadAllText(okei);
			int version = ArmFileVersionManager.Instance.GetArmFileVersion(arm, "okei.cod").Version;
			File.WriteAllText(okei, units.Replace("code=\"796\"", "code=\"7960000\""));
			// A later write time makes the edited file count as newer.
			File.SetLastWriteTime(okei, DateTime.Now.AddMinutes(1));
			// The original text is restored in finally, because the server folder is shared by all
			// tests of the class.
			try
			{
				Assert.Contains(Ui.AnswerDialogs(() => Ui.Click(form, "btnStart_Click")), d => d.StartsWith("FrmErrorMessage"));
				Assert.Equal(version, ArmFileVersionManager.Instance.GetArmFileVersion(arm, "okei.cod").Version);
			}
			finally { File.WriteAllText(okei, units); }
			main.Dispose();
		}

		/// <summary>The main window's list asks to post a certificate; returns when the background post has ended.</summary>
		static void PostInTheBackground(FrmMainForm main, Certificate certificate)
		{
			// The list is opened through the main window, whose handler takes the list's posting
			// request and runs it on its worker.
			Ui.Click(main, "btnList_Click");
			var list = main.MdiChildren.OfType<FrmCertificates>().Single();
			list.OnSyncCertificate(new[] { certificate.Id });
			// The wait is at most 500 pump rounds of at least 10 ms each, about 5 seconds, for the
			// worker to finish.
			for (int i = 0; i < 500 && main.IsSyncWorkerBusy(); i++) Ui.Pump(1);
		}

		[Fact]
		public void AnIssuedCertificateIsPostedInTheBackground()
		{
			Arm arm = server.NewArm(1002);
			Certificate issued = NewCertificate(arm, 201);
			var main = Ui.OpenMain();

			PostInTheBackground(main, issued);

			Assert.Equal(1, Database.Scalar("select sync from CERTIFICATE where id = ?", issued.Id));
			Assert.True(File.Exists(Path.Combine(server.ArmData(1002), "certificates", "201.xml")));
			main.Dispose();
		}

		[Fact]
		public void APostTheServerDoesNotTakeWarnsOfTheUnsyncedCertificates()
		{
			// Port 1 points the workstation where this server does not listen, so the background
			// post fails.
			Arm arm = server.NewArm(1009, 1);
			Certificate issued = NewCertificate(arm, 901);
			var main = Ui.OpenMain();

			var dialogs = Ui.AnswerDialogs(() => PostInTheBackground(main, issued));

			// The warning gives the count and the blank number 901, and sync stays 0.
			Assert.Contains(dialogs, d => d.Contains("Существуют несинхронизированные сертификаты: 1 шт.") && d.Contains("901"));
			Assert.Equal(0, Database.Scalar("select sync from CERTIFICATE where id = ?", issued.Id));
			main.Dispose();
		}

		[Fact]
		public void TheVersionCheckOffersANewerVersionAndSynchronizationFetchesItsInstaller()
		{
			Arm arm = server.NewArm(1003);
			var main = Ui.OpenMain();
			// The private DoWork handler is invoked directly on the test thread, so its Result can
			// be read without running the worker.
			var check = typeof(FrmMainForm).GetMethod("bwCheckVersion_DoWork", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			var noUpdate = new DoWorkEventArgs(null);
			// With no program folder on the server there is no update offer: no dialog, and Result
			// stays null.
			Assert.Empty(Ui.AnswerDialogs(() => check.Invoke(main, new object[] { main, noUpdate })));
			Assert.Null(noUpdate.Result);

			string program = Path.Combine(server.Home, "program");
			Directory.CreateDirectory(program);
			// Publishing VERSION 99.1 with a matching setup-99.1.exe makes the server offer an
			// update.
			File.WriteAllText(Path.Combine(program, "VERSION"), "99.1");
			File.WriteAllText(Path.Combine(program, "setup-99.1.exe"), "installer");
			try
			{
				var update = new DoWorkEventArgs(null);
				var dialogs = Ui.AnswerDialogs(() => check.Invoke(main, new object[] { main, update }));
				Assert.Contains(dialogs, d => d.Contains("Доступна новая версия программы: 99.1"));
				// Result carries the answer to the offer, here the OK given by AnswerDialogs.
				Assert.Equal(DialogResult.OK, update.Result);

				var manager = new SynchronizationManager(arm);
				// DoSync downloads the installer; its content is compared, and the file is deleted
				// so it does not linger for other tests.
				manager.DoSync();
				Assert.Equal("installer", File.ReadAllText(manager.ProgramUpdateFilePath));
				File.Delete(manager.ProgramUpdateFilePath);
			}
			finally
			{
				Directory.Delete(program, true);
			}
			main.Dispose();
		}

		[Fact]
		public void SynchronizationDataIsSavedToAnEncryptedFileThatDecryptsToThePackage()
		{
			Arm arm = server.NewArm(1004);
			NewCertificate(arm, 401);
			string send = EmptyFolder(AppDomain.CurrentDomain.BaseDirectory + "send"); // where the code puts it
			FrmSynchronization form = OpenSyncForm();

			// AnswerDialogs closes any message, and the log line names the folder.
			Ui.AnswerDialogs(() => Ui.Click(form, "btnInFile_Click"));

			Assert.Contains("Файл синхронизации создан в папке " + send, Ui.Get<RichTextBox>(form, "rtbLog").Text);
			// The file name starts with the workstation name 1004_01, and Single fails on no file
			// or several.
			string file = Directory.GetFiles(send, "1004_01_*.cod").Single();
			Assert.Contains("blankNo=\"401\"", Unzip(file, arm));
			form.Dispose();
		}

		[Fact]
		public void CentralDataIsDownloadedToACodFileAndImportedIntoAnEmptyDatabase()
		{
			Arm arm = server.NewArm(1005);
			NewCertificate(arm, 501);
			NewCertificate(arm, 502, false);
			// A first synchronization posts both certificates, and they are then removed locally,
			// so the import below must bring them back from the server.
			new SynchronizationManager(arm).DoSync();
			CertificateManager.Instance.DeleteCertificates(arm, DateTime.Now.AddMinutes(1));
			FrmSynchronization form = OpenSyncForm();

			// The download is saved as DataFromServer.cod in the download folder beside the test
			// binaries, and Accept confirms the save dialog.
			string file = Path.Combine(EmptyFolder(AppDomain.CurrentDomain.BaseDirectory + "download"), "DataFromServer.cod");
			Accept(() => Ui.Click(form, "btnFromCdb_Click"));
			Assert.Contains("blankNo=\"502\"", Unzip(file, arm));

			var main = Ui.OpenMain();
			var dialogs = new List<string>();
			bool started = false;
			// Unlike AnswerDialogs, this timer skips progress windows, fills the import dialog's
			// path and starts it only once, and records every other dialog so the test can require
			// none.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is FrmProgress)).ToList())
				{
					if (!(dialog is FrmImportDataFromCdb)) { dialogs.Add(dialog.Text); dialog.DialogResult = DialogResult.OK; }
					else if (!started)
					{
						started = true;
						Ui.Get<Label>(dialog, "lbChoosePath").Text = file;
						Ui.Click(dialog, "btnStart_Click");
						if (!dialog.IsDisposed) dialog.Close(); // a failed import leaves it open
					}
				}
			};
			timer.Start();
			// The handler returns once the modal import dialog is closed, so the timer can be
			// disposed right after.
			Ui.Click(main, "menuImportFromCdbToolStripMenuItem_Click");
			timer.Dispose();

			Assert.Empty(dialogs);
			// The main window must be enabled again once the import has ended.
			Assert.True(main.Enabled);
			Assert.Equal(2L, Database.Scalar("select count(*) from CERTIFICATE where sync = 1 and blankno in (501, 502) and arm = ?", arm.Id));
			// The wait for the main window's fill worker lasts up to about 5 seconds, so it is not
			// disposed while busy.
			var fill = Ui.Get<BackgroundWorker>(main, "backgroundWorker");
			for (int i = 0; i < 500 && fill.IsBusy; i++) Ui.Pump(1);
			main.Dispose();
			form.Dispose();
		}

		[Fact]
		public void AServerThatDoesNotAnswerGivesTheConnectionError()
		{
			// Taking a free port and closing it gives a port where nothing listens, so the
			// connection is refused.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Arm arm = server.NewArm(1006, closedPort);
			Certificate certificate = NewCertificate(arm, 601);
			FrmMainForm main = Ui.OpenMain();
			FrmSynchronization form = Behind(main);

			var dialogs = Ui.AnswerDialogs(() => Ui.Click(form, "btnStart_Click"));

			Assert.Contains(dialogs, d => d.Contains("Ошибка соединения с сервером"));
			// A failed connection leaves the certificate unsynchronized.
			Assert.Equal(0, Database.Scalar("select sync from CERTIFICATE where id = ?", certificate.Id));
			main.Dispose();
		}

		[Fact]
		public void ACertificateTheServerRejectsStaysUnsynchronized()
		{
			Arm arm = server.NewArm(1007);
			// Blank number 0 gives a certificate the server rejects, while 701 is accepted in the
			// same call, and each is marked on its own.
			Certificate rejected = NewCertificate(arm, 0);
			Certificate accepted = NewCertificate(arm, 701);

			new SynchronizationManager(arm).DoSyncCertificate(new[] { rejected.Id, accepted.Id });

			Assert.Equal(0, Database.Scalar("select sync from CERTIFICATE where id = ?", rejected.Id));
			Assert.Equal(1, Database.Scalar("select sync from CERTIFICATE where id = ?", accepted.Id));
		}

		[Fact]
		public void ChangesForCertificatesTheWorkstationDoesNotHoldAreReportedAndNoneIsApplied()
		{
			Arm arm = server.NewArm(1008);
			Certificate held = NewCertificate(arm, 801);
			Directory.CreateDirectory(server.ArmData(1008));
			// Change 1 matches the held blank 801 and change 2 the blank 899 the workstation does
			// not hold; the whole batch is refused, so 801 keeps its number.
			File.WriteAllText(Path.Combine(server.ArmData(1008), "changes.xml"), "<changes date=\"2000-01-01T00:00:00\">"
				+ "<change id=\"1\" oldBlankNo=\"801\" oldReferenceNo=\"RU801\" oldStatus=\"7\" newBlankNo=\"802\" newReferenceNo=\"RU802\" newStatus=\"9\"/>"
				+ "<change id=\"2\" oldBlankNo=\"899\" oldReferenceNo=\"RU899\" oldStatus=\"7\" newBlankNo=\"898\" newReferenceNo=\"RU898\" newStatus=\"9\"/></changes>");
			FrmMainForm main = Ui.OpenMain();
			FrmSynchronization form = Behind(main);

			var dialogs = Ui.AnswerDialogs(() => Ui.Click(form, "btnStart_Click"));

			Assert.Contains(dialogs, d => d.Contains("Не удалось обновить сертификаты при синхронизации"));
			// The log names the missing blank 899.
			Assert.Contains("899", Ui.Get<RichTextBox>(form, "rtbLog").Text);
			Assert.Equal(801, Database.Scalar("select blankno from CERTIFICATE where id = ?", held.Id));
			main.Dispose();
		}
	}
}
