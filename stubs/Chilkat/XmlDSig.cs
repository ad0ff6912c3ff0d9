// Stand-in for Chilkat.XmlDSig (Chilkat .NET library, not served by any registry): reads and verifies XML signatures on System.Security.Cryptography.Xml.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text.RegularExpressions;
using System.Xml;

namespace Chilkat
{
    public class XmlDSig
    {
        private XmlDocument document;
        private XmlElement signature;

        public string LastErrorText { get; private set; } = string.Empty;

        /// <summary>
        /// Loads a signature, or a document holding signatures; the first signature in document
        /// order is the one read and verified.
        /// </summary>
        public bool LoadSignature(string xml)
        {
            try
            {
                XmlDocument loaded = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
                loaded.LoadXml(xml);
                // Always the first signature in document order; this stub has no Selector property
                // for choosing another, as Chilkat's XmlDSig has.
                XmlElement first = loaded.GetElementsByTagName("Signature", DSig.Ns).OfType<XmlElement>().FirstOrDefault();
                if (first == null)
                {
                    LastErrorText = "No XML signature found.";
                    return false;
                }
                document = loaded;
                signature = first;
                return true;
            }
            catch (XmlException ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        public int NumReferences => References.Count;

        public bool IsReferenceExternal(int index)
        {
            if (index < 0 || index >= References.Count)
            {
                return false;
            }
            string uri = References[index].GetAttribute("URI");
            return uri.Length > 0 && !uri.StartsWith("#");
        }

        /// <summary>Adds the base64 of each X509Certificate in the signature's KeyInfo.</summary>
        public bool GetCerts(StringArray certs)
        {
            if (signature == null)
            {
                LastErrorText = "No signature loaded.";
                return false;
            }
            foreach (string cert in CertificatesBase64)
            {
                certs.Append(cert);
            }
            return true;
        }

        /// <summary>
        /// Checks the signature value over SignedInfo with the key of the first certificate in
        /// KeyInfo (or a KeyValue), and, when asked, the digest of every reference too.
        /// </summary>
        public bool VerifySignature(bool verifyReferenceDigests)
        {
            if (signature == null)
            {
                LastErrorText = "No signature loaded.";
                return false;
            }
            try
            {
                string certBase64 = CertificatesBase64.FirstOrDefault();
                X509Certificate2 cert = certBase64 != null ? new X509Certificate2(Convert.FromBase64String(certBase64)) : null;
                bool valid;
                if (verifyReferenceDigests)
                {
                    SignedXml signedXml = new SignedXml(document);
                    signedXml.LoadXml(signature);
                    valid = cert != null ? signedXml.CheckSignature(cert, true) : signedXml.CheckSignature();
                }
                else
                {
                    valid = cert != null && VerifySignedInfo(cert);
                }
                LastErrorText = valid ? string.Empty : "The signature value or a reference digest does not match.";
                return valid;
            }
            catch (Exception ex) when (ex is CryptographicException || ex is FormatException || ex is XmlException)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        private bool VerifySignedInfo(X509Certificate2 cert)
        {
            XmlElement signedInfo = DSig.Child(signature, "SignedInfo");
            string canonUri = DSig.Child(signedInfo, "CanonicalizationMethod")?.GetAttribute("Algorithm");
            string methodUri = DSig.Child(signedInfo, "SignatureMethod")?.GetAttribute("Algorithm") ?? string.Empty;
            byte[] value = Convert.FromBase64String(DSig.Child(signature, "SignatureValue")?.InnerText ?? string.Empty);
            HashAlgorithmName hash = DSig.HashName(methodUri.Replace("rsa-", string.Empty));
            // Only RSA with PKCS#1 v1.5 padding is checked here, whereas Chilkat also verifies
            // ECDSA signature methods.
            return cert.GetRSAPublicKey().VerifyData(DSig.Canonicalize(signedInfo, canonUri), value, hash, RSASignaturePadding.Pkcs1);
        }

        private List<XmlElement> References
        {
            get
            {
                XmlElement signedInfo = DSig.Child(signature, "SignedInfo");
                return signedInfo == null ? new List<XmlElement>()
                    : signedInfo.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "Reference" && e.NamespaceURI == DSig.Ns).ToList();
            }
        }

        private IEnumerable<string> CertificatesBase64
        {
            get
            {
                XmlElement keyInfo = DSig.Child(signature, "KeyInfo");
                return keyInfo == null ? Enumerable.Empty<string>()
                    : keyInfo.GetElementsByTagName("X509Certificate", DSig.Ns).Cast<XmlElement>().Select(e => Regex.Replace(e.InnerText, @"\s", string.Empty)).ToList();
            }
        }
    }
}
