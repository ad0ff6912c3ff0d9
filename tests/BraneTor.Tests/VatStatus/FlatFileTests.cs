using System;
using System.Collections.Generic;
using BazaKontrahentowProject.Entities;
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
        /// <summary>
        /// A new folder per test instance, deleted with its contents in Dispose.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "flatfile-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The archive and the extracted file are both named with this eight-digit date.
        /// </summary>
        private readonly string day = DateTime.Today.ToString("yyyyMMdd");

        public FlatFileTests()
        {
            Assert.NotNull(WhiteListStandIn.Api);
            Directory.CreateDirectory(folder);
            // This writes into the shared configuration singleton, which is why the class is in
            // the "Ustawienia" collection.
            KonfiguracjaUzytkownika.Instancja.KonfiguracjaPlikPlaski.FlatFilesLocation = folder;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Steps report through the callback, possibly many times. The first report accepted by
        /// last completes the task, and TrySetResult ignores any later ones. The test fails after
        /// 60 seconds rather than hanging.
        /// </summary>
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
            // Result is read only after Wait returned true, so it no longer blocks.
            return done.Task.Result;
        }

        private string DownloadAndExtract()
        {
            string archive = Path.Combine(folder, day + ".7z");
            // Waiting stops at success or at the first failed status, so a failure surfaces with
            // its own message instead of as a timeout.
            var download = Wait<DownloadInfo>(
                report => new FlatFileDownloader().DownloadFlatFile(report, DownloadLinkCreator.CreateLinkUsingDate(DateTime.Today), archive, CancellationToken.None),
                info => info.DownloadDataSuccessfull || !info.DownloadStatus.Success);
            Assert.True(download.DownloadDataSuccessfull, download.DownloadStatus.Message);

            var extraction = Wait<ExtractionInfo>(
                report => new FlatFileExtractor().ExtractFlatFile(report, archive, KonfiguracjaUzytkownika.Instancja.KonfiguracjaPlikPlaski.GetFlatFilesPath(), CancellationToken.None),
                info => info.ExtractionFinishedSuccessfully || !info.ExtractionStatus.Success);
            Assert.True(extraction.ExtractionFinishedSuccessfully, extraction.ExtractionStatus.Details);
            // The extracted file is expected to carry the archive's date name with a .json
            // extension.
            return Path.Combine(folder, day + ".json");
        }

        private static ChecksumVerificationInfo VerifyChecksum(string name)
        {
            // info => true takes the first report, whatever its outcome.
            return Wait<ChecksumVerificationInfo>(
                report => new FlatFileChecksumVerificator().FlatFileVerifyChecksum(report, name, false, ChecksumFailedActionKind.SHOW_ERROR, CancellationToken.None),
                info => true);
        }

        [Fact]
        public void DownloadedFlatFilePassesItsChecksumAndACorruptOneFails()
        {
            string flatFile = DownloadAndExtract();
            // The checksum is looked up by the date name, with no extension.
            Assert.True(VerifyChecksum(day).ChecksumVerificationStatus.Success);

            // One appended space is enough to change the file's hash.
            File.AppendAllText(flatFile, " ");
            var corrupt = VerifyChecksum(day).ChecksumVerificationStatus;
            Assert.False(corrupt.Success);
            Assert.Equal(GettingFlatFileMessages.WrongHash, corrupt.Details);
        }

        [Fact]
        public void AccountStatusCheckerChecksEverySubjectAndFindsRegisteredAndVirtualAccountsOfANipOnly()
        {
            string flatFile = DownloadAndExtract();
            // The same NIP appears with two accounts and only one is expected found, so the lookup
            // matches NIP and account together.
            var registered = new SubjectAccountStatus { Subject = new Kontrahent { Nip = "5260181596", BankAccountNumber = "91105010126018955597971147" } };
            var other = new SubjectAccountStatus { Subject = new Kontrahent { Nip = "5260181596", BankAccountNumber = "27114020043423667127684268" } };
            var virtualAccount = new SubjectAccountStatus { Subject = new Kontrahent { Nip = "1909378658", BankAccountNumber = "14105010126661760313721590" } };

            var result = Wait<SubjectsAccountStatusResult>(
                report => new FlatFileAccountStatusChecker().CheckAccounts(report, new List<SubjectAccountStatus> { registered, virtualAccount, other }, flatFile, CancellationToken.None),
                info => info.VerificationSuccessfull || !info.Status.Success);

            Assert.True(result.VerificationSuccessfull, result.Status.Details);
            Assert.Equal(DateTime.Today, result.VerificationDate);
            // Every subject counts as checked, including the one whose account is not found.
            Assert.Equal(3, result.SubjectsAccountStatus.FindAll(s => s.AccountWasChecked).Count);
            Assert.True(registered.AccountWasFound);
            Assert.True(virtualAccount.AccountWasFound);
            Assert.False(other.AccountWasFound);
        }
    }
}
