/*
 * Validates XML text against an XSD file and copies XML files as UTF-8 without a byte order mark.
 * Validation returns a StrukturaXmlWalidacja whose Type, Status and Message summarize the outcome.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace IxraVo.Klasy
{
    public abstract class Xml
    {
        /// <summary>
        /// Metoda służy do walidacji podanego dokumentu xml-owego względem schemy xsd
        /// </summary>
        /// <param name="xmlFileContent">zawartość pliku xml do walidacji</param>
        /// <param name="xsdFilePath">ścieżka do pliku xsd</param>
        /// <param name="defaultNamespace">domyślne przestrzenie nazw w XML</param>
        public static StrukturaXmlWalidacja ValidXML(string xmlFileContent, string xsdFilePath, string defaultNamespace)
        {
            StrukturaXmlWalidacja wynik = new StrukturaXmlWalidacja();
            // Type 0 with Status true and an empty Message means no validation event was reported.
            wynik.Type = 0;
            wynik.Status = true;
            wynik.Message = string.Empty;
            // DTDs are parsed, but with XmlResolver null no external entity or file is fetched;
            // whitespace-only nodes are dropped.
            XmlReaderSettings ustawienia = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null, IgnoreWhitespace = true };
            XDocument xml = XDocument.Load(XmlReader.Create(new StringReader(xmlFileContent), ustawienia));
            XmlSchemaSet schema = new XmlSchemaSet();
            // When no namespace is passed, the schema is registered under the root element's
            // default namespace.
            if (string.IsNullOrWhiteSpace(defaultNamespace))
            {
                defaultNamespace = xml.Root.GetDefaultNamespace().NamespaceName;
            }
            schema.Add(defaultNamespace, xsdFilePath);
            // Every event overwrites Type and Message, so after several errors only the last one
            // is returned; Type 1 marks an error and 2 a warning.
            xml.Validate(schema, (s, e) =>
            {
                if (e.Severity == XmlSeverityType.Error)
                {
                    wynik.Type = 1;
                }
                else if (e.Severity == XmlSeverityType.Warning)
                {
                    wynik.Type = 2;
                }
                else
                {
                    wynik.Type = 3;
                }
                wynik.Status = false;
                wynik.Message = e.Message;
            });
            return wynik;
        }

        /// <summary>
        /// Metoda służy do kopiowania pliku XML bez BOM
        /// </summary>
        public static void CopyFileWithoutBom(string pathFrom, string pathTo)
        {
            using (XmlTextReader oXmlTextReader = new XmlTextReader(pathFrom) { XmlResolver = null })
            using (XmlTextWriter oXmlTextWriter = new XmlTextWriter(pathTo, new UTF8Encoding(false)))
            {
                // The writer's UTF8Encoding(false) omits the BOM, and passing true also copies
                // default attributes from the reader.
                oXmlTextWriter.WriteNode(oXmlTextReader, true);
            }
        }
    }
}
