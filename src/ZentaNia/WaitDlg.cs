/*
 * Shows a small waiting form, with a label and an image, on its own background thread while the
 * caller keeps working. Wait_Start runs Wait_Thread, which shows the form and polls Wait_Cartoon
 * about every 100 ms. Each poll copies mTitle, as set by Wait_UpdateTitle, into the label and
 * closes the form once waitExit is true. Wait_End sets that flag and blocks until the thread ends.
 * Wait_End reads waitThread, so it must only be called after Wait_Start.
 */
namespace ZentaNia
{
    using DevExpress.XtraEditors;
    using System.Threading;
    using System.Windows.Forms;

    public class WaitDlg : XtraForm
    {
        /// <summary>
        /// Text the polling loop copies into the label, so new text appears on the next poll.
        /// </summary>
        public string mTitle;
        public Label label_gif;
        private Thread waitThread = null;
        /// <summary>
        /// Set by Wait_End. The polling thread checks it on each pass and closes the form once it
        /// is true.
        /// </summary>
        public bool waitExit = false;
        private System.ComponentModel.IContainer components = null;

        public WaitDlg(string showText = "加载配置...")
        {
            InitializeComponent();

            mTitle = showText;
            this.label_gif.Text = showText;
        }

        public void Wait_End()
        {
            waitExit = true;
            // Checks every 120 ms until the polling thread has closed the form and left its loop.
            while (waitThread.IsAlive)
            {
                Thread.Sleep(120);
            }
        }

        /// <summary>
        /// Thread and form come from the obj argument. The thread is a background thread, so a
        /// still-running dialog does not keep the process alive.
        /// </summary>
        public void Wait_Start(WaitDlg obj)
        {
            waitThread = new Thread(new ParameterizedThreadStart(obj.Wait_Thread));
            waitThread.IsBackground = true;
            waitThread.Start(obj);
        }

        public void Wait_UpdateTitle(string title)
        {
            this.mTitle = title;
        }

        public bool Wait_Cartoon(object obj)
        {
            bool result = false;
            WaitDlg o = (WaitDlg)obj;
            // A call from another thread is passed to the form's thread through Invoke. This
            // branch always returns false, because the invoked result is discarded.
            if (o.label_gif.InvokeRequired)
            {
                waitingFunc wf = new waitingFunc(o.Wait_Cartoon);
                o.Invoke(wf, new object[] { o });
            }
            else
            {
                label_gif.Text = mTitle;
                o.label_gif.Refresh();
                if (o.waitExit == true)
                {
                    o.Close();
                    result = true;
                }
            }
            return result;
        }

        public delegate bool waitingFunc(object obj);

        public void Wait_Thread(object obj)
        {
            WaitDlg o = (WaitDlg)obj;
            // Shown from this thread, so the form belongs to it and the polling below needs no
            // Invoke; DoEvents pumps its messages, as this thread has no message loop.
            o.Show();
            // The loop ends only when Wait_Cartoon reports that it closed the form.
            while (true)
            {
                if (Wait_Cartoon(obj))
                    break;
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitDlg));
            this.label_gif = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_gif
            // 
            this.label_gif.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label_gif.BackColor = System.Drawing.Color.White;
            this.label_gif.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.label_gif.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label_gif.Image = Properties.Resources.waiting;
            this.label_gif.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.label_gif.Location = new System.Drawing.Point(0, 1);
            this.label_gif.Margin = new System.Windows.Forms.Padding(0);
            this.label_gif.Name = "label_gif";
            this.label_gif.Size = new System.Drawing.Size(128, 98);
            this.label_gif.TabIndex = 3;
            this.label_gif.Text = "加载配置...";
            this.label_gif.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // WaitDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(128, 101);
            this.ControlBox = false;
            this.Controls.Add(this.label_gif);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(144, 159);
            this.MinimizeBox = false;
            this.Name = "WaitDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
