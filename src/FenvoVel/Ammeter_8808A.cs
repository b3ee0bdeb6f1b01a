/*
 * Drives an 8808A meter over a serial line with CRLF-terminated text commands. Init sends three
 * setup commands in turn and fails at the first one whose reply is under 4 bytes or lacks CRLF;
 * DeInit does nothing. ReadCurrent sends VAL1? and parses the text before the first space or
 * carriage return, scaled by 1000. Each method opens and closes the Uart itself, and replies share
 * one static buffer.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Text;
using System.Globalization;

namespace FenvoVel
{
    public class Ammeter_8808A
    {
        private static byte[] mRespBuf = new byte[50];

        public static bool Init(Uart uart)
        {
            bool status = false;
            int len = 0;
            // A failed open here returns false without a log line; the Open inside the try logs
            // its failure.
            if (!uart.Open())
            {
                return status;
            }
            try
            {
                if (uart.Open() == false)
                {
                    Log.Write("8808A open fail", MsgType.Information);
                    return status;
                }

                string[] sendBuf = {"ADC\r\n", "AUTO\r\n", "RATE S\r\n"};

                // Starts true and is cleared by the first bad reply; the break then skips the
                // remaining commands.
                status = true;
                uart.mSerialPort.ReadTimeout = 1000;
                for (int i = 0; i < sendBuf.Count(); i++)
                {
                    uart.Send(sendBuf[i]);
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                    if (len < 4 || System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0').Contains("\r\n") == false)
                    {
                        status = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("8808A init fail: " + ex.Message, MsgType.Information);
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
                    Log.Write("8808A open fail", MsgType.Information);
                    return status;
                }

                uart.mSerialPort.ReadTimeout = 500;
                uart.Send("VAL1?\r\n");
                len = uart.Receive(mRespBuf, mRespBuf.Length);
                // Replies must exceed 6 bytes and contain CRLF; anything else returns false with
                // current 0.
                if (len > 6)
                {
                    string data = System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                    String log = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: " + data + "\r\n";
                    Log.Write(log, MsgType.Information);
                    if (data.Contains("\r\n"))
                    {
                        // Keeps the text before the first space or CR: "0.0012\r\n" gives
                        // "0.0012", later scaled to 1.2.
                        string[] resp = data.Split(new char[] { ' ', '\r' });
                        if (resp.Count() >= 1)
                        {
                            Log.Write(resp[0], MsgType.Information);
                            // If parsing fails, current is 0 and the read fails.
                            status = float.TryParse(resp[0], NumberStyles.Float, CultureInfo.InvariantCulture, out current);
                            current = current * 1000f;
                        }
                    }
                }
                else
                {
                    Log.Write("8808A read error data", MsgType.Information);
                }
            }
            catch (Exception ex)
            {
                Log.Write("8808A read fail: " + ex.Message, MsgType.Information);
            }

            // Runs after a caught exception too, so the port is closed on every path past a
            // successful Open.
            uart.Close();
            return status;
        }
    }
}
