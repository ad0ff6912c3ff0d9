using System;
using System.IO;
using System.Linq;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments.Enums;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.Entities.Package;
using FileLockerProject;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.FinancialStatements
{
    /// <summary>
    /// FileLocker.Instancja is one shared instance, so the tests that use it are kept out of
    /// parallel runs.
    /// </summary>
    [Collection("FileLocker")]
    public class AdditionalDocumentsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BraneTorZalaczniki" + Guid.NewGuid().ToString("N"));

        public AdditionalDocumentsTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Locked files are released first, otherwise the recursive delete of the folder can
            // fail.
            FileLocker.Instancja.UnlockLockedFiles(folder);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AttachedDocument_IsListedForThePackage_ASecondOfTheSameName_AndAnOversizedPackage_AreRefused()
        {
            var manager = new KasFilesManager();
            manager.Init(folder);
            string source = Path.Combine(folder, "uchwala.pdf");
            File.WriteAllBytes(source, new byte[] { 1, 2, 3 });

            // The steps of the filing window's AddAdditionalDocument after the file is chosen.
            var check = manager.CheckAdditionalDocumentFile(source);
            Assert.True(check.Status.Success, check.Status.Message);
            string directory = manager.GetPathToTheAdditionalDocumentsDirectory();
            var file = new PackageFile(source, directory, true, false);
            Assert.True(file.CopyNewFile(source, directory).Success);
            var document = new Document { DocumentKind = AdditionalDocumentKind.UchwalaZatwierdzajacaSprawozdanie, File = file };
            manager.AdditionalDocuments.Add(document);

            string stored = manager.GetPathToTheAdditionalDocument(document);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(stored));
            Assert.Contains(stored, manager.GetFilesToSaveInPackage());

            // The same source is refused the second time because a document with that file name is
            // already listed.
            var again = manager.CheckAdditionalDocumentFile(source);
            Assert.False(again.Status.Success);
            Assert.True(again.FileNameAlreadyExist);

            string package = Path.Combine(folder, ElectronicFinancialStatementApiFileNames.EncryptedZipFileNameWithStatementAndFileMetric);
            // The setting is in MB and the check works in bytes; for example, 10 MB is 10 × 1024 ×
            // 1024 = 10,485,760 bytes.
            long limit = ElectronicFinancialStatementSettings.KasApiMaxFileSizeInMB * 1024L * 1024L;
            // SetLength sets the size without writing any content, and a package exactly at the
            // limit is accepted.
            using (var stream = File.Create(package)) stream.SetLength(limit);
            Assert.True(manager.CheckEncryptedZipFileSize(new FileInfo(package)).Success);
            // One byte over the limit is enough for the package to be refused.
            using (var stream = File.OpenWrite(package)) stream.SetLength(limit + 1);
            Assert.False(manager.CheckEncryptedZipFileSize(new FileInfo(package)).Success);
        }
    }
}
