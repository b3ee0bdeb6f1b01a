// Stand-in for DevExpress.Utils (appearance settings, DefaultBoolean) and for the skin and
// look-and-feel switches of DevExpress.Skins, DevExpress.UserSkins and DevExpress.LookAndFeel.
// Skins do not exist here: plain Windows Forms drawing is used, so those calls do nothing.
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
    }

    // Colours are read by the control that owns the appearance when it is shown.
    public class AppearanceObject
    {
        public AppearanceObject()
        {
            Options = new AppearanceOptions();
        }

        public Color BackColor { get; set; }

        public AppearanceOptions Options { get; private set; }
    }
}

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        public static void EnableFormSkins()
        {
        }
    }
}

namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        public static void Register()
        {
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static readonly UserLookAndFeel Default = new UserLookAndFeel();

        public void SetSkinStyle(string skinName)
        {
        }
    }
}
