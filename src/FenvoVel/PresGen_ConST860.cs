/*
 * Controls a pressure controller through colon-separated PRESsure:MODule commands over a serial
 * port. Init sets the unit to kPa and a range mode, so the values SetPressure and GetPressure read
 * back are expected in kPa. Each method opens the Uart, sends commands with fixed pauses, reads at
 * most one reply into a shared 50-byte buffer and closes it. Any exception becomes false. Pressure
 * replies are parsed from the last token before the first comma.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace FenvoVel
{
    //http://www.considit-technologies.com/Literature/ST860%20Series%20operation%20manual-revB.pdf
    public class PresGen_ConST860
    {
        /// <summary>
        /// 声明：u32值的测试已经不支持：u32值的发送、接受均未再实现
        /// </summary>
        private static byte[] mRespBuf = new byte[50];

        /// <summary>
        /// Sends the unit and range commands with 100 ms after each, without reading replies. True
        /// means only that both sends did not throw.
        /// </summary>
        public static bool Init(Uart uart)
        {
            bool rt = false;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                //设置单位为kPa
                string[] mCmdStrs = {	"PRESsure:MODule:UNIT 1,kPa\r\n",
	                                    "PRESsure:RANGe:MODE 1\r\n"};
                for (int i = 0; i < mCmdStrs.Count(); i++)
                {
                    uart.Send(mCmdStrs[i]);
                    Common.COM_Sleep(100);
                }

                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Sends a single zero command for module 1, waits 50 ms and reads no reply.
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
                string[] mCmdStrs = { "PRESsure:MODule:ZERO 1\r\n" };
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
        /// Sends the vent operand and reads one unchecked reply with a 500 ms timeout. True means
        /// only that nothing threw.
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
                uart.Send("PRESsure:MODule:CONTrol VENT\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Follows the same pattern as SetVentMode, using the CONTROL operand.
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
                uart.Send("PRESsure:MODule:CONTrol CONTROL\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Follows the same pattern, using the MEASURE operand.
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
                uart.Send("PRESsure:MODule:CONTrol MEASURE\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Selects control, sends the target, then queries it back. It returns true only if the
        /// parsed target is within PubData.Param.deviation of the requested pressure.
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
                string str = pressure.ToString("F5", CultureInfo.InvariantCulture);
                uart.mSerialPort.ReadTimeout = 500;
                //发送此命令返回值为空（>) cr lf >)
                uart.Send("PRESsure:MODule:CONTrol CONTROL\r\n");
                Common.COM_Sleep(300);
                uart.Send("PRESsure:TARGet " + str + "\r\n");
                Common.COM_Sleep(300);                
                //Read target pressure
                uart.Send("PRESsure:TARGet?\r\n");
                //此命令返回为：
                //“-0.0000,kPa”	11 Byte
                //“380.0121,kPa”	11  Byte
                //示例：
                //>pres?\r                0.0000,kPa
                //>
                //>
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                // Reads from byte 0; a prompt or command echo before the value is skipped below.
                if (ri > 2)
                {
                    string tmp = System.Text.Encoding.Default.GetString(mRespBuf, 0, ri).Trim('\0');
                    if (tmp.Contains("\r\n"))
                    {
                        string[] strs = tmp.Split(',');
                        if (strs.Count() > 1)
                        {
                            // For the sample ">pres?\r   0.0000,kPa", the part before the comma
                            // splits into tokens ending in "0.0000", and that last token is
                            // parsed.
                            bool parsed = float.TryParse(strs[0].Split(' ', '\r', '\n', '>').Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out cpcPres);
                            // A zero deviation is replaced by 0.02 and stored back into the shared
                            // parameters, so it persists.
                            if (PubData.Param.deviation == 0)
                            {
                                PubData.Param.deviation = 0.02f;
                            }
                            // For example, a request of 200 with a read-back of 199.99 differs by
                            // 0.01 and passes.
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

        public static bool GetPressure(Uart uart, out float pressure)
        {
            bool rt = false;
            int ri = 0;
            pressure = 0;
            if (!uart.Open()) { return rt; }
            try
            {
                uart.mSerialPort.ReadTimeout = 500;
                //LEFV1 PRESsure? or PRESsure1:PARam:VALue?
                //03 01 0C XX XX 04
                uart.Send("PRESsure?\r\n");
                // Reads one reply with a 500 ms timeout. Replies of two bytes or fewer leave
                // pressure at 0 and return false.
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                if (ri > 2)
                {
                    string tmp = System.Text.Encoding.Default.GetString(mRespBuf, 0, ri).Trim('\0');
                    string strLog = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo) + "]: CPC=" + tmp + "\r\n";
                    // The raw reply is logged before parsing, whether or not it parses.
                    Log.Write(strLog, MsgType.Information);
                    if (tmp.Contains("\r\n"))
                    {
                        string[] strs = tmp.Split(',');
                        if (strs.Count() > 1)
                        {
                            // The number must precede the first comma. The unit after it is not
                            // read, so the value is taken to be in kPa as set by Init.
                            rt = float.TryParse(strs[0].Split(' ', '\r', '\n', '>').Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out pressure);
                        }
                    }
                }
            }
            catch { }
            uart.Close();
            return rt;
        }
    }

}
