/*
 * Drives an Agilent 34970A over a serial line using the same setup and teardown commands as the
 * 34401A driver, with shorter 200 ms read timeouts. Each method opens the Uart, exchanges commands
 * and closes it before returning, and all three share one static reply buffer. ReadCurrent parses
 * differently: it waits up to 1000 ms, needs a newline in the reply and takes the second
 * comma-separated field, scaled by 1000.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Text;
using System.Globalization;

namespace FenvoVel
{
    // Agilent 34970A
    public class Ammeter_34970A
    {
        /// <summary>
        /// Reply buffer shared by all three methods and passed with its own length to every
        /// Receive.
        /// </summary>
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

                string[] sendBuf = { "SYST:REM\r\n", "CONF:CURR:DC\r\n", "CURR:RANG 0.100000\r\n", "CURR:NPLC 10\r\n" };

                uart.mSerialPort.ReadTimeout = 200;
                uart.mSerialPort.DtrEnable = true;
                for (int i = 0; i < sendBuf.Count(); i++)
                {
                    uart.Send(sendBuf[i]);
                    // Replies are only drained, never checked; status turns true once all four
                    // commands are sent without an exception.
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                }
                status = true;
            }
            catch (Exception ex)
            {
                Log.Write("34970A init fail: " + ex.Message, MsgType.Information);
            }

            uart.Close();
            return status;
        }

        public static bool DeInit(Uart uart)
        {
            bool status = false;
            int len = 0;
            try
            {
                if (uart.Open() == false)
                {
                    return status;
                }

                string[] sendBuf = { "DISP ON\r\n", "DISP:TEXT:CLE;:SYST:LOC\r\n" };

                // Set before sending, so with the empty catch only a failed Open gives false.
                status = true;
                uart.mSerialPort.ReadTimeout = 200;
                uart.mSerialPort.DtrEnable = true;
                for (int i = 0; i < sendBuf.Count(); i++)
                {
                    uart.Send(sendBuf[i]);
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                }
            }
            catch
            {
            }

            uart.Close();
            return status;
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
                    Log.Write("34970A open fail", MsgType.Information);
                    return status;
                }

                uart.mSerialPort.ReadTimeout = 1000;
                uart.mSerialPort.DtrEnable = true;
                // One attempt only; no retry follows a short or unparsable reply.
                for (int i = 0; i < 1; i++)
                {
                    uart.Send("READ?\r\n");
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                    if (len > 0)
                    {
                        // Only the first len bytes are decoded and trailing NULs trimmed before
                        // the newline check.
                        String data = System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                        String log = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: " + data + "\r\n";
                        Log.Write(log, MsgType.Information);
                        // A reply without a newline fails the read with current left at 0.
                        if (data.Contains("\n"))
                        {
                            string[] resp = data.Split(',');
                            // At least two fields are required and the second is parsed:
                            // "x,0.0025" would give 2.5 after scaling.
                            if (resp.Count() >= 2)
                            {
                                status = float.TryParse(resp[1], NumberStyles.Float, CultureInfo.InvariantCulture, out current);
                                current = current * 1000f;
                                break;
                            }
                        }
                    }
                    else
                    {
                        Log.Write("34970A read error data", MsgType.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("34970A init fail: " + ex.Message, MsgType.Information);
            }

            // Closes the port on success and after a caught exception alike.
            uart.Close();
            return status;
        }
    }
}
