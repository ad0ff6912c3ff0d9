using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using ExceptionExtensionProject;
using StatusOperacji;

namespace ElectronicFinancialStatements.CryptographyManage
{
    /// <summary>
    /// Signs an XML file with a certificate kept in a PKCS#12 file (not in the parts; written from its caller, the JPK send
    /// of 009's signing window): SignDK writes an enveloped XML signature (RSA-SHA256) of the document into it,
    /// AddQualifiedSignature adds the signer's certificate to that signature. With no certificate file there is nothing
    /// to sign: the window has signed the document in its signing step.
    /// </summary>
    public class DigitalSignature
    {
        private readonly string _certificatePath;

        public DigitalSignature(string certificatePath)
        {
            _certificatePath = certificatePath;
        }

        public Status SignDK(string xmlFilePath, string certificateFilePassword, string certificatePassword)
        {
            return Change(xmlFilePath, certificateFilePassword ?? certificatePassword, (document, certificate) =>
            {
                var signedXml = new SignedXml(document) { SigningKey = certificate.GetRSAPrivateKey() };
                signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;
                var reference = new Reference(string.Empty) { DigestMethod = SignedXml.XmlDsigSHA256Url };
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                signedXml.AddReference(reference);
                signedXml.ComputeSignature();
                document.DocumentElement.AppendChild(document.ImportNode(signedXml.GetXml(), true));
            });
        }

        public Status AddQualifiedSignature(string xmlFilePath, string certificateFilePassword, string certificatePassword)
        {
            return Change(xmlFilePath, certificateFilePassword ?? certificatePassword, (document, certificate) =>
            {
                var signature = (XmlElement)document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];
                if (signature == null || signature["KeyInfo", SignedXml.XmlDsigNamespaceUrl] != null)
                {
                    return;
                }
                var keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(certificate));
                signature.AppendChild(document.ImportNode(keyInfo.GetXml(), true));
            });
        }

        private Status Change(string xmlFilePath, string password, Action<XmlDocument, X509Certificate2> change)
        {
            if (string.IsNullOrEmpty(_certificatePath))
            {
                return new Status(true);
            }

            try
            {
                var certificate = new X509Certificate2(_certificatePath, password, X509KeyStorageFlags.Exportable);
                var document = new XmlDocument { PreserveWhitespace = true };
                document.Load(xmlFilePath);
                change(document, certificate);
                document.Save(xmlFilePath);
                return new Status(true);
            }
            catch (Exception exception)
            {
                return new Status(false, exception.Message, exception.ErrorInfo());
            }
        }
    }
}
