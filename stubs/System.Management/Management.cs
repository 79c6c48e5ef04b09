// Stands in for the framework's System.Management (WMI), whose Mono build throws
// NotImplementedException: answers Win32_Processor.ProcessorId and
// Win32_OperatingSystem.InstallDate from this machine.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace System.Management
{
    /// <summary>
    /// Runs a query of the form "SELECT Property FROM Class" against this machine.
    /// </summary>
    public class ManagementObjectSearcher
    {
        /// <summary>
        /// CPUID leaf 1 EDX bits by position, named as /proc/cpuinfo names them (null: reserved).
        /// </summary>
        private static readonly string[] EdxFlags = { "fpu", "vme", "de", "pse", "tsc", "msr", "pae",
            "mce", "cx8", "apic", null, "sep", "mtrr", "pge", "mca", "cmov", "pat", "pse36", "pn",
            "clflush", null, "dts", "acpi", "mmx", "fxsr", "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe" };

        private readonly string m_query;

        public ManagementObjectSearcher(string queryString)
        {
            m_query = queryString;
        }

        /// <summary>
        /// One object for Win32_Processor or Win32_OperatingSystem; other classes give none.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            string wmiClass = m_query.Substring(m_query.LastIndexOf(" FROM ", StringComparison.OrdinalIgnoreCase) + 6).Trim();
            ManagementObjectCollection result = new ManagementObjectCollection();
            if (wmiClass.Equals("Win32_Processor", StringComparison.OrdinalIgnoreCase))
            {
                result.Add(new ManagementObject("ProcessorId", ProcessorId()));
            }
            else if (wmiClass.Equals("Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
            {
                result.Add(new ManagementObject("InstallDate", InstallDate()));
            }
            return result;
        }

        /// <summary>
        /// As Windows forms it: CPUID leaf 1 EDX (feature bits) then EAX (signature), 16 hex digits,
        /// rebuilt from the first processor in /proc/cpuinfo.
        /// </summary>
        private static string ProcessorId()
        {
            var cpu = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
            {
                if (line.Length == 0)
                {
                    break;
                }
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    cpu[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }
            // Family above 15 lives in the extended family field, model above 15 in the extended
            // model field.
            int family = int.Parse(cpu["cpu family"]);
            int model = int.Parse(cpu["model"]);
            uint eax = (uint)(int.Parse(cpu["stepping"]) | (model & 0xF) << 4 | Math.Min(family, 15) << 8
                | (model >> 4) << 16 | Math.Max(family - 15, 0) << 20);
            uint edx = 0;
            foreach (string flag in cpu["flags"].Split(' '))
            {
                int bit = Array.IndexOf(EdxFlags, flag);
                if (bit >= 0)
                {
                    edx |= 1u << bit;
                }
            }
            return edx.ToString("X8") + eax.ToString("X8");
        }

        /// <summary>
        /// WMI datetime (yyyyMMddHHmmss.ffffff+MMM, local time and its offset in minutes) of when
        /// this system was set up: the time its machine id was written.
        /// </summary>
        private static string InstallDate()
        {
            string file = new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" }.FirstOrDefault(File.Exists) ?? "/etc/fstab";
            DateTime local = File.GetLastWriteTime(file);
            int offset = (int)TimeZoneInfo.Local.GetUtcOffset(local).TotalMinutes;
            return local.ToString("yyyyMMddHHmmss'.000000'", CultureInfo.InvariantCulture)
                + (offset < 0 ? "-" : "+") + Math.Abs(offset).ToString("000");
        }
    }

    /// <summary>
    /// The objects a query found.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> m_objects = new List<ManagementObject>();

        internal void Add(ManagementObject obj)
        {
            m_objects.Add(obj);
        }

        public IEnumerator GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }
    }

    /// <summary>
    /// One WMI object with the properties the query selected.
    /// </summary>
    public class ManagementObject
    {
        internal ManagementObject(string name, object value)
        {
            Properties = new PropertyDataCollection();
            Properties.Add(name, value);
        }

        public PropertyDataCollection Properties { get; private set; }
    }

    /// <summary>
    /// Properties by name, matched case-insensitively as WMI does.
    /// </summary>
    public class PropertyDataCollection
    {
        private readonly Dictionary<string, PropertyData> m_properties
            = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

        internal void Add(string name, object value)
        {
            m_properties[name] = new PropertyData(value);
        }

        public PropertyData this[string propertyName]
        {
            get { return m_properties[propertyName]; }
        }
    }

    /// <summary>
    /// A property's value.
    /// </summary>
    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
