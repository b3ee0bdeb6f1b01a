/*
 * Drives a VICTOR 8246B over a serial line with commands prefixed by #*. Init sends two setup
 * commands 500 ms apart and succeeds only if the second draws a CRLF-terminated reply; DeInit does
 * nothing. ReadCurrent sends #*RD? and cuts the reading out of fixed character positions. It
 * returns that reading without the 1000 scaling most other drivers apply.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Text;
using System.Globalization;

namespace FenvoVel
{
    // VICTOR 8246B
    public class Ammeter_8246B
    {
        private static byte[] mRespBuf = new byte[50];

        public static bool Init(Uart uart)
        {
            bool status = false;
            int len = 0;
            try
            {
                if (uart.Open() == false)
                {
                    return status;
                }

                // Assumed true and cleared below when the reply is under 4 bytes or lacks CRLF; an
                // exception after this line leaves it true.
                status = true;
                uart.mSerialPort.ReadTimeout = 500;
                uart.Send("#*ONL\r\n");
                Common.COM_Sleep(500);
                uart.Send("#*#*INS220\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);
                if (len < 4 || System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0').Contains("\r\n") == false)
                {
                    status = false;
                }
            }
            catch (Exception ex)
            {
                Log.Write("8246B init fail: " + ex.Message, MsgType.Information);
            }

            uart.Close();
            return status;
        }

        public static bool DeInit(Uart uart)
        {
            return true;
        }

        public static bool ReadCurrent(Uart uart, out float current)
        {
            bool status = false;
            int len = 0;
            current = 0;
            try
            {
                if (uart.Open() == false)
                {
                    Log.Write("8246B open fail", MsgType.Information);
                    return status;
                }

                uart.mSerialPort.ReadTimeout = 500;
                uart.Send("#*RD?\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);
                // At least 12 bytes are needed before the fixed-position cut below.
                if (len > 11)
                {
                    string data = System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                    String log = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: " + data + "\r\n";
                    Log.Write(log, MsgType.Information);
                    if (data.Contains("#*RD"))
                    {
                        // Takes six characters from index 5, assuming the prefix #*RD and one
                        // separator lead the reply: "#*RD 12.345" yields "12.345".
                        string resp = data.Substring(5, 6);
                        status = float.TryParse(resp, NumberStyles.Float, CultureInfo.InvariantCulture, out current);
                    }
                }
                else
                {
                    // Short replies return false with current 0.
                    Log.Write("8246B read error data", MsgType.Information);
                }
            }
            catch (Exception ex)
            {
                Log.Write("8246B read fail: " + ex.Message, MsgType.Information);
            }

            uart.Close();
            return status;
        }
    }
}
