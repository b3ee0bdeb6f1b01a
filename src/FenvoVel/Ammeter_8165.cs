/*
 * Drives a VICTOR 8165 over a serial line with text commands, opening and closing the Uart within
 * each call. Init selects current measurement on a 100 mA range and never reads a reply, so it
 * succeeds whenever the sends complete; DeInit does nothing. ReadCurrent sends READ?, waits up to
 * 2000 ms and parses the first semicolon-separated field, scaled by 1000.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Text;
using System.Globalization;

namespace FenvoVel
{
    // VICTOR 8165
    public class Ammeter_8165
    {
        private static byte[] mRespBuf = new byte[50];

        public static bool Init(Uart uart)
        {
            bool status = false;
            try
            {
                if (uart.Open() == false)
                {
                    return status;
                }
                
                // The same command is sent twice, 200 ms apart; no ReadTimeout is set here since
                // nothing is read.
                uart.Send("CONF:CURR 100 mA\r\n");
                Common.COM_Sleep(200);
                uart.Send("CONF:CURR 100 mA\r\n");
                
                status = true;
            }
            catch (Exception ex)
            {
                Log.Write("8165 init fail: " + ex.Message, MsgType.Information);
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
                    Log.Write("8165 open fail", MsgType.Information);
                    return status;
                }

                uart.mSerialPort.ReadTimeout = 2000;
                uart.Send("READ?\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);
                // Replies of 4 bytes or fewer fail; longer ones need no terminator, unlike the
                // 8155 and 8265 drivers.
                if (len > 4)
                {
                    string data = System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                    String log = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: " + data + "\r\n";
                    Log.Write(log, MsgType.Information);
                    // The text before the first semicolon is parsed, so "0.0031;..." gives 3.1; a
                    // reply without a semicolon is parsed whole.
                    string[] resp = data.Split(';');
                    if (resp.Count() >= 1)
                    {
                        status = float.TryParse(resp[0], NumberStyles.Float, CultureInfo.InvariantCulture, out current);
                        current = current * 1000f;
                    }
                }
                else
                {
                    Log.Write("8165 read error data", MsgType.Information);
                }
            }
            catch (Exception ex)
            {
                Log.Write("8165 read fail: " + ex.Message, MsgType.Information);
            }

            uart.Close();
            return status;
        }
    }
}
