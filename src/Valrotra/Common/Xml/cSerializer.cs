/*
 * Round-trips an object of type T through XML text with XmlSerializer. The StringWriter makes the
 * declaration say utf-16, and DeserializeObject throws InvalidOperationException on malformed or
 * mismatched XML.
 */
using System.IO;
using System.Xml.Serialization;

namespace Valrotra.Common.Xml {

    /// <summary>Turns objects into XML strings and back with the XmlSerializer.</summary>
    public static class cSerializer {

        public static string SerializeObject<T>(T obj) {
            XmlSerializer xs = new XmlSerializer(typeof(T));
            using (StringWriter sw = new StringWriter()) {
                xs.Serialize(sw, obj);
                return sw.ToString();
            }
        }

        public static T DeserializeObject<T>(string xml) {
            XmlSerializer xs = new XmlSerializer(typeof(T));
            using (StringReader sr = new StringReader(xml)) {
                return (T)xs.Deserialize(sr);
            }
        }
    }
}
