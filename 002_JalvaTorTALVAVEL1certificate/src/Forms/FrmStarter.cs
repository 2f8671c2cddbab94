/*
 * Fills the workplace list when the form loads. If the database has no workplace yet, it first
 * registers one from Data\i.cod in the program folder, creates a first user, and then reads the
 * list again. On OK, the selected workplace and the typed login and password go to Authenticator.
 * When that succeeds, the stored workplace version is raised to the running program's version,
 * SetCurrentArm subscribers get the workplace, and control passes to the main form. RegisterArm
 * saves the chamber record and the workplace in one transaction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NHibernate;

using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.security;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.Forms.admin;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using static JalvaTor.Framework.util.xml.PojoClasses;
using XmlParser = JalvaTor.TALVAVEL1_certificate.util.xml.XmlParser;

namespace JalvaTor.TALVAVEL1_certificate.Forms
{
    /// <summary>
    /// Вход в программу: выбор рабочего места (АРМ), логин и пароль. Если в базе нет ни одного АРМ,
    /// он регистрируется по файлу регистрации Data\i.cod. После входа открывает главную форму;
    /// сама остаётся формой цикла сообщений (скрытой), а приложение завершает закрытие главной формы.
    /// </summary>
    public partial class FrmStarter : Form
    {
        /// <summary>
        /// Raised only after authentication has succeeded and before the main form is created, so
        /// handlers can fix the current workplace first.
        /// </summary>
        public delegate void SetCurrentArmEventHandler(object sender, ChooseEventArgs<Arm> e);

        /// <summary>Рабочее место выбрано и пользователь вошёл.</summary>
        public event SetCurrentArmEventHandler SetCurrentArm;

        public FrmStarter()
        {
            // разборщик файлов регистрации и справочников приложения
            XmlParser.Init();
            InitializeComponent();
        }

        private void FrmStarter_Load(object sender, EventArgs e)
        {
            try
            {
                IList<Arm> arms = ArmManager.Instance.getList(null, null, null).RetList;
                // An empty list means a first run. The list is queried again after registration so
                // the combo box shows the workplace that was just saved.
                if (arms.Count == 0)
                {
                    RegisterArm(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "i.cod"));
                    AddSeedUser();
                    arms = ArmManager.Instance.getList(null, null, null).RetList;
                }
                foreach (Arm arm in arms)
                {
                    cbArm.Items.Add(arm);
                }
                // Setting SelectedIndex to 0 on an empty combo box throws
                // ArgumentOutOfRangeException, so it is set only when items exist.
                if (cbArm.Items.Count > 0)
                {
                    cbArm.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // A missing or unparsable registration file also ends up here. The form stays
                // open, and its list may be empty or partly filled.
                ErrorMessage.ShowAndLog("error_load_arm", ex);
            }
        }

        /// <summary>
        /// Регистрирует рабочее место по файлу регистрации: палата (tppn, tppa) и АРМ (NumLocale,
        /// содержимое файла, версия программы).
        /// </summary>
        internal static Arm RegisterArm(string icodFile)
        {
            // File.ReadAllBytes throws if the file is missing. The raw bytes are stored unchanged
            // in Arm.Icod.
            byte[] icod = File.ReadAllBytes(icodFile);
            IcodInfo info = new ArmIcod(icod).IcodInfo;
            // A null IcodInfo means the file could not be parsed. The exception is thrown before
            // any session or transaction is opened.
            if (info == null)
            {
                throw new AppParseException("error_load_arm");
            }
            Belmevel belmevel = new Belmevel { Idx = info.belmevelNr, Title = info.belmevelName };
            Arm arm = new Arm { Idx = info.armNr, Icod = icod, Version = Program.GetArmVersion(), Belmevel = belmevel };
            NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;
            ISession session = sessionManager.GetSession();
            sessionManager.BeginTransaction();
            try
            {
                // The chamber is saved before the workplace that references it, inside the same
                // transaction.
                session.Save(belmevel);
                session.Save(arm);
                sessionManager.CommitTransaction();
            }
            catch
            {
                // Rolls back so neither record is kept, then rethrows so the caller shows and logs
                // the error.
                sessionManager.RollbackTransaction();
                throw;
            }
            return arm;
        }

        /// <summary>Администратор первого запуска (логин admin, пароль admin, все права), если пользователей нет.</summary>
        internal static void AddSeedUser()
        {
            // Runs only while there are no users at all, so calling it again does not add a second
            // account.
            if (UserProfileManager.Instance.getList(null, null, null).RetList.Count == 0)
            {
                UserProfileManager.Instance.createModel(new UserProfile
                {
                    Login = "admin",
                    Password = Authenticator.HashPassword("admin"),
                    Roles = UserRoleTitle.Administrator + "," + UserRoleTitle.Expert,
                    Permissions = string.Join(",", FrmUser.PermissionKeys)
                });
            }
        }

        private void cbArm_Format(object sender, ListControlConvertEventArgs e)
        {
            Arm arm = (Arm)e.ListItem;
            // For example, a workplace whose chamber has Title "X" shows as "АРМ <description> -
            // X". With no chamber, the " - " part is dropped.
            e.Value = "АРМ " + arm.getDescription() + (arm.Belmevel != null ? " - " + arm.Belmevel.Title : "");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Arm arm = (Arm)cbArm.SelectedItem;
            if (arm == null)
            {
                // SelectedItem is null when the list is empty, for example after a failed load.
                ErrorMessage.Show("message_error", "error_current_armundefined");
                return;
            }
            try
            {
                Authenticator.Instance.Authenticate(tbLogin.Text, tbPassword.Text, arm, true);
            }
            catch (AppException ex)
            {
                // A rejected login arrives as AppException. The password is cleared and focused so
                // the user can retry without closing the form.
                ErrorMessage.Show("message_error", ex.Message);
                tbPassword.Text = "";
                tbPassword.Focus();
                return;
            }
            // The workplace row is written only when its stored version differs from the running
            // program's version.
            if (arm.Version != Program.GetArmVersion())
            {
                arm.Version = Program.GetArmVersion();
                ArmManager.Instance.updateModel(arm);
            }
            if (SetCurrentArm != null)
            {
                SetCurrentArm(this, new ChooseEventArgs<Arm>(arm));
            }
            Hide();
            // FrmMainForm завершает приложение, когда её закрывают
            FrmMainForm mainForm = new FrmMainForm();
            mainForm.Show();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
