namespace JalvaTor.TALVAVEL1_certificate.Forms.admin
{
    partial class FrmUser
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.tlpFields = new System.Windows.Forms.TableLayoutPanel();
            this.lbLogin = new System.Windows.Forms.Label();
            this.tbLogin = new System.Windows.Forms.TextBox();
            this.lbOldPassword = new System.Windows.Forms.Label();
            this.tbOldPassword = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lbPasswordRepeat = new System.Windows.Forms.Label();
            this.tbPasswordRepeat = new System.Windows.Forms.TextBox();
            this.gbRoles = new System.Windows.Forms.GroupBox();
            this.cbAdministrator = new System.Windows.Forms.CheckBox();
            this.cbExpert = new System.Windows.Forms.CheckBox();
            this.gbPermissions = new System.Windows.Forms.GroupBox();
            this.clbPermissions = new System.Windows.Forms.CheckedListBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tlpFields.SuspendLayout();
            this.gbRoles.SuspendLayout();
            this.gbPermissions.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpFields
            // 
            this.tlpFields.AutoSize = true;
            this.tlpFields.ColumnCount = 2;
            this.tlpFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tlpFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFields.Controls.Add(this.lbLogin, 0, 0);
            this.tlpFields.Controls.Add(this.tbLogin, 1, 0);
            this.tlpFields.Controls.Add(this.lbOldPassword, 0, 1);
            this.tlpFields.Controls.Add(this.tbOldPassword, 1, 1);
            this.tlpFields.Controls.Add(this.lbPassword, 0, 2);
            this.tlpFields.Controls.Add(this.tbPassword, 1, 2);
            this.tlpFields.Controls.Add(this.lbPasswordRepeat, 0, 3);
            this.tlpFields.Controls.Add(this.tbPasswordRepeat, 1, 3);
            this.tlpFields.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpFields.Name = "tlpFields";
            this.tlpFields.Padding = new System.Windows.Forms.Padding(8);
            this.tlpFields.RowCount = 4;
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFields.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFields.TabIndex = 0;
            // 
            // lbLogin
            // 
            this.lbLogin.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbLogin.AutoSize = true;
            this.lbLogin.Name = "lbLogin";
            this.lbLogin.Text = "Логин:";
            // 
            // tbLogin
            // 
            this.tbLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbLogin.Name = "tbLogin";
            this.tbLogin.TabIndex = 0;
            // 
            // lbOldPassword
            // 
            this.lbOldPassword.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbOldPassword.AutoSize = true;
            this.lbOldPassword.Name = "lbOldPassword";
            this.lbOldPassword.Text = "Старый пароль:";
            // 
            // tbOldPassword
            // 
            this.tbOldPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbOldPassword.Name = "tbOldPassword";
            this.tbOldPassword.TabIndex = 1;
            this.tbOldPassword.UseSystemPasswordChar = true;
            // 
            // lbPassword
            // 
            this.lbPassword.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbPassword.AutoSize = true;
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Text = "Новый пароль:";
            // 
            // tbPassword
            // 
            this.tbPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.TabIndex = 2;
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // lbPasswordRepeat
            // 
            this.lbPasswordRepeat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbPasswordRepeat.AutoSize = true;
            this.lbPasswordRepeat.Name = "lbPasswordRepeat";
            this.lbPasswordRepeat.Text = "Повтор пароля:";
            // 
            // tbPasswordRepeat
            // 
            this.tbPasswordRepeat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbPasswordRepeat.Name = "tbPasswordRepeat";
            this.tbPasswordRepeat.TabIndex = 3;
            this.tbPasswordRepeat.UseSystemPasswordChar = true;
            // 
            // gbRoles
            // 
            this.gbRoles.Controls.Add(this.cbAdministrator);
            this.gbRoles.Controls.Add(this.cbExpert);
            this.gbRoles.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbRoles.Name = "gbRoles";
            this.gbRoles.Size = new System.Drawing.Size(420, 50);
            this.gbRoles.TabIndex = 1;
            this.gbRoles.TabStop = false;
            this.gbRoles.Text = "Роли";
            // 
            // cbAdministrator
            // 
            this.cbAdministrator.AutoSize = true;
            this.cbAdministrator.Location = new System.Drawing.Point(12, 20);
            this.cbAdministrator.Name = "cbAdministrator";
            this.cbAdministrator.TabIndex = 0;
            this.cbAdministrator.Text = "Администратор";
            // 
            // cbExpert
            // 
            this.cbExpert.AutoSize = true;
            this.cbExpert.Location = new System.Drawing.Point(180, 20);
            this.cbExpert.Name = "cbExpert";
            this.cbExpert.TabIndex = 1;
            this.cbExpert.Text = "Эксперт";
            // 
            // gbPermissions
            // 
            this.gbPermissions.Controls.Add(this.clbPermissions);
            this.gbPermissions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPermissions.Name = "gbPermissions";
            this.gbPermissions.TabIndex = 2;
            this.gbPermissions.TabStop = false;
            this.gbPermissions.Text = "Права";
            // 
            // clbPermissions
            // 
            this.clbPermissions.CheckOnClick = true;
            this.clbPermissions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbPermissions.Items.AddRange(new object[] {
            "Смена пароля",
            "Создание архива",
            "Восстановление из архива",
            "Импорт данных из ЦБД",
            "Справочник отправителей (экспортёров)",
            "Справочник получателей (импортёров)",
            "Справочник товаров",
            "Справочник видов упаковки",
            "Заполнение справочника контрагентов",
            "Заполнение справочника товаров",
            "Поиск сертификатов",
            "Редактирование сертификата",
            "Просмотр сертификата",
            "Печать сертификата",
            "Список сертификатов",
            "Пользователи",
            "Настройки",
            "Синхронизация",
            "Статистика",
            "Видимость колонок"});
            this.clbPermissions.Name = "clbPermissions";
            this.clbPermissions.TabIndex = 0;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnSave);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(420, 40);
            this.pnlButtons.TabIndex = 3;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(204, 8);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 25);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Сохранить";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(310, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmUser
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 600);
            this.Controls.Add(this.gbPermissions);
            this.Controls.Add(this.gbRoles);
            this.Controls.Add(this.tlpFields);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Пользователь";
            this.Load += new System.EventHandler(this.FrmUser_Load);
            this.tlpFields.ResumeLayout(false);
            this.tlpFields.PerformLayout();
            this.gbRoles.ResumeLayout(false);
            this.gbRoles.PerformLayout();
            this.gbPermissions.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpFields;
        private System.Windows.Forms.Label lbLogin;
        private System.Windows.Forms.TextBox tbLogin;
        private System.Windows.Forms.Label lbOldPassword;
        private System.Windows.Forms.TextBox tbOldPassword;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lbPasswordRepeat;
        private System.Windows.Forms.TextBox tbPasswordRepeat;
        private System.Windows.Forms.GroupBox gbRoles;
        private System.Windows.Forms.CheckBox cbAdministrator;
        private System.Windows.Forms.CheckBox cbExpert;
        private System.Windows.Forms.GroupBox gbPermissions;
        private System.Windows.Forms.CheckedListBox clbPermissions;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
    }
}
