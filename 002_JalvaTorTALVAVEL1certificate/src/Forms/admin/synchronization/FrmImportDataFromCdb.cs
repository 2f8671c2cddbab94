/*
 * Lets the user pick a backup file and restore data from it for the current arm. Load must run
 * first, because it creates the resource manager that the file dialog reads its title and filter
 * from. Start disables the form, opens a modal progress dialog on a BackgroundWorker thread, and
 * runs RecoveryManager.DoRestore on the UI thread. The restore's finished event is re-raised as
 * ImoportFromCbdFinished with the restored certificates, and the form then closes and disposes
 * itself. Errors are shown and logged, and the form is re-enabled in every case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.TALVAVEL1_certificate.Forms.events;
using JalvaTor.TALVAVEL1_certificate.Forms.messages;
using JalvaTor.TALVAVEL1_certificate.manager;
using JalvaTor.TALVAVEL1_certificate.models;

using log4net;
using System.IO;
using System.Runtime.CompilerServices;

namespace JalvaTor.TALVAVEL1_certificate.Forms.admin.synchronization {
    /// <summary>
    /// 数据恢复表单
    /// </summary>
    public partial class FrmImportDataFromCdb : Form {

        /// <summary>
        /// One logger per class, named after the declaring type.
        /// </summary>
        public static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

      
         /// <summary>
         /// Null until the Load handler calls InitForm; the choose-file handler depends on it.
         /// </summary>
         private ResourceManager localRm;

        /// <summary>
        /// 数据恢复表单
        /// </summary>
        public FrmImportDataFromCdb() {

            //加载窗口
          InitializeComponent();
        }

        /// <summary>
        ///  选择备份文件
        /// </summary>
        private void btnChooseFile_Click(object sender, EventArgs e)
        {
            //默认安装目录/download下
            DirectoryInfo info = new DirectoryInfo( Path.GetDirectoryName(Application.ExecutablePath) + "\\download");
            //目录不存在时,创建
            if (!info.Exists)
            {
                // If the download folder cannot be created, the dialog starts in the application
                // base directory instead.
                try
                {
                    info.Create();
                }
                catch (Exception)
                {//使用默认目录
                    info = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
                }
            }

            // With the executable in C:\App, the dialog opens in C:\App\download when that folder
            // exists or could be created.
            OpenFileDialog openFileDialog = new OpenFileDialog() {
                Title = localRm.GetString("label_opendialog_recovery_file"),
                Filter = localRm.GetString("label_opendialog_recovery_file_filter"),
                InitialDirectory = info.FullName
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK) {
                lbChoosePath.Text = openFileDialog.FileName;
            }else{
				// A cancelled dialog clears the path, so Start then returns without doing
				// anything.
				lbChoosePath.Text = String.Empty;
			}
            openFileDialog.Dispose();
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// 第一次加载窗口时，应用资源文件
        /// </summary>
        private void FrmImportDataFromCdb_Load(object sender, EventArgs e) {
            InitForm();
        }

        /// <summary>
        /// 初始化窗体
        /// </summary>
        private void InitForm() {
            // A missing current arm only shows a message; initialisation still continues and the
            // resource manager is still created.
            if (GlobalContextService.GetCurrentArm() == null) {
                ErrorMessage.Show("message_error", "error_current_armundefined");
            }

            localRm=new ResourceManager(typeof(FrmImportDataFromCdb));


              }


        /// <summary>
        /// 开始恢复事件
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {

            if (String.IsNullOrEmpty(lbChoosePath.Text))
            {
                return;
            }
            // The form stays disabled while the restore blocks the UI thread, and the finally
            // block re-enables it whatever happens.
            Enabled = false;
            try
            {
                // Processes pending window messages so the disabled state is drawn before the
                // blocking work starts.
                Application.DoEvents();
                // The argument is the resource key handed to the progress dialog as its text;
                // RunWorkerAsync throws if the worker is still busy, which lands in the general
                // catch.
                backgroundWorker.RunWorkerAsync("label_import_data_fromcbd");
                Arm arm = GlobalContextService.GetCurrentArm();
                RecoveryManager manager = new RecoveryManager();
                manager.RestoreFromCbdFinished += OnRestoreFromCbdFinished;
                // The finished handler subscribed above closes and disposes this form when the
                // event fires.
                manager.DoRestore(arm,lbChoosePath.Text);
                //close backgroundWorker
                backgroundWorker.CancelAsync();

            }
            catch (AppParseException appParseEx)
            {
                ErrorMessage.ShowAndLog(appParseEx.Message,appParseEx);
            }
            catch (AppException appex)
            {
                ErrorMessage.ShowAndLog(appex.Message, appex);
            }
           
            catch (Exception ex)
            {
                // Unexpected errors show a fixed resource message instead of the exception text.
                ErrorMessage.ShowAndLog("error_importdata_fromcbd",ex);
            }
            finally
            {
                // CancelAsync only sets CancellationPending on the worker, which FrmProgress
                // receives; it does not end DoWork by itself.
                backgroundWorker.CancelAsync();

                 Enabled = true;
            }
        }

        /// <summary>
        /// Forwards the restored certificates to this form's own subscribers before closing.
        /// </summary>
        private void OnRestoreFromCbdFinished(object sender,RestoreFromCbdFinishedEventArgs e)
        {
            OnImoportFromCbdFinished(e.Certificates);
            // btnStart_Click выключил форму, а под Mono выключенная форма не закрывается (и окно-владелец остаётся выключенным)
            Enabled = true;
            Close();
            Dispose(true);
        }


        /// <summary>
        ///  恢复结束事件
        ///</summary>
        public event ImoportFromCbdFinishedEventHandler ImoportFromCbdFinished;

        protected virtual void OnImoportFromCbdFinished(IList<Certificate> certificates)
        {
            // Copying the delegate first keeps an unsubscribe between the null check and the call
            // from causing a null reference.
            ImoportFromCbdFinishedEventHandler handler = ImoportFromCbdFinished;
            if (handler !=null)
            {
                handler(this, new RestoreFromCbdFinishedEventArgs(certificates));
            }
        }


        #region delegate

        /// <summary>
        /// 数据恢复结束事件处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ImoportFromCbdFinishedEventHandler(Object sender, RestoreFromCbdFinishedEventArgs e);



       #endregion


        /// <summary>
        /// 解决界面卡住问题
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {

            // Runs on a worker thread, so the modal progress dialog has its own message loop there
            // while the UI thread is busy restoring; DoWork ends when that dialog closes.
            FrmProgress frmp = new FrmProgress((BackgroundWorker)sender, (string)e.Argument);
            frmp.ShowDialog();
            frmp.Dispose();
        
      }


    }
}
