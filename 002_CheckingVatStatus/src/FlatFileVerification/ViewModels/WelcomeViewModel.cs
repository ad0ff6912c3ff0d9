/*
 * Gathers the subject counts shown before a check starts and decides whether there is anything to
 * check. GetInfoAboutSubjects asks the count provider, in order, for all subjects, those that
 * cannot be checked, and those whose status does not need an update, going on only while each step
 * succeeds and leaves something to count. From these it derives how many need an update and sets
 * ThereAreAnySubjectsToCheck. A failed status or an exception sets
 * ThereWasErrorGettingInitialDataFromDatabase and shows an error dialog over ParentWindow.
 */
using CheckingVatStatus.FlatFileVerification.Entities;
using CheckingVatStatus.FlatFileVerification.Interfaces;
using CheckingVatStatus.FlatFileVerification.Messages;
using ExceptionExtensionProject;
using CyvoLin;
using StatusOperacji;
using System;
using System.ComponentModel;
using WPFMessages;

namespace CheckingVatStatus.FlatFileVerification.ViewModels
{
    public class WelcomeViewModel : BaseViewModel, IWelcomeViewModel
    {
        /// <summary>
        /// Leaves SubjectCountDataProvider null; GetInfoAboutSubjects then throws on its first call
        /// and reports this through its catch block.
        /// </summary>
        public WelcomeViewModel()
        {
        }

        public WelcomeViewModel(ISubjectCountDataProvider subjectCountDataProvider)
        {
            SubjectCountDataProvider = subjectCountDataProvider;
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; each setter below calls it only
        /// when the value actually changes.
        /// </summary>
        private void NotifyPropertyChanged(object sender, string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Fields with info about subjects

        /// <summary>
        /// Set only by InformAboutErrorGettingInitialDataFromDatabase and never cleared in this
        /// class.
        /// </summary>
        private bool thereWasErrorGettingInitialDataFromDatabase;
        public bool ThereWasErrorGettingInitialDataFromDatabase
        {
            get
            {
                return this.thereWasErrorGettingInitialDataFromDatabase;
            }
            set
            {
                if (this.thereWasErrorGettingInitialDataFromDatabase != value)
                {
                    this.thereWasErrorGettingInitialDataFromDatabase = value;
                    NotifyPropertyChanged(this, "ThereWasErrorGettingInitialDataFromDatabase");
                }
            }
        }

        private bool accountsWasVerified;
        public bool AccountsWasVerified
        {
            get
            {
                return this.accountsWasVerified;
            }
            set
            {
                if (this.accountsWasVerified != value)
                {
                    this.accountsWasVerified = value;
                    NotifyPropertyChanged(this, "AccountsWasVerified");
                }
            }
        }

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

        /// <summary>
        /// Counted against the current server or local time, so its value depends on the moment
        /// GetInfoAboutSubjects runs.
        /// </summary>
        private int numberOfSubjectsThatAccountStatusDontNeedToBeUpdated;
        public int NumberOfSubjectsThatAccountStatusDontNeedToBeUpdated
        {
            get
            {
                return this.numberOfSubjectsThatAccountStatusDontNeedToBeUpdated;
            }
            set
            {
                if (this.numberOfSubjectsThatAccountStatusDontNeedToBeUpdated != value)
                {
                    this.numberOfSubjectsThatAccountStatusDontNeedToBeUpdated = value;
                    NotifyPropertyChanged(this, "NumberOfSubjectsThatAccountStatusDontNeedToBeUpdated");
                }
            }
        }

        /// <summary>
        /// Derived rather than fetched; GetInfoAboutSubjects computes it from the other three
        /// counts.
        /// </summary>
        private int numberOfSubjectsThatAccountStatusNeedToBeUpdated;
        public int NumberOfSubjectsThatAccountStatusNeedToBeUpdated
        {
            get
            {
                return this.numberOfSubjectsThatAccountStatusNeedToBeUpdated;
            }
            set
            {
                if (this.numberOfSubjectsThatAccountStatusNeedToBeUpdated != value)
                {
                    this.numberOfSubjectsThatAccountStatusNeedToBeUpdated = value;
                    NotifyPropertyChanged(this, "NumberOfSubjectsThatAccountStatusNeedToBeUpdated");
                }
            }
        }

        private bool thereAreAnySubjectsToCheck;
        public bool ThereAreAnySubjectsToCheck
        {
            get
            {
                return this.thereAreAnySubjectsToCheck;
            }
            set
            {
                if (this.thereAreAnySubjectsToCheck != value)
                {
                    this.thereAreAnySubjectsToCheck = value;
                    NotifyPropertyChanged(this, "ThereAreAnySubjectsToCheck");
                }
            }
        }

        #endregion

        #region Dependency properties

        public ISubjectCountDataProvider SubjectCountDataProvider { get; }

        #endregion

        #region Get info about subjects methods

        /// <summary>
        /// The status variable keeps the last provider status so the catch block can reuse it. The
        /// uncheckable count is fetched only when there is at least one subject, and the update
        /// counts only when there are more subjects than uncheckable ones. When these steps are
        /// skipped, the derived count and ThereAreAnySubjectsToCheck keep their earlier values,
        /// which are zero and false on a fresh instance.
        /// </summary>
        public void GetInfoAboutSubjects()
        {
            Status status = null;
            try
            {
                SubjectsCountProviderResult subjectsCountProviderResult = SubjectCountDataProvider.CountAllSubjects();
                status = subjectsCountProviderResult.Status;
                if (!status.Success)
                {
                    InformAboutErrorGettingInitialDataFromDatabase(status);
                    return;
                }

                NumberOfAllSubjects = subjectsCountProviderResult.SubjectsCount;
                if (NumberOfAllSubjects > 0)
                {
                    subjectsCountProviderResult = SubjectCountDataProvider.CountSubjectsThatCantBeChecked();
                    status = subjectsCountProviderResult.Status;
                    if (!status.Success)
                    {
                        InformAboutErrorGettingInitialDataFromDatabase(status);
                        return;
                    }

                    NumberOfSubjectsThatAccountCantBeChecked = subjectsCountProviderResult.SubjectsCount;
                    if (NumberOfAllSubjects > NumberOfSubjectsThatAccountCantBeChecked)
                    {
                        subjectsCountProviderResult = SubjectCountDataProvider.CountSubjectsThatAccountStatusDontNeedToBeUpdated(DateTimeProvider.GetCurrentDateTimeFromServerOrLocalSystem().CurrentDateTime.Value);
                        status = subjectsCountProviderResult.Status;
                        if (!status.Success)
                        {
                            InformAboutErrorGettingInitialDataFromDatabase(status);
                            return;
                        }
                        NumberOfSubjectsThatAccountStatusDontNeedToBeUpdated = subjectsCountProviderResult.SubjectsCount;

                        // Example: 100 subjects, 20 that cannot be checked and 50 already up to
                        // date leave 30 to update, so ThereAreAnySubjectsToCheck becomes true; a
                        // result of 0 makes it false.
                        NumberOfSubjectsThatAccountStatusNeedToBeUpdated = NumberOfAllSubjects - NumberOfSubjectsThatAccountCantBeChecked -
                            NumberOfSubjectsThatAccountStatusDontNeedToBeUpdated;
                        ThereAreAnySubjectsToCheck = NumberOfSubjectsThatAccountStatusNeedToBeUpdated > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // If the exception comes before the first provider call returns, status is null
                // and a new failed Status is made. Otherwise the last provider status object is
                // changed in place, and its message is replaced with the general failure text.
                if (status == null)
                    status = new Status(false);
                status.Success = false;
                status.Message = WelcomeStepMessages.GettingInfoFailed;
                status.Details = ExceptionExtension.ErrorInfo(ex);
                InformAboutErrorGettingInitialDataFromDatabase(status);
            }
        }

        /// <summary>
        /// Sets the error flag before showing the dialog, which is opened directly rather than
        /// through the dispatcher used in VerifyAccountsStatusViewModel.
        /// </summary>
        private void InformAboutErrorGettingInitialDataFromDatabase(Status status)
        {
            ThereWasErrorGettingInitialDataFromDatabase = true;
            Error.Show(status.Message, status.Details, ParentWindow);
        }

        #endregion
    }
}
