using System;
using System.IO;
using FileLockerProject;
using Xunit;

namespace BraneTor.Tests.SmallParts
{
    /// <summary>
    /// Same collection as PakowanieTests, because both use the one FileLocker.Instancja.
    /// </summary>
    [Collection("FileLocker")]
    public class FileLockerTests : IDisposable
    {
        private readonly string _katalog = Path.Combine(Path.GetTempPath(), "FileLockerTests_" + Guid.NewGuid().ToString("N"));

        public FileLockerTests()
        {
            Directory.CreateDirectory(_katalog);
        }

        public void Dispose()
        {
            // With no path, every file the singleton holds is released before the folder is
            // deleted.
            FileLocker.Instancja.UnlockLockedFiles();
            Directory.Delete(_katalog, true);
        }

        [Fact]
        public void FileLockedAndUnlocked()
        {
            var plik = Path.Combine(_katalog, "druk.xml");
            File.WriteAllText(plik, "<a/>");

            // FileShare.None keeps every other open out until the stream is unlocked.
            var fs = FileLocker.Instancja.LockFileStream(plik, FileMode.Open, FileAccess.ReadWrite, FileShare.None);

            // The locker hands back the very stream it opened, looked up by path.
            Assert.Same(fs, FileLocker.Instancja.GetFileStream(plik));
            Assert.Throws<IOException>(() => File.ReadAllText(plik));

            // Unlock returns true for a tracked path, and the path is then forgotten.
            Assert.True(FileLocker.Instancja.UnlockFileStream(plik));
            Assert.Null(FileLocker.Instancja.GetFileStream(plik));
            Assert.Equal("<a/>", File.ReadAllText(plik));
        }

        [Fact]
        public void FilesOfDirectoryLockedAndUnlockedByPath()
        {
            Directory.CreateDirectory(Path.Combine(_katalog, "pod"));
            File.WriteAllText(Path.Combine(_katalog, "1.txt"), "1");
            File.WriteAllText(Path.Combine(_katalog, "pod", "2.txt"), "2");

            // Files in subfolders are locked as well.
            FileLocker.Instancja.LockFilesInDirectory(_katalog, FileMode.Open, FileAccess.Read);

            Assert.NotNull(FileLocker.Instancja.GetFileStream(Path.Combine(_katalog, "pod", "2.txt")));

            // Unlocking by folder path also releases files in its subfolders.
            FileLocker.Instancja.UnlockLockedFiles(_katalog);

            Assert.Null(FileLocker.Instancja.GetFileStream(Path.Combine(_katalog, "1.txt")));
            Assert.Null(FileLocker.Instancja.GetFileStream(Path.Combine(_katalog, "pod", "2.txt")));
        }

        [Fact]
        public void CopyStreamCopiesAndRewindsOrReportsError()
        {
            var wejscie = new MemoryStream(new byte[10000]);
            var wyjscie = new MemoryStream();

            // After copying, the output is rewound to 0 so it can be read at once.
            var status = FileLocker.Instancja.CopyStream(wejscie, wyjscie);

            Assert.True(status.Success);
            Assert.Equal(10000, wyjscie.Length);
            Assert.Equal(0, wyjscie.Position);

            // The target is a one-byte MemoryStream opened read-only, so writing fails. The
            // failure comes back as a status with a message, not as an exception.
            var blad = FileLocker.Instancja.CopyStream(new MemoryStream(new byte[5]), new MemoryStream(new byte[1], false));
            Assert.False(blad.Success);
            Assert.False(string.IsNullOrEmpty(blad.Message));
        }
    }
}
