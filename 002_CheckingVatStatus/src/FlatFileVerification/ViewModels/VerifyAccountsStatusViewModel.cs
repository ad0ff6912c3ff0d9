/*
 * Runs one check of subjects' bank accounts against a flat file and shows its progress and results
 * in a WPF window. VerifyAccounts prepares the view and stores the file location. It then builds
 * the list of subjects not yet queried today and hands it, with a fresh cancellation token, to a
 * FlatFileAccountStatusChecker, which reports back through the VerifyAccountUpdateInfo callback.
 * That callback records progress, reports an error and closes the window, or writes the results
 * back to each subject and loads summary counts from the count provider. Stopping sets
 * CheckingAccountsWasStopped before cancelling the token, and every window or dialog action in the
 * callback goes through Application.Current.Dispatcher.Invoke.
 */
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using CheckingVatStatus.FlatFileVerification.Entities;
using CheckingVatStatus.FlatFileVerification.Enums;
using CheckingVatStatus.FlatFileVerification.Helpers;
using CheckingVatStatus.FlatFileVerification.Interfaces;
using CheckingVatStatus.FlatFileVerification.Messages;
using ExceptionExtensionProject;
using Nordazo.WpfCommandsApi;
using CyvoLin;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using WPFMessages;
using WPFMessages.Entities;

namespace CheckingVatStatus.FlatFileVerification.ViewModels
{
    /// <summary>
    /// Verify accounts view model class
    /// </summary>
    public class VerifyAccountsStatusViewModel : BaseViewModel, IVerifyAccountsStatusViewModel
    {
        #region Cancellation tokens

        /// <summary>
        /// Created anew by each run in VerifySubjectsAccount and null until the first run, which
        /// ViewWindowClosed allows for with a null-conditional call.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves both providers null; GetSubjectsList and GetInfoAboutSubjectsAfterVerification
        /// dereference them, so a run needs the two-argument constructor.
        /// </summary>
        public VerifyAccountsStatusViewModel()
        {
        }

        /// <summary>
        /// Main constructor of verify accounts view model class
        /// </summary>
        /// <param name="subjectDataProvider">Subject's data provider that is responsible for selecting data from database and updating it</param>
        /// <param name="subjectCountDataProvider">Subject's data count provider that is responsible for selecting subjects count from database</param>
        public VerifyAccountsStatusViewModel(ISubjectDataProvider subjectDataProvider, ISubjectCountDataProvider subjectCountDataProvider)
        {
            SubjectDataProvider = subjectDataProvider;
            SubjectCountDataProvider = subjectCountDataProvider;
        }

        #endregion

        #region Verify accounts methods

        /// <summary>
        /// Entry point of a run. The location must be stored before VerifySubjectsAccount, which
        /// reads the field rather than taking a parameter; results then come back only through
        /// VerifyAccountUpdateInfo.
        /// </summary>
        public void VerifyAccounts(string flatFileLocation)
        {
            ConfigureUiForVerifyAccounts();
            this.flatFileLocation = flatFileLocation;
            VerifySubjectsAccount();
        }

        #endregion

        #region Configuration of graphical user interface methods

        /// <summary>
        /// Puts the view into the checking-subjects stage with its description;
        /// VerifySubjectsAccount turns the progress display on right after this.
        /// </summary>
        private void ConfigureUiForVerifyAccounts()
        {
            ShowVerifyAccountsInfoProgress = false;
            CheckingProcess = CheckAccountsProcessKind.CHECKING_SUBJECTS;
            ProcessDescription = CheckingAccountsMessages.CheckingDescritpion;
        }

        #endregion

        #region Process logic and presentation fields

        private string processDescription;
        public string ProcessDescription
        {
            get
            {
                return this.processDescription;
            }
            set
            {
                // Each setter in this class raises PropertyChanged only when the value really
                // changes, so assigning the same value twice gives at most one notification.
                if (this.processDescription != value)
                {
                    this.processDescription = value;
                    NotifyPropertyChanged(this, "ProcessDescription");
                }
            }
        }

        /// <summary>
        /// Set only by StopCheckingAccounts; VerifyAccountUpdateInfo reads it to tell a user stop
        /// from a normal result.
        /// </summary>
        private bool checkingAccountsWasStoped;
        public bool CheckingAccountsWasStopped
        {
            get
            {
                return this.checkingAccountsWasStoped;
            }
            set
            {
                if (this.checkingAccountsWasStoped != value)
                {
                    this.checkingAccountsWasStoped = value;
                    NotifyPropertyChanged(this, "CheckingAccountsWasStopped");
                }
            }
        }

        /// <summary>
        /// Becomes true once a stopped run ends without saving, so later callbacks of the same
        /// stopped run skip the dialogs and the window close.
        /// </summary>
        private bool savingWasCancelled;

        private bool accountVerificationFinished;
        public bool AccountVerificationFinished
        {
            get
            {
                return this.accountVerificationFinished;
            }
            set
            {
                if (this.accountVerificationFinished != value)
                {
                    this.accountVerificationFinished = value;
                    NotifyPropertyChanged(this, "AccountVerificationFinished");
                }
            }
        }

        private CheckAccountsProcessKind checkingProcess;
        public CheckAccountsProcessKind CheckingProcess
        {
            get
            {
                return this.checkingProcess;
            }
            set
            {
                if (this.checkingProcess != value)
                {
                    this.checkingProcess = value;
                    NotifyPropertyChanged(this, "CheckingProcess");
                }
            }
        }

        /// <summary>
        /// Size of the list built by GetSubjectsList; the stop dialog shows it with
        /// VerifiedSubjects as a count of X out of this number.
        /// </summary>
        private int numberOfSubjectsToCheck;
        public int NumberOfSubjectsToCheck
        {
            get
            {
                return this.numberOfSubjectsToCheck;
            }
            set
            {
                if (this.numberOfSubjectsToCheck != value)
                {
                    this.numberOfSubjectsToCheck = value;
                    NotifyPropertyChanged(this, "NumberOfSubjectsToCheck");
                }
            }
        }

        /// <summary>
        /// Updated from unfinished results in VerifyAccountUpdateInfo; a value above zero decides
        /// whether the stop dialog offers saving.
        /// </summary>
        private int verifiedSubjects;
        public int VerifiedSubjects
        {
            get
            {
                return this.verifiedSubjects;
            }
            set
            {
                if (this.verifiedSubjects != value)
                {
                    this.verifiedSubjects = value;
                    NotifyPropertyChanged(this, "VerifiedSubjects");
                }
            }
        }

        private int numberOfSubjectsToSave;

        public int NumberOfSubjectsToSave
        {
            get
            {
                return this.numberOfSubjectsToSave;
            }
            set
            {
                if (this.numberOfSubjectsToSave != value)
                {
                    this.numberOfSubjectsToSave = value;
                    NotifyPropertyChanged(this, "NumberOfSubjectsToSave");
                }
            }
        }

        private int savedSubjects;
        public int SavedSubjects
        {
            get
            {
                return this.savedSubjects;
            }
            set
            {
                if (this.savedSubjects != value)
                {
                    this.savedSubjects = value;
                    NotifyPropertyChanged(this, "SavedSubjects");
                }
            }
        }

        /// <summary>
        /// This and the three counters below are filled only by
        /// GetInfoAboutSubjectsAfterVerification.
        /// </summary>
        private int numberOfAllSubjects;
        public int NumberOfAllSubjects
        {
            get
            {
                return this.numberOfAllSubjects;
            }
            set
            {
                if (this.numberOfAllSubjects != value)
                {
                    this.numberOfAllSubjects = value;
                    NotifyPropertyChanged(this, "NumberOfAllSubjects");
                }
            }
        }

        private int numberOfSubjectsThatAccountCantBeChecked;
        public int NumberOfSubjectsThatAccountCantBeChecked
        {
            get
            {
                return this.numberOfSubjectsThatAccountCantBeChecked;
            }
            set
            {
                if (this.numberOfSubjectsThatAccountCantBeChecked != value)
                {
                    this.numberOfSubjectsThatAccountCantBeChecked = value;
                    NotifyPropertyChanged(this, "NumberOfSubjectsThatAccountCantBeChecked");
                }
            }
        }

        private int accountsVerifiedPositive;
        public int AccountsVerifiedPositive
        {
            get
            {
                return this.accountsVerifiedPositive;
            }
            set
            {
                if (this.accountsVerifiedPositive != value)
                {
                    this.accountsVerifiedPositive = value;
                    NotifyPropertyChanged(this, "AccountsVerifiedPositive");
                }
            }
        }

        private int accountsVerifiedNegative;
        public int AccountsVerifiedNegative
        {
            get
            {
                return this.accountsVerifiedNegative;
            }
            set
            {
                if (this.accountsVerifiedNegative != value)
                {
                    this.accountsVerifiedNegative = value;
                    NotifyPropertyChanged(this, "AccountsVerifiedNegative");
                }
            }
        }

        /// <summary>
        /// Becomes true only when all four counts in GetInfoAboutSubjectsAfterVerification succeed.
        /// </summary>
        private bool showInfoAboutVerifiedSubjects;
        public bool ShowInfoAboutVerifiedSubjects
        {
            get
            {
                return this.showInfoAboutVerifiedSubjects;
            }
            set
            {
                if (this.showInfoAboutVerifiedSubjects != value)
                {
                    this.showInfoAboutVerifiedSubjects = value;
                    NotifyPropertyChanged(this, "ShowInfoAboutVerifiedSubjects");
                }
            }
        }

        #endregion

        #region Property changed notificator

        /// <summary>
        /// Raises the event with the given sender and does nothing when no handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Show and hide progress

        private bool showVarifiyAccountsInfoProgress;
        public bool ShowVerifyAccountsInfoProgress
        {
            get
            {
                return this.showVarifiyAccountsInfoProgress;
            }
            set
            {
                if (this.showVarifiyAccountsInfoProgress != value)
                {
                    this.showVarifiyAccountsInfoProgress = value;
                    NotifyPropertyChanged(this, "ShowVerifyAccountsInfoProgress");
                }
            }
        }

        /// <summary>
        /// Set through SetCheckingAccountsInProgress, whose argument is inverted: passing false
        /// makes this true.
        /// </summary>
        private bool checkingAccountsIsInProgress;
        public bool CheckingAccountsIsInProgress
        {
            get
            {
                return this.checkingAccountsIsInProgress;
            }
            set
            {
                if (this.checkingAccountsIsInProgress != value)
                {
                    this.checkingAccountsIsInProgress = value;
                    NotifyPropertyChanged(this, "CheckingAccountsIsInProgress");
                }
            }
        }

        #endregion

        #region Accessors and constructor dependency properties

        /// <summary>
        /// Read-only, so set once by the two-argument constructor and null after the parameterless
        /// one.
        /// </summary>
        public ISubjectDataProvider SubjectDataProvider { get; }
        public ISubjectCountDataProvider SubjectCountDataProvider { get; }

        #endregion

        #region Subject's account verification

        /// <summary>
        /// Kept from VerifyAccounts for VerifySubjectsAccount to pass to the checker.
        /// </summary>
        private string flatFileLocation;

        /// <summary>
        /// Builds the subject list, publishes its size and starts the checker. Each run gets its
        /// own token source, so StopCheckingAccounts and ViewWindowClosed cancel the token of the
        /// latest run. Results arrive only through the VerifyAccountUpdateInfo callback.
        /// </summary>
        private void VerifySubjectsAccount()
        {
            ShowVerifyAccountsInfoProgress = true;
            cancellationTokenSource = new CancellationTokenSource();
            List<SubjectAccountStatus> subjectsAccountStatusList = GetSubjectsList();
            NumberOfSubjectsToCheck = subjectsAccountStatusList.Count;
            FlatFileAccountStatusChecker flatFileAccountStatusChecker = new FlatFileAccountStatusChecker();
            flatFileAccountStatusChecker.CheckAccounts(VerifyAccountUpdateInfo, subjectsAccountStatusList, flatFileLocation, cancellationTokenSource.Token);
        }

        /// <summary>
        /// Selects subjects whose status should be queried now: those with no status record, those
        /// whose record has no query date, and those last queried before the end of yesterday.
        /// Subjects queried after that cut-off are left out.
        /// </summary>
        private List<SubjectAccountStatus> GetSubjectsList()
        {
            List<SubjectAccountStatus> subjectsAccountStatusList = new List<SubjectAccountStatus>();
            SubjectsListProviderResult subjectsListProviderResult = SubjectDataProvider.GetSubjectsThatCanHaveAccountStatusUpdated();
            // Taken once, so every subject is compared with the same cut-off.
            DateTime currentDateTimeFromServerOrLocalSystem = DateTimeProvider.GetCurrentDateTimeFromServerOrLocalSystem().CurrentDateTime.Value;
            foreach (Kontrahent subject in subjectsListProviderResult.Subjects)
            {
                if (subject.KontrahentStatusKonta != null)
                {
                    if (subject.KontrahentStatusKonta.DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat.HasValue)
                    {
                        // Example: at 14:20 the cut-off is 23:59:59 of the previous day; a query
                        // made at 09:00 yesterday is earlier and is taken again, while one made at
                        // 08:00 today is not.
                        if (subject.KontrahentStatusKonta.DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat.Value < ConvertDateToEndOfLastDay(currentDateTimeFromServerOrLocalSystem))
                        {
                            subjectsAccountStatusList.Add(new SubjectAccountStatus { Subject = subject });
                            continue;
                        }
                        continue;
                    }
                    // A status record without a query date has never been queried, so the subject
                    // is taken.
                    subjectsAccountStatusList.Add(new SubjectAccountStatus { Subject = subject });
                    continue;
                }
                // Subjects with no status record at all are always taken.
                subjectsAccountStatusList.Add(new SubjectAccountStatus { Subject = subject });
            }

            return subjectsAccountStatusList;
        }

        /// <summary>
        /// Returns the last whole second of the day before date. Subtracting and then adding one
        /// day cancel out, so the value is midnight of date minus one second; for 14:20 on some day
        /// the result is 23:59:59 of the day before.
        /// </summary>
        private DateTime ConvertDateToEndOfLastDay(DateTime date)
        {
            DateTime newDate = date.Date;
            newDate = newDate.AddDays(-1);
            newDate = newDate.AddDays(1);

            return newDate.AddSeconds(-1);
        }        

        /// <summary>
        /// Callback from the checker, which first marks the run as in progress. After a user stop
        /// it offers to save partial results, or only informs when none were verified, and closes
        /// the window unless the answer was to save. A failed status shows an error and closes the
        /// window. Otherwise a finished result is saved and an unfinished one only updates
        /// VerifiedSubjects; any exception is turned into a failed Status shown through
        /// InformAboutError.
        /// </summary>
        private void VerifyAccountUpdateInfo(SubjectsAccountStatusResult subjectsStatusResult)
        {
            try
            {
                // The argument means finished, so passing false sets CheckingAccountsIsInProgress
                // to true.
                SetCheckingAccountsInProgress(false);
                if (CheckingAccountsWasStopped)
                {
                    // Once saving has been declined, further callbacks of the stopped run do
                    // nothing.
                    if (!savingWasCancelled)
                    {
                        Response questionResponse = null;
                        // Only when some subjects were verified is there anything to save; with
                        // zero, questionResponse stays null and the code goes on to close the
                        // window.
                        if (VerifiedSubjects > 0)
                        {
                            // Invoke waits for the delegate to finish, so questionResponse holds
                            // the answer before it is read below.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                questionResponse = Question.Show("Zatrzymano proces sprawdzania rachunków bankowych." +
                                    Environment.NewLine + "Poprawnie sprawdzono " + VerifiedSubjects + " z " +
                                    NumberOfSubjectsToCheck + " podmiotów." + Environment.NewLine +
                                    "Czy chcesz zapisać wyniki?", ParentWindow);
                            }));
                        }

                        else
                        {
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                Information.Show("Zatrzymano proces sprawdzania rachunków bankowych." + Environment.NewLine +
                                    "Nie sprawdzono żadnego z podmiotów." + Environment.NewLine, ParentWindow);
                            }));
                        }

                        if (questionResponse != null)
                        {
                            // Yes and OK both count as consent; any other answer leads to closing
                            // the window without saving.
                            if (questionResponse.ResponseEnum == WPFMessages.Enums.ResponseEnum.Yes 
                                || questionResponse.ResponseEnum == WPFMessages.Enums.ResponseEnum.OK)
                            {
                                SaveSubjectsData(subjectsStatusResult);
                                return;
                            }
                        }
                        // Set before closing, so a callback arriving afterwards skips this whole
                        // branch.
                        savingWasCancelled = true;
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            ParentWindow.Close();
                        }));
                    }
                }
                else
                {
                    // A failed status ends the run with an error dialog and a closed window;
                    // nothing is saved.
                    if (subjectsStatusResult.Status.Success == false)
                    {
                        InformAboutError(subjectsStatusResult.Status);
                        return;
                    }

                    // Only a result with VerificationSuccessfull true is saved; any other result
                    // just refreshes the VerifiedSubjects counter.
                    if (subjectsStatusResult.VerificationSuccessfull == true)
                    {
                        SaveSubjectsData(subjectsStatusResult);
                    }
                    else
                        VerifiedSubjects = subjectsStatusResult.VerifiedSubjects;
                }
            }
            catch(Exception ex)
            {
                // The exception text and the ExceptionExtension details are shown the same way as
                // a failed status from the checker.
                Status status = new Status(false)
                {
                    Message = ex.Message,
                    Details = ExceptionExtension.ErrorInfo(ex)
                };
                InformAboutError(status);
            }
        }

        /// <summary>
        /// Shows the error and closes the window inside one dispatcher call, so the dialog is
        /// dismissed before the window closes.
        /// </summary>
        private void InformAboutError(Status status)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Error.Show(status.Message, status.Details, ParentWindow);
                ParentWindow.Close();
            }));
        }

        /// <summary>
        /// The property receives the negation of finished. InvalidateRequerySuggested makes WPF
        /// re-query CanExecute of bound commands after the change.
        /// </summary>
        private void SetCheckingAccountsInProgress(bool finished)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                CheckingAccountsIsInProgress = !finished;
                CommandManager.InvalidateRequerySuggested();
            }));
        }

        /// <summary>
        /// Like SetCheckingAccountsInProgress, applies the change on the UI thread and re-queries
        /// commands.
        /// </summary>
        private void SetShowVerifyAccountsInfoProgress(bool show)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ShowVerifyAccountsInfoProgress = show;
                CommandManager.InvalidateRequerySuggested();
            }));
        }

        /// <summary>
        /// Like SetCheckingAccountsInProgress, applies the change on the UI thread and re-queries
        /// commands.
        /// </summary>
        private void SetAccountsWasVerified(bool wasVerified)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                AccountVerificationFinished = wasVerified;
                CommandManager.InvalidateRequerySuggested();
            }));
        }

        /// <summary>
        /// Writes results back only for subjects whose account was actually checked; the others
        /// keep their old status. Each such subject gets a status record if it had none, plus the
        /// current server or local time as query date, the report date from the result and a found
        /// or not-found status, and is saved one by one. Because the query date becomes now,
        /// GetSubjectsList leaves these subjects out of another run on the same day.
        /// </summary>
        private void SaveSubjectsData(SubjectsAccountStatusResult subjectsStatusResult)
        {
            foreach (SubjectAccountStatus subjectAccountStatus in subjectsStatusResult.SubjectsAccountStatus)
            {
                Kontrahent subject = subjectAccountStatus.Subject;
                if (subjectAccountStatus.AccountWasChecked)
                {
                    if (subject.KontrahentStatusKonta == null)
                        subject.KontrahentStatusKonta = new KontrahentStatusKonta(subject);

                    subject.KontrahentStatusKonta.DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat = DateTimeProvider.GetCurrentDateTimeFromServerOrLocalSystem().CurrentDateTime;
                    subject.KontrahentStatusKonta.DataRaportuStatusuKontaPodatnikaVat = subjectsStatusResult.VerificationDate;
                    // Anything other than true in AccountWasFound gives the not-assigned status.
                    subject.KontrahentStatusKonta.StatusKontaPodatnikaVat = subjectAccountStatus.AccountWasFound == true ? AccountStatusKind.RACHUNEK_PRZYPISANY_DO_PODATNIKA : AccountStatusKind.RACHUNEK_NIE_JEST_PRZYPISANY_DO_PODATNIKA;                    
                    Kontrahent.SubjectSave(subjectAccountStatus.Subject);
                }
            }
            // true here means finished, which clears CheckingAccountsIsInProgress; the view then
            // hides progress, marks verification finished and loads the summary counts.
            SetCheckingAccountsInProgress(true);
            SetShowVerifyAccountsInfoProgress(false);
            SetAccountsWasVerified(true);
            GetInfoAboutSubjectsAfterVerification();
        }

        #endregion

        #region Stopping accounts checking process

        /// <summary>
        /// Each read of the property creates a new RelayCommand.
        /// </summary>
        public ICommand StopCheckingAccountsCommand
        {
            get
            {
                return new RelayCommand(param => StopCheckingAccounts());
            }
        }

        /// <summary>
        /// The flag is set before cancelling, so a callback arriving after the cancel takes the
        /// stop branch in VerifyAccountUpdateInfo.
        /// </summary>
        private void StopCheckingAccounts()
        {
            CheckingAccountsWasStopped = true;
            cancellationTokenSource.Cancel();
        }

        public ICommand ViewWindowClosedCommand
        {
            get
            {
                return new RelayCommand(param => ViewWindowClosed());
            }
        }

        /// <summary>
        /// Cancels a running check when the window closes; the null-conditional covers a window
        /// closed before any run started.
        /// </summary>
        private void ViewWindowClosed()
        {
            cancellationTokenSource?.Cancel();
        }

        #endregion

        #region Methods for getting info about subjects

        /// <summary>
        /// Loads four summary counts in sequence and returns silently at the first failed status or
        /// any exception, leaving the remaining properties at their earlier values. The uncheckable
        /// count is fetched only when there are subjects, and the positive and negative counts only
        /// when not every subject is uncheckable. For example, 10 subjects with 10 uncheckable skip
        /// the last two calls, and ShowInfoAboutVerifiedSubjects stays false.
        /// </summary>
        public void GetInfoAboutSubjectsAfterVerification()
        {
            try
            {
                SubjectsCountProviderResult subjectsCountProviderResult = SubjectCountDataProvider.CountAllSubjects();
                if (!subjectsCountProviderResult.Status.Success)
                {
                    return;
                }

                NumberOfAllSubjects = subjectsCountProviderResult.SubjectsCount;
                if (NumberOfAllSubjects > 0)
                {
                    subjectsCountProviderResult = SubjectCountDataProvider.CountSubjectsThatCantBeChecked();
                    if (!subjectsCountProviderResult.Status.Success)
                    {
                        return;
                    }

                    NumberOfSubjectsThatAccountCantBeChecked = subjectsCountProviderResult.SubjectsCount;
                    if (NumberOfAllSubjects > NumberOfSubjectsThatAccountCantBeChecked)
                    {
                        subjectsCountProviderResult = SubjectCountDataProvider.CountSubjectsThatAccountStatusWasVerifiedPositive();
                        if (!subjectsCountProviderResult.Status.Success)
                        {
                            return;
                        }

                        AccountsVerifiedPositive = subjectsCountProviderResult.SubjectsCount;

                        subjectsCountProviderResult = SubjectCountDataProvider.CountSubjectsThatAccountStatusWasVerifiedNegative();
                        if (!subjectsCountProviderResult.Status.Success)
                        {
                            return;
                        }

                        AccountsVerifiedNegative = subjectsCountProviderResult.SubjectsCount;

                        ShowInfoAboutVerifiedSubjects = true;
                    }
                }
            }
            catch
            {
                return;
            }
        }

        #endregion
    }
}
