using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using CheckingVatStatus.FlatFileVerification.Entities;
using CheckingVatStatus.FlatFileVerification.Enums;
using CheckingVatStatus.FlatFileVerification.Helpers;
using CheckingVatStatus.FlatFileVerification.Messages;
using KonfiguracjaUzytkownikaProjekt;
using Xunit;

namespace BraneTor.Tests.VatStatus
{
    /// <summary>
    /// The flat-file steps in the order DownloadFlatFileViewModel chains them: link, download,
    /// extraction into the configured folder, checksum.
    /// </summary>
    [Collection("Ustawienia")]
    public class FlatFileTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "flatfile-" + Guid.NewGuid().ToString("N"));
        private readonly string day = DateTime.Today.ToString("yyyyMMdd");

        public FlatFileTests()
        {
            Assert.NotNull(WhiteListStandIn.Api);
            Directory.CreateDirectory(folder);
            KonfiguracjaUzytkownika.Instancja.KonfiguracjaPlikPlaski.FlatFilesLocation = folder;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static T Wait<T>(Action<Action<T>> start, Func<T, bool> last)
        {
            var done = new TaskCompletionSource<T>();
            start(info =>
            {
                if (last(info))
                {
                    done.TrySetResult(info);
                }
            });
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(60)));
            return done.Task.Result;
        }

        private string DownloadAndExtract()
        {
            string archive = Path.Combine(folder, day + ".7z");
            var download = Wait<DownloadInfo>(
                report => new FlatFileDownloader().DownloadFlatFile(report, DownloadLinkCreator.CreateLinkUsingDate(DateTime.Today), archive, CancellationToken.None),
                info => info.DownloadDataSuccessfull || !info.DownloadStatus.Success);
            Assert.True(download.DownloadDataSuccessfull, download.DownloadStatus.Message);

            var extraction = Wait<ExtractionInfo>(
                report => new FlatFileExtractor().ExtractFlatFile(report, archive, KonfiguracjaUzytkownika.Instancja.KonfiguracjaPlikPlaski.GetFlatFilesPath(), CancellationToken.None),
                info => info.ExtractionFinishedSuccessfully || !info.ExtractionStatus.Success);
            Assert.True(extraction.ExtractionFinishedSuccessfully, extraction.ExtractionStatus.Details);
            return Path.Combine(folder, day + ".json");
        }

        private static ChecksumVerificationInfo VerifyChecksum(string name)
        {
            return Wait<ChecksumVerificationInfo>(
                report => new FlatFileChecksumVerificator().FlatFileVerifyChecksum(report, name, false, ChecksumFailedActionKind.SHOW_ERROR, CancellationToken.None),
                info => true);
        }

        [Fact]
        public void DownloadedFlatFilePassesItsChecksumAndACorruptOneFails()
        {
            string flatFile = DownloadAndExtract();
            Assert.True(VerifyChecksum(day).ChecksumVerificationStatus.Success);

            File.AppendAllText(flatFile, " ");
            var corrupt = VerifyChecksum(day).ChecksumVerificationStatus;
            Assert.False(corrupt.Success);
            Assert.Equal(GettingFlatFileMessages.WrongHash, corrupt.Details);
        }

        [Fact]
        public void DigestOfARegisteredNipAndAccountIsInTheFlatFileAndOfAnotherAccountIsNot()
        {
            string flatFile = DownloadAndExtract();
            var header = FlatFileHeaderParser.ExtractHeader(flatFile).Header.FlatFileHeader;
            Func<string, string, string> digest = (nip, account) => FlatFileSha512HashGenerator.GenerateHash(
                FlatFileSha512HashGenerator.CreateTextForHash(header.GeneratedDataDate, nip, account), header.TransformationCount);
            string text = File.ReadAllText(flatFile);

            Assert.Equal(day, header.GeneratedDataDate);
            Assert.Contains(digest("5260181596", "91105010126018955597971147"), text);
            Assert.DoesNotContain(digest("5260181596", "27114020043423667127684268"), text);
        }
    }
}
