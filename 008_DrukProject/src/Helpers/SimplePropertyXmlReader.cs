using System;
using System.IO;
using System.Xml;
using FileLockerProject;

namespace DrukProject.Helpers
{
    /// <summary>
    /// Obsługuje odczyt prostej właściwości z pliku xml.
    /// "Prosta" właściwość, oznacza iż ta właściwość znajduje się bezpośrednio w jakimś określonym tagu.
    /// W szczególności takie właściwości wykorzystywane są w plikach DrukSettings.xml, gdzie wszystkie właściwości
    /// są "proste" do odczytania.
    /// </summary>
    public abstract class SimplePropertyXmlReader
    {
        /// <summary>
        /// Odczytuje wartość właściwości z podanego dokumentu xml'owego.
        /// </summary>
        /// <param name="document">Dokument z którego wartość właściwości zostanie odczytana.</param>
        /// <param name="propertySelectorFormat">
        /// Format określający pozycję właściwości w dokumencie. Należy zadbać aby SelectSingleNode zwrócił
        /// właściwy wynik. Przykład: "//Text[@Path='Application']/Property[@Name='RzeczoznawcaPo']"
        /// </param>
        public static string GetPropertyValue(XmlDocument document, string propertySelectorFormat)
        {
            // Pusta wartość w przypadku wystąpienia błędu.
            string propertyValue = String.Empty;

            // A null document or a blank selector yields an empty string rather than an exception,
            // so callers cannot tell a missing property from an empty one.
            if (document == null || String.IsNullOrWhiteSpace(propertySelectorFormat))
            {
                return propertyValue;
            }

            // Pobieramy rekord z propertyPath
            XmlNode node = document.SelectSingleNode(propertySelectorFormat);

            // SelectSingleNode returns only the first match; when the selector matches nothing the
            // empty string is kept.
            if (node != null)
            {
                // InnerText concatenates the text of all descendants, so a tag with child elements
                // returns their combined text.
                propertyValue = node.InnerText;
            }

            return propertyValue;
        }

        /// <summary>
        /// Odczytuje wartość właściwości z podanego pliku xml'owego.
        /// </summary>
        /// <param name="pathToXmlFile">Dokument z którego wartość właściwości zostanie odczytana.</param>
        /// <param name="propertySelectorFormat">
        /// Format określający pozycję właściwości w dokumencie. Należy zadbać aby SelectSingleNode zwrócił
        /// właściwy wynik. Przykład: "//Text[@Path='Application']/Property[@Name='RzeczoznawcaPo']"
        /// </param>
        public static string GetPropertyValue(string pathToXmlFile, string propertySelectorFormat)
        {
            // Pusta wartość w przypadku wystąpienia błędu.
            string propertyValue = String.Empty;

            // A missing file or blank selector returns an empty string without touching the disk
            // further.
            if (File.Exists(pathToXmlFile) == false || String.IsNullOrWhiteSpace(propertySelectorFormat))
            {
                return propertyValue;
            }

            // Ładujemy dokument.
            XmlDocument document = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            document.XmlResolver = null;

            // A stream from the FileLocker instance is preferred so a file it holds open can still
            // be read; otherwise the file is opened by path.
            FileStream stream = FileLocker.Instancja.GetFileStream(pathToXmlFile);

            if (stream != null)
            {
                document.Load(stream);
            }
            else
            {
                // Load errors such as malformed XML are not caught here and propagate to the
                // caller.
                document.Load(pathToXmlFile);
            }

            propertyValue = GetPropertyValue(document, propertySelectorFormat);

            return propertyValue;
        }
    }
}
