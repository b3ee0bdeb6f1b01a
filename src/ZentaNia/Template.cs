/*
 * Holds the report-template settings: a template workbook path, one value per template label, a
 * number and tag for each channel row, and the results file path. LoadData and SaveData keep these
 * in an xlsx beside a caller-given folder, using the same layout in both directions.
 * ReportGenerate searches the template's first sheet for the labels and passes the found
 * positions, with the channel table and the test-data table from the constructor, to
 * Template_HB.GenerateReport. The results path comes only from the stored file or SetReportPath.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Spire.Xls;
using FenvoVel;
using DevExpress.XtraEditors;

namespace ZentaNia
{
    public partial class Template : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 模板配置界面：报告模板、模板标签的值、各通道出厂编号与位号、测试结果文件
        /// </summary>
        //-------------------------------------------------------------------
        private static String mFileName = "template_data.xlsx";
        /// <summary>
        /// LoadData falls back to this path whenever no stored file is read.
        /// </summary>
        private static String mDefaultTemplate = Application.StartupPath + "\\Template\\report_template.xlsx";

        private DataTable mTestDataTable;
        /// <summary>
        /// Filled with columns and rows by Template_HB.VarItemInit; the code below relies on its
        /// "CH", "&amp;number" and "&amp;tag" columns.
        /// </summary>
        private DataTable mVarItemTable = new DataTable();

        /// <summary>
        /// testDataList is the main grid bound to testDataTable; the reports read the table.
        /// </summary>
        public Template(DataGridView testDataList, DataTable testDataTable)
        {
            InitializeComponent();

            mTestDataTable = testDataTable;
            Template_HB.VarItemInit(mVarItemTable, templateVarItem);
            templateVarItem.DataSource = mVarItemTable;
            templateVarItem.Columns["CH"].ReadOnly = true;
            templateFile.Text = mDefaultTemplate;
        }

        /// <summary>
        /// The text fields in the column order of the saved row; each Tag holds its header.
        /// </summary>
        private TextBox[] Fields()
        {
            // With N template labels the array has N+2 entries: [0] template file, [1..N] label
            // values, [N+1] results file, which are the cell indexes used in row 1 of the stored
            // sheet.
            TextBox[] fields = new TextBox[templateItems.Length + 2];
            fields[0] = templateFile;
            templateItems.CopyTo(fields, 1);
            fields[fields.Length - 1] = templateReport;
            return fields;
        }

        /// <summary>
        /// Row 1 of the first sheet holds the fields, rows 4 on the channels. With no file the
        /// default template and empty values are shown.
        /// </summary>
        public void LoadData(String path)
        {
            // Everything is cleared first, so a missing or unreadable file leaves the defaults
            // rather than stale values.
            TextBox[] fields = Fields();

            foreach (TextBox field in fields)
            {
                field.Text = "";
            }
            templateFile.Text = mDefaultTemplate;
            foreach (DataRow row in mVarItemTable.Rows)
            {
                row["&number"] = "";
                row["&tag"] = "";
            }

            try
            {
                // The folder is concatenated directly, so path must end with a separator.
                if (File.Exists(path + mFileName))
                {
                    FileStream fs = new FileStream(path + mFileName, FileMode.Open
                        , System.IO.FileAccess.Read, FileShare.ReadWrite);
                    IWorkbook workbook = new XSSFWorkbook(fs);
                    fs.Close();

                    ISheet pISheet = workbook.GetSheetAt(0);
                    for (int i = 0; i < fields.Length; i++)
                    {
                        // Cell i fills fields[i]; "" + null turns an absent cell into an empty
                        // string.
                        fields[i].Text = "" + pISheet.GetRow(1).GetCell(i);
                    }
                    // Sheet rows 4 onward match table rows by index, stopping at the table's end
                    // or the first absent row; cells 1 and 2 are read as number and tag because
                    // SaveData writes columns in table order.
                    for (int i = 0; i < mVarItemTable.Rows.Count && pISheet.GetRow(i + 4) != null; i++)
                    {
                        mVarItemTable.Rows[i]["&number"] = "" + pISheet.GetRow(i + 4).GetCell(1);
                        mVarItemTable.Rows[i]["&tag"] = "" + pISheet.GetRow(i + 4).GetCell(2);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies each channel's tag to PubData.Param.tags, then overwrites the file. Returns false
        /// and shows the exception on failure.
        /// </summary>
        public bool SaveData(String path)
        {
            bool bRet = false;
            TextBox[] fields = Fields();

            // Commits a cell still being edited so the table holds what was typed.
            templateVarItem.EndEdit();
            for (int i = 0; i < mVarItemTable.Rows.Count; i++)
            {
                // PubData.Param.tags must have an entry for each channel row.
                PubData.Param.tags[i] = mVarItemTable.Rows[i]["&tag"].ToString();
            }

            try
            {
                IWorkbook workbook = new XSSFWorkbook();
                // Row 0 gets the field captions from each Tag, row 1 their values, row 3 the grid
                // headers and rows 4 on the channel table, matching what LoadData reads; row 2
                // stays empty.
                ISheet pISheet = workbook.CreateSheet("模板");
                IRow pIRowHead = pISheet.CreateRow(0);
                IRow pIRowData = pISheet.CreateRow(1);
                for (int i = 0; i < fields.Length; i++)
                {
                    pIRowHead.CreateCell(i).SetCellValue(fields[i].Tag.ToString());
                    pIRowData.CreateCell(i).SetCellValue(fields[i].Text);
                }

                pIRowHead = pISheet.CreateRow(3);
                for (int j = 0; j < mVarItemTable.Columns.Count; j++)
                {
                    // Assumes grid column j shows table column j, since the grid's columns are not
                    // generated from the table.
                    pIRowHead.CreateCell(j).SetCellValue(templateVarItem.Columns[j].HeaderText);
                }
                for (int i = 0; i < mVarItemTable.Rows.Count; i++)
                {
                    pIRowData = pISheet.CreateRow(i + 4);
                    for (int j = 0; j < mVarItemTable.Columns.Count; j++)
                    {
                        pIRowData.CreateCell(j).SetCellValue(mVarItemTable.Rows[i][j].ToString());
                    }
                }

                // FileMode.Create replaces any earlier file.
                FileStream fs = new FileStream(path + mFileName, FileMode.Create);
                workbook.Write(fs);
                fs.Close();
                bRet = true;
            }
            catch (Exception ex)
            {
                // bRet stays false, so the caller learns of the failure.
                MessageBox.Show(ex.ToString());
            }

            return bRet;
        }

        /// <summary>
        /// 测试结果文件：生成报告时写入各报告路径
        /// </summary>
        public void SetReportPath(String path)
        {
            // Sets the results path that ReportGenerate writes to.
            templateReport.Text = path;
        }

        /// <summary>
        /// Each template label found on the first sheet gets its value in the cell right of it
        /// (past a merged label); then one report per row is made beside the results file.
        /// </summary>
        public bool ReportGenerate()
        {
            // Without a results path no report is attempted.
            if (templateReport.Text == "")
            {
                return false;
            }
            templateVarItem.EndEdit();

            try
            {
                Workbook workbook = new Workbook();
                workbook.LoadFromFile(templateFile.Text);
                Worksheet sheet = workbook.Worksheets[0];
                List<PubData.Item> items = new List<PubData.Item>();

                for (int i = 0; i < sheet.Rows.Length; i++)
                {
                    for (int col = 0; col < sheet.Columns.Length; col++)
                    {
                        CellRange cell = sheet.Rows[i].Columns[col];
                        // Only a cell whose value equals a label exactly is taken; idx also
                        // selects the matching text box, as one box was made per label.
                        int idx = Array.IndexOf(Template_HB.mTemplateItem, cell.Value);
                        if (idx >= 0)
                        {
                            PubData.Item item = new PubData.Item();
                            item.row = i;
                            // For example, a label in column 2 spanning a 3-cell merge puts its
                            // value in column 5; an unmerged one puts it in column 3.
                            item.col = col + ((cell.MergeArea != null) ? cell.MergeArea.Count : 1);
                            item.value = templateItems[idx].Text;
                            items.Add(item);
                        }
                    }
                }

                // GenerateReport saves the reports in the folder before the last '\'; a path from
                // the file dialog under Mono has only '/'.
                PubData.Item[] itemArray = items.ToArray();
                return Template_HB.GenerateReport(templateFile.Text, mTestDataTable, mVarItemTable
                    , templateReport.Text.Replace('/', '\\'), itemArray, itemArray.Length);
            }
            catch
            {
                // Any exception, such as a template that fails to load, yields false without a
                // message.
                return false;
            }
        }

        private void templateBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.Filter = "模板文件|*.xlsx";
            // Cancelling the dialog keeps the current template path.
            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                templateFile.Text = fileDlg.FileName;
            }
        }
    }
}
