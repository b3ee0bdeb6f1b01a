using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenvoVel;
using NPOI.XSSF.UserModel;
using Xunit;
using Program = ZentaNia.ZentaNia;
using WorkInfo = ZentaNia.WorkInfo;
using Const = ZentaNia.Const;

namespace Tests
{
    /// <summary>
    /// The instrument jobs through the program's own code against the bench stand-in.
    /// </summary>
    public class BenchTests
    {
        /// <summary>
        /// Sends command 0 and builds the 5-byte long address from its reply: bytes 1 and 2
        /// (manufacturer ID and device type), then bytes 9–11 (device ID). This is the address the
        /// other HART calls take.
        /// </summary>
        static byte[] Cmd0()
        {
            Assert.True(Program.HartCmd0(PubData.DevUart.hart));
            byte[] d = Hart.mHartFrame.data;
            return new byte[] { d[1], d[2], d[9], d[10], d[11] };
        }

        static float Current()
        {
            float current;
            Assert.True(Ammeter.ReadCurrent(PubData.DevUart.ammeter, PubData.DevType.ammeter, out current));
            return current;
        }

        static float Pv(byte[] addr)
        {
            // In the command 1 reply, byte 0 is the unit code and bytes 1–4 hold the primary value
            // as a float, so the value is picked at offset 1.
            Assert.True(Program.HartCmd1(PubData.DevUart.hart, addr));
            return Hart.HART_PickFloat(Hart.mHartFrame.data, 1);
        }

        static void SetPressure(float p)
        {
            Assert.True(PressureCtrl.SetPressure(PubData.DevUart.presCtrl, PubData.DevType.presCtrl, p));
        }

        [Theory]
        [InlineData(PressureCtrl.PRE_GEN_CPC4000, 0)]
        [InlineData(PressureCtrl.PRE_GEN_CPC6050, 1)]
        [InlineData(PressureCtrl.PRE_GEN_BEAMEX_POC8, 2)]
        [InlineData(PressureCtrl.PRE_GEN_CONST82X, 3)]
        [InlineData(PressureCtrl.PRE_GEN_PACE5000, 4)]
        [InlineData(PressureCtrl.PRE_GEN_CONST860, 5)]
        [InlineData(PressureCtrl.PRE_GEN_CPC6000, 6)]
        [InlineData(PressureCtrl.PRE_GEN_CPC6050, 7)]
        public void ControllerAndMultimeterAnswerThroughTheirDrivers(int ctrl, int meter)
        {
            // The bench is asked for a single transmitter, which is the one that channel 0 selects
            // further down.
            using (BenchRun bench = new BenchRun("--ctrl-model " + ctrl + " --meter-model " + meter + " --count 1"))
            {
                bench.Use(ctrl, meter);
                Uart uart = PubData.DevUart.presCtrl;
                float p;
                Assert.True(PressureCtrl.InitConfig(uart, ctrl));
                SetPressure(12.5f);
                Assert.True(PressureCtrl.GetPressure(uart, ctrl, out p));
                // The last argument is a precision in decimal places, so 12.5 must come back
                // within rounding at three decimals.
                Assert.Equal(12.5f, p, 3);
                Assert.True(PressureCtrl.SetVentMode(uart, ctrl));
                Assert.True(PressureCtrl.GetPressure(uart, ctrl, out p));
                // Venting must bring the read-back pressure to 0.
                Assert.Equal(0f, p, 3);

                // the transmitter on channel 1 drives the loop at a fixed 12 mA
                Assert.True(CtrlBoard.SwitchDevChannel(PubData.DevUart.chCtrl, PubData.DevType.chCtrl, 0, Const.CHANNEL_TYPE_IIC));
                // Command 40 fixes the loop current at 12 mA. The multimeter then reads that
                // current whatever the pressure is.
                Assert.True(Program.HartCmd40(PubData.DevUart.hart, Cmd0(), 12f));
                Assert.True(Ammeter.InitConfig(PubData.DevUart.ammeter, meter));
                Assert.Equal(12f, Current(), 1);
            }
        }

        [Fact]
        public void HartCommandsReachTheTransmitterTheBoxSelects()
        {
            // Two transmitters sit behind the box: channel 0 selects one carrying the program's
            // own maker ID, and channel 1 selects one from another maker.
            using (BenchRun bench = new BenchRun("--count 2"))
            {
                bench.Use(PressureCtrl.PRE_GEN_CPC6050, 0);
                Uart hart = PubData.DevUart.hart;
                Assert.True(Ammeter.InitConfig(PubData.DevUart.ammeter, 0));
                Assert.True(CtrlBoard.SwitchDevChannel(PubData.DevUart.chCtrl, PubData.DevType.chCtrl, 0, Const.CHANNEL_TYPE_IIC));
                byte[] own = Cmd0();
                // The maker ID is checked both in the address built from command 0 and at byte 18
                // of the same reply.
                Assert.Equal(PubData.MFR_ZENTANIA_ID, own[0]);
                Assert.Equal(PubData.MFR_ZENTANIA_ID, Hart.mHartFrame.data[18]);
                Assert.True(Program.HartCmd130_ReadSN(hart, own));
                // The serial number is read as 12 ASCII characters starting at byte 28 of the
                // command 130 reply.
                Assert.Equal("BRD240100001", Hart.HART_PickASCII(Hart.mHartFrame.data, 28, 12));

                // range, then the loop follows the pressure over it
                Assert.True(Program.HartCmd35(hart, own, (byte)PubData.HartUnit.UNIT_kPa, 50f, 10f));
                Assert.True(Program.HartCmd15(hart, own));
                // The command 15 reply holds the unit code at byte 2, the upper range value at
                // bytes 3–6 and the lower range value at bytes 7–10. These must echo what command
                // 35 wrote.
                Assert.Equal(PubData.HartUnit.UNIT_kPa, Hart.mHartFrame.data[2]);
                Assert.Equal(50f, Hart.HART_PickFloat(Hart.mHartFrame.data, 3));
                Assert.Equal(10f, Hart.HART_PickFloat(Hart.mHartFrame.data, 7));
                SetPressure(30f);
                Assert.Equal(30f, Pv(own), 2);
                // 30 kPa lies halfway across 10–50 kPa, so the loop gives 4 + 0.5 × 16 = 12 mA.
                Assert.Equal(12f, Current(), 1);

                // 4 mA trim: fixed output, the measured value sent back, then the loop is right
                Assert.True(Program.HartCmd40(hart, own, 4f));
                // The reading taken at the fixed 4 mA goes back with command 45. After this, the
                // multimeter must read 4 mA to three decimals.
                Assert.True(Program.HartCmd45(hart, own, Current()));
                Assert.Equal(4f, Current(), 3);
                Assert.True(Program.HartCmd40(hart, own, 20f));
                Assert.True(Program.HartCmd46(hart, own, Current()));
                Assert.Equal(20f, Current(), 3);
                // Under HART, a fixed current of 0 leaves fixed-current mode, so the loop follows
                // the pressure again before the pressure trims.
                Assert.True(Program.HartCmd40(hart, own, 0f));

                // zero, lower and upper trims of the own brand
                Assert.True(PressureCtrl.SetVentMode(PubData.DevUart.presCtrl, PubData.DevType.presCtrl));
                // Command 43 zeroes the primary value at the vented pressure. The value reads 0
                // afterwards.
                Assert.True(Program.HartCmd43(hart, own));
                Assert.Equal(0f, Pv(own), 3);
                SetPressure(20f);
                // The trim value deliberately differs from the applied pressure (20.5 against 20).
                // The following read proves the transmitter now reports the trimmed value.
                Assert.True(Program.HartCmd152(hart, own, 20.5f));
                Assert.Equal(20.5f, Pv(own), 2);
                SetPressure(40f);
                Assert.True(Program.HartCmd151(hart, own, 39.5f));
                Assert.Equal(39.5f, Pv(own), 2);

                PubData.Param.msg = "BENCH MESSAGE";
                PubData.Param.desc = "DESC";
                PubData.Param.date = "2026-12-14";
                // Commands 17 and 18 take their message, descriptor and date from PubData.Param,
                // so those fields are set first. Only the tag is passed directly.
                Assert.True(Program.HartCmd17(hart, own));
                Assert.True(Program.HartCmd18(hart, own, "PT-01"));
                PubData.Param.pressUnit = (byte)PubData.HartUnit.UNIT_MPa;
                Assert.True(Program.HartCmd44(hart, own));
                // Command 44 takes its unit from Param.pressUnit. The check reads the unit byte of
                // the command 1 reply that Pv has just parsed.
                Assert.Equal(PubData.HartUnit.UNIT_MPa, Pv(own) > 0 ? Hart.mHartFrame.data[0] : 0);

                // the other channel: another maker, trimmed with 131/130 and the pressure
                Assert.True(CtrlBoard.SwitchDevChannel(PubData.DevUart.chCtrl, PubData.DevType.chCtrl, 1, Const.CHANNEL_TYPE_IIC));
                // Once the box has switched to channel 1, the first transmitter's address gets no
                // valid answer, so command 1 must fail.
                Assert.False(Program.HartCmd1(hart, own));
                byte[] other = Cmd0();
                Assert.NotEqual(PubData.MFR_ZENTANIA_ID, other[0]);
                // The unit set for command 44 above is set back to kPa before this channel's
                // trims.
                PubData.Param.pressUnit = (byte)PubData.HartUnit.UNIT_kPa;
                SetPressure(10f);
                // This maker is trimmed with commands 131 (at 10) and 130 (at 90), not 152/151.
                // Each read-back must match the value sent.
                Assert.True(Program.HartCmd131(hart, other, 10.2f));
                Assert.Equal(10.2f, Pv(other), 2);
                SetPressure(90f);
                Assert.True(Program.HartCmd130(hart, other, 89.7f));
                Assert.Equal(89.7f, Pv(other), 2);
            }
        }

        /// <summary>
        /// The Device and Parameter panes set as an operator sets them for the bench.
        /// </summary>
        static void Configure(MainWindow main, BenchRun bench, int channels, bool trims)
        {
            // Get and Ui.Get reach private fields and controls by name. A renamed control or field
            // in the panes breaks these lookups.
            global::ZentaNia.Device device = main.Get<global::ZentaNia.Device>("mObjDevice");
            Ui.Get<ComboBox>(device, "devPresType").SelectedIndex = PressureCtrl.PRE_GEN_CPC6050;
            Ui.Get<ComboBox>(device, "devPresPort").Text = bench.Ports[0];
            Ui.Get<TextBox>(device, "devPresDiff").Text = "0.02";
            Ui.Get<TextBox>(device, "devPresDelay").Text = "0";
            Ui.Get<ComboBox>(device, "devAmmeterType").SelectedIndex = 0;
            Ui.Get<ComboBox>(device, "devAmmeterPort").Text = bench.Ports[1];
            Ui.Get<ComboBox>(device, "devChCtrlType").SelectedIndex = CtrlBoard.CTRL_BOX_CC08C;
            Ui.Get<ComboBox>(device, "devChCtrlPort").Text = bench.Ports[2];
            Ui.Get<ComboBox>(device, "devHartPort").Text = bench.Ports[3];
            Ui.Get<ComboBox>(device, "devValveType").SelectedIndex = 0;
            // devNum sets how many channels the run covers; it can exceed the bench's transmitter
            // count.
            Ui.Get<NumericUpDown>(device, "devNum").Value = channels;

            global::ZentaNia.Parameter param = main.Get<global::ZentaNia.Parameter>("mObjParam");
            Ui.Get<ComboBox>(param, "paramUnit").SelectedIndex = 1;
            Ui.Get<ComboBox>(param, "paramSensorType").SelectedIndex = 0;
            Ui.Get<TextBox>(param, "paramURV").Text = "100";
            Ui.Get<TextBox>(param, "paramLRV").Text = "0";
            Ui.Get<TextBox>(param, "paramTestURV").Text = "100";
            Ui.Get<TextBox>(param, "paramTestLRV").Text = "0";
            for (int i = 0; i < 5; i++)
            {
                // The five test points become 0, 25, 50, 75 and 100 across the 0–100 test range.
                Ui.Get<TextBox>(param, "paramTestP" + (i + 1)).Text = (25 * i).ToString();
            }
            Ui.Get<ComboBox>(param, "paramDeviation").SelectedIndex = 5;
            Ui.Get<ComboBox>(param, "paramRetryNum").SelectedIndex = 1;
            // The trims flag enables only the 4 mA trim and the PV zero. The 20 mA, lower, upper
            // and write-parameter steps stay off in every run.
            Ui.Get<CheckBox>(param, "param4mAtrim").Checked = trims;
            Ui.Get<CheckBox>(param, "param20mAtrim").Checked = false;
            Ui.Get<CheckBox>(param, "paramPVzero").Checked = trims;
            Ui.Get<CheckBox>(param, "paramLowerTrim").Checked = false;
            Ui.Get<CheckBox>(param, "paramUpperTrim").Checked = false;
            Ui.Get<CheckBox>(param, "paramWriteParam").Checked = false;
        }

        [Fact]
        public void ScanListsTransmittersOnlineWithSerials()
        {
            // The bench has three transmitters but four channels are configured, so the fourth row
            // must come up offline and unselected.
            using (BenchRun bench = new BenchRun("--count 3"))
            using (MainWindow main = new MainWindow())
            {
                Configure(main, bench, 4, false);
                Ui.Click(main.Form, "barBtnScan_ItemClick");
                DataTable table = main.Get<DataTable>("mTestDataTable");
                // The scan fills the table over time. The wait ends once the fourth row has a
                // status, or after 5 s.
                Ui.Wait(() => table.Rows.Count == 4 && (string)table.Rows[3]["status"] != "", 5000);

                Assert.Equal(new[] { "在线", "在线", "在线", "离线" }, table.Rows.Cast<DataRow>().Select(r => (string)r["status"]));
                Assert.Equal(new object[] { true, true, true, false }, table.Rows.Cast<DataRow>().Select(r => r["select"]));
                Assert.Equal("BRD240100001", table.Rows[0]["boardSN"]);
                Assert.Equal("SNS240200003", table.Rows[2]["sensorSN"]);
                // The second transmitter reports no board serial, and its cell is expected to stay
                // empty.
                Assert.Equal("", table.Rows[1]["boardSN"]);
                Assert.Equal(4, main.Get<WorkInfo>("mWorkInfo").curState);
            }
        }

        [Fact]
        public void RunTrimsTestsPausesAndSavesResultsWithOkAndNg()
        {
            // These PubData.Check values are static and shared with other tests. They are saved
            // here and restored in finally.
            int currentInterval = PubData.Check.currentInterval, currentDelay = PubData.Check.currentDelay;
            int presCheckNum = PubData.Check.presCheckNum;
            // one reading a point, the program's usual interval after each channel switch
            PubData.Check.presCheckNum = 1;
            // fixed-current readings a second or more after the output was fixed
            PubData.Check.currentInterval = 1;
            PubData.Check.currentDelay = 2;
            string prj = Path.Combine(Application.StartupPath, "Project", "Default");
            // Folders present before the run are listed so the single new results folder can be
            // found afterwards by difference.
            string[] before = Directory.GetDirectories(prj);
            try
            {
                // The expectations below tie the fault option to the second transmitter. Its row
                // must come out NG with a maximum error of 0.5.
                using (BenchRun bench = new BenchRun("--count 2 --fault 2:0.5"))
                using (MainWindow main = new MainWindow())
                {
                    Configure(main, bench, 2, true);
                    // a fixed current is sampled only once the settle delay has passed
                    WorkInfo work = main.Get<WorkInfo>("mWorkInfo");
                    // With a 3 s settle delay and the timestamp set to now, two calls 1.1 s apart
                    // are both too early. So totalCnt stays 0. The delay then goes back to 2 for
                    // the run.
                    PubData.Check.currentDelay = 3;
                    work.lastTimestamp = Common.GetTimeStampSeconds();
                    Ui.Call(main.Form, "CurrentTrimWaitCurrent");
                    Ui.Wait(() => false, 1100);
                    Ui.Call(main.Form, "CurrentTrimWaitCurrent");
                    Assert.Equal(0, work.totalCnt);
                    PubData.Check.currentDelay = 2;

                    Ui.Click(main.Form, "barBtnScan_ItemClick");
                    // Dialogs answers the message boxes that Start raises with OK. curState 1 is
                    // the running state.
                    Ui.Dialogs(DialogResult.OK, () => Ui.Click(main.Form, "barOptStart_ItemClick"));
                    Assert.Equal(1, work.curState);

                    // The wait ends when the task reaches the factory test, which shows the trims
                    // are done. The pause is taken at that point.
                    Assert.True(Ui.Wait(() => work.curTask == Const.TASK_FCTY_TEST, 60000), "trims did not finish");
                    Ui.Click(main.Form, "barOptPause_ItemClick");
                    Assert.Equal(2, work.curState);
                    int step = work.curTaskStep;
                    Ui.Wait(() => false, 1500);
                    // While paused (state 2), the task step must not move during 1.5 s. Start then
                    // resumes it in state 1.
                    Assert.Equal(step, work.curTaskStep);
                    Ui.Click(main.Form, "barOptStart_ItemClick");
                    Assert.Equal(1, work.curState);
                    // The run ends when curState returns to 0. The short wait after that gives the
                    // last updates time before the status bar and table are read.
                    Assert.True(Ui.Wait(() => work.curState == 0, 180000), "run did not complete");
                    Ui.Wait(() => false, 500);

                    Assert.StartsWith("CPC: ", main.Get<DevExpress.XtraBars.BarStaticItem>("barStatusPres").Caption);
                    Assert.StartsWith("万用表: ", main.Get<DevExpress.XtraBars.BarStaticItem>("barStatusCurrent").Caption);
                    Assert.StartsWith("CH: ", main.Get<DevExpress.XtraBars.BarStaticItem>("barStatusHart").Caption);
                    DataTable table = main.Get<DataTable>("mTestDataTable");
                    Assert.Equal("OK", table.Rows[0]["result"]);
                    Assert.Equal("NG", table.Rows[1]["result"]);
                    // Row 0 reads 20 mA at the 100 point (U_A5). Row 1 reads 12.5 at the 50 point
                    // (D_A3), where 12 is due. That is the 0.5 error behind its NG.
                    Assert.Equal(20f, float.Parse((string)table.Rows[0]["U_A5"]), 1);
                    Assert.Equal(12.5f, float.Parse((string)table.Rows[1]["D_A3"]), 1);
                    Assert.Equal(0.5f, float.Parse((string)table.Rows[1]["maxErr"]), 1);
                }
                string dir = Directory.GetDirectories(prj).Except(before).Single();
                // The workbook is found by its name pattern, which includes the 0–100 range. Row 1
                // and row 2 (after the header) hold channels 1 and 2, and column 5 holds the
                // result.
                string results = Directory.GetFiles(dir, "Test-*-(0~100).xlsx").Single();
                using (FileStream fs = File.OpenRead(results))
                {
                    var sheet = new XSSFWorkbook(fs).GetSheetAt(0);
                    Assert.Equal("OK", sheet.GetRow(1).GetCell(5).ToString());
                    Assert.Equal("NG", sheet.GetRow(2).GetCell(5).ToString());
                }
            }
            finally
            {
                PubData.Check.currentInterval = currentInterval;
                PubData.Check.currentDelay = currentDelay;
                PubData.Check.presCheckNum = presCheckNum;
            }
        }

        [Fact]
        public void StopAsksThenEndsTheRun()
        {
            using (BenchRun bench = new BenchRun("--count 1"))
            using (MainWindow main = new MainWindow())
            {
                Configure(main, bench, 1, false);
                Ui.Click(main.Form, "barBtnScan_ItemClick");
                WorkInfo work = main.Get<WorkInfo>("mWorkInfo");
                Ui.Dialogs(DialogResult.OK, () => Ui.Click(main.Form, "barOptStart_ItemClick"));
                Assert.Equal(1, work.curState);
                // Answering No to the confirmation leaves the run going. Only Yes brings curState
                // back to 0.
                Ui.Dialogs(DialogResult.No, () => Ui.Click(main.Form, "barOptStop_ItemClick"));
                Assert.Equal(1, work.curState);
                var texts = Ui.Dialogs(DialogResult.Yes, () => Ui.Click(main.Form, "barOptStop_ItemClick"));
                // The dialog texts that Dialogs collects show that exactly one question was asked.
                Assert.Equal("确定停止吗？", texts.Single());
                Assert.Equal(0, work.curState);
            }
        }
    }
}
