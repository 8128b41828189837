// Stand-in for System.Management (WMI), a Windows host service that Mono does not implement: the two WMI
// classes NetTestHelper reads, answered from this machine's /proc. Win32_Processor gives CurrentClockSpeed
// (MHz, the first "cpu MHz" of /proc/cpuinfo, 0 where the processor reports none) and
// Win32_PhysicalMemory gives Capacity (bytes, MemTotal of /proc/meminfo).
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public class PropertyDataCollection
    {
        private readonly Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>();

        internal PropertyDataCollection(string name, object value)
        {
            properties[name] = new PropertyData { Value = value };
        }

        public PropertyData this[string propertyName]
        {
            get { return properties[propertyName]; }
        }
    }

    public class ManagementObject
    {
        internal ManagementObject(string name, object value)
        {
            Properties = new PropertyDataCollection(name, value);
        }

        public PropertyDataCollection Properties { get; private set; }

        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
        }
    }

    public class ManagementClass
    {
        private readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public List<ManagementObject> GetInstances()
        {
            var instances = new List<ManagementObject>();
            if (path == "Win32_Processor")
            {
                Match mhz = Regex.Match(File.ReadAllText("/proc/cpuinfo"), @"cpu MHz\s*:\s*(\d+)");
                instances.Add(new ManagementObject("CurrentClockSpeed", mhz.Success ? uint.Parse(mhz.Groups[1].Value) : 0u));
            }
            else if (path == "Win32_PhysicalMemory")
            {
                Match kb = Regex.Match(File.ReadAllText("/proc/meminfo"), @"MemTotal:\s*(\d+) kB");
                instances.Add(new ManagementObject("Capacity", ulong.Parse(kb.Groups[1].Value) * 1024));
            }
            return instances;
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string className;

        /// <summary>Takes a "SELECT * FROM class" query.</summary>
        public ManagementObjectSearcher(string queryString)
        {
            className = queryString.Substring(queryString.LastIndexOf(' ') + 1);
        }

        public List<ManagementObject> Get()
        {
            return new ManagementClass(className).GetInstances();
        }
    }
}
