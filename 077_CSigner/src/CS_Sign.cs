using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace CSigner
{
    /// <summary>
    /// Signs an XML file with the certificate's private key: an enveloping XML signature (RSA-SHA256, SHA-256
    /// digest, the certificate in KeyInfo) that holds the whole document in ds:Object, saved to FileNameOut.
    /// Valid is true once the saved signature checks against the certificate.
    /// </summary>
    public class CS_Sign
    {
        public bool Valid;

        public CS_Sign(string FileNameIn, string FileNameOut, X509Certificate2 X509)
        {
            var dokument = new XmlDocument { PreserveWhitespace = true };
            dokument.Load(FileNameIn);

            var signedXml = new SignedXml(new XmlDocument()) { SigningKey = X509.GetRSAPrivateKey() };
            signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigC14NTransformUrl;
            signedXml.AddObject(new DataObject { Id = "Dokument", Data = dokument.ChildNodes });
            var reference = new Reference("#Dokument") { DigestMethod = SignedXml.XmlDsigSHA256Url };
            reference.AddTransform(new XmlDsigC14NTransform());
            signedXml.AddReference(reference);
            signedXml.KeyInfo = new KeyInfo();
            signedXml.KeyInfo.AddClause(new KeyInfoX509Data(X509));
            signedXml.ComputeSignature();

            var podpisany = new XmlDocument { PreserveWhitespace = true };
            podpisany.AppendChild(podpisany.CreateXmlDeclaration("1.0", "UTF-8", null));
            podpisany.AppendChild(podpisany.ImportNode(signedXml.GetXml(), true));
            podpisany.Save(FileNameOut);

            var sprawdzany = new XmlDocument { PreserveWhitespace = true };
            sprawdzany.Load(FileNameOut);
            var sprawdzenie = new SignedXml(sprawdzany);
            sprawdzenie.LoadXml(sprawdzany.DocumentElement);
            Valid = File.Exists(FileNameOut) && sprawdzenie.CheckSignature(X509, true);
        }
    }
}
