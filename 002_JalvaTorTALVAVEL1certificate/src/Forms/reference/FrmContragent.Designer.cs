namespace JalvaTor.TALVAVEL1_certificate.Forms.reference
{
    partial class FrmContragent
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmContragent));
            this.bsContragent = new System.Windows.Forms.BindingSource(this.components);
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbInfo1 = new System.Windows.Forms.GroupBox();
            this.tbInfo1 = new System.Windows.Forms.RichTextBox();
            this.gbInfo2 = new System.Windows.Forms.GroupBox();
            this.tbInfo2 = new System.Windows.Forms.RichTextBox();
            this.tlpMain.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.gbInfo1.SuspendLayout();
            this.gbInfo2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsContragent)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tlpMain.Controls.Add(this.gbInfo1, 0, 0);
            this.tlpMain.Controls.Add(this.gbInfo2, 0, 1);
            this.tlpMain.Name = "tlpMain";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.btnOk, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbInfo1
            // 
            this.gbInfo1.Controls.Add(this.tbInfo1);
            resources.ApplyResources(this.gbInfo1, "gbInfo1");
            this.gbInfo1.Name = "gbInfo1";
            this.gbInfo1.TabStop = false;
            // 
            // tbInfo1
            // 
            this.tbInfo1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbInfo1, "tbInfo1");
            this.tbInfo1.Name = "tbInfo1";
            // 
            // gbInfo2
            // 
            this.gbInfo2.Controls.Add(this.tbInfo2);
            resources.ApplyResources(this.gbInfo2, "gbInfo2");
            this.gbInfo2.Name = "gbInfo2";
            this.gbInfo2.TabStop = false;
            // 
            // tbInfo2
            // 
            this.tbInfo2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbInfo2, "tbInfo2");
            this.tbInfo2.Name = "tbInfo2";
            // 
            // FrmContragent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmContragent";
            this.tlpMain.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.gbInfo1.ResumeLayout(false);
            this.gbInfo2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsContragent)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource bsContragent;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.GroupBox gbInfo1;
        private System.Windows.Forms.GroupBox gbInfo2;
        private System.Windows.Forms.RichTextBox tbInfo1;
        private System.Windows.Forms.RichTextBox tbInfo2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
