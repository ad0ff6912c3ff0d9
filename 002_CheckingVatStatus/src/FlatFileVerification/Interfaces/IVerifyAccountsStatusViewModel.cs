/*
 * Contract for the account-verification step: VerifyAccounts takes a flat-file path, and two flags
 * report progress and completion.
 */
using System.Windows;

namespace CheckingVatStatus.FlatFileVerification.Interfaces
{
    public interface IVerifyAccountsStatusViewModel: IBaseViewModel
    {
        void VerifyAccounts(string flatFileLocation);

        bool CheckingAccountsIsInProgress { get; set; }

        bool AccountVerificationFinished { get; set; }
    }
}
