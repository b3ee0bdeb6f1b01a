using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Test helper: reaches the program's private members and answers its modal dialogs from a
    /// Windows Forms timer, as an operator would.
    /// </summary>
    static class Ui
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object obj, string name)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null)
                {
                    return (T)f.GetValue(obj);
                }
            }
            throw new MissingFieldException(obj.GetType().Name, name);
        }

        public static object Call(object obj, string name, params object[] args)
        {
            return obj.GetType().GetMethod(name, All).Invoke(obj, args);
        }

        /// <summary>
        /// Calls a bar item's click handler, as a click on the toolbar does.
        /// </summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, null, null);
        }

        /// <summary>
        /// Runs action; every modal dialog it shows is handed once to answer. A result other than
        /// None clicks the dialog's button with that result (or closes it with it). Returns the
        /// text of each dialog (a message box's message, else the window's title).
        /// </summary>
        public static List<string> Dialogs(Func<Form, DialogResult> answer, Action action)
        {
            List<string> texts = new List<string>();
            List<Form> seen = new List<Form>();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                foreach (Form form in new List<Form>(OpenForms()))
                {
                    if (!form.Modal || !form.Visible || seen.Contains(form))
                    {
                        continue;
                    }
                    seen.Add(form);
                    FieldInfo text = form.GetType().GetField("msgbox_text", All);
                    texts.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    // answered from the message loop, not from this tick, so the dialogs the
                    // answer opens in turn are answered too
                    Form target = form;
                    target.BeginInvoke((Action)(() => Answer(target, answer(target))));
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
                // disposed here, while GDI+ is up: Mono would otherwise finalize these owned
                // forms at exit and fail there. The project dialog is the main window's own.
                Application.DoEvents();
                foreach (Form form in seen)
                {
                    if (!(form is global::ZentaNia.Project) && !form.IsDisposed)
                    {
                        form.Dispose();
                    }
                }
            }
            return texts;
        }

        /// <summary>
        /// Answers every dialog with result.
        /// </summary>
        public static List<string> Dialogs(DialogResult result, Action action)
        {
            return Dialogs(f => result, action);
        }

        static void Answer(Form form, DialogResult result)
        {
            if (result != DialogResult.None)
            {
                Button button = FindButton(form, result);
                if (button != null)
                {
                    button.PerformClick();
                }
                else
                {
                    form.DialogResult = result;
                }
            }
        }

        static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms)
            {
                yield return form;
            }
        }

        static Button FindButton(Control parent, DialogResult result)
        {
            foreach (Control c in parent.Controls)
            {
                Button b = c as Button;
                if (b != null && b.DialogResult == result)
                {
                    return b;
                }
                b = FindButton(c, result);
                if (b != null)
                {
                    return b;
                }
            }
            return null;
        }

        /// <summary>
        /// Waits while the message loop runs, until done() or the timeout.
        /// </summary>
        public static bool Wait(Func<bool> done, int timeoutMs)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }
    }

    /// <summary>
    /// The program's main window, opened as the program opens it; the project dialog is closed
    /// without a pick, so the Default project loads. Dispose ends its worker threads.
    /// </summary>
    sealed class MainWindow : IDisposable
    {
        public global::ZentaNia.ZentaNia Form;
        public List<string> StartDialogs;

        public MainWindow()
        {
            StartDialogs = Ui.Dialogs(DialogResult.Cancel, () => Form = new global::ZentaNia.ZentaNia());
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name)
        {
            return Ui.Get<T>(Form, name);
        }

        public void Dispose()
        {
            typeof(global::ZentaNia.ZentaNia).GetField("mTaskEnd", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, true);
            // A reader still in a read would post its status to a disposed window
            foreach (string name in new[] { "mTaskThread", "mReadAmmeterThread", "mReadCPCThread" })
            {
                System.Threading.Thread t = Get<System.Threading.Thread>(name);
                Ui.Wait(() => t == null || !t.IsAlive, 10000);
            }
            Form.Dispose();
            Get<Form>("mObjProject").Dispose();
            Application.DoEvents();
        }
    }
}
