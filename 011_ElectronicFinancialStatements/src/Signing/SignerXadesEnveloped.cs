/*
 * Signs XML documents with enveloped XML-DSig signatures carrying XAdES signed properties, using
 * the Chilkat library, and reads, attaches, checks and removes such signatures with System.Xml.
 * SignDocument unlocks Chilkat and then runs SignXmlDocument. That method strips existing
 * ds:Signature elements into a side file, builds and configures a generator, signs, can verify the
 * result, and either replaces the working file or splices the new signature after the existing
 * ones. Attaching and validating insert serialized signature strings as text just before the root
 * element's closing tag, found through the suffix that LoadXmlDocument returns. Each method
 * reports through a Status, and most catch exceptions into Details; RemoveSignatures loads its
 * file outside any try block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using ExceptionExtensionProject;
using Nordazo.XmlTools.Signatures;
using StatusOperacji;

namespace ElectronicFinancialStatements.Signing
{
    public class SignerXadesEnveloped
    {
        #region Variables

        /// <summary>
        /// Canonicalization algorithm name handed to Chilkat for SignedInfo and for the
        /// SignedProperties reference.
        /// </summary>
        private readonly string _canonicalizationMethod;
        /// <summary>
        /// Textual markers used to cut signatures out of file text and to find where to insert
        /// them. They match only the literal "ds" prefix, the same prefix the generator is told to
        /// use. The start marker ends in a space, so it matches only an opening tag that has
        /// attributes.
        /// </summary>
        private readonly string _signatureStartMarker;
        private readonly string _signatureEndMarker;
        /// <summary>
        /// XPath for Signature elements at any depth. It is resolved through a namespace manager
        /// that maps "ds" to the DSig URI, so it matches by namespace whatever prefix the file
        /// itself uses.
        /// </summary>
        private readonly string _signatureXPath;
        /// <summary>
        /// Passed to Chilkat's UnlockBundle when the global unlock status reports that no unlock
        /// has happened yet.
        /// </summary>
        private readonly string _chilkatUnlockCode;
        /// <summary>
        /// The only use of the certificate is its raw bytes, which are loaded into a Chilkat
        /// certificate for the generator.
        /// </summary>
        private readonly X509Certificate2 _certificate;
        private readonly string _targetDocumentPath;
        private readonly string _tempPath;
        private readonly string _nsDsigId;
        private readonly string _signatureNamespaceUri;
        /// <summary>
        /// When set, the generator uses compact output and the written file is also reserialized
        /// without indentation. Otherwise the signature is indented.
        /// </summary>
        private readonly bool _saveWithoutFormatting;
        private readonly string _digestMethod;
        private readonly string _certificateDigestMethod;
        /// <summary>
        /// Supplies signature parsing helpers: root check, signature method, embedded certificate,
        /// reference checks, and signature node and property lookup.
        /// </summary>
        private readonly XmlSignaturesManager _signaturesManager;

        #endregion
        #region Properties

        public Status UnlockStatus { get; private set; }

        #endregion
        #region Constructors

        /// <summary>
        /// A signer for reading, checking, attaching and removing signatures: XML-DSig in the "ds"
        /// prefix, inclusive C14N and SHA-256. The Chilkat unlock code is not set here.
        /// </summary>
        public SignerXadesEnveloped()
        {
            _canonicalizationMethod = "C14N";
            _nsDsigId = "ds";
            _signatureNamespaceUri = "http://www.w3.org/2000/09/xmldsig#";
            // For example, with prefix "ds" this gives "<ds:Signature " and "</ds:Signature>".
            _signatureStartMarker = "<" + _nsDsigId + ":Signature ";
            _signatureEndMarker = "</" + _nsDsigId + ":Signature>";
            _signatureXPath = "//" + _nsDsigId + ":Signature";
            _digestMethod = "sha256";
            _certificateDigestMethod = "sha256";
            _signaturesManager = new XmlSignaturesManager();
        }

        /// <summary>
        /// A signer of the document at targetDocumentPath with the certificate's key; the signed
        /// document is written to tempPath.
        /// </summary>
        public SignerXadesEnveloped(X509Certificate2 certificate, string targetDocumentPath, string tempPath, bool saveWithoutFormatting) : this()
        {
            _certificate = certificate;
            _targetDocumentPath = targetDocumentPath;
            _tempPath = tempPath;
            _saveWithoutFormatting = saveWithoutFormatting;
        }

        #endregion

        /// <summary>
        /// Signing happens only after the Chilkat unlock step succeeds. With validate set, the
        /// freshly signed XML is verified before any file is replaced or extended.
        /// </summary>
        public Status SignDocument(bool validate)
        {
            var status = GlobInitialization();
            if (status.Success)
            {
                status = SignXmlDocument(validate);
            }

            return status;
        }

        /// <summary>
        /// The unlock is attempted only when Chilkat's global status is 0. Any other status skips
        /// the call and returns success. On failure, Chilkat's LastErrorText goes into Details.
        /// </summary>
        private Status GlobInitialization()
        {
            var status = new Status(true);
            var glob = new Chilkat.Global();
            if (glob.UnlockStatus == 0)
            {
                if (!glob.UnlockBundle(_chilkatUnlockCode))
                {
                    status.Success = false;
                    status.Message = "FAILED TO INITIALIZE SIGNING COMPONENTS CALL YOUR TECH SUPPORT AGENT";
                    status.Details = glob.LastErrorText;
                }
            }

            return status;
        }

        /// <summary>
        /// Returns the outer XML of every ds:Signature at any depth. When none are found, the
        /// result is success with the list left null, not empty. A document whose root element is
        /// itself a signature is rejected. Whitespace is preserved on load, so each returned
        /// signature keeps its text as written in the file.
        /// </summary>
        public Status GetSignaturesFromXmlDocument(string xmlDocumentPath, out List<string> signatures)
        {
            signatures = null;
            var status = new Status(true);
            try
            {
                var xmlDoc = new XmlDocument {PreserveWhitespace = true, XmlResolver = null};
                xmlDoc.Load(xmlDocumentPath);

                if (_signaturesManager.MainXmlNodeIsSignature(xmlDoc))
                {
                    status.Success = false;
                    status.Message = "GETTING XMLDSIG SIGNATURES: MAIN XML NODE IS A SIGNATURE";
                }
                else
                {
                    var xmlNsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                    xmlNsmgr.AddNamespace(_nsDsigId, _signatureNamespaceUri);
                    var nodes = xmlDoc.SelectNodes(_signatureXPath, xmlNsmgr);
                    if (nodes != null && nodes.Count > 0)
                    {
                        signatures = new List<string>();
                        foreach (XmlNode node in nodes)
                        {
                            signatures.Add(node.OuterXml);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "GETTING XMLDSIG SIGNATURE FROM XMLDSIG ETSI FILE: GENERAL ERROR";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Returns success with a null output when the path is empty or the list is null or empty.
        /// Otherwise each signature goes just before the last "&lt;/Root" in the accumulating
        /// string. For example, with root Report, "&lt;Report&gt;&lt;A/&gt;&lt;/Report&gt;" plus S1
        /// and S2 becomes "&lt;Report&gt;&lt;A/&gt;S1S2&lt;/Report&gt;", keeping list order.
        /// </summary>
        public Status AttachSignatures(string xmlDocumentPath, IEnumerable<string> signatureList, out string xmlDocumentWithAttachedSignatures)
        {
            xmlDocumentWithAttachedSignatures = null;
            Status status = new Status(true);
            try
            {
                if (!string.IsNullOrEmpty(xmlDocumentPath) && signatureList != null && signatureList.Any())
                {
                    string sufix;
                    XmlDocument xmlDoc;
                    status = LoadXmlDocument(xmlDocumentPath, out sufix, out xmlDoc);
                    if (!status.Success)
                    {
                        return status;
                    }

                    xmlDocumentWithAttachedSignatures = xmlDoc.InnerXml;

                    foreach (string signature in signatureList)
                    {
                        status = FixSignature(xmlDocumentWithAttachedSignatures, signature, sufix, out xmlDocumentWithAttachedSignatures);
                        if (!status.Success)
                        {
                            return status;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "GENERAL ERROR WHILE ATTACHING XMLDSIG ETSI SIGNATURE TO XML DOCUMENT";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// The suffix is "&lt;/" plus the root's qualified name, with no closing "&gt;". For root
        /// "r:Doc" it is "&lt;/r:Doc", which is used as the insertion point for signature text.
        /// </summary>
        private Status LoadXmlDocument(string xmlPath, out string sufix, out XmlDocument xmlDoc)
        {
            sufix = null;
            xmlDoc = null;
            Status status = new Status(true);
            try
            {
                xmlDoc = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
                xmlDoc.Load(xmlPath);
                sufix = "</" + xmlDoc.DocumentElement.Name;
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "RECREATE ORIGINAL NODE: EXCEPTION OCCURRED";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Validates each signature on its own. Every existing signature is first removed from the
        /// document. Then, for each listed signature, that one signature is inserted into the
        /// stripped copy and verified. The loop stops at the first failure and returns that
        /// signature through wrongSignature.
        /// </summary>
        public Status ValidateSignatures(string xmlDocumentPath, List<string> signatureList, out string wrongSignature)
        {
            wrongSignature = null;
            Status status = new Status(true);
            try
            {
                if (!string.IsNullOrEmpty(xmlDocumentPath) && signatureList != null && signatureList.Any())
                {
                    string sufix;
                    XmlDocument xmlDoc;
                    status = LoadXmlDocument(xmlDocumentPath, out sufix, out xmlDoc);
                    if (!status.Success)
                    {
                        return status;
                    }

                    string documentWithoutSigns;
                    bool signsExist;
                    // This reparses the loaded text without PreserveWhitespace, so the document
                    // each signature is checked against has whitespace-only text nodes dropped.
                    status = GetDocumentWithoutSignatures(xmlDoc.InnerXml, out documentWithoutSigns, out signsExist);
                    if (!status.Success)
                    {
                        return status;
                    }

                    foreach (var signature in signatureList)
                    {
                        string value;
                        status = FixSignature(documentWithoutSigns, signature, sufix, out value);
                        if (!status.Success)
                        {
                            return status;
                        }

                        status = ValidateSignature(value);
                        if (!status.Success)
                        {
                            wrongSignature = signature;
                            // The verifier's Details are kept. Only the message is replaced, and
                            // only when the signature has references that are not all inside the
                            // document.
                            if (!string.IsNullOrWhiteSpace(signature) && !_signaturesManager.AllReferencesAreInternal(signature))
                            {
                                status.Success = false;
                                status.Message = "ATTACHED SIGNATURE IS NOT EXTERNAL";
                            }
                            return status;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "VALIDATE XMLDSIG ETSI SIGNATURE: GENERAL ERROR";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Compares each signature's method name without regard to case. All mismatches are
        /// collected before returning, not just the first. Null or empty input succeeds. Each
        /// failure line names the signer from the embedded certificate, or "UNKNOWN SIGNER" when
        /// none is found.
        /// </summary>
        public Status CheckIfSignaturesHaveCorrectSignatureMethod(IEnumerable<string> signatures, string signatureMethod)
        {
            try
            {
                if (signatures == null || !signatures.Any())
                {
                    return new Status(true);
                }

                var msg = new StringBuilder();
                foreach (var signature in signatures)
                {
                    var usedSignatureMethod = _signaturesManager.GetSignatureMethod(signature);
                    // The third argument makes the comparison case-insensitive. For example,
                    // "RSA-SHA256" and "rsa-sha256" are treated as equal.
                    if (String.Compare(usedSignatureMethod, signatureMethod, true) != 0)
                    {
                        var certificate = _signaturesManager.GetX509Certificate2FromXmlSignature(signature);
                        var certName = certificate != null ? certificate.GetNameInfo(X509NameType.SimpleName, false) : "UNKNOWN SIGNER";
                        msg.AppendLine("AUDIT FILE HAS WRONG SIGNATURE: SIGNATURE BY " + certName + ". USED SIGNATURE METHOD: " + usedSignatureMethod + " ;CORRECT METHOD: " + signatureMethod + ".");
                        msg.AppendLine("TERMINATING SAVING PROCESS.");
                    }
                }

                return msg.Length == 0 ? new Status(true) : new Status(false, msg.ToString());
            }
            catch (Exception ex)
            {
                return new Status { Success = false, Message = "GENERAL ERROR WHILE CHECKING XMLDSIG ETSI SIGNATURE METHOD", Details = ex.ErrorInfo() };
            }
        }

        /// <summary>
        /// Parses the string, removes every ds:Signature node at any depth, and returns the
        /// remaining InnerXml. documentWasSigned reports whether anything was removed. Unparsable
        /// or null input is caught and becomes a failed Status with a null output.
        /// </summary>
        public Status GetDocumentWithoutSignatures(string inputXml, out string outputXml, out bool documentWasSigned)
        {
            outputXml = null;
            var status = new Status(true);
            documentWasSigned = false;
            try
            {
                var xml = new XmlDocument { XmlResolver = null };
                xml.LoadXml(inputXml);

                status = RemoveSignatureNodes(xml, out documentWasSigned);
                if (!status.Success)
                {
                    return status;
                }

                outputXml = xml.InnerXml;
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "GENERAL ERROR WHILE REMOVING XMLDSIG TAGS FROM XML DOCUMENT";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Writes the stripped copy of sourcePath to targetPath and leaves the source untouched.
        /// The root's qualified name is returned so that the generator can be told where to place
        /// the new signature.
        /// </summary>
        private Status RemoveSignaturesFromFile(string sourcePath, string targetPath, out bool documentWasSigned, out string rootName)
        {
            documentWasSigned = false;
            rootName = null;
            var status = new Status(true);
            try
            {
                var initXml = new XmlDocument { XmlResolver = null };
                initXml.Load(sourcePath);

                status = RemoveSignatureNodes(initXml, out documentWasSigned);
                if (!status.Success)
                {
                    return status;
                }

                initXml.Save(targetPath);
                rootName = initXml.DocumentElement.Name;
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "GENERAL ERROR WHILE REMOVING XMLDSIG TAGS FROM XML DOCUMENT";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Removes each matched Signature from its own parent, so nested and non-root placements
        /// are handled alike. The flag is set as soon as any match exists.
        /// </summary>
        private Status RemoveSignatureNodes(XmlDocument xmlDoc, out bool documentWasSigned)
        {
            documentWasSigned = false;
            var status = new Status(true);
            try
            {
                var xmlNsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                xmlNsmgr.AddNamespace(_nsDsigId, _signatureNamespaceUri);
                var nodes = xmlDoc.SelectNodes(_signatureXPath, xmlNsmgr);
                if (nodes != null && nodes.Count > 0)
                {
                    documentWasSigned = true;
                    foreach (XmlNode node in nodes)
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "REMOVING XMLDSIG ETSI SIGNATURE: ERROR";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Path example: a target of dir/in/Report.xml and a temp path of dir/tmp/x.xml give a
        /// working file dir/tmp/Report.xml and a signed file dir/tmp/Report-Signature1.xml. The
        /// target is only read. The result ends up in the working file, which still holds the
        /// original signatures, while the signed file is built from a stripped copy.
        /// </summary>
        private Status SignXmlDocument(bool validate)
        {
            var status = new Status(true);
            try
            {
                var workingDirectory = Path.GetDirectoryName(_tempPath);
                var workingFilePath = Path.Combine(workingDirectory, Path.GetFileName(_targetDocumentPath));
                // Copy without overwrite throws if the temp path already exists, and that is
                // caught below as a general signing failure.
                File.Copy(_targetDocumentPath, _tempPath);
                var signedFilePath = Path.Combine(workingDirectory, Path.GetFileNameWithoutExtension(_targetDocumentPath) + "-Signature1" + Path.GetExtension(_targetDocumentPath));

                bool documentWasSigned;
                string rootName;
                // Stripping first means the only signature in the signed file is the new one.
                // SetContentOfSignatureOfXmlDocument relies on this when it takes the first
                // signature there.
                status = RemoveSignaturesFromFile(workingFilePath, signedFilePath, out documentWasSigned, out rootName);
                if (!status.Success)
                {
                    return status;
                }

                // Chilkat reads the stripped file back in as the tree to be serialized and signed.
                var xml = new Chilkat.Xml();
                xml.LoadXmlFile2(signedFilePath, false);

                Chilkat.XmlDSigGen signatureGenerator;
                // The root name becomes SigLocation, so the signature is placed under the root
                // element.
                status = CreateSignatureGenerator(out signatureGenerator, rootName);
                if (!status.Success)
                {
                    return status;
                }

                status = SetSigningCertificate(signatureGenerator);
                if (!status.Success)
                {
                    return status;
                }

                var signedXml = new Chilkat.StringBuilder();
                status = CreateSignature(xml, signedXml, signatureGenerator, signedFilePath);
                if (!status.Success)
                {
                    return status;
                }

                if (validate)
                {
                    status = ValidateSignature(signedXml.GetAsString());
                    if (!status.Success)
                    {
                        return status;
                    }
                }

                // If the document was already signed, only the new signature text is cut from the
                // signed file and appended after the last existing signature in the working file.
                // Otherwise the signed file replaces the working file outright.
                if (documentWasSigned)
                {
                    string signatureContent;
                    status = SetContentOfSignatureOfXmlDocument(signedFilePath, out signatureContent);
                    if (!status.Success)
                    {
                        return status;
                    }

                    // The append result becomes the method's result. No further step follows it.
                    status = AddContentOfSignature(workingFilePath, signatureContent);
                }
                else
                {
                    File.Copy(signedFilePath, workingFilePath, true);
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "AN ERROR OCCURRED: ADDING SIGNATURE TO XML DOCUMENT FAILED.";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Runs in four steps: serialize the Chilkat tree into the string builder, sign it in
        /// place, write it as UTF-8 to the signed file, and optionally reserialize the file
        /// unindented. Each step's failure stops the sequence. The write failure carries no
        /// Details.
        /// </summary>
        private Status CreateSignature(Chilkat.Xml xml, Chilkat.StringBuilder signedXml, Chilkat.XmlDSigGen signatureGenerator, string signedFilePath)
        {
            var status = new Status(true);
            try
            {
                if (!xml.GetXmlSb(signedXml))
                {
                    status.Success = false;
                    status.Message = "SIGNING FILE (STEP 3/4): CHILKAT LIBRARY: GetXmlSb() RETURNED FALSE.";
                    status.Details = signatureGenerator.LastErrorText;
                    return status;
                }

                if (!signatureGenerator.CreateXmlDSigSb(signedXml))
                {
                    status.Success = false;
                    status.Message = "SIGNING FILE (STEP 4/4): CHILKAT LIBRARY: CreateXmlDSigSb() RETURNED FALSE.";
                    status.Details = signatureGenerator.LastErrorText;
                    return status;
                }

                if (!signedXml.WriteFile(signedFilePath, "UTF-8", false))
                {
                    status.Success = false;
                    status.Message = "WRITING XMLDSIG MANUAL ETSI SIGNATURE TO XML FILE: ERROR. CHILKAT LIBRARY: sb.WriteFile() RETURNED FALSE.";
                    return status;
                }

                if (_saveWithoutFormatting)
                {
                    string unformattedXml;
                    status = GetUnformattedXml(signedFilePath, out unformattedXml);
                    if (!status.Success)
                    {
                        return status;
                    }

                    // An empty result leaves the file exactly as Chilkat wrote it.
                    if (!string.IsNullOrWhiteSpace(unformattedXml))
                    {
                        File.WriteAllText(signedFilePath, unformattedXml);
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "SIGNING FILE: GENERAL ERROR";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Loads without PreserveWhitespace, so indentation-only text nodes are dropped. The
        /// content is then written with Formatting.None into memory. Encoding.UTF8 makes the writer
        /// emit a byte-order mark, which the StreamReader detects and strips when reading the text
        /// back. The inner and outer catches report the same message, and on failure the output
        /// stays an empty string.
        /// </summary>
        private Status GetUnformattedXml(string xmlPath, out string unformattedXml)
        {
            var status = new Status(true);
            unformattedXml = string.Empty;
            try
            {
                using (var stream = new MemoryStream())
                {
                    using (var writer = new XmlTextWriter(stream, Encoding.UTF8))
                    {
                        var xmlDoc = new XmlDocument { XmlResolver = null };
                        try
                        {
                            xmlDoc.Load(xmlPath);
                            writer.Formatting = Formatting.None;
                            xmlDoc.WriteContentTo(writer);
                            writer.Flush();
                            stream.Flush();
                            // Rewinding is needed because the writer leaves the position at the
                            // end, so reading without it would return an empty string.
                            stream.Position = 0;
                            unformattedXml = new StreamReader(stream).ReadToEnd();
                        }
                        catch (Exception ex)
                        {
                            status.Success = false;
                            status.Message = "GETTING UNFORMATTED XML: GENERAL ERROR";
                            status.Details = ex.ErrorInfo();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "GETTING UNFORMATTED XML: GENERAL ERROR";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// One GUID suffix is shared by every Id this signature uses. Each signing therefore gets
        /// Ids distinct from those of signatures already in the document, which matters when the
        /// new signature is appended next to them.
        /// </summary>
        private Status CreateSignatureGenerator(out Chilkat.XmlDSigGen signatureGenerator, string sigLocation)
        {
            signatureGenerator = new Chilkat.XmlDSigGen();
            var status = new Status(true);
            try
            {
                signatureGenerator.SigLocation = sigLocation;
                var rnd = Guid.NewGuid();
                var rndStr = rnd.ToString();
                var signatureId = "Signature_KSGXTIMPATXH_" + rndStr;
                var signatureValueId = "SIGNATURE_VALUE_ID_" + rndStr;
                var qualifyingPropertiesId = "QUALIFYING_PROPERTIES_ID_" + rndStr;
                var signedPropertiesId = "xadesSignedProps-" + rndStr;
                var objectId = "XADES_OBJECT_ID_" + rndStr;
                var manifestRef = "Manifest-" + rndStr;

                signatureGenerator.SigId = signatureId;
                signatureGenerator.SigNamespacePrefix = _nsDsigId;
                signatureGenerator.SigNamespaceUri = _signatureNamespaceUri;
                signatureGenerator.SigValueId = signatureValueId;
                signatureGenerator.SignedInfoCanonAlg = _canonicalizationMethod;
                signatureGenerator.SignedInfoDigestMethod = _digestMethod;

                // Builds the XML content of the signature's Object element. signedPropertiesId is
                // set as an Id on an element in this tree, and that is the target of the
                // SignedProperties reference added below.
                var xml = new Chilkat.Xml { Tag = "FIRST_Xml" };
                xml.AddAttribute("Id", "Xades5Xml");
                xml.AddAttribute("ID_ATTRIBUTE_NAME", qualifyingPropertiesId);
                xml.AddAttribute("TARGET_ATTRIBUTE_NAME", "#" + signatureId);
                xml.UpdateAttrAt("SecondXmlWithPath", true, "Id", signedPropertiesId);
                xml.UpdateChildContent("SigningTime", "2013-03-14T10:37:32Z");
                xml.UpdateAttrAt("SigningCertificate", true, "signingCertificate", _certificateDigestMethod);
                xml.UpdateChildContent("SigningTimeSecond", "2013-03-14T10:37:32Z");
                xml.UpdateChildContent("DigestValue", "2013-03-14T10:37:32Z");
                xml.UpdateChildContent("DigestMethodDataObjectFormat", "2013-03-14T10:37:32Z");
                xml.UpdateAttrAt("RefTarget", true, "REFERENCE_ATTRIBUTE_NAME", "#" + manifestRef);
                xml.UpdateChildContent("ClaimedRole", "ClaimedRoleSecondXml");

                // Three references and the object are registered. The object comes first, then a
                // whole-document same-doc reference (empty URI) whose Id is set to the manifest
                // name, then a reference to the signed properties typed as ETSI SignedProperties.
                // All use the same digest method.
                signatureGenerator.AddObject(objectId, xml.GetXml(), string.Empty, string.Empty);
                signatureGenerator.AddSameDocRef(string.Empty, _digestMethod, string.Empty, string.Empty, string.Empty);
                signatureGenerator.SetRefIdAttr(string.Empty, manifestRef ?? string.Empty);
                signatureGenerator.AddObjectRef(signedPropertiesId,
                    _digestMethod,
                    _canonicalizationMethod,
                    string.Empty,
                    "http://uri.etsi.org/01903#SignedProperties");

                // The output behavior follows the formatting choice: compact XML when formatting
                // is off, otherwise an indented signature with the X509Data element order kept.
                if (_saveWithoutFormatting)
                {
                    signatureGenerator.Behaviors = "CompactSignedXml";
                }
                else
                {
                    signatureGenerator.Behaviors = "IndentedSignature,KeepX509DataTypeOrder";
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "FIX SIGNATURE SECOND: FOR ERRORS";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Cuts the text from the first "&lt;ds:Signature " through the end of the first
        /// "&lt;/ds:Signature&gt;". Because the signed file was stripped before signing, this is
        /// the new signature. A missing start marker makes Substring throw, and that is reported
        /// with the ReadAllText message.
        /// </summary>
        private Status SetContentOfSignatureOfXmlDocument(string xmlDocumentPath, out string updatedContent)
        {
            updatedContent = null;

            Status tmp;

            try
            {
                string content = System.IO.File.ReadAllText(xmlDocumentPath);

                int startIndex = content.IndexOf(_signatureStartMarker);
                int endIndex = content.IndexOf(_signatureEndMarker) + _signatureEndMarker.Length;

                updatedContent = content.Substring(startIndex, endIndex - startIndex);

                tmp = new Status(true);
            }
            catch (Exception ex)
            {
                tmp = new Status(false, "ReadAllText() exception") { Details = ex.ErrorInfo() };
            }

            return tmp;
        }

        /// <summary>
        /// Inserts right after the last "&lt;/ds:Signature&gt;" in the file text. For example,
        /// "...&lt;/ds:Signature&gt;&lt;/Report&gt;" becomes
        /// "...&lt;/ds:Signature&gt;&lt;ds:Signature
        /// ...&gt;...&lt;/ds:Signature&gt;&lt;/Report&gt;", so the new signature follows all
        /// earlier ones.
        /// </summary>
        private Status AddContentOfSignature(string signaturePath, string updatedContent)
        {
            Status tmp;

            try
            {
                string content = System.IO.File.ReadAllText(signaturePath);

                int startIndex = content.LastIndexOf(_signatureEndMarker) + _signatureEndMarker.Length;
                content = content.Insert(startIndex, updatedContent);

                System.IO.File.WriteAllText(signaturePath, content);

                tmp = new Status(true);
            }
            catch (Exception ex)
            {
                tmp = new Status(false, "WriteAllText() exception") { Details = ex.ErrorInfo() };
            }

            return tmp;
        }

        /// <summary>
        /// Inserts the signature text immediately before the last occurrence of the suffix. If the
        /// suffix is absent, as with a self-closing root like "&lt;Report/&gt;", LastIndexOf gives
        /// -1, Insert throws, and the method returns a failure with a null output.
        /// </summary>
        private Status FixSignature(string xmlDocument, string signature, string sufix, out string updatedXml)
        {
            updatedXml = null;
            var status = new Status(true);
            try
            {
                var insertIndex = xmlDocument.LastIndexOf(sufix);

                updatedXml = xmlDocument.Insert(insertIndex, signature);
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "FIX SIGNATURE THIRD: GENERAL ERROR";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Loads the .NET certificate's DER bytes into a Chilkat certificate and hands it to the
        /// generator. Load and set failures return before the key-info settings are applied.
        /// </summary>
        private Status SetSigningCertificate(Chilkat.XmlDSigGen signatureGenerator)
        {
            var status = new Status(true);
            try
            {
                var cert = new Chilkat.Cert();
                if (!cert.LoadFromBinary(_certificate.RawData))
                {
                    status.Success = false;
                    status.Message = "EXCEPTION WHILE LOADING PUBLIC SESSION KEY FROM PFX FILE: CAN NOT LOAD X509 CERTIFICATE FROM BUFFER";
                    status.Details = cert.LastErrorText;
                    return status;
                }

                if (!signatureGenerator.SetX509Cert(cert, true))
                {
                    status.Success = false;
                    status.Message = "SETTING X509 CERTIFICATE OF XMLDSIG SIGNATURE: ERROR";
                    return status;
                }

                signatureGenerator.KeyInfoType = "KEY_INFO_TYPE";
                signatureGenerator.X509Type = "X509_TYPE";
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "UNABLE TO OBTAIN PUBLIC SESSION KEY FROM CERTIFICATE";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Loads the full XML text containing the signature into Chilkat and verifies it. A load
        /// failure and a verification failure return different messages, each with Chilkat's
        /// LastErrorText in Details.
        /// </summary>
        private Status ValidateSignature(string xmlSignature)
        {
            var status = new Status(true);
            try
            {
                var xDSig = new Chilkat.XmlDSig();
                if (!xDSig.LoadSignature(xmlSignature))
                {
                    status.Success = false;
                    status.Message = "GETTING DOCUMENT XMLDSIG SIGNATURE IS FAILED";
                    status.Details = xDSig.LastErrorText;
                    return status;
                }

                var vSigValue = xDSig.VerifySignature(true);
                if (!vSigValue)
                {
                    status.Success = false;
                    status.Message = "SIGN IS FALSE: SIGNATURE VALUE IS INVALID";
                    status.Details = xDSig.LastErrorText;
                    return status;
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "XML SIGNATURE IS INVALID";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Removes root-level signatures that match the given properties and returns the remaining
        /// document text, including when the result is a failure. Loading happens outside any try
        /// block, so a missing or malformed file throws to the caller.
        /// </summary>
        public Status RemoveSignatures(string xmlFilePath, XmlSignatureProperties signaturePropertiesToRemove, out string xmlWithRemovedSignatures)
        {
            var status = new Status(true);
            xmlWithRemovedSignatures = null;
            var xmlDoc = new XmlDocument();
            xmlDoc.PreserveWhitespace = true;
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlFilePath);

            var nodes = _signaturesManager.GetSignatureNodes(xmlDoc);
            // With no signature nodes at all, the document text comes back unchanged alongside a
            // failed Status.
            if (nodes == null)
            {
                status.Success = false;
                status.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.RemovingSignaturesFromXmlFileGeneralError;
                status.Details = "NO SIGNATURES FOUND";
                xmlWithRemovedSignatures = xmlDoc.InnerXml;
                return status;
            }

            var nodesToRemove = new List<XmlNode>();
            // A node matches only when all three conditions hold: its SignatureId equals the
            // requested one case-sensitively, it has the same number of references, and each of
            // its references has a counterpart with equal Uri, Id and DigestValue. For example,
            // requested references {A,B} against a node with {A,C} give a count of 1, not 2, so
            // the node is kept.
            foreach (XmlNode node in nodes)
            {
                var properties = _signaturesManager.GetXmlSignatureProperties(node);
                var referencesCount = properties.SignatureReferences.Count;
                if (string.Compare(properties.SignatureId, signaturePropertiesToRemove.SignatureId, false) != 0)
                {
                    continue;
                }

                if (referencesCount != signaturePropertiesToRemove.SignatureReferences.Count)
                {
                    continue;
                }

                int count = 0;
                foreach (var reference in properties.SignatureReferences)
                {
                    if (!signaturePropertiesToRemove.SignatureReferences.Any(w => string.Compare(w.Uri, reference.Uri, false) == 0 && string.Compare(w.Id, reference.Id, false) == 0 && string.Compare(w.DigestValue, reference.DigestValue, false) == 0))
                    {
                        continue;
                    }

                    count++;
                }

                if (referencesCount != count)
                {
                    continue;
                }

                nodesToRemove.Add(node);
            }

            // Every matching node is removed, not only the first. Removal goes through the root
            // element, so a matching signature must be a direct child of the root. A failure is
            // reported when nothing matched.
            if (nodesToRemove.Any())
            {
                foreach (var node in nodesToRemove)
                {
                    xmlDoc.DocumentElement.RemoveChild(node);
                }
            }
            else
            {
                status.Success = false;
                status.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.RemovingSignaturesFromXmlFileGeneralError;
                status.Details = "NO SIGNATURES TO REMOVE";
            }

            xmlWithRemovedSignatures = xmlDoc.InnerXml;
            return status;
        }
    }
}
