/*
 * Drives a step-by-step wizard for checking VAT status: a StepsManager tracks the current step,
 * and each move forward or back runs DoThingsBasedOnCurrentStep to start that step's work in the
 * matching child view model. The welcome step gathers subject info, the download step prepares the
 * flat file, the verification step checks accounts against that file's location, and the report
 * step swaps the wizard for an accounts-status dialog. Navigation commands stay disabled while a
 * download or verification is running. ParentWindow is used for help keywords and for closing, so
 * it is passed in through SetParentWindowInViewModels.
 */
using System;
using System.Windows;
using System.Windows.Input;

using CheckingVatStatus.FlatFileVerification.ViewModels.AlgorithmSteps;
using CheckingVatStatus.FlatFileVerification.Interfaces;
using WpfHelper;
using CheckingVatStatus.FlatFileVerification.ViewModels.AlgorithmSteps.Enums;
using WPFMessages;
using System.Windows.Controls;
using Nordazo.WpfCommandsApi;

namespace CheckingVatStatus.FlatFileVerification.ViewModels
{
    public class FlatFileViewModel : BaseViewModel
    {
        /// <summary>
        /// Callback passed to the accounts-status window factory when the report step opens it; it
        /// stays null with the parameterless constructor.
        /// </summary>
        private readonly Action<int> subjectOpen;

        /// <summary>
        /// Builds default child view models but leaves the data providers and subjectOpen unset and
        /// starts no step action.
        /// </summary>
        public FlatFileViewModel()
        {
            this.StepsManager = new StepsManager();
            this.DownloadFlatFileViewModel = new DownloadFlatFileViewModel();
            this.WelcomeViewModel = new WelcomeViewModel();
            this.VerifyAccountsStatusViewModel = new VerifyAccountsStatusViewModel();
        }

        public FlatFileViewModel(StepsManager stepsManager, ISubjectDataProvider subjectDataProvider, 
            ISubjectCountDataProvider subjectCountDataProvider, IWelcomeViewModel welcomeViewModel, 
            IDownloadFlatFileViewModel downloadFlatFileViewModel, 
            IVerifyAccountsStatusViewModel verifyAccountsStatusViewModel, Action<int> subjectOpen)
        {
            this.StepsManager = stepsManager;
            this.SubjectDataProvider = subjectDataProvider;
            this.SubjectCountDataProvider = subjectCountDataProvider;
            this.WelcomeViewModel = welcomeViewModel;
            this.DownloadFlatFileViewModel = downloadFlatFileViewModel;
            this.VerifyAccountsStatusViewModel = verifyAccountsStatusViewModel;
            this.subjectOpen = subjectOpen;

            // Runs the action for whatever step the supplied StepsManager starts on, so the first
            // step's work begins as soon as the view model exists.
            this.DoThingsBasedOnCurrentStep();
        }

        /// <summary>
        /// Passes the same window to every child view model so each one can refer to the wizard's
        /// window.
        /// </summary>
        public void SetParentWindowInViewModels(Window parentWindow)
        {
            this.ParentWindow = parentWindow;
            this.WelcomeViewModel.ParentWindow = parentWindow;
            this.DownloadFlatFileViewModel.ParentWindow = parentWindow;
            this.VerifyAccountsStatusViewModel.ParentWindow = parentWindow;
        }

        public StepsManager StepsManager { get; set; }
        public ISubjectDataProvider SubjectDataProvider { get; }
        public ISubjectCountDataProvider SubjectCountDataProvider { get; }
        public IWelcomeViewModel WelcomeViewModel { get; }
        public IDownloadFlatFileViewModel DownloadFlatFileViewModel { get; }
        public IVerifyAccountsStatusViewModel VerifyAccountsStatusViewModel { get; }

        void DoThingsBasedOnCurrentStep()
        {
            switch (StepsManager.CurrentStep.StepKind)
            {
                case StepKind.WELCOME:
                    this.WelcomeViewModel.GetInfoAboutSubjects();
                    break;
                case StepKind.DOWNLOAD_FLAT_FILE:
                    WpfHelper.WpfHelper.SetHelpKeyword(ParentWindow, "CB339CA8-A065-4304-BE77-10DF46A84AC1");
                    this.DownloadFlatFileViewModel.FlatFileDownloading(null);
                    break;
                case StepKind.VERIFY_ACCOUNTS_STATUS:
                    WpfHelper.WpfHelper.SetHelpKeyword(ParentWindow, "467355DF-B85E-47C0-9471-B8A367B72F8C");
                    // Reads the location produced by the download step, so verification depends on
                    // that step having run earlier in the sequence.
                    this.VerifyAccountsStatusViewModel.VerifyAccounts
                    (
                        this.DownloadFlatFileViewModel.FlatFileLocation
                    );
                    break;
                case StepKind.REPORT:
                    this.AccountsStatusOpenWindow();
                    break;
            }

        }

        /// <summary>
        /// Runs on the application dispatcher so the wizard closes before the modal accounts-status
        /// dialog is shown; if the factory returns null, the wizard is closed and nothing else
        /// opens.
        /// </summary>
        private void AccountsStatusOpenWindow()
        {

            Application.Current.Dispatcher.Invoke(new Action(delegate
            {
                ParentWindow.Close();
                var dlgCommand = AccountsStatus.AccountsStatusWindowFactory.GetWindow(this.subjectOpen);
                if (dlgCommand != null) {
                    dlgCommand.Owner = Application.Current.MainWindow;
                    dlgCommand.ShowDialog();
                }
            }));
        }

        public bool ThereIsMoreThanOneStep
        {
            get
            {
                // StepsManager has a public setter, so it is checked for null before the step
                // count is read.
                return StepsManager != null && this.StepsManager.ThereIsMoreThanOneStep;
            }
        }

        private void PreviousStep()
        {
            StepsManager.MoveToThePreviousStep();
            this.DoThingsBasedOnCurrentStep();
        }

        private bool CanExecutePreviosStepCommand()
        {
            // Going back is also blocked while either long-running operation is still in progress.
            return this.StepsManager.CanDisplayPreviousStep()
                && !DownloadFlatFileViewModel.PreparingFlatFileIsInProgress
                && !VerifyAccountsStatusViewModel.CheckingAccountsIsInProgress;
        }
        private void NextStep()
        {
            StepsManager.MoveToTheNextStep();
            this.DoThingsBasedOnCurrentStep();
        }
        private bool CanExecuteNextStepCommand()
        {
            // Hands the status flags from the child view models to StepsManager, which decides
            // whether the current step is complete enough to advance.
            return this.StepsManager.CanDisplayNextStep
                (
                    WelcomeViewModel.ThereWasErrorGettingInitialDataFromDatabase, 
                    WelcomeViewModel.ThereAreAnySubjectsToCheck,
                    DownloadFlatFileViewModel.FlatFileIsReady,
                    VerifyAccountsStatusViewModel.AccountVerificationFinished
                )
                && !DownloadFlatFileViewModel.PreparingFlatFileIsInProgress
                && !VerifyAccountsStatusViewModel.CheckingAccountsIsInProgress;
        }

        public ICommand PreviousStepCommand
        {
            get
            {
                // A new command object is created on each read; the command parameter is ignored.
                return new GenericRelayCommand<Object>(param => PreviousStep(),
                    canExecute => CanExecutePreviosStepCommand());
            }
        }

        public ICommand NextStepCommand
        {
            get
            {
                return new GenericRelayCommand<Object>(param => NextStep(),
                    canExecute => CanExecuteNextStepCommand());
            }
        }
    }
}
