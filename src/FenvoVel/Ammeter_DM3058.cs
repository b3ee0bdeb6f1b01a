/*
 * Drives a Rigol DM3058 over a serial line with text commands. Init selects DC current and queries
 * the active function, then reads one reply and succeeds only if it mentions DCI; DeInit does
 * nothing. ReadCurrent queries a DC current measurement up to twice and parses the first line of
 * the reply, scaled by 1000. Each method opens and closes the Uart itself, sharing one static
 * reply buffer.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Text;
using System.Globalization;

namespace FenvoVel
{
    // Rigol DM3058
    public class Ammeter_DM3058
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

                string[] sendBuf = { ":FUNCtion:CURRent:DC\r\n", ":FUNCtion?\r\n" };

                uart.mSerialPort.ReadTimeout = 1000;
                for (int i = 0; i < sendBuf.Count(); i++)
                {
                    uart.Send(sendBuf[i]);
                    // Nothing is read between sends; the 1000 ms pause after each gives the meter
                    // time before the single Receive below, which must find the function query's
                    // answer.
                    Common.COM_Sleep(1000);
                }
                // Cleared below when the reply is under 3 bytes or lacks DCI; an exception from
                // the read leaves it true.
                status = true;
                len = uart.Receive(mRespBuf, mRespBuf.Length);
                if (len < 3 || System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0').Contains("DCI") == false)
                {
                    status = false;
                }
            }
            catch (Exception ex)
            {
                Log.Write("DM3058 init fail: " + ex.Message, MsgType.Information);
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
                    Log.Write("[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: DM3058, UART open failed.", MsgType.Information);
                    return status;
                }

                uart.mSerialPort.ReadTimeout = 600;
                // Up to two attempts: a repeat is sent only when a reply is 6 bytes or shorter or
                // has no newline. Once a line is parsed the loop ends, even if parsing failed.
                for (int i = 0; i < 2; i++)
                {
                    uart.Send(":MEAS:CURR:DC?\r\n");
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                    if (len > 6)
                    {
                        string data = System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                        String log = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: " + data + "\r\n";
                        Log.Write(log, MsgType.Information);
                        if (data.Contains("\n"))
                        {
                            // Only text before the first newline is parsed; a trailing CR counts
                            // as white space for NumberStyles.Float, so "1.5E-03\r\n" gives 1.5
                            // after scaling.
                            string[] resp = data.Split('\n');
                            if (resp.Count() >= 1)
                            {
                                status = float.TryParse(resp[0], NumberStyles.Float, CultureInfo.InvariantCulture, out current);
                                current = current * 1000f;
                                break;
                            }
                        }
                    }
                    else
                    {
                        Log.Write("[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: DM3058, UART read error.", MsgType.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("DM3058 read fail: " + ex.Message, MsgType.Information);
            }

            uart.Close();
            return status;
        }
    }
}
