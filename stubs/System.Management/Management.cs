// Stand-in for WMI (System.Management), a Windows host service that Mono does not implement.
// It answers the classes the program asks for from this machine's own identifiers:
// /etc/machine-id and, where readable, the DMI serial numbers under /sys/class/dmi/id.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ObjectQuery
    {
        public ObjectQuery(string query)
        {
            QueryString = query;
        }

        public string QueryString { get; set; }
    }

    public class ManagementObjectSearcher
    {
        // WMI class -> (property, file that holds this machine's value)
        private static readonly Dictionary<string, string[]> sources = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "Win32_Processor", new[] { "ProcessorId", "/etc/machine-id" } },
            { "Win32_BIOS", new[] { "SerialNumber", "/sys/class/dmi/id/product_serial" } },
            { "Win32_BaseBoard", new[] { "SerialNumber", "/sys/class/dmi/id/board_serial" } },
        };

        public ManagementObjectSearcher(string queryString)
        {
            Query = new ObjectQuery(queryString);
        }

        public ObjectQuery Query { get; set; }

        /// <summary>
        /// One object for "select * from CLASS" with the class's property read from its file;
        /// none for a class it does not know.
        /// </summary>
        public ManagementObject[] Get()
        {
            string[] source;
            if (!sources.TryGetValue(Query.QueryString.Split(' ').Last(), out source))
            {
                return new ManagementObject[0];
            }
            string value = "";
            try
            {
                value = File.ReadAllText(source[1]).Trim();
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            return new[] { new ManagementObject(source[0], value) };
        }
    }

    public class ManagementObject
    {
        private readonly string name;
        private readonly string value;

        internal ManagementObject(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public object GetPropertyValue(string propertyName)
        {
            return propertyName == name ? value : null;
        }
    }
}
