/*
 * Extends the CPC command set for a model with selectable channels. It adds its own Init and
 * SetVentMode with a 200 ms read timeout, plus reading and selecting the active channel. Because
 * the replacements are static methods declared with new, they apply only when called through
 * PresGen_CPC6050. Other operations, such as SetPressure, still run the base-class code with its
 * own buffer and timeout.
 */
using System;
using System.Linq;
using System.Text;

namespace FenvoVel
{
    public class PresGen_CPC6050 : PresGen_CPC
    {
        /// <summary>
        /// Holds the text before the first carriage return of the last "Chan?" reply. It is cleared
        /// at the start of every GetChannel, so it is empty after a failed query.
        /// </summary>
        private static string mCurChName = "";
        /// <summary>
        /// Reply buffer separate from the base class's, used only by the methods declared here.
        /// </summary>
        private static byte[] mRespBuf = new byte[50];

        public static new bool Init(Uart uart)
        {
            bool rt = false;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                // Enables autorange and reads one reply. True means only that no exception was
                // raised, not that the device accepted the command.
                uart.mSerialPort.ReadTimeout = 200;
                uart.Send("Autorange ON\r\n");
                //"+"ok"+"\r"均返回">"
                uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        public static new bool SetVentMode(Uart uart)
        {
            bool rt = false;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                uart.mSerialPort.ReadTimeout = 200;
                //"+"ok"+"\r"均返回">"
                uart.Send("Mode VENT\r\n");
                uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }

        /// <summary>
        /// 读取当前通道
        /// </summary>
        public static bool GetChannel(Uart uart, string chName)
        {
            bool rt = false;
            int ri = 0;
            mCurChName = "";
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                uart.mSerialPort.ReadTimeout = 200;
                uart.Send("Chan?\r\n");
                ri = uart.Receive(mRespBuf, mRespBuf.Length);
                // No length check precedes the decode. If Receive returns 0, the count of -1 makes
                // GetString throw, and the catch turns that into false.
                string tmp = System.Text.Encoding.Default.GetString(mRespBuf, 1, ri - 1).Trim('\0');
                if (tmp.Contains("\r\n"))
                {
                    //"+"ok"+"\r"均返回">"
                    string[] strs = tmp.Split('\r');
                    if (strs.Count() > 1)
                    {
                        // For a reply ">A\r\n", the first byte is dropped, the split gives ["A",
                        // "\n"], and "A" is stored.
                        mCurChName = strs[0];                        
                        rt = true;
                    }
                }
            }
            catch { }
            uart.Close();
            return rt;
        }

        public static bool SetChannel(Uart uart, string chName)
        {
            bool rt = false;
            if (!uart.Open())
            {
                return rt;
            }
            try
            {
                uart.mSerialPort.ReadTimeout = 200;
                //"+"ok"+"\r"均返回">"
                uart.Send("Chan " + chName + "\r\n");
                uart.Receive(mRespBuf, mRespBuf.Length);
                rt = true;
            }
            catch { }
            uart.Close();
            return rt;
        }
    }
}
