/*
 * Builds calibration reports from an Excel template. A grid and table are first prepared with one
 * row per channel for factory number and tag. Report generation loads the template once per test
 * row with Spire.Xls, writes fixed items and fills the placeholder cells found by scanning the
 * first copy. It then replaces formulas with their values and saves one workbook per selected row.
 * The saved paths go back into the test table and into an existing summary workbook read and
 * rewritten with NPOI. Test rows and channel rows are paired by index.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Spire.Xls;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

using FenvoVel;

namespace FenvoVel
{
    /// <summary>
    /// 文件名：Template_HB.cs
    /// 文件功能描述：报告模版用到的函数
    /// </summary>
    public class Template_HB
    {
        //报告模版用到的标签
        public static string[] mTemplateItem = new string[] { "仪表型号", "测量范围", "校准日期", "准确度等级"};

        /// <summary>
        /// Counts the cells in a merged area, or 1 for an unmerged cell. Callers step columns by
        /// this count, which equals the merge width when the merge spans one row.
        /// </summary>
        private static int excelColumnsCount(CellRange mergeArea)
        {
            int count = 1;
            if (mergeArea != null)
            {
                count = mergeArea.Count;
            }
            return count;
        }

        //通道设定界面初始化
        public static void VarItemInit(DataTable varItemDataTable, DataGridView templateVarItem)
        {
            // The table is emptied but grid columns are only added, so this expects a grid that
            // does not have these columns yet. The column names match the &number and &tag
            // placeholders searched for in the template.
            varItemDataTable.Rows.Clear();
            varItemDataTable.Columns.Clear();

            DataGridViewTextBoxColumn varItemCol = new DataGridViewTextBoxColumn();
            varItemCol.Name = "CH";
            varItemCol.DataPropertyName = varItemCol.Name;
            varItemCol.HeaderText = "通道";
            varItemCol.Width = 40;
            varItemCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            templateVarItem.Columns.Add(varItemCol);
            varItemDataTable.Columns.Add(varItemCol.Name, System.Type.GetType("System.String"));

            varItemCol = new DataGridViewTextBoxColumn();
            varItemCol.Name = "&number";
            varItemCol.DataPropertyName = varItemCol.Name;
            varItemCol.HeaderText = "出厂编号(点击可编辑)";
            varItemCol.Width = 200;
            varItemCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            templateVarItem.Columns.Add(varItemCol);
            varItemDataTable.Columns.Add(varItemCol.Name, System.Type.GetType("System.String"));

            varItemCol = new DataGridViewTextBoxColumn();
            varItemCol.Name = "&tag";
            varItemCol.DataPropertyName = varItemCol.Name;
            varItemCol.HeaderText = "位号(点击可编辑)";
            varItemCol.Width = 120;
            varItemCol.MaxInputLength = 8;
            varItemCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            templateVarItem.Columns.Add(varItemCol);
            varItemDataTable.Columns.Add(varItemCol.Name, System.Type.GetType("System.String"));

            // Adds one row per channel up to PubData.DEVICE_MAX_NUM, numbered from 1, with a blank
            // number and tag.
            for (int i = 0; i < PubData.DEVICE_MAX_NUM; i++)
            {
                DataRow varitemrow = varItemDataTable.NewRow();
                varitemrow["CH"] = (i + 1).ToString();
                varitemrow["&number"] = "";
                varitemrow["&tag"] = "";
                varItemDataTable.Rows.Add(varitemrow);
            }
        }

        //生成所有仪表报告
        public static bool GenerateReport(string templatePath, DataTable testDataTable, DataTable varItemDataTable, string testReportPath, PubData.Item[] items, int itemNum)
        {
            bool rtn = false;
            try
            {
                // One workbook per test row, each loaded fresh from the template, so index j ties
                // sheet j, test row j and channel row j together.
                Workbook[] wb = new Workbook[testDataTable.Rows.Count];
                Worksheet[] st = new Worksheet[testDataTable.Rows.Count];
                DataRow varitemrow, datarow;
                float fVar;
                int col;
                string savePath, saveFile;
                //------------------------------
                //申明一个工作簿   
                //使用Workbook加载Excel文件   
                //获得第一个工作表
                for (int i = 0; i < testDataTable.Rows.Count; i++)
                {
                    wb[i] = new Workbook();
                    wb[i].LoadFromFile(templatePath);
                    st[i] = wb[i].Worksheets[0];
                }

                for (int j = 0; j < st.Length; j++)
                {
                    for (int i = 0; i < itemNum; i++)
                    {
                        // Fixed items go to the same row and column in every copy.
                        st[j].Rows[items[i].row].Columns[items[i].col].Value = items[i].value;
                    }
                }

                // Only the first copy is scanned for placeholders. All copies share its layout, so
                // each match is written into every copy at the same cell.
                for (int i = 0; i < st[0].Rows.Length; i++)
                {
                    col = 0;
                    while (col < st[0].Columns.Length)
                    {
                        string rangstr;
                        rangstr = st[0].Rows[i].Columns[col].Value;
                        if (rangstr.Equals("&number"))
                        {
                            for (int j = 0; j < st.Length; j++)
                            {
                                varitemrow = varItemDataTable.Rows[j];
                                // The leading apostrophe is Excel's text prefix, which keeps
                                // values such as serials as text. There must be at least as many
                                // channel rows as test rows.
                                st[j].Rows[i].Columns[col].Value = "'" + varitemrow["&number"];
                            }
                        }
                        else if (rangstr.Equals("&serial"))
                        {
                            for (int j = 0; j < st.Length; j++)
                            {
                                datarow = testDataTable.Rows[j];
                                st[j].Rows[i].Columns[col].Value = "'" + datarow["boardSN"] + "/" + datarow["sensorSN"];
                            }
                        }
                        else if (rangstr.Equals("&tag"))
                        {
                            for (int j = 0; j < st.Length; j++)
                            {
                                varitemrow = varItemDataTable.Rows[j];
                                st[j].Rows[i].Columns[col].Value = "'" + varitemrow["&tag"];
                            }
                        }
                        else if (rangstr.Equals("&point"))
                        {
                            // For each test point k, the P, A, U_A and D_A columns fill four rows
                            // down from the placeholder, with the last three scaled by 0.1, so an
                            // A value of 250 prints 25. Text that does not parse becomes 0. col
                            // steps by the merged width for each point and restarts at firstcol
                            // for each copy.
                            int firstcol = col;
                            for (int j = 0; j < st.Length; j++)
                            {
                                datarow = testDataTable.Rows[j];
                                col = firstcol;
                                for (int k = 0; k < PubData.FACTORY_TEST_PRESS_NUM; k++)
                                {
                                    float.TryParse(datarow["P" + (k + 1)].ToString(), out fVar);
                                    st[j].Rows[i].Columns[col].Value = fVar.ToString();

                                    float.TryParse(datarow["A" + (k + 1)].ToString(), out fVar);
                                    st[j].Rows[i + 1].Columns[col].Value = (fVar*0.1).ToString();

                                    float.TryParse(datarow["U_A" + (k + 1)].ToString(), out fVar);
                                    st[j].Rows[i + 2].Columns[col].Value = (fVar * 0.1).ToString();

                                    float.TryParse(datarow["D_A" + (k + 1)].ToString(), out fVar);
                                    st[j].Rows[i + 3].Columns[col].Value = (fVar * 0.1).ToString();

                                    col += excelColumnsCount(st[0].Rows[i].Columns[col].MergeArea);//合并单元格的列增加了几格
                                }
                            }
                            continue;//col已越过测试点区域，从其后一格接着检查
                        }

                        //检查计算公式
                        if (st[0].Rows[i].Columns[col].HasFormula)
                        {
                            for (int j = 0; j < st.Length; j++)
                            {
                                // Formula cells are replaced by their evaluated value, so the
                                // saved report holds fixed numbers.
                                st[j].Rows[i].Columns[col].Value = st[j].Rows[i].Columns[col].EnvalutedValue;
                            }
                        }

                        col += excelColumnsCount(st[0].Rows[i].Columns[col].MergeArea);//合并单元格的列增加了几格
                    }
                }

                //为报告文件保存编号
                NPOI.SS.UserModel.IWorkbook workbook = null;
                //打开Excel文件
                string fileName = testReportPath;
                // Takes the directory part, including the last backslash. A path without a
                // backslash gives an empty prefix, so the files go to the current directory.
                savePath = testReportPath.Substring(0, testReportPath.LastIndexOf("\\") + 1);

                //将打开的Excel保存在workbook实例里
                using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // The summary workbook must already exist at testReportPath.
                    // FileShare.ReadWrite lets other handles keep reading and writing the file
                    // while it is read here.
                    workbook = new XSSFWorkbook(file);
                }

                NPOI.SS.UserModel.ISheet Sheet = workbook.GetSheetAt(0);
                for (int i = 0; i < st.Length; i++)
                {
                    // Summary row i + 1 matches test row i, because row 0 is the header.
                    NPOI.SS.UserModel.IRow row = Sheet.GetRow(i + 1);
                    varitemrow = varItemDataTable.Rows[i];
                    datarow = testDataTable.Rows[i];
                    // Only rows whose select column reads True get a report file.
                    if(datarow["select"].ToString() != "True")
                    {
                        continue;
                    }

                    // The file name uses the factory number first, then boardSN_sensorSN, then the
                    // channel number. An empty number with boardSN B12 and an empty sensorSN gives
                    // B12_.xlsx. Two rows with the same name overwrite the same file.
                    if (varitemrow["&number"].ToString() != "")
                    {
                        saveFile = savePath + varitemrow["&number"].ToString() + ".xlsx";
                    }
                    else if(datarow["boardSN"].ToString() != "" || datarow["sensorSN"].ToString() != "")
                    {
                        saveFile = savePath + datarow["boardSN"] + "_" + datarow["sensorSN"] + ".xlsx";
                    }
                    else
                    {
                        saveFile = savePath + (i+1).ToString() + ".xlsx";
                    }
                        
                    testDataTable.Rows[i]["report"] = saveFile;
                    // The path also goes into the summary row, at the position of the table's last
                    // column.
                    row.Cells[testDataTable.Columns.Count - 1].SetCellValue(saveFile);
                    wb[i].SaveToFile(saveFile);
                }
                //也要保存一份完整的报告
                using (FileStream fileOut = new FileStream(testReportPath, FileMode.Create))
                {
                    // The summary is rewritten only after every per-row file has been saved.
                    workbook.Write(fileOut);
                }

                rtn = true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and the method returns false. Files saved before the
                // exception stay on disk.
                Log.Write("GenerateReport fail: " + ex.Message, MsgType.Information);
                rtn = false;
            }

            return rtn;
        }
    }
}
