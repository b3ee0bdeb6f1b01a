/*
 * Drives the program's windows and panes through the Ui reflection helpers: their private fields,
 * click handlers and modal dialogs. Each test checks the settings, files and shared PubData values
 * that result. Project folders are made under the startup folder's Project directory, mostly with
 * random names so that tests do not see each other's files. Several tests write static PubData
 * values or saved settings, which is why the assembly runs tests one at a time. Workbooks are read
 * and written with NPOI to set up inputs and inspect generated reports.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenvoVel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using ZentaNia;

namespace Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Root of all project folders; the program adds '\\' to the project paths it builds from
        /// here.
        /// </summary>
        static string PrjRoot = Path.Combine(Application.StartupPath, "Project");

        static object Setting(string name)
        {
            // Reads the program's saved settings by name through reflection on its
            // Settings.Default, so values saved by a pane can be checked.
            Type settings = typeof(Device).Assembly.GetType("ZentaNia.Properties.Settings");
            return ((System.Configuration.ApplicationSettingsBase)settings.GetProperty("Default").GetValue(null))[name];
        }

        static string NewProjectName()
        {
            // "T" followed by eight hex digits, such as "T3f9a0c1b", giving a project name not
            // used by other tests.
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [Fact]
        public void StartOpensProjectDialogThenDefaultProjectAndDevicePane()
        {
            using (MainWindow main = new MainWindow())
            {
                // Answering Cancel at start leaves exactly one dialog, the project dialog, after
                // which the Default project is loaded.
                Assert.Contains("项目", main.StartDialogs.Single());
                Assert.Equal("项目: Default", main.Get<DevExpress.XtraBars.BarStaticItem>("barStatusPrj").Caption);
                Assert.StartsWith("变送器出厂测试系统", main.Form.Text);
                Assert.True(main.Get<Device>("mObjDevice").Visible);
                Assert.True(Directory.Exists(Path.Combine(PrjRoot, "Default")));
            }
        }

        [Fact]
        public void ProjectIsCreatedOpenedAndLoadedAndNamesRefused()
        {
            string name = NewProjectName();
            using (MainWindow main = new MainWindow())
            {
                // A row added before the project change, so that the count below shows opening a
                // project clears the results table.
                main.Get<DataTable>("mTestDataTable").Rows.Add(main.Get<DataTable>("mTestDataTable").NewRow());
                Project project = main.Get<Project>("mObjProject");
                TextBox prjName = Ui.Get<TextBox>(project, "prjName");
                // Inside the single project dialog the answer tries an empty name, the existing
                // name Default and a new name, then opens the new one; returning None leaves the
                // dialog to close itself, and every message box it raises is answered OK.
                var texts = Ui.Dialogs(f =>
                {
                    if (f is Project)
                    {
                        prjName.Text = "";
                        Ui.Get<Button>(project, "prjNew").PerformClick();
                        prjName.Text = "Default";
                        Ui.Get<Button>(project, "prjNew").PerformClick();
                        prjName.Text = name;
                        Ui.Get<Button>(project, "prjNew").PerformClick();
                        Ui.Get<Button>(project, "prjOpen").PerformClick();
                        return DialogResult.None;
                    }
                    return DialogResult.OK;
                }, () => Ui.Click(main.Form, "barCfgPrj_ItemClick"));

                // Both refused names must be reported with the same wording, counted among all
                // dialog texts.
                Assert.Equal(2, texts.Count(t => t.Contains("已存在")));
                Assert.True(Directory.Exists(Path.Combine(PrjRoot, name)));
                Assert.Equal(name, project.mCurPrjName);
                // The current path ends with the project name and a backslash.
                Assert.EndsWith(name + "\\", project.mCurPrjPath);
                Assert.Equal("项目: " + name, main.Get<DevExpress.XtraBars.BarStaticItem>("barStatusPrj").Caption);
                Assert.Equal(0, main.Get<DataTable>("mTestDataTable").Rows.Count);
            }
        }

        [Fact]
        public void DeviceSettingsApplyToPubData()
        {
            // A standalone pane whose combo boxes are set by index or text, then written to
            // PubData and the settings by SaveConfigData.
            Device device = new Device();
            Ui.Get<ComboBox>(device, "devPresType").SelectedIndex = PressureCtrl.PRE_GEN_PACE5000;
            Ui.Get<ComboBox>(device, "devPresPort").Text = "/dev/ttyUSB7";
            Ui.Get<TextBox>(device, "devPresDiff").Text = "0.05";
            Ui.Get<TextBox>(device, "devPresDelay").Text = "3";
            Ui.Get<ComboBox>(device, "devAmmeterType").SelectedIndex = 6;
            Ui.Get<ComboBox>(device, "devAmmeterBaud").Text = "115200";
            Ui.Get<ComboBox>(device, "devChCtrlType").SelectedIndex = CtrlBoard.CTRL_BOX_CC08C;
            // Only the HART port is set; its parity and baud rate are checked below with no input,
            // so SaveConfigData applies them itself.
            Ui.Get<ComboBox>(device, "devHartPort").Text = "/dev/ttyUSB9";
            Ui.Get<ComboBox>(device, "devValveType").SelectedIndex = 0;
            Ui.Get<NumericUpDown>(device, "devNum").Value = 5;
            device.SaveConfigData();

            Assert.Equal(PressureCtrl.PRE_GEN_PACE5000, PubData.DevType.presCtrl);
            Assert.Equal(6, PubData.DevType.ammeter);
            Assert.Equal(CtrlBoard.CTRL_BOX_CC08C, PubData.DevType.chCtrl);
            Assert.Equal(0, PubData.DevType.valve);
            // The text "0.05" must come back as the float 0.05, so the pane parses it into
            // PubData.presAllowDiff.
            Assert.Equal(0.05f, PubData.presAllowDiff);
            Assert.Equal(3, PubData.pressDelay);
            Assert.Equal(5, PubData.deviceNum);
            Assert.Equal("/dev/ttyUSB7", PubData.DevUart.presCtrl.mSerialPort.PortName);
            Assert.Equal(115200, PubData.DevUart.ammeter.mSerialPort.BaudRate);
            Assert.Equal(System.IO.Ports.Parity.Odd, PubData.DevUart.hart.mSerialPort.Parity);
            Assert.Equal(1200, PubData.DevUart.hart.mSerialPort.BaudRate);
            Assert.Equal("/dev/ttyUSB9", PubData.DevUart.hart.mSerialPort.PortName);
            // The pressure controller type is stored in the settings by name, not by index.
            Assert.Equal("PACE5000", Setting("PresCtrlType"));

            // a new pane starts from the saved settings
            Device again = new Device();
            // A second pane reads the saved settings when it is built and selects the same
            // controller.
            Assert.Equal(PressureCtrl.PRE_GEN_PACE5000, Ui.Get<ComboBox>(again, "devPresType").SelectedIndex);
            Assert.Equal(5, PubData.deviceNum);
            // Turning controls off must disable the pressure group, as is done while the controls
            // are locked.
            device.ChangeControlsStatus(false);
            Assert.False(Ui.Get<GroupBox>(device, "devPresGroup").Enabled);
            device.Dispose();
            again.Dispose();
        }

        [Fact]
        public void ParametersSaveThenLoadAndGiveNominalCurrents()
        {
            string dir = Path.Combine(PrjRoot, NewProjectName()) + "\\";
            Directory.CreateDirectory(dir);
            Parameter param = new Parameter();
            // Loading from an empty project folder gives default fields, which are then
            // overwritten.
            param.LoadData(dir);
            Ui.Get<TextBox>(param, "paramTestLRV").Text = "0";
            Ui.Get<TextBox>(param, "paramTestURV").Text = "100";
            string[] points = { "0", "25", "50", "75", "100" };
            for (int i = 0; i < 5; i++)
            {
                Ui.Get<TextBox>(param, "paramTestP" + (i + 1)).Text = points[i];
            }
            Ui.Get<CheckBox>(param, "param4mAtrim").Checked = true;
            Assert.True(param.SaveData(dir));
            Assert.True(File.Exists(dir + "param_data.xlsx"));
            // Each point maps linearly from the range 0 to 100 onto 4 to 20 mA: point 25 gives 4 +
            // 16 × 25 / 100 = 8.
            Assert.Equal(new float[] { 4, 8, 12, 16, 20 }, PubData.Param.current);
            Assert.True(PubData.Param.trim4mA);

            Parameter loaded = new Parameter();
            loaded.LoadData(dir);
            // A new pane loaded from the same folder must show the saved fourth point and the trim
            // box ticked.
            Assert.Equal("75", Ui.Get<TextBox>(loaded, "paramTestP4").Text);
            Assert.True(Ui.Get<CheckBox>(loaded, "param4mAtrim").Checked);
            param.Dispose();
            loaded.Dispose();

            // a file that holds the header row only is filled in on save
            dir = Path.Combine(PrjRoot, NewProjectName()) + "\\";
            Directory.CreateDirectory(dir);
            // A workbook that has only a header cell and no data rows, written where the pane
            // expects its parameter file.
            XSSFWorkbook headerOnly = new XSSFWorkbook();
            headerOnly.CreateSheet().CreateRow(0).CreateCell(0).SetCellValue("型号");
            using (FileStream fs = File.Create(dir + "param_data.xlsx"))
            {
                headerOnly.Write(fs);
            }
            Parameter fromHeader = new Parameter();
            fromHeader.LoadData(dir);
            bool saved = false;
            // Saving over such a file must raise no dialog and must return true.
            Assert.Empty(Ui.Dialogs(DialogResult.OK, () => saved = fromHeader.SaveData(dir)));
            Assert.True(saved);
            fromHeader.Dispose();
        }

        static Template NewTemplate(DataTable results)
        {
            // Each template gets its own grid and results table, so the template under test shares
            // no state with the main window.
            return new Template(new DataGridView(), results);
        }

        [Fact]
        public void TemplateSavesThenLoadsAndCopiesTags()
        {
            string dir = Path.Combine(PrjRoot, NewProjectName()) + "\\";
            Directory.CreateDirectory(dir);
            Template template = NewTemplate(new DataTable());
            template.LoadData(dir);
            DataTable channels = Ui.Get<DataTable>(template, "mVarItemTable");
            // Row 1 of the variable table carries the serial number and tag markers for the second
            // channel.
            channels.Rows[1]["&number"] = "SN-002";
            channels.Rows[1]["&tag"] = "PT-2";
            Ui.Get<TextBox[]>(template, "templateItems")[0].Text = "ZN3051";
            Assert.True(template.SaveData(dir));
            // Saving copies each channel's tag into PubData.Param.tags by row index.
            Assert.Equal("PT-2", PubData.Param.tags[1]);

            Template loaded = NewTemplate(new DataTable());
            loaded.LoadData(dir);
            Assert.Equal("SN-002", Ui.Get<DataTable>(loaded, "mVarItemTable").Rows[1]["&number"]);
            Assert.Equal("ZN3051", Ui.Get<TextBox[]>(loaded, "templateItems")[0].Text);
            // With no template file set, the loaded pane names the default report template.
            Assert.EndsWith("report_template.xlsx", Ui.Get<TextBox>(loaded, "templateFile").Text);
            // The results table is empty, so no report can be made and ReportGenerate returns
            // false.
            Assert.False(loaded.ReportGenerate());
            template.Dispose();
            loaded.Dispose();
        }

        [Fact]
        public void ReportsAreGeneratedFromLoadedResults()
        {
            // A run folder inside Default with a random suffix, where the results copy and the
            // report end up.
            string dir = Path.Combine(PrjRoot, "Default", "2026-01-01-" + NewProjectName());
            Directory.CreateDirectory(dir);
            string results = Path.Combine(dir, "Test-120000-(0~100).xlsx");
            using (MainWindow main = new MainWindow())
            {
                DataTable table = main.Get<DataTable>("mTestDataTable");
                for (int r = 0; r < 2; r++)
                {
                    DataRow row = table.NewRow();
                    foreach (DataColumn c in table.Columns)
                    {
                        // Every column is filled with text except select, which is a bool; only
                        // row 0 is selected.
                        row[c] = c.ColumnName == "select" ? (object)(r == 0) : "";
                    }
                    row["boardSN"] = "B" + r;
                    row["sensorSN"] = "S" + r;
                    for (int k = 1; k <= 5; k++)
                    {
                        row["P" + k] = (25 * (k - 1)).ToString();
                        // Points 0, 25, 50, 75 and 100 have currents 4 to 20 mA with three
                        // decimals; row 1's up-stroke values are 0.01 higher, so row 1, point 2
                        // reads 8.010.
                        row["U_A" + k] = (4 + 4 * (k - 1) + 0.01 * r).ToString("F3");
                        row["D_A" + k] = (4 + 4 * (k - 1)).ToString("F3");
                    }
                    table.Rows.Add(row);
                }
                // the results workbook as a finished run saves it, then loaded back
                Ui.Call(main.Form, "ReportSaveReport", Path.Combine(PrjRoot, "Default") + "\\");
                string saved = Directory.GetFiles(Directory.GetDirectories(Path.Combine(PrjRoot, "Default"))
                    .OrderBy(d => Directory.GetCreationTime(d)).Last(), "Test-*.xlsx").Single();
                File.Copy(saved, results, true);
                table.Rows.Clear();
                // The program expects backslash separators in the path it loads.
                Ui.Call(main.Form, "ReportLoadHistory", results.Replace('/', '\\'));
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal("B1", table.Rows[1]["boardSN"]);

                Template template = main.Get<Template>("mObjTemplate");
                Ui.Get<TextBox[]>(template, "templateItems")[0].Text = "ZN3051";
                // a marker right after the point block is filled in too
                TextBox templateFile = Ui.Get<TextBox>(template, "templateFile");
                IWorkbook withTag;
                using (FileStream fs = File.OpenRead(templateFile.Text))
                {
                    withTag = new XSSFWorkbook(fs);
                }
                // Writes "&tag" into cell G8 of the first sheet of a copy of the template. The
                // copy is saved in the run folder and the pane is pointed at it.
                withTag.GetSheetAt(0).GetRow(7).GetCell(6).SetCellValue("&tag");
                templateFile.Text = Path.Combine(dir, "template.xlsx");
                using (FileStream fs = File.Create(templateFile.Text))
                {
                    withTag.Write(fs);
                }
                var texts = Ui.Dialogs(DialogResult.OK, () => Ui.Click(main.Form, "barBtnReport_ItemClick"));
                // Of all the dialogs the report run raises, the last one must announce that the
                // reports are done.
                Assert.Equal("出厂报告已生成。", texts.Last());
            }

            // one report for the selected row only, named after its serials
            string report = Path.Combine(dir, "B0_S0.xlsx");
            Assert.True(File.Exists(report));
            Assert.False(File.Exists(Path.Combine(dir, "B1_S1.xlsx")));
            IWorkbook book;
            using (FileStream fs = File.OpenRead(report))
            {
                book = new XSSFWorkbook(fs);
            }
            // Every non-empty cell of the first sheet is joined with '|', so the checks below can
            // look for values and leftover markers in one string.
            string cells = string.Join("|", Enumerable.Range(0, book.GetSheetAt(0).LastRowNum + 1)
                .Select(i => book.GetSheetAt(0).GetRow(i)).Where(r => r != null)
                .SelectMany(r => r.Cells).Select(c => c.ToString()));
            Assert.Contains("ZN3051", cells);
            Assert.Contains("B0/S0", cells);
            // No marker, tag placeholder or ABS( formula text may remain in the report.
            Assert.Contains("1.6", cells);
            Assert.DoesNotContain("&point", cells);
            Assert.DoesNotContain("&tag", cells);
            Assert.DoesNotContain("ABS(", cells);
            using (FileStream fs = File.OpenRead(results))
            {
                // The last cell of the first data row in the results workbook must name the report
                // made for it.
                Assert.EndsWith("B0_S0.xlsx", new XSSFWorkbook(fs).GetSheetAt(0).GetRow(1).Cells.Last().ToString());
            }
        }

        [Fact]
        public void PrintListsTheProjectsWorkbooks()
        {
            string prj = Path.Combine(PrjRoot, NewProjectName());
            // A run subfolder holding one workbook, plus a parameter file at the project root;
            // only the run's workbook must be listed.
            Directory.CreateDirectory(Path.Combine(prj, "2026-01-01-120000"));
            File.WriteAllText(Path.Combine(prj, "2026-01-01-120000", "R1.xlsx"), "");
            File.WriteAllText(Path.Combine(prj, "param_data.xlsx"), "");
            Print print = new Print();
            print.SetProjectPath(prj + "\\");
            CheckedListBox list = Ui.Get<CheckedListBox>(print, "printList");
            Assert.Single(list.Items);
            Assert.Contains("R1.xlsx", list.Items[0].ToString());

            list.SetItemChecked(0, true);
            // The handler is called directly with null arguments, as the click does, and raises
            // exactly one dialog.
            var texts = Ui.Dialogs(DialogResult.OK, () => Ui.Call(print, "printStart_Click", null, EventArgs.Empty));
            // printed, or (with no printer, as here) named among the failures
            Assert.True(texts.Single() == "打印完成。" || texts.Single().Contains("R1.xlsx"), texts.Single());
            print.Dispose();
        }

        [Fact]
        public void SaveWritesDeviceParametersAndTemplate()
        {
            using (MainWindow main = new MainWindow())
            {
                string dir = Path.Combine(PrjRoot, "Default");
                // The template file is removed first, so its presence afterwards proves that the
                // save wrote it again.
                File.Delete(Path.Combine(dir, "template_data.xlsx"));
                var texts = Ui.Dialogs(DialogResult.OK, () => Ui.Click(main.Form, "barBtnSave_ItemClick"));
                Assert.Equal("保存成功", texts.Single());
                Assert.True(File.Exists(Path.Combine(dir, "param_data.xlsx")));
                Assert.True(File.Exists(Path.Combine(dir, "template_data.xlsx")));
            }
        }

        [Fact]
        public void RowSelectionFollowsTheRunState()
        {
            using (MainWindow main = new MainWindow())
            {
                DataTable table = main.Get<DataTable>("mTestDataTable");
                PubData.deviceNum = 2;
                // The table is rebuilt for two devices, and only the first is marked online.
                Ui.Call(main.Form, "TestDataTableInit");
                WorkInfo work = main.Get<WorkInfo>("mWorkInfo");
                work.online[0] = true;
                DataGridViewCellEventArgs click0 = new DataGridViewCellEventArgs(0, 0);

                Ui.Call(main.Form, "testData_CellClick", null, click0);
                Assert.True(work.select[0]);
                Assert.Equal(true, table.Rows[0]["select"]);
                // offline rows cannot be ticked
                Ui.Call(main.Form, "testData_CellClick", null, new DataGridViewCellEventArgs(0, 1));
                Assert.False(work.select[1]);
                // while paused a ticked row is dropped only after confirmation, and is then skipped
                work.curState = 2;
                Ui.Dialogs(DialogResult.No, () => Ui.Call(main.Form, "testData_CellClick", null, click0));
                Assert.True(work.select[0]);
                Ui.Dialogs(DialogResult.Yes, () => Ui.Call(main.Form, "testData_CellClick", null, click0));
                Assert.False(work.select[0]);
                Assert.Equal("跳过", table.Rows[0]["status"]);
                // after a scan, rows are chosen before the start; the header row is no row
                work.curState = 4;
                Ui.Call(main.Form, "testData_CellClick", null, click0);
                Assert.True(work.select[0]);
                // Row index -1 must not change any selection.
                Ui.Call(main.Form, "testData_CellClick", null, new DataGridViewCellEventArgs(0, -1));
                // The run state is put back to 0 before the window is disposed.
                work.curState = 0;
            }
        }

        [Fact]
        public void RunLogShowsAndWritesEveryLine()
        {
            using (MainWindow main = new MainWindow())
            {
                string text = "log-line-" + Guid.NewGuid().ToString("N");
                // The second argument asks for the line to be written to the log file as well as
                // to the window's log.
                main.Form.Log_AppendLog(text, true);
                Ui.Click(main.Form, "barFileLog_ItemClick");
                RichTextBox log = main.Get<RichTextBox>("log");
                Assert.True(log.Visible);
                Assert.Contains(text, log.Text);
                // The log is disposed before its file is read, so the line is expected in the file
                // by then.
                Log.Dispose();
                // One file per day, named by the current date, in the log folder under the
                // application's base directory.
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", DateTime.Now.ToString("yyyy-MM-dd") + ".log");
                Assert.Contains(text, File.ReadAllText(file));
            }
        }

        [Fact]
        public void HelpDialogsShowAndRegisterStoresItsFields()
        {
            using (MainWindow main = new MainWindow())
            {
                var texts = Ui.Dialogs(f =>
                {
                    if (f is Register)
                    {
                        // The registration code shown is the CPU serial followed by the disk
                        // serial.
                        Assert.Equal(Common.GetCpuSN() + Common.GetDiskSN(), Ui.Get<TextBox>(f, "regCode").Text);
                        Ui.Get<TextBox>(f, "regCompany").Text = "测试公司";
                        // Saving stores the company in the settings; the dialog is then answered
                        // Cancel like the others.
                        Ui.Get<Button>(f, "regSave").PerformClick();
                    }
                    if (f is About)
                    {
                        Assert.Contains("V1.0.4", Ui.Get<Label>(f, "aboutVer").Text);
                    }
                    return DialogResult.Cancel;
                }, () =>
                {
                    Ui.Click(main.Form, "barHelpAbout_ItemClick");
                    Ui.Click(main.Form, "barHelpReg_ItemClick");
                    Ui.Click(main.Form, "barHelpRecord_ItemClick");
                });
                // Each of the three help items must show a dialog with text.
                Assert.Equal(3, texts.Count(t => t != null));
                Assert.Equal("测试公司", Setting("Company"));
            }
        }

        [Fact]
        public void ExitAsksFirst()
        {
            using (MainWindow main = new MainWindow())
            {
                // Answering No keeps the window open; Yes lets it close.
                var texts = Ui.Dialogs(DialogResult.No, () => main.Form.Close());
                Assert.Equal("确定退出吗？", texts.Single());
                Assert.True(main.Form.Visible);
                Ui.Dialogs(DialogResult.Yes, () => main.Form.Close());
                Assert.False(main.Form.Visible);
            }
        }
    }
}
