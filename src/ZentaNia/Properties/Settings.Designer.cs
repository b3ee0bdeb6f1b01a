namespace ZentaNia.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    [CompilerGenerated, GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings) SettingsBase.Synchronized(new Settings()));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [DebuggerNonUserCode, DefaultSettingValue(""), UserScopedSetting]
        public string Setting
        {
            get
            {
                return (string) this["Setting"];
            }
            set
            {
                this["Setting"] = value;
            }
        }

        [DebuggerNonUserCode, UserScopedSetting, DefaultSettingValue("CPC6050")]
        public string PresCtrlType
        {
            get
            {
                return (string) this["PresCtrlType"];
            }
            set
            {
                this["PresCtrlType"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string PresCtrlPort
        {
            get
            {
                return (string) this["PresCtrlPort"];
            }
            set
            {
                this["PresCtrlPort"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("57600")]
        public int PresCtrlBaudrate
        {
            get
            {
                return (int) this["PresCtrlBaudrate"];
            }
            set
            {
                this["PresCtrlBaudrate"] = value;
            }
        }

        [DebuggerNonUserCode, UserScopedSetting, DefaultSettingValue("0.02")]
        public string PresAllowDiff
        {
            get
            {
                return (string) this["PresAllowDiff"];
            }
            set
            {
                this["PresAllowDiff"] = value;
            }
        }

        [DebuggerNonUserCode, UserScopedSetting, DefaultSettingValue("8808A")]
        public string AmmeterType
        {
            get
            {
                return (string) this["AmmeterType"];
            }
            set
            {
                this["AmmeterType"] = value;
            }
        }

        [DefaultSettingValue(""), UserScopedSetting, DebuggerNonUserCode]
        public string AmmeterPort
        {
            get
            {
                return (string) this["AmmeterPort"];
            }
            set
            {
                this["AmmeterPort"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("9600"), DebuggerNonUserCode]
        public int AmmeterBaudrate
        {
            get
            {
                return (int) this["AmmeterBaudrate"];
            }
            set
            {
                this["AmmeterBaudrate"] = value;
            }
        }

        [DebuggerNonUserCode, UserScopedSetting, DefaultSettingValue("CC08C")]
        public string ChCtrlType
        {
            get
            {
                return (string) this["ChCtrlType"];
            }
            set
            {
                this["ChCtrlType"] = value;
            }
        }

        [DefaultSettingValue(""), DebuggerNonUserCode, UserScopedSetting]
        public string ChCtrlPort
        {
            get
            {
                return (string) this["ChCtrlPort"];
            }
            set
            {
                this["ChCtrlPort"] = value;
            }
        }

        [DebuggerNonUserCode, DefaultSettingValue(""), UserScopedSetting]
        public string HartPort
        {
            get
            {
                return (string) this["HartPort"];
            }
            set
            {
                this["HartPort"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("VL1000")]
        public string ValveType
        {
            get
            {
                return (string) this["ValveType"];
            }
            set
            {
                this["ValveType"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Company
        {
            get
            {
                return (string) this["Company"];
            }
            set
            {
                this["Company"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string M195SN
        {
            get
            {
                return (string) this["M195SN"];
            }
            set
            {
                this["M195SN"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue(""), DebuggerNonUserCode]
        public string License
        {
            get
            {
                return (string) this["License"];
            }
            set
            {
                this["License"] = value;
            }
        }

        [DebuggerNonUserCode, UserScopedSetting, DefaultSettingValue("0")]
        public int PresDelay
        {
            get
            {
                return (int) this["PresDelay"];
            }
            set
            {
                this["PresDelay"] = value;
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("8")]
        public int DeviceNum
        {
            get
            {
                return (int) this["DeviceNum"];
            }
            set
            {
                this["DeviceNum"] = value;
            }
        }
    }
}
