/*
 * Loads an XML file and reads a declaration's header into a Deklaracja. LoadXml must run first,
 * since the other methods read the document it stores. GetJpkInfo builds XPath expressions around
 * the root element's local name, then fills a Naglowek from the node it finds and from an optional
 * variant node.
 */
using System;
using System.Xml;

using PelraVia.General.XmlStructure;
using ResourceAccess;

namespace PelraVia.Jpk.Tools.XmlParser
{
    public class JpkXmlParser
    {
        private XmlDocument m_xmlDocument;

        public void LoadXml(string xmlFilePath)
        {
            m_xmlDocument = new XmlDocument();
            // With no resolver set, external resources that the file refers to, such as DTDs, are
            // not fetched.
            m_xmlDocument.XmlResolver = null;
            m_xmlDocument.Load(xmlFilePath);
        }

        public Deklaracja GetJpkInfo()
        {
            Deklaracja deklaracja = null;

            XmlNode xmlNode = GetRootNode();
            string xpath = String.Format(ResourceBootstrap.DecryptString(0),
                String.Concat(ResourceBootstrap.DecryptString(28), xmlNode.LocalName, ResourceBootstrap.DecryptString(64)),
                ResourceBootstrap.DecryptString(72),
                ResourceBootstrap.DecryptString(128));

            XmlNode node = SelectNode(xpath);
            if (node != null)
            {
                deklaracja = new Deklaracja();
                deklaracja.Naglowek = new Naglowek();

                deklaracja.Naglowek.KodFormularza = node.InnerText;
                // A missing attribute makes the indexer return null, so reading Value throws.
                deklaracja.Naglowek.KodSystemowy = node.Attributes[ResourceBootstrap.DecryptString(194)].Value;
                deklaracja.Naglowek.WersjaSchemy = node.Attributes[ResourceBootstrap.DecryptString(222)].Value;

                xpath = String.Format(ResourceBootstrap.DecryptString(0),
                    String.Concat(ResourceBootstrap.DecryptString(28), xmlNode.LocalName, ResourceBootstrap.DecryptString(64)),
                    ResourceBootstrap.DecryptString(72),
                    ResourceBootstrap.DecryptString(250));

                XmlNode variantNode = SelectNode(xpath);
                if (variantNode != null)
                    deklaracja.Naglowek.WariantFormularza = variantNode.InnerText;
            }

            // Null when the form code node is absent.
            return deklaracja;
        }

        private XmlNode GetRootNode()
        {
            // Skips only a leading XML declaration, so the node after it is taken as the root.
            XmlNode xmlNode = m_xmlDocument.FirstChild;
            if (xmlNode != null && xmlNode.NodeType == XmlNodeType.XmlDeclaration)
                xmlNode = xmlNode.NextSibling;
            return xmlNode;
        }

        private XmlNode SelectNode(string xpath)
        {
            return m_xmlDocument.SelectSingleNode(xpath);
        }
    }
}
