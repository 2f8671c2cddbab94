/*
 * A Windows Forms window that runs an online synchronization for the current Arm, saves a
 * synchronization file to a folder, or restores data from a chosen archive, and echoes progress
 * into a read-only log box. Each action runs its real work synchronously on the UI thread while
 * one of three BackgroundWorkers only shows a modal FrmProgress dialog, and cancelling that worker
 * when the work ends is what closes the dialog and re-enables the buttons. Load must run before
 * any button is used, because it creates the SynchronizationManager and subscribes to its events.
 * After a sync, the form may refresh the common OK reference or hand an installer to Updater.exe
 * and exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using static JalvaTor.Framework.events.InternetSyncEventArgs;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.util.exception;

namespace JalvaTor.TALVAVEL1_certificate.Forms.admin.synchronization
{
    public class FrmSynchronization : Form
    {
        /// <summary>
        /// Shared by all instances; used here only to record FixArmFileVersion failures without
        /// stopping the sync.
        /// </summary>
        public static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ResourceManager localRm;
        /// <summary>
        /// Value 0 or 2 enables the file and restore buttons; 2 also starts a sync as soon as the
        /// form loads. Any other value leaves only Start usable.
        /// </summary>
        private uint formMode;
        private SynchronizationManager synchronizationManager;
        private readonly IGlobalResourceManager globalRm;
        /// <summary>
        /// Reset at the start of each sync and set afterwards if either OK file version went up
        /// during it.
        /// </summary>
        private bool needUpdateOkcod = false;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tlpMain;
        private TableLayoutPanel tlpHeader;
        private Button btnStart;
        private Button btnInterrupt;
        private Button btnInFile;
        private Button btnFromCdb;
        private RichTextBox rtbLog;
        private System.ComponentModel.BackgroundWorker bgwFromCbd;
        private System.ComponentModel.BackgroundWorker bgwSync;
        private System.ComponentModel.BackgroundWorker bgwInFile;

        /// <summary>
        /// Signature of the public SavedNewIcod event, raised after a new i.cod file has been
        /// written to disk.
        /// </summary>
        public delegate void SavedNewIcodEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Chains to the private constructor first, so the components and resource managers exist
        /// before the mode is stored.
        /// </summary>
        public FrmSynchronization(uint formMode)
            : this()
        {
            this.formMode = formMode;
        }

        private FrmSynchronization()
        {
            InitializeComponent();
            // Holds the form-specific strings such as dialog titles and file filters; globalRm
            // holds the strings shared across the application.
            localRm = new ResourceManager(typeof (FrmSynchronization));
            globalRm = GlobalContextService.GetGlobalResourseManager();
        }

        private void InitForm()
        {
            // Also called from RunWorkerCompleted, so the mode rule is applied again after every
            // action instead of simply turning the buttons back on.
            btnInFile.Enabled = formMode == 0 || formMode == 2;
            btnFromCdb.Enabled = formMode == 0 || formMode == 2;
        }


        private void FrmSynchronization_Load(object sender, EventArgs e)
        {
            InitForm();
            // If there is no current Arm, the handler returns before creating
            // synchronizationManager or subscribing to its events.
            Arm arm = GlobalContextService.GetCurrentArm();

            if (arm == null)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
                return;
            }

            synchronizationManager = new SynchronizationManager(arm);
            synchronizationManager.HelloResponse += OnHelloResponse;
            synchronizationManager.SaveNewIcod += OnSaveNewIcod;

            // The DoEvents calls let the window finish painting before the synchronous sync
            // starts, and let the log repaint after it ends.
            if (formMode == 2)
            {
                // выполняем синхронизацию сразу после загрузки формы
                Application.DoEvents();
                btnStart_Click(this, new EventArgs());
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Raised by the manager during DoSync, which runs on the UI thread, so the log box can be
        /// written to directly. DoEvents repaints it while the sync is still running.
        /// </summary>
        private void OnHelloResponse(object sender, HelloResponseEventArgs e)
        {
            foreach (string msg in e.Response.msgList)
            {
                rtbLog.AppendText(msg + Environment.NewLine);
            }
            rtbLog.AppendText(Environment.NewLine);
            Application.DoEvents();
        }

        /// <summary>
        /// Runs the whole sync on the UI thread: it waits for the main form's background sync,
        /// fixes and records the ok.cod and ok2.cod versions, calls DoSync under a progress dialog,
        /// then uses the version comparison to decide on a reference update, and finally processes
        /// any installer the sync left behind.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            this.needUpdateOkcod = false;

            rtbLog.Clear();
            rtbLog.AppendText(globalRm.GetString("label_start_synchronization") + Environment.NewLine + Environment.NewLine);
            try
            {
                var frmMainForm = (MdiParent as FrmMainForm);

                if (frmMainForm != null)
                {
                    //Если фоновая работа (должна быть только синхронизация), то ждем 
                    //до 6 секунд и прерываем фоновую работу
                    int count = 0;
                    // The UI thread sleeps 2 s per pass. On passes 0 and 1 it sleeps and counts.
                    // On pass 2 it cancels the worker, sleeps once more and leaves, so the wait is
                    // at most about 6 s.
                    while (frmMainForm.IsSyncWorkerBusy())
                    {
                        if (count >= 2)
                        {
                            frmMainForm.CancelSyncWorker();
                            System.Threading.Thread.Sleep(2000);
                            break;
                        }
                        System.Threading.Thread.Sleep(2000);
                        count++;
                    }
                }


                Arm arm = GlobalContextService.GetCurrentArm();

                if (arm == null)
                {
                    ErrorMessage.Show("message_error", "error_current_armundefined");
                    return;
                }

                // The buttons are turned back on only by RunWorkerCompleted. An early return above
                // leaves them as they were.
                btnStart.Enabled = false;
                btnFromCdb.Enabled = false;
                btnInFile.Enabled = false;

                // корректируем версии файлов окод (для случая когда они не соответствуют версии в базе)
                try
                {
                    // Failures are only logged, so a version mismatch does not block the sync
                    // itself.
                    ArmManager.Instance.FixArmFileVersion(arm);
                }
                catch (Exception exc)
                {
                    log.Error("FixArmFileVersion error", exc);
                }

                ArmFileVersion armFileVersionOk = ArmManager.Instance.GetArmFileVersion(arm, "ok.cod");
                // A missing version record counts as 0, so a file that first appears during the
                // sync (0 -> 1) counts as an increase.
                int okVersion = armFileVersionOk == null ? 0 : armFileVersionOk.Version;

                ArmFileVersion armFileVersionDop = ArmManager.Instance.GetArmFileVersion(arm, "ok2.cod");
                int okDopVersion = armFileVersionDop == null ? 0 : armFileVersionDop.Version;

                // The string is the resource key for the progress dialog's caption. DoSync below
                // runs on this thread, not on the worker.
                bgwSync.RunWorkerAsync("label_synchronization");

                synchronizationManager.DoSync();

                rtbLog.AppendText(globalRm.GetString("label_finish_synchronization") + Environment.NewLine + Environment.NewLine);

                // Cancelling the worker is what ends the progress dialog. The finally block
                // cancels it again to cover the exception paths.
                bgwSync.CancelAsync();

                // после синхронизации проверяем версию файлов окод, если произошли изменения, то обновляем общий токод
                ArmFileVersion currentArmFileVersionOk = ArmManager.Instance.GetArmFileVersion(arm, "ok.cod");
                int currentOkVersion = currentArmFileVersionOk == null ? 0 : currentArmFileVersionOk.Version;

                ArmFileVersion currentArmFileVersionDop = ArmManager.Instance.GetArmFileVersion(arm, "ok2.cod");
                int currentOkDopVersion = currentArmFileVersionDop == null ? 0 : currentArmFileVersionDop.Version;

                // Example: ok.cod 3 -> 4 sets the flag, and ok2.cod is not checked. If ok.cod
                // stays at 3 while ok2.cod goes 0 -> 1, the second check sets it.
                this.needUpdateOkcod = currentOkVersion > okVersion;
                if (!this.needUpdateOkcod)
                {
                    this.needUpdateOkcod = currentOkDopVersion > okDopVersion;
                }

                if (this.needUpdateOkcod)
                {
                    try
                    {
                        // An AppException here is reported in the log and a message box, and the
                        // rest of the handler still runs, including the installer step.
                        OkcodTotalManager.Instance.UpdateReference();
                    }
                    catch (AppException ex)
                    {
                        rtbLog.AppendText(Environment.NewLine + "Ошибка при обновлении справочника OK общего" + Environment.NewLine + Environment.NewLine);
                        ErrorMessage.ShowAndLog(ex.Message, ex);
                    }
                }

                // обработка файла установщика обновления
                if (!string.IsNullOrEmpty(synchronizationManager.ProgramUpdateFilePath))
                {
                    // проверяем, что файл установщика есть
                    FileInfo fileInfoInstaller = new FileInfo(synchronizationManager.ProgramUpdateFilePath);
                    // If the manager reported a path but the file is missing, the handler skips
                    // the update without saying so.
                    if (fileInfoInstaller.Exists)
                    {
                        // отображаем окно (MessageBox)
                        // сообщение информации об обновлении
                        // после нажатия кнопки запускаем установку обновления
                        MessageBox.Show(
                            globalRm.GetString("label_update_arm_program"),
                            globalRm.GetString("message_warning"),
                            MessageBoxButtons.OK
                        );

                        // If Updater.exe starts, this call does not return, because the process
                        // exits.
                        this.ExecuteUpdateProgram(synchronizationManager.ProgramUpdateFilePath);
                    }
                }
            }
            catch (AppSyncCertificateChangeException aex)
            {
                // This case is caught before the general AppException handler and also writes the
                // exception's error details into the log box.
                rtbLog.AppendText(globalRm.GetString("error_sync_##_cantupdate_certificate") + Environment.NewLine);
                rtbLog.AppendText(aex.GetErrorString().ToString());
                ErrorMessage.ShowAndLog("error_sync_##_cantupdate_certificate", aex);
            }
            catch (AppException aex)
            {
                ErrorMessage.ShowAndLog(aex.Message, aex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_synchronization", ex);
            }
            finally
            {
                bgwSync.CancelAsync();
            }

            Application.DoEvents();
        }

        /// <summary>
        /// Starts Updater.exe from the application's folder, passing the installer path and this
        /// process's name as two quoted arguments. It then closes the NHibernate session and ends
        /// the process with exit code -1, leaving the installation to Updater.exe.
        /// </summary>
        private void ExecuteUpdateProgram(
            string programUpdateFilePath)
        {
            ProcessStartInfo processStartInfo = new ProcessStartInfo(
                Path.GetDirectoryName(Application.ExecutablePath) + "\\Updater.exe"
            );
            processStartInfo.Arguments = "\"" + programUpdateFilePath + "\" \""
                + System.Diagnostics.Process.GetCurrentProcess().ProcessName + "\"";
            // The runas verb asks Windows for elevation, and it only applies when UseShellExecute
            // is true.
            processStartInfo.UseShellExecute = true;
            processStartInfo.Verb = "runas";

            try
            {
                // If the process cannot start, for example because the elevation prompt is
                // refused, the error is shown and the application keeps running.
                System.Diagnostics.Process.Start(processStartInfo);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("Ошибка установки обновления программы", ex);

                return;
            }
            
            // закрываем приложение, обработка в процессе Updater.exe)
            try
            {
                NHibernateSessionManager.Instance.CloseSession();
                Environment.Exit(-1);
            }
            catch (Exception exc)
            {
                ErrorMessage.ShowAndLog("Ошибка установки обновления программы", exc);

                return;
            }
        }

        /// <summary>
        /// Asks for a target folder and writes a synchronization file for the current Arm there
        /// through RecoveryManager, on the UI thread, while bgwInFile shows the progress dialog.
        /// </summary>
        private void btnInFile_Click(object sender, EventArgs e)
        {
            rtbLog.Clear();
            try
            {
                Arm arm = GlobalContextService.GetCurrentArm();
                if (arm == null)
                {
                    ErrorMessage.Show("message_error", "error_current_armundefined");
                    return;
                }

                // Suggests a "send" folder under the application base directory. If it cannot be
                // created, the dialog starts at the base directory.
                DirectoryInfo dirInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "send");
                if (!dirInfo.Exists)
                {
                    try
                    {
                        dirInfo.Create();
                    }
                    catch (Exception)
                    {
                        dirInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                    }
                }
                FolderBrowserDialog fld = new FolderBrowserDialog
                {
                    SelectedPath = dirInfo.FullName,
                    ShowNewFolderButton = true,
                    Description = localRm.GetString("select_folder_for_synchronization_file")
                };
                if (fld.ShowDialog() == DialogResult.OK)
                {
                    btnStart.Enabled = false;
                    btnFromCdb.Enabled = false;
                    btnInFile.Enabled = false;
                    Application.DoEvents();
                    // The argument is the resource key for the progress caption, as in the other
                    // actions.
                    bgwInFile.RunWorkerAsync("label_save_infile");
                    RecoveryManager recoveryManager = new RecoveryManager();
                    recoveryManager.SaveSynchronizationFile(arm, fld.SelectedPath);
                    bgwInFile.CancelAsync();
                    rtbLog.AppendText(localRm.GetString("label_synchronization_file_created") + " " + fld.SelectedPath +
                                      Environment.NewLine + Environment.NewLine);
                    Application.DoEvents();
                }
            }
            catch (AppException aex)
            {
                ErrorMessage.ShowAndLog(aex.Message, aex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_infile_savedata", ex);
            }
            finally
            {
                bgwInFile.CancelAsync();
            }
        }

        /// <summary>
        /// Asks for an archive file name and passes it to the manager's DoRestore, while bgwFromCbd
        /// shows progress. No Arm check is made here, so it relies on Load having created
        /// synchronizationManager.
        /// </summary>
        private void btnFromCdb_Click(object sender, EventArgs e)
        {
            rtbLog.Clear();
            try
            {
                // Suggests a "download" folder under the base directory, falling back to the base
                // directory if it cannot be created.
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "download");
                if (!dir.Exists)
                {
                    try
                    {
                        dir.Create();
                    }
                    catch (Exception)
                    {
                        dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                    }
                }
                SaveFileDialog fld = new SaveFileDialog
                {
                    Title = localRm.GetString("select_folder_for_archive"),
                    InitialDirectory = dir.FullName,
                    FileName = "DataFromServer",
                    Filter = localRm.GetString("archive_file_ext"),
                    DefaultExt = "cod"
                };

                if (fld.ShowDialog() == DialogResult.OK)
                {
                    btnStart.Enabled = false;
                    btnFromCdb.Enabled = false;
                    btnInFile.Enabled = false;
                    Application.DoEvents();
                    bgwFromCbd.RunWorkerAsync("label_fromcdb_file");
                    synchronizationManager.DoRestore(fld.FileName);
                    bgwFromCbd.CancelAsync();
                    rtbLog.AppendText(localRm.GetString("label_data_downloaded_file") + " " + fld.FileName + Environment.NewLine + Environment.NewLine);
                    Application.DoEvents();
                }
            }
            catch (AppException aex)
            {
                ErrorMessage.ShowAndLog(aex.Message, aex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_getdate_fromcbd", ex);
            }
            finally
            {
                bgwFromCbd.CancelAsync();
            }
        }

        /// <summary>
        /// The public event forwards add and remove to this private field, which OnSavedNewIcod
        /// invokes.
        /// </summary>
        private event SavedNewIcodEventHandler savedNewIcod;
        
        public event SavedNewIcodEventHandler SavedNewIcod
        {
            add { savedNewIcod += value; }
            remove { savedNewIcod -= value; }
        }

        public virtual void OnSavedNewIcod()
        {
            // The null check skips raising the event when no handler is attached.
            if (savedNewIcod != null)
            {
                savedNewIcod(this, new EventArgs());
            }
        }

        /// <summary>
        /// Handler for the manager's SaveNewIcod event. It writes the current Arm's Icod bytes to
        /// Data\i.cod next to the executable, then raises SavedNewIcod so subscribers can repeat
        /// their request.
        /// </summary>
        public void OnSaveNewIcod(object sender, EventArgs e)
        {
            rtbLog.AppendText(globalRm.GetString("label_trytosave_icodfile") + Environment.NewLine +
                              Environment.NewLine);
            Application.DoEvents();
            string path = Path.GetDirectoryName(Application.ExecutablePath) + "\\Data\\i.cod";

            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
                return;
            }

            // FileMode.Create replaces an existing i.cod, so after writing, the file holds exactly
            // the current Icod bytes.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                fs.Write(arm.ArmIcod.Icod, 0, arm.ArmIcod.Icod.Length);
            }
            rtbLog.AppendText(globalRm.GetString("label_saved_icodfile_successfully") + " " + path + Environment.NewLine + Environment.NewLine);
            Application.DoEvents();
            // тут сообщаем, что выполнить запрос еще раз.
            OnSavedNewIcod();
        }

        /// <summary>
        /// Shared DoWork for all three workers. It runs on a worker thread and blocks there in
        /// ShowDialog until FrmProgress closes, and the worker's completion handler runs only after
        /// that.
        /// </summary>
        private void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Gives the dialog the worker itself and the caption key passed to RunWorkerAsync.
            FrmProgress dlg = new FrmProgress((System.ComponentModel.BackgroundWorker)sender, (string)e.Argument, 1);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Runs when any of the three workers ends: Start is always re-enabled, and the other two
        /// buttons follow formMode again.
        /// </summary>
        private void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            btnStart.Enabled = true;
            InitForm();
        }

        /// <summary>
        /// Standard designer disposal of the components container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-row layout, with the four buttons in the top row and the log box below, and
        /// wires Load, the three active buttons and the three workers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSynchronization));
            this.tlpMain = new TableLayoutPanel();
            this.tlpHeader = new TableLayoutPanel();
            this.btnStart = new Button();
            this.btnInterrupt = new Button();
            this.btnInFile = new Button();
            this.btnFromCdb = new Button();
            this.rtbLog = new RichTextBox();
            this.bgwFromCbd = new System.ComponentModel.BackgroundWorker();
            this.bgwSync = new System.ComponentModel.BackgroundWorker();
            this.bgwInFile = new System.ComponentModel.BackgroundWorker();
            this.tlpMain.SuspendLayout();
            this.tlpHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tlpHeader, 0, 0);
            this.tlpMain.Controls.Add(this.rtbLog, 0, 1);
            this.tlpMain.Name = "tlpMain";
            // 
            // tlpHeader
            // 
            resources.ApplyResources(this.tlpHeader, "tlpHeader");
            this.tlpHeader.Controls.Add(this.btnStart, 0, 0);
            this.tlpHeader.Controls.Add(this.btnInterrupt, 1, 0);
            this.tlpHeader.Controls.Add(this.btnInFile, 2, 0);
            this.tlpHeader.Controls.Add(this.btnFromCdb, 3, 0);
            this.tlpHeader.Name = "tlpHeader";
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // btnInterrupt
            // 
            resources.ApplyResources(this.btnInterrupt, "btnInterrupt");
            this.btnInterrupt.Name = "btnInterrupt";
            this.btnInterrupt.UseVisualStyleBackColor = true;
            // 
            // btnInFile
            // 
            resources.ApplyResources(this.btnInFile, "btnInFile");
            this.btnInFile.Name = "btnInFile";
            this.btnInFile.UseVisualStyleBackColor = true;
            this.btnInFile.Click += new EventHandler(this.btnInFile_Click);
            // 
            // btnFromCdb
            // 
            resources.ApplyResources(this.btnFromCdb, "btnFromCdb");
            this.btnFromCdb.Name = "btnFromCdb";
            this.btnFromCdb.UseVisualStyleBackColor = true;
            this.btnFromCdb.Click += new EventHandler(this.btnFromCdb_Click);
            // 
            // rtbLog
            // 
            this.rtbLog.BackColor = System.Drawing.SystemColors.Info;
            this.rtbLog.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.rtbLog, "rtbLog");
            this.rtbLog.Name = "rtbLog";
            this.rtbLog.ReadOnly = true;
            // 
            // bgwFromCbd
            // 
            this.bgwFromCbd.WorkerSupportsCancellation = true;
            this.bgwFromCbd.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            this.bgwFromCbd.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            // 
            // bgwSync
            // 
            this.bgwSync.WorkerSupportsCancellation = true;
            this.bgwSync.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            this.bgwSync.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            // 
            // bgwInFile
            // 
            this.bgwInFile.WorkerSupportsCancellation = true;
            this.bgwInFile.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            this.bgwInFile.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            // 
            // FrmSynchronization
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "FrmSynchronization";
            this.Load += new EventHandler(this.FrmSynchronization_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
