/*
 * Turns an XML file into an object of a caller-chosen class using XmlSerializer, as the
 * IDeklaracjeFromXmlObjectCreator implementation.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace PelraVia.General.Tools
{
    public class DeklaracjeObjectCreator : DostawcaDrukowProject.Calculations.Interfaces.IDeklaracjeFromXmlObjectCreator
    {
        public T CreateFromXmlFile<T>(string xmlFilePath) where T : class
        {
            T result = null;
            // A missing path yields null rather than an exception, so callers must check the
            // result.
            if (File.Exists(xmlFilePath))
            {
                using (FileStream fileStreamHelper = File.OpenRead(xmlFilePath))
                {
                    XmlSerializer serializerXml = new XmlSerializer(typeof(T));
                    // Whitespace nodes are kept and passed to the serializer rather than skipped.
                    using (XmlReader xmlReader = XmlReader.Create(fileStreamHelper, new XmlReaderSettings { IgnoreWhitespace = false }))
                    {
                        result = (T)serializerXml.Deserialize(xmlReader);
                    }
                }
            }
            return result;
        }
    }
}
