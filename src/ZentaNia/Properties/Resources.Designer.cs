namespace ZentaNia.Properties
{
    using System.Drawing;
    using System.Reflection;

    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCode, System.Runtime.CompilerServices.CompilerGenerated]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ZentaNia.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap close
        {
            get
            {
                object obj = ResourceManager.GetObject("close", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap close2
        {
            get
            {
                object obj = ResourceManager.GetObject("close2", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap curve
        {
            get
            {
                object obj = ResourceManager.GetObject("curve", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap device
        {
            get
            {
                object obj = ResourceManager.GetObject("device", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap error
        {
            get
            {
                object obj = ResourceManager.GetObject("error", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap error_small
        {
            get
            {
                object obj = ResourceManager.GetObject("error-small", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap exit
        {
            get
            {
                object obj = ResourceManager.GetObject("exit", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap load
        {
            get
            {
                object obj = ResourceManager.GetObject("load", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap loadDisable
        {
            get
            {
                object obj = ResourceManager.GetObject("loadDisable", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap log
        {
            get
            {
                object obj = ResourceManager.GetObject("log", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap login_bg
        {
            get
            {
                object obj = ResourceManager.GetObject("login-bg", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap logo_64
        {
            get
            {
                object obj = ResourceManager.GetObject("logo-64", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap option
        {
            get
            {
                object obj = ResourceManager.GetObject("option", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap param
        {
            get
            {
                object obj = ResourceManager.GetObject("param", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap pause
        {
            get
            {
                object obj = ResourceManager.GetObject("pause", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap pauseDisable
        {
            get
            {
                object obj = ResourceManager.GetObject("pauseDisable", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap print
        {
            get
            {
                object obj = ResourceManager.GetObject("print", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap printDisable
        {
            get
            {
                object obj = ResourceManager.GetObject("printDisable", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap project
        {
            get
            {
                object obj = ResourceManager.GetObject("project", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap report
        {
            get
            {
                object obj = ResourceManager.GetObject("report", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap save
        {
            get
            {
                object obj = ResourceManager.GetObject("save", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap scan
        {
            get
            {
                object obj = ResourceManager.GetObject("scan", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap scanDisable
        {
            get
            {
                object obj = ResourceManager.GetObject("scanDisable", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap start
        {
            get
            {
                object obj = ResourceManager.GetObject("start", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap startDisable
        {
            get
            {
                object obj = ResourceManager.GetObject("startDisable", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap stop
        {
            get
            {
                object obj = ResourceManager.GetObject("stop", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap stopDisable
        {
            get
            {
                object obj = ResourceManager.GetObject("stopDisable", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap test
        {
            get
            {
                object obj = ResourceManager.GetObject("test", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap testDisable
        {
            get
            {
                object obj = ResourceManager.GetObject("testDisable", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap upgrade
        {
            get
            {
                object obj = ResourceManager.GetObject("upgrade", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap upgradeDisable
        {
            get
            {
                object obj = ResourceManager.GetObject("upgradeDisable", resourceCulture);
                return (Bitmap)obj;
            }
        }
        internal static Bitmap waiting
        {
            get
            {
                object obj = ResourceManager.GetObject("waiting", resourceCulture);
                return (Bitmap)obj;
            }
        }
    }
}
