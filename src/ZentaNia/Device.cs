/*
 * Loads the saved device settings into the form's boxes and pushes them into PubData. The list
 * index becomes the device type code, and the form also sets the pressure tolerance and delay, the
 * device count and one Uart per serial device. The constructor fills the controls from
 * Settings.Default and then applies them, so PubData holds this configuration from startup.
 * SaveConfigData writes the controls back, saves the settings and applies them again, and each
 * apply replaces the Uarts stored in PubData.DevUart.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using FenvoVel;
using DevExpress.XtraEditors;
using ZentaNia.Properties;

namespace ZentaNia
{
    public partial class Device : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 设备配置界面：型号列表的序号即设备类型代码，配置中保存型号文字
        /// </summary>
        //-------------------------------------------------------------------
        public Device()
        {
            InitializeComponent();
            // The upper bound comes from PubData, so the clamp below keeps a saved device count
            // inside the box's range.
            devNum.Maximum = PubData.DEVICE_MAX_NUM;

            Settings s = Settings.Default;
            SelectItem(devPresType, s.PresCtrlType);
            LoadPort(devPresPort, s.PresCtrlPort);
            SelectItem(devPresBaud, s.PresCtrlBaudrate.ToString());
            devPresDiff.Text = s.PresAllowDiff;
            devPresDelay.Text = s.PresDelay.ToString();
            SelectItem(devAmmeterType, s.AmmeterType);
            LoadPort(devAmmeterPort, s.AmmeterPort);
            SelectItem(devAmmeterBaud, s.AmmeterBaudrate.ToString());
            SelectItem(devChCtrlType, s.ChCtrlType);
            LoadPort(devChCtrlPort, s.ChCtrlPort);
            LoadPort(devHartPort, s.HartPort);
            SelectItem(devValveType, s.ValveType);
            // Setting NumericUpDown.Value outside Minimum..Maximum throws, so the saved count is
            // clamped first: with Maximum 8, a saved 12 shows as 8.
            devNum.Value = Math.Max(devNum.Minimum, Math.Min(devNum.Maximum, s.DeviceNum));

            // PubData is ready for the other panes and tasks from the start.
            ApplyConfigData();
        }

        /// <summary>
        /// A saved text missing from the list selects the first item.
        /// </summary>
        private static void SelectItem(ComboBox box, string text)
        {
            // FindStringExact returns -1 when the text is not in the list, and Math.Max turns that
            // into index 0.
            box.SelectedIndex = Math.Max(0, box.FindStringExact(text));
        }

        /// <summary>
        /// Lists the serial ports; the box stays editable, and with nothing saved the first port
        /// is shown.
        /// </summary>
        private static void LoadPort(ComboBox box, string port)
        {
            new Uart(new SerialPort()).Refresh(box);
            // An empty saved name leaves whatever Refresh put in the box.
            if (port != "")
            {
                box.Text = port;
            }
        }

        /// <summary>
        /// Writes the fields to the settings and saves them, then applies them to PubData.
        /// </summary>
        public void SaveConfigData()
        {
            Settings s = Settings.Default;
            int value;

            s.PresCtrlType = devPresType.Text;
            s.PresCtrlPort = devPresPort.Text;
            // A failed TryParse stores 0 in the settings.
            int.TryParse(devPresBaud.Text, out value);
            s.PresCtrlBaudrate = value;
            s.PresAllowDiff = devPresDiff.Text;
            int.TryParse(devPresDelay.Text, out value);
            s.PresDelay = value;
            s.AmmeterType = devAmmeterType.Text;
            s.AmmeterPort = devAmmeterPort.Text;
            int.TryParse(devAmmeterBaud.Text, out value);
            s.AmmeterBaudrate = value;
            s.ChCtrlType = devChCtrlType.Text;
            s.ChCtrlPort = devChCtrlPort.Text;
            s.HartPort = devHartPort.Text;
            s.ValveType = devValveType.Text;
            // The decimal Value is truncated to an int.
            s.DeviceNum = (int)devNum.Value;
            s.Save();

            // Applying after Save keeps PubData in step with what was stored.
            ApplyConfigData();
        }

        private void ApplyConfigData()
        {
            PubData.DevType.presCtrl = devPresType.SelectedIndex;
            PubData.DevType.ammeter = devAmmeterType.SelectedIndex;
            PubData.DevType.chCtrl = devChCtrlType.SelectedIndex;
            PubData.DevType.valve = devValveType.SelectedIndex;
            // A failed TryParse sets the PubData field to 0.
            float.TryParse(devPresDiff.Text, out PubData.presAllowDiff);
            int.TryParse(devPresDelay.Text, out PubData.pressDelay);
            PubData.deviceNum = (int)devNum.Value;

            // 控制箱9600 8N1，HART 1200 8O1
            PubData.DevUart.presCtrl = NewUart(PubData.DevUart.presCtrl, devPresPort.Text, int.Parse(devPresBaud.Text), Parity.None);
            // Unlike the TryParse calls, int.Parse throws on baud text that is not a number, and
            // the ports after that point are then not replaced.
            PubData.DevUart.ammeter = NewUart(PubData.DevUart.ammeter, devAmmeterPort.Text, int.Parse(devAmmeterBaud.Text), Parity.None);
            PubData.DevUart.chCtrl = NewUart(PubData.DevUart.chCtrl, devChCtrlPort.Text, 9600, Parity.None);
            PubData.DevUart.hart = NewUart(PubData.DevUart.hart, devHartPort.Text, 1200, Parity.Odd);
        }

        /// <summary>
        /// Closes the old port and makes a Uart over a new SerialPort; an empty port name keeps
        /// the SerialPort's default.
        /// </summary>
        private static Uart NewUart(Uart old, string port, int baudRate, Parity parity)
        {
            // The check skips Close when no Uart has been stored yet; otherwise the previous Uart
            // is closed before it is overwritten.
            if (old != null)
            {
                old.Close();
            }
            // Every device uses 8 data bits and one stop bit; only the baud rate and parity
            // differ.
            Uart uart = new Uart(new SerialPort(), baudRate, 8, parity, StopBits.One);
            uart.SetPortName(port);
            return uart;
        }

        /// <summary>
        /// 设备配置界面:控件状态切换
        /// </summary>
        //-------------------------------------------------------------------
        public void ChangeControlsStatus(bool status)
        {
            // Disabling a group box also disables every control inside it.
            devPresGroup.Enabled = status;
            devAmmeterGroup.Enabled = status;
            devChGroup.Enabled = status;
        }
    }
}
