using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using FenvoVel;

namespace Tests
{
    /// <summary>
    /// Test helper: the instruments' stand-in (stubs/Bench) on four socat pseudo-terminal pairs.
    /// Ports are, in order, the program's ends for the pressure controller, the multimeter, the
    /// channel box and the HART line. The tests run with stubs/ptyshim preloaded (tests/run.sh).
    /// </summary>
    sealed class BenchRun : IDisposable
    {
        public string[] Ports = new string[4];
        private List<Process> mProcs = new List<Process>();
        /// <summary>
        /// Each instance gets its own folder under the temp path, so the p0–p3 and b0–b3 link names
        /// of different runs stay apart.
        /// </summary>
        private string mDir = Path.Combine(Path.GetTempPath(), "zbench-" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public BenchRun(string options)
        {
            Directory.CreateDirectory(mDir);
            string[] bench = new string[4];
            for (int i = 0; i < 4; i++)
            {
                Ports[i] = Path.Combine(mDir, "p" + i);
                bench[i] = Path.Combine(mDir, "b" + i);
                Start("socat", "pty,rawer,echo=0,link=" + Ports[i] + " pty,rawer,echo=0,link=" + bench[i]);
            }
            // socat creates its links on its own schedule. This waits up to 50 × 100 ms = 5 s for
            // all bench-side links, then goes on anyway.
            for (int i = 0; i < 50 && !Array.TrueForAll(bench, File.Exists); i++)
            {
                Thread.Sleep(100);
            }
            // Bench.exe is looked up four folders above the test's base directory.
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/Bench/bin/Debug/net48/Bench.exe"));
            Process p = Start("mono", exe + " --ctrl " + bench[0] + " --meter " + bench[1] + " --box " + bench[2] + " --hart " + bench[3] + " " + options);
            ManualResetEvent ready = new ManualResetEvent(false);
            p.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("bench ready"))
                {
                    ready.Set();
                }
            };
            p.BeginOutputReadLine();
            // Output is read line by line in the background so the handler can spot the ready
            // line. Without one in 20 s, the text on standard error goes into the exception.
            if (!ready.WaitOne(20000))
            {
                throw new Exception("bench did not start: " + p.StandardError.ReadToEnd());
            }
        }

        private Process Start(string file, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process p = Process.Start(info);
            mProcs.Add(p);
            return p;
        }

        /// <summary>
        /// Points PubData at the bench as the Device pane does: CC08C box, no valve.
        /// </summary>
        public void Use(int ctrlModel, int meterModel)
        {
            PubData.DevType.presCtrl = ctrlModel;
            PubData.DevType.ammeter = meterModel;
            PubData.DevType.chCtrl = CtrlBoard.CTRL_BOX_CC08C;
            PubData.DevType.valve = 0;
            // The baud rates and framing must match what Bench listens with. The HART line uses
            // 1200 baud, 8 data bits and odd parity, as the HART physical layer does.
            PubData.DevUart.presCtrl = new Uart(new SerialPort(Ports[0]), 57600);
            PubData.DevUart.ammeter = new Uart(new SerialPort(Ports[1]), 9600);
            PubData.DevUart.chCtrl = new Uart(new SerialPort(Ports[2]), 9600);
            PubData.DevUart.hart = new Uart(new SerialPort(Ports[3]), 1200, 8, Parity.Odd);
        }

        public void Dispose()
        {
            foreach (Process p in mProcs)
            {
                try
                {
                    // Kill throws for a process that has already exited. The empty catch lets the
                    // remaining processes still be killed and the folder deleted.
                    p.Kill();
                    p.WaitForExit(2000);
                }
                catch
                {
                }
            }
            Directory.Delete(mDir, true);
        }
    }
}
