/*
 * Builds the flat-file verification window together with its view models and data providers. The
 * factory creates one subject data provider and one subject count provider. It hands these same
 * instances to the step view models and to the main view model, so they all work on shared state.
 * The main view model also receives a new StepsManager, the three step view models and the
 * caller's subjectOpen callback. It is then wrapped in the window that is returned.
 */
namespace CheckingVatStatus.FlatFileVerification.Views
{
    using System;
    using CheckingVatStatus.FlatFileVerification.DataProviders;
    using CheckingVatStatus.FlatFileVerification.Interfaces;
    using CheckingVatStatus.FlatFileVerification.ViewModels;
    using CheckingVatStatus.FlatFileVerification.ViewModels.AlgorithmSteps;

    public static class FlatFileMainWindowFactory
    {
        public static FlatFileVerificationManagerWindow GetWindow(
            Action<int> subjectOpen)
        {
            // This single instance goes to both VerifyAccountsStatusViewModel and
            // FlatFileViewModel.
            SubjectDataProvider dataProvider =
                new SubjectDataProvider();

            // This single instance goes to WelcomeViewModel, VerifyAccountsStatusViewModel and
            // FlatFileViewModel.
            SubjectCountDataProvider subjectCounterDataProvider =
                new SubjectCountDataProvider();

            WelcomeViewModel welcomeViewModel =
                new WelcomeViewModel(subjectCounterDataProvider);

            DownloadFlatFileViewModel downloadFlatFileViewModel =
                new DownloadFlatFileViewModel();

            VerifyAccountsStatusViewModel verifyAccountsStatusViewModel =
                new VerifyAccountsStatusViewModel(dataProvider,
                subjectCounterDataProvider);

            FlatFileViewModel flatFileViewModel =
                new FlatFileViewModel(
                    new StepsManager(), dataProvider, subjectCounterDataProvider,
                      welcomeViewModel, downloadFlatFileViewModel, verifyAccountsStatusViewModel, subjectOpen);

            return new FlatFileVerificationManagerWindow(flatFileViewModel);
        }
    }
}
