// Stand-in for the Windows WMI service: the System.Management members that SupportTool's modules
// call. Instances come from the XML file named by the environment variable SUPPORTTOOL_WMI_FILE:
//   <wmi><instance class="Win32_ComputerSystem">
//     <property name="TotalPhysicalMemory" type="uint64">8589934592</property>
//     <property name="IPAddress" type="string[]"><item>10.0.0.5</item></property>
//   </instance></wmi>
// Types: string, boolean, uint16, uint32, uint64, datetime (a DMTF string) and string[].
// A property element with no value reads as null.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class PropertyData
    {
        public string Name { get; internal set; }
        public object Value { get; internal set; }
    }

    public class PropertyDataCollection : Collection<PropertyData> { }

    public class ManagementBaseObject
    {
        public PropertyDataCollection Properties { get; } = new PropertyDataCollection();

        /// <summary>A property the class does not have throws, as WMI does.</summary>
        public object this[string propertyName]
        {
            get
            {
                PropertyData pd = Properties.FirstOrDefault(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase));
                if (pd == null) throw new ManagementException("Not found");
                return pd.Value;
            }
        }
    }

    public class ManagementObject : ManagementBaseObject { }

    public class ManagementObjectCollection : Collection<ManagementBaseObject> { }

    public class ManagementObjectSearcher
    {
        public const string DataFileVariable = "SUPPORTTOOL_WMI_FILE";
        private static readonly Regex QueryPattern = new Regex(@"^\s*select\s+\*\s+from\s+(\w+)(?:\s+where\s+(\w+)\s*=\s*'([^']*)')?\s*$", RegexOptions.IgnoreCase);
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        /// <summary>
        /// Unlike System.Management, whose searcher sends the query to the WMI service, this stub
        /// reads every instance from the XML file on each call. It accepts only select * from one
        /// class, with at most one property = 'value' condition. Column lists and other operators,
        /// which real WQL allows, end here in ManagementException("Invalid query").
        /// </summary>
        public ManagementObjectCollection Get()
        {
            Match m = QueryPattern.Match(query);
            if (!m.Success) throw new ManagementException("Invalid query");
            string path = Environment.GetEnvironmentVariable(DataFileVariable);
            if (string.IsNullOrEmpty(path)) throw new ManagementException("Invalid namespace: " + DataFileVariable + " is not set");

            ManagementObjectCollection result = new ManagementObjectCollection();
            foreach (XElement instance in XDocument.Load(path).Root.Elements("instance"))
            {
                if (!string.Equals((string)instance.Attribute("class"), m.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                    continue;
                ManagementObject mo = new ManagementObject();
                foreach (XElement p in instance.Elements("property"))
                    mo.Properties.Add(new PropertyData { Name = (string)p.Attribute("name"), Value = Convert(p) });
                if (m.Groups[2].Success && !Matches(mo, m.Groups[2].Value, m.Groups[3].Value))
                    continue;
                result.Add(mo);
            }
            return result;
        }

        private static bool Matches(ManagementObject mo, string property, string value)
        {
            object actual = mo[property];
            return actual != null && string.Equals(actual.ToString(), value, StringComparison.OrdinalIgnoreCase);
        }

        private static object Convert(XElement p)
        {
            string type = ((string)p.Attribute("type") ?? "string").ToLowerInvariant();
            if (type == "string[]")
                return p.HasElements ? p.Elements("item").Select(i => i.Value).ToArray() : null;
            if (p.IsEmpty) return null;
            string text = p.Value;
            switch (type)
            {
                case "boolean": return bool.Parse(text);
                case "uint16": return ushort.Parse(text, CultureInfo.InvariantCulture);
                case "uint32": return uint.Parse(text, CultureInfo.InvariantCulture);
                case "uint64": return ulong.Parse(text, CultureInfo.InvariantCulture);
                default: return text;
            }
        }
    }

    public static class ManagementDateTimeConverter
    {
        /// <summary>Converts a DMTF date (yyyyMMddHHmmss.ffffff+UUU, UUU the offset from UTC in
        /// minutes) to local time.</summary>
        public static DateTime ToDateTime(string dmtfDate)
        {
            if (dmtfDate == null || dmtfDate.Length != 25 || (dmtfDate[21] != '+' && dmtfDate[21] != '-'))
                throw new ArgumentOutOfRangeException("dmtfDate");
            DateTime time = DateTime.ParseExact(dmtfDate.Substring(0, 21), "yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture);
            int offset = int.Parse(dmtfDate.Substring(21), CultureInfo.InvariantCulture);
            return new DateTimeOffset(time, TimeSpan.FromMinutes(offset)).LocalDateTime;
        }
    }
}

namespace System.Management.Instrumentation
{
    /// <summary>Marks a class as WMI instrumented; nothing here reads it.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InstrumentedAttribute : Attribute { }
}
