namespace ZentaNia
{
    partial class Information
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
            this.infoTip = new System.Windows.Forms.Label();
            this.infoPanel = new System.Windows.Forms.Panel();
            this.infoOk = new System.Windows.Forms.Button();
            this.infoCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // infoTip
            // 
            this.infoTip.ForeColor = System.Drawing.Color.Red;
            this.infoTip.Location = new System.Drawing.Point(0, 0);
            this.infoTip.Size = new System.Drawing.Size(852, 30);
            this.infoTip.Text = "请检查测试参数，确认无误后点击'确定'开始测试。";
            this.infoTip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // infoPanel
            // 
            this.infoPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.infoPanel.Location = new System.Drawing.Point(0, 30);
            this.infoPanel.Size = new System.Drawing.Size(852, 303);
            // 
            // infoOk
            // 
            this.infoOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.infoOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.infoOk.Location = new System.Drawing.Point(654, 341);
            this.infoOk.Size = new System.Drawing.Size(90, 28);
            this.infoOk.Text = "确定";
            // 
            // infoCancel
            // 
            this.infoCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.infoCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.infoCancel.Location = new System.Drawing.Point(750, 341);
            this.infoCancel.Size = new System.Drawing.Size(90, 28);
            this.infoCancel.Text = "取消";
            // 
            // Information
            // 
            this.AcceptButton = this.infoOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.infoCancel;
            this.ClientSize = new System.Drawing.Size(852, 377);
            this.Controls.Add(this.infoTip);
            this.Controls.Add(this.infoPanel);
            this.Controls.Add(this.infoOk);
            this.Controls.Add(this.infoCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "确认测试参数";
            this.Shown += new System.EventHandler(this.Information_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Information_FormClosed);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label infoTip;
        private System.Windows.Forms.Panel infoPanel;
        private System.Windows.Forms.Button infoOk;
        private System.Windows.Forms.Button infoCancel;
    }
}
