using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using BraneTorSharedResources.Controls.Certificates;
using BraneTor.Tests.FormsWebService;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using DrukProject.ElectronicFinancialStatements.Formulas;
using DrukProject.Entities.Package;
using ElectronicFinancialStatements;
using ElectronicFinancialStatements.Helpers;
using ElectronicFinancialStatements.Signing;
using ElectronicFinancialStatements.KasApi.ApiFiles.InitRequest;
using ElectronicFinancialStatements.KasApi.Configuration;
using ElectronicFinancialStatements.Properties;
using FileLockerProject;
using ICSharpCode.SharpZipLib.Zip;
using Nordazo.XmlTools.Signatures;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.FinancialStatements
{
    // The filing window's jobs through the generators FinancialStatementMainWindowFactory gives each recipient.
    // The view model and window hold WPF-typed fields (FinancialStatementViewModel._window), so under Mono GetWindow
    // itself cannot load; the tests take the window's steps in its order. The statement XML and the file metric come
    // from the main form's calculations (OtwartyDruk.GetXmlForFinancialStatement / GetFinancialStatementFileMetricXml
    // through the forms provider): OtwartyDruk and DostawcaDrukow do not load under Mono and the form's calculations
    // assembly does not compile, so the tests start from their XML as the view model saves it.
    [Collection("FileLocker")]
    public class StatementGeneratorTests : IDisposable
    {
        private const string Statement = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<tns:JednostkaInna xmlns:tns=\"urn:test:statement\">\n  <tns:Naglowek>Bilans 2024</tns:Naglowek>\n  <tns:Kwota>1200.50</tns:Kwota>\n</tns:JednostkaInna>";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BraneTorSprawozdanie" + Guid.NewGuid().ToString("N"));
        private readonly Package package;

        public StatementGeneratorTests()
        {
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(Ustawienia.SciezkaTymczasowa);
            package = new Package { PathToExtractedPackage = folder };
            package.KasFilesManager.Init(folder);
            package.KrsFilesManager.Init(folder);
        }

        public void Dispose()
        {
            FileLocker.Instancja.UnlockLockedFiles(folder);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void StatementXml_IsSignedForKasAndKrs_AndItsSignatureIsReadBack()
        {
            var kas = new FinancialStatementAdvancedGeneratorForKas(package, null, null, new XmlSignaturesManager());
            // A package without a statement form gives no XML: no calculation unit, so no formula.
            Assert.False(kas.GenerateFinancialStatementXml(null, out FinancialStatementXmlContentInfo none).Success);
            Assert.Null(none);

            _ = FormsServiceStandIn.Service;
            var krs = new FinancialStatementAdvancedGeneratorForKrs(package, null, null, new XmlSignaturesManager(), new KrsSignaturesConfigurationChecker());
            using (var certificate = new SignerXadesEnvelopedTests.StoreCertificate())
            {
                string kasStatement = SignedStatement(kas, package.KasFilesManager, new FinancialStatementFileSizeValidatorForKas(), certificate.Public.Thumbprint);
                string krsStatement = SignedStatement(krs, package.KrsFilesManager, new FinancialStatementFileSizeValidatorAlwaysOk(), certificate.Public.Thumbprint);

                var manager = new XmlSignaturesManager();
                foreach (string path in new[] { kasStatement, krsStatement })
                {
                    XmlSignatureProperties signature = manager.GetSignaturesFromXmlFile(path).Single();
                    Assert.Equal(certificate.Public.GetNameInfo(X509NameType.SimpleName, false), signature.SubjectName);
                    Assert.Contains("1200.50", File.ReadAllText(path));
                }
                Assert.False(kas.FileHasMaxNumberOfSignatures(kasStatement));
                Assert.True(kas.FileWillHaveToManySignatures(1, ElectronicFinancialStatementSettings.MaxNumberOfSignatures));
                new SignerXadesEnveloped().GetSignaturesFromXmlDocument(krsStatement, out var krsSignatures);
                Assert.True(krs.CheckIfSignaturesContainsReferenceTransformWithUnhandledAlgorithm(krsSignatures).Success);
            }
        }

        // CreatingInitRequestInit from the zip on: the statement and metric zipped, the zip encrypted and both described in
        // the init request, the AES key wrapped for the KAS certificate. GenerateInitRequestXml (and GenerateFinishRequestXml)
        // stop here: their namespace prefix is the text placeholder #KasApiRequestEncoding, which is no XML name, so the
        // request is not written, signed or sent to the KAS stand-in; KasApiClientTests sends requests of this shape.
        [Fact]
        public void KasPackage_IsZippedEncryptedAndDescribedForTheInitRequest_SoTheServiceCanOpenIt()
        {
            var files = package.KasFilesManager;
            Assert.True(files.SaveNewFinancialStatementAsXmlFile(new FinancialStatementXmlContentInfo { StatementObjectAsXml = Statement }).Success);
            Assert.True(files.SaveNewFinancialStatementFileMetricAsXmlFile(new FinancialStatementXmlContentInfo { StatementObjectAsXml = "<Metryka><DataZatwierdzenia>2025-03-31</DataZatwierdzenia></Metryka>" }).Success);
            var generator = new FinancialStatementAdvancedGeneratorForKas(package, null, null, new XmlSignaturesManager());
            var service = new X509Certificate2(Path.Combine(SourceFolder(), "..", "XmlTools", "signer.pfx"), (string)null, X509KeyStorageFlags.Exportable);
            Settings.Default["KasApiCertificate"] = Convert.ToBase64String(service.RawData);

            string work = Path.Combine(folder, "praca");
            Directory.CreateDirectory(work);
            string zip = Path.Combine(work, ElectronicFinancialStatementApiFileNames.ZipFileNameWithStatementAndFileMetric);
            Assert.True(generator.CreateZipFileWithStatementFiles(new[] { files.GetPathToTheFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE), files.GetPathToTheFinancialStatementFile(FileKind.FILE_METRIC_XML_FILE) }, zip).Success);
            Assert.True(files.SaveZipFileWithStatementAndMetric(zip).Success);
            var request = new InitRequest();
            generator.FillInitRequestForZipFile(request, files.GetFinancialStatementFile(FileKind.ZIP_FILE_WITH_STATEMENT_AND_METRIC));

            string encrypted = Path.Combine(work, ElectronicFinancialStatementApiFileNames.EncryptedZipFileNameWithStatementAndFileMetric);
            Assert.True(generator.CreateEncryptedZipFileWithStatementAndMetricFiles(zip, encrypted, out byte[] key, out byte[] iv).Success);
            Assert.True(files.CheckEncryptedZipFileSize(new FileInfo(encrypted)).Success);
            Assert.True(files.SaveEcryptedZipFileWithStatementAndMetric(encrypted).Success);
            generator.FillInitRequestForEncryptedZipFile(request, files.GetFinancialStatementFile(FileKind.ENCRYPTED_ZIP_FILE_WITH_STATEMENT_AND_METRIC), key, iv,
                new X509Certificate2(ConfigCreator.Get(false).CertificateBytes));

            // What the service does with the request: unwrap the key, decrypt the upload, check it against the package's hashes.
            byte[] upload = File.ReadAllBytes(files.GetPathToTheFinancialStatementFile(FileKind.ENCRYPTED_ZIP_FILE_WITH_STATEMENT_AND_METRIC));
            Assert.Equal(upload.Length.ToString(), request.PackageSignature.FileSignatureList.FileSignature.FileHash.FileSize);
            Assert.Equal(Convert.ToBase64String(SHA256.Create().ComputeHash(upload)), request.PackageSignature.FileSignatureList.FileSignature.FileHash.HashSHA.Value);
            byte[] unwrapped = service.GetRSAPrivateKey().Decrypt(Convert.FromBase64String(request.Encryption.EncryptionKey.Value), RSAEncryptionPadding.Pkcs1);
            byte[] packageBytes;
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(unwrapped, Convert.FromBase64String(request.Encryption.EncryptionInitializationVector.Value)))
            {
                packageBytes = decryptor.TransformFinalBlock(upload, 0, upload.Length);
            }
            Assert.Equal(request.PackageSignature.FileHash.FileSize, packageBytes.Length.ToString());
            Assert.Equal(request.PackageSignature.FileHash.HashMD5.Value, Convert.ToBase64String(MD5.Create().ComputeHash(packageBytes)));
            using (var content = new ZipFile(new MemoryStream(packageBytes)))
            {
                Assert.Equal(new[] { ElectronicFinancialStatementApiFileNames.ElectronicFinancialStatementApiXmlFileName, ElectronicFinancialStatementApiFileNames.FileMetricXmlFileName },
                    content.Cast<ZipEntry>().Select(entry => entry.Name));
            }
        }

        // As the signing window: the certificate chosen from CurrentUser\My by its thumbprint, the file signed in place.
        private static string SignedStatement(FinancialStatementAdvancedGenerator generator, FilesManager files, IFinancialStatementFileSizeValidator validator, string thumbprint)
        {
            var content = new FinancialStatementXmlContentInfo { StatementObjectAsXml = Statement };
            Assert.True(validator.CheckFinancialStatementXmlContentMaxSize(content.StatementObjectAsXml).Success);
            Assert.True(files.SaveNewFinancialStatementAsXmlFile(content).Success);
            FinancialStatementFile file = files.GetFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE);
            string path = files.GetPathToTheFinancialStatementFile(file);
            Assert.False(generator.FileHasMaxNumberOfSignatures(path));

            var certificates = new CertificatesCollectionViewModel();
            certificates.FillCertificatesCollection(StoreLocation.CurrentUser, StoreName.My);
            certificates.SelectedCertificateInformation = certificates.Certificates.Single(c => c.Thumbprint == thumbprint);
            var status = generator.SignXml(path, path, certificates.GetCertificate(X509FindType.FindByThumbprint, certificates.SelectedCertificateInformation.Thumbprint, StoreLocation.CurrentUser, StoreName.My), validator);
            Assert.True(status.Success, status.Message + " " + status.Details);
            files.UpdateInformationAboutSignedXmlFile(file);
            Assert.NotNull(file.SignedFileHashInfo);
            return path;
        }

        private static string SourceFolder([System.Runtime.CompilerServices.CallerFilePath] string path = "") => Path.GetDirectoryName(path);
    }
}
