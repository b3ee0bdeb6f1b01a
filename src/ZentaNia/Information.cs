using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZentaNia
{
    public partial class Information : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 开始测试前确认参数：参数配置界面显示在本窗口内，关闭后由主窗口放回
        /// </summary>
        //-------------------------------------------------------------------
        public bool bRet = false;

        private Parameter mParam;
        private bool mParamVisible;

        public Information(Form owner, Parameter param)
        {
            InitializeComponent();

            Owner = owner;
            mParam = param;
            mParamVisible = param.Visible;
            param.Parent = infoPanel;
            param.Show();
        }

        /// <summary>
        /// Mono's modal loop disables every other open form, the embedded pane too; switching it
        /// off and on gives it back its input (on Windows nothing changes).
        /// </summary>
        private void Information_Shown(object sender, EventArgs e)
        {
            mParam.Enabled = false;
            mParam.Enabled = true;
        }

        /// <summary>
        /// Only 确定 sets bRet; the pane is hidden again when it was hidden before.
        /// </summary>
        private void Information_FormClosed(object sender, FormClosedEventArgs e)
        {
            bRet = (DialogResult == DialogResult.OK);
            if (!mParamVisible)
            {
                mParam.Hide();
            }
        }
    }
}
