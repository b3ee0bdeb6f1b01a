/*
 * Drives a VICTOR 8265 over a serial line, which the dispatcher sets to 115200 baud before every
 * call. Init switches on auto-ranging, then sends a measure query for a 100 mA range at 10 PLC. It
 * succeeds if a CRLF-terminated reply of more than 4 bytes comes back within 1500 ms. ReadCurrent
 * sends READ? and parses the first comma-separated field, scaled by 1000; DeInit does nothing.
 * Each call opens and closes the Uart itself, and replies share one static buffer.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Text;
using System.Globalization;

namespace FenvoVel
{
    // VICTOR 8265
    public class Ammeter_8265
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

                uart.mSerialPort.ReadTimeout = 1500;
                uart.Send("CURR:RANG:AUTO\r\n");
                // No reply is read after the range command; the 200 ms pause separates it from the
                // query.
                Common.COM_Sleep(200);
                uart.Send("MEAS:CURR? 100 mA,10 PLC\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);
                // The measurement returned by the query is only checked for length and a
                // terminator, then discarded.
                if (len > 4 && System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0').Contains("\r\n"))
                {
                    status = true;
                }
            }
            catch (Exception ex)
            {
                Log.Write("8265 init fail: " + ex.Message, MsgType.Information);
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
                    Log.Write("8265 open fail", MsgType.Information);
                    return status;
                }
                
                uart.mSerialPort.ReadTimeout = 1000;
                uart.Send("READ?\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);
                if (len > 4)
                {
                    string data = System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                    String log = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: " + data + "\r\n";
                    Log.Write(log, MsgType.Information);
                    // Without CRLF the reply is treated as incomplete and the read fails with
                    // current 0.
                    if (data.Contains("\r\n"))
                    {
                        string[] resp = data.Split(',');
                        if (resp.Count() >= 1)
                        {
                            status = float.TryParse(resp[0], NumberStyles.Float, CultureInfo.InvariantCulture, out current);
                            // For example a first field of 0.0018 becomes 1.8; a failed parse
                            // stays 0.
                            current = current * 1000f;
                        }
                    }
                }
                else
                {
                    Log.Write("8265 read error data", MsgType.Information);
                }
            }
            catch (Exception ex)
            {
                Log.Write("8265 read fail: " + ex.Message, MsgType.Information);
            }

            uart.Close();
            return status;
        }
    }
}
