/*
 * Reads XML-DSig signatures from files or strings and turns each one into an
 * XmlSignatureProperties record. A record holds the signer certificate's issuer and subject names
 * (found through Chilkat's XmlDSig), the XAdES SigningTime, the Id, the SignatureValue, each
 * SignedInfo Reference with its digest and transform algorithms, and an optional PodpisZP block
 * deserialized into PodpisZPTyp. The constructor unlocks the Chilkat bundle first, because the
 * certificate lookup and the reference check create Chilkat objects. Every XmlDocument here is
 * built with XmlResolver set to null, so external resources are not resolved. Other members count
 * signatures, keep only signatures not seen before by comparing SignatureValue text, and read the
 * SignatureMethod algorithm.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Chilkat;
using Nordazo.XmlTools.Signatures.TrustedProfile;
using Signature = System.Security.Cryptography.Xml.Signature;

namespace Nordazo.XmlTools.Signatures
{
    /// <summary>
    /// The only fields are constant namespace strings and the unlock code. Each call builds its own
    /// XmlDocument and Chilkat objects, and no results are cached between calls.
    /// </summary>
    public class XmlSignaturesManager
    {
        /// <summary>
        /// SigningTime is looked up only in this namespace, so a SigningTime element in any other
        /// namespace is ignored.
        /// </summary>
        private readonly string signingTimeNamespace = @"http://uri.etsi.org/01903/v1.3.2#";
        /// <summary>
        /// Must match the XmlRoot namespace on PodpisZPTyp, or the XmlSerializer rejects the
        /// element.
        /// </summary>
        private readonly string trustedProfileNamespace = @"http://crd.gov.pl/xml/schematy/ppzp/";

        private readonly string chilkatUnlockCode = "CHILKAT_UNLOCK_CODE_PLACEHOLDER";

        /// <summary>
        /// Unlocking here means a failed unlock throws from the constructor instead of from a later
        /// Chilkat call.
        /// </summary>
        public XmlSignaturesManager()
        {
            UnlockChilkat();
        }

        /// <summary>
        /// Returns an empty collection, never null, when the path is null, the file is missing or
        /// it has no ds:Signature elements. Nested signatures are found too, and each becomes one
        /// entry in document order.
        /// </summary>
        public ObservableCollection<XmlSignatureProperties> GetSignaturesFromXmlFile(string xmlFilePath)
        {
            ObservableCollection<XmlSignatureProperties> result = new ObservableCollection<XmlSignatureProperties>();

            XmlDocument document = CreateXmlDocument(xmlFilePath);
            if (document != null)
            {
                XmlNodeList signatureNodes = GetSignatureNodes(document);
                if (signatureNodes != null && signatureNodes.Count > 0)
                {
                    foreach (XmlNode signatureXmlNode in signatureNodes)
                    {
                        result.Add(GetXmlSignatureProperties(signatureXmlNode));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null unless the string holds exactly one ds:Signature. For example, a signature
        /// with a nested countersignature gives a count of 2 and so yields null. Malformed XML
        /// makes LoadXml throw.
        /// </summary>
        public XmlSignatureProperties GetXmlSignatureProperties(string xmlSignature)
        {
            XmlDocument signatureDoc = new XmlDocument
                                       {
                                           PreserveWhitespace = true,
                                           XmlResolver = null
                                       };
            signatureDoc.LoadXml(xmlSignature);

            XmlNodeList signatureNodes = GetSignatureNodes(signatureDoc);
            if (signatureNodes == null || signatureNodes.Count != 1)
            {
                return null;
            }

            return GetXmlSignatureProperties(signatureNodes[0]);
        }

        /// <summary>
        /// The node must be an XmlElement because of the casts below. The certificate comes from
        /// Chilkat, and the other values come from direct XPath and DOM lookups on this node.
        /// </summary>
        public XmlSignatureProperties GetXmlSignatureProperties(XmlNode signatureXmlNode)
        {
            // This is null when the signature carries zero certificates or more than one, and
            // IssuerName and SubjectName then stay null.
            X509Certificate2 signingCert = GetX509Certificate2FromXmlSignature(signatureXmlNode.OuterXml);

            // The search covers all descendants, so the first SigningTime in document order wins,
            // even one inside a nested signature.
            XmlNodeList signingTimeNodes = ((XmlElement) signatureXmlNode).GetElementsByTagName("SigningTime", signingTimeNamespace);
            XmlNode signingTimeNode = null;
            if (signingTimeNodes != null && signingTimeNodes.Count > 0)
            {
                signingTimeNode = signingTimeNodes[0];
            }

            // The second argument of GetNameInfo selects the name: true gives the issuer's simple
            // name and false gives the subject's.
            XmlSignatureProperties signatureProperties = new XmlSignatureProperties
                                                         {
                                                             
                                                             IssuerName = signingCert != null ? signingCert.GetNameInfo(X509NameType.SimpleName, true) : null,
                                                             SubjectName = signingCert != null ? signingCert.GetNameInfo(X509NameType.SimpleName, false) : null,
                                                         };

            // DateTime.Parse uses the current culture and converts text that has a UTC offset to
            // local time. Text it cannot parse throws.
            if (signingTimeNode != null && !String.IsNullOrWhiteSpace(signingTimeNode.InnerText))
            {
                signatureProperties.SigningTime = DateTime.Parse(signingTimeNode.InnerText);
            }

            // SignatureId stays null when the element has no attributes, and becomes an empty
            // string when no attribute is named Id ignoring case. Both Id and ID present would
            // make SingleOrDefault throw.
            if (signatureXmlNode.Attributes != null && signatureXmlNode.Attributes.Count > 0)
            {
                string signatureId = signatureXmlNode.Attributes.Cast<XmlAttribute>().Where(x => String.Compare(x.Name, "Id", true) == 0).Select(x => x.Value).SingleOrDefault();
                signatureProperties.SignatureId = signatureId ?? string.Empty;
            }

            // local-name() matches the element whatever its prefix or namespace, and ./ keeps the
            // match to direct children only.
            string xPathExpression = "./{0}";
            xPathExpression = String.Format(xPathExpression, "*[local-name()='SignatureValue']");
            XmlNode signatureValueNode = signatureXmlNode.SelectSingleNode(xPathExpression);
            if (signatureValueNode != null)
            {
                signatureProperties.SignatureValue = signatureValueNode.InnerText;
            }

            xPathExpression = "./{0}/{1}";
            xPathExpression = String.Format(xPathExpression, "*[local-name()='SignedInfo']", "*[local-name()='Reference']");
            XmlNodeList referenceNodes = signatureXmlNode.SelectNodes(xPathExpression);
            // When the query finds no Reference, SignatureReferences is still created and stays
            // empty rather than null.
            if (referenceNodes != null)
            {
                if (signatureProperties.SignatureReferences == null)
                {
                    signatureProperties.SignatureReferences = new ObservableCollection<XmlSignatureReference>();
                }
                foreach (XmlNode xmlReferenceNode in referenceNodes)
                {
                    XmlSignatureReference signatureReference = new XmlSignatureReference();
                    if (xmlReferenceNode.Attributes != null && xmlReferenceNode.Attributes.Count > 0)
                    {
                        // Attribute names are matched ignoring case. A missing attribute leaves
                        // the value null, and a URI of "" or "#id" is stored exactly as written.
                        signatureReference.Id = xmlReferenceNode.Attributes.Cast<XmlAttribute>().Where(x => string.Compare(x.Name, "Id", true) == 0).Select(x => x.Value).SingleOrDefault();
                        signatureReference.Uri = xmlReferenceNode.Attributes.Cast<XmlAttribute>().Where(x => string.Compare(x.Name, "URI", true) == 0).Select(x => x.Value).SingleOrDefault();
                    }

                    xPathExpression = "./{0}";
                    xPathExpression = String.Format(xPathExpression, "*[local-name()='DigestValue']");
                    XmlNode digestValueNode = xmlReferenceNode.SelectSingleNode(xPathExpression);
                    if (digestValueNode != null)
                    {
                        signatureReference.DigestValue = digestValueNode.InnerText;
                    }

                    xPathExpression = "./{0}/{1}";
                    xPathExpression = String.Format(xPathExpression, "*[local-name()='Transforms']", "*[local-name()='Transform']");
                    // Only Transform elements directly under this Reference's own Transforms
                    // element are read, and they are added in document order.
                    XmlNodeList transformNodes = xmlReferenceNode.SelectNodes(xPathExpression);
                    if (transformNodes != null)
                    {
                        if (signatureReference.Transforms == null)
                        {
                            signatureReference.Transforms = new ObservableCollection<XmlSignatureReferenceTransform>();
                        }
                        foreach (XmlNode transformNode in transformNodes)
                        {
                            XmlSignatureReferenceTransform signatureReferenceTransform = new XmlSignatureReferenceTransform();
                            signatureReference.Transforms.Add(signatureReferenceTransform);

                            if (transformNode.Attributes != null)
                            {
                                signatureReferenceTransform.Algorithm = transformNode.Attributes.Cast<XmlAttribute>().Where(x => string.Compare(x.Name, "Algorithm", true) == 0).Select(x => x.Value).SingleOrDefault();
                            }
                        }
                    }

                    signatureProperties.SignatureReferences.Add(signatureReference);
                }
            }

            // Stays null when no PodpisZP element is present or it fails to deserialize.
            signatureProperties.TrustedProfileSignatureInfo = GetTrusterdProfileSignatureInfo((XmlElement)signatureXmlNode);
            
            return signatureProperties;
        }

        /// <summary>
        /// Decodes the base64 DER of the first X509Certificate element in the xmldsig namespace
        /// inside the KeyInfo XML. A null keyInfo gives null.
        /// </summary>
        public X509Certificate2 GetX509Certificate2(KeyInfo keyInfo)
        {
            if(keyInfo == null)
            {
                return null;
            }
            return new X509Certificate2(Convert.FromBase64String(keyInfo.GetXml().GetElementsByTagName("X509Certificate", @"http://www.w3.org/2000/09/xmldsig#")[0].InnerText)); 
        }

        /// <summary>
        /// Chilkat returns certificates as base64 strings, and a result is built only when exactly
        /// one is present. Blank input, or a signature Chilkat cannot load, gives null.
        /// </summary>
        public X509Certificate2 GetX509Certificate2FromXmlSignature(string xmlSignature)
        {
            if (string.IsNullOrWhiteSpace(xmlSignature))
            {
                return null;
            }
            XmlDSig chilkatXmlDSig = new XmlDSig();
            bool loadedOk = chilkatXmlDSig.LoadSignature(xmlSignature);
            if (!loadedOk)
            {
                return null;
            }

            StringArray certArray = new StringArray();
            bool success = chilkatXmlDSig.GetCerts(certArray);
            if (!success || certArray.Count != 1)
            {
                return null;
            }

            return new X509Certificate2(Convert.FromBase64String(certArray.GetString(0)));
        }

        /// <summary>
        /// Returns null for a null path or a missing file, while parse errors from Load propagate.
        /// PreserveWhitespace keeps whitespace text nodes exactly as in the file.
        /// </summary>
        private XmlDocument CreateXmlDocument(string xmlFilePath)
        {
            XmlDocument result = null;

            if (xmlFilePath != null && File.Exists(xmlFilePath))
            {
                result = new XmlDocument
                {
                    PreserveWhitespace = true,
                    XmlResolver = null,
                };
                result.Load(xmlFilePath);
            }

            return result;
        }

        /// <summary>
        /// Takes the first PodpisZP in the element's subtree and writes its OuterXml through a
        /// StreamWriter into memory. It then rewinds the stream and deserializes it into
        /// PodpisZPTyp. Any exception along the way leaves the result null.
        /// </summary>
        private PodpisZPTyp GetTrusterdProfileSignatureInfo(XmlElement signedXml)
        {
            PodpisZPTyp result = null;
           
            var trustedProfileElements = signedXml.GetElementsByTagName("PodpisZP", trustedProfileNamespace);

            if (trustedProfileElements != null && trustedProfileElements.Count > 0)
            {
                XmlNode podpisZPNode = trustedProfileElements[0];
                try
                {
                    using (MemoryStream strm = new MemoryStream())
                    {
                        using (var writer = new StreamWriter(strm))
                        {
                            writer.Write(podpisZPNode.OuterXml);
                            writer.Flush();
                            // Without rewinding, Deserialize would start reading at the end of the
                            // stream, where there is nothing to read.
                            strm.Position = 0;

                            var xs = new System.Xml.Serialization.XmlSerializer(typeof (PodpisZPTyp));

                            result = (PodpisZPTyp) xs.Deserialize(strm);
                        }
                    }
                }
                catch
                {
                }
            }
           
            return result;
        }

        /// <summary>
        /// Counts every ds:Signature, nested ones included. It gives 0 for a null path or a missing
        /// file.
        /// </summary>
        public int CountSignatures(string xmlDocumentPath)
        {
            int result = 0;

            XmlDocument document = CreateXmlDocument(xmlDocumentPath);
            if (document != null)
            {
                XmlNodeList signatureNodes = GetSignatureNodes(document);
                result = signatureNodes != null ? signatureNodes.Count : 0;
            }

            return result;
        }

        /// <summary>
        /// With no existing signatures, the input list is returned as is, duplicates included.
        /// Otherwise a candidate is kept only if its SignatureValue differs from every existing
        /// one. Distinct then removes kept strings that are identical. For example, existing [A]
        /// and candidates [A2, B, B], where A2 has A's SignatureValue, give [B].
        /// </summary>
        public IEnumerable<string> GetNewSignatures(IEnumerable<string> existingSignaturesXml, IEnumerable<string> signaturesToCheckXml)
        {
            if (existingSignaturesXml == null || !existingSignaturesXml.Any())
            {
                return signaturesToCheckXml;
            }
            List<string> result = new List<string>();
            foreach (string signature in signaturesToCheckXml)
            {
                bool signatureAlreadyExists = false;
                foreach (string xmlSignature in existingSignaturesXml)
                {
                    XmlSignatureProperties xmlSignatureProperties = GetXmlSignatureProperties(xmlSignature);
                    XmlSignatureProperties checkingXmlSignatureProperties = GetXmlSignatureProperties(signature);

                    signatureAlreadyExists = SignaturesAreTheSame(checkingXmlSignatureProperties, xmlSignatureProperties);
                    if (signatureAlreadyExists)
                    {
                        break;
                    }
                }
                if (!signatureAlreadyExists)
                {
                    result.Add(signature);
                }
            }
            return result.Distinct();
        }

        /// <summary>
        /// Returns true only when Chilkat loads the signature, finds at least one reference and
        /// none of the references is external. A signature with zero references returns false.
        /// </summary>
        public bool AllReferencesAreInternal(string signatureAsXml)
        {
            XmlDSig chilkatXmlDSig = new XmlDSig();
            bool loadedOk = chilkatXmlDSig.LoadSignature(signatureAsXml);
            if (!loadedOk)
            {
                return false;
            }

            int numReferences = chilkatXmlDSig.NumReferences;
            if (numReferences <= 0)
            {
                return false;
            }

            for (int i = 0; i < numReferences; i++)
            {
                if (chilkatXmlDSig.IsReferenceExternal(i))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Parses without a resolver, and malformed XML throws before the root is checked.
        /// </summary>
        public bool MainXmlNodeIsSignature(string xmlContent)
        {
            XmlDocument xmlDoc = new XmlDocument { XmlResolver = null };
            xmlDoc.LoadXml(xmlContent);
            return MainXmlNodeIsSignature(xmlDoc);
        }
        /// <summary>
        /// The comparison is case-sensitive and looks only at the local name, ignoring the
        /// namespace. A null document or root gives false, because comparing null with "Signature"
        /// is never zero.
        /// </summary>
        public bool MainXmlNodeIsSignature(XmlDocument xmlDocument)
        {
            return String.Compare(xmlDocument?.DocumentElement?.LocalName, "Signature", false) == 0;
        }

        /// <summary>
        /// Returns null for blank input. Otherwise the root element is loaded into the framework
        /// Signature class, so malformed XML or an invalid signature element throws.
        /// </summary>
        public Signature GetSignature(string signatureAsXml)
        {
            if (!string.IsNullOrWhiteSpace(signatureAsXml))
            {
                XmlDocument xmlDocument = new XmlDocument { XmlResolver = null };
                xmlDocument.LoadXml(signatureAsXml);
                Signature signature = new Signature();
                signature.LoadXml(xmlDocument.DocumentElement);
                return signature;
            }

            return null;
        }

        /// <summary>
        /// A length check followed by a character-by-character comparison, which amounts to ordinal
        /// equality. Whitespace counts, so "AB\nC" and "ABC" differ, with lengths 4 and 3.
        /// </summary>
        private bool SignaturesAreTheSame(XmlSignatureProperties firstSignature, XmlSignatureProperties secondSignature)
        {
            return firstSignature.SignatureValue.Length == secondSignature.SignatureValue.Length &&
                   !firstSignature.SignatureValue.Where((t, i) => t != secondSignature.SignatureValue[i]).Any();
        }

        /// <summary>
        /// The match is namespace-aware, so Signature elements outside the xmldsig namespace are
        /// not returned.
        /// </summary>
        public XmlNodeList GetSignatureNodes(XmlDocument xmlDocument)
        {
            return xmlDocument.GetElementsByTagName("Signature", @"http://www.w3.org/2000/09/xmldsig#");
        }

        /// <summary>
        /// Builds the absolute path root/SignedInfo/SignatureMethod by local names. It returns an
        /// empty string when the node is missing or has no attributes, and null when it has
        /// attributes but no Algorithm.
        /// </summary>
        public string GetSignatureMethod(string signatureXml)
        {
            XmlDocument document = new XmlDocument
                                   {
                                       XmlResolver = null
                                   };
            document.LoadXml(signatureXml);

            // When the document has an XML declaration, it is the first child, so stepping past it
            // usually lands on the root element.
            XmlNode firstNode = document.FirstChild;
            if (firstNode.NodeType == XmlNodeType.XmlDeclaration)
            {
                firstNode = firstNode.NextSibling;
            }

            string xPathExpression = "/{0}/{1}/{2}";
            xPathExpression = String.Format(xPathExpression, "*[local-name()='" + firstNode.LocalName + "']", "*[local-name()='SignedInfo']", "*[local-name()='SignatureMethod']");
            XmlNode signatureMethodNode = document.SelectSingleNode(xPathExpression);
            if (signatureMethodNode == null)
            {
                return string.Empty;
            }

            if (signatureMethodNode.Attributes == null || signatureMethodNode.Attributes.Count == 0)
            {
                return string.Empty;
            }

            return signatureMethodNode.Attributes.Cast<XmlAttribute>().Where(x => String.Compare(x.Name, "Algorithm", true) == 0).Select(x => x.Value).SingleOrDefault();
        }

        /// <summary>
        /// A nonzero UnlockStatus means Chilkat is already unlocked, so nothing more is done. A
        /// failed UnlockBundle throws InvalidOperationException with Chilkat's LastErrorText as the
        /// inner exception's message.
        /// </summary>
        private void UnlockChilkat()
        {
            Global chilkatGlobal = new Global();
            if (chilkatGlobal.UnlockStatus == 0)
            {
                if (!chilkatGlobal.UnlockBundle(chilkatUnlockCode))
                {
                    throw new InvalidOperationException("Podczas aktywacji komponentu Chilkat wystąpił błąd.", new Exception(chilkatGlobal.LastErrorText));
                }
            }
        }
    }
}
