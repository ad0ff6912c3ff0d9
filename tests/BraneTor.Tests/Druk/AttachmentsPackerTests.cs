using System;
using System.IO;
using System.Linq;
using System.Threading;
using DrukProject.ExternalAttachments.AttachmentsPacker;
using Xunit;

namespace BraneTor.Tests.Druk
{
    public class AttachmentsPackerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder, which
        /// Dispose deletes.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BraneTorPacker" + Guid.NewGuid().ToString("N"));

        public AttachmentsPackerTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The file on disk gets a random .tmp name, so an archive entry name can only come from
        /// the first argument of FileToPack.
        /// </summary>
        private string Plik(string nazwa, string tresc)
        {
            string sciezka = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".tmp");
            File.WriteAllText(sciezka, tresc);
            return sciezka;
        }

        [Fact]
        public void AttachmentsArePackedUnderTheirNames()
        {
            string zip = Path.Combine(folder, "wynik.zip");
            var status = new PackerDotNetZip().Pack(new[]
            {
                new FileToPack("faktura.pdf", Plik("faktura.pdf", "pierwszy")),
                new FileToPack("umowa.txt", Plik("umowa.txt", "drugi"))
            }, zip, CancellationToken.None);

            Assert.True(status.Success, status.Message);
            using (var archiwum = Ionic.Zip.ZipFile.Read(zip))
            {
                // The entries are sorted first, because only the names are checked, not their
                // order.
                Assert.Equal(new[] { "faktura.pdf", "umowa.txt" }, archiwum.Entries.Select(e => e.FileName).OrderBy(n => n));
                using (var czytnik = new StreamReader(archiwum["umowa.txt"].OpenReader()))
                {
                    Assert.Equal("drugi", czytnik.ReadToEnd());
                }
            }
        }

        [Fact]
        public void PackingAgainToTheSameArchiveKeepsOnlyTheNewFiles()
        {
            string zip = Path.Combine(folder, "wynik.zip");
            var packer = new PackerDotNetZip();
            Assert.True(packer.Pack(new[] { new FileToPack("faktura.pdf", Plik("faktura.pdf", "pierwszy")) }, zip, CancellationToken.None).Success);

            // Packing to an existing archive path replaces the archive, so the entry from the
            // first call is gone.
            var status = packer.Pack(new[] { new FileToPack("umowa.txt", Plik("umowa.txt", "drugi")) }, zip, CancellationToken.None);

            Assert.True(status.Success, status.Message);
            using (var archiwum = Ionic.Zip.ZipFile.Read(zip))
                Assert.Equal(new[] { "umowa.txt" }, archiwum.Entries.Select(e => e.FileName));
        }

        [Fact]
        public void DuplicateForbiddenOrMissingFilesAreRefusedWithoutArchive()
        {
            string zip = Path.Combine(folder, "wynik.zip");
            var packer = new PackerDotNetZip();

            // These names differ only in case and still count as duplicates.
            var duplikaty = packer.Pack(new[] { new FileToPack("A.pdf", Plik("a", "1")), new FileToPack("a.PDF", Plik("b", "2")) }, zip, CancellationToken.None);
            var zakazana = packer.Pack(new[] { new FileToPack("moje_zalaczniki.pdf", Plik("c", "3")) }, zip, CancellationToken.None);
            var brak = packer.Pack(new[] { new FileToPack("brak.pdf", Path.Combine(folder, "brak.pdf")) }, zip, CancellationToken.None);
            // An empty list is refused as well.
            var pusto = packer.Pack(new FileToPack[0], zip, CancellationToken.None);

            Assert.False(duplikaty.Success);
            Assert.False(zakazana.Success);
            Assert.Contains("Zalaczniki", zakazana.Message);
            Assert.False(brak.Success);
            Assert.Contains("brak.pdf", brak.Message);
            Assert.False(pusto.Success);
            // None of the four refused calls may leave an archive behind.
            Assert.False(File.Exists(zip));
        }
    }
}
