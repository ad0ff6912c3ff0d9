/*
 * Stages of the account checking process: checking subjects, then saving them.
 */
namespace CheckingVatStatus.FlatFileVerification.Enums
{
    public enum CheckAccountsProcessKind
    {
        CHECKING_SUBJECTS,
        SAVING_SUBJECTS
    }
}
