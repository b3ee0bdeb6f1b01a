/*
 * Calibrates HART pressure transmitters channel by channel. The loop-current trims at 4 and 20 mA,
 * the PV zero and the lower and upper sensor trims each run as a step machine that moves one step
 * per call through the shared mWorkInfo state: curTaskStep, totalCnt, retryNum, timestamps and the
 * sample arrays. A sensor task commands a pressure with SensorTrimSetPressure and waits for a
 * stable run of readings with SensorTrimWaitPress. It then sends a HART trim and checks the
 * resulting ammeter current with SensorTrimCheck. The HartCmd methods that carry data fill the
 * static mHartDataBuf from offset 0 and pass it to Hart.DoCommand. The report methods load a
 * results workbook into mTestDataTable and derive per-point error, hysteresis and an OK/NG
 * verdict.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraEditors;
using FenvoVel;
using System.Media;
using Spire.Xls;
using System.Management;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace ZentaNia
{
    public partial class ZentaNia : DevExpress.XtraEditors.XtraForm, IMessageFilter
    {
        #region 仪器仪表校准任务
        //设备4mA电流微调
        private bool Task4mATrim(byte devIdx)
        {
            // Each call runs only the action for the current mWorkInfo.curTaskStep on channel
            // devIdx. It returns true only when the whole sequence ends or the channel is
            // unselected. A false result covers both a sequence still in progress and a failed
            // HART command; in either case the same step runs again on the next call.
            bool bRet = false;
            //未勾选设备不作处理，直接返回成功
            if (mWorkInfo.select[devIdx] != true)
            {
                return true;
            }

            // The SET and WAIT steps are handed to the CurrentTrim helpers, while DO and CHECK are
            // handled here. A step advances only when its action succeeds.
            switch (mWorkInfo.curTaskStep)
            {
                case TASK_STEP_SET://设置电流
                    CurrentTrimFixCurrent(devIdx, PubData.CURRENT_4MA);
                    break;
                case TASK_STEP_WAIT:
                    CurrentTrimWaitCurrent();
                    break;
                case TASK_STEP_DO://设置.000微调电流
                    // Averages the first totalCnt entries of mWorkInfo.currents and sends that
                    // value with HART command 45, the loop-current zero trim. For example,
                    // readings 4.012 and 4.008 give 4.010 mA as the measured value.
                    float avgValue = Common.CalcAvageValue(mWorkInfo.currents, mWorkInfo.totalCnt);
                    if (HartCmd45(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], avgValue))
                    {
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->[4mA微调]->成功");
                        // totalCnt is zeroed so the check step fills the sample array from index
                        // 0. lastTimestamp restarts the interval that the check step measures
                        // from.
                        mWorkInfo.totalCnt = 0;
                        mWorkInfo.curTaskStep++;
                        mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();
                    }
                    else
                    {
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->[4mA微调]->失败");
                    }
                    break;
                case TASK_STEP_CHECK:
                    // Checks keep running until retryNum reaches PubData.Param.retryNum. After
                    // that, command 40 is sent with 0 to leave fixed-current mode, and the step
                    // returns to SET so a later trim on this channel starts over. If that command
                    // fails, the step stays at CHECK and the command is sent again on the next
                    // call.
                    if (mWorkInfo.retryNum < PubData.Param.retryNum)
                    {
                        bRet = CurrentTrimCheck(devIdx, PubData.CURRENT_4MA);
                    }
                    else
                    {
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->微调完成，退出固定电流");
                        if (HartCmd40(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], 0))
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->退出固定电流成功");
                            mWorkInfo.totalCnt = 0;
                            mWorkInfo.curTaskStep = TASK_STEP_SET;
                            bRet = true;
                        }
                        else
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->退出固定电流失败");
                        }
                    }
                    break;
            }
            return bRet;
        }

        //设备20mA电流微调
        private bool Task20mATrim(byte devIdx)
        {
            // Uses the same step machine as Task4mATrim, but the fixed current is CURRENT_20MA and
            // the trim goes out as HART command 46, the loop-current gain trim, instead of 45.
            bool bRet = false;
            //未勾选设备不作处理，直接返回成功
            if (mWorkInfo.select[devIdx] != true)
            {
                return true;
            }

            switch (mWorkInfo.curTaskStep)
            {
                case TASK_STEP_SET://设置电流
                    CurrentTrimFixCurrent(devIdx, PubData.CURRENT_20MA);
                    break;
                case TASK_STEP_WAIT:
                    CurrentTrimWaitCurrent();
                    break;
                case TASK_STEP_DO://设置.000微调电流
                    // The averaged reading is the device's measured top-of-range current. For
                    // example, readings 19.990 and 19.994 send 19.992 mA.
                    float avgValue = Common.CalcAvageValue(mWorkInfo.currents, mWorkInfo.totalCnt);
                    if (HartCmd46(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], avgValue))
                    {
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->[20mA微调]->成功");
                        mWorkInfo.totalCnt = 0;
                        mWorkInfo.curTaskStep++;
                        mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();
                    }
                    else
                    {
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->[20mA微调]->失败");
                    }
                    break;
                case TASK_STEP_CHECK:
                    // Exits in the same way as the 4 mA task: after the last retry, command 40
                    // with 0 is sent and the step resets to SET, but only once that command
                    // succeeds.
                    if (mWorkInfo.retryNum < PubData.Param.retryNum)
                    {
                        bRet = CurrentTrimCheck(devIdx, PubData.CURRENT_20MA);
                    }
                    else
                    {
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->微调完成，退出固定电流");
                        if (HartCmd40(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], 0))
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->退出固定电流成功");
                            mWorkInfo.totalCnt = 0;
                            mWorkInfo.curTaskStep = TASK_STEP_SET;
                            bRet = true;
                        }
                        else
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->退出固定电流失败");
                        }
                    }
                    break;
            }
            return bRet;
        }

        //传感器压力补偿数据校准 设置目标压力
        private bool SensorTrimSetPressure(float setPressure)
        {
            // Commands the pressure controller to setPressure. On success it resets the sampling
            // counters and advances curTaskStep by one. On failure the step is left unchanged, so
            // the caller's next call repeats the whole attempt. The sensor tasks ignore the return
            // value and rely on the step change.
            bool bRet = true;
            // The state comes from the sign of the target: -5 gives -1, 0 gives 0 and 12.5 gives
            // 1. Only differential sensors use it.
            int targetValveState = 0;//0中间模式 1正压 -1负压

            if (PubData.Param.sensorType == PubData.SENSOR_TYPE_CHAYA)
            {//差压传感器，需要切换正负压阀门
                if (setPressure > 0)
                {
                    targetValveState = 1;
                }
                else if (setPressure < 0)
                {
                    targetValveState = -1;
                }
                // Valves are switched only when the needed state differs from the last successful
                // switch. The controller is vented and given 500 ms before the switch.
                // lastValveState changes only on success, so a failed switch is tried again on the
                // next call.
                if (targetValveState != mWorkInfo.lastValveState)
                {
                    PressureCtrl.SetVentMode(PubData.DevUart.presCtrl, PubData.DevType.presCtrl);
                    Common.COM_Sleep(500);
                    bRet = CtrlBoard.SwitchValveMode(PubData.DevUart.chCtrl, PubData.DevType.chCtrl, targetValveState);
                    if (bRet)
                    {
                        mWorkInfo.lastValveState = targetValveState;
                        Common.COM_Sleep(500);
                    }
                }
            }

            // Because of the short-circuit, a failed valve switch skips SetPressure entirely and
            // falls through to the failure log.
            if (bRet && PressureCtrl.SetPressure(PubData.DevUart.presCtrl, PubData.DevType.presCtrl, setPressure))
            {
                Log_AppendLog("设置压力[" + setPressure.ToString(PubData.pressDotNum) + "]成功");
                // Clearing pressSteady and stamping lastTimestamp restarts the settling delay that
                // SensorTrimWaitPress measures. lastLogTimestamp starts its polling interval, and
                // retryNum is reset for the new set point.
                mWorkInfo.totalCnt = 0;
                mWorkInfo.retryNum = 0;
                mWorkInfo.pressSteady = false;
                mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();
                mWorkInfo.lastLogTimestamp = Common.GetTimeStampSeconds();
                mWorkInfo.curTaskStep++;
            }
            else
            {
                Log_AppendLog("设置压力[" + setPressure.ToString(PubData.pressDotNum) + "]失败");
                bRet = false;
            }
            return bRet;
        }

        //传感器校准 压力检查
        private bool SensorTrimWaitPress(float dstPressure)
        {
            // Can be called on every pass, but it only acts once every presInterval seconds. It
            // returns true when presCheckNum consecutive in-tolerance samples have been taken
            // after the settling delay. It leaves those samples in pressures[0..totalCnt) and does
            // not reset totalCnt, so the trim step can average them.
            bool bRet = false;
            // The controller reading is taken once at entry and used for both the log line and the
            // comparison.
            float chPress = mWorkInfo.cpcPres;
            uint curStamp = Common.GetTimeStampSeconds();
            if (Math.Abs(curStamp - mWorkInfo.lastLogTimestamp) >= PubData.Check.presInterval)
            {
                Log_AppendLog("[等待压力稳定]，目标压力:" + dstPressure.ToString(PubData.pressDotNum) +
                    ",当前压力:" + chPress.ToString(PubData.pressDotNum) + ",允许误差:" + PubData.presAllowDiff.ToString());
                if (PubData.Param.sensorType == PubData.SENSOR_TYPE_CHAYA)
                {//差压传感器，按压力绝对值比较
                    // For a differential sensor, only the target is reduced to its magnitude. For
                    // example, a target of -50 is compared as 50, while chPress is used as read.
                    dstPressure = Math.Abs(dstPressure);
                }

                // pressSteady becomes true once lastTimestamp is at least pressDelay seconds old,
                // and it stays true until the next SensorTrimSetPressure. It is only tested at
                // polling ticks. With pressDelay 10 and presInterval 3, the ticks fall at 3, 6, 9
                // and 12 seconds, so settling is declared at 12.
                if (!mWorkInfo.pressSteady)
                {//还没开始稳定
                    if (Math.Abs(curStamp - mWorkInfo.lastTimestamp) >= PubData.pressDelay)
                    {
                        mWorkInfo.pressSteady = true;
                    }
                }
                if (mWorkInfo.pressSteady && Common.CompareValue(dstPressure, chPress, PubData.presAllowDiff, PubData.CALIB_P_COEFF * 100))
                {
                    // The sample goes in at index totalCnt before the increment. With presCheckNum
                    // 5, indices 0 to 4 are filled and true is returned on the fifth consecutive
                    // sample.
                    mWorkInfo.pressures[mWorkInfo.totalCnt++] = chPress;
                    Log_AppendLog("稳定次数:" + mWorkInfo.totalCnt);
                    if (mWorkInfo.totalCnt >= PubData.Check.presCheckNum)
                    {
                        Log_AppendLog("压力稳定");
                        bRet = true;
                    }
                }
                else
                {
                    // An out-of-tolerance sample, or any sample taken before settling, resets the
                    // run to zero. Stability therefore needs an unbroken run, and later samples
                    // overwrite the array from index 0.
                    mWorkInfo.totalCnt = 0;
                    Log_AppendLog("稳定次数:" + mWorkInfo.totalCnt);
                }
                mWorkInfo.lastLogTimestamp = Common.GetTimeStampSeconds();
            }
            return bRet;
        }

        //传感器校准数据准确性检查
        private bool SensorTrimCheck(byte devIdx, float fDstCurrent)
        {
            // Works in two phases keyed on totalCnt. Each call first records the ammeter current,
            // at most once per interval, until currentCheckNum samples exist. The next call
            // evaluates them. With currentCheckNum 3, three recording calls are followed by an
            // evaluating one.
            bool bRet = false;
            if (mWorkInfo.totalCnt < PubData.Check.currentCheckNum)
            {
                //每隔一定时间记录一次电流值
                if (Math.Abs(Common.GetTimeStampSeconds() - mWorkInfo.lastTimestamp) > PubData.Check.currentInterval)
                {
                    // A sample is taken only when strictly more than currentInterval seconds have
                    // passed since lastTimestamp, so calls in between do nothing.
                    mWorkInfo.currents[mWorkInfo.totalCnt++] = mWorkInfo.ammeterCur;
                    Log_AppendLog("[检查微调结果]->记录本次电流：" + mWorkInfo.ammeterCur.ToString("F3"));
                    mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();
                }
            }
            else
            {
                // Example: readings 12.010, 12.006 and 12.008 average 12.008. Against a 12.000
                // target, the error rounded to BIAS_POINT_NUM places is 0.008. With deviation
                // 0.001 the limit is 0.016, so the check passes.
                float avgValue = Common.CalcAvageValue(mWorkInfo.currents, mWorkInfo.totalCnt);
                //这里的PubData.Param.deviation换算成实际精度，应该是实际精度的一半，所以这里直接乘16
                float fPrec = (float)Math.Round(Math.Abs(avgValue - fDstCurrent), Const.BIAS_POINT_NUM);
                Log_AppendLog("微调后，电流误差：" + fPrec.ToString("F3"));
                if (fPrec <= PubData.Param.deviation * 16)
                {
                    Log_AppendLog("通道[" + (devIdx + 1) + "]->微调成功");
                    mWorkInfo.totalCnt = 0;
                    // On a pass the step returns to SET and retryNum is left as it was.
                    mWorkInfo.curTaskStep = TASK_STEP_SET;
                    bRet = true;
                }
                else
                {
                    // On a failure, retryNum counts the attempt and the step goes back to WAIT.
                    // The sensor tasks therefore wait for stable pressure and trim again, and they
                    // stop calling this check once retryNum reaches PubData.Param.retryNum.
                    mWorkInfo.totalCnt = 0;
                    mWorkInfo.retryNum++;
                    mWorkInfo.curTaskStep = TASK_STEP_WAIT;  //重新开始本轮测试
                    mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();
                    Log_AppendLog("通道[" + (devIdx + 1) + "]->微调后偏差太大，重试：" + mWorkInfo.retryNum);
                }
            }
            return bRet;
        }
        #endregion

        #region 传感器校准任务
        //传感器 PV校零
        private bool TaskPvZero(byte devIdx)
        {
            // Zeroes the PV of channel devIdx. SET commands 0 pressure and WAIT waits for it to
            // hold steady. DO sends HART command 43, which makes the present reading the device's
            // zero. CHECK compares the loop current with the value expected for zero pressure.
            bool bRet = false;
            //未勾选设备不作处理，直接返回成功
            if (mWorkInfo.select[devIdx] != true)
            {
                return true;
            }

            switch (mWorkInfo.curTaskStep)
            {
                case TASK_STEP_SET://设置目标压力
                    Log_AppendLog("[PV调零]->设置压力0.000");
                    // The return value is ignored. SensorTrimSetPressure advances the step itself
                    // on success, and on failure this step simply repeats.
                    SensorTrimSetPressure(0);
                    break;
                case TASK_STEP_WAIT://等待压力稳定
                    if (SensorTrimWaitPress(0))
                    {
                        // The pressure samples gathered while waiting are left in place. Command
                        // 43 carries no value, so the zero step does not average them.
                        mWorkInfo.curTaskStep++;
                    }
                    break;
                case TASK_STEP_DO://PV调零
                    if (HartCmd43(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx]))
                    {
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->[PV调零]->成功");
                        mWorkInfo.totalCnt = 0;
                        mWorkInfo.curTaskStep++;
                        mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();
                    }
                    else
                    {
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->[PV调零]->失败");
                    }
                    break;
                case TASK_STEP_CHECK://检查微调结果
                    if (mWorkInfo.retryNum < PubData.Param.retryNum)
                    {
                        //这里的4.000 和 20.000是传感器校准点的电流值
                        //和 TaskUpperTrim和TaskLowerTrim是相关的，确保0和上下限压力对应的电流值（4-20mA）
                        float fDstCurrnet = PubData.CURRENT_4MA + (0 - PubData.Param.testLower) / (PubData.Param.testUpper - PubData.Param.testLower) * 16;
                        bRet = SensorTrimCheck(devIdx, fDstCurrnet);
                    }
                    else
                    {
                        // Once the retries are used up, the task still returns true. It also
                        // clears totalCnt and retryNum and leaves the step at WAIT.
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->[PV调零]完成");
                        mWorkInfo.totalCnt = 0;
                        mWorkInfo.retryNum = 0;
                        mWorkInfo.curTaskStep = TASK_STEP_WAIT;
                        bRet = true;
                    }
                    break;
            }
            return bRet;
        }

        //传感器 下限点PV微调
        private bool TaskLowerTrim(byte devIdx)
        {
            // Follows the same step order as TaskPvZero, with lowerTrimVal as the target pressure
            // and a trim command chosen by the device's manufacturer ID.
            bool bRet = false;
            //未勾选设备不作处理，直接返回成功
            if (mWorkInfo.select[devIdx] != true)
            {
                return true;
            }

            switch (mWorkInfo.curTaskStep)
            {
                case TASK_STEP_SET://设置目标压力
                    Log_AppendLog("[低点微调]->设置压力" + PubData.Param.lowerTrimVal);
                    SensorTrimSetPressure(PubData.Param.lowerTrimVal);
                    break;
                case TASK_STEP_WAIT://等待压力稳定
                    if (SensorTrimWaitPress(PubData.Param.lowerTrimVal))
                    {
                        mWorkInfo.curTaskStep++;
                    }
                    break;
                case TASK_STEP_DO://设置微调压力
                    // Devices whose mfrID equals PubData.MFR_ZENTANIA_ID get command 152 with the
                    // configured lowerTrimVal. All others get command 131 with the averaged
                    // measured pressure, so those devices are trimmed to what the controller read
                    // rather than to the set point.
                    if (mWorkInfo.mfrID[devIdx] == PubData.MFR_ZENTANIA_ID)//指定厂商的变送器
                    {
                        float fTrimVal = PubData.Param.lowerTrimVal;
                        if (HartCmd152(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], fTrimVal))
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->[低点微调]->成功");
                            mWorkInfo.totalCnt = 0;
                            mWorkInfo.curTaskStep++;
                            mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();
                        }
                        else
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->[低点微调]->失败");
                        }
                    }
                    else
                    {
                        // Averages pressures[0..totalCnt), the steady readings SensorTrimWaitPress
                        // collected at this set point.
                        float avgValue = Common.CalcAvageValue(mWorkInfo.pressures, mWorkInfo.totalCnt);
                        // The request is 5 bytes: the pressure unit code followed by the averaged
                        // pressure as a float.
                        if (HartCmd131(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], avgValue))
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->[低点微调]->成功");
                            mWorkInfo.totalCnt = 0;
                            mWorkInfo.curTaskStep++;
                            mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();
                        }
                        else
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->[低点微调]->失败");
                        }
                    }
                    break;
                case TASK_STEP_CHECK://检查微调结果
                    if (mWorkInfo.retryNum < PubData.Param.retryNum)
                    {
                        //这里的4.000 和 20.000是传感器校准点的电流值
                        float fDstCurrnet = PubData.CURRENT_4MA + (PubData.Param.lowerTrimVal - PubData.Param.LRV) / (PubData.Param.URV - PubData.Param.LRV) * 16;
                        bRet = SensorTrimCheck(devIdx, fDstCurrnet);
                    }
                    else
                    {
                        // As with the other sensor tasks, running out of retries is reported as
                        // completion, with the counters cleared.
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->[低点微调]完成");
                        mWorkInfo.totalCnt = 0;
                        mWorkInfo.retryNum = 0;
                        mWorkInfo.curTaskStep = TASK_STEP_WAIT;
                        bRet = true;
                    }
                    break;
            }
            return bRet;
        }

        //传感器 上限点PV微调
        private bool TaskUpperTrim(byte devIdx)
        {
            // Mirrors TaskLowerTrim at upperTrimVal. It sends command 151 to devices with the
            // matching manufacturer ID and command 130 with the averaged pressure to all others.
            bool bRet = false;
            //未勾选设备不作处理，直接返回成功
            if (mWorkInfo.select[devIdx] != true)
            {
                return true;
            }

            switch (mWorkInfo.curTaskStep)
            {
                case TASK_STEP_SET://设置目标压力
                    Log_AppendLog("[高点微调]->设置压力" + PubData.Param.upperTrimVal);
                    SensorTrimSetPressure(PubData.Param.upperTrimVal);
                    break;
                case TASK_STEP_WAIT://等待压力稳定
                    if (SensorTrimWaitPress(PubData.Param.upperTrimVal))
                    {
                        mWorkInfo.curTaskStep++;
                    }
                    break;
                case TASK_STEP_DO://设置微调压力
                    if (mWorkInfo.mfrID[devIdx] == PubData.MFR_ZENTANIA_ID)//指定厂商的变送器
                    {
                        float fTrimVal = PubData.Param.upperTrimVal;
                        if (HartCmd151(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], fTrimVal))
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->[高点微调]->成功");
                            mWorkInfo.totalCnt = 0;
                            mWorkInfo.curTaskStep++;
                            mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();
                        }
                        else
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->[高点微调]->失败");
                        }
                    }
                    else
                    {
                        float avgValue = Common.CalcAvageValue(mWorkInfo.pressures, mWorkInfo.totalCnt);
                        // Sends a 5-byte request: the unit byte followed by the average of the
                        // steady pressures collected at the upper set point.
                        if (HartCmd130(PubData.DevUart.hart, mWorkInfo.longAddr[devIdx], avgValue))
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->[高点微调]->成功");
                            mWorkInfo.totalCnt = 0;
                            mWorkInfo.curTaskStep++;
                            mWorkInfo.lastTimestamp = Common.GetTimeStampSeconds();
                        }
                        else
                        {
                            Log_AppendLog("通道[" + (devIdx + 1) + "]->[高点微调]->失败");
                        }
                    }
                    break;
                case TASK_STEP_CHECK://检查微调结果
                    if (mWorkInfo.retryNum < PubData.Param.retryNum)
                    {
                        //这里的4.000 和 20.000是传感器校准点的电流值
                        float fDstCurrnet = PubData.CURRENT_4MA + (PubData.Param.upperTrimVal - PubData.Param.LRV) / (PubData.Param.URV - PubData.Param.LRV) * 16;
                        bRet = SensorTrimCheck(devIdx, fDstCurrnet);
                    }
                    else
                    {
                        Log_AppendLog("通道[" + (devIdx + 1) + "]->[高点微调]完成");
                        mWorkInfo.totalCnt = 0;
                        mWorkInfo.retryNum = 0;
                        mWorkInfo.curTaskStep = TASK_STEP_WAIT;
                        bRet = true;
                    }
                    break;
            }
            return bRet;
        }
        #endregion

        #region HART命令
        /// <summary>
        /// HART命令0,Read Unique Identifier
        /// 根据标定程序文档的实现方式
        /// </summary>
        /// <param name="uart"></param>
        /// <param name="pollAddr"></param>
        /// <returns></returns>
        public static bool HartCmd0(Uart uart, byte pollAddr = 0)
        {
            bool bRet = false;
            // Addresses the device by its short polling address rather than a long address, with
            // no request data. With the default argument, address 0 is polled.
            bRet = Hart.DoCommand(uart, pollAddr, PubData.HartCmd.Scan, null, 0, 2);
            return bRet;
        }

        //命令HART1 Read Primary Variable
        public static bool HartCmd1(Uart uart, byte[] longAddr)
        {
            bool bRet = false;

            // Sends command 1 with no request data. Like the other wrappers here, it returns
            // exactly what Hart.DoCommand reports.
            bRet = Hart.DoCommand(uart, longAddr, 1, null, 0, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART2 Read Primary Variable Current and Percent of Range
        /// </summary>
        /// <param name="uart"></param>
        /// <param name="longAddr"></param>
        /// <returns></returns>
        public static bool HartCmd2(Uart uart, byte[] longAddr)
        {
            bool bRet = false;

            // Sends command 2 with no request data to the long address.
            bRet = Hart.DoCommand(uart, longAddr, 2, null, 0, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART15
        /// </summary>
        /// <param name="uart"></param>
        /// <param name="longAddr"></param>
        public static bool HartCmd15(Uart uart, byte[] longAddr)
        {
            bool bRet = false;

            // Sends command 15 with no request data to the long address.
            bRet = Hart.DoCommand(uart, longAddr, 15, null, 0, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART17
        /// Write Message
        /// </summary>
        /// <param name="uart"></param>
        /// <param name="longAddr"></param>
        public static bool HartCmd17(Uart uart, byte[] longAddr)
        {
            bool bRet = false;

            // HART packed ASCII stores 4 characters in 3 bytes, so the 24-byte field holds up to
            // 32 characters of PubData.Param.msg.
            Hart.HART_PutPackedASCII(mHartDataBuf, 0, PubData.Param.msg, 24);
            bRet = Hart.DoCommand(uart, longAddr, PubData.HartCmd.WrMsg, mHartDataBuf, 24, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART18
        /// Write Tag, Descriptor, Date
        /// </summary>
        /// <param name="uart"></param>
        /// <param name="longAddr"></param>
        public static bool HartCmd18(Uart uart, byte[] longAddr, string tag)
        {
            bool bRet = false;
            // tmpLen is the running offset. The tag fills 6 bytes (8 packed characters) at 0, the
            // descriptor 12 bytes (16 characters) at 6, and the date 3 bytes at 18, making the
            // request 21 bytes.
            byte tmpLen = 0;

            Hart.HART_PutPackedASCII(mHartDataBuf, tmpLen, tag, 6);
            tmpLen += 6;

            Hart.HART_PutPackedASCII(mHartDataBuf, tmpLen, PubData.Param.desc, 12);
            tmpLen += 12;

            Hart.HART_PutDate(mHartDataBuf, tmpLen, PubData.Param.date);
            tmpLen += 3;

            bRet = Hart.DoCommand(uart, longAddr, PubData.HartCmd.WrTag, mHartDataBuf, tmpLen, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART35
        /// Write Range Values
        /// </summary>
        /// <param name="uart"></param>
        /// <param name="longAddr"></param>
        /// <param name="unit"></param>
        /// <param name="URV"></param>
        /// <param name="LRV"></param>
        public static bool HartCmd35(Uart uart, byte[] longAddr, byte unit, float URV, float LRV)
        {
            bool bRet = false;

            // Builds a 9-byte request: the unit code at 0, URV in bytes 1–4 and LRV in bytes 5–8.
            // Command 35 expects the upper value before the lower one.
            mHartDataBuf[0] = unit;
            Hart.HART_PutFloat(mHartDataBuf, 1, URV);
            Hart.HART_PutFloat(mHartDataBuf, 5, LRV);

            bRet = Hart.DoCommand(uart, longAddr, PubData.HartCmd.WrRange, mHartDataBuf, 9, 2);
            return bRet;
        }
        public static bool HartCmd35(Uart uart, byte[] longAddr)
        {
            // Builds the same 9-byte layout as the overload above, but from
            // PubData.Param.pressUnit, URV and LRV, using a running offset.
            bool bRet = false;

            byte tmpLen = 0;
            mHartDataBuf[tmpLen++] = PubData.Param.pressUnit;
            Hart.HART_PutFloat(mHartDataBuf, tmpLen, PubData.Param.URV);
            tmpLen += 4;

            Hart.HART_PutFloat(mHartDataBuf, tmpLen, PubData.Param.LRV);
            tmpLen += 4;

            bRet = Hart.DoCommand(uart, longAddr, PubData.HartCmd.WrRange, mHartDataBuf, tmpLen, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART40
        /// Enter/Exit Fixed Current Mode
        /// </summary>
        /// <param name="fCurrent">fCurrent is not zero, fixed current is set</param>
        public static bool HartCmd40(Uart uart, byte[] longAddr, float fCurrent)
        {
            bool bRet = false;

            // The 4-byte float is the whole request. The current-trim tasks send 0 here once their
            // retries are finished.
            Hart.HART_PutFloat(mHartDataBuf, 0, fCurrent);
            bRet = Hart.DoCommand(uart, longAddr, PubData.HartCmd.LoopMode, mHartDataBuf, 4, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART43
        /// PV调零
        /// </summary>
        public static bool HartCmd43(Uart uart, byte[] longAddr)
        {
            bool bRet = false;

            // Carries no data, because the device takes its present reading as zero. That is why
            // TaskPvZero only reaches this call after SensorTrimWaitPress reports steady pressure.
            bRet = Hart.DoCommand(uart, longAddr, 43, null, 0, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART44
        /// 写压力单位
        /// </summary>
        public static bool HartCmd44(Uart uart, byte[] longAddr)
        {
            bool bRet = false;

            // The request is the single unit byte from PubData.Param.pressUnit.
            mHartDataBuf[0] = PubData.Param.pressUnit;
            bRet = Hart.DoCommand(uart, longAddr, PubData.HartCmd.WrUnit, mHartDataBuf, 1, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART45
        /// </summary>
        /// <param name="uart"></param>
        /// <param name="longAddr"></param>
        /// <param name="fCurrent"></param>
        public static bool HartCmd45(Uart uart, byte[] longAddr, float fCurrent)
        {
            bool bRet = false;
            // The request is the measured loop current as a 4-byte float; Task4mATrim passes its
            // averaged reading.
            Hart.HART_PutFloat(mHartDataBuf, 0, fCurrent);
            bRet = Hart.DoCommand(uart, longAddr, PubData.HartCmd.Trim4mA, mHartDataBuf, 4, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART46
        /// </summary>
        /// <param name="uart"></param>
        /// <param name="longAddr"></param>
        /// <param name="fCurrent"></param>
        public static bool HartCmd46(Uart uart, byte[] longAddr, float fCurrent)
        {
            bool bRet = false;
            // Same request as HartCmd45, sent as the 20 mA trim; Task20mATrim passes its averaged
            // reading.
            Hart.HART_PutFloat(mHartDataBuf, 0, fCurrent);
            bRet = Hart.DoCommand(uart, longAddr, PubData.HartCmd.Trim20mA, mHartDataBuf, 4, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART130
        /// 不带数据发送
        /// </summary>
        public static bool HartCmd130_ReadSN(Uart uart, byte[] longAddr)
        {
            bool bRet = false;

            // Sends 130 as a literal with no request data. The trim overload below instead sends
            // PubData.HartCmd.TrimUpper with a 5-byte request.
            bRet = Hart.DoCommand(uart, longAddr, 130, null, 0, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART130
        /// Perform Upper Trim
        /// </summary>
        public static bool HartCmd130(Uart uart, byte[] longAddr, float fPress)
        {
            bool bRet = false;

            byte tempLen = 0;
            // tempLen is the running offset: the unit goes at 0, the pressure float in bytes 1–4,
            // and the final length is 5.
            mHartDataBuf[tempLen++] = PubData.Param.pressUnit;
            Hart.HART_PutFloat(mHartDataBuf, tempLen, fPress);
            tempLen += 4;
            bRet = Hart.DoCommand(uart, longAddr, PubData.HartCmd.TrimUpper, mHartDataBuf, tempLen, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART131
        /// Perform Lower Trim
        /// </summary>
        public static bool HartCmd131(Uart uart, byte[] longAddr, float fPress)
        {
            bool bRet = false;

            byte tempLen = 0;
            // Same 5-byte layout as HartCmd130, sent with the lower-trim command code.
            mHartDataBuf[tempLen++] = PubData.Param.pressUnit;
            Hart.HART_PutFloat(mHartDataBuf, tempLen, fPress);
            tempLen += 4;
            bRet = Hart.DoCommand(uart, longAddr, PubData.HartCmd.TrimLower, mHartDataBuf, tempLen, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART151
        /// Perform Upper Trim
        /// </summary>
        /// <param name="uart"></param>
        /// <param name="longAddr"></param>
        /// <returns></returns>
        public static bool HartCmd151(Uart uart, byte[] longAddr, float fTrimVal)
        {
            bool bRet = false;
            byte strLen = 0;

            // The request is only the 4-byte trim value, with no unit byte, unlike HartCmd130 and
            // HartCmd131.
            Hart.HART_PutFloat(mHartDataBuf, strLen, fTrimVal);
            strLen += 4;
            bRet = Hart.DoCommand(uart, longAddr, 151, mHartDataBuf, strLen, 2);
            return bRet;
        }

        /// <summary>
        /// 命令HART152
        /// Perform Lower Trim
        /// </summary>
        public static bool HartCmd152(Uart uart, byte[] longAddr, float fTrimVal)
        {
            bool bRet = false;
            byte strLen = 0;

            // Same 4-byte request as HartCmd151, sent as command 152.
            Hart.HART_PutFloat(mHartDataBuf, strLen, fTrimVal);
            strLen += 4;
            bRet = Hart.DoCommand(uart, longAddr, 152, mHartDataBuf, strLen, 2);
            return bRet;
        }
        #endregion

        #region 出厂校准函数区域
        #region 设备校准相关
        //加载测试结果文件
        private void ReportLoadHistory(string filePath)
        {
            IWorkbook workbook;
            // The wait dialog is closed on both the success and the exception path.
            WaitDlg waitDlg = new WaitDlg("加载数据...");
            waitDlg.Wait_Start(waitDlg);
            try
            {
                //测试结果文件
                using (FileStream fstream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    workbook = new XSSFWorkbook(fstream);
                }
                // The table is cleared only after the workbook opens, so an unreadable file leaves
                // the previous rows in place. An exception during the row loop leaves a partly
                // filled table.
                mTestDataTable.Rows.Clear();

                //获取第一个工作表
                ISheet sheet = workbook.GetSheetAt(0);
                // Starts at 1 to skip the header row. LastRowNum is the zero-based index of the
                // last row, so the <= includes it.
                for (int rowNum = 1; rowNum <= sheet.LastRowNum; rowNum++)
                {
                    DataRow curRow = mTestDataTable.NewRow();
                    IRow row = sheet.GetRow(rowNum);
                    for (int colNum = 0; colNum < row.LastCellNum; colNum++)
                    {
                        //遍历每行每列的单元格
                        curRow[colNum] = row.GetCell(colNum).ToString();
                    }
                    this.mTestDataTable.Rows.Add(curRow);
                }
                // The report path is recorded only after every row has loaded.
                mObjTemplate.SetReportPath(filePath);
                waitDlg.Wait_End();
            }
            catch (Exception ex)
            {
                waitDlg.Wait_End();
                MessageBox.Show("加载数据异常：" + ex.ToString());
            }
        }

        /// <summary>
        /// 报表中误差和回差计算函数
        /// </summary>
        public void ReportCalcMistake()
        {
            // Each row is processed on its own: the per-point columns err and diff are filled
            // first, then maxErr, maxDiff and result.
            float maxResult = 0;                        //最大误差值保存
            float maxDiffValue = 0;                     //最大回差值保存
            float curErrorValue, curDiffValue;          //当前误差和回差
            float upValue, downValue;                   //上行和下行电流偏差
            for (int row = 0; row < mTestDataTable.Rows.Count; row++)
            {
                DataRow curRow = mTestDataTable.Rows[row];
                maxResult = 0;
                maxDiffValue = 0;
                // Points run from 1 to FACTORY_TEST_PRESS_NUM. Point i reads columns U_A{i} and
                // D_A{i} and is compared with the expected current PubData.Param.current[i-1].
                for (int i = 1; i <= PubData.FACTORY_TEST_PRESS_NUM; i++)
                {
                    curErrorValue = 0;
                    curDiffValue = 0;
                    //单行数据进行计算
                    string curIndex = "U_A" + i.ToString();
                    // A failed parse leaves 0, so an empty cell turns into the negated expected
                    // value, for example -12.000 for a 12 mA point.
                    float.TryParse(curRow[curIndex].ToString(), out upValue);
                    upValue -= PubData.Param.current[i - 1];

                    curIndex = "D_A" + i.ToString();
                    float.TryParse(curRow[curIndex].ToString(), out downValue);
                    downValue -= PubData.Param.current[i - 1];
                    // The point's error is the signed deviation with the larger magnitude, and a
                    // tie keeps the upward one. For example, with 12.000 expected, 12.010 up and
                    // 11.995 down, the error is +0.010 and the hysteresis is 0.015.
                    if (Math.Abs(upValue) > Math.Abs(curErrorValue))
                    {
                        curErrorValue = upValue;
                    }
                    if (Math.Abs(downValue) > Math.Abs(curErrorValue))
                    {
                        curErrorValue = downValue;
                    }
                    // curDiffValue starts at 0 and the absolute value is never negative, so this
                    // always takes |up − down|.
                    if (Math.Abs(upValue - downValue) >= curDiffValue)
                    {
                        curDiffValue = Math.Abs(upValue - downValue);
                    }
                    curRow["err" + i.ToString()] = curErrorValue.ToString(PubData.pressDotNum);
                    curRow["diff" + i.ToString()] = curDiffValue.ToString(PubData.pressDotNum);

                    // maxResult keeps the sign of the largest-magnitude error. Point errors of
                    // 0.004 and -0.012 give a maxErr of -0.012.
                    if (Math.Abs(curErrorValue) > Math.Abs(maxResult))
                    {
                        maxResult = curErrorValue;
                    }
                    if (Math.Abs(curDiffValue) > Math.Abs(maxDiffValue))
                    {
                        maxDiffValue = curDiffValue;
                    }
                }
                curRow["maxErr"] = maxResult.ToString(PubData.pressDotNum);
                curRow["maxDiff"] = maxDiffValue.ToString(PubData.pressDotNum);
                // Pass/fail uses only the largest error, rounded to 3 decimals, against
                // deviation*16. Hysteresis is recorded but does not affect the result.
                // Written here, like the errors above, so the results workbook saved right after
                // holds it.
                if (Math.Round(Math.Abs(maxResult), Const.BIAS_POINT_NUM) <= PubData.Param.deviation * 16)
                {
                    curRow["result"] = "OK";
                }
                else
                {
                    curRow["result"] = "NG";
                }
            }
        }
        #endregion

        #endregion
    }
}
