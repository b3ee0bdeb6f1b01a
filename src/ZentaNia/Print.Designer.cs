namespace ZentaNia
{
    partial class Print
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
            this.printTitle = new System.Windows.Forms.Label();
            this.printPanel = new System.Windows.Forms.Panel();
            this.printList = new System.Windows.Forms.CheckedListBox();
            this.printRefresh = new System.Windows.Forms.Button();
            this.printStart = new System.Windows.Forms.Button();
            this.printPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // printTitle
            // 
            this.printTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.printTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.printTitle.Size = new System.Drawing.Size(852, 22);
            this.printTitle.Text = "打印报告";
            this.printTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // printPanel
            // 
            this.printPanel.Controls.Add(this.printList);
            this.printPanel.Controls.Add(this.printRefresh);
            this.printPanel.Controls.Add(this.printStart);
            // Fixed height: the main window sizes the pane from the title and panel heights.
            this.printPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.printPanel.Location = new System.Drawing.Point(0, 22);
            this.printPanel.Size = new System.Drawing.Size(852, 220);
            // 
            // printList
            // 
            this.printList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.printList.CheckOnClick = true;
            this.printList.Location = new System.Drawing.Point(12, 8);
            this.printList.Size = new System.Drawing.Size(720, 204);
            // 
            // printRefresh
            // 
            this.printRefresh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.printRefresh.Location = new System.Drawing.Point(748, 8);
            this.printRefresh.Size = new System.Drawing.Size(90, 28);
            this.printRefresh.Text = "刷新";
            this.printRefresh.Click += new System.EventHandler(this.printRefresh_Click);
            // 
            // printStart
            // 
            this.printStart.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.printStart.Location = new System.Drawing.Point(748, 46);
            this.printStart.Size = new System.Drawing.Size(90, 28);
            this.printStart.Text = "打印";
            this.printStart.Click += new System.EventHandler(this.printStart_Click);
            // 
            // Print
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(852, 242);
            this.Controls.Add(this.printPanel);
            this.Controls.Add(this.printTitle);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Print";
            this.Text = "打印报告";
            this.printPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label printTitle;
        public System.Windows.Forms.Panel printPanel;
        private System.Windows.Forms.CheckedListBox printList;
        private System.Windows.Forms.Button printRefresh;
        private System.Windows.Forms.Button printStart;
    }
}
