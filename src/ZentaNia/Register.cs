/*
 * Shows the given device code read-only and lets the user edit the company name and registration
 * code, which are loaded from and saved to the application settings as typed.
 */
using System;
using DevExpress.XtraEditors;
using ZentaNia.Properties;

namespace ZentaNia
{
    public partial class Register : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 注册信息：显示设备码，保存公司名称与注册码（不做任何校验）
        /// </summary>
        //-------------------------------------------------------------------
        public Register(string deviceCode)
        {
            InitializeComponent();

            regCode.Text = deviceCode;
            regCompany.Text = Settings.Default.Company;
            regLicense.Text = Settings.Default.License;
        }

        private void regSave_Click(object sender, EventArgs e)
        {
            Settings.Default.Company = regCompany.Text;
            Settings.Default.License = regLicense.Text;
            // Save writes both values to the settings store before the form closes.
            Settings.Default.Save();
            Close();
        }
    }
}
