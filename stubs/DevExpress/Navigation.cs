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
        // The designer has already added the pages with Controls.Add, which puts a TabPage into
        // the TabControl's TabPages.
        public void AddRange(NavigationPageBase[] pages)
        {
        }
    }

    public class TabPane : TabControl, ISupportInitialize
    {
        public TabPane()
        {
            Pages = new NavigationPageCollection();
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
