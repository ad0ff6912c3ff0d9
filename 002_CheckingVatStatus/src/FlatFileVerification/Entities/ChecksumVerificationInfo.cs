/*
 * Holds the result of a flat file checksum check for the caller: the status, whether the hash
 * matched, the file name, the freshness flag and the action kind chosen for a failed check.
 */
using CheckingVatStatus.FlatFileVerification.Enums;
using StatusOperacji;

namespace CheckingVatStatus.FlatFileVerification.Entities
{
    public class ChecksumVerificationInfo
    {
        public Status ChecksumVerificationStatus { get; set; }
        public bool VerificationFinishedSuccessfully { get; set; }
        public bool ChecksumIsCorrect { get; set; }
        public string FileName { get; set; }
        public bool FileIsUpToDate { get; set; }
        public ChecksumFailedActionKind ChecksumFailedActionKind { get; set; }

        public ChecksumVerificationInfo()
        {
            // The status starts as a success, and FlatFileChecksumVerificator replaces it with the
            // real result before reporting.
            ChecksumVerificationStatus = new Status(true);
        }
    }
}
