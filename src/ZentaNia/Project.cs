/*
 * Dialog for choosing or creating a project, where a project is a folder under Project in the
 * startup directory. The caller reads mCurPrjName and mCurPrjPath after the dialog closes.
 * bSelected is true only when 打开 chose a project; otherwise both fields still name Default. 新建
 * only creates the folder and selects it, so the new project still has to be opened.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZentaNia
{
    public partial class Project : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 项目管理：项目为程序目录下Project中的文件夹
        /// </summary>
        //-------------------------------------------------------------------
        public bool bSelected = false;
        public string mCurPrjName = "";
        public string mCurPrjPath = "";

        /// <summary>
        /// Ends with a backslash so that a project name can be appended directly.
        /// </summary>
        private static string mPrjRoot = Application.StartupPath + "\\Project\\";

        public Project()
        {
            InitializeComponent();

            // The Default project loads when the dialog is closed without a pick.
            Directory.CreateDirectory(mPrjRoot + "Default");
            mCurPrjName = "Default";
            mCurPrjPath = mPrjRoot + "Default\\";
            RefreshList();
        }

        private void RefreshList()
        {
            prjList.Items.Clear();
            string[] dirs = Directory.GetDirectories(mPrjRoot);
            Array.Sort(dirs);
            foreach (string dir in dirs)
            {
                prjList.Items.Add(Path.GetFileName(dir));
            }
            prjList.SelectedItem = mCurPrjName;
        }

        private void prjNew_Click(object sender, EventArgs e)
        {
            string name = prjName.Text.Trim();

            // Rejects a name that is blank after trimming or whose folder already exists. Other
            // unusable names reach the catch below.
            if (name == "" || Directory.Exists(mPrjRoot + name))
            {
                MessageBox.Show("项目名称为空或已存在。");
                return;
            }
            try
            {
                Directory.CreateDirectory(mPrjRoot + name);
            }
            catch (Exception ex)
            {
                MessageBox.Show("新建项目失败：" + ex.Message);
                return;
            }
            RefreshList();
            // RefreshList reselects the current project, so this line moves the selection to the
            // new one afterwards.
            prjList.SelectedItem = name;
            prjName.Text = "";
        }

        private void prjOpen_Click(object sender, EventArgs e)
        {
            if (prjList.SelectedItem == null)
            {
                MessageBox.Show("请选择项目。");
                return;
            }
            mCurPrjName = prjList.SelectedItem.ToString();
            // The trailing backslash lets file or folder names be appended straight onto this
            // path.
            mCurPrjPath = mPrjRoot + mCurPrjName + "\\";
            bSelected = true;
            Close();
        }
    }
}
