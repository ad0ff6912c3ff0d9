/*
 * Checks a downloaded flat file against its SHA-512 checksum file on a background thread and
 * reports the result through a callback. The public call stores the request details and the
 * callback in fields. The worker then computes a Status, stores it in that shared info object and
 * invokes the callback. Both files are looked up in the configured flat files folder as name.json
 * and name.json.sha512sum.
 */
using CheckingVatStatus.FlatFileVerification.Entities;
using CheckingVatStatus.FlatFileVerification.Enums;
using CheckingVatStatus.FlatFileVerification.Messages;
using ExceptionExtensionProject;
using KonfiguracjaUzytkownikaProjekt;
using StatusOperacji;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;

namespace CheckingVatStatus.FlatFileVerification.Helpers
{
    public class FlatFileChecksumVerificator
    {
        /// <summary>
        /// These fields are shared with the worker thread. A second call before the first ends
        /// replaces them, and the first worker then reports into the new object.
        /// </summary>
        private ChecksumVerificationInfo checksumVerificationInfo;
        private Action<ChecksumVerificationInfo> checksumVerificationUpdateInfo;

        public void FlatFileVerifyChecksum(Action<ChecksumVerificationInfo> checksumVerificationUpdateInfo, string fileName, bool fileIsUpToDate, ChecksumFailedActionKind checksumFailedActionKind, CancellationToken cancellationToken)
        {
            checksumVerificationInfo = new ChecksumVerificationInfo { FileName = fileName, FileIsUpToDate = fileIsUpToDate, ChecksumFailedActionKind = checksumFailedActionKind };
            this.checksumVerificationUpdateInfo = checksumVerificationUpdateInfo;
            ThreadStart threadStart = new ThreadStart(() => VerifyFlatFileThread(fileName, cancellationToken));
            Thread t = new Thread(threadStart);
            t.Start();
        }

        private void VerifyFlatFileThread(string fileName, CancellationToken cancellationToken)
        {
            Status status = FlatFileVerifyChecksum(fileName, cancellationToken);
            checksumVerificationInfo.ChecksumVerificationStatus = status;
            // A cancelled check still records its status but skips the callback.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            checksumVerificationUpdateInfo.Invoke(checksumVerificationInfo);
        }

        private Status FlatFileVerifyChecksum(string fileName, CancellationToken cancellationToken)
        {
            // The status starts as a failure and Success is set only after every check passes, so
            // each early return reports a failure with its own Details text.
            Status status = new Status(false);
            try
            {                
                if (cancellationToken.IsCancellationRequested)
                {
                    return new Status(false);
                }
                string flatFilePath = Path.Combine(KonfiguracjaUzytkownika.Instancja.KonfiguracjaPlikPlaski.GetFlatFilesPath(), $"{fileName}.json");
                string flatFileChecksumPath = Path.Combine(KonfiguracjaUzytkownika.Instancja.KonfiguracjaPlikPlaski.GetFlatFilesPath(), $"{fileName}.json.sha512sum");

                if (!File.Exists(flatFilePath))
                {
                    status.Message = GettingFlatFileMessages.CheckChecksumError;
                    status.Details = GettingFlatFileMessages.NoFlatFile;
                    return status;
                }

                if (!File.Exists(flatFileChecksumPath))
                {
                    status.Message = GettingFlatFileMessages.CheckChecksumError;
                    status.Details = GettingFlatFileMessages.NoChecksumFile;
                    return status;
                }

                // Empty file content gives null here, which is reported as NoHashInChecksumFile.
                string desiredHash = GetHashFromChecksumFile(flatFileChecksumPath);
                if (string.IsNullOrEmpty(desiredHash))
                {
                    status.Message = GettingFlatFileMessages.CheckChecksumError;
                    status.Details = GettingFlatFileMessages.NoHashInChecksumFile;
                    return status;
                }

                // The file's hash becomes lowercase hex and is compared exactly, case included,
                // with the first token of the checksum file.
                if (!DataHelper.BytesToString(GetHashSha512(flatFilePath)).Equals(desiredHash))
                {
                    status.Message = GettingFlatFileMessages.CheckChecksumError;
                    status.Details = GettingFlatFileMessages.WrongHash;
                    return status;
                }

                status.Success = true;

            }
            catch (Exception ex)
            {
                // Unexpected errors, such as an unreadable file, become a failed status with the
                // exception details.
                status.Success = false;
                status.Message = GettingFlatFileMessages.VerifyError;
                status.Details = ExceptionExtension.ErrorInfo(ex);
                return status;
            }
            return status;
        }

        private string GetHashFromChecksumFile(string filePath)
        {
            string checksum = null;
            string fileContent = File.ReadAllText(filePath);
            if (!string.IsNullOrEmpty(fileContent))
            {
                // The text before the first space is taken as the hash, and content without a
                // space is taken whole.
                checksum = fileContent.Split(' ')[0];
            }

            return checksum;
        }

        private byte[] GetHashSha512(string pathToFile)
        {
            SHA512 sha512Hash = SHA512.Create();
            using (FileStream file = File.OpenRead(pathToFile))
            {
                // ComputeHash reads the stream to its end, so the file is hashed without being
                // loaded whole into memory.
                return sha512Hash.ComputeHash(file);
            }
        }
    }
}
