// Stand-in for DevExpress.XtraBars.Navigation (TabPane and its pages), built on the Windows Forms
// TabControl: each page is a TabPage whose Caption is the tab text.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Navigation
{
    public class NavigationPageBase : TabPage
    {
        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    public class TabNavigationPage : NavigationPageBase
    {
    }

    public class NavigationPageCollection
    {
        private readonly TabPane owner;

        internal NavigationPageCollection(TabPane owner)
        {
            this.owner = owner;
        }

        public void Add(NavigationPageBase page)
        {
            if (!owner.TabPages.Contains(page))
            {
                owner.TabPages.Add(page);
            }
        }

        public void AddRange(NavigationPageBase[] pages)
        {
            foreach (NavigationPageBase page in pages)
            {
                Add(page);
            }
        }
    }

    public class TabPane : TabControl, ISupportInitialize
    {
        public TabPane()
        {
            Pages = new NavigationPageCollection(this);
        }

        public NavigationPageCollection Pages { get; private set; }

        public NavigationPageBase SelectedPage
        {
            get { return SelectedTab as NavigationPageBase; }
            set { SelectedTab = value; }
        }

        public bool AllowResize { get; set; }

        public Size RegularSize { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
