/*
 * Reads an XML file, deep-copies its root element under the root that the _AppendChild call gives
 * a fresh document, then copies that whole subtree onto the end of the caller's document root.
 */
using System;
using System.Xml;

namespace IxraVo.Klasy
{
    public class CS_Document
    {
        public string xmlns;
        public string IdObject;

        public CS_Document(ref XmlDocument xmlDocument, XmlNode Parent, string FileNameIn)
        {
            var cs = new XM();
            XmlTextReader nodeReader = null;

            xmlns = "http://www.w3.org/2000/09/xmldsig#";
            IdObject = "Object";

            try
            {
                nodeReader = new XmlTextReader(FileNameIn);
                // With XmlResolver set to null, the reader does not fetch external DTDs or
                // entities that the file refers to.
                nodeReader.XmlResolver = null;
                XmlDocument subDoc = new XmlDocument();
                subDoc.Load(nodeReader);

                XmlDocument newDoc = new XmlDocument();

                cs._AppendChild(newDoc, newDoc, "ds", "Object", xmlns, "Id", IdObject, "Encoding", "http://uri.etsi.org/01903/v1.3.2#", "", "", "");

                // A node can only be appended inside the document that owns it, so the file's root
                // is imported here and the wrapper is imported again into xmlDocument.
                XmlNode elToImport = newDoc.ImportNode(subDoc.DocumentElement, true);

                XmlNode newElem = newDoc.DocumentElement.AppendChild(elToImport);

                XmlNode newElem2 = xmlDocument.ImportNode(newDoc.DocumentElement, true);

                xmlDocument.DocumentElement.AppendChild(newElem2);
            }
            finally
            {
                // The reader is closed whether loading succeeded or threw, and any exception still
                // reaches the caller.
                if (nodeReader != null)
                    nodeReader.Close();
            }
        }
    }
}
