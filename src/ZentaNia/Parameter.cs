/*
 * Builds the parameter form, centers the tab pane across the window width and fills in today's
 * date. On each resize the panel is refitted below the title and the tab pane is centered again.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZentaNia
{
    public partial class Parameter : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 参数配置界面成员定义
        /// </summary>
        //-------------------------------------------------------------------
        public Parameter()
        {
            InitializeComponent();

            if (this.Width > tabParam.Width)
            {
                // Centers the pane horizontally; for example, a form 900 wide and a pane 844 wide
                // give a left edge of 28.
                tabParam.Left = (this.Width - tabParam.Width) / 2;
            }
            else
            {
                tabParam.Left = 0;
            }

            // Uses the invariant culture so the text matches the picker's "yyyy-MM-dd" custom
            // format.
            paramDate.Text = System.DateTime.Now.ToString("yyyy-MM-dd",
                System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }

        private void Parameter_Resize(object sender, EventArgs e)
        {
            this.paramPanel.Left = 0;
            this.paramPanel.Width = this.Width;
            this.paramPanel.Top = paramTitle.Height;
            // The panel fills the height left below the title.
            this.paramPanel.Height = this.Height - paramTitle.Height;

            if (this.Width > tabParam.Width)
            {
                tabParam.Left = (this.Width - tabParam.Width) / 2;
            }
            else
            {
                tabParam.Left = 0;
            }
        }
    }
}
