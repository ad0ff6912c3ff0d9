/*
 * Choices for a failed checksum: download again or show an error.
 */
namespace CheckingVatStatus.FlatFileVerification.Enums
{
    public enum ChecksumFailedActionKind
    {
        DOWNLOAD_AGAIN,
        SHOW_ERROR
    }
}
