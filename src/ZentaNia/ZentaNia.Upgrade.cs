/*
 * Exports test results to an Excel report and runs the application's self-upgrade cycle.
 * ReportSaveReport copies mTestDataTable into an xlsx file inside a timestamped folder and gives
 * the path to mObjTemplate. checkVerInfo downloads the server config into a temporary local file
 * and refreshes the updater executable when the server's updater code is higher. It reports a new
 * version only when the server's app code exceeds SW_VER_CODE. The timer tick and the menu click
 * both call it, and the click can start the updater and exit. Static helpers set the Win32 thread
 * execution state to keep the machine awake.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;

using FenvoVel;
using System.IO;
using DevExpress.XtraEditors;

using System.Globalization;        // For DateTimeFormatInfo
using NPOI.SS.UserModel;           // For IWorkbook interface
using NPOI.XSSF.UserModel;         // For XSSFWorkbook class


namespace ZentaNia
{
    public partial class ZentaNia : DevExpress.XtraEditors.XtraForm, IMessageFilter
    {
        private void ReportSaveReport(string prjPath)
        {
            // The folder name is the date plus time, and the file name repeats the time and the
            // LRV~URV range formatted with pressDotNum. prjPath is concatenated directly, so it
            // must already end with a path separator.
            string strDate = DateTime.Now.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo)
                + '-' + DateTime.Now.ToString("HHmmss", DateTimeFormatInfo.InvariantInfo);
            string strPathFile = prjPath + strDate
                + "\\Test-"
                + DateTime.Now.ToString("HHmmss", DateTimeFormatInfo.InvariantInfo) + "-"
                + "(" + FenvoVel.PubData.Param.LRV.ToString(FenvoVel.PubData.pressDotNum) + "~"
                + FenvoVel.PubData.Param.URV.ToString(FenvoVel.PubData.pressDotNum) + ").xlsx";
            // FileMode.Create does not create missing directories, so the folder must exist before
            // the stream opens.
            if (!Directory.Exists(prjPath + strDate))
            {
                Directory.CreateDirectory(prjPath + strDate);
            }

            //创建Excel文件的对象
            IWorkbook book = new XSSFWorkbook();
            //添加一个sheet
            ISheet sheet1 = book.CreateSheet("测试报告");
            //获取sheet的首行
            IRow headerRow = sheet1.CreateRow(0);
            int i = 0;
            // Header text comes from the testDataList grid, indexed by table column, so the grid
            // needs at least as many columns as mTestDataTable, in the same order.
            for (; i < mTestDataTable.Columns.Count; i++)
            {
                headerRow.CreateCell(i).SetCellValue(testDataList.Columns[i].HeaderText);
            }
            DataRow row;
            for (int j = 0; j < mTestDataTable.Rows.Count; j++)
            {
                // Data starts at sheet row 1 because row 0 holds the headers; headerRow is reused
                // as the current row.
                headerRow = sheet1.CreateRow(j + 1);
                row = mTestDataTable.Rows[j];
                for (int k = 0; k < mTestDataTable.Columns.Count; ++k)
                {
                    // Every value is written as text through ToString, so numbers are stored as
                    // strings and DBNull becomes an empty cell.
                    headerRow.CreateCell(k).SetCellValue(row[k].ToString());
                }
            }
            // The whole workbook is built in memory first; only the write to disk is guarded.
            try
            {
                //FileStream文件流
                using (FileStream stream = new FileStream(strPathFile, FileMode.Create))
                {
                    //写入
                    book.Write(stream);
                }
                Log_AppendLog("出厂测试完成，生成结果文件：" + strPathFile, true);
                // The report path is passed on only after a successful write; on failure the error
                // is logged and the path is not set.
                mObjTemplate.SetReportPath(strPathFile);
            }
            catch (Exception ex)
            {
                Log_AppendLog("生成结果文件失败：" + strPathFile + "，" + ex.Message, true);
            }
        }
        #region 防止电脑睡眠

        #region WIN32 API
        /// <summary>
        /// Values are combined with |; Continus without the other flags clears any earlier
        /// requirement.
        /// </summary>
        [Flags]
        private enum ExecutionFlag : uint
        {
            System = 0x00000001,
            Display = 0x00000002,
            Continus = 0x80000000
        }

        #endregion

        /// <summary>
        /// 保持系统处于唤醒状态,同时不允许显示器自动关闭和睡眠
        /// </summary>
        /// <param name="includeDisplay">如果为true，显示器也不会自动关闭</param>
        public static void PreventSleep(bool includeDisplay = false)
        {
            // With Continus the state stays in force until the next call; Display also keeps the
            // screen on.
            if (includeDisplay)//显示器常亮
                SetThreadExecutionState(ExecutionFlag.Display | ExecutionFlag.System | ExecutionFlag.Continus);
            else
                SetThreadExecutionState(ExecutionFlag.System | ExecutionFlag.Continus);
        }

        /// <summary>
        /// 解除系统阻止睡眠
        /// </summary>
        public static void ResotreSleep()
        {
            // Passing Continus alone drops the System and Display requirements, so the normal idle
            // timers apply again.
            SetThreadExecutionState(ExecutionFlag.Continus);
        }

        /// <summary>
        /// 重置系统睡眠时间
        /// </summary>
        /// <param name="includeDisplay">如果为true，显示器也不会自动关闭</param>
        public static void ResetSleepTimer(bool includeDisplay = false)
        {
            // Without Continus this only resets the idle timers once, so it must be called
            // repeatedly to keep the machine awake.
            if (includeDisplay)//显示器常亮
                SetThreadExecutionState(ExecutionFlag.Display | ExecutionFlag.System);
            else
                SetThreadExecutionState(ExecutionFlag.System);
        }
        #endregion

        /// <summary>
        /// 终止进程,strProcessesByName进程名称
        /// </summary>
        /// <param name="strProcessesByName"></param>
        private void KillProcess(string strProcessesByName)
        {
            //根据进程名称终极进程 
            string[] names = strProcessesByName.Split('.');
            // ProcessName has no extension, so a name such as "Updater.exe" is matched through its
            // part before the first dot, "Updater".
            foreach (Process p in Process.GetProcesses())
            {
                if (p.ProcessName.Equals(strProcessesByName) || p.ProcessName.Equals(names[0]))
                {
                    //获取进程名后
                    try
                    {
                        // Failures such as access denied or an already exited process are
                        // swallowed, and the loop goes on to the next match; each kill waits at
                        // most one second.
                        p.Kill();//终止指定进程
                        p.WaitForExit(1000); //等待进程退出 
                    }
                    catch
                    { }
                }
            }
        }

        private void StartUpgradeProcess()
        {
            // 参数格式：
            // 1. 程序下载地址;
            // 2. 程序文件名;
            // 3. 服务器配置文件;
            // 4. 本地临时配置文件。
            string strArgs = mAppUrl + '|' + mAppName
                + '|' + mIniName + '|' + mIniName_;
            // Any running instance with the updater's name is ended before the new one starts, and
            // the application exits right after launching it.
            if (File.Exists(mRunDir + mUpgradeName))
            {
                KillProcess(mUpgradeName);
                System.Diagnostics.Process.Start(mRunDir + mUpgradeName, strArgs);
                Application_Exit(true);                
            }
            else
            {
                MessageBox.Show(@"升级文件缺失，无法完成版本升级。", @"提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Returns true only when the server's app version code is higher than the compiled
        /// SW_VER_CODE. As a side effect it may download a newer updater and record its version in
        /// the local config.
        /// </summary>
        private bool checkVerInfo()
        {
            bool res = false;
            if (Upgrade.Download(mAppUrl, mIniName, mRunDir, mIniName_))
            {
                string[] context = File.ReadAllLines(mRunDir + mIniName_);
                // These checks require the downloaded file to have at least three lines, with the
                // version section on the first and the app version key on the second; otherwise
                // the check gives no update.
                if (context == null || context.Length < 3)
                {
                    return res;
                }
                if (!context[0].Contains(INI_VER_SECTION) || !context[1].Contains(APP_VERCODE_KEY))
                {
                    return res;
                }
                // On first run the local config is seeded from the downloaded copy. The updater
                // codes then match, so no updater download happens.
                if (!File.Exists(mRunDir + mIniName))
                {
                    File.Copy(mRunDir + mIniName_, mRunDir + mIniName, true);
                }
                try
                {
                    int updateVersionLocal = Profile.ReadIntValue(INI_VER_SECTION,
                        UPGRADE_VERCODE_KEY, mRunDir + mIniName);
                    int updateVersionNet = Profile.ReadIntValue(INI_VER_SECTION,
                        UPGRADE_VERCODE_KEY, mRunDir + mIniName_);
                    // Example: local updater code 3 and server code 4 trigger the updater
                    // download, and 4 is then written to the local config.
                    if (updateVersionLocal < updateVersionNet)
                    {
                        // The local code is raised only once the updater has arrived, so a
                        // failed download is tried again at the next check.
                        if (Upgrade.Download(mUpgradeExeUrl, mUpgradeName, mRunDir, mUpgradeName))
                        {
                            Profile.WriteIntValue(INI_VER_SECTION, UPGRADE_VERCODE_KEY,
                                updateVersionNet, mRunDir + mIniName);
                            Profile.WriteStringValue(INI_VER_SECTION, UPGRADE_VERNAME_KEY,
                                Profile.ReadStringValue(INI_VER_SECTION, UPGRADE_VERNAME_KEY, mRunDir + mIniName_),
                                mRunDir + mIniName);
                        }
                    }
                    // The app version is compared against the compiled constant, not against the
                    // local config file.
                    int localVersion = SW_VER_CODE;
                    int netVersion = Profile.ReadIntValue(INI_VER_SECTION,
                        APP_VERCODE_KEY, mRunDir + mIniName_);
                    if (localVersion < netVersion)
                    {
                        res = true;
                    }
                }
                catch { }
            }
            return res;
        }

        private void verTimer_Tick(object sender, EventArgs e)
        {
            // The timer is paused while the check runs and restarted afterwards whatever the
            // result.
            verTimer.Stop();
            bool res = checkVerInfo();
            if (res)
            {
                string netVer = Profile.ReadStringValue(INI_VER_SECTION,
                    APP_VERNAME_KEY, mRunDir + mIniName_);
                // The server's version name from the temporary config is appended to the fixed
                // title.
                UpdateFormTitle("变送器出厂测试系统（自动生成出厂报告，联系人：张工  000-0000-0000）  V1.0.4"
                    + "（发现新版本V" + netVer + "）");
            }
            else
            {
                UpdateFormTitle("变送器出厂测试系统（自动生成出厂报告，联系人：张工  000-0000-0000）  V1.0.4");
            }
            verTimer.Start();
        }

        private void CheckVerInfoClick()
        {
            // The periodic check is paused during the manual one; the timer restarts before any
            // dialog is shown.
            verTimer.Stop();
            bool res = checkVerInfo();
            verTimer.Start();
            if (res)
            {
                if (DialogResult.Yes == MessageBox.Show("发现新版本，是否立即升级？", "询问", 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    StartUpgradeProcess();
                }
            }
            else
            {
                MessageBox.Show("未检测到新版本。", "提示", MessageBoxButtons.OK);
            }
        }

        private void barHelpUpgrade_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CheckVerInfoClick();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components and is disposed only on an explicit
            // Dispose call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
