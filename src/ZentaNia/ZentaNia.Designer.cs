namespace ZentaNia
{
    public partial class ZentaNia
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZentaNia));
            this.barMain = new DevExpress.XtraBars.BarManager(this.components);
            this.barTools = new DevExpress.XtraBars.Bar();
            this.barBtnProject = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem9 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnDevice = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnParam = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnTemplate = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnSave = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnLog = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem5 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnLoad = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnReport = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnPrint = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem6 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnUpgrade = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnDummy = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnScan = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem4 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnStart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnPause = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnStop = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barTop = new DevExpress.XtraBars.Bar();
            this.barTopFile = new DevExpress.XtraBars.BarSubItem();
            this.barFileLog = new DevExpress.XtraBars.BarButtonItem();
            this.barTopCfg = new DevExpress.XtraBars.BarSubItem();
            this.barCfgPrj = new DevExpress.XtraBars.BarButtonItem();
            this.barCfgDev = new DevExpress.XtraBars.BarButtonItem();
            this.barCfgParam = new DevExpress.XtraBars.BarButtonItem();
            this.barCfgTemplete = new DevExpress.XtraBars.BarButtonItem();
            this.barTopOpt = new DevExpress.XtraBars.BarSubItem();
            this.barOptTest = new DevExpress.XtraBars.BarSubItem();
            this.barOptStart = new DevExpress.XtraBars.BarButtonItem();
            this.barOptPause = new DevExpress.XtraBars.BarButtonItem();
            this.barOptStop = new DevExpress.XtraBars.BarButtonItem();
            this.barOptExit = new DevExpress.XtraBars.BarButtonItem();
            this.barTopHelp = new DevExpress.XtraBars.BarSubItem();
            this.barHelpAbout = new DevExpress.XtraBars.BarButtonItem();
            this.barHelpReg = new DevExpress.XtraBars.BarButtonItem();
            this.barHelpUpgrade = new DevExpress.XtraBars.BarButtonItem();
            this.barHelpRecord = new DevExpress.XtraBars.BarButtonItem();
            this.barStatus = new DevExpress.XtraBars.Bar();
            this.barStatusPrj = new DevExpress.XtraBars.BarStaticItem();
            this.barStatusTime = new DevExpress.XtraBars.BarStaticItem();
            this.barStatusPres = new DevExpress.XtraBars.BarStaticItem();
            this.barStatusCurrent = new DevExpress.XtraBars.BarStaticItem();
            this.barStatusHart = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem7 = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnPrj = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barListItem1 = new DevExpress.XtraBars.BarListItem();
            this.barLinkContainerItem1 = new DevExpress.XtraBars.BarLinkContainerItem();
            this.barToolbarsListItem1 = new DevExpress.XtraBars.BarToolbarsListItem();
            this.skinBarSubItem1 = new DevExpress.XtraBars.SkinBarSubItem();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.barFilePrj = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem4 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem5 = new DevExpress.XtraBars.BarStaticItem();
            this.barBtnOption = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBtnCurve = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem6 = new DevExpress.XtraBars.BarStaticItem();
            this.testDataList = new System.Windows.Forms.DataGridView();
            this.select = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.devCh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.boardSN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sensorSN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxErr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.P1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.P2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.P3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.P4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.P5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.A1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.A2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.A3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.A4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.A5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.U_A1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.U_A2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.U_A3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.U_A4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.U_A5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.D_A5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.D_A4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.D_A3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.D_A2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.D_A1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.err1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.err2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.err3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.err4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.err5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.diff1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.diff2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.diff3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.diff4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.diff5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.report = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spliCtrl = new DevExpress.XtraEditors.SplitContainerControl();
            this.log = new System.Windows.Forms.RichTextBox();
            this.btnSubWindiwClose = new DevExpress.XtraEditors.SimpleButton();
            this.logTitle = new System.Windows.Forms.Label();
            this.barLargeButtonItem2 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.workTimer = new System.Windows.Forms.Timer(this.components);
            this.barLargeButtonItem1 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem3 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.verTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testDataList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spliCtrl)).BeginInit();
            this.spliCtrl.SuspendLayout();
            this.SuspendLayout();
            // 
            // barMain
            // 
            this.barMain.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barTools,
            this.barTop,
            this.barStatus});
            this.barMain.DockControls.Add(this.barDockControlTop);
            this.barMain.DockControls.Add(this.barDockControlBottom);
            this.barMain.DockControls.Add(this.barDockControlLeft);
            this.barMain.DockControls.Add(this.barDockControlRight);
            this.barMain.Form = this;
            this.barMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barBtnPrj,
            this.barSubItem1,
            this.barTopFile,
            this.barTopCfg,
            this.barCfgDev,
            this.barCfgParam,
            this.barTopOpt,
            this.barTopHelp,
            this.barHelpAbout,
            this.barBtnProject,
            this.barBtnDevice,
            this.barBtnParam,
            this.barBtnTemplate,
            this.barListItem1,
            this.barLinkContainerItem1,
            this.barToolbarsListItem1,
            this.skinBarSubItem1,
            this.barButtonItem8,
            this.barBtnSave,
            this.barLargeButtonItem9,
            this.barFilePrj,
            this.barCfgPrj,
            this.barOptExit,
            this.barHelpReg,
            this.barStatusTime,
            this.barStatusPres,
            this.barStatusCurrent,
            this.barStaticItem1,
            this.barStaticItem2,
            this.barStaticItem3,
            this.barStaticItem4,
            this.barStaticItem5,
            this.barFileLog,
            this.barOptTest,
            this.barOptStart,
            this.barOptPause,
            this.barOptStop,
            this.barBtnDummy,
            this.barBtnStart,
            this.barBtnPause,
            this.barBtnStop,
            this.barBtnLog,
            this.barStatusPrj,
            this.barBtnOption,
            this.barStatusHart,
            this.barBtnCurve,
            this.barBtnScan,
            this.barLargeButtonItem4,
            this.barButtonItem2,
            this.barStaticItem6,
            this.barHelpUpgrade,
            this.barHelpRecord,
            this.barButtonItem3,
            this.barCfgTemplete,
            this.barBtnLoad,
            this.barBtnReport,
            this.barLargeButtonItem5,
            this.barStaticItem7,
            this.barBtnPrint,
            this.barLargeButtonItem6,
            this.barBtnUpgrade});
            this.barMain.MainMenu = this.barTop;
            this.barMain.MaxItemId = 87;
            this.barMain.StatusBar = this.barStatus;
            // 
            // barTools
            // 
            this.barTools.BarAppearance.Normal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.barTools.BarAppearance.Normal.Options.UseBackColor = true;
            this.barTools.BarName = "Tools";
            this.barTools.DockCol = 0;
            this.barTools.DockRow = 1;
            this.barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnProject),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItem9),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnDevice),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnParam),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnTemplate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItem5),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnLoad),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnReport),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barBtnPrint, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItem6),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barBtnUpgrade, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnDummy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnScan),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnStart),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnPause),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnStop)});
            this.barTools.OptionsBar.AllowQuickCustomization = false;
            this.barTools.OptionsBar.DrawDragBorder = false;
            this.barTools.OptionsBar.UseWholeRow = true;
            this.barTools.Text = "Tools";
            // 
            // barBtnProject
            // 
            this.barBtnProject.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnProject.Caption = "项目管理";
            this.barBtnProject.Glyph = ((System.Drawing.Image)(resources.GetObject("barBtnProject.Glyph")));
            this.barBtnProject.Id = 13;
            this.barBtnProject.Name = "barBtnProject";
            this.barBtnProject.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCfgPrj_ItemClick);
            // 
            // barLargeButtonItem9
            // 
            this.barLargeButtonItem9.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barLargeButtonItem9.CloseSubMenuOnClick = false;
            this.barLargeButtonItem9.DropDownEnabled = false;
            this.barLargeButtonItem9.Enabled = false;
            this.barLargeButtonItem9.Id = 26;
            this.barLargeButtonItem9.Name = "barLargeButtonItem9";
            // 
            // barBtnDevice
            // 
            this.barBtnDevice.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnDevice.Caption = "设备配置";
            this.barBtnDevice.Glyph = global::ZentaNia.Properties.Resources.device;
            this.barBtnDevice.Id = 14;
            this.barBtnDevice.Name = "barBtnDevice";
            this.barBtnDevice.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnDevice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCfgDev_ItemClick);
            // 
            // barBtnParam
            // 
            this.barBtnParam.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnParam.Caption = "参数配置";
            this.barBtnParam.Glyph = global::ZentaNia.Properties.Resources.param;
            this.barBtnParam.Id = 15;
            this.barBtnParam.Name = "barBtnParam";
            this.barBtnParam.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnParam.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCfgParam_ItemClick);
            // 
            // barBtnTemplate
            // 
            this.barBtnTemplate.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnTemplate.Caption = "模板配置";
            this.barBtnTemplate.Glyph = global::ZentaNia.Properties.Resources.report;
            this.barBtnTemplate.Id = 18;
            this.barBtnTemplate.Name = "barBtnTemplate";
            this.barBtnTemplate.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnTemplate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTemplate_ItemClick);
            // 
            // barBtnSave
            // 
            this.barBtnSave.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnSave.Caption = "保存配置";
            this.barBtnSave.Glyph = global::ZentaNia.Properties.Resources.save;
            this.barBtnSave.Id = 25;
            this.barBtnSave.Name = "barBtnSave";
            this.barBtnSave.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnSave_ItemClick);
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barButtonItem3.Id = 75;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // barBtnLog
            // 
            this.barBtnLog.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnLog.Caption = "运行日志";
            this.barBtnLog.Glyph = global::ZentaNia.Properties.Resources.log;
            this.barBtnLog.Id = 60;
            this.barBtnLog.Name = "barBtnLog";
            this.barBtnLog.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barFileLog_ItemClick);
            // 
            // barLargeButtonItem5
            // 
            this.barLargeButtonItem5.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barLargeButtonItem5.Id = 80;
            this.barLargeButtonItem5.Name = "barLargeButtonItem5";
            // 
            // barBtnLoad
            // 
            this.barBtnLoad.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnLoad.Caption = "加载数据";
            this.barBtnLoad.Glyph = global::ZentaNia.Properties.Resources.load;
            this.barBtnLoad.GlyphDisabled = global::ZentaNia.Properties.Resources.loadDisable;
            this.barBtnLoad.Id = 78;
            this.barBtnLoad.Name = "barBtnLoad";
            this.barBtnLoad.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnLoad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnLoad_ItemClick);
            // 
            // barBtnReport
            // 
            this.barBtnReport.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnReport.Caption = "生成报告";
            this.barBtnReport.Glyph = global::ZentaNia.Properties.Resources.test;
            this.barBtnReport.GlyphDisabled = global::ZentaNia.Properties.Resources.testDisable;
            this.barBtnReport.Id = 79;
            this.barBtnReport.Name = "barBtnReport";
            this.barBtnReport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnReport_ItemClick);
            // 
            // barBtnPrint
            // 
            this.barBtnPrint.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnPrint.Caption = "打印报告";
            this.barBtnPrint.Glyph = global::ZentaNia.Properties.Resources.print;
            this.barBtnPrint.GlyphDisabled = global::ZentaNia.Properties.Resources.printDisable;
            this.barBtnPrint.Id = 84;
            this.barBtnPrint.Name = "barBtnPrint";
            this.barBtnPrint.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnPrint_ItemClick);
            // 
            // barLargeButtonItem6
            // 
            this.barLargeButtonItem6.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barLargeButtonItem6.CloseSubMenuOnClick = false;
            this.barLargeButtonItem6.DropDownEnabled = false;
            this.barLargeButtonItem6.Enabled = false;
            this.barLargeButtonItem6.Id = 85;
            this.barLargeButtonItem6.Name = "barLargeButtonItem6";
            // 
            // barBtnUpgrade
            // 
            this.barBtnUpgrade.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnUpgrade.Caption = "软件升级";
            this.barBtnUpgrade.Glyph = global::ZentaNia.Properties.Resources.upgrade;
            this.barBtnUpgrade.GlyphDisabled = global::ZentaNia.Properties.Resources.upgradeDisable;
            this.barBtnUpgrade.Id = 86;
            this.barBtnUpgrade.Name = "barBtnUpgrade";
            this.barBtnUpgrade.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnUpgrade.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnUpgrade_ItemClick);
            // 
            // barBtnDummy
            // 
            this.barBtnDummy.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnDummy.CloseSubMenuOnClick = false;
            this.barBtnDummy.DropDownEnabled = false;
            this.barBtnDummy.Enabled = false;
            this.barBtnDummy.Id = 56;
            this.barBtnDummy.Name = "barBtnDummy";
            this.barBtnDummy.Size = new System.Drawing.Size(BAR_BTN_DUMMY_DEF_WIDTH, 0);
            // 
            // barLargeButtonItem1
            // 
            this.barLargeButtonItem1.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barLargeButtonItem1.Caption = "开 始";
            this.barLargeButtonItem1.Enabled = false;
            this.barLargeButtonItem1.Glyph = global::ZentaNia.Properties.Resources.start;
            this.barLargeButtonItem1.Id = 57;
            this.barLargeButtonItem1.Name = "barLargeButtonItem1";
            this.barLargeButtonItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barBtnScan
            // 
            this.barBtnScan.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnScan.Caption = "扫 描";
            this.barBtnScan.Glyph = global::ZentaNia.Properties.Resources.scan;
            this.barBtnScan.GlyphDisabled = global::ZentaNia.Properties.Resources.scanDisable;
            this.barBtnScan.Id = 67;
            this.barBtnScan.Name = "barBtnScan";
            this.barBtnScan.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnScan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnScan_ItemClick);
            // 
            // barLargeButtonItem4
            // 
            this.barLargeButtonItem4.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barLargeButtonItem4.CloseSubMenuOnClick = false;
            this.barLargeButtonItem4.DropDownEnabled = false;
            this.barLargeButtonItem4.Enabled = false;
            this.barLargeButtonItem4.Id = 68;
            this.barLargeButtonItem4.Name = "barLargeButtonItem4";
            // 
            // barBtnStart
            // 
            this.barBtnStart.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnStart.Caption = "开 始";
            this.barBtnStart.Enabled = false;
            this.barBtnStart.Glyph = global::ZentaNia.Properties.Resources.start;
            this.barBtnStart.GlyphDisabled = global::ZentaNia.Properties.Resources.startDisable;
            this.barBtnStart.Id = 57;
            this.barBtnStart.Name = "barBtnStart";
            this.barBtnStart.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnStart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barOptStart_ItemClick);
            // 
            // barBtnPause
            // 
            this.barBtnPause.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnPause.Caption = "暂 停";
            this.barBtnPause.Enabled = false;
            this.barBtnPause.Glyph = global::ZentaNia.Properties.Resources.pause;
            this.barBtnPause.GlyphDisabled = global::ZentaNia.Properties.Resources.pauseDisable;
            this.barBtnPause.Id = 58;
            this.barBtnPause.Name = "barBtnPause";
            this.barBtnPause.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnPause.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barOptPause_ItemClick);
            // 
            // barBtnStop
            // 
            this.barBtnStop.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnStop.Caption = "停 止";
            this.barBtnStop.Enabled = false;
            this.barBtnStop.Glyph = global::ZentaNia.Properties.Resources.stop;
            this.barBtnStop.GlyphDisabled = global::ZentaNia.Properties.Resources.stopDisable;
            this.barBtnStop.Id = 59;
            this.barBtnStop.Name = "barBtnStop";
            this.barBtnStop.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnStop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barOptStop_ItemClick);
            // 
            // barTop
            // 
            this.barTop.BarName = "Main menu";
            this.barTop.DockCol = 0;
            this.barTop.DockRow = 0;
            this.barTop.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTop.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barTopFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTopCfg),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTopOpt),
            new DevExpress.XtraBars.LinkPersistInfo(this.barTopHelp)});
            this.barTop.OptionsBar.AllowQuickCustomization = false;
            this.barTop.OptionsBar.DrawDragBorder = false;
            this.barTop.OptionsBar.MultiLine = true;
            this.barTop.OptionsBar.UseWholeRow = true;
            this.barTop.Text = "Main menu";
            // 
            // barTopFile
            // 
            this.barTopFile.AllowRightClickInMenu = false;
            this.barTopFile.AllowSerializeChildren = DevExpress.Utils.DefaultBoolean.False;
            this.barTopFile.AutoFillEditorWidth = false;
            this.barTopFile.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barTopFile.Caption = "文件(&F)";
            this.barTopFile.Id = 3;
            this.barTopFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barFileLog)});
            this.barTopFile.Name = "barTopFile";
            // 
            // barFileLog
            // 
            this.barFileLog.Caption = "运行日志";
            this.barFileLog.Id = 43;
            this.barFileLog.Name = "barFileLog";
            this.barFileLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barFileLog_ItemClick);
            // 
            // barTopCfg
            // 
            this.barTopCfg.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barTopCfg.Caption = "配置(&C)";
            this.barTopCfg.Id = 6;
            this.barTopCfg.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barCfgPrj),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCfgDev),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCfgParam),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCfgTemplete)});
            this.barTopCfg.Name = "barTopCfg";
            // 
            // barCfgPrj
            // 
            this.barCfgPrj.Caption = "项目管理";
            this.barCfgPrj.Id = 28;
            this.barCfgPrj.Name = "barCfgPrj";
            this.barCfgPrj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCfgPrj_ItemClick);
            // 
            // barCfgDev
            // 
            this.barCfgDev.Caption = "设备配置";
            this.barCfgDev.Id = 7;
            this.barCfgDev.Name = "barCfgDev";
            this.barCfgDev.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCfgDev_ItemClick);
            // 
            // barCfgParam
            // 
            this.barCfgParam.Caption = "参数配置";
            this.barCfgParam.Id = 8;
            this.barCfgParam.Name = "barCfgParam";
            this.barCfgParam.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCfgParam_ItemClick);
            // 
            // barCfgTemplete
            // 
            this.barCfgTemplete.Caption = "模板配置";
            this.barCfgTemplete.Id = 76;
            this.barCfgTemplete.Name = "barCfgTemplete";
            this.barCfgTemplete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnTemplate_ItemClick);
            // 
            // barTopOpt
            // 
            this.barTopOpt.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barTopOpt.Caption = "操作(&O)";
            this.barTopOpt.Id = 9;
            this.barTopOpt.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barOptTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barOptExit)});
            this.barTopOpt.Name = "barTopOpt";
            // 
            // barOptTest
            // 
            this.barOptTest.Caption = "出厂检测";
            this.barOptTest.Enabled = false;
            this.barOptTest.Id = 48;
            this.barOptTest.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barOptStart),
            new DevExpress.XtraBars.LinkPersistInfo(this.barOptPause),
            new DevExpress.XtraBars.LinkPersistInfo(this.barOptStop)});
            this.barOptTest.Name = "barOptTest";
            // 
            // barOptStart
            // 
            this.barOptStart.Caption = "开始";
            this.barOptStart.Id = 49;
            this.barOptStart.Name = "barOptStart";
            this.barOptStart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barOptStart_ItemClick);
            // 
            // barOptPause
            // 
            this.barOptPause.Caption = "暂停";
            this.barOptPause.Id = 50;
            this.barOptPause.Name = "barOptPause";
            this.barOptPause.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barOptPause_ItemClick);
            // 
            // barOptStop
            // 
            this.barOptStop.Caption = "停止";
            this.barOptStop.Id = 51;
            this.barOptStop.Name = "barOptStop";
            this.barOptStop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barOptStop_ItemClick);
            // 
            // barOptExit
            // 
            this.barOptExit.Caption = "退出程序";
            this.barOptExit.Id = 29;
            this.barOptExit.Name = "barOptExit";
            this.barOptExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barOptExit_ItemClick);
            // 
            // barTopHelp
            // 
            this.barTopHelp.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barTopHelp.Caption = "帮助(&H)";
            this.barTopHelp.Id = 11;
            this.barTopHelp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barHelpAbout),
            new DevExpress.XtraBars.LinkPersistInfo(this.barHelpReg),
            new DevExpress.XtraBars.LinkPersistInfo(this.barHelpUpgrade),
            new DevExpress.XtraBars.LinkPersistInfo(this.barHelpRecord)});
            this.barTopHelp.Name = "barTopHelp";
            // 
            // barHelpAbout
            // 
            this.barHelpAbout.Caption = "关于";
            this.barHelpAbout.Id = 12;
            this.barHelpAbout.Name = "barHelpAbout";
            this.barHelpAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barHelpAbout_ItemClick);
            // 
            // barHelpReg
            // 
            this.barHelpReg.Caption = "注册";
            this.barHelpReg.Id = 31;
            this.barHelpReg.Name = "barHelpReg";
            this.barHelpReg.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barHelpReg_ItemClick);
            // 
            // barHelpUpgrade
            // 
            this.barHelpUpgrade.Caption = "检查版本";
            this.barHelpUpgrade.Id = 71;
            this.barHelpUpgrade.Name = "barHelpUpgrade";
            this.barHelpUpgrade.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barHelpUpgrade_ItemClick);
            // 
            // barHelpRecord
            // 
            this.barHelpRecord.Caption = "更新记录";
            this.barHelpRecord.Id = 72;
            this.barHelpRecord.Name = "barHelpRecord";
            this.barHelpRecord.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barHelpRecord_ItemClick);
            // 
            // barStatus
            // 
            this.barStatus.BarName = "Status bar";
            this.barStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barStatus.DockCol = 0;
            this.barStatus.DockRow = 0;
            this.barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStatusPrj),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStatusTime),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStatusPres),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStatusCurrent),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStatusHart),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem7)});
            this.barStatus.OptionsBar.AllowQuickCustomization = false;
            this.barStatus.OptionsBar.DrawDragBorder = false;
            this.barStatus.OptionsBar.UseWholeRow = true;
            this.barStatus.Text = "Status bar";
            // 
            // barStatusPrj
            // 
            this.barStatusPrj.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.barStatusPrj.Border = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.barStatusPrj.Caption = "项目: ";
            this.barStatusPrj.Id = 61;
            this.barStatusPrj.Name = "barStatusPrj";
            this.barStatusPrj.Size = new System.Drawing.Size(150, 0);
            this.barStatusPrj.TextAlignment = System.Drawing.StringAlignment.Near;
            this.barStatusPrj.Width = 150;
            // 
            // barStatusTime
            // 
            this.barStatusTime.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.barStatusTime.Border = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.barStatusTime.Caption = "用时: ";
            this.barStatusTime.Id = 32;
            this.barStatusTime.Name = "barStatusTime";
            this.barStatusTime.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            this.barStatusTime.Size = new System.Drawing.Size(150, 0);
            this.barStatusTime.TextAlignment = System.Drawing.StringAlignment.Near;
            this.barStatusTime.Width = 150;
            // 
            // barStatusPres
            // 
            this.barStatusPres.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.barStatusPres.Border = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.barStatusPres.Caption = "CPC:";
            this.barStatusPres.Id = 33;
            this.barStatusPres.Name = "barStatusPres";
            this.barStatusPres.Size = new System.Drawing.Size(150, 0);
            this.barStatusPres.TextAlignment = System.Drawing.StringAlignment.Near;
            this.barStatusPres.Width = 150;
            // 
            // barStatusCurrent
            // 
            this.barStatusCurrent.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.barStatusCurrent.Border = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.barStatusCurrent.Caption = "万用表:";
            this.barStatusCurrent.Id = 35;
            this.barStatusCurrent.Name = "barStatusCurrent";
            this.barStatusCurrent.Size = new System.Drawing.Size(150, 0);
            this.barStatusCurrent.TextAlignment = System.Drawing.StringAlignment.Near;
            this.barStatusCurrent.Width = 150;
            // 
            // barStatusHart
            // 
            this.barStatusHart.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.barStatusHart.Border = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.barStatusHart.Id = 65;
            this.barStatusHart.Name = "barStatusHart";
            this.barStatusHart.Size = new System.Drawing.Size(150, 0);
            this.barStatusHart.TextAlignment = System.Drawing.StringAlignment.Near;
            this.barStatusHart.Width = 150;
            // 
            // barStaticItem7
            // 
            this.barStaticItem7.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.barStaticItem7.Border = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.barStaticItem7.Caption = "技术支持：13900001234（李工）";
            this.barStaticItem7.Id = 81;
            this.barStaticItem7.Name = "barStaticItem7";
            this.barStaticItem7.Size = new System.Drawing.Size(300, 0);
            this.barStaticItem7.TextAlignment = System.Drawing.StringAlignment.Near;
            this.barStaticItem7.Width = 300;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1384, 91);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 730);
            this.barDockControlBottom.Size = new System.Drawing.Size(1384, 31);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 91);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 639);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1384, 91);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 639);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.ActAsDropDown = true;
            this.barButtonItem1.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem1.Caption = "文件(F)";
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barBtnPrj
            // 
            this.barBtnPrj.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barBtnPrj.Caption = "项目管理";
            this.barBtnPrj.Id = 1;
            this.barBtnPrj.Name = "barBtnPrj";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "配置(C)";
            this.barSubItem1.Id = 2;
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barListItem1
            // 
            this.barListItem1.Caption = "barListItem1";
            this.barListItem1.Id = 19;
            this.barListItem1.Name = "barListItem1";
            // 
            // barLinkContainerItem1
            // 
            this.barLinkContainerItem1.Caption = "barLinkContainerItem1";
            this.barLinkContainerItem1.Id = 20;
            this.barLinkContainerItem1.Name = "barLinkContainerItem1";
            // 
            // barToolbarsListItem1
            // 
            this.barToolbarsListItem1.Caption = "barToolbarsListItem1";
            this.barToolbarsListItem1.Id = 21;
            this.barToolbarsListItem1.Name = "barToolbarsListItem1";
            // 
            // skinBarSubItem1
            // 
            this.skinBarSubItem1.Caption = "skinBarSubItem1";
            this.skinBarSubItem1.Id = 22;
            this.skinBarSubItem1.Name = "skinBarSubItem1";
            // 
            // barButtonItem8
            // 
            this.barButtonItem8.Caption = "barButtonItem8";
            this.barButtonItem8.Id = 23;
            this.barButtonItem8.Name = "barButtonItem8";
            // 
            // barFilePrj
            // 
            this.barFilePrj.Caption = "项目管理";
            this.barFilePrj.Id = 27;
            this.barFilePrj.Name = "barFilePrj";
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem1.Id = 38;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Caption = "barStaticItem2";
            this.barStaticItem2.Id = 39;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem3
            // 
            this.barStaticItem3.Caption = "barStaticItem3";
            this.barStaticItem3.Id = 40;
            this.barStaticItem3.Name = "barStaticItem3";
            this.barStaticItem3.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem4
            // 
            this.barStaticItem4.Caption = "barStaticItem4";
            this.barStaticItem4.Id = 41;
            this.barStaticItem4.Name = "barStaticItem4";
            this.barStaticItem4.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem5
            // 
            this.barStaticItem5.Caption = "barStaticItem5";
            this.barStaticItem5.Id = 42;
            this.barStaticItem5.Name = "barStaticItem5";
            this.barStaticItem5.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barBtnOption
            // 
            this.barBtnOption.Id = 63;
            this.barBtnOption.Name = "barBtnOption";
            // 
            // barBtnCurve
            // 
            this.barBtnCurve.Id = 74;
            this.barBtnCurve.Name = "barBtnCurve";
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barButtonItem2.Caption = "56575";
            this.barButtonItem2.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem2.Glyph")));
            this.barButtonItem2.Id = 69;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barStaticItem6
            // 
            this.barStaticItem6.Caption = "检查版本";
            this.barStaticItem6.Id = 70;
            this.barStaticItem6.Name = "barStaticItem6";
            this.barStaticItem6.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // testDataList
            // 
            this.testDataList.AllowUserToAddRows = false;
            this.testDataList.AllowUserToResizeRows = false;
            this.testDataList.BackgroundColor = System.Drawing.Color.White;
            this.testDataList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.testDataList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.testDataList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.select,
            this.devCh,
            this.status,
            this.boardSN,
            this.sensorSN,
            this.result,
            this.maxErr,
            this.maxDiff,
            this.P1,
            this.P2,
            this.P3,
            this.P4,
            this.P5,
            this.A1,
            this.A2,
            this.A3,
            this.A4,
            this.A5,
            this.U_A1,
            this.U_A2,
            this.U_A3,
            this.U_A4,
            this.U_A5,
            this.D_A5,
            this.D_A4,
            this.D_A3,
            this.D_A2,
            this.D_A1,
            this.err1,
            this.err2,
            this.err3,
            this.err4,
            this.err5,
            this.diff1,
            this.diff2,
            this.diff3,
            this.diff4,
            this.diff5,
            this.report});
            this.testDataList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.testDataList.GridColor = System.Drawing.SystemColors.ActiveCaption;
            this.testDataList.Location = new System.Drawing.Point(0, 0);
            this.testDataList.MultiSelect = false;
            this.testDataList.Name = "testDataList";
            this.testDataList.RowHeadersVisible = false;
            this.testDataList.RowTemplate.Height = 23;
            this.testDataList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.testDataList.Size = new System.Drawing.Size(1384, 320);
            this.testDataList.TabIndex = 14;
            this.testDataList.TabStop = false;
            this.testDataList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.testData_CellClick);
            this.testDataList.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.testData_CellFormatting);
            // 
            // select
            // 
            this.select.DataPropertyName = "select";
            this.select.FalseValue = "false";
            this.select.HeaderText = "选择";
            this.select.Name = "select";
            this.select.ReadOnly = true;
            this.select.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.select.TrueValue = "true";
            this.select.Width = 40;
            // 
            // devCh
            // 
            this.devCh.DataPropertyName = "devCh";
            this.devCh.HeaderText = "通道";
            this.devCh.Name = "devCh";
            this.devCh.ReadOnly = true;
            this.devCh.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.devCh.Width = 60;
            // 
            // status
            // 
            this.status.DataPropertyName = "status";
            this.status.HeaderText = "状态";
            this.status.Name = "status";
            this.status.ReadOnly = true;
            this.status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.status.Width = 40;
            // 
            // boardSN
            // 
            this.boardSN.DataPropertyName = "boardSN";
            this.boardSN.HeaderText = "主板编号";
            this.boardSN.Name = "boardSN";
            this.boardSN.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.boardSN.Width = 120;
            // 
            // sensorSN
            // 
            this.sensorSN.DataPropertyName = "sensorSN";
            this.sensorSN.HeaderText = "传感器编号";
            this.sensorSN.Name = "sensorSN";
            this.sensorSN.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.sensorSN.Width = 120;
            // 
            // result
            // 
            this.result.DataPropertyName = "result";
            this.result.HeaderText = "检测结果";
            this.result.Name = "result";
            this.result.ReadOnly = true;
            this.result.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.result.Width = 70;
            // 
            // maxErr
            // 
            this.maxErr.DataPropertyName = "maxErr";
            this.maxErr.HeaderText = "最大误差";
            this.maxErr.Name = "maxErr";
            this.maxErr.ReadOnly = true;
            this.maxErr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.maxErr.Width = 70;
            // 
            // maxDiff
            // 
            this.maxDiff.DataPropertyName = "maxDiff";
            this.maxDiff.HeaderText = "最大回差";
            this.maxDiff.Name = "maxDiff";
            this.maxDiff.ReadOnly = true;
            this.maxDiff.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.maxDiff.Width = 70;
            // 
            // P1
            // 
            this.P1.DataPropertyName = "P1";
            this.P1.HeaderText = "检测值1";
            this.P1.Name = "P1";
            this.P1.ReadOnly = true;
            this.P1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.P1.Width = 70;
            // 
            // P2
            // 
            this.P2.DataPropertyName = "P2";
            this.P2.HeaderText = "检测值2";
            this.P2.Name = "P2";
            this.P2.ReadOnly = true;
            this.P2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.P2.Width = 70;
            // 
            // P3
            // 
            this.P3.DataPropertyName = "P3";
            this.P3.HeaderText = "检测值3";
            this.P3.Name = "P3";
            this.P3.ReadOnly = true;
            this.P3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.P3.Width = 70;
            // 
            // P4
            // 
            this.P4.DataPropertyName = "P4";
            this.P4.HeaderText = "检测值4";
            this.P4.Name = "P4";
            this.P4.ReadOnly = true;
            this.P4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.P4.Width = 70;
            // 
            // P5
            // 
            this.P5.DataPropertyName = "P5";
            this.P5.HeaderText = "检测值5";
            this.P5.Name = "P5";
            this.P5.ReadOnly = true;
            this.P5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.P5.Width = 70;
            // 
            // A1
            // 
            this.A1.DataPropertyName = "A1";
            this.A1.HeaderText = "理论电流1";
            this.A1.Name = "A1";
            this.A1.ReadOnly = true;
            this.A1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.A1.Width = 70;
            // 
            // A2
            // 
            this.A2.DataPropertyName = "A2";
            this.A2.HeaderText = "理论电流2";
            this.A2.Name = "A2";
            this.A2.ReadOnly = true;
            this.A2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.A2.Width = 70;
            // 
            // A3
            // 
            this.A3.DataPropertyName = "A3";
            this.A3.HeaderText = "理论电流3";
            this.A3.Name = "A3";
            this.A3.ReadOnly = true;
            this.A3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.A3.Width = 70;
            // 
            // A4
            // 
            this.A4.DataPropertyName = "A4";
            this.A4.HeaderText = "理论电流4";
            this.A4.Name = "A4";
            this.A4.ReadOnly = true;
            this.A4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.A4.Width = 70;
            // 
            // A5
            // 
            this.A5.DataPropertyName = "A5";
            this.A5.HeaderText = "理论电流5";
            this.A5.Name = "A5";
            this.A5.ReadOnly = true;
            this.A5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.A5.Width = 70;
            // 
            // U_A1
            // 
            this.U_A1.DataPropertyName = "U_A1";
            this.U_A1.HeaderText = "上行程-A1";
            this.U_A1.Name = "U_A1";
            this.U_A1.ReadOnly = true;
            this.U_A1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.U_A1.Width = 70;
            // 
            // U_A2
            // 
            this.U_A2.DataPropertyName = "U_A2";
            this.U_A2.HeaderText = "上行程-A2";
            this.U_A2.Name = "U_A2";
            this.U_A2.ReadOnly = true;
            this.U_A2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.U_A2.Width = 70;
            // 
            // U_A3
            // 
            this.U_A3.DataPropertyName = "U_A3";
            this.U_A3.HeaderText = "上行程-A3";
            this.U_A3.Name = "U_A3";
            this.U_A3.ReadOnly = true;
            this.U_A3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.U_A3.Width = 70;
            // 
            // U_A4
            // 
            this.U_A4.DataPropertyName = "U_A4";
            this.U_A4.HeaderText = "上行程-A4";
            this.U_A4.Name = "U_A4";
            this.U_A4.ReadOnly = true;
            this.U_A4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.U_A4.Width = 70;
            // 
            // U_A5
            // 
            this.U_A5.DataPropertyName = "U_A5";
            this.U_A5.HeaderText = "上行程-A5";
            this.U_A5.Name = "U_A5";
            this.U_A5.ReadOnly = true;
            this.U_A5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.U_A5.Width = 70;
            // 
            // D_A5
            // 
            this.D_A5.DataPropertyName = "D_A5";
            this.D_A5.HeaderText = "下行程-A5";
            this.D_A5.Name = "D_A5";
            this.D_A5.ReadOnly = true;
            this.D_A5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.D_A5.Width = 70;
            // 
            // D_A4
            // 
            this.D_A4.DataPropertyName = "D_A4";
            this.D_A4.HeaderText = "下行程-A4";
            this.D_A4.Name = "D_A4";
            this.D_A4.ReadOnly = true;
            this.D_A4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.D_A4.Width = 70;
            // 
            // D_A3
            // 
            this.D_A3.DataPropertyName = "D_A3";
            this.D_A3.HeaderText = "下行程-A3";
            this.D_A3.Name = "D_A3";
            this.D_A3.ReadOnly = true;
            this.D_A3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.D_A3.Width = 70;
            // 
            // D_A2
            // 
            this.D_A2.DataPropertyName = "D_A2";
            this.D_A2.HeaderText = "下行程-A2";
            this.D_A2.Name = "D_A2";
            this.D_A2.ReadOnly = true;
            this.D_A2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.D_A2.Width = 70;
            // 
            // D_A1
            // 
            this.D_A1.DataPropertyName = "D_A1";
            this.D_A1.HeaderText = "下行程-A1";
            this.D_A1.Name = "D_A1";
            this.D_A1.ReadOnly = true;
            this.D_A1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.D_A1.Width = 70;
            // 
            // err1
            // 
            this.err1.DataPropertyName = "err1";
            this.err1.HeaderText = "基本误差1";
            this.err1.Name = "err1";
            this.err1.ReadOnly = true;
            this.err1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.err1.Width = 70;
            // 
            // err2
            // 
            this.err2.DataPropertyName = "err2";
            this.err2.HeaderText = "基本误差2";
            this.err2.Name = "err2";
            this.err2.ReadOnly = true;
            this.err2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.err2.Width = 70;
            // 
            // err3
            // 
            this.err3.DataPropertyName = "err3";
            this.err3.HeaderText = "基本误差3";
            this.err3.Name = "err3";
            this.err3.ReadOnly = true;
            this.err3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.err3.Width = 70;
            // 
            // err4
            // 
            this.err4.DataPropertyName = "err4";
            this.err4.HeaderText = "基本误差4";
            this.err4.Name = "err4";
            this.err4.ReadOnly = true;
            this.err4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.err4.Width = 70;
            // 
            // err5
            // 
            this.err5.DataPropertyName = "err5";
            this.err5.HeaderText = "基本误差5";
            this.err5.Name = "err5";
            this.err5.ReadOnly = true;
            this.err5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.err5.Width = 70;
            // 
            // diff1
            // 
            this.diff1.DataPropertyName = "diff1";
            this.diff1.HeaderText = "基本回差1";
            this.diff1.Name = "diff1";
            this.diff1.ReadOnly = true;
            this.diff1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.diff1.Width = 70;
            // 
            // diff2
            // 
            this.diff2.DataPropertyName = "diff2";
            this.diff2.HeaderText = "基本回差2";
            this.diff2.Name = "diff2";
            this.diff2.ReadOnly = true;
            this.diff2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.diff2.Width = 70;
            // 
            // diff3
            // 
            this.diff3.DataPropertyName = "diff3";
            this.diff3.HeaderText = "基本回差3";
            this.diff3.Name = "diff3";
            this.diff3.ReadOnly = true;
            this.diff3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.diff3.Width = 70;
            // 
            // diff4
            // 
            this.diff4.DataPropertyName = "diff4";
            this.diff4.HeaderText = "基本回差4";
            this.diff4.Name = "diff4";
            this.diff4.ReadOnly = true;
            this.diff4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.diff4.Width = 70;
            // 
            // diff5
            // 
            this.diff5.DataPropertyName = "diff5";
            this.diff5.HeaderText = "基本回差5";
            this.diff5.Name = "diff5";
            this.diff5.ReadOnly = true;
            this.diff5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.diff5.Width = 70;
            // 
            // report
            // 
            this.report.DataPropertyName = "report";
            this.report.HeaderText = "出厂报告";
            this.report.Name = "report";
            this.report.ReadOnly = true;
            this.report.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.report.Width = 120;
            // 
            // spliCtrl
            // 
            this.spliCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.spliCtrl.Horizontal = false;
            this.spliCtrl.Location = new System.Drawing.Point(0, 91);
            this.spliCtrl.Name = "spliCtrl";
            // 
            // spliCtrl.Panel1
            // 
            this.spliCtrl.Panel1.Controls.Add(this.testDataList);
            this.spliCtrl.Panel1.MinSize = 100;
            this.spliCtrl.Panel1.Text = "Panel1";
            // 
            // spliCtrl.Panel2
            // 
            this.spliCtrl.Panel2.Controls.Add(this.log);
            this.spliCtrl.Panel2.Controls.Add(this.btnSubWindiwClose);
            this.spliCtrl.Panel2.Controls.Add(this.logTitle);
            this.spliCtrl.Panel2.Text = "Panel2";
            this.spliCtrl.Size = new System.Drawing.Size(1384, 639);
            this.spliCtrl.SplitterPosition = 320;
            this.spliCtrl.TabIndex = 19;
            // 
            // log
            // 
            this.log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.log.Location = new System.Drawing.Point(0, 22);
            this.log.MaxLength = 10240;
            this.log.Name = "log";
            this.log.Size = new System.Drawing.Size(1384, 292);
            this.log.TabIndex = 17;
            this.log.Text = "";
            // 
            // btnSubWindiwClose
            // 
            this.btnSubWindiwClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSubWindiwClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSubWindiwClose.Image = global::ZentaNia.Properties.Resources.close;
            this.btnSubWindiwClose.Location = new System.Drawing.Point(1359, 0);
            this.btnSubWindiwClose.Name = "btnSubWindiwClose";
            this.btnSubWindiwClose.Size = new System.Drawing.Size(25, 22);
            this.btnSubWindiwClose.TabIndex = 12;
            this.btnSubWindiwClose.TabStop = false;
            this.btnSubWindiwClose.Click += new System.EventHandler(this.btnSubWindiwClose_Click);
            // 
            // logTitle
            // 
            this.logTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.logTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.logTitle.Location = new System.Drawing.Point(0, 0);
            this.logTitle.Name = "logTitle";
            this.logTitle.Size = new System.Drawing.Size(1384, 22);
            this.logTitle.TabIndex = 11;
            this.logTitle.Text = "运行日志   ";
            this.logTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // barLargeButtonItem2
            // 
            this.barLargeButtonItem2.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barLargeButtonItem2.Caption = "运行日志";
            this.barLargeButtonItem2.Glyph = global::ZentaNia.Properties.Resources.log;
            this.barLargeButtonItem2.Id = 60;
            this.barLargeButtonItem2.Name = "barLargeButtonItem2";
            this.barLargeButtonItem2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // workTimer
            // 
            this.workTimer.Interval = 30000;
            this.workTimer.Tick += new System.EventHandler(this.workTimer_Tick);
            // 
            // barLargeButtonItem3
            // 
            this.barLargeButtonItem3.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.barLargeButtonItem3.Caption = "开 始";
            this.barLargeButtonItem3.Enabled = false;
            this.barLargeButtonItem3.Glyph = global::ZentaNia.Properties.Resources.start;
            this.barLargeButtonItem3.Id = 57;
            this.barLargeButtonItem3.Name = "barLargeButtonItem3";
            this.barLargeButtonItem3.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // verTimer
            // 
            this.verTimer.Enabled = true;
            this.verTimer.Interval = 20000;
            this.verTimer.Tick += new System.EventHandler(this.verTimer_Tick);
            // 
            // ZentaNia
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1384, 761);
            this.Controls.Add(this.spliCtrl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "ZentaNia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ZentaNia_FormClosing);
            this.Resize += new System.EventHandler(this.ZentaNia_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.barMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testDataList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spliCtrl)).EndInit();
            this.spliCtrl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
