using System.Xml.Serialization;

namespace ElectronicFinancialStatements.KasApi.ApiFiles.InitRequest
{
    // The request that opens a filing at the financial statements service of KAS: the package
    // (zip) and the encrypted file with their sizes and hashes, and the AES key (wrapped with the
    // service's RSA key) and IV that the encrypted file was made with. Xsd2Code style; only the
    // members that the generator fills. The fixed attributes carry the algorithms that
    // FinancialStatementAdvancedGenerator uses.

    [XmlType(AnonymousType = true, Namespace = Ns.Value)]
    [XmlRoot(Namespace = Ns.Value, IsNullable = false)]
    public class InitRequest
    {
        public EncryptionType Encryption { get; set; }

        public PackageSignatureType PackageSignature { get; set; }
    }

    internal static class Ns
    {
        /// <summary>
        /// Every type in this file serializes into this namespace; changing it changes every
        /// element name the service receives.
        /// </summary>
        internal const string Value = "http://types.svc.gtw.espr.apps.akmf.pl/2018/07/31/0001";
    }

    [XmlType(Namespace = Ns.Value)]
    public class EncryptionType
    {
        public EncryptionTypeEncryptionKey EncryptionKey { get; set; }

        public EncryptionTypeEncryptionInitializationVector EncryptionInitializationVector { get; set; }

        public EncryptionAlgorithmType EncryptionAlgorithm { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Value)]
    public class EncryptionTypeEncryptionKey
    {
        /// <summary>
        /// These attributes describe how Value was produced: Value is the Base64 of the RSA-wrapped
        /// AES key, not the raw key.
        /// </summary>
        [XmlAttribute("algorithm")] public string Algorithm { get; set; } = "RSA";
        [XmlAttribute("mode")] public string Mode { get; set; } = "ECB";
        [XmlAttribute("padding")] public string Padding { get; set; } = "PKCS#1";
        [XmlAttribute("encoding")] public string Encoding { get; set; } = "Base64";
        [XmlText] public string Value { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public class EncryptionInitializationVectorType
    {
        /// <summary>
        /// 16 bytes is the AES block size; Base64 turns a 16-byte IV into 24 characters.
        /// </summary>
        [XmlAttribute("bytes")] public string Bytes { get; set; } = "16";
        [XmlAttribute("encoding")] public string Encoding { get; set; } = "Base64";
        [XmlText] public string Value { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public class EncryptionAlgorithmType
    {
        [XmlAttribute("algorithm")] public string Algorithm { get; set; } = "AES";
        /// <summary>
        /// A 256-bit key means the key before wrapping is 32 bytes.
        /// </summary>
        [XmlAttribute("size")] public string Size { get; set; } = "256";
        [XmlAttribute("mode")] public string Mode { get; set; } = "CBC";
        [XmlAttribute("padding")] public string Padding { get; set; } = "PKCS#7";
    }

    [XmlType(Namespace = Ns.Value)]
    public class PackageSignatureType
    {
        public PackageSignatureTypePackage Package { get; set; }

        public FileHashType FileHash { get; set; }

        public PackageSignatureTypeFileSignatureList FileSignatureList { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Value)]
    public class PackageSignatureTypePackage
    {
        [XmlAttribute("type")] public string Type { get; set; } = "ZIP";
        [XmlText] public string Value { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Value)]
    public class PackageSignatureTypeFileSignatureList
    {
        /// <summary>
        /// Stays 1 because the list holds a single FileSignature member.
        /// </summary>
        [XmlAttribute("filesNumber")] public int FilesNumber { get; set; } = 1;

        public FileSignatureType FileSignature { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public class FileSignatureType
    {
        public string FileName { get; set; }

        public FileHashType FileHash { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public class FileHashType
    {
        public string FileSize { get; set; }

        public FileHashTypeHashMD5 HashMD5 { get; set; }

        public FileHashTypeHashSHA HashSHA { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Value)]
    public class FileHashTypeHashMD5
    {
        /// <summary>
        /// An MD5 digest is 16 bytes, 24 Base64 characters.
        /// </summary>
        [XmlAttribute("algorithm")] public string Algorithm { get; set; } = "MD5";
        [XmlAttribute("encoding")] public string Encoding { get; set; } = "Base64";
        [XmlText] public string Value { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = Ns.Value)]
    public class FileHashTypeHashSHA
    {
        /// <summary>
        /// A SHA-256 digest is 32 bytes, 44 Base64 characters.
        /// </summary>
        [XmlAttribute("algorithm")] public string Algorithm { get; set; } = "SHA-256";
        [XmlAttribute("encoding")] public string Encoding { get; set; } = "Base64";
        [XmlText] public string Value { get; set; }
    }
}
