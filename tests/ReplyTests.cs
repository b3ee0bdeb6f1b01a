/*
 * Runs instrument drivers against a socat pseudo-terminal pair, so each driver call goes out
 * through a real serial port and gets its reply the way the meter or pressure controller sends it.
 * ReplyLine owns the socat process and a background reader on the far end. That reader splits the
 * incoming bytes into lines, records each line in Sent and writes back whatever the test's answer
 * function returns. The tests change the captured reply between calls. They also switch to a
 * comma-decimal culture to check that numbers are still parsed and sent with a decimal point.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using FenvoVel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Test helper: one instrument line on a socat pseudo-terminal pair. The driver gets Uart on
    /// one end; on the other, answer gets each line the driver sends (without its line end) and
    /// returns the reply, or null for none.
    /// </summary>
    sealed class ReplyLine : IDisposable
    {
        public Uart Uart;
        public List<string> Sent = new List<string>();
        private Process mSocat;
        /// <summary>
        /// Each line gets its own temporary folder with an eight-hex-character suffix, so the two
        /// link paths are unique to this line.
        /// </summary>
        private string mDir = Path.Combine(Path.GetTempPath(), "zline-" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public ReplyLine(Func<string, string> answer)
        {
            Directory.CreateDirectory(mDir);
            string near = Path.Combine(mDir, "a");
            string far = Path.Combine(mDir, "b");
            ProcessStartInfo info = new ProcessStartInfo("socat", "pty,rawer,echo=0,link=" + near + " pty,rawer,echo=0,link=" + far);
            info.UseShellExecute = false;
            mSocat = Process.Start(info);
            // socat makes the links after it starts, so the message loop is kept running until
            // both exist; after five seconds the test fails.
            Assert.True(Ui.Wait(() => File.Exists(near) && File.Exists(far), 5000));
            // A buffer size of 1 leaves the stream unbuffered, so each reply written below reaches
            // the driver at once.
            FileStream fs = new FileStream(far, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            Uart = new Uart(new SerialPort(near));
            Thread t = new Thread(() =>
            {
                byte[] buf = new byte[256];
                string text = "";
                try
                {
                    while (true)
                    {
                        int n = fs.Read(buf, 0, buf.Length);
                        // A read of zero bytes counts as no data yet: the reader sleeps 50 ms and
                        // polls again instead of ending.
                        if (n <= 0)
                        {
                            Thread.Sleep(50);
                            continue;
                        }
                        // Text builds up across reads, so a command split over two reads is
                        // answered only when its '\n' arrives; "REA" followed by "D?\r\n" gives
                        // the single command "READ?".
                        text += Encoding.ASCII.GetString(buf, 0, n);
                        for (int end = text.IndexOf('\n'); end >= 0; end = text.IndexOf('\n'))
                        {
                            string cmd = text.Substring(0, end).Trim('\r');
                            text = text.Substring(end + 1);
                            // The test thread reads Sent while this thread adds to it.
                            lock (Sent)
                            {
                                Sent.Add(cmd);
                            }
                            string reply = answer(cmd);
                            if (reply != null)
                            {
                                byte[] r = Encoding.ASCII.GetBytes(reply);
                                fs.Write(r, 0, r.Length);
                                fs.Flush();
                            }
                        }
                    }
                }
                catch (IOException)
                {
                    // the line is gone
                }
            });
            // A background thread, so a reader blocked in Read cannot keep the test process alive.
            t.IsBackground = true;
            t.Start();
        }

        public void Dispose()
        {
            // Killing socat closes the far end, which ends the reader through its IOException
            // handler; the folder holding both links is then removed.
            mSocat.Kill();
            mSocat.WaitForExit(2000);
            Directory.Delete(mDir, true);
        }
    }

    /// <summary>
    /// Replies as the instruments send them, which the bench's fixed replies do not show.
    /// </summary>
    public class ReplyTests
    {
        /// <summary>
        /// Runs action under de-DE, whose decimal separator is a comma, and restores the previous
        /// culture even when an assertion inside throws.
        /// </summary>
        static void InCommaCulture(Action action)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void MeterReadingComesFromItsOwnReplyAndMustParse()
        {
            string reply = "+12.0000\r\n";
            // The lambda captures reply, so each reassignment below changes what the next READ?
            // gets; any other command gets no answer.
            using (ReplyLine line = new ReplyLine(cmd => cmd == "READ?" ? reply : null))
            {
                float current;
                Assert.True(Ammeter_8155.ReadCurrent(line.Uart, out current));
                Assert.Equal(12f, current);
                // a shorter reply than the one before
                reply = "4.5\r\n";
                Assert.True(Ammeter_8155.ReadCurrent(line.Uart, out current));
                Assert.Equal(4.5f, current);
                reply = "ERR\r\n";
                // A reply that is not a number must make ReadCurrent return false.
                Assert.False(Ammeter_8155.ReadCurrent(line.Uart, out current));

                // the meter's decimal point is read the same under a comma culture
                reply = "+1.20000000E-02\r\n";
                InCommaCulture(() => Assert.True(Ammeter_34401A.ReadCurrent(line.Uart, out current)));
                // The meter sends 0.012 in exponent form and 12 is expected back, so this driver's
                // reading comes out scaled by 1000; the comparison is to three decimal places.
                Assert.Equal(12f, current, 3);
            }
        }

        [Fact]
        public void ControllerRepliesAreReadAsTheInstrumentSendsThem()
        {
            // Each query gets its reply with a leading '>'; any other command, the setpoint
            // command included, gets no reply.
            using (ReplyLine line = new ReplyLine(cmd =>
                cmd == "Leak_Pass?" ? ">Yes\r\n"
                : cmd == "Setpt?" ? ">12.50000\r\n"
                : cmd == "PRESsure?" ? ">pres?\r                12.5000,kPa\r\n" : null))
            {
                bool pass;
                Assert.True(PresGen_CPC.GetLeakTestResult(line.Uart, out pass));
                Assert.True(pass);

                // the setpoint goes out with a decimal point under a comma culture
                InCommaCulture(() => Assert.True(PresGen_CPC.SetPressure(line.Uart, 12.5f)));
                // The command as the reader recorded it, without its line end, must carry a dot
                // and five decimals.
                Assert.Contains("Setpt 12.50000", line.Sent);

                // the ConST860 echoes the query before the value
                float p;
                Assert.True(PresGen_ConST860.GetPressure(line.Uart, out p));
                Assert.Equal(12.5f, p, 3);
            }
        }
    }
}
