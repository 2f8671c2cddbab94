/*
 * Shows the user profiles in a grid and lets the operator add, edit and delete them.
 * UserProfileListAction loads the list, which is bound as the grid's data source. Add and edit
 * both open FrmUser in mode 0 on a profile object and reload the list only when that dialog
 * returns OK. Delete goes through UserProfileManager and then reloads the list whether or not it
 * succeeded. The ARM description passed to the constructor is only appended to the window title.
 */
using System;
using System.Windows.Forms;

using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;

namespace JalvaTor.TALVAVEL1_certificate.Forms.admin
{
    /// <summary>
    /// Пользователи (общие для всех рабочих мест): список, добавление, изменение, удаление.
    /// Логин, роли и права пользователя меняются в FrmUser.
    /// </summary>
    public partial class FrmUsers : Form
    {
        private readonly UserProfileListAction action = new UserProfileListAction();

        public FrmUsers(Arm arm)
        {
            InitializeComponent();
            Text += " (АРМ " + arm.getDescription() + ")";
        }

        private void FrmUsers_Load(object sender, EventArgs e)
        {
            RefreshList();
        }

        private void RefreshList()
        {
            try
            {
                action.find();
                // Clearing DataSource first makes the grid rebind even when action.List returns
                // the same list instance.
                dgvUsers.DataSource = null;
                dgvUsers.DataSource = action.List;
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("message_error", "Не удалось прочитать список пользователей", ex);
            }
        }

        private UserProfile SelectedUser
        {
            // Returns null when there is no current row, for example when the list is empty.
            get { return dgvUsers.CurrentRow == null ? null : (UserProfile)dgvUsers.CurrentRow.DataBoundItem; }
        }

        private void EditUser(UserProfile user)
        {
            // The grid's own object is passed, so FrmUser edits it in place; if the save fails,
            // FrmUser restores its fields.
            FrmUser form = new FrmUser(user, 0);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                RefreshList();
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            EditUser(action.getNewModel());
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (SelectedUser != null)
            {
                EditUser(SelectedUser);
            }
        }

        private void dgvUsers_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 means the header was double-clicked, and it is ignored.
            if (e.RowIndex >= 0)
            {
                btnEdit_Click(sender, e);
            }
        }

        /// <summary>Текущего пользователя удалить нельзя: после этого в программе некому было бы работать.</summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            UserProfile user = SelectedUser;
            if (user == null)
            {
                return;
            }
            // Users are compared by Id with the logged-in user.
            if (user.Id == GlobalContextService.GetCurrentUser().Id)
            {
                ErrorMessage.Show("message_warning", "Нельзя удалить пользователя, под которым выполнен вход");
                return;
            }
            if (ErrorMessage.ShowWarning("Удалить пользователя " + user.Login + "?") != DialogResult.OK)
            {
                return;
            }
            try
            {
                UserProfileManager.Instance.eraseModel(user);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("message_error", "Не удалось удалить пользователя", ex);
            }
            // The reload also runs after a failed delete, so the grid reflects what the store now
            // holds.
            RefreshList();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
