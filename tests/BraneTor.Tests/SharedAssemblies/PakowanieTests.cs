using System;
using System.IO;
using System.Linq;
using System.Text;
using FileLockerProject;
using ICSharpCode.SharpZipLib.Zip;
using WzoryDrukowPakowanie;
using Xunit;

namespace BraneTor.Tests.SharedAssemblies
{
    /// <summary>
    /// Shares the "FileLocker" collection with FileLockerTests, so tests using the singleton
    /// FileLocker.Instancja never run in parallel.
    /// </summary>
    [Collection("FileLocker")]
    public class PakowanieTests : IDisposable
    {
        private readonly string _katalog = Path.Combine(Path.GetTempPath(), "PakowanieTests_" + Guid.NewGuid().ToString("N"));
        private readonly Pakowanie _pakowanie;

        public PakowanieTests()
        {
            // The source holds a subfolder and a binary file with 0 and 255 bytes, to check that
            // nested paths and raw bytes survive the round trip.
            Directory.CreateDirectory(Path.Combine(_katalog, "druk", "Strony"));
            File.WriteAllText(Path.Combine(_katalog, "druk", "Druk.xml"), "<Druk nazwa=\"PIT-37\"/>");
            File.WriteAllBytes(Path.Combine(_katalog, "druk", "Strony", "1.png"), new byte[] { 1, 2, 3, 0, 255 });
            // The working folder lies inside the test folder, so Dispose removes it too.
            _pakowanie = new Pakowanie(Path.Combine(_katalog, "tmp"));
        }

        public void Dispose()
        {
            // Extracted files are left locked by FileLocker.
            FileLocker.Instancja.UnlockLockedFiles(_katalog);
            // Deletion must follow the unlock, because a file still held open would make the
            // recursive delete fail.
            Directory.Delete(_katalog, true);
        }

        [Fact]
        public void FolderPackedAndUnpackedWithContentIntact()
        {
            var paczka = Path.Combine(_katalog, "paczka.dzip");

            Assert.True(_pakowanie.Spakuj(Path.Combine(_katalog, "druk"), paczka).Success);
            var status = _pakowanie.Wypakuj(paczka, Path.Combine(_katalog, "wynik"));

            Assert.True(status.Success, status.Message);
            Assert.Equal("<Druk nazwa=\"PIT-37\"/>", File.ReadAllText(Path.Combine(_katalog, "wynik", "Druk.xml")));
            Assert.Equal(new byte[] { 1, 2, 3, 0, 255 }, File.ReadAllBytes(Path.Combine(_katalog, "wynik", "Strony", "1.png")));
            // The package starts with the marker, so it is not a plain zip.
            Assert.StartsWith("qrv89pt6b7m6p6b3r6j1g1p3", Encoding.ASCII.GetString(File.ReadAllBytes(paczka), 0, 24));
        }

        [Fact]
        public void PackageUpdatedInPlaceAndOneFileTakenOut()
        {
            var druk = Path.Combine(_katalog, "druk");
            var paczka = Path.Combine(_katalog, "paczka.dzip");
            Assert.True(_pakowanie.Spakuj(druk, paczka).Success);
            File.WriteAllText(Path.Combine(druk, "Dane.xml"), "<Dane/>");

            // Dane.xml is added and Druk.xml removed in one update. Names are made relative to the
            // last argument, so Dane.xml is stored at the root.
            var status = _pakowanie.UpdateZip(paczka, new[] { Path.Combine(druk, "Dane.xml") }, new[] { Path.Combine(druk, "Druk.xml") }, druk);
            Assert.True(status.Success, status.Message);
            Assert.True(_pakowanie.WypakujPlik("Dane.xml", paczka, Path.Combine(_katalog, "wynik")).Success);

            Assert.Equal("<Dane/>", File.ReadAllText(Path.Combine(_katalog, "wynik", "Dane.xml")));
            // Entry names use forward slashes, as zip stores them, whatever the system's
            // separator.
            Assert.Equal(new[] { "Dane.xml", "Strony/1.png" }, _pakowanie.GetDirectoryFiles(paczka, string.Empty).OrderBy(x => x));
        }

        [Fact]
        public void WrongPasswordOrMissingArchiveReportedInStatus()
        {
            var obcaPaczka = Path.Combine(_katalog, "obca.dzip");
            // A plain zip under another password and without the marker. Unpacking it must fail
            // and not throw.
            using (var zip = new ZipOutputStream(File.Create(obcaPaczka)) { Password = "inne haslo" })
            {
                zip.PutNextEntry(new ZipEntry("Druk.xml"));
                var dane = Encoding.UTF8.GetBytes("<Druk/>");
                zip.Write(dane, 0, dane.Length);
            }

            var zleHaslo = _pakowanie.Wypakuj(obcaPaczka, Path.Combine(_katalog, "wynik"));
            var brak = _pakowanie.Wypakuj(Path.Combine(_katalog, "brak.dzip"), Path.Combine(_katalog, "wynik"));

            Assert.False(zleHaslo.Success);
            Assert.False(brak.Success);
            // Only the missing-file case has its message checked.
            Assert.Contains("Nie można otworzyć pliku do odczytu.", brak.Message);
        }
    }
}
