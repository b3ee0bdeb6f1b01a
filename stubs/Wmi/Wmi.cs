// Stand-in for System.Management (the Windows Management Instrumentation client): the
// Win32_Processor and Win32_LogicalDisk objects the code reads, filled from this Linux machine.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    /// <summary>
    /// Properties of an object by name; as in WMI, names are not case-sensitive.
    /// </summary>
    public class PropertyDataCollection
    {
        private Dictionary<string, PropertyData> mItems = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

        internal void Add(string name, object value)
        {
            mItems[name] = new PropertyData(value);
        }

        public PropertyData this[string propertyName]
        {
            get
            {
                PropertyData property;
                if (!mItems.TryGetValue(propertyName, out property))
                {
                    throw new ManagementException("Not found");
                }
                return property;
            }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private List<ManagementObject> mItems = new List<ManagementObject>();

        internal void Add(ManagementObject item)
        {
            mItems.Add(item);
        }

        public IEnumerator GetEnumerator()
        {
            return mItems.GetEnumerator();
        }
    }

    /// <summary>
    /// One object. Made from a path such as win32_logicaldisk.deviceid="d:", it is read by Get().
    /// </summary>
    public class ManagementObject
    {
        private string mPath;
        private PropertyDataCollection mProperties;

        public ManagementObject(string path)
        {
            mPath = path;
        }

        internal ManagementObject(PropertyDataCollection properties)
        {
            mProperties = properties;
        }

        public PropertyDataCollection Properties
        {
            get { return mProperties; }
        }

        public void Get()
        {
            if (!mPath.StartsWith("Win32_LogicalDisk.", StringComparison.OrdinalIgnoreCase))
            {
                throw new ManagementException("Not found");
            }
            mProperties = Machine.LogicalDisk();
        }

        public object GetPropertyValue(string propertyName)
        {
            return Properties[propertyName].Value;
        }
    }

    public class ManagementClass
    {
        private string mPath;

        public ManagementClass(string path)
        {
            mPath = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            if (!mPath.Equals("Win32_Processor", StringComparison.OrdinalIgnoreCase))
            {
                throw new ManagementException("Invalid class");
            }
            ManagementObjectCollection instances = new ManagementObjectCollection();
            instances.Add(new ManagementObject(Machine.Processor()));
            return instances;
        }
    }

    /// <summary>
    /// The values Windows would report, taken from this machine.
    /// </summary>
    internal static class Machine
    {
        // Feature flags of CPUID leaf 1, register EDX, by bit; null for reserved bits. The names
        // are those of the flags line in /proc/cpuinfo.
        private static readonly string[] EDX_FLAGS =
        {
            "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce",
            "cx8", "apic", null, "sep", "mtrr", "pge", "mca", "cmov",
            "pat", "pse36", "pn", "clflush", null, "dts", "acpi", "mmx",
            "fxsr", "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe"
        };

        /// <summary>
        /// Win32_Processor of the first processor in /proc/cpuinfo. ProcessorId is, as on
        /// Windows, CPUID leaf 1 EDX (feature flags) then EAX (signature), 8 hex digits each.
        /// </summary>
        internal static PropertyDataCollection Processor()
        {
            Dictionary<string, string> cpu = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
            {
                if (line.Trim().Length == 0 && cpu.Count > 0)
                {
                    break;
                }
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    cpu[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }

            uint family = Number(cpu, "cpu family");
            uint model = Number(cpu, "model");
            uint stepping = Number(cpu, "stepping");
            uint eax = (stepping & 0xF) | ((model & 0xF) << 4) | ((model >> 4) << 16);
            if (family < 15)
            {
                eax |= family << 8;
            }
            else
            {
                eax |= (15u << 8) | ((family - 15) << 20);
            }

            uint edx = 0;
            string flags;
            if (cpu.TryGetValue("flags", out flags))
            {
                List<string> names = new List<string>(flags.Split(' '));
                for (int bit = 0; bit < EDX_FLAGS.Length; bit++)
                {
                    if (EDX_FLAGS[bit] != null && names.Contains(EDX_FLAGS[bit]))
                    {
                        edx |= 1u << bit;
                    }
                }
            }

            PropertyDataCollection properties = new PropertyDataCollection();
            properties.Add("ProcessorId", edx.ToString("X8") + eax.ToString("X8"));
            return properties;
        }

        /// <summary>
        /// Win32_LogicalDisk. Every drive letter names the one root file system here (as
        /// MONO_IOMAP drops drive letters). VolumeSerialNumber is 8 hex digits, taken from the
        /// machine id (from the boot id when the system has no machine id).
        /// </summary>
        internal static PropertyDataCollection LogicalDisk()
        {
            string[] idFiles = { "/etc/machine-id", "/var/lib/dbus/machine-id", "/proc/sys/kernel/random/boot_id" };
            string id = null;
            foreach (string file in idFiles)
            {
                if (File.Exists(file))
                {
                    id = File.ReadAllText(file).Replace("-", "").Trim();
                    if (id.Length >= 8)
                    {
                        break;
                    }
                }
            }
            if (id == null || id.Length < 8)
            {
                throw new ManagementException("Not found");
            }

            PropertyDataCollection properties = new PropertyDataCollection();
            properties.Add("VolumeSerialNumber", id.Substring(0, 8).ToUpperInvariant());
            return properties;
        }

        private static uint Number(Dictionary<string, string> cpu, string name)
        {
            string text;
            uint value = 0;
            if (cpu.TryGetValue(name, out text))
            {
                uint.TryParse(text, out value);
            }
            return value;
        }
    }
}
