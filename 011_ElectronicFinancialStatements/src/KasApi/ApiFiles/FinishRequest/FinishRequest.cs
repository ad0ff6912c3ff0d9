using System.Xml.Serialization;

namespace ElectronicFinancialStatements.KasApi.ApiFiles.FinishRequest
{
    // The request that closes a filing at the financial statements service of KAS once the
    // encrypted file is uploaded: the reference number of the filing, the package and the file
    // sent. Xsd2Code style; only the members that the generator fills.

    [XmlType(AnonymousType = true, Namespace = Ns.Value)]
    [XmlRoot(Namespace = Ns.Value, IsNullable = false)]
    public class FinishRequest
    {
        public string ReferenceNumber { get; set; }

        public PackageSignatureType PackageSignature { get; set; }
    }

    internal static class Ns
    {
        internal const string Value = "http://types.svc.gtw.espr.apps.akmf.pl/2018/07/31/0001";
    }

    [XmlType(Namespace = Ns.Value)]
    public class PackageSignatureType
    {
        public string PackageName { get; set; }

        public PackageSignatureTypeFileSignatureList FileSignatureList { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Value)]
    public class PackageSignatureTypeFileSignatureList
    {
        public FileSignatureType FileSignature { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public class FileSignatureType
    {
        public string FileName { get; set; }
    }
}
