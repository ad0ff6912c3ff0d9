/*
 * The tests check a package's stored pieces: its XML configuration written and read back, the MIME
 * type of an attachment, the KAS files saved in the package folder, and an additional-information
 * file stored with its form. Every test works in its own temporary folder, which Dispose deletes
 * after FileLocker releases the files it holds there.
 */
using System;
using System.IO;
using System.Linq;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using DrukProject.Entities.Package;
using FileLockerProject;
using WzoryDrukowUstawienia;
using Xunit;

namespace BraneTor.Tests.Druk
{
    /// <summary>
    /// Only classes in the xUnit collection named FileLocker share this collection, so none of them
    /// runs alongside this one.
    /// </summary>
    [Collection("FileLocker")]
    public class PackageTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own GUID-named folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BraneTorPakiet" + Guid.NewGuid().ToString("N"));

        public PackageTests()
        {
            Directory.CreateDirectory(folder);
            // Packing code uses the shared temporary path, which may not exist yet on a clean
            // machine.
            Directory.CreateDirectory(Ustawienia.SciezkaTymczasowa);
        }

        public void Dispose()
        {
            // Locks are released first so the recursive delete is not blocked by files that
            // FileLocker still holds open.
            FileLocker.Instancja.UnlockLockedFiles(folder);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PackageConfigurationIsWrittenAndReadBack()
        {
            var package = new Package();
            var form = new PackageForm { Id = Guid.NewGuid(), IdDrukSerwis = 12, NazwaSkrocona = "CIT-8", SubdirectoryWithFiles = "cit8" };
            package.PackageForms.Add(form);
            package.AddInformationAboutOpeningLicence("KLUCZ-1");

            var status = package.ToXML(Path.Combine(folder, Ustawienia.PackageConfigFile));
            Assert.True(status.Success, status.Message + status.Details);

            // No pakiet.zip is created here; the assertions show the configuration comes back from
            // the file written into the folder.
            var read = Package.ToObject(Path.Combine(folder, "pakiet.zip"), folder);
            var readForm = read.PackageForms.Single();
            Assert.Equal(form.Id, readForm.Id);
            Assert.Equal("CIT-8", readForm.NazwaSkrocona);
            Assert.Equal(12, readForm.IdDrukSerwis);
            Assert.Equal(new[] { "KLUCZ-1" }, read.LicensesList);
            // The configuration file heads the list of files to save.
            Assert.Equal(Path.Combine(folder, Ustawienia.PackageConfigFile), read.FilesToSave().First());
        }

        [Fact]
        public void AttachmentMimeTypeIsFoundByItsExtension()
        {
            Assert.Equal("image/png", new PackageFile { SourceFileName = "skan.png" }.GetFileMimeType());
            // The uppercase ".DOC" still maps, so extensions match regardless of case; an unknown
            // extension gives an empty string, not null.
            Assert.Equal("application/msword", new PackageFile { SourceFileName = "Umowa.DOC" }.GetFileMimeType());
            Assert.Equal(string.Empty, new PackageFile { SourceFileName = "notatka.xyz" }.GetFileMimeType());
        }

        [Fact]
        public void KasFilesAreSavedIntoThePackageFolder()
        {
            var manager = new KasFilesManager();
            manager.Init(folder);

            Assert.True(manager.SaveUpoXmlFile("<UPO>1</UPO>").Success);
            // The second save replaces the first: the single file that remains holds the second
            // content.
            Assert.True(manager.SaveUpoXmlFile("<UPO>2</UPO>").Success);

            string path = manager.GetPathToTheFinancialStatementFile(FileKind.UPO_XML_FILE);
            Assert.StartsWith(manager.GetPathToTheFinancialStatementFilesDirectory(), path);
            Assert.Contains("<UPO>2</UPO>", File.ReadAllText(path));
            Assert.Single(manager.FinancialStatementFiles);
            Assert.Contains(path, manager.GetFilesToSaveInPackage());

            // Text with only whitespace is rejected, as is packing a zip path that does not exist.
            Assert.False(manager.SaveUpoXmlFile(" ").Success);
            Assert.False(manager.SaveZipFileWithStatementAndMetric(Path.Combine(folder, "brak.zip")).Success);
        }

        [Fact]
        public void AdditionalInformationFileIsStoredWithTheFormAndSavedWithThePackage()
        {
            var package = new Package { PathToExtractedPackage = folder };
            var form = new PackageForm { Id = Guid.NewGuid(), SubdirectoryWithFiles = "bilans" };
            package.PackageForms.Add(form);

            var status = form.CreateAndAddFinancialStatementAdditionalInformationEntry(package, "Informacja dodatkowa", "informacja.pdf", new byte[] { 1, 2, 3 });
            // An entry with no file name and no bytes still succeeds and counts as an entry; only
            // the first one writes a file.
            var bezPliku = form.CreateAndAddFinancialStatementAdditionalInformationEntry(package, "Sam opis", null, null);

            Assert.True(status.Success, status.Message);
            Assert.True(bezPliku.Success);
            Assert.Equal(2, form.FinancialStatementAdditionalInformation.Entries.Count);
            var entry = form.FinancialStatementAdditionalInformation.Entries[0];
            // The file's path is built from the form's extracted folder plus the
            // additional-information subdirectory; the bytes must be found there and be listed
            // among the package's files to save.
            string path = entry.File.GeneratePathToTheFile(Path.Combine(package.GetPathToExtractedFormFolder(form), ElectronicFinancialStatementSettings.AdditionalInformationFilesSubdirectoryName));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
            Assert.Contains(path, package.FilesToSave());
        }
    }
}
