// Stand-in for Chilkat.XmlDSigGen (Chilkat .NET library, not served by any registry): builds enveloped XML signatures (XAdES objects included) on System.Security.Cryptography.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Chilkat
{
    public class XmlDSigGen
    {
        private class SigReference
        {
            public string TargetId;
            public string IdAttr;
            public string DigestMethod;
            public string CanonMethod;
            public string Type;
            public bool Enveloped;
        }

        private class SigObject
        {
            public string Id;
            public string Content;
            public string MimeType;
            public string Encoding;
        }

        private readonly List<SigReference> references = new List<SigReference>();
        private readonly List<SigObject> objects = new List<SigObject>();
        private X509Certificate2 certificate;

        /// <summary>Where the signature goes, as "root|child|..."; empty means the root element.</summary>
        public string SigLocation { get; set; } = string.Empty;
        public string SigId { get; set; } = string.Empty;
        public string SigNamespacePrefix { get; set; } = "ds";
        public string SigNamespaceUri { get; set; } = DSig.Ns;
        public string SigValueId { get; set; } = string.Empty;
        public string SignedInfoCanonAlg { get; set; } = "C14N";
        public string SignedInfoDigestMethod { get; set; } = "sha256";
        /// <summary>Comma-separated; "IndentedSignature" indents the signature, "CompactSignedXml" signs the XML without whitespace between elements, other values are accepted and ignored.</summary>
        public string Behaviors { get; set; } = string.Empty;
        /// <summary>Kept for the caller; KeyInfo always carries the X509 certificate.</summary>
        public string KeyInfoType { get; set; } = "X509Data";
        /// <summary>
        /// Ignored in this stub: X509Data always holds just the signing certificate, while Chilkat
        /// can write a chain, issuer and serial, or subject name, depending on this value.
        /// </summary>
        public string X509Type { get; set; } = "Certificate";
        public string LastErrorText { get; private set; } = string.Empty;

        public bool AddObject(string id, string content, string mimeType, string encoding)
        {
            objects.Add(new SigObject { Id = id, Content = content, MimeType = mimeType, Encoding = encoding });
            return true;
        }

        /// <summary>An empty id references the whole document, with the enveloped-signature transform.</summary>
        public bool AddSameDocRef(string id, string digestMethod, string canonMethod, string prefixList, string refType)
        {
            return AddReference(id, digestMethod, canonMethod, prefixList, refType, string.IsNullOrEmpty(id));
        }

        public bool AddObjectRef(string id, string digestMethod, string canonMethod, string prefixList, string refType)
        {
            return AddReference(id, digestMethod, canonMethod, prefixList, refType, false);
        }

        /// <summary>Gives an Id attribute to the reference added for id.</summary>
        public bool SetRefIdAttr(string id, string value)
        {
            SigReference reference = references.FirstOrDefault(r => r.TargetId == id);
            if (reference == null)
            {
                LastErrorText = "No reference to '" + id + "' was added.";
                return false;
            }
            reference.IdAttr = value;
            return true;
        }

        /// <summary>
        /// With usePrivateKey the signing key comes with the certificate, or else from the
        /// certificate stores (CurrentUser, then LocalMachine) where the same certificate has one.
        /// </summary>
        public bool SetX509Cert(Cert cert, bool usePrivateKey)
        {
            X509Certificate2 found = cert?.Certificate;
            if (found != null && usePrivateKey && !found.HasPrivateKey)
            {
                found = FindInStores(found.Thumbprint);
            }
            if (found == null)
            {
                LastErrorText = "No certificate, or its private key was not found.";
                return false;
            }
            certificate = found;
            return true;
        }

        /// <summary>Signs the XML held in sb and leaves the signed XML in it.</summary>
        public bool CreateXmlDSigSb(StringBuilder sb)
        {
            try
            {
                // "CompactSignedXml" signs (and leaves) the XML without the whitespace between elements.
                bool compact = (Behaviors ?? string.Empty).Split(',').Any(b => b.Trim() == "CompactSignedXml");
                XmlDocument document = new XmlDocument { PreserveWhitespace = !compact, XmlResolver = null };
                document.LoadXml(sb.Text.ToString());
                Sign(document);
                sb.Text.Clear().Append(document.OuterXml);
                return true;
            }
            catch (Exception ex) when (ex is XmlException || ex is CryptographicException || ex is InvalidOperationException)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        private bool AddReference(string id, string digestMethod, string canonMethod, string prefixList, string refType, bool enveloped)
        {
            // This stub refuses any prefix list and adds no reference, unlike Chilkat, which
            // writes it as the InclusiveNamespaces of an exclusive canonicalization transform.
            if (!string.IsNullOrEmpty(prefixList))
            {
                LastErrorText = "Inclusive namespace prefix lists are not supported.";
                return false;
            }
            references.Add(new SigReference { TargetId = id ?? string.Empty, DigestMethod = DSig.DigestUri(digestMethod), CanonMethod = canonMethod, Type = refType, Enveloped = enveloped });
            return true;
        }

        private void Sign(XmlDocument document)
        {
            if (certificate == null || !certificate.HasPrivateKey)
            {
                throw new InvalidOperationException("No signing certificate with a private key was set.");
            }
            XmlElement signature = (XmlElement)document.ImportNode(BuildSignature().DocumentElement, true);
            Location(document).AppendChild(signature);

            List<XmlElement> referenceElements = DSig.Child(signature, "SignedInfo").ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "Reference").ToList();
            for (int i = 0; i < references.Count; i++)
            {
                DSig.Child(referenceElements[i], "DigestValue").InnerText = Convert.ToBase64String(DSig.Digest(ReferencedBytes(document, signature, references[i]), references[i].DigestMethod));
            }

            string digestUri = DSig.DigestUri(SignedInfoDigestMethod);
            byte[] signedInfo = DSig.Canonicalize(DSig.Child(signature, "SignedInfo"), DSig.CanonUri(SignedInfoCanonAlg));
            // Only RSA with PKCS#1 v1.5 padding is produced here, whereas Chilkat can also sign
            // with an ECDSA key.
            byte[] value = certificate.GetRSAPrivateKey().SignData(signedInfo, DSig.HashName(digestUri), RSASignaturePadding.Pkcs1);
            DSig.Child(signature, "SignatureValue").InnerText = Convert.ToBase64String(value);
        }

        private byte[] ReferencedBytes(XmlDocument document, XmlElement signature, SigReference reference)
        {
            string canonUri = DSig.CanonUri(reference.CanonMethod);
            if (reference.Enveloped)
            {
                // The whole document less this signature, found again by its position in the copy.
                int position = document.GetElementsByTagName("Signature", DSig.Ns).Cast<XmlNode>().ToList().IndexOf(signature);
                XmlDocument copy = (XmlDocument)document.CloneNode(true);
                XmlNode own = copy.GetElementsByTagName("Signature", DSig.Ns)[position];
                own.ParentNode.RemoveChild(own);
                return DSig.Canonicalize(copy, canonUri);
            }
            XmlElement target = DSig.FindById(document, reference.TargetId);
            if (target == null)
            {
                throw new InvalidOperationException("No element with Id '" + reference.TargetId + "' to reference.");
            }
            return DSig.Canonicalize(target, canonUri);
        }

        private XmlElement Location(XmlDocument document)
        {
            XmlElement element = document.DocumentElement;
            List<string> tags = SigLocation.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (tags.Count > 0 && (tags[0] == element.Name || tags[0] == element.LocalName))
            {
                tags.RemoveAt(0);
            }
            foreach (string tag in tags)
            {
                element = element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == tag || e.LocalName == tag);
                if (element == null)
                {
                    throw new InvalidOperationException("SigLocation '" + SigLocation + "' was not found.");
                }
            }
            return element;
        }

        /// <summary>The Signature element with empty digest and signature values, written with its namespace declarations.</summary>
        private XmlDocument BuildSignature()
        {
            string p = SigNamespacePrefix ?? string.Empty;
            string ns = SigNamespaceUri;
            bool indented = (Behaviors ?? string.Empty).Split(',').Any(b => b.Trim() == "IndentedSignature");
            StringWriter text = new StringWriter();
            using (XmlWriter w = XmlWriter.Create(text, new XmlWriterSettings { Indent = indented, OmitXmlDeclaration = true }))
            {
                w.WriteStartElement(p, "Signature", ns);
                WriteOptionalAttribute(w, "Id", SigId);
                w.WriteStartElement(p, "SignedInfo", ns);
                WriteAlgorithm(w, p, "CanonicalizationMethod", ns, DSig.CanonUri(SignedInfoCanonAlg));
                WriteAlgorithm(w, p, "SignatureMethod", ns, DSig.SignatureMethodUri(DSig.DigestUri(SignedInfoDigestMethod)));
                foreach (SigReference reference in references)
                {
                    w.WriteStartElement(p, "Reference", ns);
                    WriteOptionalAttribute(w, "Id", reference.IdAttr);
                    w.WriteAttributeString("URI", reference.TargetId.Length == 0 ? string.Empty : "#" + reference.TargetId);
                    WriteOptionalAttribute(w, "Type", reference.Type);
                    if (reference.Enveloped || !string.IsNullOrEmpty(reference.CanonMethod))
                    {
                        w.WriteStartElement(p, "Transforms", ns);
                        if (reference.Enveloped)
                        {
                            WriteAlgorithm(w, p, "Transform", ns, SignedXml.XmlDsigEnvelopedSignatureTransformUrl);
                        }
                        if (!string.IsNullOrEmpty(reference.CanonMethod))
                        {
                            WriteAlgorithm(w, p, "Transform", ns, DSig.CanonUri(reference.CanonMethod));
                        }
                        w.WriteEndElement();
                    }
                    WriteAlgorithm(w, p, "DigestMethod", ns, reference.DigestMethod);
                    w.WriteElementString(p, "DigestValue", ns, string.Empty);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteStartElement(p, "SignatureValue", ns);
                WriteOptionalAttribute(w, "Id", SigValueId);
                w.WriteEndElement();
                w.WriteStartElement(p, "KeyInfo", ns);
                w.WriteStartElement(p, "X509Data", ns);
                w.WriteElementString(p, "X509Certificate", ns, Convert.ToBase64String(certificate.RawData));
                w.WriteEndElement();
                w.WriteEndElement();
                foreach (SigObject sigObject in objects)
                {
                    w.WriteStartElement(p, "Object", ns);
                    WriteOptionalAttribute(w, "Id", sigObject.Id);
                    WriteOptionalAttribute(w, "MimeType", sigObject.MimeType);
                    WriteOptionalAttribute(w, "Encoding", sigObject.Encoding);
                    w.WriteRaw(WithoutDeclaration(sigObject.Content ?? string.Empty));
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            XmlDocument built = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            built.LoadXml(text.ToString());
            return built;
        }

        private static string WithoutDeclaration(string xml)
        {
            string trimmed = xml.TrimStart();
            return trimmed.StartsWith("<?xml") ? trimmed.Substring(trimmed.IndexOf("?>") + 2) : xml;
        }

        private static void WriteAlgorithm(XmlWriter w, string p, string name, string ns, string algorithm)
        {
            w.WriteStartElement(p, name, ns);
            w.WriteAttributeString("Algorithm", algorithm);
            w.WriteEndElement();
        }

        private static void WriteOptionalAttribute(XmlWriter w, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                w.WriteAttributeString(name, value);
            }
        }

        private static X509Certificate2 FindInStores(string thumbprint)
        {
            foreach (StoreLocation location in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                X509Store store = new X509Store(StoreName.My, location);
                try
                {
                    store.Open(OpenFlags.ReadOnly);
                    X509Certificate2 found = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false)
                                                  .OfType<X509Certificate2>().FirstOrDefault(c => c.HasPrivateKey);
                    if (found != null)
                    {
                        return found;
                    }
                }
                catch (CryptographicException)
                {
                }
                finally
                {
                    store.Close();
                }
            }
            return null;
        }
    }
}
