/*
 * Lets the user pick a registration file, parses it with ArmIcod and shows its details next to
 * those of the current workstation. Saving is possible only after a file has parsed. The icod
 * field carries the bytes from the choose-file handler to the save handler. On save, the bytes are
 * stored on the current Arm and in the model, then written to disk. SavedNewIcod is raised only
 * when all of these steps succeed.
 */
using System;
using System.IO;
using System.Windows.Forms;

using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.TALVAVEL1_certificate.Forms.admin
{
    /// <summary>
    /// Новый файл регистрации (i.cod) текущего рабочего места: файл сохраняется в АРМ и в Data\i.cod.
    /// Срок действия ключа берётся из самого файла; после сохранения главная форма заново проверяет
    /// пользователя и права (SavedNewIcod).
    /// </summary>
    public partial class FrmModifyArm : Form
    {
        public delegate void SavedNewIcodEventHandler(object sender, EventArgs e);

        /// <summary>Новый файл регистрации сохранён.</summary>
        public event SavedNewIcodEventHandler SavedNewIcod;

        /// <summary>
        /// Bytes of the last chosen file that parsed with IcodInfo present. It is null before any
        /// choice and after a failed one, and btnSave is enabled only while it is set.
        /// </summary>
        private byte[] icod;

        public FrmModifyArm()
        {
            InitializeComponent();
        }

        private void FrmModifyArm_Load(object sender, EventArgs e)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            // Describe returns an empty string for a null IcodInfo, so the box stays blank when
            // the current file yields no info.
            tbCurrent.Text = Describe(arm.ArmIcod.IcodInfo);
        }

        private static string Describe(IcodInfo info)
        {
            if (info == null)
            {
                return "";
            }
            // Example: belmevelNr 7 and armNr 3 appear as "(007)" and "03". The date uses the
            // current culture's short date format.
            return "Палата: " + info.belmevelName + " (" + info.belmevelNr.ToString("000") + ")" + Environment.NewLine
                + "АРМ: " + info.armNr.ToString("00") + Environment.NewLine
                + "Ключ действует до: " + info.keyExpiration.ToShortDateString();
        }

        private void btnChooseFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "Файл регистрации (*.cod)|*.cod";
            fileDialog.CheckFileExists = true;
            if (fileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // Cleared before parsing so that a failed pick does not leave the previous file ready
            // to save.
            icod = null;
            tbFile.Text = fileDialog.FileName;
            tbNew.Text = "";
            btnSave.Enabled = false;
            try
            {
                byte[] content = File.ReadAllBytes(fileDialog.FileName);
                // Parse exceptions and a null IcodInfo both end in the catch below, which leaves
                // icod null and Save disabled.
                IcodInfo info = new ArmIcod(content).IcodInfo;
                if (info == null)
                {
                    throw new AppParseException("error_load_arm");
                }
                tbNew.Text = Describe(info);
                // Assigned only after Describe has succeeded, so a stored file always has
                // displayable info.
                icod = content;
                btnSave.Enabled = true;
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("message_error", "Файл не является файлом регистрации", ex);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            try
            {
                // The model is updated before the file is written. If updateModel throws,
                // Data\i.cod is left as it was. If the write fails, the model already holds the
                // new bytes, but the event is not raised.
                arm.Icod = icod;
                ArmManager.Instance.updateModel(arm);
                File.WriteAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "i.cod"), icod);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("message_error", "Не удалось сохранить файл регистрации", ex);
                return;
            }
            if (SavedNewIcod != null)
            {
                SavedNewIcod(this, EventArgs.Empty);
            }
            // Setting DialogResult to OK tells a ShowDialog caller that the save completed.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
