/*
 * Drives a pressure controller over a serial link with newline-terminated text commands: autozero,
 * vent, control and measure modes, setting a target pressure and reading the current pressure.
 * Each method that talks to the device opens the Uart itself, sends its commands with fixed
 * pauses, reads at most one reply into the shared buffer and closes the port before returning.
 * Exceptions are swallowed, so a false result can mean a port that would not open, a read timeout
 * or a reply that did not parse. SetPressure and GetPressure decode the reply from its second byte
 * and parse the text before the first carriage return. The methods share one buffer and one port,
 * so calls should not run at the same time.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace FenvoVel
{
    public class PresGen_BeamexPOC8
    {
        /// <summary>
        /// Does no device I/O and returns true, so it does not show whether the port can be opened.
        /// </summary>
        public static bool Init(Uart uart)
        {
            return true;
        }

        /// <summary>
        /// Both commands are sent with a 50 ms pause after each, and no reply is read. True only
        /// means the sends raised no exception, not that the zero completed.
        /// </summary>
        public static bool StartZero(Uart uart)
        {
            bool rt = false;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                //perform an autozero operation
                //"+"ok"+"\r"均返回">"
                string[] mCmdStrs = { "Caldisable=NO\r\n", "Autozero\r\n" };
                for (int i = 0; i < mCmdStrs.Count(); i++)
                {
                    uart.Send(mCmdStrs[i]);
                    Common.COM_Sleep(50);
                }
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// One reply is read with a 500 ms timeout, but its content and length are not checked. The
        /// result is true whenever Send and Receive did not throw.
        /// </summary>
        public static bool SetVentMode(Uart uart)
        {
            bool rt = false;
            int ri = 0;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {                
                uart.mSerialPort.ReadTimeout = 500;
                //"+"ok"+"\r"均返回">"
                uart.Send("Mode VENT\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// "Autorange ON" is sent first and given 300 ms before the mode change. Only the reply to
        /// "Mode CONTROL" is read, and true again means only that no exception was raised.
        /// </summary>
        public static bool SetControlMode(Uart uart)
        {
            bool rt = false;
            int ri = 0;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                uart.mSerialPort.ReadTimeout = 500;
                //CPC  >conf
                //System Status: Pressure Measurement Mode, Zero Complete, Leak Test Pass
                //error status: No Error;
                //Vent Status: 1;
                //Pressure Setpoint: 0.0550           示值单位为 kpa，PC上位机也是kPa
                //Control Range: 100.0
                //Low Range Pressure: 99.9500          1位小数，十分位
                //High Range Pressure: 100.0500        1位小数，十分位
                //Pressure Units ID: kPa
                //Calculated Barometer: 100.0              1位小数，十分位
                //Pressure Resolution: 6 digits
                //Mode: Control
                //DHC: 0
                //SCS: 0
                //SCS Time Limit: 30
                //Control Stability: 2
                //Disable Pressure Control?: No
                //AutoZero Idle Time: 10
                //Pressure Q-Factor: 50

                //set to autorange otherwise setting setpt may not work.
                uart.Send("Autorange ON\r\n");
                Common.COM_Sleep(300);
                //"+"ok"+"\r"均返回">"
                uart.Send("Mode CONTROL\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Follows the same pattern as SetVentMode: one command, one unchecked reply, and true if
        /// nothing threw.
        /// </summary>
        public static bool SetMeasureMode(Uart uart)
        {
            bool rt = false;
            int ri = 0;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                uart.mSerialPort.ReadTimeout = 500;
                uart.Send("Mode MEASURE\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Repeats the autorange and control-mode steps, sends the setpoint and then queries it
        /// back. It returns true only when the read-back parses and lies within
        /// PubData.Param.deviation of the request.
        /// </summary>
        public static bool SetPressure(Uart uart, float pressure)
        {
            bool rt = false;
            int ri = 0;
            float cpcPres = 0;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                // "F5" with the invariant culture gives a dot decimal and five places whatever the
                // PC's locale, so 100 becomes "100.00000".
                string str = pressure.ToString("F5", CultureInfo.InvariantCulture);
                uart.mSerialPort.ReadTimeout = 500;
                uart.Send("Autorange ON\r\n");
                Common.COM_Sleep(300);
                uart.Send("Mode CONTROL\r\n");
                Common.COM_Sleep(300);
                uart.Send("Setpt " + str + "\r\n");
                Common.COM_Sleep(300);
                uart.Send("Setpt?\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                // Replies of six bytes or fewer count as failure. The first byte is skipped, so
                // ">0.0550\r\n" (9 bytes) becomes "0.0550\r\n". The split on '\r' gives ["0.0550",
                // "\n"], and 0.0550 is parsed.
                if (ri > 6)
                {
                    string tmp = System.Text.Encoding.Default.GetString(mRespBuf, 1, ri - 1).Trim('\0');
                    if (tmp.Contains("\r\n"))
                    {
                        string[] strs = tmp.Split('\r');
                        if (strs.Count() > 1)
                        {
                            // A read-back that does not parse verifies nothing.
                            bool parsed = float.TryParse(strs[0], NumberStyles.Float, CultureInfo.InvariantCulture, out cpcPres);
                            // A zero deviation in the shared parameters is replaced by 0.02 and
                            // stays stored, so later checks in every device class use 0.02.
                            if (PubData.Param.deviation == 0)
                            {
                                PubData.Param.deviation = 0.02f;
                            }
                            // For example, a request of 100.0 with a read-back of 100.015 differs
                            // by 0.015, which is no more than 0.02, so the result is true. A
                            // read-back of 100.03 gives false.
                            if (parsed && Math.Abs(pressure - cpcPres) <= PubData.Param.deviation)
                            {
                                rt = true;
                            }
                        }
                    }
                }
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Sends "?" and decodes the reply the same way SetPressure decodes its setpoint read-back.
        /// </summary>
        public static bool GetPressure(Uart uart, out float pressure)
        {
            bool rt = false;
            int ri = 0;
            pressure = 0;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                uart.mSerialPort.ReadTimeout = 500;
                //Returns Status Register A
                //*00000000\r\n
                //字符串分两次读(
                //第一次：\r
                //第二次：*00000000
                //\r\n
                //或一次读到：*00000000\r\n
                uart.Send("?\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);

                if (ri > 6)
                {
                    string tmp = System.Text.Encoding.Default.GetString(mRespBuf, 1, ri - 1).Trim('\0');
                    // The decoded reply is logged with a local timestamp before parsing, so
                    // replies that fail to parse still appear in the log.
                    string strLog = "["+DateTime.Now.ToString("MM/dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo) + "]: CPC=" + tmp + "\r\n";
                    Log.Write(strLog, MsgType.Information);
                    if (tmp.Contains("\r\n"))
                    {
                        string[] strs = tmp.Split('\r');
                        if (strs.Count() > 1)
                        {
                            // The method returns false when the parse fails, with pressure set
                            // to 0.
                            rt = float.TryParse(strs[0], NumberStyles.Float, CultureInfo.InvariantCulture, out pressure);
                        }
                    }
                }
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Reply buffer shared by every reading method of this class. Its length is the read limit
        /// passed to Receive, and each call overwrites what the previous one left.
        /// </summary>
        private static byte[] mRespBuf = new byte[50];
    }
}
