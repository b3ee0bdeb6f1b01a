/*
 * Starts the WinForms application with DevExpress skinning and allows one running copy per
 * executable path. Main sets up visual styles and the skin, then asks RunningInstance for another
 * process started from the same file. If none is found it runs the main ZentaNia form. Otherwise
 * HandleRunningInstance posts a thread message to that other process and this launch ends without
 * opening a window.
 */
namespace ZentaNia
{
    using DevExpress.Skins;
    using DevExpress.UserSkins;
    using DevExpress.XtraEditors;
    using FenvoVel;
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Reflection;
    using System.Runtime.InteropServices;

    static class Program
    {
        /// <summary>
        /// Win32 call that places a message in a thread's queue and returns at once, without
        /// waiting for it to be handled.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool PostThreadMessage(int threadId, uint msg, IntPtr wParam, IntPtr lParam);

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            BonusSkins.Register();
            SkinManager.EnableFormSkins();
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("DevExpress Style");// 设置皮肤样式，使用皮肤前要先调用

            // Null means no other process of this name runs from the same file, so this launch
            // opens the form.
            Process instance = RunningInstance();
            if (instance == null)
            {
                Application.Run(new ZentaNia());
            }
            else
            {
                HandleRunningInstance(instance);
            }
        }

        /// <summary>
        /// Checks processes with the same name as this one, skipping itself by Id, and returns the
        /// first whose main module path equals this assembly's location.
        /// </summary>
        static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            foreach (Process process in processes)
            {
                if (process.Id != current.Id)
                {
                    // Forward slashes become backslashes so the path has the form
                    // MainModule.FileName reports; the comparison is case-sensitive.
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == process.MainModule.FileName)
                        return process;
                }
            }
            return null;
        }

        static void HandleRunningInstance(Process instance)
        {
            Process[] processes = Process.GetProcessesByName(instance.ProcessName);
            Process current = Process.GetCurrentProcess();
            if (processes.Length > 0)
            {
                int threadId;
                // If first process launch with second
                if (processes[0].Id == current.Id)
                    threadId = Process.GetProcessById(processes[1].Id).Threads[0].Id;
                else
                    threadId = Process.GetProcessById(processes[0].Id).Threads[0].Id;
                // The message goes to the first thread of the chosen process, with both parameters
                // zero.
                PostThreadMessage(threadId, 0xCBD0, IntPtr.Zero, IntPtr.Zero);
            }
        }

    }
}
