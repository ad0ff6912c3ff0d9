/*
 * Holds the state of one taxpayer lookup for a WPF window: the searched value, the subject's
 * identifiers and name, VAT and account check results, registry dates and addresses, and flags
 * that drive what the window enables. Most setters raise PropertyChanged through
 * NotifyPropertyChanged, and only when the new value differs from the stored one. Some properties
 * are plain storage and raise nothing, so bindings to them are not refreshed when they change. The
 * two windows are fixed in the constructor. DataReset clears the subject-specific fields between
 * lookups but leaves the account data, status kinds, searched value and dates of the query and
 * report as they are.
 */
using CheckingVatStatus.Entitites;
using BraneTor.Annotations;
using BraneTor.Okna;
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;
using BazaKontrahentowProject.Enums;
using CheckingVatStatus.Enums;
using BraneTor.WykazPodatnikow.Interfaces;
using GUSApiManager.Entities;

namespace BraneTor.WykazPodatnikow.ViewModel
{
    public class SubjectStatusProvider : ISubjectStatusProvide, System.ComponentModel.INotifyPropertyChanged
    {
        #region INotifyPropertyChanged

        /// <summary>
        /// The field target applies NonSerialized to the event's backing field, so subscribed
        /// handlers are left out if the object is serialized.
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected void NotifyPropertyChanged(string info)
        {
            // With no handler attached the event is null, and the check skips raising it.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        #endregion

        /// <summary> Konstruktor dostawcy informacji</summary>
        public SubjectStatusProvider(OknoGlowneAplikacja oknoGlowneAplikacja, Window parentWindow)
        {
            // Both windows have private setters, so this constructor is the only place they are
            // set.
            OknoGlowneAplikacja = oknoGlowneAplikacja;
            ParentWindow = parentWindow;
            //
            AccountNumbers = new ObservableCollection<string>();
        }

        /// <summary> Lista numerów rachunków </summary>
        protected ObservableCollection<string> accountNumbers;
        /// <summary>
        /// The setter raises no PropertyChanged, so a binding to this property does not see a
        /// replacement collection, only changes to the contents of the current one.
        /// </summary>
        public ObservableCollection<string> AccountNumbers { get {return accountNumbers; } set { accountNumbers = value; } }

        /// <summary> Metoda sprawdzania statusu </summary>
        protected VatStatusApiMethod vatStatusApiMethod;
        public VatStatusApiMethod VatStatusApiMethod { get { return vatStatusApiMethod; } set { vatStatusApiMethod = value; } }

        /// <summary> Status VAT </summary>
        protected VatStatusKind vatStatus;
        /// <summary>
        /// The equality check keeps repeated assignments of the same status from raising redundant
        /// notifications.
        /// </summary>
        public VatStatusKind VatStatus { get { return vatStatus; } set { if (vatStatus != value) { vatStatus = value; NotifyPropertyChanged("VatStatus"); } } }

        /// <summary> Nazwa podmiotu</summary>
        protected string subjectName;
        public string SubjectName
        {
            get { return subjectName; }
            // String comparison here is by value, so assigning an equal string held in a different
            // instance raises nothing.
            set { if (subjectName != value) { subjectName = value; NotifyPropertyChanged("SubjectName"); } }
        }

        /// <summary> Wyszukiwana wartość</summary>
        protected string searchedValue;
        public string SearchedValue
        {
            get { return searchedValue; }
            set { if (searchedValue != value) { searchedValue = value; NotifyPropertyChanged("SearchedValue"); } }
        }

        /// <summary> Regon podmiotu</summary>
        protected string subjectRegon;
        public string SubjectRegon
        {
            get { return subjectRegon; }
            set
            {
                if (subjectRegon != value)
                {
                    subjectRegon = value;
                    NotifyPropertyChanged("SubjectRegon");
                }
            }
        }

        /// <summary> NIP podmiotu</summary>
        protected string subjectNip;
        public string SubjectNip { get { return subjectNip; } set { if (subjectNip != value) { subjectNip = value; NotifyPropertyChanged("SubjectNip"); } } }

        /// <summary> KRS podmiotu</summary>
        protected string subjectKrs;
        public string SubjectKrs { get { return subjectKrs; } set { if (subjectKrs != value) { subjectKrs = value; NotifyPropertyChanged("SubjectKrs"); } } }

        /// <summary> Numer rachunku bankowego</summary>
        protected string accountNumber;
        public virtual string AccountNumber
        {
            get { return accountNumber; }
            // The incoming value is compared before whitespace is stripped, then stored without
            // any whitespace (spaces, tabs and line breaks all match \s), so "12 3456 7890" is
            // stored as "1234567890". Null, empty and whitespace-only values are stored unchanged.
            // A spaced form of the number already stored passes the check, stores the same digits
            // again and raises a notification.
            set { if (accountNumber != value) { accountNumber = string.IsNullOrWhiteSpace(value) ? value : Regex.Replace(value, @"[\s]", string.Empty); NotifyPropertyChanged("AccountNumber"); } }
        }

        /// <summary> Czy podmiot można dodać do bazy?</summary>
        protected bool subjectCanBeAddedToDatabase;
        /// <summary>
        /// Raises a notification on change, so window elements bound to this flag follow it.
        /// </summary>
        public bool SubjectCanBeAddedToDatabase { get { return subjectCanBeAddedToDatabase; } set { if (subjectCanBeAddedToDatabase != value) { subjectCanBeAddedToDatabase = value; NotifyPropertyChanged("SubjectCanBeAddedToDatabase"); } } }

        /// <summary> Dane podmiotu pobrane z GUS </summary>
        protected Data subjectDataFromGus;
        /// <summary>
        /// Plain storage that DataReset sets back to null, with no notification.
        /// </summary>
        public Data SubjectDataFromGus { get { return subjectDataFromGus; } set { subjectDataFromGus = value; } }

        /// <summary> Data ostatniej aktualizacji bazy</summary>
        protected DateTime? reportDate;
        /// <summary>
        /// Nullable comparison treats null and any date as different, so clearing or first setting
        /// the date both notify.
        /// </summary>
        public DateTime? ReportDate { get { return reportDate; } set { if (reportDate != value) { reportDate = value; NotifyPropertyChanged("ReportDate"); } } }

        /// <summary> Data zapytania</summary>
        protected DateTime queryDate;
        /// <summary>
        /// Non-nullable, so until assigned it holds DateTime.MinValue. DataReset does not touch it.
        /// </summary>
        public DateTime QueryDate { get { return queryDate; } set { if (queryDate != value) { queryDate = value; NotifyPropertyChanged("QueryDate"); } } }

        /// <summary> Wynik sprawdzenia numeru rachunku</summary>
        protected VatStatusResult vatStatusResult;
        /// <summary>
        /// Holds the raw check result without notifying. DataReset sets it to null.
        /// </summary>
        public VatStatusResult VatStatusResult { get { return vatStatusResult; } set { vatStatusResult = value; } }

        ///<summary> Okno główne aplikacji </summary>
        protected OknoGlowneAplikacja oknoGlowneAplikacja;
        /// <summary>
        /// Exposed publicly for reading, but assignable only inside this class.
        /// </summary>
        public OknoGlowneAplikacja OknoGlowneAplikacja { get { return oknoGlowneAplikacja; } private set { oknoGlowneAplikacja = value; } }

        ///<summary> Okno macierzyste </summary>
        protected Window parentWindow;
        public Window ParentWindow { get { return parentWindow; } private set { parentWindow = value; } }

        /// <summary> Informacja, że status jest dostępny</summary>
        protected bool thereAreStatus;
        /// <summary>
        /// Notifies on change, so elements bound to it can react when status data becomes available
        /// or DataReset clears it.
        /// </summary>
        public bool ThereAreStatus { get { return thereAreStatus; } set { if (thereAreStatus != value) { thereAreStatus = value; NotifyPropertyChanged("ThereAreStatus"); } } }

        /// <summary>Informacja, że podmiot posiada numery rachunków </summary>
        protected bool subjectHaveAccountNumbers;
        /// <summary>
        /// Not touched by DataReset, so it keeps its last value across resets.
        /// </summary>
        public bool SubjectHaveAccountNumbers { get { return subjectHaveAccountNumbers; } set { if (subjectHaveAccountNumbers != value) { subjectHaveAccountNumbers = value; NotifyPropertyChanged("SubjectHaveAccountNumbers"); } } }

        /// <summary> Informacja, że pola można wypełniać </summary>
        protected bool fieldsCanBeEdited;
        /// <summary>
        /// DataReset sets this first, so bound input fields go read-only before the other values
        /// are cleared.
        /// </summary>
        public bool FieldsCanBeEdited { get { return fieldsCanBeEdited; } set { if (fieldsCanBeEdited != value) { fieldsCanBeEdited = value; NotifyPropertyChanged("FieldsCanBeEdited"); } } }

        /// <summary> Status konta</summary>
        protected AccountStatusKind accountStatus;
        /// <summary>
        /// Not cleared by DataReset, like VatStatus.
        /// </summary>
        public AccountStatusKind AccountStatus { get { return accountStatus; } set { if (accountStatus != value) { accountStatus = value; NotifyPropertyChanged("AccountStatus"); } } }

        /// <summary>Resetuje wszystkie ustawienia w tym obiekcie do wartosci domyślnych </summary>
        public virtual void DataReset()
        {
            FieldsCanBeEdited = false;
            SubjectCanBeAddedToDatabase = false;
            VatStatusResult = null;
            SubjectDataFromGus = null;
            SubjectCanBeAddedToDatabase = false;
            // Setting these to null raises a notification only for properties that currently hold
            // a value.
            SubjectName = null;
            SubjectNip = null;
            SubjectRegon = null;
            SubjectKrs = null;
            ThereAreStatus = false;

            // The address, date and basis properties below have plain setters, so clearing them
            // raises no PropertyChanged and bound controls keep showing the old values until they
            // read the properties again.
            WorkingAddress = null;
            ResidenceAddress = null;
            RegistrationDate = null;
            RegistrationDenialDate = null;
            RegistractionDenialBasis = null;
            RemovalDate = null;
            RemovalBasis = null;
            RestorationDate = null;
            RestorationBasis = null;
        }

        ///<summary> Adres stałego miejsca prowadzenia działalności albo zamieszkania </summary>
        protected string workingAddress;
        /// <summary>
        /// Plain storage with no change notification, like every address, date and basis property
        /// that follows.
        /// </summary>
        public string WorkingAddress { get { return workingAddress; } set { workingAddress = value; } }

        ///<summary> Adres siedziby </summary>
        protected string residenceAddress;
        public string ResidenceAddress { get { return residenceAddress; } set { residenceAddress = value; } }

        ///<summary> Data rejestacji </summary>
        protected DateTime? registrationDate;
        public DateTime? RegistrationDate { get { return registrationDate; } set { registrationDate = value; } }

        ///<summary> Data zawieszenia </summary>
        protected DateTime? registrationDenialDate;
        /// <summary>
        /// Nullable, so null means no such date is recorded. DataReset sets it to null.
        /// </summary>
        public DateTime? RegistrationDenialDate { get { return registrationDenialDate; } set { registrationDenialDate = value; } }

        ///<summary> Powód zawieszenia </summary>
        protected string registractionDenialBasis;
        public string RegistractionDenialBasis { get { return registractionDenialBasis; } set { registractionDenialBasis = value; } }

        ///<summary> Data wykreślenia </summary>
        protected DateTime? removalDate;
        public DateTime? RemovalDate { get { return removalDate; } set { removalDate = value; } }

        ///<summary> Powód wykreślenia </summary>
        protected string removalBasis;
        public string RemovalBasis { get { return removalBasis; } set { removalBasis = value; } }

        ///<summary> Data wznowienia </summary>
        protected DateTime? restorationDate;
        public DateTime? RestorationDate { get { return restorationDate; } set { restorationDate = value; } }

        ///<summary> Powód wznowienia </summary>
        protected string restorationBasis;
        /// <summary>
        /// Last of the fields cleared by DataReset, and like the others in this group it is null
        /// after a reset.
        /// </summary>
        public string RestorationBasis { get { return restorationBasis; } set { restorationBasis = value; } }
    }
}
