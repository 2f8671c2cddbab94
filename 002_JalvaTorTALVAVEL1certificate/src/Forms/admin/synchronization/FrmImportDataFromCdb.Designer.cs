namespace JalvaTor.TALVAVEL1_certificate.Forms.admin.synchronization {
    partial class FrmImportDataFromCdb {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmImportDataFromCdb));
            this.tlpMian = new System.Windows.Forms.TableLayoutPanel();
            this.lbProgressInfo = new System.Windows.Forms.Label();
            this.lbChooseRecoveryFile = new System.Windows.Forms.Label();
            this.tlpTable1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnChooseFile = new System.Windows.Forms.Button();
            this.lbChoosePath = new System.Windows.Forms.Label();
            this.tlpFooter = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.tlpMian.SuspendLayout();
            this.tlpTable1.SuspendLayout();
            this.tlpFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMian
            // 
            this.tlpMian.Controls.Add(this.lbProgressInfo, 0, 3);
            this.tlpMian.Controls.Add(this.lbChooseRecoveryFile, 0, 0);
            this.tlpMian.Controls.Add(this.tlpTable1, 0, 1);
            this.tlpMian.Controls.Add(this.tlpFooter, 0, 4);
            resources.ApplyResources(this.tlpMian, "tlpMian");
            this.tlpMian.Name = "tlpMian";
            // 
            // lbProgressInfo
            // 
            this.lbProgressInfo.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.lbProgressInfo, "lbProgressInfo");
            this.lbProgressInfo.Name = "lbProgressInfo";
            // 
            // lbChooseRecoveryFile
            // 
            resources.ApplyResources(this.lbChooseRecoveryFile, "lbChooseRecoveryFile");
            this.lbChooseRecoveryFile.Name = "lbChooseRecoveryFile";
            // 
            // tlpTable1
            // 
            this.tlpTable1.Controls.Add(this.btnChooseFile, 0, 0);
            this.tlpTable1.Controls.Add(this.lbChoosePath, 0, 0);
            resources.ApplyResources(this.tlpTable1, "tlpTable1");
            this.tlpTable1.Name = "tlpTable1";
            // 
            // btnChooseFile
            // 
            resources.ApplyResources(this.btnChooseFile, "btnChooseFile");
            this.btnChooseFile.Name = "btnChooseFile";
            this.btnChooseFile.UseVisualStyleBackColor = true;
            this.btnChooseFile.Click += new System.EventHandler(this.btnChooseFile_Click);
            // 
            // lbChoosePath
            // 
            resources.ApplyResources(this.lbChoosePath, "lbChoosePath");
            this.lbChoosePath.Name = "lbChoosePath";
            // 
            // tlpFooter
            // 
            this.tlpFooter.Controls.Add(this.btnCancel, 0, 0);
            this.tlpFooter.Controls.Add(this.btnStart, 0, 0);
            resources.ApplyResources(this.tlpFooter, "tlpFooter");
            this.tlpFooter.Name = "tlpFooter";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            // 
            // FrmImportDataFromCdb
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMian);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmImportDataFromCdb";
            this.Load += new System.EventHandler(this.FrmImportDataFromCdb_Load);
            this.tlpMian.ResumeLayout(false);
            this.tlpTable1.ResumeLayout(false);
            this.tlpFooter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMian;
        private System.Windows.Forms.Label lbChooseRecoveryFile;
        private System.Windows.Forms.TableLayoutPanel tlpTable1;
        private System.Windows.Forms.Label lbChoosePath;
        private System.Windows.Forms.Button btnChooseFile;
        private System.Windows.Forms.Label lbProgressInfo;
        private System.Windows.Forms.TableLayoutPanel tlpFooter;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
    }
}
