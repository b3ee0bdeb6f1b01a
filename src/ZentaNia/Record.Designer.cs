namespace ZentaNia
{
    partial class Record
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
            this.recordText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // recordText
            // 
            this.recordText.BackColor = System.Drawing.SystemColors.Window;
            this.recordText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recordText.Multiline = true;
            this.recordText.ReadOnly = true;
            this.recordText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.recordText.WordWrap = false;
            // 
            // Record
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 320);
            this.Controls.Add(this.recordText);
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "更新记录";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox recordText;
    }
}
