namespace ZentaNia
{
    partial class Device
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
        /// Puts a caption and its field on one row of a group box.
        /// </summary>
        private static void AddField(System.Windows.Forms.GroupBox group, string text, System.Windows.Forms.Control field)
        {
            int y = 24 + group.Controls.Count / 2 * 30;
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(12, y + 4);
            label.Text = text;
            field.Location = new System.Drawing.Point(112, y);
            field.Size = new System.Drawing.Size(132, 22);
            group.Controls.Add(label);
            group.Controls.Add(field);
        }

        private void InitializeComponent()
        {
            string[] baudRates = { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" };
            this.deviceTitle = new System.Windows.Forms.Label();
            this.devPanel = new System.Windows.Forms.Panel();
            this.devPresGroup = new System.Windows.Forms.GroupBox();
            this.devAmmeterGroup = new System.Windows.Forms.GroupBox();
            this.devChGroup = new System.Windows.Forms.GroupBox();
            this.devPresType = new System.Windows.Forms.ComboBox();
            this.devPresPort = new System.Windows.Forms.ComboBox();
            this.devPresBaud = new System.Windows.Forms.ComboBox();
            this.devPresDiff = new System.Windows.Forms.TextBox();
            this.devPresDelay = new System.Windows.Forms.TextBox();
            this.devAmmeterType = new System.Windows.Forms.ComboBox();
            this.devAmmeterPort = new System.Windows.Forms.ComboBox();
            this.devAmmeterBaud = new System.Windows.Forms.ComboBox();
            this.devChCtrlType = new System.Windows.Forms.ComboBox();
            this.devChCtrlPort = new System.Windows.Forms.ComboBox();
            this.devHartPort = new System.Windows.Forms.ComboBox();
            this.devValveType = new System.Windows.Forms.ComboBox();
            this.devNum = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.devNum)).BeginInit();
            this.devPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // deviceTitle
            // 
            this.deviceTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.deviceTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.deviceTitle.Size = new System.Drawing.Size(852, 22);
            this.deviceTitle.Text = "设备配置";
            this.deviceTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // devPanel
            // 
            this.devPanel.AutoScroll = true;
            this.devPanel.Controls.Add(this.devPresGroup);
            this.devPanel.Controls.Add(this.devAmmeterGroup);
            this.devPanel.Controls.Add(this.devChGroup);
            // Fixed height: the main window sizes the pane from the title and panel heights.
            this.devPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.devPanel.Location = new System.Drawing.Point(0, 22);
            this.devPanel.Size = new System.Drawing.Size(852, 190);
            // 
            // devPresGroup
            // 
            this.devPresGroup.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.devPresGroup.Location = new System.Drawing.Point(26, 4);
            this.devPresGroup.Size = new System.Drawing.Size(260, 180);
            this.devPresGroup.Text = "压力控制器";
            this.devPresType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.devPresType.Items.AddRange(new object[] { "CPC4000", "CPC6000", "CPC6050", "Beamex POC8", "ConST82X", "PACE5000", "ConST860" });
            this.devPresBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.devPresBaud.Items.AddRange(baudRates);
            AddField(this.devPresGroup, "型号：", this.devPresType);
            AddField(this.devPresGroup, "端口：", this.devPresPort);
            AddField(this.devPresGroup, "波特率：", this.devPresBaud);
            AddField(this.devPresGroup, "允许偏差：", this.devPresDiff);
            AddField(this.devPresGroup, "稳定延时(s)：", this.devPresDelay);
            // 
            // devAmmeterGroup
            // 
            this.devAmmeterGroup.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.devAmmeterGroup.Location = new System.Drawing.Point(296, 4);
            this.devAmmeterGroup.Size = new System.Drawing.Size(260, 180);
            this.devAmmeterGroup.Text = "万用表";
            this.devAmmeterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.devAmmeterType.Items.AddRange(new object[] { "8808A", "DM3058", "34401A", "VC8246B", "34970A", "VC8155", "VC8265", "VC8165" });
            this.devAmmeterBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.devAmmeterBaud.Items.AddRange(baudRates);
            AddField(this.devAmmeterGroup, "型号：", this.devAmmeterType);
            AddField(this.devAmmeterGroup, "端口：", this.devAmmeterPort);
            AddField(this.devAmmeterGroup, "波特率：", this.devAmmeterBaud);
            // 
            // devChGroup
            // 
            this.devChGroup.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.devChGroup.Location = new System.Drawing.Point(566, 4);
            this.devChGroup.Size = new System.Drawing.Size(260, 180);
            this.devChGroup.Text = "通道与HART";
            this.devChCtrlType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.devChCtrlType.Items.AddRange(new object[] { "无(单台)", "CC08C", "M195C", "TP1P2" });
            this.devValveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.devValveType.Items.AddRange(new object[] { "无", "VL1000" });
            this.devNum.Minimum = 1;
            AddField(this.devChGroup, "通道箱：", this.devChCtrlType);
            AddField(this.devChGroup, "通道箱端口：", this.devChCtrlPort);
            AddField(this.devChGroup, "HART端口：", this.devHartPort);
            AddField(this.devChGroup, "控制阀：", this.devValveType);
            AddField(this.devChGroup, "通道数量：", this.devNum);
            // 
            // Device
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(852, 212);
            this.Controls.Add(this.devPanel);
            this.Controls.Add(this.deviceTitle);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Device";
            this.Text = "设备配置";
            ((System.ComponentModel.ISupportInitialize)(this.devNum)).EndInit();
            this.devPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label deviceTitle;
        public System.Windows.Forms.Panel devPanel;
        private System.Windows.Forms.GroupBox devPresGroup;
        private System.Windows.Forms.GroupBox devAmmeterGroup;
        private System.Windows.Forms.GroupBox devChGroup;
        private System.Windows.Forms.ComboBox devPresType;
        private System.Windows.Forms.ComboBox devPresPort;
        private System.Windows.Forms.ComboBox devPresBaud;
        private System.Windows.Forms.TextBox devPresDiff;
        private System.Windows.Forms.TextBox devPresDelay;
        private System.Windows.Forms.ComboBox devAmmeterType;
        private System.Windows.Forms.ComboBox devAmmeterPort;
        private System.Windows.Forms.ComboBox devAmmeterBaud;
        private System.Windows.Forms.ComboBox devChCtrlType;
        private System.Windows.Forms.ComboBox devChCtrlPort;
        private System.Windows.Forms.ComboBox devHartPort;
        private System.Windows.Forms.ComboBox devValveType;
        private System.Windows.Forms.NumericUpDown devNum;
    }
}
