/*
 * Drives a VICTOR 8155 over a serial line with text commands. Init sets DC current on a 20 mA
 * range at the slow rate and confirms by querying the configuration. ReadCurrent sends READ? and
 * parses the whole reply. Both open and close the Uart themselves and share one static reply
 * buffer, and DeInit does nothing. Unlike most other drivers here, the parsed reading is returned
 * without scaling by 1000.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Text;
using System.Globalization;

namespace FenvoVel
{
    // VICTOR 8155
    public class Ammeter_8155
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
                
                uart.mSerialPort.ReadTimeout = 500;
                uart.Send("CONFigure:CURRent:DC 20MA\r\n");
                // No reply is read after the first two commands, so fixed 200 ms pauses space them
                // before the next one.
                Common.COM_Sleep(200);
                uart.Send("APER SLOW\r\n");
                Common.COM_Sleep(200);
                uart.Send("CONF?\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);
                // Success needs more than 4 reply bytes containing DCI; a reply of 4 bytes or
                // fewer fails without being decoded.
                if (len > 4 && System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0').Contains("DCI"))
                {
                    status = true;
                }
            }
            catch (Exception ex)
            {
                Log.Write("8155 init fail: " + ex.Message, MsgType.Information);
            }

            uart.Close();
            return status;
        }

        /// <summary>
        /// Nothing to undo; always reports success without opening the port.
        /// </summary>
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
                    Log.Write("8155 open fail", MsgType.Information);
                    return status;
                }

                uart.mSerialPort.ReadTimeout = 500;
                uart.Send("READ?\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);
                // Replies of 4 bytes or fewer are logged as errors and return false with current
                // 0.
                if (len > 4)
                {
                    string data = System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                    String log = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: " + data + "\r\n";
                    Log.Write(log, MsgType.Information);
                    // A reply lacking CRLF fails and leaves current at 0.
                    if (data.Contains("\r\n"))
                    {
                        // float.TryParse accepts the trailing CRLF as whitespace. An unparsable
                        // reply leaves 0 and fails the read.
                        status = float.TryParse(data, NumberStyles.Float, CultureInfo.InvariantCulture, out current);
                    }
                }
                else
                {
                    Log.Write("8155 read error data", MsgType.Information);
                }
            }
            catch (Exception ex)
            {
                Log.Write("8155 read fail: " + ex.Message, MsgType.Information);
            }

            uart.Close();
            return status;
        }
    }
}
