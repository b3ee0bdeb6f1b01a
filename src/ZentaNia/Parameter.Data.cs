/*
 * Moves the transmitter test settings between the form's controls, a one-sheet Excel workbook and
 * the shared PubData.Param. LoadData opens or builds mIWorkbook, and SaveData reuses that same
 * workbook, so LoadData must run first. Row 0 of the sheet holds the headers in mFieldHead order
 * and row 1 holds the values in that same order; both methods walk a running column counter
 * through that order. SaveData first pads or trims the rows to mFieldHead's length, then writes
 * each control to its cell and to PubData.Param, and overwrites the file. The remaining methods
 * switch the controls on or off and spread the five test points evenly between the test bounds.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using FenvoVel;
using DevExpress.XtraEditors;

namespace ZentaNia
{
    public partial class Parameter : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 参数配置界面实现
        /// </summary>
        //-------------------------------------------------------------------
        /// <summary>
        /// 参数配置界面:参数加载保存
        /// </summary>
        //-------------------------------------------------------------------
        private static string[] mFieldHead = 
        {
            "单位", "变送器上限","变送器下限","传感器类型","位号","描述","信息",
            "测试上限","测试下限","测试点1","测试点2","测试点3","测试点4","测试点5",
            "写变送器参数", "4mA微调", "20mA微调", "PV调零", "低点微调", "低点微调值", "高点微调", "高点微调值","精度要求","重试次数"
        };
        /// <summary>
        /// The file name is appended straight onto the caller's path, so that path must already end
        /// with a directory separator.
        /// </summary>
        private static String mFileName = "param_data.xlsx";

        /// <summary>
        /// Kept between LoadData and SaveData: SaveData edits this in-memory workbook and writes it
        /// back whole, so other sheets and cells read from the file survive a save.
        /// </summary>
        private NPOI.SS.UserModel.IWorkbook mIWorkbook = null;	//excel工作文档

        /// <summary>
        /// Reads row 1 of the first sheet in column order matching mFieldHead; with no file, builds
        /// a fresh workbook in memory and selects defaults. Any exception is shown, and the
        /// controls keep what was read before it.
        /// </summary>
        public void LoadData(String path)
        {
            String file = path + mFileName;

            try
            {
                if (File.Exists(file))
                {
                    // FileShare.ReadWrite lets the read go ahead even while another process has
                    // the file open for writing.
                    using (FileStream fs = new FileStream(file, FileMode.Open
                        , System.IO.FileAccess.Read, FileShare.ReadWrite))
                    {
                        mIWorkbook = new NPOI.XSSF.UserModel.XSSFWorkbook(fs);
                    }

                    //读取参数
                    ISheet pISheet = mIWorkbook.GetSheetAt(0);
                    // Only a sheet with a data row is read; otherwise the controls keep their
                    // designer or earlier values.
                    if (pISheet.LastRowNum >= 1)
                    {
                        IRow pIRow = pISheet.GetRow(1);
                        int i = 0;
                        // Clearing the selection first stops a cell text that matches no list item
                        // from leaving the old item selected.
                        paramUnit.SelectedItem = null;
                        paramUnit.Text = (pIRow.GetCell(i++)).ToString();
                        paramURV.Text = (pIRow.GetCell(i++)).ToString();
                        paramLRV.Text = (pIRow.GetCell(i++)).ToString();
                        paramSensorType.SelectedItem = null;
                        paramSensorType.Text = (pIRow.GetCell(i++)).ToString();

                        paramTag.Text = (pIRow.GetCell(i++)).ToString();
                        paramDesc.Text = (pIRow.GetCell(i++)).ToString();
                        paramMsg.Text = (pIRow.GetCell(i++)).ToString();

                        // Setting the test bounds fires their TextChanged handlers, which
                        // regenerate all five points; the stored points are read after this, so
                        // the values from the file win.
                        paramTestURV.Text = (pIRow.GetCell(i++)).ToString();
                        paramTestLRV.Text = (pIRow.GetCell(i++)).ToString();
                        paramTestP1.Text = (pIRow.GetCell(i++)).ToString();
                        paramTestP2.Text = (pIRow.GetCell(i++)).ToString();
                        paramTestP3.Text = (pIRow.GetCell(i++)).ToString();
                        paramTestP4.Text = (pIRow.GetCell(i++)).ToString();
                        paramTestP5.Text = (pIRow.GetCell(i++)).ToString();

                        // These columns are read as boolean cells, which is the type SaveData
                        // writes for every checkbox.
                        paramWriteParam.Checked = (pIRow.GetCell(i++).BooleanCellValue);
                        param4mAtrim.Checked = (pIRow.GetCell(i++).BooleanCellValue);
                        param20mAtrim.Checked = (pIRow.GetCell(i++).BooleanCellValue);
                        paramPVzero.Checked = (pIRow.GetCell(i++).BooleanCellValue);
                        paramLowerTrim.Checked = (pIRow.GetCell(i++).BooleanCellValue);
                        paramLowerTrimVal.Text = (pIRow.GetCell(i++)).ToString();
                        paramUpperTrim.Checked = (pIRow.GetCell(i++).BooleanCellValue);
                        paramUpperTrimVal.Text = (pIRow.GetCell(i++)).ToString();

                        paramDeviation.SelectedItem = null;
                        paramDeviation.Text = (pIRow.GetCell(i++)).ToString();

                        paramRetryNum.SelectedItem = null;
                        paramRetryNum.Text = (pIRow.GetCell(i++)).ToString();
                    }
                }
                else
                {
                    // The new workbook exists only in memory until SaveData writes it; the data
                    // row is empty strings in every column.
                    mIWorkbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
                    ISheet pISheet = mIWorkbook.CreateSheet("参数");

                    //创建行 
                    IRow pIRowHead = pISheet.CreateRow(0);
                    IRow pIRowData = pISheet.CreateRow(1);

                    for (int i = 0; i < mFieldHead.Length; i++)
                    {
                        pIRowHead.CreateCell(i).SetCellValue(mFieldHead[i]);
                        pIRowData.CreateCell(i).SetCellValue("");
                    }

                    // The indices select entries from the designer lists: "kPa" for the unit, the
                    // first sensor type, "0.075%FS" for the accuracy and "1" for the retry count.
                    paramUnit.SelectedIndex = 1;
                    paramSensorType.SelectedIndex = 0;

                    paramDeviation.SelectedIndex = 1;

                    paramRetryNum.SelectedIndex = 1;
                }
            }
            catch (Exception ex)
            {
                // The whole exception text is shown, and any controls filled before the failure
                // keep their new values.
                MessageBox.Show(ex.ToString());
            }
        }

        public bool SaveData(String path)
        {
            // Stays false when anything in the try block throws, including the file write.
            bool bRet = false;
            ISheet pISheet;
            IRow pIRowHead;
            IRow pIRowData;

            try
            {
                pISheet = mIWorkbook.GetSheetAt(0);
                pIRowHead = pISheet.GetRow(0);
                if (pISheet.LastRowNum >= 1)
                {
                    pIRowData = pISheet.GetRow(1);
                }
                else
                {
                    pIRowData = pISheet.CreateRow(1);
                }

                // Brings the rows to exactly mFieldHead.Length cells so the writes below find
                // every cell; for example, a file with 22 columns gains cells 22 and 23 with their
                // headers and empty values.
                if (pIRowData.LastCellNum < mFieldHead.Length)
                {
                    // A new row has no cells, and LastCellNum is then -1.
                    for (int i = Math.Max(0, (int)pIRowData.LastCellNum); i < mFieldHead.Length; i++)
                    {
                        pISheet.GetRow(0).CreateCell(i).SetCellValue(mFieldHead[i]);
                        pISheet.GetRow(1).CreateCell(i).SetCellValue("");
                    }
                    pIRowHead = pISheet.GetRow(0);
                    pIRowData = pISheet.GetRow(1);
                }
                else if (pIRowData.LastCellNum > mFieldHead.Length)
                {
                    // Cells beyond the known fields are removed from both rows so stale columns
                    // are not saved again.
                    for (int i = mFieldHead.Length; i < pIRowData.LastCellNum; i++)
                    {
                        pISheet.GetRow(0).RemoveCell(pISheet.GetRow(0).GetCell(i));
                        pISheet.GetRow(1).RemoveCell(pISheet.GetRow(1).GetCell(i));
                    }
                    pIRowHead = pISheet.GetRow(0);
                    pIRowData = pISheet.GetRow(1);
                }

                // Headers are rewritten on every save, so a changed header text in mFieldHead
                // replaces the one in the file.
                for (int i = 0; i < mFieldHead.Length; i++)
                {
                    pIRowHead.GetCell(i).SetCellValue(mFieldHead[i]);
                }

                // j steps through the columns in mFieldHead order; each cell write is paired with
                // an update of the matching PubData.Param field. A TryParse failure leaves 0 in
                // the field while the raw text still goes to the cell.
                int j = 0;
                pIRowData.GetCell(j++).SetCellValue(paramUnit.Text);
                // The unit is written as text to the sheet, but PubData.Param gets the value that
                // GetUnitValue maps from the list index.
                PubData.Param.pressUnit = PubData.GetUnitValue(paramUnit.SelectedIndex);
                pIRowData.GetCell(j++).SetCellValue(paramURV.Text);
                float.TryParse(paramURV.Text, out PubData.Param.URV);
                pIRowData.GetCell(j++).SetCellValue(paramLRV.Text);
                float.TryParse(paramLRV.Text, out PubData.Param.LRV);
                pIRowData.GetCell(j++).SetCellValue(paramSensorType.Text);
                PubData.Param.sensorType = (Byte)paramSensorType.SelectedIndex;

                pIRowData.GetCell(j++).SetCellValue(paramTag.Text);
                PubData.Param.tag = paramTag.Text;
                pIRowData.GetCell(j++).SetCellValue(paramDesc.Text);
                PubData.Param.desc = paramDesc.Text;
                pIRowData.GetCell(j++).SetCellValue(paramMsg.Text);
                PubData.Param.msg = paramMsg.Text;
                // The date goes only to PubData.Param; the sheet has no date column.
                PubData.Param.date = paramDate.Text;

                pIRowData.GetCell(j++).SetCellValue(paramTestURV.Text);
                float.TryParse(paramTestURV.Text, out PubData.Param.testUpper);
                pIRowData.GetCell(j++).SetCellValue(paramTestLRV.Text);
                float.TryParse(paramTestLRV.Text, out PubData.Param.testLower);
                pIRowData.GetCell(j++).SetCellValue(paramTestP1.Text);
                float.TryParse(paramTestP1.Text, out PubData.Param.testPoint[0]);
                pIRowData.GetCell(j++).SetCellValue(paramTestP2.Text);
                float.TryParse(paramTestP2.Text, out PubData.Param.testPoint[1]);
                pIRowData.GetCell(j++).SetCellValue(paramTestP3.Text);
                float.TryParse(paramTestP3.Text, out PubData.Param.testPoint[2]);
                pIRowData.GetCell(j++).SetCellValue(paramTestP4.Text);
                float.TryParse(paramTestP4.Text, out PubData.Param.testPoint[3]);
                pIRowData.GetCell(j++).SetCellValue(paramTestP5.Text);
                float.TryParse(paramTestP5.Text, out PubData.Param.testPoint[4]);
                for (int i = 0; i < PubData.FACTORY_TEST_PRESS_NUM; i++)
                {
                    // Each test point maps linearly into a 16 span above CURRENT_4MA; for example,
                    // with a lower bound of 0, an upper bound of 100 and a point at 25, the result
                    // is CURRENT_4MA + 4.
                    PubData.Param.current[i] = PubData.CURRENT_4MA + 16 * ((PubData.Param.testPoint[i] - PubData.Param.testLower) / (PubData.Param.testUpper - PubData.Param.testLower));
                }

                PubData.Param.writeParam = paramWriteParam.Checked;
                pIRowData.GetCell(j++).SetCellValue(paramWriteParam.Checked);
                PubData.Param.trim4mA = param4mAtrim.Checked;
                pIRowData.GetCell(j++).SetCellValue(param4mAtrim.Checked);
                PubData.Param.trim20mA = param20mAtrim.Checked;
                pIRowData.GetCell(j++).SetCellValue(param20mAtrim.Checked);
                PubData.Param.pvZero = paramPVzero.Checked;
                pIRowData.GetCell(j++).SetCellValue(paramPVzero.Checked);

                PubData.Param.trimLower = paramLowerTrim.Checked;
                pIRowData.GetCell(j++).SetCellValue(paramLowerTrim.Checked);
                float.TryParse(paramLowerTrimVal.Text, out PubData.Param.lowerTrimVal);
                pIRowData.GetCell(j++).SetCellValue(paramLowerTrimVal.Text);
                PubData.Param.trimUpper = paramUpperTrim.Checked;
                pIRowData.GetCell(j++).SetCellValue(paramUpperTrim.Checked);
                float.TryParse(paramUpperTrimVal.Text, out PubData.Param.upperTrimVal);
                pIRowData.GetCell(j++).SetCellValue(paramUpperTrimVal.Text);

                pIRowData.GetCell(j++).SetCellValue(paramDeviation.Text);
                // The accuracy text is saved for display, and the numeric value comes from
                // GetDeviationValue on the selected index.
                PubData.Param.deviation = PubData.GetDeviationValue(paramDeviation.SelectedIndex);

                pIRowData.GetCell(j++).SetCellValue(paramRetryNum.Text);
                // The index is stored as the count; with the items "0" to "3" the index and the
                // shown number agree.
                PubData.Param.retryNum = paramRetryNum.SelectedIndex;

                //保存
                {
                    // FileMode.Create replaces any existing file, so the workbook written here is
                    // the full new contents.
                    using (FileStream fs = new FileStream(path + mFileName, FileMode.Create))
                    {
                        mIWorkbook.Write(fs);
                    }
                }
                // Set only after the workbook has been written out without an exception.
                bRet = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            return bRet;
        }


        /// <summary>
        /// 参数配置界面:控件状态切换
        /// </summary>
        //-------------------------------------------------------------------
        public void ChangeControlsStatus(bool status)
        {
            // Turns every editor on or off together for the given status.
            paramUnit.Enabled = status;
            paramURV.Enabled = status;
            paramLRV.Enabled = status;
            paramSensorType.Enabled = status;

            /*文件信息*/
            paramTag.Enabled = status;
            paramDesc.Enabled = status;
            paramMsg.Enabled = status;
            paramDate.Enabled = status;

            paramTestURV.Enabled = status;
            paramTestLRV.Enabled = status;
            paramTestP1.Enabled = status;
            paramTestP2.Enabled = status;
            paramTestP3.Enabled = status;
            paramTestP4.Enabled = status;
            paramTestP5.Enabled = status;

            paramWriteParam.Enabled = status;
            param4mAtrim.Enabled = status;
            param20mAtrim.Enabled = status;
            paramPVzero.Enabled = status;

            paramLowerTrim.Enabled = status;
            // A trim value box is enabled only while editing is allowed and its checkbox is
            // ticked, the same rule the CheckedChanged handlers apply.
            if ((status == true) && (paramLowerTrim.Checked == true))
            {
                paramLowerTrimVal.Enabled = true;
            }
            else
            {
                paramLowerTrimVal.Enabled = false;
            }
            paramUpperTrim.Enabled = status;
            if ((status == true) && (paramUpperTrim.Checked == true))
            {
                paramUpperTrimVal.Enabled = true;
            }
            else
            {
                paramUpperTrimVal.Enabled = false;
            }

            paramDeviation.Enabled = status;
            paramRetryNum.Enabled = status;
        }

        private void UpdateTestPresData(int pointNum, float fUpper, float fLower)
        {
            // Maps a point index to its text box; pointNum must not exceed these five.
            TextBox[] paramTestPs = { paramTestP1, paramTestP2, paramTestP3, paramTestP4, paramTestP5 };
            float fOffset;
            int i = 0;

            /* 判断计算偏移值*/
            fOffset = (fUpper - fLower) / (pointNum - 1);
            /*更新检测点数据*/
            for (i = 0; i < pointNum; i++)
            {
                paramTestPs[i].Enabled = true;
                // Point i lies at fLower plus i equal steps of (fUpper - fLower) / (pointNum - 1),
                // so the first and last points sit on the bounds; for example, 0 to 100 with 5
                // points gives 0, 25, 50, 75, 100. Each box is also re-enabled.
                paramTestPs[i].Text = (fLower + i * fOffset).ToString(PubData.pressDotNum);
            }
        }

        private void paramTestURV_TextChanged(object sender, EventArgs e)
        {
            // A failed parse stores 0 as the upper bound; the lower bound is the one last stored
            // in PubData.Param.
            float.TryParse(paramTestURV.Text, out PubData.Param.testUpper);
            UpdateTestPresData(PubData.FACTORY_TEST_PRESS_NUM, PubData.Param.testUpper, PubData.Param.testLower);
        }

        private void paramTestLRV_TextChanged(object sender, EventArgs e)
        {
            // Mirrors the upper-bound handler: a failed parse stores 0 as the lower bound, and the
            // points are redrawn with the stored upper bound.
            float.TryParse(paramTestLRV.Text, out PubData.Param.testLower);
            UpdateTestPresData(PubData.FACTORY_TEST_PRESS_NUM, PubData.Param.testUpper, PubData.Param.testLower);
        }

        private void paramLowerTrim_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the lower trim value box editable only while its checkbox is ticked.
            paramLowerTrimVal.Enabled = paramLowerTrim.Checked;
        }

        private void paramUpperTrim_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the upper trim value box editable only while its checkbox is ticked.
            paramUpperTrimVal.Enabled = paramUpperTrim.Checked;
        }
    }
}
