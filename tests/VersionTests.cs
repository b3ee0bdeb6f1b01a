/*
 * Checks the program's version check and upgrade against a local update server run as a separate
 * process, with the program's web requests routed to it through the default proxy. The test runs
 * in stages: the same version, no server, then a newer version whose upgrader must be downloaded
 * and started. Between stages it inspects config.ini, the window title and the files left in the
 * startup folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class VersionTests
    {
        /// <summary>
        /// Starts the update-server stand-in with options and points the program's downloads at
        /// it through the default proxy, as http_proxy does for the program.
        /// </summary>
        static Process StartServer(string options)
        {
            // The server is built in the stubs folder four levels above the test output folder and
            // runs under mono.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/update-server"));
            ProcessStartInfo info = new ProcessStartInfo("mono", root + "/bin/Debug/net48/update-server.exe " + options);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Process server = Process.Start(info);
            string port = null;
            ManualResetEvent listening = new ManualResetEvent(false);
            server.OutputDataReceived += (s, e) =>
            {
                if (port == null && e.Data != null && e.Data.Contains("127.0.0.1:"))
                {
                    port = e.Data.Substring(e.Data.IndexOf("127.0.0.1:") + 10).Split('/')[0];
                    listening.Set();
                }
            };
            server.BeginOutputReadLine();
            // The test fails if no such line arrives within ten seconds.
            Assert.True(listening.WaitOne(10000));
            // Requests the program makes without a proxy of their own now go to this server.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            return server;
        }

        static void Stop(Process server)
        {
            server.Kill();
            server.WaitForExit(2000);
        }

        [Fact]
        public void VersionCheckOffersNewerVersionAndStartsTheUpgrader()
        {
            string dir = Application.StartupPath + "/";
            // Files left by earlier runs are removed, so the first stage starts with no saved
            // config and no upgrader.
            foreach (string f in new[] { "config.ini", "config_.ini", "upgrade.exe", "upgrade-args.txt" })
            {
                File.Delete(dir + f);
            }
            Process server = null;
            try
            {
                MainWindow main = new MainWindow();
                // the served version is the program's own: nothing offered
                server = StartServer("");
                Assert.False((bool)Ui.Call(main.Form, "checkVerInfo"));
                Assert.Equal("未检测到新版本。", Ui.Dialogs(DialogResult.OK, () => Ui.Click(main.Form, "barBtnUpgrade_ItemClick"))[0]);
                Assert.True(File.Exists(dir + "config.ini"));
                Stop(server);

                // no server: no offer and no error
                Assert.False((bool)Ui.Call(main.Form, "checkVerInfo"));

                // a newer version: the title names it, the upgrader comes down and is started
                server = StartServer("--app-ver-code 5 --upgrade-ver-code 2");
                // an updater that could not be saved is fetched again at the next check
                Directory.CreateDirectory(dir + "upgrade.exe");
                // While saving is blocked, config.ini keeps upgrader version 1 rather than the
                // served 2, and that older number is what makes the next check download it again.
                Ui.Call(main.Form, "checkVerInfo");
                Assert.Contains("UpgradeVerCode=1", File.ReadAllText(dir + "config.ini"));
                Directory.Delete(dir + "upgrade.exe");
                // The version timer's tick repeats the check, which can now save upgrade.exe; the
                // message loop keeps running while the title change is awaited.
                Ui.Call(main.Form, "verTimer_Tick", null, EventArgs.Empty);
                Ui.Wait(() => main.Form.Text.Contains("发现新版本"), 2000);
                // The served app version code 5 appears as V1.0.5 in the title.
                Assert.Contains("发现新版本V1.0.5", main.Form.Text);
                Assert.True(File.Exists(dir + "upgrade.exe"));
                var texts = Ui.Dialogs(DialogResult.Yes, () => Ui.Click(main.Form, "barBtnUpgrade_ItemClick"));
                Assert.Equal("发现新版本，是否立即升级？", texts[0]);
                Stop(server);
                // upgrade-args.txt is expected only once the upgrader has run, so the test waits
                // up to ten seconds for it.
                Assert.True(Ui.Wait(() => File.Exists(dir + "upgrade-args.txt"), 10000));
                // The expected arguments, joined by '|', are the update location, the program's
                // file name and both config files.
                Assert.Equal("http://updates.example/pcTools/ZentaNiaTest/|ZentaNiaTest.exe|config.ini|config_.ini",
                    File.ReadAllText(dir + "upgrade-args.txt").Trim());
                // Starting the upgrade disposes the main window; the project dialog is disposed
                // separately, as MainWindow.Dispose also does.
                Assert.True(main.Form.IsDisposed);
                main.Get<Form>("mObjProject").Dispose();
            }
            finally
            {
                if (server != null && !server.HasExited)
                {
                    Stop(server);
                }
                // Reset so that later tests do not send requests through a server that has
                // stopped.
                WebRequest.DefaultWebProxy = null;
            }
        }
    }
}
