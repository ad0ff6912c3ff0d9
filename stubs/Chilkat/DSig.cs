// Part of the Chilkat stand-in (not served by any registry): canonicalization, digest and algorithm helpers shared by XmlDSig and XmlDSigGen.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Chilkat
{
    internal static class DSig
    {
        internal const string Ns = SignedXml.XmlDsigNamespaceUrl;
        private const string MoreNs = "http://www.w3.org/2001/04/xmldsig-more#";
        private const string XmlnsNs = "http://www.w3.org/2000/xmlns/";

        internal static string CanonUri(string name)
        {
            if (string.IsNullOrEmpty(name) || string.Equals(name, "C14N", StringComparison.OrdinalIgnoreCase))
            {
                return SignedXml.XmlDsigC14NTransformUrl;
            }
            return string.Equals(name, "EXCL_C14N", StringComparison.OrdinalIgnoreCase) ? SignedXml.XmlDsigExcC14NTransformUrl : name;
        }

        internal static string DigestUri(string name)
        {
            switch ((name ?? string.Empty).ToLowerInvariant())
            {
                case "sha1": return SignedXml.XmlDsigSHA1Url;
                case "": case "sha256": return SignedXml.XmlDsigSHA256Url;
                case "sha384": return "http://www.w3.org/2001/04/xmldsig-more#sha384";
                case "sha512": return SignedXml.XmlDsigSHA512Url;
                default: return name;
            }
        }

        internal static HashAlgorithmName HashName(string digestUri)
        {
            string name = digestUri.Substring(digestUri.LastIndexOf('#') + 1).ToUpperInvariant();
            if (name != "SHA1" && name != "SHA256" && name != "SHA384" && name != "SHA512")
            {
                throw new CryptographicException("Unsupported digest method: " + digestUri);
            }
            return new HashAlgorithmName(name);
        }

        internal static string SignatureMethodUri(string digestUri)
        {
            string name = HashName(digestUri).Name.ToLowerInvariant();
            return name == "sha1" ? SignedXml.XmlDsigRSASHA1Url : MoreNs + "rsa-" + name;
        }

        internal static byte[] Digest(byte[] data, string digestUri)
        {
            using (HashAlgorithm hash = HashAlgorithm.Create(HashName(digestUri).Name))
            {
                return hash.ComputeHash(data);
            }
        }

        /// <summary>Canonical bytes of a whole document.</summary>
        internal static byte[] Canonicalize(XmlDocument document, string canonUri)
        {
            Transform transform = CanonTransform(canonUri);
            transform.LoadInput(document);
            using (Stream output = (Stream)transform.GetOutput(typeof(Stream)))
            using (MemoryStream bytes = new MemoryStream())
            {
                output.CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        /// <summary>
        /// Canonical bytes of one element, as it stands in its document: the namespace
        /// declarations in scope from its ancestors are carried onto the copy first.
        /// </summary>
        internal static byte[] Canonicalize(XmlElement element, string canonUri)
        {
            XmlDocument copy = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            XmlElement root = (XmlElement)copy.AppendChild(copy.ImportNode(element, true));
            for (XmlNode ancestor = element.ParentNode; ancestor is XmlElement; ancestor = ancestor.ParentNode)
            {
                foreach (XmlAttribute declaration in ancestor.Attributes.Cast<XmlAttribute>().Where(a => a.NamespaceURI == XmlnsNs))
                {
                    if (!root.HasAttribute(declaration.Name))
                    {
                        root.SetAttributeNode((XmlAttribute)copy.ImportNode(declaration, true));
                    }
                }
            }
            return Canonicalize(copy, canonUri);
        }

        internal static XmlElement FindById(XmlDocument document, string id)
        {
            return document.SelectNodes("//*").Cast<XmlElement>()
                           .FirstOrDefault(e => e.GetAttribute("Id") == id || e.GetAttribute("ID") == id || e.GetAttribute("id") == id);
        }

        internal static XmlElement Child(XmlElement parent, string localName)
        {
            return parent?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == localName && e.NamespaceURI == Ns);
        }

        private static Transform CanonTransform(string canonUri)
        {
            switch (canonUri)
            {
                case SignedXml.XmlDsigC14NTransformUrl: return new XmlDsigC14NTransform(false);
                case SignedXml.XmlDsigC14NWithCommentsTransformUrl: return new XmlDsigC14NTransform(true);
                case SignedXml.XmlDsigExcC14NTransformUrl: return new XmlDsigExcC14NTransform(false);
                case SignedXml.XmlDsigExcC14NWithCommentsTransformUrl: return new XmlDsigExcC14NTransform(true);
                default: throw new CryptographicException("Unsupported canonicalization method: " + canonUri);
            }
        }
    }
}
