/*
 * Runs the main form's test session: toolbar handlers, the channel scan, start, pause and stop,
 * the result grid, the elapsed-time display, and the task-side helpers that switch channels, count
 * errors and finish a run. The shared state is mWorkInfo: curState, per-channel select and online
 * flags, the current channel devIdx and the task progress. The UI handlers write that state, and
 * the task helpers read and advance it. Every change of curState is followed by
 * ChangeControlsStatus, which enables or disables the buttons and the two panels to match. The
 * per-channel arrays are allocated in TaskInit. A run normally goes scan (ends in SCANED), then
 * start (START), optionally pause and resume, then stop or complete (STOP).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.Globalization;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.Utils;
using Spire.Xls;

namespace ZentaNia
{
    public partial class ZentaNia : DevExpress.XtraEditors.XtraForm, IMessageFilter
    {
        private void barBtnUpgrade_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The button stays disabled while CheckVerInfoClick runs, so a second click cannot
            // start another check. It is re-enabled once the call returns.
            barBtnUpgrade.Enabled = false;
            CheckVerInfoClick();
            barBtnUpgrade.Enabled = true;
        }

        private void barOptExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            Application_Exit();
        }

        private void barHelpAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            About objHelpAbout = new About(SW_VER_NAME, mBuildTime);
            objHelpAbout.ShowDialog();
        }

        private void barHelpReg_ItemClick(object sender, ItemClickEventArgs e)
        {
            Register objHelpReg = new Register(deviceCode);
            objHelpReg.ShowDialog();
        }

        private void barHelpRecord_ItemClick(object sender, ItemClickEventArgs e)
        {
            Record objHelpRecord = new Record();
            objHelpRecord.ShowDialog();
        }

        /// <summary>
        /// Maps a work status to which toolbar buttons are enabled, and tells the device and
        /// parameter panels whether they may be edited. A status not listed in the switch leaves
        /// every control as it was.
        /// </summary>
        private void ChangeControlsStatus(int curState)
        {
            switch (curState)
            {
                case WORK_STATUS_STOP://空闲
                    #region 按钮状态
                    barBtnScan.Enabled = true;
                    barBtnStart.Enabled = false;
                    barBtnPause.Enabled = false;
                    barBtnStop.Enabled = false;
                    barBtnProject.Enabled = true;
                    barBtnSave.Enabled = true;
                    barBtnLoad.Enabled = true;
                    barBtnReport.Enabled = true;
                    #endregion

                    mObjDevice.ChangeControlsStatus(true);
                    mObjParam.ChangeControlsStatus(true);
                    break;

                case WORK_STATUS_START://运行
                    #region 按钮状态
                    barBtnScan.Enabled = false;
                    barBtnStart.Enabled = false;
                    barBtnPause.Enabled = true;
                    barBtnStop.Enabled = true;
                    barBtnProject.Enabled = false;
                    barBtnSave.Enabled = false;
                    barBtnLoad.Enabled = false;
                    barBtnReport.Enabled = false;
                    #endregion

                    mObjDevice.ChangeControlsStatus(false);
                    mObjParam.ChangeControlsStatus(false);
                    break;

                case WORK_STATUS_PAUSE://暂停
                    #region 按钮状态
                    // Only Start (resume) and Stop are enabled while paused. Scan, save, load and
                    // report stay off until the run stops.
                    barBtnScan.Enabled = false;
                    barBtnStart.Enabled = true;
                    barBtnPause.Enabled = false;
                    barBtnStop.Enabled = true;
                    barBtnProject.Enabled = false;
                    barBtnSave.Enabled = false;
                    barBtnLoad.Enabled = false;
                    barBtnReport.Enabled = false;
                    #endregion

                    // Only the device panel is re-enabled here. The parameter panel keeps whatever
                    // state START left it in, which is disabled.
                    mObjDevice.ChangeControlsStatus(true);
                    break;

                case WORK_STATUS_SCAN://扫描
                    #region 按钮状态
                    barBtnScan.Enabled = false;
                    barBtnStart.Enabled = false;
                    barBtnPause.Enabled = false;
                    barBtnStop.Enabled = false;
                    barBtnProject.Enabled = false;
                    barBtnSave.Enabled = false;
                    barBtnLoad.Enabled = false;
                    barBtnReport.Enabled = false;
                    #endregion

                    mObjDevice.ChangeControlsStatus(false);
                    mObjParam.ChangeControlsStatus(false);
                    break;

                case WORK_STATUS_SCANED://结束
                    #region 按钮状态
                    // After a scan, Start becomes available, but both panels stay locked. Editing
                    // them again needs a new scan or a stop.
                    barBtnScan.Enabled = true;
                    barBtnStart.Enabled = true;
                    barBtnPause.Enabled = false;
                    barBtnStop.Enabled = true;
                    barBtnProject.Enabled = true;
                    barBtnSave.Enabled = true;
                    barBtnLoad.Enabled = true;
                    barBtnReport.Enabled = true;
                    #endregion

                    mObjDevice.ChangeControlsStatus(false);
                    mObjParam.ChangeControlsStatus(false);
                    break;
            }
        }

        /// <summary>
        /// 测试数据初始化
        /// </summary>
        private void TestDataTableInit()
        {
            int idx;

            // Rows are cleared first, so the table always holds exactly deviceNum rows. Row i
            // (0-based) is channel i, labelled 通道(i+1). The cell-click handler and the per-channel
            // arrays rely on this index match.
            mTestDataTable.Rows.Clear();
            for (idx = 1; idx <= FenvoVel.PubData.deviceNum; idx++)
            {
                DataRow workRow = mTestDataTable.NewRow();
                workRow["select"] = false;
                workRow["devCh"] = "通道" + idx.ToString();
                workRow["status"] = "";
                workRow["boardSN"] = "";
                workRow["sensorSN"] = "";
                workRow["result"] = "";
                workRow["maxErr"] = "";
                workRow["maxDiff"] = "";
                // Each row shows the configured test points, formatted with the pressDotNum format
                // string. testPoint and current must each hold at least five entries, or indexing
                // throws here.
                workRow["P1"] = FenvoVel.PubData.Param.testPoint[0].ToString(FenvoVel.PubData.pressDotNum);
                workRow["P2"] = FenvoVel.PubData.Param.testPoint[1].ToString(FenvoVel.PubData.pressDotNum);
                workRow["P3"] = FenvoVel.PubData.Param.testPoint[2].ToString(FenvoVel.PubData.pressDotNum);
                workRow["P4"] = FenvoVel.PubData.Param.testPoint[3].ToString(FenvoVel.PubData.pressDotNum);
                workRow["P5"] = FenvoVel.PubData.Param.testPoint[4].ToString(FenvoVel.PubData.pressDotNum);
                // Currents use three fixed decimals, so a value of 4 becomes "4.000".
                workRow["A1"] = FenvoVel.PubData.Param.current[0].ToString("F3");
                workRow["A2"] = FenvoVel.PubData.Param.current[1].ToString("F3");
                workRow["A3"] = FenvoVel.PubData.Param.current[2].ToString("F3");
                workRow["A4"] = FenvoVel.PubData.Param.current[3].ToString("F3");
                workRow["A5"] = FenvoVel.PubData.Param.current[4].ToString("F3");
                // All measurement, error, difference and report columns start as empty strings, to
                // be filled as the run progresses.
                workRow["U_A1"] = "";
                workRow["U_A2"] = "";
                workRow["U_A3"] = "";
                workRow["U_A4"] = "";
                workRow["U_A5"] = "";
                workRow["D_A5"] = "";
                workRow["D_A4"] = "";
                workRow["D_A3"] = "";
                workRow["D_A2"] = "";
                workRow["D_A1"] = "";
                workRow["err1"] = "";
                workRow["err2"] = "";
                workRow["err3"] = "";
                workRow["err4"] = "";
                workRow["err5"] = "";
                workRow["diff1"] = "";
                workRow["diff2"] = "";
                workRow["diff3"] = "";
                workRow["diff4"] = "";
                workRow["diff5"] = "";
                workRow["report"] = "";
                mTestDataTable.Rows.Add(workRow);
            }
        }

        /// <summary>
        /// 统计选中的变送器数量
        /// </summary>
        private int SelectedDevNum()
        {
            // Counts only the first deviceNum entries of select. Entries at higher indices are
            // ignored even if set. A count of 0 makes barOptStart refuse to start.
            int devNum = 0;
            byte devIdx;

            for (devIdx = 0; devIdx < FenvoVel.PubData.deviceNum; devIdx++)
            {
                if (mWorkInfo.select[devIdx])
                {
                    devNum++;
                }
            }

            return devNum;
        }

        private void barBtnScan_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Device config and parameters are saved to the current project path before any check.
            // An input rejected below is therefore still saved.
            mObjDevice.SaveConfigData();
            mObjParam.SaveData(mObjProject.mCurPrjPath);

            //检验检测数据
            if (FenvoVel.PubData.Param.testUpper == FenvoVel.PubData.Param.testLower)
            {
                MessageBox.Show("请输入正确的测试上/下限", "提示");

                hideSubWindows();
                showSubWindow(mObjParam.paramTitle.Height + mObjParam.paramPanel.Height);
                mObjParam.Show();
            }
            else
            {
                byte idx;

                // Resets mLastDevIdx to DEVICE_MAX_NUM, an index one past the last slot of the
                // per-channel arrays.
                mLastDevIdx = FenvoVel.PubData.DEVICE_MAX_NUM;
                hideSubWindows();
                showSubWindow(mLogWindowHeight);
                logTitle.Visible = true;
                log.Visible = true;

                // SCAN is set before the table is rebuilt. Every toolbar button is therefore
                // disabled for the whole scan.
                mWorkInfo.curState = WORK_STATUS_SCAN;
                ChangeControlsStatus(mWorkInfo.curState);
                TestDataTableInit();
                //首先执行扫描本体
                if (FenvoVel.PubData.DevType.chCtrl == FenvoVel.PubData.ControllerType.SINGLE_CTRL)
                {
                    UpdateDataTable(0, "status", "在线", false);
                    UpdateDataTable(0, "select", "true", false);
                    mWorkInfo.select[0] = true;
                    idx = 1;
                }
                else
                {
                    // Each channel is probed in turn, with a 50 ms pause between probes. If
                    // curState has become STOP, probing ends early. The extra idx++ keeps the
                    // just-probed channel's selection out of the clearing loop. For example,
                    // stopping at idx 2 clears from index 3 upward.
                    for (idx = 0; idx < FenvoVel.PubData.deviceNum; idx++)
                    {
                        TaskScanDevice(idx);
                        FenvoVel.Common.COM_Sleep(50);
                        if (mWorkInfo.curState == WORK_STATUS_STOP)
                        {
                            idx++;
                            break;
                        }
                    }
                }

                // Clears select for every slot from idx to DEVICE_MAX_NUM. Selections left from an
                // earlier scan cannot survive past the scanned range. After a full probe loop, idx
                // equals deviceNum.
                for (; idx < FenvoVel.PubData.DEVICE_MAX_NUM; idx++)
                {
                    mWorkInfo.select[idx] = false;
                }
                // The scan always ends in SCANED, even after an early stop, so Start becomes
                // available.
                mWorkInfo.curState = WORK_STATUS_SCANED;
                ChangeControlsStatus(mWorkInfo.curState);
            }
        }


        #region 任务控制

        private void barOptStart_ItemClick(object sender, ItemClickEventArgs e)
        {
            
            // A run needs at least one selected channel. This also guarantees that TaskStart's
            // search for the first selected channel finds one.
            if (SelectedDevNum() == 0)
            {
                MessageBox.Show("请至少选择一个变送器。");
            }
            else
            {
                // Only a fresh start (from SCANED) shows the Information dialog and resets the
                // elapsed time. A resume from PAUSE skips both and keeps the accumulated seconds.
                if (mWorkInfo.curState == WORK_STATUS_SCANED)
                {
                    Information fInfo = new Information(this, mObjParam);
                    fInfo.ShowDialog();
                    // After the dialog closes, the parameter panel is re-attached to the split
                    // container's second panel. When the dialog's bRet is false, nothing starts.
                    mObjParam.Parent = spliCtrl.Panel2;
                    if (!fInfo.bRet)
                    {
                        return;
                    }
                    // A new run starts its time at zero; a resumed one keeps counting.
                    mUsedSeconds = 0;
                    barStatusTime.Caption = "用时: 0时0分";
                }

                // TaskStart sets curState to START only on success. The control refresh below
                // therefore shows the running layout. On failure, state and controls are left
                // untouched.
                if (TaskStart())
                {
                    // The template is saved to the project path on every successful start or
                    // resume.
                    mObjTemplate.SaveData(mObjProject.mCurPrjPath);

                    ChangeControlsStatus(mWorkInfo.curState);
                    workTimer.Start();
                    Log_AppendLog("--------------------------[开始测试]--------------------------", true);

                    hideSubWindows();
                    showSubWindow(mLogWindowHeight);
                    logTitle.Visible = true;
                    logTitle.Text = "运行日志";
                    logTitle.BackColor = SystemColors.ActiveCaption;
                    log.Visible = true;
                }
            }

        }

        private void barOptPause_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Pause is accepted only while running. The timer is stopped first, so paused time is
            // not added to mUsedSeconds.
            if (mWorkInfo.curState == WORK_STATUS_START)
            {
                workTimer.Stop();
                TaskPause();
                ChangeControlsStatus(mWorkInfo.curState);
            }
        }

        private void barOptStop_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Stop is allowed from any state except STOP. The button is disabled while the
            // confirmation box is open and re-enabled whichever answer is given.
            if (mWorkInfo.curState != WORK_STATUS_STOP)
            {
                barBtnStop.Enabled = false;
                if (DialogResult.Yes == MessageBox.Show("确定停止吗？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    // The timer stops before TaskStop changes the state. The controls are then
                    // refreshed for STOP.
                    workTimer.Stop();
                    TaskStop();
                    ChangeControlsStatus(mWorkInfo.curState);
                }
                barBtnStop.Enabled = true;
            }
        }
        #endregion

        #region 显示列表事件响应
        private void testData_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            string colName = testDataList.Columns[e.ColumnIndex].Name;

            // Status text is green only when it is exactly "在线". Anything else, including the
            // empty initial value, is red.
            if (colName == "status")
            {//设备是否在线
                if (e.Value.Equals("在线"))
                {
                    e.CellStyle.ForeColor = Color.Green;
                }
                else
                {
                    e.CellStyle.ForeColor = Color.Red;
                }
            }
            else if (colName == "result")
            {//报告打印
                // Only "OK" and "NG" are coloured. Other result text keeps the default style.
                if (e.Value.Equals("OK"))
                {
                    e.CellStyle.ForeColor = Color.Green;
                }
                else if (e.Value.Equals("NG"))
                {
                    e.CellStyle.ForeColor = Color.Red;
                }
            }
        }

        private void testData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            string colName = testDataList.Columns[e.ColumnIndex].Name;

            // The header row has index -1.
            if (colName == "select" && e.RowIndex >= 0)
            {
                if (mWorkInfo.online[e.RowIndex])
                {
                    DataRow dr = mTestDataTable.Rows[e.RowIndex];

                    // Before a run (STOP or SCANED), a click simply toggles the selection.
                    if (mWorkInfo.curState == WORK_STATUS_STOP || mWorkInfo.curState == WORK_STATUS_SCANED)//未开始，或扫描后未开始
                    {
                        mWorkInfo.select[e.RowIndex] = !mWorkInfo.select[e.RowIndex];
                    }
                    else if (mWorkInfo.curState == WORK_STATUS_PAUSE)//暂停状态，选中的变送器不在测试
                    {
                        // While paused, a click can only remove a selected channel, after a
                        // confirmation. The row's status is set to 跳过. Nothing in this handler can
                        // re-select it until the state returns to STOP or SCANED.
                        if (mWorkInfo.select[e.RowIndex])
                        {
                            if (DialogResult.Yes == MessageBox.Show("确定取消通道【" + (e.RowIndex + 1).ToString() + "】吗？取消后本次不能重新添加。",
                                                                            "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                            {
                                mWorkInfo.select[e.RowIndex] = false;
                                dr["status"] = "跳过";
                            }
                        }
                    }
                    // The cell is always rewritten from mWorkInfo.select. A click while running
                    // therefore leaves the checkbox showing the unchanged selection.
                    dr[colName] = mWorkInfo.select[e.RowIndex];
                }
            }
        }
        #endregion

        public void UpdateBarTime(int usedMinute)
        {
            // The method may be called off the UI thread. In that case it re-posts itself through
            // BeginInvoke and returns without waiting.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateBarTimeDelegate(UpdateBarTime), new object[] { usedMinute });
            }
            else
            {
                // Splits minutes into hours and minutes. For example, 125 minutes shows "用时:
                // 2时5分".
                int nTimeHour = usedMinute / 60;
                int nTimeMin = usedMinute % 60;
                barStatusTime.Caption = "用时: " + nTimeHour.ToString() + "时" + nTimeMin.ToString() + "分";
            }
        }

        private void workTimer_Tick(object sender, EventArgs e)
        {
            // Adds the timer interval in whole seconds, using integer division. An interval of
            // 1000 ms adds 1 s, and anything under 1000 ms adds 0. The bar shows whole minutes, so
            // 59 s still reads 0分.
            int tick = workTimer.Interval / 1000;
            mUsedSeconds += tick;
            UpdateBarTime(mUsedSeconds / 60);
        }

        #region 检定线程代码实现
        /// <summary>
        /// 初始化任务
        /// </summary>
        private void TaskInit()
        {
            // Every per-channel array is sized DEVICE_MAX_NUM, so any channel index below that is
            // valid. Each long address is given 5 bytes.
            mWorkInfo = new WorkInfo();
            mWorkInfo.curState = WORK_STATUS_STOP;
            mWorkInfo.mfrID = new byte[FenvoVel.PubData.DEVICE_MAX_NUM];

            mWorkInfo.select = new bool[FenvoVel.PubData.DEVICE_MAX_NUM];
            mWorkInfo.online = new bool[FenvoVel.PubData.DEVICE_MAX_NUM];
            mWorkInfo.pvUnit = new byte[FenvoVel.PubData.DEVICE_MAX_NUM];
            mWorkInfo.URV = new float[FenvoVel.PubData.DEVICE_MAX_NUM];
            mWorkInfo.LRV = new float[FenvoVel.PubData.DEVICE_MAX_NUM];
            mWorkInfo.longAddr = new byte[FenvoVel.PubData.DEVICE_MAX_NUM][];

            for (int ch = 0; ch < FenvoVel.PubData.DEVICE_MAX_NUM; ch ++)
            {
                mWorkInfo.select[ch] = false;
                mWorkInfo.online[ch] = false;
                mWorkInfo.longAddr[ch] = new byte[5];
            }

            // The pressure and current buffers are sized by the configured number of check points,
            // not by the channel count.
            mWorkInfo.pressures = new float[FenvoVel.PubData.Check.presCheckNum];
            mWorkInfo.currents = new float[FenvoVel.PubData.Check.currentCheckNum];

            // mTaskEnd is cleared before the thread starts. The thread runs TaskThreadFunc as a
            // background thread, so it does not keep the process alive once the foreground threads
            // end.
            mTaskEnd = false;
            mTaskThread = new Thread(new ThreadStart(TaskThreadFunc));
            mTaskThread.IsBackground = true;
            mTaskThread.Start();
        }

        /// <summary>
        /// 启动任务
        /// </summary>
        /// <returns>启动成功返回true</returns>
        private bool TaskStart()
        {
            // A fresh start prepares the instruments in a fixed order: the pressure controller to
            // vent mode, the channel controller's valves to mode 0, then the ammeter
            // configuration. The first failure closes the wait dialog, logs and shows the error,
            // and returns false with the state unchanged.
            if (mWorkInfo.curState == WORK_STATUS_SCANED)
            {
                WaitDlg waitDlg = new WaitDlg("正在启动...");
                waitDlg.Wait_Start(waitDlg);

                if (!FenvoVel.PressureCtrl.SetVentMode(FenvoVel.PubData.DevUart.presCtrl, FenvoVel.PubData.DevType.presCtrl))
                {
                    waitDlg.Wait_End();
                    Log_AppendLog("切换压力控制器失败", true);
                    MessageBox.Show("切换压力控制器失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                if (!FenvoVel.CtrlBoard.SwitchValveMode(FenvoVel.PubData.DevUart.chCtrl, FenvoVel.PubData.DevType.chCtrl, 0))
                {
                    waitDlg.Wait_End();
                    Log_AppendLog("切换差压控制阀失败", true);
                    MessageBox.Show("切换差压控制阀失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                if (!FenvoVel.Ammeter.InitConfig(FenvoVel.PubData.DevUart.ammeter, FenvoVel.PubData.DevType.ammeter))
                {
                    waitDlg.Wait_End();
                    Log_AppendLog("配置万用表失败", true);
                    MessageBox.Show("配置万用表失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                // Task progress is reset so the run begins at TASK_PREWRITE, ready step, on the
                // upward test direction, with every counter at zero.
                mWorkInfo.curTask = Const.TASK_PREWRITE;
                mWorkInfo.curTaskStep = Const.TASK_READY;
                mWorkInfo.bSwNextChannel = false;
                mWorkInfo.devIdx = 0;
                mWorkInfo.presIdx = 0;
                mWorkInfo.direction = Const.TEST_DIR_UP;
                mWorkInfo.lastValveState = 0;
                mWorkInfo.currentSteady = false;
                mWorkInfo.totalCnt = 0;
                mWorkInfo.retryNum = 0;

                //切换到第一个选中的通道
                for (mWorkInfo.devIdx = 0; mWorkInfo.devIdx < FenvoVel.PubData.deviceNum; mWorkInfo.devIdx++)
                {
                    if (mWorkInfo.select[mWorkInfo.devIdx])
                    {
                        FenvoVel.CtrlBoard.SwitchDevChannel(FenvoVel.PubData.DevUart.chCtrl, FenvoVel.PubData.DevType.chCtrl, mWorkInfo.devIdx, Const.CHANNEL_TYPE_IIC);
                        break;
                    }
                }

                waitDlg.Wait_End();
            }
            else if (mWorkInfo.curState == WORK_STATUS_PAUSE)
            {
                //暂停期间当前通道被取消，需切换到下一通道
                if (!mWorkInfo.select[mWorkInfo.devIdx])
                {
                    mWorkInfo.bSwNextChannel = true;
                }
            }

            // Resuming or starting clears mTaskError and sets START. It also sends the alarm LED
            // pattern with only the third flag true, whereas TaskStop sends all four flags false.
            mTaskError = false;
            mWorkInfo.curState = WORK_STATUS_START;
            FenvoVel.CtrlBoard.SetAlarmLedStatus(FenvoVel.PubData.DevUart.chCtrl, FenvoVel.PubData.DevType.chCtrl, false, false, true, false);
            return true;
        }

        /// <summary>
        /// 暂停任务
        /// </summary>
        private void TaskPause()
        {
            // Only the error flag and state change. No instrument is commanded.
            mTaskError = false;
            mWorkInfo.curState = WORK_STATUS_PAUSE;
            Log_AppendLog("----------- 已暂停 -----------", true);
        }

        /// <summary>
        /// 停止任务
        /// </summary>
        private void TaskStop()
        {
            mTaskError = false;
            // The log title is restored to its normal text and colour, and the alarm LEDs are sent
            // all-false.
            logTitle.Text = "运行日志";
            logTitle.BackColor = SystemColors.ActiveCaption;
            mWorkInfo.curState = WORK_STATUS_STOP;
            FenvoVel.CtrlBoard.SetAlarmLedStatus(FenvoVel.PubData.DevUart.chCtrl, FenvoVel.PubData.DevType.chCtrl, false, false, false, false);
            Log_AppendLog("----------- 已停止 -----------", true);
        }

        /// <summary>
        /// 任务出错处理，连续出错达到次数后暂停任务
        /// </summary>
        /// <param name="logStr">日志内容</param>
        /// <param name="errTip">错误提示</param>
        /// <param name="errCount">出错次数</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void TaskError(string logStr, string errTip, ref int errCount)
        {
            // The Synchronized attribute locks on this instance, so concurrent calls run one at a
            // time. For devIdx 2, the log line ends with ", -CH: 3".
            Log_AppendLog(logStr + "----------" + errTip + ", -CH: " + (mWorkInfo.devIdx + 1).ToString(), true);
            mTaskError = true;

            // Only a running task is paused by errors. Callers increment errCount before calling,
            // so the third consecutive failure pauses the run, shows the tip, stops the timer and
            // resets the counter to 0. In other states an error is only logged and flagged.
            if (mWorkInfo.curState == WORK_STATUS_START)
            {
                if (errCount >= 3)
                {
                    errCount = 0;
                    mWorkInfo.curState = WORK_STATUS_PAUSE;
                    UpdateErrTip(errTip);
                    workTimer.Stop();
                }
            }
        }

        /// <summary>
        /// 切换通道并设置为当前通道
        /// </summary>
        /// <param name="ch">通道号</param>
        /// <returns>切换成功返回true</returns>
        private bool TaskSetChannel(byte ch)
        {
            bool bRet = false;

            // An index at or past deviceNum wraps to channel 0.
            if (ch >= FenvoVel.PubData.deviceNum)
            {
                ch = 0;
            }

            Log_AppendLog("[切换通道]->" + (ch + 1).ToString(), true);
            // On success, the failure counter is reset and ch becomes the current channel. On
            // failure, the counter grows toward the pause limit in TaskError and devIdx is
            // unchanged.
            if (FenvoVel.CtrlBoard.SwitchDevChannel(FenvoVel.PubData.DevUart.chCtrl, FenvoVel.PubData.DevType.chCtrl, ch, Const.CHANNEL_TYPE_IIC))
            {
                mWorkInfo.ctrlBoxErrCount = 0;
                mWorkInfo.devIdx = ch;
                bRet = true;
            }
            else
            {
                mWorkInfo.ctrlBoxErrCount++;
                TaskError(mTaskName[mWorkInfo.curTask], "切换通道失败", ref mWorkInfo.ctrlBoxErrCount);
            }

            return bRet;
        }

        /// <summary>
        /// 切换通道，不改变当前通道
        /// </summary>
        /// <param name="ch">通道号</param>
        /// <returns>切换成功返回true</returns>
        private bool TaskSwitchChannel(byte ch)
        {
            bool bRet = false;

            if (ch >= FenvoVel.PubData.deviceNum)
            {
                ch = 0;
            }

            Log_AppendLog("[切换通道]->" + (ch + 1).ToString(), true);
            // Same as TaskSetChannel, except devIdx is never changed, so the task keeps its notion
            // of the current channel.
            if (FenvoVel.CtrlBoard.SwitchDevChannel(FenvoVel.PubData.DevUart.chCtrl, FenvoVel.PubData.DevType.chCtrl, ch, Const.CHANNEL_TYPE_IIC))
            {
                mWorkInfo.ctrlBoxErrCount = 0;
                bRet = true;
            }
            else
            {
                mWorkInfo.ctrlBoxErrCount++;
                TaskError(mTaskName[mWorkInfo.curTask], "切换通道失败", ref mWorkInfo.ctrlBoxErrCount);
            }

            return bRet;
        }

        /// <summary>
        /// 所有通道完成后进入下一项任务
        /// </summary>
        /// <param name="bIsLastCh">是否已完成最后一个通道</param>
        private void UpdateTaskStep(bool bIsLastCh)
        {
            // Advances only once the last selected channel has finished the current task. curTask
            // is incremented by one, so the next task constant must follow it in value.
            if (bIsLastCh)
            {
                Log_AppendLog(mTaskName[mWorkInfo.curTask] + "-----------------完成-----------------", true);
                mWorkInfo.curTask++;
                mWorkInfo.curTaskStep = Const.TASK_READY;
                UpdateDataTable(mWorkInfo.devIdx, null, null, false);
            }
        }

        /// <summary>
        /// 切换到下一个选中的通道
        /// </summary>
        /// <returns>切换成功返回true</returns>
        private bool TaskSwitchChannel()
        {
            // Returns true at once when no switch was requested, so it can be called on every
            // pass.
            bool bRet = true;
            byte nextIdx = (byte)(mWorkInfo.devIdx + 1);
            bool bIsLastCh = false;

            if (!mWorkInfo.bSwNextChannel)
            {
                return true;
            }

            // Searches forward from devIdx+1 for a selected channel. Finding none before deviceNum
            // means every selected channel has done the current task, so the search wraps to 0 and
            // bIsLastCh is set. For example, with deviceNum 4 and channels 1 and 3 selected: from
            // devIdx 3 it wraps and lands on 1 with bIsLastCh true; from devIdx 1 it lands on 3
            // with bIsLastCh false.
            for (; nextIdx < FenvoVel.PubData.deviceNum; nextIdx++)
            {
                if (mWorkInfo.select[nextIdx])
                {
                    break;
                }
            }

            //已到最后一个通道，从头开始
            if (nextIdx >= FenvoVel.PubData.deviceNum)
            {
                nextIdx = 0;
                bIsLastCh = true;
            }

            // Without a wrap, nextIdx is already selected and this loop exits at once. With a
            // wrap, it searches from 0.
            for (; nextIdx < FenvoVel.PubData.deviceNum; nextIdx++)
            {
                if (mWorkInfo.select[nextIdx])
                {
                    break;
                }
            }

            // Reaching deviceNum here means no channel is selected at all. The run is paused with
            // a tip and false is returned.
            if (nextIdx == FenvoVel.PubData.deviceNum)
            {
                mWorkInfo.curState = WORK_STATUS_PAUSE;
                UpdateErrTip("！！！！没有可用通道，暂停！！！！");
                workTimer.Stop();
                return false;
            }

            Log_AppendLog("[切换通道]->" + (nextIdx + 1).ToString(), true);
            // bSwNextChannel is cleared only on success, so a failed switch is attempted again on
            // the next call while the failure counter grows.
            if (FenvoVel.CtrlBoard.SwitchDevChannel(FenvoVel.PubData.DevUart.chCtrl, FenvoVel.PubData.DevType.chCtrl, nextIdx, Const.CHANNEL_TYPE_IIC))
            {
                mWorkInfo.bSwNextChannel = false;
                mWorkInfo.devIdx = nextIdx;
                UpdateDataTable(mWorkInfo.devIdx, null, null, false);

                // Most tasks advance through UpdateTaskStep once all channels are done. The
                // factory test uses its own handler, and TASK_COMPLETE needs no step change.
                switch (mWorkInfo.curTask)
                {
                    case Const.TASK_PREWRITE:
                    case Const.TASK_4mA:
                    case Const.TASK_20mA:
                    case Const.TASK_PV_ZERO:
                    case Const.TASK_LOWER_TRIM:
                    case Const.TASK_UPPER_TRIM:
                    case Const.TASK_WRITE_PARAM:
                        UpdateTaskStep(bIsLastCh);
                        break;

                    case Const.TASK_FCTY_TEST:
                        TaskFactoryTestChangeCh(bIsLastCh);
                        break;

                    case Const.TASK_COMPLETE:
                        break;
                }
                mWorkInfo.ctrlBoxErrCount = 0;
            }
            else
            {
                bRet = false;
                mWorkInfo.ctrlBoxErrCount++;
                TaskError(mTaskName[mWorkInfo.curTask], "切换通道失败", ref mWorkInfo.ctrlBoxErrCount);
            }

            return bRet;
        }

        /// <summary>
        /// 检测结束
        /// </summary>
        private void TaskComplete()
        {
            // The timer stops first. The pressure controller is vented, and after 500 ms the
            // valves go to mode 0; return values are ignored. The errors are then computed and the
            // report is saved under the project path before the state becomes STOP.
            workTimer.Stop();
            FenvoVel.PressureCtrl.SetVentMode(FenvoVel.PubData.DevUart.presCtrl, FenvoVel.PubData.DevType.presCtrl);
            FenvoVel.Common.COM_Sleep(500);
            FenvoVel.CtrlBoard.SwitchValveMode(FenvoVel.PubData.DevUart.chCtrl, FenvoVel.PubData.DevType.chCtrl, 0);
            ReportCalcMistake();
            ReportSaveReport(mObjProject.mCurPrjPath);

            mWorkInfo.curState = WORK_STATUS_STOP;
            UpdateDataTable(0, null, null, true);
        }


        /// <summary>
        /// HART读主变量
        /// </summary>
        /// <param name="devIdx"></param>
        private void ReadHartFunc(byte devIdx)
        {
            string strTemp = "";

            // Sends HART command 1 to the channel's long address. The primary variable float is
            // read from offset 1 of the response data, after the unit code byte. The result goes
            // to status-bar slot 3, labelled with mWorkInfo.devIdx+1. If the command fails,
            // nothing is shown.
            if (HartCmd1(FenvoVel.PubData.DevUart.hart, mWorkInfo.longAddr[devIdx]))
            {
                float pressure = FenvoVel.Hart.HART_PickFloat(FenvoVel.Hart.mHartFrame.data, 1);

                strTemp = "CH: " + (mWorkInfo.devIdx + 1).ToString();
                strTemp += ", PV: " + pressure.ToString(FenvoVel.PubData.pressDotNum);

                UpdateStatusBar(3, strTemp);
            }
        }
        #endregion
    }
}
