/*
 * Controls a CPC-family pressure controller through plain text commands on a serial port. It
 * covers autozero, a configured leak test, vent, control and measure modes, and writing and
 * reading pressure. Each method opens the Uart, sends commands separated by fixed sleeps, reads at
 * most one reply into a static 50-byte buffer and closes the port. Any exception is caught and
 * turned into a false result. PresGen_CPC4000, PresGen_CPC6000 and PresGen_CPC6050 derive from
 * this class, so these static methods can also be reached through those names. PresGen_CPC6050
 * hides Init and SetVentMode with its own versions.
 */
using System;
using System.Globalization;
using System.Linq;

namespace FenvoVel
{
    //http://www.os-b2b.com/media/datasheet/TRTD_-_CPC4000_-_Pressure_Controller_for_500_kPa.pdf
    //TRTD - CPC4000 - Pressure Controller for 500 kPa.pdf
    public class PresGen_CPC
    {
        /// <summary>
        /// Returns true without opening the port or sending anything.
        /// </summary>
        public static bool Init(Uart uart)
        {
            return true;
        }

        /// <summary>
        /// Sends "Caldisable=NO" and then "Autozero" with 50 ms between them and reads no reply. A
        /// true result only says the sends did not throw.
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
        /// Writes the pre-dwell, dwell, delta limit and leak setpoint, then starts the test, with
        /// 500 ms after each line. No reply is read, and the outcome must be fetched later with
        /// GetLeakTestResult.
        /// </summary>
        public static bool StartLeakTest(Uart uart)
        {
            bool rt = false;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                string[] mCmdStrs = { "Leak_Pre_Dwell 5\r\n", "Leak_Dwell 10\r\n", "Leak_Delta_Limit 0.1\r\n", "Leak_Setpt 10\r\n", "Leak_Start\r\n" };
                for (int i = 0; i < mCmdStrs.Count(); i++)
                {
                    uart.Send(mCmdStrs[i]);
                    Common.COM_Sleep(500);
                }
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        //“Yes” for a pass or “No” for a fail.
        public static bool GetLeakTestResult(Uart uart, out bool result)
        {
            // The return value says whether a usable reply arrived, and result says whether the
            // device reported a pass.
            bool rt = false;
            int ri = 0;
            result = false;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                uart.mSerialPort.ReadTimeout = 500;
                uart.Send("Leak_Pass?\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                // Any reply longer than two bytes sets rt to true, even when it holds no "YES".
                // The text is upper-cased before the search, so "Yes" and "yes" both count as a
                // pass.
                if (ri > 2)
                {
                    //cr\>\01.0500E+01\cr\>
                    if (System.Text.Encoding.Default.GetString(mRespBuf, 0, Math.Min(ri, mRespBuf.Length)).Trim('\0').ToUpper().Contains("YES"))
                    {
                        result = true;
                    }
                    rt = true;
                }
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// The 500 ms read timeout is set on the port object before Open is called, unlike in
        /// SetMeasureMode. Beyond that, the method sends one command and reads one reply without
        /// checking it.
        /// </summary>
        public static bool SetVentMode(Uart uart)
        {
            bool rt = false;
            int ri = 0;
            uart.mSerialPort.ReadTimeout = 500;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                //"+"ok"+"\r"均返回">"
                uart.Send("Mode VENT\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        public static bool SetControlMode(Uart uart)
        {
            bool rt = false;
            int ri = 0;
            // Here too the timeout is set before opening. Autorange is enabled first, with a 300
            // ms pause, and only the reply to the mode command is read.
            uart.mSerialPort.ReadTimeout = 500;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {                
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
        /// Sends "Mode MEASURE" and reads one reply without checking it. True means only that no
        /// exception was raised.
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
        /// Switches on autorange and control mode, sends the setpoint, then reads it back with
        /// "Setpt?". It returns true only when the read-back parses and lies within
        /// PubData.Param.deviation of the requested value.
        /// </summary>
        public static bool SetPressure(Uart uart, float pressure)
        {
            bool rt = false;
            int ri = 0;
            float cpcPres = 0;
            uart.mSerialPort.ReadTimeout = 500;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                uart.mSerialPort.ReadTimeout = 500;
                // The invariant culture keeps a dot as the decimal sign, so 0.055 is sent as
                // "0.05500".
                string str = pressure.ToString("F5", CultureInfo.InvariantCulture);
                uart.Send("Autorange ON\r\n");
                Common.COM_Sleep(300);
                uart.Send("Mode CONTROL\r\n");
                Common.COM_Sleep(300);
                uart.Send("Setpt " + str + "\r\n");
                Common.COM_Sleep(300);
                uart.Send("Setpt?\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                //
                //发送指令"Setpt?"后接收的字符串为：
                //>Setpt         \r
                //    0.0550\r
                //>
                //分3次读取数据，
                //第一次读到（count小于30）：
                //>Setpt         \r
                //第二次读到：
                //\r
                //0.0550\r
                //第三次读到：
                //>
                //
                if (ri > 6)
                {
                    // The first received byte is dropped before decoding. A reply of ">0.0550\r\n"
                    // becomes "0.0550\r\n", the split on '\r' yields "0.0550" first, and that text
                    // is parsed.
                    string tmp = System.Text.Encoding.Default.GetString(mRespBuf, 1, ri - 1).Trim('\0');
                    if (tmp.Contains("\r\n"))
                    {
                        string[] strs = tmp.Split('\r');
                        if (strs.Count() > 1)
                        {
                            // A read-back that does not parse verifies nothing.
                            bool parsed = float.TryParse(strs[0], NumberStyles.Float, CultureInfo.InvariantCulture, out cpcPres);
                            // A zero deviation is written back as 0.02 in the shared parameters,
                            // where it stays for every later call.
                            if (PubData.Param.deviation == 0)
                            {
                                PubData.Param.deviation = 0.02f;
                            }
                            // With a request of 0.055, a read-back of 0.0550 differs by 0 and
                            // passes. A read-back of 0.1 differs by 0.045 and fails against 0.02.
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
        /// Queries "?" and treats the text before the first carriage return as the pressure.
        /// Replies of six bytes or fewer leave pressure at 0 and return false.
        /// </summary>
        public static bool GetPressure(Uart uart, out float pressure)
        {
            bool rt = false;
            int ri = 0;
            pressure = 0;
            if (!uart.Open()) { return rt; }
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
                    // The reply is logged before any parse, so malformed replies are still
                    // recorded.
                    string strLog = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo) + "]: CPC=" + tmp + "\r\n";
                    Log.Write(strLog, MsgType.Information);
                    if (tmp.Contains("\r\n"))
                    {
                        string[] strs = tmp.Split('\r');
                        if (strs.Count() > 1)
                        {
                            // The text before the first carriage return is parsed; on a parse
                            // failure pressure becomes 0 and the method returns false.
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
        /// Static reply buffer shared by all methods here and, through inheritance, by
        /// PresGen_CPC4000 and PresGen_CPC6000. Each Receive overwrites it.
        /// </summary>
        private static byte[] mRespBuf = new byte[50];
    }
}
