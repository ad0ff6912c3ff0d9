/*
 * Reads a local financial-statement XML file and extracts its header data into a Sprawozdanie: the
 * form code, system code, schema version, form variant and column count. LoadXml must run first,
 * because it fills the xmlDocument field that every other method queries. GetStatementInfo then
 * finds the root element, builds absolute XPath expressions from its local name and the configured
 * prefix, and reads nodes through GetNode.
 */
namespace PelraVia.FinancialStatement.Tools.XmlParser
{
    using PelraVia.FinancialStatement.XmlStructure;
    using PelraVia.General.XmlStructure;
    using System.Xml;

    public class FinancialStatementXmlParser
    {
        private XmlDocument xmlDocument;

        public void LoadXml(string xmlFilePath)
        {
            this.xmlDocument = new XmlDocument();

            // Clearing the resolver before Load keeps the parser from fetching external resources
            // such as DTDs referenced by the file.
            this.xmlDocument.XmlResolver = null;

            this.xmlDocument.Load(xmlFilePath);
        }

        public Sprawozdanie GetStatementInfo()
        {
            Sprawozdanie statement = null;

            XmlNode documentElement = this.GetDocumentElement();

            // For example, a root named R, prefix p and header name N give "/R/p:N".
            string naglowekNodeName = string.Format("{0}{1}:{2}", "/" + documentElement.LocalName + "/", FinancialStatementXmlFileStructureNames.Root.Prefix, FinancialStatementXmlFileStructureNames.Naglowek.Name);

            XmlNode naglowekNode = this.GetNode(naglowekNodeName);

            // Each loop here ends in break, so it runs at most once and acts as an if; with no
            // header node the method returns null.
            while (naglowekNode != null)
            {
                statement = new Sprawozdanie() { Naglowek = new Naglowek() };

                statement.Naglowek.KodFormularza = naglowekNode.InnerText;

                // Both attributes must exist on the header node, because the indexer result is
                // dereferenced directly.
                statement.Naglowek.KodSystemowy = naglowekNode.Attributes[FinancialStatementXmlFileStructureNames.StatementRow.SystemCodeOfStatementAttribute].Value;

                statement.Naglowek.WersjaSchemy = naglowekNode.Attributes[FinancialStatementXmlFileStructureNames.Naglowek.VersionSchemaAttribute].Value;

                string statementRowNodeName = string.Format("{0}{1}:{2}", "/" + documentElement.LocalName + "/", FinancialStatementXmlFileStructureNames.Root.Prefix, FinancialStatementXmlFileStructureNames.StatementRow.Name);

                XmlNode statementRowNode = this.GetNode(statementRowNodeName);

                while (statementRowNode != null)
                {
                    statement.Naglowek.WariantFormularza = statementRowNode.InnerText;

                    break;
                }

                statement.LiczbaKolumn = this.GetNumberOfColumn();

                break;
            }

            return statement;
        }

        /// <summary>
        /// Returns 3 when an empty-column node is found, otherwise the default 2.
        /// </summary>
        private int GetNumberOfColumn()
        {
            int numberOfcolumn = 2;

            string emptyNodeName = string.Format("{0}:{1}", FinancialStatementXmlFileStructureNames.Root.Prefix, FinancialStatementXmlFileStructureNames.EmptyColumn.Name);

            XmlNode emptyNode = this.GetNode(emptyNodeName);

            while (emptyNode != null)
            {
                return 3;
            }

            return numberOfcolumn;
        }

        /// <summary>
        /// Skips leading XML declarations and returns the next node, or null if there is none; for
        /// "&lt;?xml ...?&gt;&lt;R&gt;" it returns R.
        /// </summary>
        private XmlNode GetDocumentElement()
        {
            XmlNode documentElement = this.xmlDocument.FirstChild;

            while (documentElement != null)
            {
                if (documentElement.NodeType == XmlNodeType.XmlDeclaration)
                {
                    { documentElement = documentElement.NextSibling; }
                }
                else
                { break; }
            }

            return documentElement;
        }

        private XmlNode GetNode(string nodeName)
        {
            return this.xmlDocument.SelectSingleNode(nodeName);
        }
    }
}
