namespace ZentaNia
{
    partial class About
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
            this.aboutLogo = new System.Windows.Forms.PictureBox();
            this.aboutTitle = new System.Windows.Forms.Label();
            this.aboutVer = new System.Windows.Forms.Label();
            this.aboutTime = new System.Windows.Forms.Label();
            this.aboutOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.aboutLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // aboutLogo
            // 
            this.aboutLogo.Image = Properties.Resources.logo_64;
            this.aboutLogo.Location = new System.Drawing.Point(20, 20);
            this.aboutLogo.Size = new System.Drawing.Size(64, 64);
            this.aboutLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // aboutTitle
            // 
            this.aboutTitle.AutoSize = true;
            this.aboutTitle.Font = new System.Drawing.Font(this.Font.FontFamily, 11F, System.Drawing.FontStyle.Bold);
            this.aboutTitle.Location = new System.Drawing.Point(100, 20);
            this.aboutTitle.Text = "变送器出厂测试系统";
            // 
            // aboutVer
            // 
            this.aboutVer.AutoSize = true;
            this.aboutVer.Location = new System.Drawing.Point(100, 52);
            // 
            // aboutTime
            // 
            this.aboutTime.AutoSize = true;
            this.aboutTime.Location = new System.Drawing.Point(100, 76);
            // 
            // aboutOk
            // 
            this.aboutOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.aboutOk.Location = new System.Drawing.Point(298, 112);
            this.aboutOk.Size = new System.Drawing.Size(90, 28);
            this.aboutOk.Text = "确定";
            // 
            // About
            // 
            this.AcceptButton = this.aboutOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 152);
            this.Controls.Add(this.aboutLogo);
            this.Controls.Add(this.aboutTitle);
            this.Controls.Add(this.aboutVer);
            this.Controls.Add(this.aboutTime);
            this.Controls.Add(this.aboutOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "关于";
            ((System.ComponentModel.ISupportInitialize)(this.aboutLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox aboutLogo;
        private System.Windows.Forms.Label aboutTitle;
        private System.Windows.Forms.Label aboutVer;
        private System.Windows.Forms.Label aboutTime;
        private System.Windows.Forms.Button aboutOk;
    }
}
