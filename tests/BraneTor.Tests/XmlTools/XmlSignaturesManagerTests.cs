using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Nordazo.XmlTools.Signatures;
using Xunit;

namespace BraneTor.Tests.XmlTools
{
    public class XmlSignaturesManagerTests : IDisposable
    {
        /// <summary>
        /// The signed amount is what the tampering test changes.
        /// </summary>
        private const string Statement = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<tns:Sprawozdanie xmlns:tns=\"urn:test:statement\">\n  <tns:Naglowek>Bilans 2024</tns:Naglowek>\n  <tns:Kwota>1200.50</tns:Kwota>\n</tns:Sprawozdanie>";
        /// <summary>
        /// Appended after QualifyingProperties inside each signed Object, so the reader has a
        /// trusted profile block to return.
        /// </summary>
        private const string TrustedProfile = "<ppzp:PodpisZP xmlns:ppzp=\"http://crd.gov.pl/xml/schematy/ppzp/\"><ppzp:DaneZP><ppzp:DaneZPOsobyFizycznej><ppzp:ImieDrugie>Anna</ppzp:ImieDrugie><ppzp:Nazwisko>Nowak</ppzp:Nazwisko></ppzp:DaneZPOsobyFizycznej></ppzp:DaneZP></ppzp:PodpisZP>";
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly XmlSignaturesManager manager = new XmlSignaturesManager();

        public XmlSignaturesManagerTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SignedStatement_SignaturesAreCountedAndRead()
        {
            // The second signature is added onto the already signed document with a later time.
            // First() returning Signature-1 relies on signatures being read in document order.
            string path = Write("signed.xml", Sign(Sign(Statement, "1", "2024-03-14T10:37:32Z"), "2", "2024-03-15T08:00:00Z"));

            Assert.Equal(2, manager.CountSignatures(path));
            XmlSignatureProperties first = manager.GetSignaturesFromXmlFile(path).First();
            Assert.Equal("Signature-1", first.SignatureId);
            Assert.Equal("BraneTor Test Signer", first.SubjectName);
            // Compared in UTC because the parsed time may come back as local time.
            Assert.Equal(new DateTime(2024, 3, 14, 10, 37, 32, DateTimeKind.Utc), first.SigningTime.Value.ToUniversalTime());
            // "" references the whole document, and the second reference points at the signed
            // properties.
            Assert.Equal(new[] { "", "#SignedProps-1" }, first.SignatureReferences.Select(r => r.Uri));
            Assert.Contains(first.SignatureReferences[0].Transforms, t => t.Algorithm == "http://www.w3.org/2000/09/xmldsig#enveloped-signature");
            Assert.False(string.IsNullOrEmpty(first.SignatureReferences[0].DigestValue));
            Assert.Equal("Nowak", first.TrustedProfileSignatureInfo.DaneZP.DaneZPOsobyFizycznej.Nazwisko.Value);
            Assert.Equal("Anna", first.TrustedProfileSignatureInfo.DaneZP.DaneZPOsobyFizycznej.ImieDrugie);

            string signatureXml = System.Xml.Linq.XDocument.Load(path).Descendants(System.Xml.Linq.XName.Get("Signature", "http://www.w3.org/2000/09/xmldsig#")).First().ToString();
            Assert.True(manager.AllReferencesAreInternal(signatureXml));
            Assert.Equal("http://www.w3.org/2001/04/xmldsig-more#rsa-sha256", manager.GetSignatureMethod(signatureXml));
            Assert.True(manager.MainXmlNodeIsSignature(signatureXml));
            // A signature list compared with itself yields no new signatures.
            Assert.Empty(manager.GetNewSignatures(new[] { signatureXml }, new[] { signatureXml }));
        }

        [Fact]
        public void TamperedStatement_FailsVerification()
        {
            string signed = Sign(Statement, "1", "2024-03-14T10:37:32Z");
            Assert.True(Verify(signed));
            // One changed digit must break the whole-document digest.
            Assert.False(Verify(signed.Replace("1200.50", "9200.50")));
        }

        [Fact]
        public void UnsignedStatement_HasNoSignatures()
        {
            string path = Write("unsigned.xml", Statement);

            Assert.Equal(0, manager.CountSignatures(path));
            Assert.Empty(manager.GetSignaturesFromXmlFile(path));
            // Substring from the second '<' drops the XML declaration, so the check runs on the
            // statement's root element.
            Assert.False(manager.MainXmlNodeIsSignature(Statement.Substring(Statement.IndexOf('<', 1))));
        }

        // Checks a signed document as 011 SignerXadesEnveloped.ValidateSignature does.
        private static bool Verify(string signedXml)
        {
            var dsig = new Chilkat.XmlDSig();
            Assert.True(dsig.LoadSignature(signedXml), dsig.LastErrorText);
            return dsig.VerifySignature(true);
        }

        // Signs as 011 SignerXadesEnveloped does: an enveloped whole-document reference and a
        // reference to the XAdES signed properties in an Object, with the test certificate.
        private string Sign(string xml, string n, string signingTime)
        {
            // SigLocation places the Signature inside the root element, which makes it enveloped.
            // IndentedSignature only changes layout.
            var generator = new Chilkat.XmlDSigGen
            {
                SigLocation = "tns:Sprawozdanie",
                SigId = "Signature-" + n,
                SigNamespacePrefix = "ds",
                SigNamespaceUri = "http://www.w3.org/2000/09/xmldsig#",
                SignedInfoCanonAlg = "C14N",
                SignedInfoDigestMethod = "sha256",
                Behaviors = "IndentedSignature"
            };
            // Object ids, SignedProps ids and the Target all use n, so each signature in a
            // document must get its own n.
            generator.AddObject("Object-" + n, "<xades:QualifyingProperties xmlns:xades=\"http://uri.etsi.org/01903/v1.3.2#\" Target=\"#Signature-" + n + "\"><xades:SignedProperties Id=\"SignedProps-" + n + "\"><xades:SignedSignatureProperties><xades:SigningTime>" + signingTime + "</xades:SigningTime></xades:SignedSignatureProperties></xades:SignedProperties></xades:QualifyingProperties>" + TrustedProfile, "", "");
            // The empty URI covers the whole document, and the test above expects the
            // enveloped-signature transform on it.
            generator.AddSameDocRef("", "sha256", "", "", "");
            generator.AddObjectRef("SignedProps-" + n, "sha256", "C14N", "", "http://uri.etsi.org/01903#SignedProperties");
            var cert = new Chilkat.Cert();
            // The certificate file is found next to this source file, using the path recorded at
            // compile time.
            Assert.True(cert.LoadFromBinary(File.ReadAllBytes(Path.Combine(SourceFolder(), "signer.pfx"))), cert.LastErrorText);
            Assert.True(generator.SetX509Cert(cert, true), generator.LastErrorText);

            var document = new Chilkat.Xml();
            // The same file name is overwritten on each call, so nested Sign calls reuse it.
            Assert.True(document.LoadXmlFile2(Write("to-sign.xml", xml), false));
            var signed = new Chilkat.StringBuilder();
            Assert.True(document.GetXmlSb(signed));
            // Signs in place: the StringBuilder then holds the document with the Signature element
            // added.
            Assert.True(generator.CreateXmlDSigSb(signed), generator.LastErrorText);
            return signed.GetAsString();
        }

        private string Write(string name, string content)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>
        /// CallerFilePath is filled in by the compiler, so the path is that of the build machine.
        /// </summary>
        private static string SourceFolder([CallerFilePath] string sourcePath = "") => Path.GetDirectoryName(sourcePath);
    }
}
