namespace ZentaNia
{
    partial class Template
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

        /// <summary>
        /// Puts a caption and its text box on one row; the Tag keeps the caption for the saved file.
        /// </summary>
        private void AddField(string text, System.Windows.Forms.TextBox field, int y, int width)
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.Anchor = System.Windows.Forms.AnchorStyles.Top;
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(10, y + 4);
            label.Text = text + "：";
            field.Anchor = System.Windows.Forms.AnchorStyles.Top;
            field.Location = new System.Drawing.Point(96, y);
            field.Size = new System.Drawing.Size(width, 22);
            field.Tag = text;
            this.templatePanel.Controls.Add(label);
            this.templatePanel.Controls.Add(field);
        }

        private void InitializeComponent()
        {
            this.templateTitle = new System.Windows.Forms.Label();
            this.templatePanel = new System.Windows.Forms.Panel();
            this.templateFile = new System.Windows.Forms.TextBox();
            this.templateBrowse = new System.Windows.Forms.Button();
            this.templateItems = new System.Windows.Forms.TextBox[FenvoVel.Template_HB.mTemplateItem.Length];
            this.templateReport = new System.Windows.Forms.TextBox();
            this.templateVarItem = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.templateVarItem)).BeginInit();
            this.templatePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // templateTitle
            // 
            this.templateTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.templateTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.templateTitle.Size = new System.Drawing.Size(852, 22);
            this.templateTitle.Text = "模板配置";
            this.templateTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // templatePanel
            // 
            this.templatePanel.AutoScroll = true;
            // Fixed height: the main window sizes the pane from the title and panel heights.
            this.templatePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.templatePanel.Location = new System.Drawing.Point(0, 22);
            this.templatePanel.Size = new System.Drawing.Size(852, 230);
            // 
            // fields: report template, one box per template label, results file
            // 
            AddField("报告模板", this.templateFile, 12, 286);
            for (int i = 0; i < this.templateItems.Length; i++)
            {
                this.templateItems[i] = new System.Windows.Forms.TextBox();
                AddField(FenvoVel.Template_HB.mTemplateItem[i], this.templateItems[i], 48 + i * 30, 354);
            }
            AddField("测试结果", this.templateReport, 180, 354);
            this.templateReport.ReadOnly = true;
            // 
            // templateBrowse
            // 
            this.templateBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.templateBrowse.Location = new System.Drawing.Point(386, 10);
            this.templateBrowse.Size = new System.Drawing.Size(64, 26);
            this.templateBrowse.Text = "浏览...";
            this.templateBrowse.Click += new System.EventHandler(this.templateBrowse_Click);
            this.templatePanel.Controls.Add(this.templateBrowse);
            // 
            // templateVarItem
            // 
            this.templateVarItem.AllowUserToAddRows = false;
            this.templateVarItem.AllowUserToDeleteRows = false;
            this.templateVarItem.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.templateVarItem.AutoGenerateColumns = false;
            this.templateVarItem.BackgroundColor = System.Drawing.SystemColors.Window;
            this.templateVarItem.Location = new System.Drawing.Point(466, 8);
            this.templateVarItem.RowHeadersVisible = false;
            this.templateVarItem.Size = new System.Drawing.Size(380, 214);
            this.templatePanel.Controls.Add(this.templateVarItem);
            // 
            // Template
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(852, 252);
            this.Controls.Add(this.templatePanel);
            this.Controls.Add(this.templateTitle);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Template";
            this.Text = "模板配置";
            ((System.ComponentModel.ISupportInitialize)(this.templateVarItem)).EndInit();
            this.templatePanel.ResumeLayout(false);
            this.templatePanel.PerformLayout();
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label templateTitle;
        public System.Windows.Forms.Panel templatePanel;
        private System.Windows.Forms.TextBox templateFile;
        private System.Windows.Forms.Button templateBrowse;
        private System.Windows.Forms.TextBox[] templateItems;
        private System.Windows.Forms.TextBox templateReport;
        private System.Windows.Forms.DataGridView templateVarItem;
    }
}
