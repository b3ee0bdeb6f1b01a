/*
 * Shows config.ini from the program folder, read with the system's default ANSI encoding, in the
 * form's read-only box, or a placeholder message when the file is absent.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZentaNia
{
    public partial class Record : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 更新记录：显示版本检查保存在程序目录下的config.ini
        /// </summary>
        //-------------------------------------------------------------------
        public Record()
        {
            InitializeComponent();

            string file = Application.StartupPath + "\\config.ini";
            if (File.Exists(file))
            {
                // Each line of the file becomes one line of the box.
                recordText.Lines = File.ReadAllLines(file, Encoding.Default);
            }
            else
            {
                recordText.Text = "暂无更新记录。";
            }
        }
    }
}
