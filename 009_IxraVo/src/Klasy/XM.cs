/*
 * Builds and hashes XML for signing, and none of the methods keep state between calls.
 * _AppendChild creates one element, with an optional prefix and namespace, up to three attributes
 * and optional text, and attaches it to a given parent. SignDataTime gives the current UTC time as
 * a timestamp string. Canonicalization and Can copy one element into a new document, canonicalize
 * it with C14N and return its SHA-256 digest; Can first passes the copy through RemoveNS. Can14
 * replaces a document's content with its canonical form, and StrukturaXmlWalidacja carries the
 * status, type and message of a signature check.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace IxraVo.Klasy
{
    public class XM
    {
        #region Klasa

        #region Obsługa XML

        /// <summary>
        /// Metoda do dodawania elementów w XML
        /// </summary>
        public XmlNode _AppendChild(XmlDocument XmlDoc, XmlNode Parent, string Prefix, string ChildName, string URI, string atName_1, string atValue_1, string atName_2, string atValue_2, string atName_3, string atValue_3, string In)
        {
            XmlElement Child;
            XmlAttribute daneAtt, atrybuty, atrybutyDane;

            // With no prefix the element gets no namespace, so URI is ignored whenever Prefix is
            // null or empty.
            if (string.IsNullOrEmpty(Prefix))
            {
                Child = XmlDoc.CreateElement(ChildName);
            }
            else
            {
                Child = XmlDoc.CreateElement(Prefix, ChildName, URI);
            }


            // An attribute is added only when its name is non-empty, so unused name and value
            // pairs can be passed as null; the attributes are appended in the order 1, 2, 3.
            if (!string.IsNullOrEmpty(atName_1))
            {
                daneAtt = XmlDoc.CreateAttribute(atName_1);
                daneAtt.Value = atValue_1;
                Child.Attributes.Append(daneAtt);
            }
            if (!string.IsNullOrEmpty(atName_2))
            {
                atrybuty = XmlDoc.CreateAttribute(atName_2);
                atrybuty.Value = atValue_2;
                Child.Attributes.Append(atrybuty);
            }
            if (!string.IsNullOrEmpty(atName_3))
            {
                atrybutyDane = XmlDoc.CreateAttribute(atName_3);
                atrybutyDane.Value = atValue_3;
                Child.Attributes.Append(atrybutyDane);
            }
            // Null or empty text leaves the element without any child text node.
            if (!string.IsNullOrEmpty(In))
            {
                Child.InnerText = In;
            }
            // The appended node is returned so the caller can add nested children to it.
            return Parent.AppendChild(Child);
        }
        #endregion // Obsługa XML

        #region metody

        /// <summary>
        /// Metoda do zwracania znacznika czasu
        /// </summary>
        public string SignDataTime()
        {
            // The local clock is converted to UTC, which is why the string ends in Z.
            DateTime now = DateTime.Now;
            DateTime utc = now.ToUniversalTime();

            // Each part is zero-padded and fractional seconds are dropped, giving the form
            // yyyy-MM-ddTHH:mm:ssZ; for example, month 3, day 7, hour 9 and minute 5 come out as
            // 03, 07, 09 and 05.
            return utc.Year.ToString("0000")
                + "-"
                + utc.Month.ToString("00")
                + "-"
                + utc.Day.ToString("00")
                + "T"
                + utc.Hour.ToString("00")
                + ":"
                + utc.Minute.ToString("00")
                + ":"
                + utc.Second.ToString("00")
                + "Z";
        }

        /// <summary>
        /// Metoda do wykonania kanonikalizacji
        /// </summary>
        public byte[] Canonicalization(XmlDocument xmlDocument, string Reference, int IdElement)
        {
            XmlDocument docCanonilized = new XmlDocument();
            docCanonilized.PreserveWhitespace = true;
            // Picks the element at the zero-based position IdElement among all elements named
            // Reference in document order; that element must exist for the import below.
            XmlElement element = (XmlElement)xmlDocument.GetElementsByTagName
                (Reference).Item(IdElement);
            XmlElement canonicalizedElement = (XmlElement)
                docCanonilized.ImportNode(element, true);
            // Only the copied subtree sits in the new document, so the digest covers that element
            // alone rather than the whole input.
            docCanonilized.AppendChild(canonicalizedElement);
            XmlDsigC14NTransform tr = new XmlDsigC14NTransform();
            tr.LoadInput(docCanonilized);
            // Returns the 32-byte SHA-256 digest of the inclusive C14N form, without comments.
            return tr.GetDigestedOutput(new SHA256CryptoServiceProvider());
        }

        /// <summary>
        /// Metoda do wykonania kanonikalizacji
        /// </summary>
        public byte[] Can(XmlDocument xmlDocument, string Reference, int IdElement)
        {
            XmlDocument docCanonilized = new XmlDocument();
            docCanonilized.PreserveWhitespace = true;
            XmlElement element = (XmlElement)xmlDocument.GetElementsByTagName(Reference).Item(IdElement);
            XmlElement canonicalizedElement = (XmlElement)docCanonilized.ImportNode(element, true);
            docCanonilized.AppendChild(canonicalizedElement);
            // This is the only step that differs from Canonicalization: an empty xmlns attribute
            // is added on the copied root, so the two methods can give different digests for the
            // same element.
            docCanonilized = RemoveNS(docCanonilized);
            XmlDsigC14NTransform tr = new XmlDsigC14NTransform();
            tr.LoadInput(docCanonilized);
            return (byte[])tr.GetDigestedOutput(new SHA256CryptoServiceProvider());

        }

        /// <summary>
        /// Metoda do transformacji argumentu Reference
        /// </summary>
        public XmlDocument Can14(XmlDocument xmlDocument)
        {
            XmlDsigC14NTransform _xmlDsigC14NTransform;
            // Whitespace preservation is switched on before the Load below, so the whitespace in
            // the canonical text is kept when it is read back.
            xmlDocument.PreserveWhitespace = true;
            _xmlDsigC14NTransform = new XmlDsigC14NTransform();
            _xmlDsigC14NTransform.LoadInput(xmlDocument);
            // Loads the canonical output back into the same instance, so the caller's document is
            // changed in place and is also returned.
            xmlDocument.Load(((MemoryStream)_xmlDsigC14NTransform.GetOutput()));
            xmlDocument.PreserveWhitespace = true;
            return xmlDocument;

        }

        /// <summary>
        /// Metoda do usuawania przestrzeni nazw w XML
        /// </summary>
        public XmlDocument RemoveNS(XmlDocument xmlDocument)
        {
            // Only appends an empty xmlns attribute to the root element of the passed document;
            // prefixed namespace declarations are left untouched.
            XmlAttribute namespaceAttribute = xmlDocument.CreateAttribute("xmlns");
            namespaceAttribute.Value = "";
            xmlDocument.DocumentElement.Attributes.Append(namespaceAttribute);
            // Zwracamy dokument xml
            return xmlDocument;
        }
        #endregion // metody
        #endregion
    }
    #region StrukturaXmlWalidacja
    /// <summary>
    /// Struktura do przechowywania błędów przy weryfikacji podpisu
    /// </summary>
    public struct StrukturaXmlWalidacja
    {
        /// <summary>
        /// Status dokumentu
        /// </summary>
        private bool _status;

        /// <summary>
        /// Typ komunikatu
        /// </summary>
        private int _type;

        /// <summary>
        /// Komunikat
        /// </summary>
        private string _message;

        #region Właściwości

        /// <summary>
        /// Właściwość dostępu do statusu XML
        /// </summary>
        public bool Status
        {
            // A default value of this struct reads false here, 0 for Type and null for Message.
            get { return this._status; }
            set { this._status = value; }
        }

        /// <summary>
        /// Właściwość dostępu do typu XML
        /// </summary>
        public int Type
        {
            get { return this._type; }
            set { this._type = value; }
        }

        /// <summary>
        /// Właściwość dostępu do komunikatu
        /// </summary>
        public string Message
        {
            get { return this._message; }
            set { this._message = value; }
        }
        #endregion // Właściwości
    }
    #endregion  // StrukturaXmlWalidacja
}
