namespace ZentaNia
{
    partial class Parameter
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Parameter));
            this.paramTitle = new System.Windows.Forms.Label();
            this.paramPanel = new System.Windows.Forms.Panel();
            this.tabParam = new DevExpress.XtraBars.Navigation.TabPane();
            this.tabNavigationPage1 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.sensorTip = new System.Windows.Forms.Label();
            this.paramSensorType = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.paramDate = new System.Windows.Forms.DateTimePicker();
            this.label10 = new System.Windows.Forms.Label();
            this.paramMsg = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.paramDesc = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.paramTag = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.paramLRV = new System.Windows.Forms.TextBox();
            this.paramURV = new System.Windows.Forms.TextBox();
            this.paramUnit = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabNavigationPage2 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.paramUpperTrimVal = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.paramLowerTrimVal = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.paramRetryNum = new System.Windows.Forms.ComboBox();
            this.paramWriteParam = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.paramDeviation = new System.Windows.Forms.ComboBox();
            this.paramUpperTrim = new System.Windows.Forms.CheckBox();
            this.paramLowerTrim = new System.Windows.Forms.CheckBox();
            this.param20mAtrim = new System.Windows.Forms.CheckBox();
            this.param4mAtrim = new System.Windows.Forms.CheckBox();
            this.paramPVzero = new System.Windows.Forms.CheckBox();
            this.paramTestP5 = new System.Windows.Forms.TextBox();
            this.paramTestP4 = new System.Windows.Forms.TextBox();
            this.paramTestP3 = new System.Windows.Forms.TextBox();
            this.paramTestP2 = new System.Windows.Forms.TextBox();
            this.paramTestP1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.paramTestLRV = new System.Windows.Forms.TextBox();
            this.paramTestURV = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.paramPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabParam)).BeginInit();
            this.tabParam.SuspendLayout();
            this.tabNavigationPage1.SuspendLayout();
            this.tabNavigationPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // paramTitle
            // 
            this.paramTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.paramTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.paramTitle.Location = new System.Drawing.Point(0, 0);
            this.paramTitle.Name = "paramTitle";
            this.paramTitle.Size = new System.Drawing.Size(852, 22);
            this.paramTitle.TabIndex = 11;
            this.paramTitle.Text = "参数配置";
            this.paramTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // paramPanel
            // 
            this.paramPanel.AutoScroll = true;
            this.paramPanel.Controls.Add(this.tabParam);
            this.paramPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paramPanel.Location = new System.Drawing.Point(0, 22);
            this.paramPanel.Name = "paramPanel";
            this.paramPanel.Size = new System.Drawing.Size(852, 281);
            this.paramPanel.TabIndex = 13;
            // 
            // tabParam
            // 
            this.tabParam.AllowResize = false;
            this.tabParam.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tabParam.Controls.Add(this.tabNavigationPage1);
            this.tabParam.Controls.Add(this.tabNavigationPage2);
            this.tabParam.Location = new System.Drawing.Point(4, 3);
            this.tabParam.Name = "tabParam";
            this.tabParam.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabNavigationPage1,
            this.tabNavigationPage2});
            this.tabParam.RegularSize = new System.Drawing.Size(844, 274);
            this.tabParam.SelectedPage = this.tabNavigationPage1;
            this.tabParam.Size = new System.Drawing.Size(844, 274);
            this.tabParam.TabIndex = 12;
            this.tabParam.Text = "paramPanel";
            // 
            // tabNavigationPage1
            // 
            this.tabNavigationPage1.Caption = "变送器参数";
            this.tabNavigationPage1.Controls.Add(this.sensorTip);
            this.tabNavigationPage1.Controls.Add(this.paramSensorType);
            this.tabNavigationPage1.Controls.Add(this.label15);
            this.tabNavigationPage1.Controls.Add(this.paramDate);
            this.tabNavigationPage1.Controls.Add(this.label10);
            this.tabNavigationPage1.Controls.Add(this.paramMsg);
            this.tabNavigationPage1.Controls.Add(this.label8);
            this.tabNavigationPage1.Controls.Add(this.paramDesc);
            this.tabNavigationPage1.Controls.Add(this.label7);
            this.tabNavigationPage1.Controls.Add(this.paramTag);
            this.tabNavigationPage1.Controls.Add(this.label3);
            this.tabNavigationPage1.Controls.Add(this.paramLRV);
            this.tabNavigationPage1.Controls.Add(this.paramURV);
            this.tabNavigationPage1.Controls.Add(this.paramUnit);
            this.tabNavigationPage1.Controls.Add(this.label6);
            this.tabNavigationPage1.Controls.Add(this.label5);
            this.tabNavigationPage1.Controls.Add(this.label1);
            this.tabNavigationPage1.Name = "tabNavigationPage1";
            this.tabNavigationPage1.Size = new System.Drawing.Size(826, 228);
            // 
            // sensorTip
            // 
            this.sensorTip.AutoSize = true;
            this.sensorTip.ForeColor = System.Drawing.Color.Red;
            this.sensorTip.Location = new System.Drawing.Point(175, 161);
            this.sensorTip.Name = "sensorTip";
            this.sensorTip.Size = new System.Drawing.Size(199, 14);
            this.sensorTip.TabIndex = 51;
            this.sensorTip.Text = "注意：差压传感器需使用差压控制阀";
            // 
            // paramSensorType
            // 
            this.paramSensorType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paramSensorType.FormattingEnabled = true;
            this.paramSensorType.Items.AddRange(new object[] {
            "表压",
            "绝压",
            "差压"});
            this.paramSensorType.Location = new System.Drawing.Point(260, 136);
            this.paramSensorType.Name = "paramSensorType";
            this.paramSensorType.Size = new System.Drawing.Size(98, 22);
            this.paramSensorType.TabIndex = 50;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(175, 140);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(79, 14);
            this.label15.TabIndex = 49;
            this.label15.Text = "传感器类型：";
            // 
            // paramDate
            // 
            this.paramDate.CustomFormat = "yyyy-MM-dd";
            this.paramDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.paramDate.Location = new System.Drawing.Point(516, 136);
            this.paramDate.Name = "paramDate";
            this.paramDate.Size = new System.Drawing.Size(96, 22);
            this.paramDate.TabIndex = 48;
            this.paramDate.Value = new System.DateTime(2023, 4, 7, 0, 0, 0, 0);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(467, 140);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(43, 14);
            this.label10.TabIndex = 47;
            this.label10.Text = "日期：";
            // 
            // paramMsg
            // 
            this.paramMsg.Location = new System.Drawing.Point(516, 101);
            this.paramMsg.Name = "paramMsg";
            this.paramMsg.Size = new System.Drawing.Size(96, 22);
            this.paramMsg.TabIndex = 46;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(467, 105);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(43, 14);
            this.label8.TabIndex = 45;
            this.label8.Text = "信息：";
            // 
            // paramDesc
            // 
            this.paramDesc.Location = new System.Drawing.Point(516, 66);
            this.paramDesc.Name = "paramDesc";
            this.paramDesc.Size = new System.Drawing.Size(96, 22);
            this.paramDesc.TabIndex = 44;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(467, 70);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(43, 14);
            this.label7.TabIndex = 43;
            this.label7.Text = "描述：";
            // 
            // paramTag
            // 
            this.paramTag.Location = new System.Drawing.Point(516, 31);
            this.paramTag.Name = "paramTag";
            this.paramTag.Size = new System.Drawing.Size(96, 22);
            this.paramTag.TabIndex = 42;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(467, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 14);
            this.label3.TabIndex = 41;
            this.label3.Text = "位号：";
            // 
            // paramLRV
            // 
            this.paramLRV.Location = new System.Drawing.Point(260, 101);
            this.paramLRV.Name = "paramLRV";
            this.paramLRV.Size = new System.Drawing.Size(98, 22);
            this.paramLRV.TabIndex = 26;
            this.paramLRV.Text = "0.000";
            // 
            // paramURV
            // 
            this.paramURV.Location = new System.Drawing.Point(260, 66);
            this.paramURV.Name = "paramURV";
            this.paramURV.Size = new System.Drawing.Size(98, 22);
            this.paramURV.TabIndex = 25;
            this.paramURV.Text = "100.000";
            // 
            // paramUnit
            // 
            this.paramUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paramUnit.FormattingEnabled = true;
            this.paramUnit.Items.AddRange(new object[] {
            "Pa",
            "kPa",
            "MPa",
            "psi",
            "bar",
            "mbar",
            "Torr",
            "atm",
            "inH2O",
            "inHg",
            "ftH2O",
            "mmH2O",
            "mmHg",
            "mH2O",
            "mHg",
            "g/cm2",
            "kg/cm2"});
            this.paramUnit.Location = new System.Drawing.Point(260, 31);
            this.paramUnit.Name = "paramUnit";
            this.paramUnit.Size = new System.Drawing.Size(98, 22);
            this.paramUnit.TabIndex = 19;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(175, 105);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 14);
            this.label6.TabIndex = 4;
            this.label6.Text = "变送器下限：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(175, 70);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 14);
            this.label5.TabIndex = 3;
            this.label5.Text = "变送器上限：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(211, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "单位：";
            // 
            // tabNavigationPage2
            // 
            this.tabNavigationPage2.Caption = "任务选项";
            this.tabNavigationPage2.Controls.Add(this.label19);
            this.tabNavigationPage2.Controls.Add(this.label18);
            this.tabNavigationPage2.Controls.Add(this.paramUpperTrimVal);
            this.tabNavigationPage2.Controls.Add(this.label17);
            this.tabNavigationPage2.Controls.Add(this.paramLowerTrimVal);
            this.tabNavigationPage2.Controls.Add(this.label9);
            this.tabNavigationPage2.Controls.Add(this.paramRetryNum);
            this.tabNavigationPage2.Controls.Add(this.paramWriteParam);
            this.tabNavigationPage2.Controls.Add(this.label16);
            this.tabNavigationPage2.Controls.Add(this.paramDeviation);
            this.tabNavigationPage2.Controls.Add(this.paramUpperTrim);
            this.tabNavigationPage2.Controls.Add(this.paramLowerTrim);
            this.tabNavigationPage2.Controls.Add(this.param20mAtrim);
            this.tabNavigationPage2.Controls.Add(this.param4mAtrim);
            this.tabNavigationPage2.Controls.Add(this.paramPVzero);
            this.tabNavigationPage2.Controls.Add(this.paramTestP5);
            this.tabNavigationPage2.Controls.Add(this.paramTestP4);
            this.tabNavigationPage2.Controls.Add(this.paramTestP3);
            this.tabNavigationPage2.Controls.Add(this.paramTestP2);
            this.tabNavigationPage2.Controls.Add(this.paramTestP1);
            this.tabNavigationPage2.Controls.Add(this.label2);
            this.tabNavigationPage2.Controls.Add(this.label4);
            this.tabNavigationPage2.Controls.Add(this.paramTestLRV);
            this.tabNavigationPage2.Controls.Add(this.paramTestURV);
            this.tabNavigationPage2.Controls.Add(this.label13);
            this.tabNavigationPage2.Controls.Add(this.label14);
            this.tabNavigationPage2.Name = "tabNavigationPage2";
            this.tabNavigationPage2.Size = new System.Drawing.Size(826, 228);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.ForeColor = System.Drawing.Color.Red;
            this.label19.Location = new System.Drawing.Point(564, 118);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(223, 14);
            this.label19.TabIndex = 265;
            this.label19.Text = "高、低点微调，需确认变送器是否支持。";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(533, 136);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(26, 14);
            this.label18.TabIndex = 264;
            this.label18.Text = "kPa";
            // 
            // paramUpperTrimVal
            // 
            this.paramUpperTrimVal.Enabled = false;
            this.paramUpperTrimVal.Location = new System.Drawing.Point(468, 132);
            this.paramUpperTrimVal.Name = "paramUpperTrimVal";
            this.paramUpperTrimVal.Size = new System.Drawing.Size(60, 22);
            this.paramUpperTrimVal.TabIndex = 263;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(533, 101);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(26, 14);
            this.label17.TabIndex = 262;
            this.label17.Text = "kPa";
            // 
            // paramLowerTrimVal
            // 
            this.paramLowerTrimVal.Enabled = false;
            this.paramLowerTrimVal.Location = new System.Drawing.Point(468, 97);
            this.paramLowerTrimVal.Name = "paramLowerTrimVal";
            this.paramLowerTrimVal.Size = new System.Drawing.Size(60, 22);
            this.paramLowerTrimVal.TabIndex = 261;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(340, 182);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(151, 14);
            this.label9.TabIndex = 260;
            this.label9.Text = "微调不合格时，重试次数：";
            // 
            // paramRetryNum
            // 
            this.paramRetryNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paramRetryNum.FormattingEnabled = true;
            this.paramRetryNum.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.paramRetryNum.Location = new System.Drawing.Point(497, 178);
            this.paramRetryNum.Name = "paramRetryNum";
            this.paramRetryNum.Size = new System.Drawing.Size(80, 22);
            this.paramRetryNum.TabIndex = 259;
            // 
            // paramWriteParam
            // 
            this.paramWriteParam.AutoSize = true;
            this.paramWriteParam.Checked = true;
            this.paramWriteParam.CheckState = System.Windows.Forms.CheckState.Checked;
            this.paramWriteParam.Location = new System.Drawing.Point(134, 99);
            this.paramWriteParam.Name = "paramWriteParam";
            this.paramWriteParam.Size = new System.Drawing.Size(98, 18);
            this.paramWriteParam.TabIndex = 258;
            this.paramWriteParam.Text = "写变送器参数";
            this.paramWriteParam.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(116, 182);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(79, 14);
            this.label16.TabIndex = 257;
            this.label16.Text = "准确度要求：";
            // 
            // paramDeviation
            // 
            this.paramDeviation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paramDeviation.FormattingEnabled = true;
            this.paramDeviation.Items.AddRange(new object[] {
            "0.05%FS",
            "0.075%FS",
            "0.1%FS",
            "0.2%FS",
            "0.4%FS",
            "0.5%FS",
            "1.0%FS"});
            this.paramDeviation.Location = new System.Drawing.Point(202, 178);
            this.paramDeviation.Name = "paramDeviation";
            this.paramDeviation.Size = new System.Drawing.Size(89, 22);
            this.paramDeviation.TabIndex = 256;
            // 
            // paramUpperTrim
            // 
            this.paramUpperTrim.AutoSize = true;
            this.paramUpperTrim.Location = new System.Drawing.Point(388, 134);
            this.paramUpperTrim.Name = "paramUpperTrim";
            this.paramUpperTrim.Size = new System.Drawing.Size(74, 18);
            this.paramUpperTrim.TabIndex = 255;
            this.paramUpperTrim.Text = "高点微调";
            this.paramUpperTrim.UseVisualStyleBackColor = true;
            this.paramUpperTrim.CheckedChanged += new System.EventHandler(this.paramUpperTrim_CheckedChanged);
            // 
            // paramLowerTrim
            // 
            this.paramLowerTrim.AutoSize = true;
            this.paramLowerTrim.Location = new System.Drawing.Point(388, 99);
            this.paramLowerTrim.Name = "paramLowerTrim";
            this.paramLowerTrim.Size = new System.Drawing.Size(74, 18);
            this.paramLowerTrim.TabIndex = 254;
            this.paramLowerTrim.Text = "低点微调";
            this.paramLowerTrim.UseVisualStyleBackColor = true;
            this.paramLowerTrim.CheckedChanged += new System.EventHandler(this.paramLowerTrim_CheckedChanged);
            // 
            // param20mAtrim
            // 
            this.param20mAtrim.AutoSize = true;
            this.param20mAtrim.Checked = true;
            this.param20mAtrim.CheckState = System.Windows.Forms.CheckState.Checked;
            this.param20mAtrim.Location = new System.Drawing.Point(242, 134);
            this.param20mAtrim.Name = "param20mAtrim";
            this.param20mAtrim.Size = new System.Drawing.Size(82, 18);
            this.param20mAtrim.TabIndex = 253;
            this.param20mAtrim.Text = "20mA微调";
            this.param20mAtrim.UseVisualStyleBackColor = true;
            // 
            // param4mAtrim
            // 
            this.param4mAtrim.AutoSize = true;
            this.param4mAtrim.Checked = true;
            this.param4mAtrim.CheckState = System.Windows.Forms.CheckState.Checked;
            this.param4mAtrim.Location = new System.Drawing.Point(134, 134);
            this.param4mAtrim.Name = "param4mAtrim";
            this.param4mAtrim.Size = new System.Drawing.Size(75, 18);
            this.param4mAtrim.TabIndex = 252;
            this.param4mAtrim.Text = "4mA微调";
            this.param4mAtrim.UseVisualStyleBackColor = true;
            // 
            // paramPVzero
            // 
            this.paramPVzero.AutoSize = true;
            this.paramPVzero.Checked = true;
            this.paramPVzero.CheckState = System.Windows.Forms.CheckState.Checked;
            this.paramPVzero.Location = new System.Drawing.Point(242, 99);
            this.paramPVzero.Name = "paramPVzero";
            this.paramPVzero.Size = new System.Drawing.Size(65, 18);
            this.paramPVzero.TabIndex = 251;
            this.paramPVzero.Text = "PV调零";
            this.paramPVzero.UseVisualStyleBackColor = true;
            // 
            // paramTestP5
            // 
            this.paramTestP5.Location = new System.Drawing.Point(639, 33);
            this.paramTestP5.Name = "paramTestP5";
            this.paramTestP5.Size = new System.Drawing.Size(76, 22);
            this.paramTestP5.TabIndex = 246;
            // 
            // paramTestP4
            // 
            this.paramTestP4.Location = new System.Drawing.Point(561, 33);
            this.paramTestP4.Name = "paramTestP4";
            this.paramTestP4.Size = new System.Drawing.Size(76, 22);
            this.paramTestP4.TabIndex = 245;
            // 
            // paramTestP3
            // 
            this.paramTestP3.Location = new System.Drawing.Point(483, 33);
            this.paramTestP3.Name = "paramTestP3";
            this.paramTestP3.Size = new System.Drawing.Size(76, 22);
            this.paramTestP3.TabIndex = 244;
            // 
            // paramTestP2
            // 
            this.paramTestP2.Location = new System.Drawing.Point(405, 33);
            this.paramTestP2.Name = "paramTestP2";
            this.paramTestP2.Size = new System.Drawing.Size(76, 22);
            this.paramTestP2.TabIndex = 243;
            // 
            // paramTestP1
            // 
            this.paramTestP1.Location = new System.Drawing.Point(327, 33);
            this.paramTestP1.Name = "paramTestP1";
            this.paramTestP1.Size = new System.Drawing.Size(76, 22);
            this.paramTestP1.TabIndex = 242;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(284, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 14);
            this.label2.TabIndex = 46;
            this.label2.Text = "kPa";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(284, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 14);
            this.label4.TabIndex = 45;
            this.label4.Text = "kPa";
            // 
            // paramTestLRV
            // 
            this.paramTestLRV.Location = new System.Drawing.Point(201, 53);
            this.paramTestLRV.Name = "paramTestLRV";
            this.paramTestLRV.Size = new System.Drawing.Size(79, 22);
            this.paramTestLRV.TabIndex = 44;
            this.paramTestLRV.TextChanged += new System.EventHandler(this.paramTestLRV_TextChanged);
            // 
            // paramTestURV
            // 
            this.paramTestURV.Location = new System.Drawing.Point(201, 18);
            this.paramTestURV.Name = "paramTestURV";
            this.paramTestURV.Size = new System.Drawing.Size(79, 22);
            this.paramTestURV.TabIndex = 43;
            this.paramTestURV.TextChanged += new System.EventHandler(this.paramTestURV_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(131, 57);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(67, 14);
            this.label13.TabIndex = 42;
            this.label13.Text = "测试下限：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(131, 22);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(67, 14);
            this.label14.TabIndex = 41;
            this.label14.Text = "测试上限：";
            // 
            // Parameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(852, 303);
            this.Controls.Add(this.paramPanel);
            this.Controls.Add(this.paramTitle);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Parameter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "参数配置";
            this.Resize += new System.EventHandler(this.Parameter_Resize);
            this.paramPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabParam)).EndInit();
            this.tabParam.ResumeLayout(false);
            this.tabNavigationPage1.ResumeLayout(false);
            this.tabNavigationPage1.PerformLayout();
            this.tabNavigationPage2.ResumeLayout(false);
            this.tabNavigationPage2.PerformLayout();
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label paramTitle;
        public System.Windows.Forms.Panel paramPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox paramLRV;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox paramURV;
        private System.Windows.Forms.ComboBox paramUnit;
        public DevExpress.XtraBars.Navigation.TabPane tabParam;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPage1;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPage2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox paramMsg;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox paramDesc;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox paramTag;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker paramDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox paramTestLRV;
        private System.Windows.Forms.TextBox paramTestURV;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox paramTestP5;
        private System.Windows.Forms.TextBox paramTestP4;
        private System.Windows.Forms.TextBox paramTestP3;
        private System.Windows.Forms.TextBox paramTestP2;
        private System.Windows.Forms.TextBox paramTestP1;
        private System.Windows.Forms.CheckBox paramUpperTrim;
        private System.Windows.Forms.CheckBox paramLowerTrim;
        private System.Windows.Forms.CheckBox param20mAtrim;
        private System.Windows.Forms.CheckBox param4mAtrim;
        private System.Windows.Forms.CheckBox paramPVzero;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox paramDeviation;
        private System.Windows.Forms.ComboBox paramSensorType;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label sensorTip;
        private System.Windows.Forms.CheckBox paramWriteParam;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox paramRetryNum;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox paramUpperTrimVal;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox paramLowerTrimVal;
        private System.Windows.Forms.Label label19;
    }
}
