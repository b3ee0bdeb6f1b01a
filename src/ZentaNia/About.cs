/*
 * Dialog that shows the fixed product title, plus the version name and build time its caller
 * supplies, each behind a Chinese caption.
 */
using DevExpress.XtraEditors;

namespace ZentaNia
{
    public partial class About : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 关于：软件名称、版本与编译时间
        /// </summary>
        //-------------------------------------------------------------------
        public About(string verName, string buildTime)
        {
            InitializeComponent();

            aboutVer.Text = "版本：" + verName;
            aboutTime.Text = "编译时间：" + buildTime;
        }
    }
}
