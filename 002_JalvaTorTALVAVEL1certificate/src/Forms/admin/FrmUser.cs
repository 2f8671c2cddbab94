/*
 * Edits a user profile's login, roles and permissions, or in mode 1 lets a user change only their
 * own password. The load handler fills the controls from the profile and hides whatever the mode
 * does not use. The save handler validates the input and writes the changes into the same
 * UserProfile object the caller passed in. It then hashes the password and creates or updates the
 * record through UserProfileManager, depending on whether Id is 0. If the save throws, the
 * object's fields are put back so the caller's copy matches what it was before.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.security;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;

namespace JalvaTor.TALVAVEL1_certificate.Forms.admin
{
    /// <summary>
    /// Пользователь. Режим 0 - логин, пароль, роли и права (новый пользователь - с Id 0);
    /// режим 1 - пользователь меняет только свой пароль: старый, новый и повтор.
    /// Пароль хранится хешем (Authenticator.HashPassword).
    /// </summary>
    public partial class FrmUser : Form
    {
        /// <summary>Ключи прав (Tag пунктов меню) в порядке строк clbPermissions.</summary>
        internal static readonly string[] PermissionKeys = {
            "change_password", "ldb_create_archive", "ldb_restore_from_archive", "cdb_import",
            "sender_exporter", "recipient_importer", "goods_list", "packages_list",
            "fill_contragent_list", "fill_goods_list", "frm_search", "certificate_update",
            "certificate_view", "certificate_print", "frm_certificates", "admin_users",
            "admin_settings", "admin_sync", "admin_statistics", "admin_columns_settings" };

        private readonly UserProfile user;
        /// <summary>
        /// Only the value 1 selects the password-only mode; any other value gives the full edit.
        /// </summary>
        private readonly uint mode;

        public FrmUser(UserProfile user, uint mode)
        {
            this.user = user;
            this.mode = mode;
            InitializeComponent();
        }

        private void FrmUser_Load(object sender, EventArgs e)
        {
            tbLogin.Text = user.Login;
            if (mode == 1)
            {
                Text = "Смена пароля";
                tbLogin.ReadOnly = true;
                gbRoles.Visible = false;
                gbPermissions.Visible = false;
                // The form shrinks to the fields and buttons, because the role and permission
                // groups are hidden.
                ClientSize = new Size(ClientSize.Width, tlpFields.Height + pnlButtons.Height);
                return;
            }
            lbOldPassword.Visible = false;
            tbOldPassword.Visible = false;
            // Roles are matched by the enum names, the same strings that save writes.
            cbAdministrator.Checked = user.HasRole(UserRoleTitle.Administrator.ToString());
            cbExpert.Checked = user.HasRole(UserRoleTitle.Expert.ToString());
            for (int i = 0; i < PermissionKeys.Length; i++)
            {
                clbPermissions.SetItemChecked(i, user.IsPermitted(PermissionKeys[i]));
            }
        }

        /// <summary>
        /// Новому пользователю пароль обязателен, у прежнего пустой пароль оставляет старый.
        /// Если сохранение отклонено, пользователю возвращаются прежние логин, роли, права и пароль.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The snapshot is taken before anything changes, so the catch block can undo the
            // assignments below; Id is not included and is handled separately.
            string[] before = { user.Login, user.Roles, user.Permissions, user.Password };
            if (tbPassword.Text != tbPasswordRepeat.Text)
            {
                ErrorMessage.Show("message_warning", "Новый пароль и его повтор не совпадают");
                return;
            }
            if (mode == 1)
            {
                if (Authenticator.HashPassword(tbOldPassword.Text) != user.Password)
                {
                    ErrorMessage.Show("message_warning", "Старый пароль указан неверно");
                    return;
                }
            }
            else
            {
                // Only a new user (Id 0) needs a password, and a login of spaces alone is
                // rejected.
                if (tbLogin.Text.Trim().Length == 0 || (user.Id == 0 && tbPassword.Text.Length == 0))
                {
                    ErrorMessage.Show("message_warning", "Укажите логин и пароль");
                    return;
                }
                user.Login = tbLogin.Text.Trim();
                List<string> roles = new List<string>();
                if (cbAdministrator.Checked)
                {
                    roles.Add(UserRoleTitle.Administrator.ToString());
                }
                if (cbExpert.Checked)
                {
                    roles.Add(UserRoleTitle.Expert.ToString());
                }
                // Roles are stored as one comma-joined string; with both boxes checked it is
                // "Administrator,Expert", and with none it is empty.
                user.Roles = string.Join(",", roles);
                List<string> permissions = new List<string>();
                // CheckedIndices are ascending, so keys are joined in PermissionKeys order; for
                // example, rows 0 and 15 give "change_password,admin_users".
                foreach (int index in clbPermissions.CheckedIndices)
                {
                    permissions.Add(PermissionKeys[index]);
                }
                user.Permissions = string.Join(",", permissions);
            }
            // In mode 1 the stored hash is always replaced. In mode 0 an empty field keeps it, so
            // editing an existing user with blank password fields changes only login, roles and
            // permissions.
            if (mode == 1 || tbPassword.Text.Length > 0)
            {
                user.Password = Authenticator.HashPassword(tbPassword.Text);
            }
            // isNew is fixed before the call, so the rollback still knows to reset Id to 0 even if
            // createModel has already set it.
            bool isNew = user.Id == 0;
            try
            {
                if (isNew)
                {
                    UserProfileManager.Instance.createModel(user);
                }
                else
                {
                    UserProfileManager.Instance.updateModel(user);
                }
            }
            catch (Exception ex)
            {
                if (isNew)
                {
                    user.Id = 0;
                }
                user.Login = before[0];
                user.Roles = before[1];
                user.Permissions = before[2];
                user.Password = before[3];
                ErrorMessage.ShowAndLog("message_error", "Не удалось сохранить пользователя", ex);
                return;
            }
            // OK is set only after a successful save, and FrmUsers reloads its list only on OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
