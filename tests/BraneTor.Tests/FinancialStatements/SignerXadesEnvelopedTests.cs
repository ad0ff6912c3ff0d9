using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ElectronicFinancialStatements.Signing;
using Nordazo.XmlTools.Signatures;
using StatusOperacji;
using Xunit;

namespace BraneTor.Tests.FinancialStatements
{
    [Collection("FileLocker")] // StatementGeneratorTests places the same certificate in the store
    public class SignerXadesEnvelopedTests : IDisposable
    {
        /// <summary>
        /// ChangedStatement edits "1200.50" after signing, which breaks the signature's digest.
        /// </summary>
        private const string Statement = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<tns:Sprawozdanie xmlns:tns=\"urn:test:statement\">\n  <tns:Naglowek>Bilans 2024</tns:Naglowek>\n  <tns:Kwota>1200.50</tns:Kwota>\n</tns:Sprawozdanie>";
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly StoreCertificate certificate = new StoreCertificate();

        public SignerXadesEnvelopedTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            certificate.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void StatementSignedTwice_BothSignaturesValidate_AndOneIsRemoved()
        {
            string statement = Path.Combine(folder, "SprawozdanieFinansowe.xml");
            File.WriteAllText(statement, Statement);

            Assert.True(Sign(statement).Success);
            // Signing again adds a second enveloped signature rather than replacing the first one.
            Assert.True(Sign(statement).Success);

            var manager = new XmlSignaturesManager();
            Assert.Equal(2, manager.CountSignatures(statement));
            var signer = new SignerXadesEnveloped();
            Assert.True(signer.GetSignaturesFromXmlDocument(statement, out List<string> signatures).Success);
            // wrong stays null when every signature validates, and otherwise holds the XML of the
            // failing signature.
            Status valid = signer.ValidateSignatures(statement, signatures, out string wrong);
            Assert.True(valid.Success, valid.Message + " " + valid.Details);
            Assert.Null(wrong);
            Assert.True(signer.CheckIfSignaturesHaveCorrectSignatureMethod(signatures, WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.RequiredXmlSignatureAlgorithmUrl).Success);

            XmlSignatureProperties first = manager.GetSignaturesFromXmlFile(statement).First();
            // RemoveSignatures only returns the new text, so it is written back here.
            Assert.True(signer.RemoveSignatures(statement, first, out string withoutFirst).Success);
            File.WriteAllText(statement, withoutFirst);
            Assert.Equal(1, manager.CountSignatures(statement));
            // The signature that remains must be the second one, not the one removed.
            Assert.NotEqual(first.SignatureId, manager.GetSignaturesFromXmlFile(statement).Single().SignatureId);
            signer.GetSignaturesFromXmlDocument(statement, out signatures);
            Assert.True(signer.ValidateSignatures(statement, signatures, out wrong).Success);
        }

        [Fact]
        public void ChangedStatement_SignatureIsReportedWrong()
        {
            string statement = Path.Combine(folder, "SprawozdanieFinansowe.xml");
            File.WriteAllText(statement, Statement);
            Assert.True(Sign(statement).Success);
            File.WriteAllText(statement, File.ReadAllText(statement).Replace("1200.50", "9200.50"));

            var signer = new SignerXadesEnveloped();
            signer.GetSignaturesFromXmlDocument(statement, out List<string> signatures);
            Assert.False(signer.ValidateSignatures(statement, signatures, out string wrong).Success);
            Assert.Equal(signatures.Single(), wrong);
            // Removing a SignatureId that is not in the file fails.
            Assert.False(signer.RemoveSignatures(statement, new XmlSignatureProperties { SignatureId = "other" }, out _).Success);
        }

        // As FinancialStatementAdvancedGenerator.SignXml: signed into a temporary folder, then copied over the source.
        private Status Sign(string statement)
        {
            // Each signing gets a new folder, so two signings never collide; the temp file keeps
            // the source's name.
            string temp = Path.Combine(folder, Guid.NewGuid().ToString());
            Directory.CreateDirectory(temp);
            string tempFile = Path.Combine(temp, Path.GetFileName(statement));
            // Only the certificate without its key is passed, as the store would hand it over.
            Status status = new SignerXadesEnveloped(certificate.Public, statement, tempFile, true).SignDocument(true);
            if (status.Success)
            {
                // The source is overwritten only when signing succeeds, so a failure leaves it
                // unchanged.
                File.Copy(tempFile, statement, true);
            }
            return status;
        }

        /// <summary>
        /// The test certificate placed in CurrentUser\My, where the signing window picks it from; the signer gets
        /// it without its key, as the store hands it over. Mono keeps a stored certificate's key in a key pair
        /// named after the certificate's hash, which this helper writes and removes.
        /// </summary>
        internal sealed class StoreCertificate : IDisposable
        {
            private const string MonoSecurity = ", Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";
            private readonly X509Certificate2 withKey;
            private readonly object keyPair;

            public X509Certificate2 Public { get; }

            public StoreCertificate()
            {
                // Exportable lets the private key be exported as XML for the key pair below.
                withKey = new X509Certificate2(Path.Combine(SourceFolder(), "..", "XmlTools", "signer.pfx"), (string)null, X509KeyStorageFlags.Exportable);
                // Built from the raw data only, this copy carries no private key.
                Public = new X509Certificate2(withKey.RawData);
                using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(withKey);
                }
                // Type.GetType returns null when these Mono types are absent, and then no key pair
                // is written.
                Type monoCertificate = Type.GetType("Mono.Security.X509.X509Certificate" + MonoSecurity);
                Type persistence = Type.GetType("Mono.Security.Cryptography.KeyPairPersistence" + MonoSecurity);
                if (monoCertificate != null && persistence != null)
                {
                    byte[] hash = (byte[])monoCertificate.GetProperty("Hash").GetValue(Activator.CreateInstance(monoCertificate, withKey.RawData));
                    // The container name is the hash in hex without dashes; for example, bytes
                    // 0A-1B give "0A1B".
                    var container = new CspParameters { KeyContainerName = BitConverter.ToString(hash).Replace("-", string.Empty) };
                    keyPair = Activator.CreateInstance(persistence, container, withKey.GetRSAPrivateKey().ToXmlString(true));
                    persistence.GetMethod("Save").Invoke(keyPair, null);
                }
            }

            public void Dispose()
            {
                // keyPair is null when the Mono types were not found.
                keyPair?.GetType().GetMethod("Remove").Invoke(keyPair, null);
                using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadWrite);
                    store.Remove(withKey);
                }
            }

            /// <summary>
            /// CallerFilePath gives this source file's path at build time, so signer.pfx is found
            /// in the source tree rather than the output folder.
            /// </summary>
            private static string SourceFolder([System.Runtime.CompilerServices.CallerFilePath] string path = "") => Path.GetDirectoryName(path);
        }
    }
}
