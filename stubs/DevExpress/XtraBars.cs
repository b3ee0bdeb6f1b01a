// Stand-in for DevExpress.XtraBars (BarManager, bars, bar items and their links), built on the
// Windows Forms tool strips: on EndInit the main menu bar becomes a MenuStrip, the status bar a
// StatusStrip and every other bar a ToolStrip, placed in the form's BarDockControls. Each item
// keeps the strip items made for it and updates them when its caption, state or glyph changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle
    {
        None,
        Top,
        Bottom
    }

    [Flags]
    public enum BarCanDockStyle
    {
        Bottom = 8
    }

    public enum BarItemPaintStyle
    {
        Standard,
        Caption,
        CaptionGlyph
    }

    public enum BarLinkUserDefines
    {
        None,
        PaintStyle
    }

    public enum BarButtonStyle
    {
        Default,
        DropDown
    }

    public enum BarStaticItemSize
    {
        Content,
        None
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        /// <summary>
        /// The paint style given to this link is dropped and only the item is kept, unlike
        /// DevExpress, where the link stores its own paint style and draws with it.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public class BarAppearance
    {
        public BarAppearance()
        {
            Normal = new AppearanceObject();
        }

        public AppearanceObject Normal { get; private set; }
    }

    public class OptionsBar
    {
        /// <summary>
        /// None of these options is read here: every plain toolbar uses flow layout whatever
        /// MultiLine says, and no bar is stretched for UseWholeRow, whereas DevExpress honours each
        /// of them.
        /// </summary>
        public bool AllowQuickCustomization { get; set; }

        public bool DrawDragBorder { get; set; }

        public bool MultiLine { get; set; }

        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        public Bar()
        {
            BarAppearance = new BarAppearance();
            OptionsBar = new OptionsBar();
            LinksPersistInfo = new List<LinkPersistInfo>();
        }

        public BarAppearance BarAppearance { get; private set; }

        public OptionsBar OptionsBar { get; private set; }

        public List<LinkPersistInfo> LinksPersistInfo { get; private set; }

        public string BarName { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// DockCol is kept but never read when the strips are built, unlike DevExpress, where it
        /// orders bars that share one dock row.
        /// </summary>
        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle { get; set; }

        public BarCanDockStyle CanDockStyle { get; set; }
    }

    public class BarDockControl : Control
    {
    }

    public class BarItem
    {
        private string caption = "";
        private bool enabled = true;
        private Image glyph;
        private Image glyphDisabled;
        private Size size;
        private bool sized;
        private readonly List<ToolStripItem> views = new List<ToolStripItem>();

        public event ItemClickEventHandler ItemClick;

        public int Id { get; set; }

        public string Name { get; set; }

        public BorderStyles Border { get; set; }

        public BarItemPaintStyle PaintStyle { get; set; }

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value ?? "";
                ShowAll();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                ShowAll();
            }
        }

        public Image Glyph
        {
            get { return glyph; }
            set
            {
                glyph = value;
                ShowAll();
            }
        }

        public Image GlyphDisabled
        {
            get { return glyphDisabled; }
            set
            {
                glyphDisabled = value;
                ShowAll();
            }
        }

        // Only the width is used: once set, it fixes the item's width on its bar.
        public Size Size
        {
            get { return size; }
            set
            {
                size = value;
                sized = true;
                ShowAll();
            }
        }

        // Makes a strip item for one link of this item and keeps it up to date from now on.
        internal ToolStripItem AddView(bool inMenu)
        {
            ToolStripItem view = CreateView(inMenu);
            view.Click += delegate
            {
                ItemClick?.Invoke(this, new ItemClickEventArgs(this));
            };
            views.Add(view);
            Show(view);
            return view;
        }

        protected virtual ToolStripItem CreateView(bool inMenu)
        {
            if (inMenu)
            {
                return new ToolStripMenuItem();
            }
            return new ToolStripButton();
        }

        private void ShowAll()
        {
            foreach (ToolStripItem view in views)
            {
                Show(view);
            }
        }

        private void Show(ToolStripItem view)
        {
            view.Text = caption;
            view.Enabled = enabled;
            view.Image = !enabled && glyphDisabled != null ? glyphDisabled : glyph;
            view.DisplayStyle = PaintStyle == BarItemPaintStyle.Caption
                ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            if (sized)
            {
                view.AutoSize = false;
                view.Width = Math.Max(0, size.Width);
            }
            if (view.Owner != null)
            {
                view.Owner.PerformLayout();
            }
        }
    }

    public class BarButtonItem : BarItem
    {
        /// <summary>
        /// ActAsDropDown and ButtonStyle are only stored, so the item is still shown as a plain
        /// button, unlike DevExpress, where the DropDown style adds an arrow part.
        /// </summary>
        public bool ActAsDropDown { get; set; }

        public BarButtonStyle ButtonStyle { get; set; }
    }

    // Large buttons show their glyph above the caption.
    public class BarLargeButtonItem : BarButtonItem
    {
        public bool CloseSubMenuOnClick { get; set; }

        public bool DropDownEnabled { get; set; }

        protected override ToolStripItem CreateView(bool inMenu)
        {
            ToolStripItem view = base.CreateView(inMenu);
            if (!inMenu)
            {
                view.TextImageRelation = TextImageRelation.ImageAboveText;
                view.ImageScaling = ToolStripItemImageScaling.None;
            }
            return view;
        }
    }

    // A sub item opens its own links as a drop-down menu.
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            LinksPersistInfo = new List<LinkPersistInfo>();
        }

        public List<LinkPersistInfo> LinksPersistInfo { get; private set; }

        public bool AllowRightClickInMenu { get; set; }

        public DefaultBoolean AllowSerializeChildren { get; set; }

        public bool AutoFillEditorWidth { get; set; }

        protected override ToolStripItem CreateView(bool inMenu)
        {
            ToolStripDropDownItem view = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                view.DropDownItems.Add(link.Item.AddView(true));
            }
            return view;
        }
    }

    public class SkinBarSubItem : BarSubItem
    {
    }

    public class BarListItem : BarItem
    {
    }

    public class BarLinkContainerItem : BarItem
    {
    }

    /// <summary>
    /// This item is shown as an ordinary button in this stub, unlike DevExpress, where it lists the
    /// manager's toolbars so the user can show or hide them.
    /// </summary>
    public class BarToolbarsListItem : BarItem
    {
    }

    public class BarStaticItem : BarItem
    {
        /// <summary>
        /// AutoSize is never read: the label follows its text until Size or Width is set, whatever
        /// this value holds.
        /// </summary>
        public BarStaticItemSize AutoSize { get; set; }

        public StringAlignment TextAlignment { get; set; }

        public int Width
        {
            get { return Size.Width; }
            set { Size = new Size(value, Size.Height); }
        }

        protected override ToolStripItem CreateView(bool inMenu)
        {
            ToolStripStatusLabel view = new ToolStripStatusLabel();
            view.TextAlign = ContentAlignment.MiddleLeft;
            if (Border == BorderStyles.HotFlat)
            {
                view.BorderSides = ToolStripStatusLabelBorderSides.All;
                view.BorderStyle = Border3DStyle.SunkenOuter;
            }
            return view;
        }
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager()
        {
            Bars = new List<Bar>();
            Items = new List<BarItem>();
            DockControls = new List<BarDockControl>();
        }

        public BarManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public List<Bar> Bars { get; private set; }

        public List<BarItem> Items { get; private set; }

        public List<BarDockControl> DockControls { get; private set; }

        public Control Form { get; set; }

        public Bar MainMenu { get; set; }

        public Bar StatusBar { get; set; }

        public int MaxItemId { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            foreach (BarDockControl dock in DockControls)
            {
                DockStyle side = dock.Dock;
                List<Bar> bars = Bars.FindAll(b => side == (b.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top));
                bars.Sort((a, b) => b.DockRow.CompareTo(a.DockRow));
                // Docking goes from the last added control to the first: the bar of the lowest
                // row is added last and ends up outermost; the first added fills what is left.
                int height = 0;
                foreach (Bar bar in bars)
                {
                    ToolStrip strip = MakeStrip(bar);
                    strip.Dock = dock.Controls.Count == 0 ? DockStyle.Fill : DockStyle.Top;
                    dock.Controls.Add(strip);
                    height += strip.GetPreferredSize(Size.Empty).Height;
                }
                if (bars.Count > 0 && dock.Height < height)
                {
                    dock.Height = height;
                }
            }
        }

        private ToolStrip MakeStrip(Bar bar)
        {
            ToolStrip strip;
            if (bar == MainMenu)
            {
                strip = new MenuStrip();
                if (Form is Form)
                {
                    ((Form)Form).MainMenuStrip = (MenuStrip)strip;
                }
            }
            else if (bar == StatusBar)
            {
                strip = new StatusStrip();
                ((StatusStrip)strip).SizingGrip = false;
            }
            else
            {
                strip = new ToolStrip();
                strip.GripStyle = ToolStripGripStyle.Hidden;
                // Items that do not fit wrap to a row below, out of sight (Mono paints the
                // items of an overflowing tool strip over its first buttons).
                strip.LayoutStyle = ToolStripLayoutStyle.Flow;
            }
            strip.Text = bar.Text;
            AppearanceObject look = bar.BarAppearance.Normal;
            if (look.Options.UseBackColor)
            {
                strip.RenderMode = ToolStripRenderMode.System;
                strip.BackColor = look.BackColor;
            }
            foreach (LinkPersistInfo link in bar.LinksPersistInfo)
            {
                strip.Items.Add(link.Item.AddView(bar == MainMenu));
            }
            return strip;
        }
    }
}
