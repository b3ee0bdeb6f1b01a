/*
 * Runs the transmitter test sequence as a step machine on background threads of the form. The
 * sequence covers writing a test range, the trim and zero tasks, a two-stroke pressure test and a
 * final parameter write for each selected channel. TaskThreadFunc dispatches on mWorkInfo.curTask
 * while the state is started, and each task method's boolean result becomes
 * mWorkInfo.bSwNextChannel. Two polling threads keep mWorkInfo.ammeterCur and mWorkInfo.cpcPres
 * current, and the pressure and current steps sample only those cached values instead of querying
 * the instruments themselves. The threads share mWorkInfo without locks and leave their loops when
 * mTaskEnd is set; step progress, counters and second timestamps live in mWorkInfo between calls.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.UserSkins;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using FenvoVel;
using Spire.Xls;

namespace ZentaNia
{
    public partial class ZentaNia : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Main worker loop. On each pass while started, TaskSwitchChannel must succeed first, then
        /// HART data for the current channel is read, one step of the task in mWorkInfo.curTask
        /// runs, and the thread sleeps 100 ms. Task methods are called again on every pass, so each
        /// one keeps its progress in mWorkInfo instead of looping internally.
        /// </summary>
        void TaskThreadFunc()
        {
            while (!mTaskEnd)
            {
                if(mWorkInfo.curState == WORK_STATUS_START)
                {// 任务执行中
                    // 比较上一次切换通道是否成功，成功则此处进行现场非主变送器读数，用于判断现场主变送器当前故障状态
                    if (!TaskSwitchChannel())
                    {
                        // A failed channel switch skips the task dispatch entirely and retries
                        // after one second, so no task runs against a channel that was not
                        // switched to.
                        Thread.Sleep(1000);
                        continue;
                    }

                    // DEV_TP1P2 boards skip this HART read, and in the switch below every
                    // HART-based task is skipped for them by incrementing curTask; only the
                    // factory test and completion cases do work for them.
                    if (PubData.DevType.chCtrl != Const.DEV_TP1P2)
                    {
                        // 读变送器数据
	                    ReadHartFunc(mWorkInfo.devIdx);
                    }

                    // A task that does not apply is skipped by incrementing curTask, so the next
                    // pass runs whichever task value comes next; a task that fails sets
                    // bSwNextChannel to false and is called again on a later pass.
                    switch (mWorkInfo.curTask)
                    {
                        // Saves each channel's unit and range and writes the test range before any
                        // trim. TASK_WRITE_PARAM later restores the saved values when the full
                        // parameter write is not selected.
                        case Const.TASK_PREWRITE:
                            if (PubData.DevType.chCtrl == Const.DEV_TP1P2)
                            {
		                        mWorkInfo.curTask++;
                            }
                            else
                            {
                                // 回写前写入测试量程
                                if (FTestPreWrite(mWorkInfo.devIdx))
                                {// 写入成功
			                        mWorkInfo.bSwNextChannel = true;
                                }
                                else
                                {
			                        mWorkInfo.bSwNextChannel = false;
                                }
                            }
                            break;
                        case Const.TASK_4mA:
                            if (PubData.DevType.chCtrl == Const.DEV_TP1P2)
                            {
		                        mWorkInfo.curTask++;
                            }
                            else if (PubData.Param.trim4mA)
                            {
                                if (Task4mATrim(mWorkInfo.devIdx))
                                {// 任务完成，下一通道继续；否则，本次继续，下次进来仍为本次通道。
			                        mWorkInfo.bSwNextChannel = true;
                                }
                                else
                                {
			                        mWorkInfo.bSwNextChannel = false;
                                }
                            }
                            else
                            {
                                // With the option off, the task is skipped at once and logged
                                // without touching bSwNextChannel, so the same pass sequence moves
                                // straight on.
                                mWorkInfo.curTask++;
                                Log_AppendLog("[4mA微调]-----------------未选择-----------------");
                            }
                            break;
                        case Const.TASK_20mA:
                            if (PubData.DevType.chCtrl == Const.DEV_TP1P2)
                            {
                                mWorkInfo.curTask++;
                            }
                            else if (PubData.Param.trim20mA)
                            {
                                if (Task20mATrim(mWorkInfo.devIdx))
                                {// 任务完成，下一通道继续；否则，本次继续，下次进来仍为本次通道。
                                    mWorkInfo.bSwNextChannel = true;
                                }
                                else
                                {
                                    mWorkInfo.bSwNextChannel = false;
                                }
                            }
                            else
                            {
                                mWorkInfo.curTask++;
                                Log_AppendLog("[20mA微调]-----------------未选择-----------------");
                            }
                            break;
                        case Const.TASK_PV_ZERO:
                            if (PubData.DevType.chCtrl == Const.DEV_TP1P2)
                            {
		                        mWorkInfo.curTask++;
                            }
                            else if (PubData.Param.pvZero)
                            {
                                if (TaskPvZero(mWorkInfo.devIdx))
                                {// 任务完成，下一通道继续；否则，本次继续，下次进来仍为本次通道。
			                        mWorkInfo.bSwNextChannel = true;
                                }
                                else
                                {
			                        mWorkInfo.bSwNextChannel = false;
                                }
                            }
                            else
                            {
                                mWorkInfo.curTask++;
                                Log_AppendLog("[PV调零]-----------------未选择-----------------");
                            }
                            break;
                        case Const.TASK_LOWER_TRIM:
                            if (PubData.DevType.chCtrl == Const.DEV_TP1P2)
                            {
		                        mWorkInfo.curTask++;
                            }
                            else if (PubData.Param.trimLower)
                            {
                                if (TaskLowerTrim(mWorkInfo.devIdx))
                                {// 任务完成，下一通道继续；否则，本次继续，下次进来仍为本次通道。
			                        mWorkInfo.bSwNextChannel = true;
                                }
                                else
                                {
			                        mWorkInfo.bSwNextChannel = false;
                                }
                            }
                            else
                            {
                                mWorkInfo.curTask++;
                                Log_AppendLog("[下限微调]-----------------未选择-----------------");
                            }
                            break;
                        case Const.TASK_UPPER_TRIM:
                            if (PubData.DevType.chCtrl == Const.DEV_TP1P2)
                            {
		                        mWorkInfo.curTask++;
                            }
                            else if (PubData.Param.trimUpper)
                            {
                                if (TaskUpperTrim(mWorkInfo.devIdx))
                                {// 任务完成，下一通道继续；否则，本次继续，下次进来仍为本次通道。
			                        mWorkInfo.bSwNextChannel = true;
                                }
                                else
                                {
			                        mWorkInfo.bSwNextChannel = false;
                                }
                            }
                            else
                            {
                                mWorkInfo.curTask++;
                                Log_AppendLog("[上限微调]-----------------未选择-----------------");
                            }
                            break;
                        // The factory test is gated neither on the board type nor on an option;
                        // TaskFactoryTest sets bSwNextChannel itself after each reading and
                        // increments curTask when both strokes are done.
                        case Const.TASK_FCTY_TEST:
                            TaskFactoryTest();
                            break;
                        // When writeParam is off, FTestWriteBack still runs, so the unit and range
                        // replaced by FTestPreWrite are put back on the device.
                        case Const.TASK_WRITE_PARAM:
                            if (PubData.DevType.chCtrl == Const.DEV_TP1P2)
                            {
		                        mWorkInfo.curTask++;
                            }
                            else if (PubData.Param.writeParam)
                            {
                                if (TaskWriteParam(mWorkInfo.devIdx))
                                {// 任务完成，下一通道继续；否则，本次继续，下次进来仍为本次通道。
			                        mWorkInfo.bSwNextChannel = true;
                                }
                                else
                                {
			                        mWorkInfo.bSwNextChannel = false;
                                }
                            }
                            else
                            {
                                // 仅回写单位、量程、漂移值数据
                                if (FTestWriteBack(mWorkInfo.devIdx))
                                {// 任务完成，下一通道继续；否则，本次继续，下次进来仍为本次通道。
			                        mWorkInfo.bSwNextChannel = true;
                                }
                                else
                                {
			                        mWorkInfo.bSwNextChannel = false;
                                }
                            }
                            break;
                        case Const.TASK_COMPLETE:
                            TaskComplete();
                            break;
                        default:
                            break;
                    }

                    // This 100 ms pause paces every step machine called above; their own waits are
                    // measured with second timestamps, not by counting passes.
                    Thread.Sleep(100);
                }
                else
                {    // 当前状态为暂停或停止			
                    // The alarm runs only when an error flag is set and the work is paused, not
                    // when stopped. It repeats on every idle pass, about 1.5 s plus the time Beep
                    // takes, until mTaskError clears or the state changes.
                    if (mTaskError && (mWorkInfo.curState == WORK_STATUS_PAUSE))
                    {
                        // The last flag turns the alarm output on and the second call turns it off
                        // again. All other flags stay the same.
                        CtrlBoard.SetAlarmLedStatus(PubData.DevUart.chCtrl, PubData.DevType.chCtrl, true, false, false, true);
                        Thread.Sleep(500);
                        Beep(2047, 1000);
                        CtrlBoard.SetAlarmLedStatus(PubData.DevUart.chCtrl, PubData.DevType.chCtrl, true, false, false, false);
                    }
                    Thread.Sleep(1000);
                }
            }
        }

        // 万用表初始化线程
        private void TaskAmmeterInit()
        {
            // A background thread does not keep the process alive after the form closes; otherwise
            // its loop ends only when mTaskEnd is set.
            mReadAmmeterThread = new Thread(ReadAmmeterThreadFunc);
            mReadAmmeterThread.IsBackground = true;
            mReadAmmeterThread.Start();
        }
        // 读万用表线程
        void ReadAmmeterThreadFunc()
        {
            float value = 0;
            // Polls the ammeter every 200 ms while started and every 2 s otherwise, publishing the
            // latest reading into mWorkInfo.ammeterCur for the trim and pressure steps to sample.
            while (!mTaskEnd)
            {
                if (mWorkInfo.curState == WORK_STATUS_START)
                {// 任务执行中
                    if (Ammeter.ReadCurrent(PubData.DevUart.ammeter, PubData.DevType.ammeter, out value))
                    {
                        // The value is rounded to BIAS_POINT_NUM decimals before it is stored, so
                        // every sample averaged later is already rounded; with 3 decimals, 4.00049
                        // becomes 4.000.
                        mWorkInfo.ammeterCur = (float)Math.Round(value, Const.BIAS_POINT_NUM);
                        mWorkInfo.ammeterErrCount = 0;
                        UpdateStatusBar(Const.CELL_INDEX_AMMETER, "万用表: " + mWorkInfo.ammeterCur.ToString(Const.BIAS_DOT_NUM));
                    }
                    else
                    {
                        // Like the CPC thread below, the counter is reset on a good read.
                        mWorkInfo.ammeterErrCount++;
                        // Each consecutive failure raises the count before TaskError receives it
                        // by reference, so TaskError sees how many reads in a row have failed and
                        // may change the count itself.
                        TaskError("", "读万用表失败。请确认COM口选择是否正确，且未被其他应用占用。", ref mWorkInfo.ammeterErrCount);
                    }
                    Thread.Sleep(200);
                }
                else
                {    // 当前状态为暂停或停止			
                    Thread.Sleep(2000);
                }
            }
        }

        private void TaskCPCInit()
        {
            mReadCPCThread = new Thread(ReadCPCThreadFunc);
            // Uses the same background pattern as the ammeter thread; mTaskEnd is the only exit
            // from its loop.
            mReadCPCThread.IsBackground = true;
            mReadCPCThread.Start();
        }
        /// <summary>
        /// Polls the pressure controller on the same 200 ms and 2 s schedule into
        /// mWorkInfo.cpcPres, unrounded; TestWaitPress compares this value with the target.
        /// </summary>
        void ReadCPCThreadFunc()
        {
            float value = 0;
            while (!mTaskEnd)
            {
                if (mWorkInfo.curState == WORK_STATUS_START)
                {// 任务执行中
                    if (PressureCtrl.GetPressure(PubData.DevUart.presCtrl, PubData.DevType.presCtrl, out value))
                    {
                        mWorkInfo.cpcPres = value;
                        UpdateStatusBar(Const.CELL_INDEX_PRESSURE, "CPC: " + mWorkInfo.cpcPres.ToString(PubData.pressDotNum));
                        mWorkInfo.cpcErrCount = 0;
                    }
                    else
                    {
                        mWorkInfo.cpcErrCount++;
                        TaskError("", "读CPC失败。请确认COM口选择是否正确，且未被其他应用占用。", ref mWorkInfo.cpcErrCount);
                    }
                    Thread.Sleep(200);
                }
                else
                {    // 当前状态为暂停或停止			
                    Thread.Sleep(2000);
                }
            }
        }
        // 测试设置告诉压力到指定值
        bool TestSetPressure(float setPressure)
        {
            // Commands one target pressure. On success it resets the stability counters and
            // timestamps that TestWaitPress uses and advances curTaskStep; on failure the step is
            // unchanged, so the caller's next pass commands the pressure again.
            bool bRes = true;
            int iValveState = 0;

            // 查塔原氦气变送器切换进气排气阀
            if (PubData.Param.sensorType == PubData.SENSOR_TYPE_CHAYA)
            {
                // For CHAYA sensors the valve state follows the sign of the target: 1 for a
                // positive target, -1 for a negative one, and 0 for exactly zero.
                if (setPressure > 0)
                {
                    iValveState = 1;	// 正压1
                }
                else if (setPressure < 0)
                {
                    iValveState = -1;	// 负压-1
                }

                // The valves switch only when this state differs from the last successful switch.
                // Going from +50 to -20 switches from 1 to -1, while going from +50 to +80 leaves
                // them alone.
                if (iValveState != mWorkInfo.lastValveState)
                {
                    // The pressure controller is vented before the valve switch, with a 500 ms
                    // pause on each side of the switch.
                    PressureCtrl.SetVentMode(PubData.DevUart.presCtrl, PubData.DevType.presCtrl);
                    Common.COM_Sleep(500);
                    // If this switch fails, bRes is false and lastValveState is kept. The && below
                    // then skips SetPressure, so the next call tries the switch again.
                    bRes = CtrlBoard.SwitchValveMode(PubData.DevUart.chCtrl, PubData.DevType.chCtrl, iValveState);
                    if (bRes)
                    {// 切换进气排阀成功
                        mWorkInfo.lastValveState = iValveState;
                        Common.COM_Sleep(500);
                    }
                }
            }

            if (bRes && PressureCtrl.SetPressure(PubData.DevUart.presCtrl, PubData.DevType.presCtrl, setPressure))
            {// 设备给定压力成功
                Log_AppendLog("设置压力[" + setPressure.ToString(PubData.pressDotNum) + "]成功");
                // These four values start a fresh wait: TestWaitPress counts stable samples from
                // zero and measures both pressDelay and the log interval from this moment.
                mWorkInfo.totalCnt = 0;		// 计数检查次数
                mWorkInfo.pressSteady = false;	// 压力稳定标志
                mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();	// 压力稳定时间戳
                mWorkInfo.lastLogTimestamp = Common.GetTimeStampSeconds();	// 本次记录时间戳
                mWorkInfo.curTaskStep++;
            }
            else
            {
                Log_AppendLog("设置压力[" + setPressure.ToString(PubData.pressDotNum) + "]失败");
                bRes = false;
            }
            return bRes;
        }
        // 给定压力下读压力稳定后的电流
        bool TestWaitPress(float dstPressure)
        {
            bool bRes = false;		// 是否完成

            // Reads the values cached by the polling threads, so a reading can be up to one poll
            // period old.
            float curPres = mWorkInfo.cpcPres;
            float curfCur = mWorkInfo.ammeterCur;

            uint curTimestamp = Common.GetTimeStampSeconds();
            // The checks run only once per presInterval seconds, and between those times the
            // method returns false without doing anything. As a result, presCheckNum stable
            // readings span roughly presCheckNum times presInterval seconds.
            if (Math.Abs(curTimestamp - mWorkInfo.lastLogTimestamp) >= PubData.Check.presInterval)
            {// 压力读取间隔
                Log_AppendLog("[等待压力稳定]，目标压力:" + dstPressure.ToString(PubData.pressDotNum) + ",当前压力:" + curPres.ToString(PubData.pressDotNum) + ",允许误差:" + PubData.presAllowDiff.ToString() + ",当前电流:" + curfCur.ToString("F3"));

                if (PubData.Param.sensorType == PubData.SENSOR_TYPE_CHAYA)
                {
                    // For CHAYA sensors the sign of the target only chose the valve state in
                    // TestSetPressure, so the comparison uses its magnitude; a target of -30 is
                    // compared as 30.
                    dstPressure = Math.Abs(dstPressure);
                }

                // 稳定判断
                if (!mWorkInfo.pressSteady)
                {// 未稳定
                    // Readings are not counted until pressDelay seconds have passed since
                    // TestSetPressure. Once set, pressSteady stays true until the next
                    // TestSetPressure.
                    if (Math.Abs(curTimestamp - mWorkInfo.lastTimestamp) >= PubData.pressDelay)
                    {// 压力时间是否超限
                        mWorkInfo.pressSteady = true;
                    }
                }

                // A reading outside the allowed difference, or one taken before the delay, clears
                // the count, so only presCheckNum consecutive good checks complete the wait. With
                // presCheckNum 3, the sequence good, good, bad, good still needs two more good
                // checks.
                if (mWorkInfo.pressSteady && Common.CompareValue(dstPressure, curPres, PubData.presAllowDiff, PubData.CALIB_P_COEFF * 100))
                {// 压力稳定，且差值小于允许
                    // Stores the ammeter value taken at each good check; TASK_READ later averages
                    // the first totalCnt entries.
                    mWorkInfo.currents[mWorkInfo.totalCnt++] = curfCur;
                    Log_AppendLog("稳定次数:" + mWorkInfo.totalCnt);

                    if (mWorkInfo.totalCnt >= PubData.Check.presCheckNum)
                    {// 已读取到3次压力值，则切换到固定电流
                        // Keeps totalCnt at presCheckNum, which becomes the sample count passed to
                        // the average in TASK_READ.
                        mWorkInfo.totalCnt = PubData.Check.presCheckNum;
                        Log_AppendLog("压力稳定");
                        bRes = true;
                    }
                }
                else
                {
                    mWorkInfo.totalCnt = 0;
                    Log_AppendLog("稳定次数:" + mWorkInfo.totalCnt);
                }
                mWorkInfo.lastLogTimestamp = Common.GetTimeStampSeconds();	// 本次记录时间戳
            }
            return bRes;
        }
        /// <summary>
        /// With bIsLastCh true, sets the step back to TASK_READY so the next pressure gets set, and
        /// moves presIdx on. After FACTORY_TEST_PRESS_NUM points the up stroke turns into the down
        /// stroke, and the end of the down stroke resets the counters and increments curTask. With
        /// false nothing changes, so the step left at TASK_CONST makes the next channel read at the
        /// same pressure.
        /// </summary>
        public void TaskFactoryTestChangeCh(bool bIsLastCh)
        {
            if (bIsLastCh)
            {
                mWorkInfo.curTaskStep = Const.TASK_READY;
                mWorkInfo.presIdx++;
                if (mWorkInfo.presIdx >= PubData.FACTORY_TEST_PRESS_NUM)
                {// 一个行程完成
                    if (mWorkInfo.direction == Const.TEST_DIR_UP)
                    {
                        mWorkInfo.presIdx = 0;
                        mWorkInfo.direction = Const.TEST_DIR_DOWN;
                        Log_AppendLog("改变行程方向");
                    }
                    else
                    {
                        // Resetting the index, count and direction leaves the state ready for
                        // another factory test run.
                        mWorkInfo.presIdx = 0;
                        mWorkInfo.totalCnt = 0;
                        mWorkInfo.direction = Const.TEST_DIR_UP;
                        mWorkInfo.curTask++;
                        Log_AppendLog("所有行程完成");
                    }
                }
            }
        }
        // 工厂测试
	    public void TaskFactoryTest()
        {
            // Step machine for the two-stroke pressure test, running one step per call. TASK_READY
            // sets the pressure for presIdx, TASK_CONST waits for it to settle, and TASK_READ
            // stores the averaged current and returns to TASK_CONST for the next channel.
            float fTestPressure;
            float fAvCurrent;	// 平均电流
            string dataIdx;
            switch(mWorkInfo.curTaskStep)
            {
            case Const.TASK_READY:
                if(mWorkInfo.presIdx < PubData.FACTORY_TEST_PRESS_NUM)
                {
                    // The up stroke walks testPoint from index 0 upward, and the down stroke walks
                    // it from the last index down. With FACTORY_TEST_PRESS_NUM 5 and presIdx 1,
                    // the down stroke sets testPoint[3].
                    if(mWorkInfo.direction == Const.TEST_DIR_UP)
                    {// 自下往上行程
                        fTestPressure = PubData.Param.testPoint[mWorkInfo.presIdx];
                        Log_AppendLog("[上行程]->设置压力：" + fTestPressure.ToString(PubData.pressDotNum));
                    }
                    else
                    {// 自上往下行程
                        fTestPressure = PubData.Param.testPoint[PubData.FACTORY_TEST_PRESS_NUM - 1 - mWorkInfo.presIdx];
                        Log_AppendLog("[下行程]->设置压力：" + fTestPressure.ToString(PubData.pressDotNum));
                    }
                    // Its result is not used here; if setting fails, curTaskStep stays TASK_READY
                    // and the same pressure is commanded again on the next pass.
                    TestSetPressure(fTestPressure);
                }
                else
                {
                    // Turns or ends the stroke the way TaskFactoryTestChangeCh does, but on
                    // finishing it leaves presIdx, totalCnt and direction as they are.
                    if(mWorkInfo.direction == Const.TEST_DIR_UP)
                    {				
                        mWorkInfo.presIdx = 0;
                        mWorkInfo.direction = Const.TEST_DIR_DOWN;
                        Log_AppendLog("改变行程方向");
                    }
                    else
                    {
                        mWorkInfo.curTask++;
                    }
                }					
                break;
            case Const.TASK_CONST:	// 给定压力下读电流
                if(mWorkInfo.direction == Const.TEST_DIR_UP)
                {// 自下往上行程
                    fTestPressure = PubData.Param.testPoint[mWorkInfo.presIdx];
                }
                else
                {// 自上往下行程
                    fTestPressure = PubData.Param.testPoint[PubData.FACTORY_TEST_PRESS_NUM - 1 - mWorkInfo.presIdx];
                }
                // Works out the same target as TASK_READY. TestWaitPress returns true only after
                // enough consecutive stable checks, and until then the step stays here.
                if (TestWaitPress(fTestPressure))
                {
                    mWorkInfo.curTaskStep++;
                }
                break;
            // Column names number the test points from 1 in testPoint order for both strokes. Up
            // stroke presIdx 0 gives U_A1, and down stroke presIdx 0, which used the last point,
            // gives D_A5 when FACTORY_TEST_PRESS_NUM is 5.
            case Const.TASK_READ:
                if(mWorkInfo.direction == Const.TEST_DIR_UP)	// 下表从0开始
                    dataIdx = "U_A" + (mWorkInfo.presIdx + 1).ToString();
                else
                    dataIdx = "D_A" + (PubData.FACTORY_TEST_PRESS_NUM - mWorkInfo.presIdx).ToString();

                // Averages the totalCnt samples collected by TestWaitPress; the count is then
                // cleared for the next channel.
                fAvCurrent = Common.CalcAvageValue(mWorkInfo.currents, mWorkInfo.totalCnt);
                Log_AppendLog("记录测试数据，通道：" + (mWorkInfo.devIdx + 1) + ", A：" + fAvCurrent.ToString("F3"));
                UpdateDataTable(mWorkInfo.devIdx, dataIdx, fAvCurrent.ToString("F3"));

                mWorkInfo.totalCnt = 0;		// 计数检查次数
                // Going back to TASK_CONST rather than TASK_READY keeps the pressure for the next
                // channel. pressSteady is still true, so that channel skips the pressDelay wait
                // and needs only the consecutive good checks.
                mWorkInfo.curTaskStep = Const.TASK_CONST;
                mWorkInfo.lastLogTimestamp = Common.GetTimeStampSeconds();	// 本次记录时间戳
                mWorkInfo.bSwNextChannel = true;
                break;
            // TASK_SECTION_CHANGE and unknown steps do nothing, so calls in those steps leave all
            // state as it is.
            case Const.TASK_SECTION_CHANGE:
                break;
            default:
                break;
            }
        }
        // 判断当前是否需要切换通道
        private bool TaskScanAfterChangeCh(byte devIdx)
        {
            // Probes the channel just switched to with a broadcast HART command 0 and records
            // whether a device answered. It also stores the device's five-byte long address and,
            // when data[18] equals MFR_ZENTANIA_ID, the board and sensor serial numbers. bRes is
            // never changed, so the result is true in both branches; online state is reported
            // through mWorkInfo.online and select.
            bool bRes = true;
            string sBoardSN = "";
            string sSensorSN = "";

            mWorkInfo.online[devIdx] = HartCmd0(PubData.DevUart.hart, Const.BROADCAST);
            if (mWorkInfo.online[devIdx])
            {// 设备应答
                // The long address is copied from bytes 1, 2, 9, 10 and 11 of the parsed response,
                // and later HART commands for this channel use mWorkInfo.longAddr.
                mWorkInfo.mfrID[devIdx] = Hart.mHartFrame.data[1];
                mWorkInfo.longAddr[devIdx][0] = Hart.mHartFrame.data[1];
                mWorkInfo.longAddr[devIdx][1] = Hart.mHartFrame.data[2];
                mWorkInfo.longAddr[devIdx][2] = Hart.mHartFrame.data[9];
                mWorkInfo.longAddr[devIdx][3] = Hart.mHartFrame.data[10];
                mWorkInfo.longAddr[devIdx][4] = Hart.mHartFrame.data[11];
                Log_AppendLog("通道[" + (devIdx + 1) + "]->在线");
                UpdateDataTable(devIdx, "status", "在线");
                UpdateDataTable(devIdx, "select", "true");
                mWorkInfo.select[devIdx] = true;

                // 是否VLink自身扩展指令集
                if (Hart.mHartFrame.data[18] == PubData.MFR_ZENTANIA_ID)
                {
                    // 读取变送器板卡号和敏感元件SN，存序列号数据
                    if (HartCmd130_ReadSN(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx]))
                    {
                        // Both serial numbers are 12-byte ASCII fields at offsets 28 and 40 of the
                        // command 130 response; if that command fails, the serial columns are not
                        // updated and the channel stays selected.
                        sBoardSN = Hart.HART_PickASCII(Hart.mHartFrame.data, 28, 12); // info->收发板卡SN码
                        UpdateDataTable(devIdx, "boardSN", sBoardSN);
                        sSensorSN = Hart.HART_PickASCII(Hart.mHartFrame.data, 40, 12);	 // info->敏感元件SN码
                        UpdateDataTable(devIdx, "sensorSN", sSensorSN);
                    }
                }
            }
            else
            {
                Log_AppendLog("通道[" + (devIdx + 1) + "]->离线");
                UpdateDataTable(devIdx, "status", "离线");
                UpdateDataTable(devIdx, "select", "false");     // 离线不选择
                mWorkInfo.select[devIdx] = false;
            }
            return bRes;
        }
        // 扫描识别变送器
        private bool TaskScanDevice(byte devIdx)
        {
            // Switches the control board to devIdx with the IIC channel type and scans the channel
            // only if that works. A failed switch raises ctrlBoxErrCount, passes it to TaskError
            // and deselects the channel, so later tasks skip it.
            bool bRes = true;

            Log_AppendLog("[切换通道]->" + (devIdx + 1));
            if (CtrlBoard.SwitchDevChannel(PubData.DevUart.chCtrl, PubData.DevType.chCtrl, devIdx, Const.CHANNEL_TYPE_IIC))
            {
                bRes = TaskScanAfterChangeCh(devIdx);
                mWorkInfo.ctrlBoxErrCount = 0;
            }
            else
            {
                mWorkInfo.ctrlBoxErrCount++;
                TaskError("[扫描变送器]", "切换通道失败", ref mWorkInfo.ctrlBoxErrCount);
                mWorkInfo.select[devIdx] = false;
                bRes = false;
            }
            return bRes;
        }
        // 写工厂测试量程
	    private bool FTestPreWrite(byte devIdx)
        {
            // Unselected channels return true at once, so the sequence moves past them instead of
            // retrying.
            if (!mWorkInfo.select[devIdx])
            {// 其中某通道离线就跳过，不写工厂量程
		        return true;
            }

            // 先读取
            if (HartCmd15(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx]))
            {
		        // The unit byte sits at data offset 2 and the two floats at offsets 3 and 7. These
		        // fields are what FTestWriteBack writes back, so they are read before the test
		        // range is written over them.
		        mWorkInfo.pvUnit[devIdx] = Hart.mHartFrame.data[2];
		        mWorkInfo.URV[devIdx] = Hart.HART_PickFloat(Hart.mHartFrame.data,3);
		        mWorkInfo.LRV[devIdx] = Hart.HART_PickFloat(Hart.mHartFrame.data,7);
            }
            else
            {
		        Log_AppendLog("通道[" + (devIdx+1) + "]->读[量程]失败");
		        return false;
            }

            // 设置测试量程，单位为kPa、KPA
            if (HartCmd35(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], (byte)PubData.HartUnit.UNIT_kPa, PubData.Param.testUpper, PubData.Param.testLower))
            {
		        // The test range is written in kPa from PubData.Param.testUpper and testLower,
		        // whatever unit the device used before.
		        Log_AppendLog("通道[" + (devIdx+1) + "]->写[测试量程]成功");
            }
            else
            {
                Log_AppendLog("通道[" + (devIdx+1) + "]->写[测试量程]失败");
		        return false;
            }
	        return true;
        }
        // 回写单位、量程、漂移数据
	    private bool FTestWriteBack(byte devIdx)
        {
            // Writes the unit, URV and LRV saved by FTestPreWrite with command 35; as with the
            // other tasks, unselected channels return true.
            if (!mWorkInfo.select[devIdx])
            {// 其中某通道离线就跳过，不写工厂量程
                return true;
            }

            if (HartCmd35(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], mWorkInfo.pvUnit[devIdx], mWorkInfo.URV[devIdx], mWorkInfo.LRV[devIdx]))
            {
		        Log_AppendLog("通道[" + (devIdx+1) + "]->回写[单位、量程]成功");
            }
            else
            {
		        Log_AppendLog("通道[" + (devIdx+1) + "]->回写[单位、量程]失败");
		        return false;
            }
	        return true;
        }
        // 写完整参数
        bool TaskWriteParam(byte devIdx)
        {
            // Writes the full parameter set in a fixed order and stops at the first failure: unit
            // with command 44, range with command 35, tag, descriptor and date with command 18,
            // then message with command 17. A failure returns false and the task repeats, so a
            // retry starts again from the unit write.
            if (!mWorkInfo.select[devIdx])
            {// 其中某通道离线就跳过，不写工厂量程
                return true;
            }

            // 单位
            if (HartCmd44(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx]))
            {
                Log_AppendLog("通道[" + (devIdx + 1) + "]->写[单位]成功");
            }
            else
            {
                Log_AppendLog("通道[" + (devIdx + 1) + "]->写[单位]失败");
                return false;
            }

            // 量程
            if (HartCmd35(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx]))
            {
                Log_AppendLog("通道[" + (devIdx + 1) + "]->写[量程]成功");
            }
            else
            {
                Log_AppendLog("通道[" + (devIdx + 1) + "]->写[量程]失败");
                return false;
            }
            // 传感器单元位号、描述符、出厂日期
            if (PubData.Param.tags[devIdx] != null && PubData.Param.tags[devIdx] != "")
            {
                // A non-empty per-channel tag takes priority over the shared PubData.Param.tag; a
                // null or empty one falls back to the shared tag.
                if (HartCmd18(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], PubData.Param.tags[devIdx]))
                {
                    Log_AppendLog("通道[" + (devIdx + 1) + "]->写[位号、描述、日期]成功");
                }
                else
                {
                    Log_AppendLog("通道[" + (devIdx + 1) + "]->写[位号、描述、日期]失败");
                    return false;
                }
            }
            else
            {
                if (HartCmd18(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], PubData.Param.tag))
                {
                    Log_AppendLog("通道[" + (devIdx + 1) + "]->写[位号、描述、日期]成功");
                }
                else
                {
                    Log_AppendLog("通道[" + (devIdx + 1) + "]->写[位号、描述、日期]失败");
                    return false;
                }
            }
            // 写消息
            if (HartCmd17(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx]))
            {
                Log_AppendLog("通道[" + (devIdx + 1) + "]->写[消息]成功");
            }
            else
            {
                Log_AppendLog("通道[" + (devIdx + 1) + "]->写[消息]失败");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Puts the transmitter into fixed-current mode at fFixCurrent with command 40. On success
        /// it resets the sample count, retry count, stability flag and timestamp for
        /// CurrentTrimWaitCurrent and advances the step; on failure the step stays, so the next
        /// call sends the command again.
        /// </summary>
        void CurrentTrimFixCurrent(byte devIdx, float fFixCurrent)
        {
            if (HartCmd40(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], fFixCurrent))
            {
                Log_AppendLog("通道[" + (devIdx + 1) + "]->进入" + fFixCurrent.ToString("F3") + "mA固定电流模式");
                mWorkInfo.totalCnt = 0;		// 计数检查次数
                mWorkInfo.retryNum = 0;		// 失败重试次数
                mWorkInfo.currentSteady = false;		// 电流稳定标志
                mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();	// 电流稳定时间戳
                mWorkInfo.curTaskStep++;
            }
            else
            {
                Log_AppendLog("通道[" + (devIdx + 1) + "]->设置" + fFixCurrent.ToString("F3") + "mA固定电流失败");
            }
        }
        /// <summary>
        /// Waits for the loop current to settle, then takes currentCheckNum ammeter samples into
        /// mWorkInfo.currents and advances curTaskStep once all of them are held.
        /// </summary>
        void CurrentTrimWaitCurrent()
        {
            // While still within currentDelay of the fixed-current command, the count is cleared.
            // Once the delay has passed, currentSteady is set, this branch is skipped and
            // sampling starts.
            if (!mWorkInfo.currentSteady && (Math.Abs(Common.GetTimeStampSeconds() - mWorkInfo.lastTimestamp) < PubData.Check.currentDelay))
            {// 电流还不稳
                mWorkInfo.totalCnt = 0;		// 计数检查次数
                // 日夸记录
                if (Math.Abs(Common.GetTimeStampSeconds() - mWorkInfo.lastLogTimestamp) >= Const.LOW_LOG_INTERVAL)
                {
                    // During the wait the current is logged at most once every LOW_LOG_INTERVAL
                    // seconds.
                    mWorkInfo.lastLogTimestamp = Common.GetTimeStampSeconds();	// 本次记录时间戳
                    Log_AppendLog("等待电流稳定->" + mWorkInfo.ammeterCur.ToString("F3"));
                }
            }
            else
            {
                // Set on the first call after the delay, so later calls stay in this branch even
                // though lastTimestamp is now reused as the time of the last sample.
                mWorkInfo.currentSteady = true;		// 电流稳定标志
                if (mWorkInfo.totalCnt < PubData.Check.currentCheckNum)
                {// 未检查次数未达到设定值
                    // Timestamps are integers and the test is strictly greater, so with
                    // currentInterval 1 consecutive samples are at least 2 apart. The first sample
                    // is taken at once when currentDelay is already larger than currentInterval.
                    if (Math.Abs(Common.GetTimeStampSeconds() - mWorkInfo.lastTimestamp) > PubData.Check.currentInterval)
                    {
                        mWorkInfo.currents[mWorkInfo.totalCnt++] = mWorkInfo.ammeterCur;
                        Log_AppendLog("记录本次电流：" + mWorkInfo.ammeterCur.ToString("F3"));
                        mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();	// 电流稳定时间戳
                    }
                }
                else
                {
                    // Advances only on the call after the last sample has been taken.
                    mWorkInfo.curTaskStep++;
                }
            }
        }
        // 检查微调结果，返回true 微调成功， false 微调失败
        bool CurrentTrimCheck(byte devIdx, float fTrimCurrent)
        {
            // Collects currentCheckNum samples with the same spacing as CurrentTrimWaitCurrent,
            // then compares their average with fTrimCurrent. Within tolerance it leaves
            // fixed-current mode and returns true with the step at TASK_READY. Outside tolerance
            // it counts a retry and sends the step back to TASK_FIX; every other path returns
            // false.
            bool bRes = false;
            if (mWorkInfo.totalCnt < PubData.Check.currentCheckNum)
            {// 未检查次数未达到设定值
                if (Math.Abs(Common.GetTimeStampSeconds() - mWorkInfo.lastTimestamp) > PubData.Check.currentInterval)
                {
                    mWorkInfo.currents[mWorkInfo.totalCnt++] = mWorkInfo.ammeterCur;
                    Log_AppendLog("[检查微调结果]->记录本次电流：" + mWorkInfo.ammeterCur.ToString("F3"));
                    mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();	// 电流稳定时间戳
                }
            }
            else
            {
                // 计算均值
                float fAvCurrent = Common.CalcAvageValue(mWorkInfo.currents, mWorkInfo.totalCnt);
                // The deviation is rounded to BIAS_POINT_NUM decimals before the test. The
                // tolerance is PubData.Param.deviation times 16, so a deviation setting of 0.001
                // allows a difference of 0.016.
                float deviation = (float)Math.Round(Math.Abs(fAvCurrent - fTrimCurrent), Const.BIAS_POINT_NUM);
                Log_AppendLog("微调后，电流误差：" + deviation.ToString("F3"));
                // 比对每次微调后电流值误差值最接近预设电流值
                if (deviation <= (PubData.Param.deviation * 16))
                {// 比对成功
                    Log_AppendLog("通道[" + (devIdx + 1) + "]->微调成功，退出固定电流");
                    // Command 40 with 0 leaves fixed-current mode. If this fails, totalCnt stays
                    // at currentCheckNum, so the next call averages the same samples again and
                    // retries the exit.
                    if (HartCmd40(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], 0))
                    {
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->退出固定电流成功");
                        mWorkInfo.totalCnt = 0;		// 计数检查次数
                        mWorkInfo.curTaskStep = Const.TASK_READY;
                        bRes = true;
                    }
                    else
                    {
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->退出固定电流失败");
                    }
                }
                else
                {
                    mWorkInfo.totalCnt = 0;		// 计数检查次数
                    mWorkInfo.retryNum++;		// 失败重试次数
                    // Restarting at TASK_FIX with a fresh timestamp and a zero count means the
                    // trim is redone and a full new set of samples is taken afterwards.
                    mWorkInfo.curTaskStep = Const.TASK_FIX;
                    mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();	// 电流稳定时间戳
                    Log_AppendLog("通道[" + (devIdx + 1) + "]->微调后偏差太大，重试：" + mWorkInfo.retryNum);
                }
            }
            return bRes;
        }
    }
}
