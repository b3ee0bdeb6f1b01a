namespace ZentaNia
{
    partial class Project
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

        private void InitializeComponent()
        {
            this.prjList = new System.Windows.Forms.ListBox();
            this.prjLabel = new System.Windows.Forms.Label();
            this.prjName = new System.Windows.Forms.TextBox();
            this.prjNew = new System.Windows.Forms.Button();
            this.prjOpen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // prjList
            // 
            this.prjList.Location = new System.Drawing.Point(12, 12);
            this.prjList.Size = new System.Drawing.Size(300, 214);
            // 
            // prjLabel
            // 
            this.prjLabel.AutoSize = true;
            this.prjLabel.Location = new System.Drawing.Point(12, 234);
            this.prjLabel.Text = "新项目名称：";
            // 
            // prjName
            // 
            this.prjName.Location = new System.Drawing.Point(12, 254);
            this.prjName.Size = new System.Drawing.Size(210, 22);
            // 
            // prjNew
            // 
            this.prjNew.Location = new System.Drawing.Point(232, 252);
            this.prjNew.Size = new System.Drawing.Size(80, 26);
            this.prjNew.Text = "新建";
            this.prjNew.Click += new System.EventHandler(this.prjNew_Click);
            // 
            // prjOpen
            // 
            this.prjOpen.Location = new System.Drawing.Point(232, 288);
            this.prjOpen.Size = new System.Drawing.Size(80, 26);
            this.prjOpen.Text = "打开";
            this.prjOpen.Click += new System.EventHandler(this.prjOpen_Click);
            // 
            // Project
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 324);
            this.Controls.Add(this.prjList);
            this.Controls.Add(this.prjLabel);
            this.Controls.Add(this.prjName);
            this.Controls.Add(this.prjNew);
            this.Controls.Add(this.prjOpen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "项目管理";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox prjList;
        private System.Windows.Forms.Label prjLabel;
        private System.Windows.Forms.TextBox prjName;
        private System.Windows.Forms.Button prjNew;
        private System.Windows.Forms.Button prjOpen;
    }
}
