using WzoryDrukowUstawienia;

namespace IxraVo.Klasy
{
    /// <summary>
    /// The files GeneratePrefix names: a document's declaration XML and the two help pages of the authorising data.
    /// </summary>
    public enum DeclarationServicePrefix
    {
        ExtensionXml,
        Info,
        Table
    }

    public enum FileExtension
    {
        Html,
        Xml
    }

    /// <summary>
    /// Names of the signing window's files (not in the parts, written from OknoPodpis): the declaration XML of a document
    /// (prefix, Uid, .xml) and the authorising-data help pages, information and table.
    /// </summary>
    public static class PrefiksyXML
    {
        public static string GeneratePrefix(string uid, DeclarationServicePrefix prefix, FileExtension extension = FileExtension.Html)
        {
            string rozszerzenie = extension == FileExtension.Html ? ".html" : Ustawienia.XmlExtension;
            switch (prefix)
            {
                case DeclarationServicePrefix.ExtensionXml:
                    return string.Concat(Ustawienia.PrefiksXml, uid, Ustawienia.XmlExtension);
                case DeclarationServicePrefix.Info:
                    return "DaneAutoryzujace" + rozszerzenie;
                default:
                    return "DaneAutoryzujaceTabela" + rozszerzenie;
            }
        }
    }
}
