/*
 * Fills the controls from the static ArmSettingsHelper and from the current user's UserSettings,
 * then writes the edited values back when Save is clicked. The workstation values are assigned to
 * the helper and then persisted through ArmManager.SaveArmSettings for the current Arm. The user
 * values are assigned to the profile and persisted through UserProfileManager.SaveUserSettings.
 * ItemCountChange fires only when the rows-per-page value differs from the stored one.
 */
using System;
using System.Windows.Forms;

using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.TALVAVEL1_certificate.util.helper;

namespace JalvaTor.TALVAVEL1_certificate.Forms.admin
{
    /// <summary>
    /// Настройки: папка архивов, диапазон справочных номеров, шрифт графы 12, палата и эксперт новых
    /// сертификатов, номер бланка по порядку (рабочее место) и
    /// число строк на странице, шрифт таблиц (пользователь).
    /// </summary>
    public partial class FrmSettings : Form
    {
        public delegate void ItemCountChangeEventHandler(object sender, EventArgs e);

        /// <summary>Изменилось число строк на странице списка.</summary>
        public event ItemCountChangeEventHandler ItemCountChange;

        public FrmSettings()
        {
            InitializeComponent();
        }

        private void FrmSettings_Load(object sender, EventArgs e)
        {
            UserProfile user = GlobalContextService.GetCurrentUser();
            tbArchiveFilePath.Text = ArmSettingsHelper.ArchiveFilePath;
            // The designer limits both reference number boxes to 0..int.MaxValue. A NumericUpDown
            // throws when Value is set outside Minimum..Maximum, so stored values must fall in
            // this range.
            nudReferenceNrStart.Value = ArmSettingsHelper.ReferenceNrStart;
            nudReferenceNrEnd.Value = ArmSettingsHelper.ReferenceNrEnd;
            // Math.Max raises a stored value below the minimum, for example 0, to 1, so the Value
            // setter does not throw for it.
            nudGrafa12FontSize.Value = Math.Max(nudGrafa12FontSize.Minimum, ArmSettingsHelper.Grafa12FontSize);
            tbBelmevelInfo.Text = ArmSettingsHelper.BelmevelInfo;
            tbExpert.Text = ArmSettingsHelper.Expert;
            cbReferBlankNr.Checked = ArmSettingsHelper.ReferBlankNr;
            // The same lifting applies here. A stored 0 rows per page shows as 1.
            nudItemCountOnPage.Value = Math.Max(nudItemCountOnPage.Minimum, user.UserSettings.ItemCountOnPage);
            nudGridFontSize.Value = Math.Max(nudGridFontSize.Minimum, user.UserSettings.GridFontSize);
        }

        private void btnArchiveFilePath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            // Opens the dialog at the folder currently typed, if any. A cancelled dialog leaves
            // the text as it was.
            folderBrowserDialog.SelectedPath = tbArchiveFilePath.Text;
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                tbArchiveFilePath.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Настройки рабочего места и пользователя сохраняются в базе; сохранённый диапазон номеров
        /// помечается текущим годом (в новом году он сбрасывается при запуске).
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            ArmSettingsHelper.ArchiveFilePath = tbArchiveFilePath.Text.Trim();
            ArmSettingsHelper.ReferenceNrStart = (int)nudReferenceNrStart.Value;
            ArmSettingsHelper.ReferenceNrEnd = (int)nudReferenceNrEnd.Value;
            // The current year is stamped on every save, even when the range was not edited.
            ArmSettingsHelper.RangeModifyYear = DateTime.Now.Year;
            ArmSettingsHelper.Grafa12FontSize = (int)nudGrafa12FontSize.Value;
            ArmSettingsHelper.BelmevelInfo = tbBelmevelInfo.Text.Trim();
            ArmSettingsHelper.Expert = tbExpert.Text.Trim();
            ArmSettingsHelper.ReferBlankNr = cbReferBlankNr.Checked;
            ArmManager.Instance.SaveArmSettings(GlobalContextService.GetCurrentArm());

            UserProfile user = GlobalContextService.GetCurrentUser();
            // Compared before the overwrite below. Example: stored 1000 and box 500 give true;
            // both 1000 give false.
            bool itemCountChanged = user.UserSettings.ItemCountOnPage != (int)nudItemCountOnPage.Value;
            user.UserSettings.ItemCountOnPage = (int)nudItemCountOnPage.Value;
            user.UserSettings.GridFontSize = (int)nudGridFontSize.Value;
            UserProfileManager.Instance.SaveUserSettings(user);

            // The form is closed before ItemCountChange is raised, so subscribers run after this
            // form's Close.
            Close();
            if (itemCountChanged && ItemCountChange != null)
            {
                ItemCountChange(this, EventArgs.Empty);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
