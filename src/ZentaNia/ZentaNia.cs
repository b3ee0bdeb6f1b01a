/*
 * Main window of a desktop test station: a toolbar-driven form with a grid of per-channel test
 * results above a lower split panel that hosts one embedded child form (device, parameter,
 * template or print) or a scrolling log. The constructor builds the result table, creates the
 * child forms inside the lower panel, asks for a project and loads that project's data into the
 * parameter, template and print forms. Background work reports back through the BeginInvoke
 * helpers for the grid, status bar, title, error tip and log, so those controls are only touched
 * on the UI thread. The grid's DataTable is shared with the template form, and mWorkInfo.curState
 * together with mTaskEnd carry the run state between the window and the task code. Every panel
 * switch follows the same order: hideSubWindows, then showSubWindow with the target height, then
 * Show on the chosen child form.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;

using System.Threading;
using System.IO;
using System.Drawing;

using System.Data;
using DevExpress.XtraEditors;

using Common = FenvoVel.Common;
using Profile = FenvoVel.Profile;

namespace ZentaNia
{
    public partial class ZentaNia : DevExpress.XtraEditors.XtraForm, IMessageFilter
    {
        /// <summary>
        /// Reference window width for the toolbar spacer: at this width the spacer keeps its
        /// default width, and each pixel more or less of window width is added to or taken from it
        /// in ZentaNia_Resize.
        /// </summary>
        private const int WINDOW_WIDTH_DEF = 1400;
        /// <summary>
        /// Spacer button width when the window is exactly WINDOW_WIDTH_DEF wide.
        /// </summary>
        private const int BAR_BTN_DUMMY_DEF_WIDTH = 200;

        private int mUsedSeconds;
        /// <summary>
        /// Height of the currently shown lower panel, including the 5-pixel margin added by
        /// showSubWindow; the resize handler reuses it to keep the panel the same height when the
        /// window size changes.
        /// </summary>
        private int mSubWindowHeight;
        /// <summary>
        /// Lower panel height used when the log is shown; it starts at 220 and is updated by
        /// hideSubWindows from the panel's actual height, so a log panel the user has dragged
        /// larger or smaller reopens at that size.
        /// </summary>
        private int mLogWindowHeight;

        private Project mObjProject;
        private Device mObjDevice;
        private Parameter mObjParam;
        private Template mObjTemplate;
        private Print mObjPrint;
       
        /// <summary>
        /// Backing table for the testDataList grid; the same instance is passed to the Template
        /// form, so rows written here are the rows that form works with when building reports.
        /// </summary>
        private DataTable mTestDataTable;

        /// <summary>
        /// Machine identifier made by joining the CPU serial and the disk serial returned by
        /// FenvoVel.Common.
        /// </summary>
        string deviceCode;

        /// <summary>
        /// Last-write time of the running assembly, formatted with the full date/time pattern in
        /// the constructor.
        /// </summary>
        private string mBuildTime;
        private byte mLastDevIdx;

        #region 全局变量与常量定义

        /// <summary>
        /// Work states stored in mWorkInfo.curState; ChangeControlsStatus receives this value, and
        /// UpdateErrTip changes the log panel only when the state equals WORK_STATUS_PAUSE.
        /// </summary>
        const int WORK_STATUS_STOP = 0;
        const int WORK_STATUS_START = 1;
        const int WORK_STATUS_PAUSE = 2;
        const int WORK_STATUS_SCAN = 3;
        const int WORK_STATUS_SCANED = 4;

        const int TASK_STEP_SET = 0;
        const int TASK_STEP_WAIT = 1;
        const int TASK_STEP_DO = 2;
        const int TASK_STEP_CHECK = 3;

        #endregion

        /// <summary>
        /// Shared run information; its curState field holds one of the WORK_STATUS_ values.
        /// </summary>
        private WorkInfo mWorkInfo;

        /// <summary>
        /// Set to true when the user confirms closing or when Application_Exit(bool) runs.
        /// </summary>
        private bool mTaskEnd;
        private bool mTaskError;

        const string TITLE_NAME = "变送器出厂测试系统（自动生成出厂报告，联系人：李工  10000000000）  ";

        #region 程序版本信息

        const int SW_VER_CODE = 4;
        const string SW_VER_NAME = "V1.0.4";
        /// <summary>
        /// Section and key names for version entries in the INI file; the constructor reads the
        /// APP_VERNAME_KEY entry from mRunDir + mIniName_ to show the newer version name in the
        /// title.
        /// </summary>
        const string INI_VER_SECTION = "VERSION";
        const string APP_VERCODE_KEY = "AppVerCode";
        const string APP_VERNAME_KEY = "AppVerName";
        const string UPGRADE_VERCODE_KEY = "UpgradeVerCode";
        const string UPGRADE_VERNAME_KEY = "UpgradeVerName";

        #endregion

        private DevExpress.XtraBars.BarManager barMain;
        private DevExpress.XtraBars.Bar barTools;
        private DevExpress.XtraBars.Bar barTop;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.Bar barStatus;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barBtnPrj;
        private DevExpress.XtraBars.BarSubItem barTopFile;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarSubItem barTopCfg;
        private DevExpress.XtraBars.BarButtonItem barCfgDev;
        private DevExpress.XtraBars.BarButtonItem barCfgParam;
        private DevExpress.XtraBars.BarSubItem barTopOpt;
        private DevExpress.XtraBars.BarSubItem barTopHelp;
        private DevExpress.XtraBars.BarButtonItem barHelpAbout;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnProject;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnDevice;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnParam;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnTemplate;
        private DevExpress.XtraBars.BarListItem barListItem1;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem1;
        private DevExpress.XtraBars.BarToolbarsListItem barToolbarsListItem1;
        private DevExpress.XtraBars.SkinBarSubItem skinBarSubItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnSave;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem9;
        private DevExpress.XtraBars.BarButtonItem barCfgPrj;
        private DevExpress.XtraBars.BarButtonItem barOptExit;
        private DevExpress.XtraBars.BarButtonItem barFilePrj;
        private DevExpress.XtraBars.BarButtonItem barHelpReg;
        private DevExpress.XtraBars.BarStaticItem barStatusTime;
        private DevExpress.XtraBars.BarStaticItem barStatusPres;
        private DevExpress.XtraBars.BarStaticItem barStatusCurrent;
        private System.Windows.Forms.DataGridView testDataList;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarStaticItem barStaticItem3;
        private DevExpress.XtraBars.BarStaticItem barStaticItem4;
        private DevExpress.XtraBars.BarStaticItem barStaticItem5;
        private DevExpress.XtraBars.BarButtonItem barFileLog;
        private DevExpress.XtraBars.BarSubItem barOptTest;
        private DevExpress.XtraBars.BarButtonItem barOptStart;
        private DevExpress.XtraBars.BarButtonItem barOptPause;
        private DevExpress.XtraBars.BarButtonItem barOptStop;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnDummy;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnStart;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnPause;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnStop;
        private DevExpress.XtraEditors.SplitContainerControl spliCtrl;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnLog;
        private System.Windows.Forms.Label logTitle;
        private DevExpress.XtraEditors.SimpleButton btnSubWindiwClose;
        private DevExpress.XtraBars.BarStaticItem barStatusPrj;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnOption;
        private DevExpress.XtraBars.BarStaticItem barStatusHart;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnCurve;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem2;
        private System.Windows.Forms.RichTextBox log;
        private System.Windows.Forms.Timer workTimer;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnScan;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem1;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem3;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barHelpUpgrade;
        private DevExpress.XtraBars.BarStaticItem barStaticItem6;
        private DevExpress.XtraBars.BarButtonItem barHelpRecord;
        private System.Windows.Forms.Timer verTimer;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barCfgTemplete;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnLoad;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnReport;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem5;
        private DevExpress.XtraBars.BarStaticItem barStaticItem7;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnPrint;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItem6;
        private DevExpress.XtraBars.BarLargeButtonItem barBtnUpgrade;
        private System.Windows.Forms.DataGridViewCheckBoxColumn select;
        private System.Windows.Forms.DataGridViewTextBoxColumn devCh;
        private System.Windows.Forms.DataGridViewTextBoxColumn status;
        private System.Windows.Forms.DataGridViewTextBoxColumn boardSN;
        private System.Windows.Forms.DataGridViewTextBoxColumn sensorSN;
        private System.Windows.Forms.DataGridViewTextBoxColumn result;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxErr;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxDiff;
        private System.Windows.Forms.DataGridViewTextBoxColumn P1;
        private System.Windows.Forms.DataGridViewTextBoxColumn P2;
        private System.Windows.Forms.DataGridViewTextBoxColumn P3;
        private System.Windows.Forms.DataGridViewTextBoxColumn P4;
        private System.Windows.Forms.DataGridViewTextBoxColumn P5;
        private System.Windows.Forms.DataGridViewTextBoxColumn A1;
        private System.Windows.Forms.DataGridViewTextBoxColumn A2;
        private System.Windows.Forms.DataGridViewTextBoxColumn A3;
        private System.Windows.Forms.DataGridViewTextBoxColumn A4;
        private System.Windows.Forms.DataGridViewTextBoxColumn A5;
        private System.Windows.Forms.DataGridViewTextBoxColumn U_A1;
        private System.Windows.Forms.DataGridViewTextBoxColumn U_A2;
        private System.Windows.Forms.DataGridViewTextBoxColumn U_A3;
        private System.Windows.Forms.DataGridViewTextBoxColumn U_A4;
        private System.Windows.Forms.DataGridViewTextBoxColumn U_A5;
        private System.Windows.Forms.DataGridViewTextBoxColumn D_A5;
        private System.Windows.Forms.DataGridViewTextBoxColumn D_A4;
        private System.Windows.Forms.DataGridViewTextBoxColumn D_A3;
        private System.Windows.Forms.DataGridViewTextBoxColumn D_A2;
        private System.Windows.Forms.DataGridViewTextBoxColumn D_A1;
        private System.Windows.Forms.DataGridViewTextBoxColumn err1;
        private System.Windows.Forms.DataGridViewTextBoxColumn err2;
        private System.Windows.Forms.DataGridViewTextBoxColumn err3;
        private System.Windows.Forms.DataGridViewTextBoxColumn err4;
        private System.Windows.Forms.DataGridViewTextBoxColumn err5;
        private System.Windows.Forms.DataGridViewTextBoxColumn diff1;
        private System.Windows.Forms.DataGridViewTextBoxColumn diff2;
        private System.Windows.Forms.DataGridViewTextBoxColumn diff3;
        private System.Windows.Forms.DataGridViewTextBoxColumn diff4;
        private System.Windows.Forms.DataGridViewTextBoxColumn diff5;
        private System.Windows.Forms.DataGridViewTextBoxColumn report;

        /// <summary>
        /// Win32 Beep: frequency in hertz and duration in milliseconds.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "Beep")]
        static extern int Beep(int dwFreq, int dwDuration);

        //控制电脑不让睡眠的代码开始 ↓
        [DllImport("kernel32.dll")]
        static extern uint SetThreadExecutionState(ExecutionFlag flags);

        //控制电脑不让睡眠的代码结束 ↑

        protected override CreateParams CreateParams
        {
            // Builds on the base parameters and ORs in one extra extended-style bit, so every
            // style already set by the base class is kept.
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        /// <summary>
        /// Application-wide message filter registered in the constructor: it sees messages before
        /// they are dispatched to any control of this application.
        /// </summary>
        public bool PreFilterMessage(ref Message msg)
        {
            // Only this one message id is handled; when the window is minimized it is shown,
            // maximized and focused, and returning true consumes the message whether or not the
            // window was minimized. All other messages return false and continue to their normal
            // target.
            if (msg.Msg == 0xCBD0)
            {
                if (WindowState == FormWindowState.Minimized)
                {
                    Show();
                    WindowState = FormWindowState.Maximized;
                    Focus();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Constructor order matters: the grid must exist before its DoubleBuffered flag is set,
        /// the table must exist before it is bound and handed to Template, and the child forms must
        /// exist before the project dialog loads data into them.
        /// </summary>
        public ZentaNia()
        {
            // The wait dialog covers the slow startup work and is closed before OpenProjectForm,
            // whose project dialog is modal and needs to be usable.
            WaitDlg waitDlg = new WaitDlg("加载配置...");
            waitDlg.Wait_Start(waitDlg);

            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            InitializeComponent();
            Type dgvType = testDataList.GetType();
            // DataGridView.DoubleBuffered is protected, so it is set through reflection on the
            // NonPublic instance property to reduce flicker while rows are updated frequently.
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(testDataList, true, null);

            // Registers PreFilterMessage for this application's message loop.
            Application.AddMessageFilter(this);
            Text = TITLE_NAME + SW_VER_NAME;

            PreventSleep(false);

            // Format F gives the long date plus long time in the current culture.
            mBuildTime = String.Format("{0:F}", System.IO.File.GetLastWriteTime(GetType().Assembly.Location));
            Log_AppendLog("======软件启动======", true);
            // The three task initializers run after the log is started, so any startup messages
            // they write can reach it.
            TaskInit();
            TaskAmmeterInit();
            TaskCPCInit();

            deviceCode = FenvoVel.Common.GetCpuSN() + FenvoVel.Common.GetDiskSN();

            //---- 初始化表格控件 -----------------------

            mTestDataTable = new DataTable();
            // Column names here are the field names accepted by UpdateDataTable; only select is
            // Boolean, so UpdateDataTable parses its value while every other column takes the
            // string as given.
            mTestDataTable.Columns.Add("select", System.Type.GetType("System.Boolean"));
            mTestDataTable.Columns.Add("devCh", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("status", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("boardSN", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("sensorSN", System.Type.GetType("System.String"));

            mTestDataTable.Columns.Add("result", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("maxErr", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("maxDiff", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("P1", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("P2", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("P3", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("P4", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("P5", System.Type.GetType("System.String"));

            mTestDataTable.Columns.Add("A1", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("A2", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("A3", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("A4", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("A5", System.Type.GetType("System.String"));

            mTestDataTable.Columns.Add("U_A1", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("U_A2", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("U_A3", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("U_A4", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("U_A5", System.Type.GetType("System.String"));

            mTestDataTable.Columns.Add("D_A5", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("D_A4", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("D_A3", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("D_A2", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("D_A1", System.Type.GetType("System.String"));

            mTestDataTable.Columns.Add("err1", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("err2", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("err3", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("err4", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("err5", System.Type.GetType("System.String"));

            mTestDataTable.Columns.Add("diff1", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("diff2", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("diff3", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("diff4", System.Type.GetType("System.String"));
            mTestDataTable.Columns.Add("diff5", System.Type.GetType("System.String"));

            mTestDataTable.Columns.Add("report", System.Type.GetType("System.String"));

            // Binding makes every change to mTestDataTable appear in the grid without further
            // calls.
            testDataList.DataSource = mTestDataTable;

            mLogWindowHeight = 220;
            mObjProject = new Project();

            // Each child form is set up the same way: borderless, filling its parent, and placed
            // inside the lower panel of spliCtrl, so only one is visible at a time through
            // hideSubWindows and Show.
            mObjDevice = new Device();
            mObjDevice.MdiParent = this;
            mObjDevice.FormBorderStyle = FormBorderStyle.None;
            mObjDevice.Dock = DockStyle.Fill;
            mObjDevice.Parent = spliCtrl.Panel2;

            mObjParam = new Parameter();
            mObjParam.MdiParent = this;
            mObjParam.FormBorderStyle = FormBorderStyle.None;
            mObjParam.Dock = DockStyle.Fill;
            mObjParam.Parent = spliCtrl.Panel2;

            // Template gets both the grid and its table, so it reads and writes the same rows that
            // are shown here.
            mObjTemplate = new Template(testDataList, mTestDataTable);
            mObjTemplate.MdiParent = this;
            mObjTemplate.FormBorderStyle = FormBorderStyle.None;
            mObjTemplate.Dock = DockStyle.Fill;
            mObjTemplate.Parent = spliCtrl.Panel2;

            mObjPrint = new Print();
            mObjPrint.MdiParent = this;
            mObjPrint.FormBorderStyle = FormBorderStyle.None;
            mObjPrint.Dock = DockStyle.Fill;
            mObjPrint.Parent = spliCtrl.Panel2;

            //-------------------

            if (checkVerInfo())
            {
                // checkVerInfo returning true means a newer version entry was found; its name is
                // read from the INI file and appended to the title after the current version.
                string newVersion = FenvoVel.Profile.ReadStringValue(INI_VER_SECTION, APP_VERNAME_KEY, mRunDir + mIniName_);
                UpdateFormTitle(TITLE_NAME + SW_VER_NAME + "  >>>>>>>>（发现新版本V" + newVersion + "）");
            }
            else
            {
                UpdateFormTitle(TITLE_NAME + SW_VER_NAME);
            }

            waitDlg.Wait_End();

            // When OpenProjectForm returns true it has already loaded the project and shown the
            // device panel. On false (dialog closed without a choice, or an empty name) the same
            // loading runs here with whatever project name and path mObjProject currently holds,
            // so the window still starts with the device panel.
            if (OpenProjectForm() == false)
            {
                barStatusPrj.Caption = "项目: " + mObjProject.mCurPrjName;
                mObjParam.LoadData(mObjProject.mCurPrjPath);
                mObjTemplate.LoadData(mObjProject.mCurPrjPath);
                mObjPrint.SetProjectPath(mObjProject.mCurPrjPath);

                hideSubWindows();
                showSubWindow(mObjDevice.deviceTitle.Height + mObjDevice.devPanel.Height);
                mObjDevice.Show();
            }
        }

        /// <summary>
        /// Safe to call from any thread: off the UI thread it queues itself with BeginInvoke and
        /// returns at once without waiting for the title to change.
        /// </summary>
        private void UpdateFormTitle(string titleStr)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateFormTitleDelegate(UpdateFormTitle), new object[] { titleStr });
                return;
            }
            Text = titleStr;
        }

        /// <summary>
        /// True while the lower panel shows a child form or the log; the resize handler then
        /// re-applies mSubWindowHeight.
        /// </summary>
        bool mDisplaySubWindow = false;

        /// <summary>
        /// Thread references start out null.
        /// </summary>
        Thread mTaskThread = null;
        Thread mReadAmmeterThread = null;
        Thread mReadCPCThread = null;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Shuts down in this order: hide the window, set mTaskEnd, dispose the log, then Close,
        /// Dispose and Application.Exit. Close raises ZentaNia_FormClosing, which asks the user for
        /// confirmation.
        /// </summary>
        private void Application_Exit(bool isUpgrade)
        {          
            Hide();
            mTaskEnd = true;           
            FenvoVel.Log.Dispose();
            Close();
            Dispose(true);

            Application.Exit();
        }

        /// <summary>
        /// 窗口关闭事件处理
        /// 用户选择取消时不关闭窗口；选择关闭时结束任务、隐藏窗口并释放日志。
        /// </summary>
        private void ZentaNia_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Yes sets mTaskEnd, hides the window and disposes the log before the form closes; No
            // cancels the close. Hiding here is what Application_Exit() checks through Visible to
            // learn which answer was given.
            if (DialogResult.Yes == MessageBox.Show("确定退出吗？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                mTaskEnd = true;
                Hide();
                FenvoVel.Log.Dispose();
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Resizes the toolbar spacer by the distance from the reference width, then restores the
        /// lower panel height. Both branches give 200 + (Width − 1400): a 1600-pixel window gives
        /// 400 and a 1300-pixel window gives 100.
        /// </summary>
        private void ZentaNia_Resize(object sender, EventArgs e)
        {
            Size size = new Size(0, 0);
            if (Width > WINDOW_WIDTH_DEF)
            {
                size.Width = BAR_BTN_DUMMY_DEF_WIDTH + (Width - WINDOW_WIDTH_DEF);
                barBtnDummy.Size = size;

            }
            else
            {
                size.Width = BAR_BTN_DUMMY_DEF_WIDTH - (WINDOW_WIDTH_DEF - Width);
                barBtnDummy.Size = size;
            }

            // The splitter position is counted from the top, so after a height change it must be
            // recomputed to keep the lower panel the same height.
            if (mDisplaySubWindow)
            {
                showSubWindow(mSubWindowHeight);
            }
        }

        /// <summary>
        /// Writes one cell from any thread: off the UI thread the call is queued with BeginInvoke
        /// and all four arguments are passed through unchanged.
        /// </summary>
        private void UpdateDataTable(int rowIdx, string fieldName, string fieldValue, bool complete = false)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateDataTableDelegate(UpdateDataTable), new object[] { rowIdx, fieldName, fieldValue, complete });
                return;
            }

            // Indexes at or past the row count are ignored, which protects against updates that
            // arrive after the table was cleared, for example when a new project is opened.
            if (rowIdx >= mTestDataTable.Rows.Count)
            {
                return;
            }

            // The empty catch also absorbs a negative index, an unknown column name or a select
            // value that Boolean.Parse rejects, so the grid stays as it was and the caller gets no
            // error.
            try
            {
                // With a null field name or value no cell changes; the call then only selects the
                // row and scrolls it into view.
                if (fieldName != null && fieldValue != null)
                {
                    DataRow dataRow = mTestDataTable.Rows[rowIdx];
                    if (fieldName == "select")
                    {
                        dataRow[fieldName] = Boolean.Parse(fieldValue);
                    }
                    else
                    {
                        dataRow[fieldName] = fieldValue;
                    }
                }
                testDataList.Rows[rowIdx].Selected = true;
                testDataList.FirstDisplayedScrollingRowIndex = rowIdx;

                // complete marks the end of a run: control states are refreshed from
                // mWorkInfo.curState and the lower panel switches to the template form.
                if (complete == true)
                {
                    ChangeControlsStatus(mWorkInfo.curState);
                    hideSubWindows();
                    showSubWindow(mObjTemplate.templateTitle.Height + mObjTemplate.templatePanel.Height);
                    mObjTemplate.Show();    //自动切换到模板设置界面。
                }
            }
            catch
            {
            }          
        }

        /// <summary>
        /// Routes text to a status bar item by type: the pressure and ammeter cases use values from
        /// Const, 3 selects the HART caption, and any other type is ignored. Marshals to the UI
        /// thread like the other helpers.
        /// </summary>
        private void UpdateStatusBar(int barType, string barStr)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateStatusBarDelegate(UpdateStatusBar), new object[] { barType, barStr });
                return;
            }

            switch (barType)
            {
                case Const.CELL_INDEX_PRESSURE:  //压力值
                    barStatusPres.Caption = barStr;
                    break;
                case Const.CELL_INDEX_AMMETER:  //电流值
                    barStatusCurrent.Caption = barStr;
                    break;
                case 3:  //HART地址
                    barStatusHart.Caption = barStr;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only in the paused state does the tip open the log panel with the text as a
        /// salmon-colored title; in every state the toolbar and menu states are refreshed from
        /// mWorkInfo.curState.
        /// </summary>
        private void UpdateErrTip(string tipStr)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateBarErrTipDelegate(UpdateErrTip), new object[] { tipStr });
                return;
            }

            if (mWorkInfo.curState == WORK_STATUS_PAUSE)
            {
                hideSubWindows();
                showSubWindow(mLogWindowHeight);
                logTitle.Visible = true;
                logTitle.Text = tipStr;
                logTitle.BackColor = Color.Salmon;
                log.Visible = true;
            }
            ChangeControlsStatus(mWorkInfo.curState);
        }

        /// <summary>
        /// Always writes to the FenvoVel log file; the on-screen log is updated only when show is
        /// true and the control exists. This method touches the control directly, so calls from
        /// other threads must go through Log_AppendLog.
        /// </summary>
        public void Log_WriteLine(string logStr, bool show = true)
        {
            FenvoVel.Log.Write(logStr, FenvoVel.MsgType.Information);
            if (show == true && log != null)
            {
                log.AppendText(logStr);
                // Moving the caret to the end before ScrollToCaret keeps the newest line in view.
                log.SelectionStart = log.TextLength;
                log.ScrollToCaret();
                // Once the text reaches the control's MaxLength the whole on-screen log is
                // cleared; the file log keeps every line.
                if (log.TextLength >= log.MaxLength)
                {
                    log.Clear();
                }
            }
        }


        /// <summary>
        /// Prefixes the message with a timestamp in the invariant culture using the pattern MM/dd
        /// HH:mm:ss.fff, adds CRLF, and hands it to Log_WriteLine on the UI thread. The timestamp
        /// is taken on the calling thread, so it records when the message was produced rather than
        /// when it was shown.
        /// </summary>
        public void Log_AppendLog(string logStr, bool show = true)
        {
            string output = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: " + logStr + "\r\n";
            if (InvokeRequired)
            {
                BeginInvoke(new AppendLogDelegate(Log_WriteLine), new object[] { output, show });
            }
            else
            {
                Log_WriteLine(output, show);
            }
        }

        private void Application_Exit()
        {
            // The closing handler asks first; No keeps the window and the program running.
            Close();
            // The closing handler hides the window only when the user confirms, so a still-visible
            // form means the exit was declined and nothing more is released.
            if (Visible)
            {
                return;
            }
            ResotreSleep();
            Hide();
            FenvoVel.Log.Dispose();
            Dispose(true);

            Application.Exit();
        }

        /// <summary>
        /// Closes whatever the lower panel shows: saves the log height if the log is open, clears
        /// mDisplaySubWindow and hides the log and all five child forms. The panel itself stays
        /// visible until the caller either shows a new child or sets Panel1-only visibility.
        /// </summary>
        private void hideSubWindows()
        {
            if (log.Visible)
            {
                mLogWindowHeight = spliCtrl.Panel2.Height;
            }
            mDisplaySubWindow = false;
            logTitle.Visible = false;
            log.Visible = false;
            mObjProject.Hide();
            mObjDevice.Hide();
            mObjParam.Hide();
            mObjTemplate.Hide();
            mObjPrint.Hide();
        }

        /// <summary>
        /// Makes both panels visible and sets the splitter so the lower panel is the requested
        /// height plus 5 pixels. For a 30-pixel title and 200-pixel panel the stored height is 235,
        /// and in an 800-pixel container the splitter lands at 565.
        /// </summary>
        private void showSubWindow(int subWindowHeight)
        {
            mSubWindowHeight = subWindowHeight + 5;
            spliCtrl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;
            spliCtrl.SplitterPosition = spliCtrl.Height - mSubWindowHeight;
            mDisplaySubWindow = true;
        }

        /// <summary>
        /// Besides hiding every child, collapses the split container to the upper panel so the grid
        /// fills the window.
        /// </summary>
        private void btnSubWindiwClose_Click(object sender, EventArgs e)
        {
            hideSubWindows();
            spliCtrl.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
        }

        /// <summary>
        /// Shows the project dialog modally and returns true only if a project was selected with a
        /// non-empty name. On success it loads that project into the parameter, template and print
        /// forms, shows the device panel, resets the status captions and clears all result rows.
        /// </summary>
        private bool OpenProjectForm()
        {
            bool result = false;

            mObjProject.ShowDialog();
            if (mObjProject.bSelected && mObjProject.mCurPrjName != "")
            {
                // Reset so the next call reports a selection only if the user picks a project
                // again.
                mObjProject.bSelected = false;

                WaitDlg waitDlg = new WaitDlg("加载项目...");
                waitDlg.Wait_Start(waitDlg);

                barStatusPrj.Caption = "项目: " + mObjProject.mCurPrjName;
                mObjParam.LoadData(mObjProject.mCurPrjPath);
                mObjTemplate.LoadData(mObjProject.mCurPrjPath);
                mObjPrint.SetProjectPath(mObjProject.mCurPrjPath);

                hideSubWindows();
                showSubWindow(mObjDevice.deviceTitle.Height + mObjDevice.devPanel.Height);
                mObjDevice.Show();

                barStatusTime.Caption = "用时:";
                barStatusPres.Caption = "CPC:";
                barStatusCurrent.Caption = "万用表:";
                barStatusHart.Caption = "";
                mTestDataTable.Rows.Clear();

                waitDlg.Wait_End();

                result = true;
            }
            return result;
        }

        /// <summary>
        /// The run state is reset to stopped and the controls refreshed only when a new project was
        /// actually loaded; cancelling the dialog leaves both unchanged.
        /// </summary>
        private void barCfgPrj_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (OpenProjectForm())
            {
                mWorkInfo.curState = WORK_STATUS_STOP;
                ChangeControlsStatus(mWorkInfo.curState);
            }
        }

        /// <summary>
        /// Each panel button sizes the lower panel to the chosen form's title plus content panel
        /// height before showing it.
        /// </summary>
        private void barCfgDev_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            hideSubWindows();
            showSubWindow(mObjDevice.deviceTitle.Height + mObjDevice.devPanel.Height);
            mObjDevice.Show();
        }

        private void barCfgParam_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            hideSubWindows();
            showSubWindow(mObjParam.paramTitle.Height + mObjParam.paramPanel.Height);
            mObjParam.Show();
        }

        private void barBtnTemplate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            hideSubWindows();
            showSubWindow(mObjTemplate.templateTitle.Height + mObjTemplate.templatePanel.Height);
            mObjTemplate.Show();
        }

        /// <summary>
        /// Device configuration is saved first in every case and its result is not checked. A
        /// parameter failure is reported ahead of a template failure, so when both fail only the
        /// configuration message appears.
        /// </summary>
        private void barBtnSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            mObjDevice.SaveConfigData();
            bool result1 = mObjParam.SaveData(mObjProject.mCurPrjPath);
            bool result2 = mObjTemplate.SaveData(mObjProject.mCurPrjPath);
            if (result1 && result2)
            {
                MessageBox.Show("保存成功");
            }
            else if (!result1)
            {
                MessageBox.Show("配置数据保存失败");
            }
            else if (!result2)
            {
                MessageBox.Show("模板数据保存失败");
            }
        }

        private void barFileLog_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            hideSubWindows();
            showSubWindow(mLogWindowHeight);
            logTitle.Visible = true;
            log.Visible = true;
            log.SelectionStart = log.TextLength;
            log.ScrollToCaret();
        }

        /// <summary>
        /// Lets the user pick an .xlsx file, starting in the current project folder, and passes its
        /// path to ReportLoadHistory. RestoreDirectory puts the process's current directory back
        /// after the dialog closes.
        /// </summary>
        private void barBtnLoad_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenFileDialog histroyDlg = new OpenFileDialog();
            histroyDlg.InitialDirectory = mObjProject.mCurPrjPath;
            histroyDlg.Filter = "文件|*.xlsx";
            histroyDlg.RestoreDirectory = true;
            histroyDlg.FilterIndex = 1;

            if (histroyDlg.ShowDialog() == DialogResult.OK)
            {
                ReportLoadHistory(histroyDlg.FileName);
            }
        }

        /// <summary>
        /// Report generation needs at least one result row. The template form is shown first so the
        /// user can check it, and only OK continues.
        /// </summary>
        private void barBtnReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (mTestDataTable.Rows.Count <= 0)
            {
                MessageBox.Show("没有测试数据需要生成报告。");
                return;
            }
 
            hideSubWindows();
            showSubWindow(mObjTemplate.templateTitle.Height + mObjTemplate.templatePanel.Height);
            mObjTemplate.Show();    //自动切换到模板设置界面。
            if (DialogResult.OK != MessageBox.Show("请检查模板配置，确认无误后点击'确认'生成报告。", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {               
                return;
            }

            // The button stays disabled while ReportGenerate runs on the UI thread and is enabled
            // again whether it succeeds or fails.
            barBtnReport.Enabled = false;
            if (mObjTemplate.ReportGenerate())
            {
                MessageBox.Show("出厂报告已生成。");
            }
            else
            {
                MessageBox.Show("生成报告失败。");
            }
            barBtnReport.Enabled = true;
        }

        /// <summary>
        /// Shows the print form in the lower panel at its title plus panel height.
        /// </summary>
        private void barBtnPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            hideSubWindows();
            showSubWindow(mObjPrint.printTitle.Height + mObjPrint.printPanel.Height);
            mObjPrint.Show();
        }

 
    }
}
