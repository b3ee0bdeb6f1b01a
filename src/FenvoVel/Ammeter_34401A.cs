/*
 * Drives an Agilent 34401A meter over a serial line with CRLF-terminated text commands. Each
 * method opens the Uart, sets the read timeout and DTR, exchanges commands and closes the port
 * again, so nothing stays open between calls. Replies go into one static buffer shared by all
 * three methods. ReadCurrent parses the first field of its reply and scales it by 1000.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Text;
using System.Globalization;

namespace FenvoVel
{
    // Agilent 34401A
    public class Ammeter_34401A
    {
        /// <summary>
        /// Shared by Init, DeInit and ReadCurrent; only the first len bytes are decoded after each
        /// Receive, so leftovers from a longer earlier reply are ignored.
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

                // Remote mode, DC current, a 0.1 A range and 10 power-line cycles of integration.
                // Replies are read but not checked; status turns true once every command has gone
                // out without an exception.
                string[] sendBuf = { "SYST:REM\r\n", "CONF:CURR:DC\r\n", "CURR:RANG 0.100000\r\n", "CURR:NPLC 10\r\n" };

                uart.mSerialPort.ReadTimeout = 300;
                uart.mSerialPort.DtrEnable = true;
                for (int i = 0; i < sendBuf.Count(); i++)
                {
                    uart.Send(sendBuf[i]);
                    // Each reply is read so it does not mix into the next exchange; len is not
                    // examined.
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                }
                status = true;
            }
            catch (Exception ex)
            {
                Log.Write("34401A init fail: " + ex.Message, MsgType.Information);
            }

            // Reached after success or a caught exception, so the port is closed on both paths;
            // only the early return after a failed Open skips it.
            uart.Close();
            return status;
        }

        /// <summary>
        /// Turns the display on, clears its text and hands the meter back to local control. status
        /// becomes true before anything is sent and the empty catch swallows any exception, so only
        /// a failed Open makes this return false.
        /// </summary>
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

                status = true;
                uart.mSerialPort.ReadTimeout = 300;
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
                     Log.Write("34401A open fail", MsgType.Information);
                    return status;
                }

                uart.mSerialPort.ReadTimeout = 500;
                uart.mSerialPort.DtrEnable = true;
                // A single attempt; the break below only ends this one pass.
                for (int i = 0; i < 1; i++)
                {
                    uart.Send("READ?\r\n");
                    len = uart.Receive(mRespBuf, mRespBuf.Length);
                    if (len > 0)
                    {
                        string data = System.Text.Encoding.Default.GetString(mRespBuf, 0, len).Trim('\0');

                        String log = "[" + DateTime.Now.ToString("MM/dd HH:mm:ss.fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "]: " + data + "\r\n";
                        Log.Write(log, MsgType.Information);
                        // The first comma-separated field is the reading in amps; the read succeeds
                        // only when it parses.
                        string[] resp = data.Split(',');
                        // Split returns at least one element, so this branch runs whenever any
                        // reply arrived.
                        if (resp.Count() >= 1)
                        {
                            Log.Write(resp[0], MsgType.Information);
                            status = float.TryParse(resp[0], NumberStyles.Float, CultureInfo.InvariantCulture, out current);
                            // Applied even after a failed parse, where 0 stays 0; a reading of
                            // 0.0042 becomes 4.2.
                            current = current * 1000f;
                            break;
                        }
                    }
                    else
                    {
                        Log.Write("34401A read error data", MsgType.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("34401A read fail: " + ex.Message, MsgType.Information);
            }

            uart.Close();
            return status;
        }
    }
}
