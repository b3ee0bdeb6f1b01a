// Stand-in for DevExpress.XtraEditors (XtraForm, SimpleButton, SplitContainerControl) and
// DevExpress.XtraEditors.Controls.BorderStyles, built on Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        NoBorder,
        HotFlat,
        Default
    }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance = new AppearanceObject();
        }

        public AppearanceObject Appearance { get; private set; }

        // The panes are made MDI children and then put into a panel of the main window. Mono's
        // Form refuses a parent for an MDI child, so the form only becomes a plain child window,
        // which is how it ends up on Windows too.
        public new Form MdiParent
        {
            set
            {
                if (value != null)
                {
                    TopLevel = false;
                }
            }
        }

        // Mono raises a child form above its siblings when it is shown; Windows keeps the order
        // of the parent's controls (the main window's close button stays above the panes).
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (value && !TopLevel)
            {
                UpdateZOrder();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            if (Appearance.Options.UseBackColor)
            {
                BackColor = Appearance.BackColor;
            }
            base.OnLoad(e);
        }
    }

    public class SimpleButton : Button
    {
    }

    public enum SplitPanelVisibility
    {
        Both,
        Panel1,
        Panel2
    }

    public class SplitGroupPanel : Panel
    {
        private readonly SplitContainerControl owner;
        private int minSize;

        internal SplitGroupPanel(SplitContainerControl owner)
        {
            this.owner = owner;
        }

        public int MinSize
        {
            get { return minSize; }
            set
            {
                minSize = value;
                owner.Arrange();
            }
        }
    }

    // Two panels with a splitter bar between them that the mouse can drag. Horizontal puts
    // Panel1 left of Panel2, otherwise above it; SplitterPosition is the size of Panel1.
    public class SplitContainerControl : Control, ISupportInitialize
    {
        private const int SplitterSize = 5;
        private bool horizontal = true;
        private int position = 100;
        private SplitPanelVisibility visibility = SplitPanelVisibility.Both;
        private bool dragging;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel(this);
            Panel2 = new SplitGroupPanel(this);
            Controls.Add(Panel1);
            Controls.Add(Panel2);
            Cursor = Cursors.VSplit;
        }

        public SplitGroupPanel Panel1 { get; private set; }

        public SplitGroupPanel Panel2 { get; private set; }

        public bool Horizontal
        {
            get { return horizontal; }
            set
            {
                horizontal = value;
                Cursor = value ? Cursors.VSplit : Cursors.HSplit;
                Arrange();
            }
        }

        public int SplitterPosition
        {
            get { return position; }
            set
            {
                position = value;
                Arrange();
            }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                Arrange();
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            Arrange();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Arrange();
        }

        // The panels are placed at once (not in a later layout pass), so controls anchored in
        // them while the form is being built see their final size.
        internal void Arrange()
        {
            if (Panel2 == null)
            {
                return;
            }
            bool show1 = visibility != SplitPanelVisibility.Panel2;
            bool show2 = visibility != SplitPanelVisibility.Panel1;
            Panel1.Visible = show1;
            Panel2.Visible = show2;
            if (!show1 || !show2)
            {
                (show1 ? Panel1 : Panel2).Bounds = ClientRectangle;
                return;
            }

            int total = horizontal ? ClientSize.Width : ClientSize.Height;
            int pos = Math.Min(position, total - SplitterSize - Panel2.MinSize);
            pos = Math.Max(0, Math.Max(pos, Panel1.MinSize));
            int rest = Math.Max(0, total - pos - SplitterSize);
            if (horizontal)
            {
                Panel1.Bounds = new Rectangle(0, 0, pos, ClientSize.Height);
                Panel2.Bounds = new Rectangle(pos + SplitterSize, 0, rest, ClientSize.Height);
            }
            else
            {
                Panel1.Bounds = new Rectangle(0, 0, ClientSize.Width, pos);
                Panel2.Bounds = new Rectangle(0, pos + SplitterSize, ClientSize.Width, rest);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragging = e.Button == MouseButtons.Left;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
            {
                SplitterPosition = horizontal ? e.X : e.Y;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }
    }
}
