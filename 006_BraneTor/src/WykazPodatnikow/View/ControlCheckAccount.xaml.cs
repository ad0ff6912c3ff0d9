/*
 * Checks whether a bank account number belongs to a subject, identified by NIP or REGON as chosen
 * with the radio buttons. One provider object is both this control's DataContext and the store
 * that the handlers read inputs from and write results to. A check first validates the date, the
 * searched value and the account number. It then opens a modal checking window and copies that
 * window's result into the provider. After that it colours the status text and asks the view model
 * for the subject report. Later edits to the text boxes or the date wipe the result once a status
 * exists, and Escape closes the parent window.
 */
using BazaKontrahentowProject.Enums;
using CheckingVatStatus.Enums;
using DostawcaDrukowProject.Calculations.Helpers;
using BraneTor.Podmioty.Windows;
using BraneTor.WykazPodatnikow.Interfaces;
using BraneTor.WykazPodatnikow.ViewModel;
using ExceptionExtensionProject;
using StatusOperacji;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using KonwerteryProject;

namespace BraneTor.WykazPodatnikow.View
{
    /// <summary>
    /// Interaction logic for ControlCheckAccount.xaml
    /// </summary>
    public partial class ControlCheckAccount : UserControl
    {
        #region Fields and properties of class

        #region Fields

        /// <summary>
        /// Zawiera dane do sprawdzenia statusu
        /// </summary>
        private readonly MainViewModel _mainViewModel;

        /// <summary>
        /// Zawiela przetwarzane dane do pobierania danych z bazy
        /// </summary>
        private ISubjectStatusProvide _inputDataSubjectStatus;

        /// <summary>
        /// Sprawdza poprawność wprowadzanych danych
        /// </summary>
        private readonly FormsDataValidator _formsDataValidator;
        #endregion

        #region Properties

        /// <summary>
        /// Replacing the provider through this setter after construction does not update
        /// DataContext or the view model, which both keep the instance passed to the constructor.
        /// </summary>
        public ISubjectStatusProvide SubjectStatusProvider
        {
            get { return _inputDataSubjectStatus; }
            set { _inputDataSubjectStatus = value; }
        }
        #endregion

        #endregion

        #region Constructors 

        /// <summary>
        /// DataContext is set before InitializeComponent so the XAML bindings start on the
        /// provider. ClearData must come after InitializeComponent because it recolours
        /// textBoxStatus. The report date is assigned after the reset, so the control always starts
        /// with the current time. The view model is created last, from the same provider.
        /// </summary>
        public ControlCheckAccount(ISubjectStatusProvide subjectStatusProvider)
        {
            _formsDataValidator = new FormsDataValidator();
            SubjectStatusProvider = subjectStatusProvider;
            DataContext = SubjectStatusProvider;
            InitializeComponent();
            ClearData();
            SubjectStatusProvider.ReportDate = DateTime.Now;
            checkingAccountUsingNipRadioButton.IsChecked = true;
            _mainViewModel = new MainViewModel(subjectStatusProvider);
        }

        #endregion

        #region Handlers

        /// <summary>
        /// The method text is the enum description of the current account status. When the provider
        /// holds neither a NIP nor a REGON, the typed search text fills the one that matches the
        /// chosen API method. The KRS is passed on unchanged.
        /// </summary>
        private void HyperlinkVatStatusOnClick(object sender, RoutedEventArgs e)
        {
            string method = new EnumToDescriptionConverter()
                .Convert(SubjectStatusProvider.AccountStatus, typeof(AccountStatusKind), null, null)?.ToString();
            string value = SubjectStatusProvider.SubjectNip;
            string regon = SubjectStatusProvider.SubjectRegon;
            string krs = SubjectStatusProvider.SubjectKrs;

            // Example: NIP and REGON both empty, method CHECK_BANK_ACCOUNT_BY_REGON, textbox
            // "123456785" gives value empty and regon "123456785". If either identifier is set,
            // the textbox is ignored.
            if (string.IsNullOrEmpty(value) && string.IsNullOrEmpty(regon))
            {
                if (SubjectStatusProvider.VatStatusApiMethod == VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_NIP)
                    value = textBoxAccountStatusSearchedValue.Text;
                else if (SubjectStatusProvider.VatStatusApiMethod == VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_REGON)
                    regon = textBoxAccountStatusSearchedValue.Text;
            }

            var getReportStatus = _mainViewModel.GetStatusReport(method, value, regon, krs);

            if (!getReportStatus.Success)
                WPFMessages.Error.Show(getReportStatus.Message, getReportStatus.Details, SubjectStatusProvider.ParentWindow);
        }

        private void CheckAccountClick(object sender, RoutedEventArgs e)
        {
            CheckAccount();
        }

        /// <summary>
        /// Runs the whole check and then takes keyboard focus away from the text boxes. Once
        /// neither box has focus, its TextChanged handler fails the focus test, so later non-user
        /// updates to the text do not wipe the result just loaded.
        /// </summary>
        private void CheckAccount()
        {
            Status status = CheckStatus();

            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBoxAccountStatusSearchedValue), null);
            Keyboard.ClearFocus();
            SubjectStatusProvider.ParentWindow.Focus();

            // A failed check clears the partial data again before the error is shown. A cancelled
            // check counts as success and shows nothing.
            if (!status.Success)
            {
                ClearData();
                WPFMessages.Error.Show(status.Message, status.Details, SubjectStatusProvider.ParentWindow);
            }
        }

        /// <summary>
        /// Returns at the first failed rule, in this order: date, searched value, account number,
        /// then the window result. Any earlier result is cleared on entry, so a failure never
        /// leaves stale data on screen.
        /// </summary>
        private Status CheckStatus()
        {
            ClearData();

            var getSatusStatus = new Status(true);

            try
            {
                var reportDate = SubjectStatusProvider.ReportDate;
                // A missing date passes. Only a date later than now is rejected, so a past date
                // such as a month ago is accepted.
                if (reportDate.HasValue && reportDate > DateTime.Now)
                {
                    getSatusStatus.Success = false;
                    getSatusStatus.Message = "Wskazana data jest większa niż dzisiejsza data";
                    return getSatusStatus;
                }

                // The searched value is checked only for the NIP and REGON methods. Any other
                // method goes straight to the account number rules.
                if (SubjectStatusProvider.VatStatusApiMethod == VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_NIP)
                {
                    if (string.IsNullOrWhiteSpace(SubjectStatusProvider.SearchedValue))
                    {
                        getSatusStatus.Success = false;
                        getSatusStatus.Message = "Nie podano wartości do przeszukania";
                        return getSatusStatus;
                    }
                    // Validation uses the trimmed value, but the window below receives
                    // SearchedValue untrimmed.
                    if (!_formsDataValidator.NipIsValid(SubjectStatusProvider.SearchedValue?.Trim()))
                    {
                        getSatusStatus.Success = false;
                        getSatusStatus.Message = "Nieprawidłowy format NIP!";
                        return getSatusStatus;
                    }
                }
                else if (SubjectStatusProvider.VatStatusApiMethod == VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_REGON)
                {
                    if (string.IsNullOrWhiteSpace(SubjectStatusProvider.SearchedValue))
                    {
                        getSatusStatus.Success = false;
                        getSatusStatus.Message = "Niepodano wartości do przeszukania";
                        return getSatusStatus;
                    }
                    if (!_formsDataValidator.RegonIsValid(SubjectStatusProvider.SearchedValue?.Trim()))
                    {
                        getSatusStatus.Success = false;
                        getSatusStatus.Message = "Nieprawidłowy format REGON!";
                        return getSatusStatus;
                    }
                }

                if (string.IsNullOrWhiteSpace(SubjectStatusProvider.AccountNumber))
                {
                    getSatusStatus.Success = false;
                    getSatusStatus.Message = "Nie podano numeru rachunku bankowego";
                    return getSatusStatus;
                }
                if (!_formsDataValidator.BankAccountNumberIsValid(SubjectStatusProvider.AccountNumber?.Trim()))
                {
                    getSatusStatus.Success = false;
                    getSatusStatus.Message = "Nieprawidłowy format numeru bankowego!";
                    return getSatusStatus;
                }

                // The last argument tells the window which lookup to make. ShowDialog blocks until
                // the window closes, and only then is VatStatusResult read.
                var window = new WindowCheckingVatStatus(SubjectStatusProvider.SearchedValue,
                    SubjectStatusProvider.AccountNumber, SubjectStatusProvider.ReportDate, true, SubjectStatusProvider.VatStatusApiMethod)
                {
                    Owner = SubjectStatusProvider.ParentWindow
                };
                window.ShowDialog();
                var vatStatus = window.VatStatusResult;
                if (vatStatus == null)
                {
                    getSatusStatus.Success = false;
                    getSatusStatus.Message = "Wystąpił nieoczekiwany błąd";
                    getSatusStatus.Details = "Nie otrzymano wyniku sprawdzenia statusu";
                    return getSatusStatus;
                }
                // Cancelling returns the success status created at the start, so no error message
                // appears and the data cleared on entry stays empty.
                if (vatStatus.WasCanceled)
                {
                    return getSatusStatus;
                }
                if (!vatStatus.Status.Success)
                {
                    getSatusStatus.Success = false;
                    getSatusStatus.Message = vatStatus.Status.Message;
                    getSatusStatus.Details = vatStatus.Status.Details;
                    return getSatusStatus;
                }

                // QueryDate is only overwritten when the result carries one; otherwise the
                // provider keeps its previous value.
                reportDate = vatStatus.QueryDate;
                if (reportDate.HasValue)
                    SubjectStatusProvider.QueryDate = reportDate.Value;

                // Setting ThereAreStatus lets the date and text-change handlers clear this result
                // when the inputs change later.
                SubjectStatusProvider.ThereAreStatus = true;
                SubjectStatusProvider.AccountStatus = vatStatus.AccountStatusKind;
                SubjectStatusProvider.VatStatusResult = vatStatus;
                SubjectStatusProvider.WorkingAddress = vatStatus.WorkingAddress;
                SubjectStatusProvider.ResidenceAddress = vatStatus.ResidenceAddress;
                SubjectStatusProvider.RegistrationDate = vatStatus.RegistrationDate;
                SubjectStatusProvider.RegistrationDenialDate = vatStatus.RegistrationDenialDate;
                SubjectStatusProvider.RegistractionDenialBasis = vatStatus.RegistractionDenialBasis;
                SubjectStatusProvider.RemovalDate = vatStatus.RemovalDate;
                SubjectStatusProvider.RemovalBasis = vatStatus.RemovalBasis;
                SubjectStatusProvider.RestorationDate = vatStatus.RestorationDate;
                SubjectStatusProvider.RestorationBasis = vatStatus.RestorationBasis;
                SubjectStatusProvider.SubjectNip = vatStatus.Nip;

                // Only RACHUNEK_PRZYPISANY_DO_PODATNIKA turns the status text green; every other
                // kind turns it red.
                textBoxStatus.Foreground = SubjectStatusProvider.VatStatusResult.AccountStatusKind == AccountStatusKind.RACHUNEK_PRZYPISANY_DO_PODATNIKA
                    ? Brushes.Green
                    : Brushes.Red;

                // A report failure is shown here and does not change the returned status, so the
                // account result stays on screen.
                var getReportStatus = GetStatusReport();
                if (!getReportStatus.Success)
                {
                    WPFMessages.Error.Show(getReportStatus.Message, getReportStatus.Details, SubjectStatusProvider.ParentWindow);
                }
            }
            catch (Exception exception)
            {
                // Any exception, including one raised inside the dialog, becomes a generic failure
                // carrying the exception details, and CheckAccount clears the data.
                getSatusStatus.Success = false;
                getSatusStatus.Message = "Wystąpił nieoczekiwany błąd";
                getSatusStatus.Details = exception.ErrorInfo();
            }
            return getSatusStatus;
        }

        private Status GetStatusReport()
        {
            return _mainViewModel.SubjectGetDataFromGus();
        }

        /// <summary>
        /// Saves the subject through the view model and shows only failures.
        /// </summary>
        private void SubjectCreateOnClick(object sender, RoutedEventArgs e)
        {
            Status saveStatus = _mainViewModel.SubjectAddToDatabase();
            if (!saveStatus.Success)
            {
                WPFMessages.Error.Show(saveStatus.Message, saveStatus.Details, SubjectStatusProvider.ParentWindow);
            }
        }

        /// <summary>
        /// Called when the NIP radio button is checked, which the constructor does at start-up. It
        /// selects the NIP lookup used by CheckStatus and the report handler.
        /// </summary>
        private void CheckAccountByOnChecked(object sender, RoutedEventArgs e)
        {
            SubjectStatusProvider.VatStatusApiMethod = VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_NIP;
        }

        private void CheckAccountByRegonOnChecked(object sender, RoutedEventArgs e)
        {
            SubjectStatusProvider.VatStatusApiMethod = VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_REGON;
        }

        /// <summary>
        /// Forwards to CheckAccountClick, so both entry points run the same check.
        /// </summary>
        private void CheckAccountOnClick(object sender, RoutedEventArgs e)
        {
            CheckAccountClick(sender, e);
        }

        /// <summary>
        /// Escape anywhere in the control closes the parent window; every other key is ignored.
        /// </summary>
        private void ControlCheckAccountOnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                return;
            SubjectStatusProvider.ParentWindow.Close();
        }

        /// <summary>
        /// Return copies the typed text into the provider before checking, so the check uses what
        /// is in the box even if the binding has not yet pushed it to the source.
        /// </summary>
        private void TextBoxAccountStatusSearchedValueOnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;
            SubjectStatusProvider.SearchedValue = textBoxAccountStatusSearchedValue.Text;
            CheckAccountClick(sender, new RoutedEventArgs());
        }

        /// <summary>
        /// A date change only clears data once a status exists; before that it changes nothing.
        /// </summary>
        private void DatePickerPickerOnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!SubjectStatusProvider.ThereAreStatus)
                return;
            ClearData();
        }

        private void TextBoxAccountNumberOnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;
            SubjectStatusProvider.AccountNumber = textBoxAccountNumber.Text;
            CheckAccountClick(sender, new RoutedEventArgs());
        }

        /// <summary>
        /// Only an edit made while the box has focus or keyboard focus clears an existing status.
        /// Programmatic text changes, such as an import, leave it alone.
        /// </summary>
        private void TextBoxAccountStatusSearchedValueOnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!textBoxAccountStatusSearchedValue.IsFocused)
            {
                if (!textBoxAccountStatusSearchedValue.IsKeyboardFocused)
                    return;
            }
            if (!SubjectStatusProvider.ThereAreStatus)
                return;
            ClearData();
        }

        /// <summary>
        /// Same rule as the search box, with the status test made first.
        /// </summary>
        private void TextBoxAccountNumberOnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!SubjectStatusProvider.ThereAreStatus)
                return;
            if (textBoxAccountNumber.IsFocused)
                ClearData();
            else if (textBoxAccountNumber.IsKeyboardFocused)
                ClearData();
        }

        #endregion

        /// <summary>
        /// Resets the provider and the status colour. It touches textBoxStatus, so it cannot run
        /// before InitializeComponent.
        /// </summary>
        private void ClearData()
        {
            _inputDataSubjectStatus.DataReset();

            textBoxStatus.Foreground = Brushes.Black;
        }

        /// <summary>
        /// A failed fetch is reported; a successful fetch with a null contractor means nothing was
        /// chosen and changes nothing. Otherwise the search value and account number are replaced.
        /// </summary>
        private void ButtonImportSubject_OnClick(object sender, RoutedEventArgs e)
        {
            var result = _mainViewModel.KontrahentPobierz(out var kontrahent);

            if (!result.Success)
            {
                WPFMessages.Error.Show(result.Message, result.Details, SubjectStatusProvider.ParentWindow);
                return;
            }

            if (kontrahent == null)
                return;

            ClearData();
            SubjectStatusProvider.SearchedValue = null;
            // The identifier follows the checked radio button. Example: NIP chosen but the
            // contractor has only a REGON leaves SearchedValue null, and the account number is
            // still copied.
            if (checkingAccountUsingNipRadioButton.IsChecked == true && !string.IsNullOrEmpty(kontrahent.Nip))
                SubjectStatusProvider.SearchedValue = kontrahent.Nip;
            else if (checkingAccountUsingRegonRadioButton.IsChecked == true && !string.IsNullOrEmpty(kontrahent.Regon))
                SubjectStatusProvider.SearchedValue = kontrahent.Regon;
            // The account number is always overwritten, even with a null or empty value from the
            // contractor.
            SubjectStatusProvider.AccountNumber = kontrahent.BankAccountNumber;
        }
    }
}
