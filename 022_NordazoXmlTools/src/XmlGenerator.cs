using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Nordazo.XmlTools
{
    public static class XmlGenerator
    {
        /// <summary>
        /// Serializes the object to XML text in UTF-8 (without a BOM) with the writer settings
        /// given; standalone, when set, goes into the XML declaration.
        /// </summary>
        public static string GenerateXmlWithUtf8(object source, XmlWriterSettings settings, bool? standalone, XmlSerializerNamespaces namespaces)
        {
            XmlWriterSettings utf8Settings = (settings ?? new XmlWriterSettings()).Clone();
            utf8Settings.Encoding = new UTF8Encoding(false);
            using (var stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, utf8Settings))
                {
                    if (standalone.HasValue && !utf8Settings.OmitXmlDeclaration)
                    {
                        writer.WriteStartDocument(standalone.Value);
                    }
                    new XmlSerializer(source.GetType()).Serialize(writer, source, namespaces);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Whether the text is a well-formed XML document.
        /// </summary>
        public static bool CheckIfStringIsXml(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            try
            {
                new XmlDocument().LoadXml(text);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }
    }
}
