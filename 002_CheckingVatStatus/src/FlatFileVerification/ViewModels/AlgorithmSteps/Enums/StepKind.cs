/*
 * Names the algorithm's steps: welcome, flat-file download, account verification and report.
 */
namespace CheckingVatStatus.FlatFileVerification.ViewModels.AlgorithmSteps.Enums
{
    public enum StepKind
    {
        WELCOME,

        DOWNLOAD_FLAT_FILE,
        VERIFY_ACCOUNTS_STATUS,

        REPORT,
    }
}
