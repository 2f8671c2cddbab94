/*
 * Drives the login window and the main window through the reflection helpers in Ui and checks the
 * results in the database. The checks cover a refused and an accepted login, the version stored at
 * login, synchronization opening in mode 1, and settings saved per workstation and per user. Both
 * tests are in the "db" collection, so they run one at a time over the same database and the same
 * current workstation and user held by GlobalContextService.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.TALVAVEL1_certificate;
using JalvaTor.TALVAVEL1_certificate.action;
using JalvaTor.TALVAVEL1_certificate.Forms;
using JalvaTor.TALVAVEL1_certificate.Forms.admin;
using JalvaTor.TALVAVEL1_certificate.Forms.admin.synchronization;
using JalvaTor.TALVAVEL1_certificate.models;
using JalvaTor.TALVAVEL1_certificate.util;
using Xunit;

namespace JalvaTor.Tests
{
	/// <summary>Start-up: login on a workstation, the main window, its permissions and the settings.</summary>
	[Collection("db")]
	public class StartupTests
	{
		[Fact]
		public void LoginRefusesAWrongPasswordThenOpensTheMainWindowWithSynchronizationInMode1()
		{
			// The sample i.cod is registered as the login window does it; the expired key is
			// asserted because the main window then opens synchronization in mode 1, which is
			// checked at the end.
			Arm arm = FrmStarter.RegisterArm(Database.SampleIcod);
			Assert.True(arm.ArmIcod.IcodInfo.keyExpiration < DateTime.Today);
			arm.Version = "0.9"; // stored before an update was installed
			// Storing an old version first lets the check after login show that login wrote
			// Program.GetArmVersion() over it.
			ArmManager.Instance.updateModel(arm);
			var starter = new FrmStarter();
			Arm chosen = null;
			// chosen stays null unless the starter raises SetCurrentArm, which the wrong-password
			// attempt must not do; the handler also makes the workstation current for the main
			// window that opens next.
			starter.SetCurrentArm += (s, e) => { chosen = e.ChoosenModel; GlobalContextService.SetCurrentArm(e.ChoosenModel); };
			starter.Show();
			Ui.Pump();
			// Matching by Id picks the instance the combo box holds, and Single fails if the
			// workstation is listed zero or several times.
			Ui.Get<ComboBox>(starter, "cbArm").SelectedItem = Ui.Get<ComboBox>(starter, "cbArm").Items.Cast<Arm>().Single(a => a.Id == arm.Id);
			Ui.Get<TextBox>(starter, "tbLogin").Text = "admin";
			Ui.Get<TextBox>(starter, "tbPassword").Text = "wrong";

			// The handler is invoked directly, and AnswerDialogs records and closes the message
			// box it raises, so the call returns.
			var dialogs = Ui.AnswerDialogs(() => Ui.Click(starter, "btnOk_Click"));
			Assert.Contains(dialogs, d => d.Contains("Неверный логин или пароль"));
			Assert.Null(chosen);

			Ui.Get<TextBox>(starter, "tbPassword").Text = "admin";
			// Pumping inside the action lets the main window's Load and Shown run while dialogs
			// are still answered, including the settings form expected below.
			dialogs = Ui.AnswerDialogs(() => { Ui.Click(starter, "btnOk_Click"); Ui.Pump(); });
			Assert.Equal(arm.Id, chosen.Id);
			Assert.Equal("admin", GlobalContextService.GetCurrentUser().Login);
			// Closing the session makes findModelById read the row from the database instead of a
			// cached object.
			NHibernateSessionManager.Instance.CloseSession();
			Assert.Equal(Program.GetArmVersion(), ArmManager.Instance.findModelById(arm.Id).Version);
			Assert.Contains(dialogs, d => d.StartsWith("FrmSettings"));
			// Last takes the newest main window in case other FrmMainForm instances are still
			// open.
			FrmMainForm main = Application.OpenForms.OfType<FrmMainForm>().Last();
			Assert.Contains(main.MdiChildren, f => f is FrmSynchronization);
			main.Dispose();
			starter.Dispose();
		}

		[Fact]
		public void SettingsAreSavedPerWorkstationAndReadBack()
		{
			Arm arm = Database.NewArm(202);
			UserProfile admin = GlobalContextService.GetCurrentUser();
			// Storing 25 first makes the 50 entered below a change, which the ItemCountChange
			// assertion relies on.
			admin.UserSettings.ItemCountOnPage = 25;
			UserProfileManager.Instance.SaveUserSettings(admin);
			FrmMainForm main = Ui.OpenMain();
			Ui.Click(main, "menuSettingsToolStripMenuItem_Click");
			FrmSettings settings = main.MdiChildren.OfType<FrmSettings>().Single();
			bool itemCountChanged = false;
			settings.ItemCountChange += (s, e) => itemCountChanged = true;
			Ui.Get<TextBox>(settings, "tbArchiveFilePath").Text = "/tmp/archives";
			Ui.Get<NumericUpDown>(settings, "nudReferenceNrEnd").Value = 900;
			Ui.Get<NumericUpDown>(settings, "nudItemCountOnPage").Value = 50;
			Ui.Get<TextBox>(settings, "tbBelmevelInfo").Text = "Палата 202";
			Ui.Get<TextBox>(settings, "tbExpert").Text = "Эксперт 202";
			Ui.Get<CheckBox>(settings, "cbReferBlankNr").Checked = true;
			Ui.Click(settings, "btnSave_Click");

			Assert.True(itemCountChanged);
			// A new Arm that carries only the Id makes LoadArmSettings read the stored values
			// instead of reusing those held by arm.
			var reread = new Arm { Id = arm.Id };
			ArmManager.Instance.LoadArmSettings(reread);
			Assert.Equal("/tmp/archives", reread.ArmSettings.GetString("ArchiveFilePath"));
			Assert.Equal(900, reread.ArmSettings.GetInt("ReferenceNrEnd"));
			// RangeModifyYear is not entered on the form, yet saving is expected to store the
			// current year.
			Assert.Equal(DateTime.Now.Year, reread.ArmSettings.GetInt("RangeModifyYear"));
			Assert.True(reread.ArmSettings.GetBool("ReferBlankNr"));
			// A new Format5 certificate takes the chamber and expert texts from the saved
			// settings, which shows they reach certificate creation.
			Certificate c = new CertificateListAction().GetNewModel("RU", CertificateFormat.Format5);
			Assert.Equal(new[] { "Палата 202", "Эксперт 202" }, new[] { c.BelmevelInfo, c.Expert });
			// Same reasoning as for the workstation: an empty profile with the Id forces a read of
			// the stored user settings.
			var user = new UserProfile { Id = GlobalContextService.GetCurrentUser().Id };
			UserProfileManager.Instance.LoadUserSettings(user);
			Assert.Equal(50, user.UserSettings.ItemCountOnPage);
			main.Dispose();
		}
	}
}
