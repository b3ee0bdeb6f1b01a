/*
 * Controls a pressure controller using colon-prefixed SCPI-style commands such as :SOUR:PRES and
 * :SOUR:VENT over a serial port. Each method opens the Uart, sends commands separated by fixed
 * sleeps, reads at most one reply with a 600 ms timeout into a shared buffer and closes the port.
 * Exceptions are swallowed as false. Pressure replies are decoded from the second byte and split
 * on spaces, and the second field is parsed as the number.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace FenvoVel
{
    public class PresGen_PACE5000
    {
        private static byte[] mRespBuf = new byte[50];

        /// <summary>
        /// Sets the pressure unit to kPa and waits 400 ms without reading a reply. True means only
        /// that the send did not throw.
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
                //设置单位为KPa
                uart.Send(":UNIT:PRES KPA\r\n");
                Common.COM_Sleep(400);                
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Sends the auto-zero command once, waits 50 ms and reads nothing back.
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
                string[] mCmdStrs = { ":CAL:ZERO:AUTO 1\r\n"};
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
        /// Sends the vent command and reads one reply that is not checked.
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
                uart.mSerialPort.ReadTimeout = 600;
                //"+"ok"+"\r"均返回">"
                uart.Send(":SOUR:VENT 1\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Vent is switched off first, with a 300 ms pause, before the output is enabled. Only the
        /// reply to the second command is read.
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
                uart.mSerialPort.ReadTimeout = 600;
                //"+"ok"+"\r"均返回">"
                uart.Send(":SOUR:VENT 0\r\n");
                Common.COM_Sleep(300);
                uart.Send(":OUTP:STAT 1\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Vent is switched off first, then the measure setting is sent. One reply is read but not
        /// checked.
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
                uart.mSerialPort.ReadTimeout = 600;
                uart.Send(":SOUR:VENT 0\r\n");
                Common.COM_Sleep(300);

                uart.Send(":SYST:SET MEAS\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Sends vent off, output on, the setpoint and a setpoint query, with 400 ms between each.
        /// It returns true only if the queried value is within PubData.Param.deviation of the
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
                uart.mSerialPort.ReadTimeout = 600;
                uart.Send(":SOUR:VENT 0\r\n");
                Common.COM_Sleep(400);
                uart.Send(":OUTP:STAT 1\r\n");
                Common.COM_Sleep(400);                
                uart.Send(":SOUR:PRES " + str + "\r\n");
                Common.COM_Sleep(400);
                uart.Send(":SOUR:PRES?\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                // Replies of six bytes or fewer fail. For ":SOUR:PRES 100.00000\r\n", dropping the
                // first byte and splitting on spaces gives "100.00000\r\n" as the second field.
                // NumberStyles.Float allows the trailing whitespace, so it parses as 100.
                if (ri > 6)
                {
                    string tmp = System.Text.Encoding.Default.GetString(mRespBuf, 1, ri - 1).Trim('\0');
                    string[] strs = tmp.Split(' ');
                    if (strs.Count() > 1)
                    {
                        // A read-back that does not parse verifies nothing.
                        bool parsed = float.TryParse(strs[1], NumberStyles.Float, CultureInfo.InvariantCulture, out cpcPres);
                        // A zero deviation is replaced by 0.02 and stays stored in the shared
                        // parameters.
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
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// Queries ":Sens?" and logs the decoded reply before parsing, so unparseable replies still
        /// reach the log.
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
                uart.mSerialPort.ReadTimeout = 600;
                uart.Send(":Sens?\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                if (ri > 6)
                {
                    string tmp = System.Text.Encoding.Default.GetString(mRespBuf, 1, ri - 1).Trim('\0');
                    string strLog = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo) + "]: CPC=" + tmp + "\r\n";
                    Log.Write(strLog, MsgType.Information);
                    // A reply with no space yields a single field, so rt stays false and pressure
                    // stays 0.
                    string[] strs = tmp.Split(' ');
                    if (strs.Count() > 1)
                    {
                        // Returns false when the parse fails, with pressure left at 0.
                        rt = float.TryParse(strs[1], NumberStyles.Float, CultureInfo.InvariantCulture, out pressure);
                    }
                }
            }
            catch { }
            uart.Close();
            return rt;
        }
    }
}
