namespace PelraVia.FinancialStatement.XmlStructure
{
    /// <summary>
    /// Names of the statement file's elements and attributes that the parser reads. The parser
    /// joins Prefix and a name with ':' and uses no namespace manager, so Prefix is the XPath axis
    /// that finds the element below the root (or anywhere, for EmptyColumn).
    /// </summary>
    public static class FinancialStatementXmlFileStructureNames
    {
        public static class Root
        {
            public const string Prefix = "descendant:";
        }

        public static class Naglowek
        {
            public const string Name = "KodSprawozdania";
            public const string VersionSchemaAttribute = "wersjaSchemy";
        }

        public static class StatementRow
        {
            public const string Name = "WariantSprawozdania";
            public const string SystemCodeOfStatementAttribute = "kodSystemowy";
        }

        public static class EmptyColumn
        {
            public const string Name = "KwotaB1";
        }
    }
}
