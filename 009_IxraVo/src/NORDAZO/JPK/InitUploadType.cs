using System.Collections.Generic;
using System.Xml.Serialization;

namespace NORDAZO.JPK
{
    /// <summary>
    /// The init-upload request of the JPK gateway (namespace http://e-dokumenty.mf.gov.pl): the
    /// document kind, the RSA-encrypted AES key and the list of documents with their packed,
    /// encrypted parts.
    /// </summary>
    [XmlType(Namespace = "http://e-dokumenty.mf.gov.pl")]
    [XmlRoot("InitUpload", Namespace = "http://e-dokumenty.mf.gov.pl", IsNullable = false)]
    public class InitUploadType
    {
        public InitUploadTypeDocumentType DocumentType { get; set; }
        public InitUploadTypeEncryptionKey EncryptionKey { get; set; }
        public ArrayOfDocumentType DocumentList { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://e-dokumenty.mf.gov.pl")]
    public class InitUploadTypeEncryptionKey
    {
        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>
    /// Holds a single Document, so one request describes exactly one document.
    /// </summary>
    [XmlType(Namespace = "http://e-dokumenty.mf.gov.pl")]
    public class ArrayOfDocumentType
    {
        public ArrayOfDocumentTypeDocument Document { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://e-dokumenty.mf.gov.pl")]
    public class ArrayOfDocumentTypeDocument
    {
        /// <summary>
        /// A long here, while each part's ContentLength is an int. A whole document may exceed
        /// int.MaxValue bytes, but a single part may not.
        /// </summary>
        public DocumentTypeFormCode FormCode { get; set; }
        public string FileName { get; set; }
        public long ContentLength { get; set; }
        public DocumentTypeHashValue HashValue { get; set; }
        public DocumentTypeFileSignatureList FileSignatureList { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://e-dokumenty.mf.gov.pl")]
    public class DocumentTypeFormCode
    {
        /// <summary>
        /// The lower-case names are the XML attribute names, so renaming them changes the document
        /// that is sent.
        /// </summary>
        [XmlAttribute]
        public string systemCode { get; set; }
        [XmlAttribute]
        public string schemaVersion { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://e-dokumenty.mf.gov.pl")]
    public class DocumentTypeHashValue
    {
        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>
    /// The parts of a document: how it is packed and encrypted (both created with the list, the
    /// encryption as AES with its vector) and the signature of each part.
    /// </summary>
    [XmlType(Namespace = "http://e-dokumenty.mf.gov.pl")]
    public class ArrayOfFileSignatureType
    {
        /// <summary>
        /// These defaults are created with the object, so Packaging and Encryption are written even
        /// when never set. Packaging.Item starts null, though, so no SplitZip element is written
        /// until one is assigned.
        /// </summary>
        public ArrayOfFileSignatureTypePackaging Packaging { get; set; } = new ArrayOfFileSignatureTypePackaging();
        public ArrayOfFileSignatureTypeEncryption Encryption { get; set; } = new ArrayOfFileSignatureTypeEncryption();
        [XmlElement("FileSignature")]
        public List<FileSignatureType> FileSignature { get; set; } = new List<FileSignatureType>();
    }

    [XmlType(AnonymousType = true, Namespace = "http://e-dokumenty.mf.gov.pl")]
    public class ArrayOfFileSignatureTypePackaging
    {
        /// <summary>
        /// Only a SplitZip instance can be serialized through this object-typed item. XmlSerializer
        /// throws for any other type.
        /// </summary>
        [XmlElement("SplitZip", typeof(ArrayOfFileSignatureTypePackagingSplitZip))]
        public object Item { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://e-dokumenty.mf.gov.pl")]
    public class ArrayOfFileSignatureTypePackagingSplitZip
    {
        /// <summary>
        /// With no DefaultValue attribute, these defaults are always written, giving type="split"
        /// and mode="zip".
        /// </summary>
        [XmlAttribute]
        public string type { get; set; } = "split";
        [XmlAttribute]
        public string mode { get; set; } = "zip";
    }

    [XmlType(AnonymousType = true, Namespace = "http://e-dokumenty.mf.gov.pl")]
    public class ArrayOfFileSignatureTypeEncryption
    {
        /// <summary>
        /// Starts as an AES element with an empty IV. The IV value must be filled in before
        /// serializing.
        /// </summary>
        [XmlElement("AES", typeof(ArrayOfFileSignatureTypeEncryptionAES))]
        public object Item { get; set; } = new ArrayOfFileSignatureTypeEncryptionAES();
    }

    [XmlType(AnonymousType = true, Namespace = "http://e-dokumenty.mf.gov.pl")]
    public class ArrayOfFileSignatureTypeEncryptionAES
    {
        public EncryptionAESIVType IV { get; set; } = new EncryptionAESIVType();
    }

    [XmlType(Namespace = "http://e-dokumenty.mf.gov.pl")]
    public class EncryptionAESIVType
    {
        [XmlText]
        public string Value { get; set; }
    }

    [XmlType(Namespace = "http://e-dokumenty.mf.gov.pl")]
    public class FileSignatureType
    {
        public int OrdinalNumber { get; set; }
        public string FileName { get; set; }
        public int ContentLength { get; set; }
        public DocumentTypeHashValue HashValue { get; set; } = new DocumentTypeHashValue();
    }
}
