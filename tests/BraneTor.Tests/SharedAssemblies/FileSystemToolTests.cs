using System;
using System.IO;
using Nordazo.FileSystemTools;
using Xunit;

namespace BraneTor.Tests.SharedAssemblies
{
    public class FileSystemToolTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder named by a fresh GUID. Dispose removes it
        /// recursively.
        /// </summary>
        private readonly string _katalog = Path.Combine(Path.GetTempPath(), "FileSystemToolTests_" + Guid.NewGuid().ToString("N"));

        public FileSystemToolTests()
        {
            Directory.CreateDirectory(_katalog);
        }

        public void Dispose()
        {
            Directory.Delete(_katalog, true);
        }

        [Fact]
        public void FileMovedOverAnother()
        {
            var zrodlo = Path.Combine(_katalog, "nowy.dzip");
            var cel = Path.Combine(_katalog, "paczka.dzip");
            File.WriteAllText(zrodlo, "nowa");
            File.WriteAllText(cel, "stara");

            // The destination already exists, and the move must replace it.
            var status = FileSystemTool.MoveAndReplaceFile(zrodlo, cel, false, "błąd");

            Assert.True(status.Success);
            Assert.False(File.Exists(zrodlo));
            Assert.Equal("nowa", File.ReadAllText(cel));
            // Only the destination remains, with no leftover copy of either file.
            Assert.Single(Directory.GetFiles(_katalog));
        }

        [Fact]
        public void FailedMoveKeepsTheDestinationAndReportsTheMessage()
        {
            var cel = Path.Combine(_katalog, "paczka.dzip");
            File.WriteAllText(cel, "stara");

            // With the source missing, the move fails, the given text becomes the message, and the
            // existing destination is left unchanged.
            var status = FileSystemTool.MoveAndReplaceFile(Path.Combine(_katalog, "brak.dzip"), cel, false, "Nie można podmienić pliku");

            Assert.False(status.Success);
            Assert.Equal("Nie można podmienić pliku", status.Message);
            Assert.Equal("stara", File.ReadAllText(cel));
        }
    }
}
