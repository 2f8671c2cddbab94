namespace JalvaTor.TALVAVEL1_certificate.Forms.WysiwygEditor
{
    partial class Page1
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page1));
            this.tlpHeader = new System.Windows.Forms.TableLayoutPanel();
            this.lbGrafa6 = new System.Windows.Forms.Label();
            this.lbGrafa7 = new System.Windows.Forms.Label();
            this.lbGrafa8 = new System.Windows.Forms.Label();
            this.lbGrafa9 = new System.Windows.Forms.Label();
            this.lbGrafa10 = new System.Windows.Forms.Label();
            this.lbGrafa11 = new System.Windows.Forms.Label();
            this.flpTable = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlGrafa12 = new System.Windows.Forms.Panel();
            this.lbGrafa12 = new System.Windows.Forms.Label();
            this.tlpHeader.SuspendLayout();
            this.pnlGrafa12.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpHeader
            // 
            resources.ApplyResources(this.tlpHeader, "tlpHeader");
            this.tlpHeader.Controls.Add(this.lbGrafa6, 0, 0);
            this.tlpHeader.Controls.Add(this.lbGrafa7, 1, 0);
            this.tlpHeader.Controls.Add(this.lbGrafa8, 2, 0);
            this.tlpHeader.Controls.Add(this.lbGrafa9, 3, 0);
            this.tlpHeader.Controls.Add(this.lbGrafa10, 4, 0);
            this.tlpHeader.Controls.Add(this.lbGrafa11, 5, 0);
            this.tlpHeader.Name = "tlpHeader";
            // 
            // lbGrafa6
            // 
            resources.ApplyResources(this.lbGrafa6, "lbGrafa6");
            this.lbGrafa6.Name = "lbGrafa6";
            // 
            // lbGrafa7
            // 
            resources.ApplyResources(this.lbGrafa7, "lbGrafa7");
            this.lbGrafa7.Name = "lbGrafa7";
            // 
            // lbGrafa8
            // 
            resources.ApplyResources(this.lbGrafa8, "lbGrafa8");
            this.lbGrafa8.Name = "lbGrafa8";
            // 
            // lbGrafa9
            // 
            resources.ApplyResources(this.lbGrafa9, "lbGrafa9");
            this.lbGrafa9.Name = "lbGrafa9";
            // 
            // lbGrafa10
            // 
            resources.ApplyResources(this.lbGrafa10, "lbGrafa10");
            this.lbGrafa10.Name = "lbGrafa10";
            // 
            // lbGrafa11
            // 
            resources.ApplyResources(this.lbGrafa11, "lbGrafa11");
            this.lbGrafa11.Name = "lbGrafa11";
            // 
            // flpTable
            // 
            resources.ApplyResources(this.flpTable, "flpTable");
            this.flpTable.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpTable.WrapContents = false;
            this.flpTable.Name = "flpTable";
            // 
            // pnlGrafa12
            // 
            resources.ApplyResources(this.pnlGrafa12, "pnlGrafa12");
            this.pnlGrafa12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlGrafa12.Controls.Add(this.lbGrafa12);
            this.pnlGrafa12.Name = "pnlGrafa12";
            // 
            // lbGrafa12
            // 
            resources.ApplyResources(this.lbGrafa12, "lbGrafa12");
            this.lbGrafa12.Name = "lbGrafa12";
            // 
            // Page1
            // 
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Controls.Add(this.flpTable);
            this.Controls.Add(this.pnlGrafa12);
            this.Controls.Add(this.tlpHeader);
            this.Name = "Page1";
            this.tlpHeader.ResumeLayout(false);
            this.pnlGrafa12.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tlpHeader;
        private System.Windows.Forms.Label lbGrafa6;
        private System.Windows.Forms.Label lbGrafa7;
        private System.Windows.Forms.Label lbGrafa8;
        private System.Windows.Forms.Label lbGrafa9;
        private System.Windows.Forms.Label lbGrafa10;
        private System.Windows.Forms.Label lbGrafa11;
        private System.Windows.Forms.FlowLayoutPanel flpTable;
        private System.Windows.Forms.Panel pnlGrafa12;
        private System.Windows.Forms.Label lbGrafa12;
    }
}
