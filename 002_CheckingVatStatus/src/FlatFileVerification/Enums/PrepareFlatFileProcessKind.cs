/*
 * Stages of preparing the flat file: downloading, extracting, verifying checksum.
 */
namespace CheckingVatStatus.FlatFileVerification.Enums
{
    public enum PrepareFlatFileProcessKind
    {
        DOWNLOADING_FILE,
        EXTRACTING_FILE,
        VERIFICATING_CHECKSUM,
    }
}
