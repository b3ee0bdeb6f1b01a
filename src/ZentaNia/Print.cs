/*
 * Lists the Excel workbooks kept in subfolders of the current project and prints the ones the user
 * checks. SetProjectPath stores the project folder and fills the list, and 刷新 rebuilds the list
 * from disk. Each entry is a relative path of the form subfolder\file, which printing appends to
 * the stored project path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Spire.Xls;
using DevExpress.XtraEditors;

namespace ZentaNia
{
    public partial class Print : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 打印报告界面：列出项目结果文件夹中的工作簿，打印勾选的工作簿
        /// </summary>
        //-------------------------------------------------------------------
        private String mPrjPath = "";

        public Print()
        {
            InitializeComponent();
        }

        public void SetProjectPath(String prjPath)
        {
            mPrjPath = prjPath;
            RefreshList();
        }

        /// <summary>
        /// Each test run saves its results workbook and reports in a dated subfolder of the project.
        /// </summary>
        private void RefreshList()
        {
            printList.Items.Clear();
            try
            {
                // Only workbooks exactly one folder below the project are listed, sorted by folder
                // and then by file name. A missing or empty path, as before SetProjectPath is
                // called, lands in the catch and leaves the list empty.
                string[] dirs = Directory.GetDirectories(mPrjPath);
                Array.Sort(dirs);
                foreach (string dir in dirs)
                {
                    string[] files = Directory.GetFiles(dir, "*.xlsx");
                    Array.Sort(files);
                    foreach (string file in files)
                    {
                        printList.Items.Add(Path.GetFileName(dir) + "\\" + Path.GetFileName(file));
                    }
                }
            }
            catch
            {
            }
        }

        private void printRefresh_Click(object sender, EventArgs e)
        {
            RefreshList();
        }

        /// <summary>
        /// Prints each checked workbook on the default printer and lists the ones that failed.
        /// </summary>
        private void printStart_Click(object sender, EventArgs e)
        {
            string failed = "";

            if (printList.CheckedItems.Count == 0)
            {
                MessageBox.Show("请勾选要打印的报告。");
                return;
            }
            foreach (object item in printList.CheckedItems)
            {
                try
                {
                    Workbook workbook = new Workbook();
                    // The join assumes mPrjPath ends with a separator. For example,
                    // "D:\P\Default\" plus "run1\r.xlsx" gives "D:\P\Default\run1\r.xlsx".
                    workbook.LoadFromFile(mPrjPath + item);
                    workbook.PrintDocument.Print();
                }
                catch (Exception ex)
                {
                    // One failure does not stop the loop. Each failed entry adds a line with its
                    // message, and an empty string afterwards means every print call returned.
                    failed += "\n" + item + "：" + ex.Message;
                }
            }
            MessageBox.Show(failed == "" ? "打印完成。" : "以下报告打印失败：" + failed);
        }
    }
}
