/*
 * Controls a pressure controller whose commands use the "SUBSYSTEM:NODE" style, such as SENSe:ZERO
 * and OUTPut:MODE. Each method opens the Uart, sends commands with fixed pauses, reads at most one
 * reply into a shared 50-byte buffer and closes the port, catching any exception as false. Replies
 * are decoded from their first byte. The number is the last token before the first comma once
 * spaces, carriage returns, line feeds and '>' are treated as separators. The unit text after the
 * comma is dropped, so values are in whatever unit the device is set to.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace FenvoVel
{
    //http://www.considit-technologies.com/Literature/ST825%20Series%20operation%20manual-revB.pdf
    public class PresGen_ConST82X
    {
        /// <summary>
        /// 声明：u32值的测试已经不支持：u32值的发送、接受均未再实现
        /// </summary>
        private static byte[] mRespBuf = new byte[50];

        /// <summary>
        /// Returns true without contacting the device, so no pressure unit is configured here.
        /// </summary>
        public static bool Init(Uart uart)
        {
            return true;
        }

        /// <summary>
        /// Sends one zero command followed by a 50 ms pause and reads no reply. True only means the
        /// send did not throw.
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
                //5.18 Zero the Digiquartz® (P1) pressure sensor module P-1 PRESSURE SENSOR MODULES
                //[COMMAND MNEMONIC]  [comma] [return]
                //SENSe:ZERO, 
                string[] mCmdStrs = { "SENSe:ZERO\r\n" };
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
        /// Reads one reply with a 500 ms timeout and ignores its content. The result is true
        /// whenever nothing threw.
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
                //5.23.3 Vent
                //[COMMAND MNEMONIC] [space] [OPERAND] [comma] [return]
                //OUTPut:MODE VENT, 
                uart.Send("OUTPut:MODE VENT\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Follows the same pattern as SetVentMode, using the control operand.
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
                //5.23.5 Control
                //[COMMAND MNEMONIC] [space] [OPERAND] [comma] [return]
                //OUTPut:MODE CONTrol, 
                uart.Send("OUTPut:MODE CONTrol\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Follows the same pattern, using the measure operand.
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
                //5.23.8 Measure
                //[COMMAND MNEMONIC] [space] [OPERAND] [comma] [return]
                //OUTPut:MODE MEASure, 
                uart.Send("OUTPut:MODE MEASure\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Puts the device in control mode, sends the target pressure, then queries it back. It
        /// returns true only when the parsed read-back is within PubData.Param.deviation of the
        /// request.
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
                uart.Send("OUTPut:MODE CONTrol\r\n");
                Common.COM_Sleep(300);
                //5.28.1 Source and Expect Pressure
                //[COMMAND MNEMONIC] [space] [OPERAND] [comma] [return]
                //PRESsure 123.45,
                uart.Send("PRESsure " + str + "\r\n");
                Common.COM_Sleep(300);
                //Read target pressure
                //The unit is present
                //QUERY MNEMONIC] [? ] [return]
                //PRESsure?
                uart.Send("PRESsure?\r\n");
                //"PRESsure?\r\n"=0D 0A 50 52 45 53 73 75 72 65 3F 0D 0A
                //此命令返回为：
                //“-0.0000,kPa”	11 Byte
                //“380.0121,kPa”	11  Byte
                ri = uart.Receive(mRespBuf, mRespBuf.Length);

                // Only more than two bytes are needed here because the whole reply, echo included,
                // is decoded from byte 0.
                if (ri > 2)
                {
                    string tmp = System.Text.Encoding.Default.GetString(mRespBuf, 0, ri).Trim('\0');
                    if (tmp.Contains("\r\n"))
                    {
                        string[] strs = tmp.Split(',');
                        if (strs.Count() > 1)
                        {
                            // For example, a reply of ">PRESsure?\r  380.0121,kPa\r\n" splits at
                            // the comma. Its first part breaks on ' ', '\r', '\n' and '>', and the
                            // last token, "380.0121", is parsed.
                            bool parsed = float.TryParse(strs[0].Split(' ', '\r', '\n', '>').Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out cpcPres);
                            // A zero deviation is replaced by 0.02 in the shared parameters and
                            // kept for later calls.
                            if (PubData.Param.deviation == 0)
                            {
                                PubData.Param.deviation = 0.02f;
                            }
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
        /// Queries the first pressure channel and parses it the same way SetPressure does. Replies
        /// of two bytes or fewer leave pressure at 0 and return false.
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
                //MEASure:PRESsure1?
                //在不发命令情况下（Control模式）返回：“此命令返回为“-0.0000，kPa”。单位可能为某个压力单位（PSI, Inches_Mercury）
                uart.Send("MEASure:PRESsure1?\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);

                if (ri > 2)
                {
                    string tmp = System.Text.Encoding.Default.GetString(mRespBuf, 0, ri).Trim('\0');
                    string strLog = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo) + "]: CPC=" + tmp + "\r\n";
                    // Logging happens before the parse, so the log shows replies that do not parse
                    // as well.
                    Log.Write(strLog, MsgType.Information);
                    if (tmp.Contains("\r\n"))
                    {
                        string[] strs = tmp.Split(',');
                        if (strs.Count() > 1)
                        {
                            // A reply without a comma fails the count check, so rt stays false
                            // even if a number is present.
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
