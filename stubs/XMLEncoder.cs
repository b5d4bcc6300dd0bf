// Stand-in for the maker's managed XML encoder (XmlManagedMsg.XMLEncoder), which cannot be had here.
// It hands the work to System.Xml.Serialization.XmlSerializer.
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace XmlManagedMsg
{
    /// <summary>
    /// Encodes a message object as XML text, with no XML declaration and no xsi/xsd namespaces.
    /// </summary>
    public class XMLEncoder
    {
        private bool indent = true;

        /// <summary>
        /// Makes this encoder write its XML on one line.
        /// </summary>
        public void SetNoIndent()
        {
            indent = false;
        }

        /// <summary>
        /// Returns the object, serialized on its own type, as XML text.
        /// </summary>
        public string encodeObject(object obj)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            using (StringWriter text = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true, Indent = indent }))
                {
                    new XmlSerializer(obj.GetType()).Serialize(writer, obj, namespaces);
                }
                return text.ToString();
            }
        }

        /// <summary>
        /// Encodes the object with a new, indented encoder.
        /// </summary>
        public static string encode(object obj)
        {
            return new XMLEncoder().encodeObject(obj);
        }
    }
}
