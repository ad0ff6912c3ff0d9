
/*
 * Contract for the welcome step: GetInfoAboutSubjects loads initial subject data, and the flags
 * report errors, pending subjects and earlier verification.
 */
namespace CheckingVatStatus.FlatFileVerification.Interfaces
{
    public interface IWelcomeViewModel: IBaseViewModel
    {
        bool ThereWasErrorGettingInitialDataFromDatabase { get; set; }

        bool ThereAreAnySubjectsToCheck { get; set; }

        bool AccountsWasVerified { get; set; }

        void GetInfoAboutSubjects();
    }
}
