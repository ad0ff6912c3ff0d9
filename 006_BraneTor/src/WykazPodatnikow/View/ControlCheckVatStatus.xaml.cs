/*
 * Lets the user check a taxpayer's VAT status by NIP, REGON or bank account number, show the
 * result, and act on it. Search mode, searched value, report date and result fields all live on
 * the shared ISubjectStatusProvide object, which is both the XAML DataContext and the state the
 * MainViewModel works on. A check validates the input, opens WindowCheckingVatStatus modally,
 * copies its result onto the provider, then asks the view model for GUS data. Report,
 * add-to-database and import actions are handed to the view model, and failures are shown as error
 * dialogs over ParentWindow.
 */
using BraneTor.WykazPodatnikow.Interfaces;
using KonwerteryProject;
using CheckingVatStatus.Enums;
using BazaKontrahentowProject.Enums;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DostawcaDrukowProject.Calculations.Helpers;
using BraneTor.Podmioty.Windows;
using BraneTor.WykazPodatnikow.ViewModel;
using ExceptionExtensionProject;

namespace BraneTor.WykazPodatnikow.View
{
    public partial class ControlCheckVatStatus : UserControl
    {
        /// <summary>
        /// Built on the same provider as the control, so it reads the check results that
        /// CheckSubjectStatus writes there.
        /// </summary>
        private readonly MainViewModel ViewModel;
        /// <summary>
        /// Checks the format of NIP, REGON and bank account values before any lookup window is
        /// opened.
        /// </summary>
        private readonly FormsDataValidator FormsDataValidator;

        public ControlCheckVatStatus(ISubjectStatusProvide subjectStatusProvider)
        {
            FormsDataValidator = new FormsDataValidator();
            SubjectStatusProvider = subjectStatusProvider;
            // DataContext is set before InitializeComponent, so the XAML bindings resolve against
            // the provider from the start.
            DataContext = subjectStatusProvider;
            InitializeComponent();
            ResetStatus();
            // The report date is set after ResetStatus, so the control opens with the current time
            // as the report date.
            SubjectStatusProvider.ReportDate = DateTime.Now;
            // Checking this radio button raises its Checked handler, which sets the provider's
            // search mode to SEARCH_BY_NIP as the starting mode.
            checkingVatStatusUsingNipRadioButton.IsChecked = true;
            ViewModel = new MainViewModel(subjectStatusProvider);
            textBoxVatStatusSearchedValue.Focus();
        }

        
        /// <summary>
        /// Shared state for the control, its bindings and its view model; every handler reads and
        /// writes it.
        /// </summary>
        public ISubjectStatusProvide SubjectStatusProvider { get; set; }

        private void LinkGetVatRaport_OnClick(object sender, RoutedEventArgs e)
        {
            // Turns the VatStatus enum value into its description text, which is passed on to the
            // report.
            var currentStatusKind = new EnumToDescriptionConverter();
            var kind = currentStatusKind.Convert(SubjectStatusProvider.VatStatus, typeof(string), null, null);
            var vatStatusKind = kind?.ToString();

            var nip = SubjectStatusProvider.SubjectNip;
            var regon = SubjectStatusProvider.SubjectRegon;
            var krs = SubjectStatusProvider.SubjectKrs;

            // NIP and REGON are empty when no successful check has filled them, so the typed text
            // is used for whichever of the two the current mode searches by. In account mode
            // neither is filled in here.
            if (string.IsNullOrEmpty(nip) && string.IsNullOrEmpty(regon))
            {
                if (SubjectStatusProvider.VatStatusApiMethod == VatStatusApiMethod.SEARCH_BY_NIP)
                    nip = textBoxVatStatusSearchedValue.Text;
                else if (SubjectStatusProvider.VatStatusApiMethod == VatStatusApiMethod.SEARCH_BY_REGON)
                    regon = textBoxVatStatusSearchedValue.Text;
            }

            var statusResult = ViewModel.GetStatusReport(vatStatusKind, nip, regon, krs);

            if (!statusResult.Success)
            {
                WPFMessages.Error.Show(statusResult.Message, statusResult.Details, SubjectStatusProvider.ParentWindow);
            }
        }

        private void CreateSubject_Click(object sender, RoutedEventArgs e)
        {
            // The view model adds the subject to the database; only a failed status reaches the
            // user.
            var createSubjectStatus = ViewModel.SubjectAddToDatabase();
            if(createSubjectStatus.Success == false)
                WPFMessages.Error.Show(createSubjectStatus.Message, createSubjectStatus.Details, SubjectStatusProvider.ParentWindow);
        }

        private void CheckMenuHandler(object sender, RoutedEventArgs e)
        {
            CheckMenuSection();
        }

        private void CheckMenuSection()
        {
            // CheckSubjectStatus resets earlier results itself, so a new check never mixes with
            // old fields.
            var status = CheckSubjectStatus();

            // Focus is cleared after the check so that later changes to the text box's text do not
            // count as user typing, which would reset the new result in the TextChanged handler.
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBoxVatStatusSearchedValue), null);
            Keyboard.ClearFocus();

            // A cancelled lookup also returns success, so closing the lookup window keeps the
            // screen as it is.
            if (status.Success)
                return;

            ResetStatus();
            WPFMessages.Error.Show(status.Message, status.Details, SubjectStatusProvider.ParentWindow);
        }

        private void ResetStatus()
        {
            // Clears the provider's result data and returns the status text to neutral black after
            // it was green or red.
            SubjectStatusProvider.DataReset();
            textBoxStatus.Foreground = Brushes.Black;
        }

        private void ControlCheckVatStatus_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape anywhere in the control closes the whole host window.
                SubjectStatusProvider.ParentWindow.Close();
            }
        }

        private void TextBoxVatStatusSearchedValue_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // The current text is copied into SearchedValue before the check, so the check
                // uses what is on screen.
                SubjectStatusProvider.SearchedValue = textBoxVatStatusSearchedValue.Text;
                CheckMenuSection();
            }
        }

        private void DatePicker_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // ThereAreStatus is set only after a successful check, so a date change with no result
            // shown does nothing.
            if(SubjectStatusProvider.ThereAreStatus == false)
                return;
            ResetStatus();
        }

        private void TextBoxVatStatusSearchedValue_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Removes every character that is not an ASCII letter, digit or whitespace, e.g.
            // "123-456-32-18" becomes "1234563218". Whitespace stays; the validators trim only the
            // ends. When characters are removed, the assignment raises this handler again, and
            // that pass has nothing left to strip.
            textBoxVatStatusSearchedValue.Text = !string.IsNullOrWhiteSpace(textBoxVatStatusSearchedValue.Text) ? System.Text.RegularExpressions.Regex.Replace(textBoxVatStatusSearchedValue.Text, @"[^a-zA-Z0-9\s]", string.Empty) : textBoxVatStatusSearchedValue.Text;

            // Only changes made while the box has focus count as edits, so text set from code,
            // such as an import, does not clear a shown result.
            if (!textBoxVatStatusSearchedValue.IsFocused && !textBoxVatStatusSearchedValue.IsKeyboardFocused)
                return;
            if(SubjectStatusProvider.ThereAreStatus == false)
                return;
            ResetStatus();
        }

        #region Pobieranie danych do raportu

        private StatusOperacji.Status SubjectGetDataFromGus()
        {
            // Passes through to the view model; it is run after the VAT data has been copied onto
            // the provider.
            return ViewModel.SubjectGetDataFromGus();
        }

        private StatusOperacji.Status CheckSubjectStatus()
        {
            // Status starts as success and is set to failure at the first failed rule.
            ResetStatus();

            var status = new StatusOperacji.Status(true);

            try
            {
                var reportDate = SubjectStatusProvider.ReportDate;
                // A null report date skips this rule; only a future date is rejected.
                if (reportDate.HasValue && reportDate.Value > DateTime.Now)
                {
                    status.Success = false;
                    status.Message = "Data raportu nie może być późniejsza niż data bieżąca";
                    return status;
                }

                var searchedValue = SubjectStatusProvider.SearchedValue;

                // Each search mode first rejects an empty or all-whitespace value and then checks
                // the trimmed value's format. A mode other than these three goes to the lookup
                // with no checks.
                if (SubjectStatusProvider.VatStatusApiMethod == VatStatusApiMethod.SEARCH_BY_NIP)
                {
                    if (string.IsNullOrWhiteSpace(searchedValue))
                    {
                        status.Success = false;
                        status.Message = "Nie podano wartości wyszukiwania";
                        return status;
                    }

                    if (!FormsDataValidator.NipIsValid(searchedValue.Trim()))
                    {
                        status.Success = false;
                        status.Message = "Podana wartość nie odpowiada formatowi NIP";
                        return status;
                    }
                }
                else if (SubjectStatusProvider.VatStatusApiMethod == VatStatusApiMethod.SEARCH_BY_REGON)
                {
                    if (string.IsNullOrWhiteSpace(searchedValue))
                    {
                        status.Success = false;
                        status.Message = "Nie podano wartości wyszukiwania";
                        return status;
                    }

                    if (!FormsDataValidator.RegonIsValid(searchedValue.Trim()))
                    {
                        status.Success = false;
                        status.Message = "Podana wartość nie odpowiada formatowi REGON";
                        return status;
                    }
                }
                else if (SubjectStatusProvider.VatStatusApiMethod == VatStatusApiMethod.SEARCH_BY_ACCOUNT)
                {
                    if (string.IsNullOrWhiteSpace(searchedValue))
                    {
                        status.Success = false;
                        status.Message = "Nie podano wartości wyszukiwania";
                        return status;
                    }

                    if (!FormsDataValidator.BankAccountNumberIsValid(searchedValue.Trim()))
                    {
                        status.Success = false;
                        status.Message = "Podana wartość nie odpowiada formatowi numeru konta bankowego";
                        return status;
                    }
                }

                // The untrimmed SearchedValue is passed to the lookup window. ShowDialog blocks
                // until that window closes, after which its VatStatusResult is read.
                var window = new WindowCheckingVatStatus(SubjectStatusProvider.SearchedValue, null, SubjectStatusProvider.ReportDate, true, SubjectStatusProvider.VatStatusApiMethod)
                {
                    Owner = SubjectStatusProvider.ParentWindow
                };
                window.ShowDialog();
                var vatStatusResult = window.VatStatusResult;

                if (vatStatusResult == null)
                {
                    status.Success = false;
                    status.Message = "Nie udało wygenerować się statusu Czynnego Podatnika VAT";
                    status.Details = "Nie otrzymano odpowiedzi z wykazu podatników VAT";
                    return status;
                }

                // A cancelled lookup returns success with no result fields filled.
                if (vatStatusResult.WasCanceled)
                    return status;

                if (!vatStatusResult.Status.Success)
                {
                    status.Success = false;
                    status.Message = vatStatusResult.Status.Message;
                    status.Details = vatStatusResult.Status.Details;
                    return status;
                }

                if (vatStatusResult.QueryDate.HasValue)
                    SubjectStatusProvider.QueryDate = vatStatusResult.QueryDate.Value;
                // Marks that a result is shown, which lets later date or text edits reset it.
                SubjectStatusProvider.ThereAreStatus = true;
                SubjectStatusProvider.VatStatus = vatStatusResult.ResultStatusKind;
                SubjectStatusProvider.VatStatusResult = vatStatusResult;
                SubjectStatusProvider.SubjectKrs = vatStatusResult.ResultKrs;
                SubjectStatusProvider.WorkingAddress = vatStatusResult.WorkingAddress;
                SubjectStatusProvider.ResidenceAddress = vatStatusResult.ResidenceAddress;
                SubjectStatusProvider.RegistrationDate = vatStatusResult.RegistrationDate;
                SubjectStatusProvider.RegistrationDenialDate = vatStatusResult.RegistrationDenialDate;
                SubjectStatusProvider.RegistractionDenialBasis = vatStatusResult.RegistractionDenialBasis;
                SubjectStatusProvider.RemovalDate = vatStatusResult.RemovalDate;
                SubjectStatusProvider.RemovalBasis = vatStatusResult.RemovalBasis;
                SubjectStatusProvider.RestorationDate = vatStatusResult.RestorationDate;
                SubjectStatusProvider.RestorationBasis = vatStatusResult.RestorationBasis;
                SubjectStatusProvider.SubjectNip = vatStatusResult.Nip;

                // The account list is replaced only when the result holds at least one account;
                // with none, AccountNumbers is left as it was.
                if (vatStatusResult.ResultAccountNumbers != null && vatStatusResult.ResultAccountNumbers.Any())
                {
                    SubjectStatusProvider.AccountNumbers.Clear();
                    foreach (var accountNumber in vatStatusResult.ResultAccountNumbers)
                    {
                        SubjectStatusProvider.AccountNumbers.Add(accountNumber);
                    }

                    // In account mode the selected account is the one exactly equal to the
                    // searched text, so a value differing only in spaces yields null. Other modes
                    // select the first account.
                    SubjectStatusProvider.AccountNumber = SubjectStatusProvider.VatStatusApiMethod ==
                                                          VatStatusApiMethod.SEARCH_BY_ACCOUNT
                        ? SubjectStatusProvider.AccountNumbers.FirstOrDefault(a =>
                            a.Equals(SubjectStatusProvider.SearchedValue))
                        : SubjectStatusProvider.AccountNumbers.FirstOrDefault();
                    SubjectStatusProvider.SubjectHaveAccountNumbers = true;
                }

                // Green only for PODMIOT_VAT_CZYNNY; every other status kind is red.
                textBoxStatus.Foreground = SubjectStatusProvider.VatStatusResult.ResultStatusKind == VatStatusKind.PODMIOT_VAT_CZYNNY
                    ? Brushes.Green
                    : Brushes.Red;

                // A GUS failure is shown, but the returned status stays a success, so the VAT
                // result already copied onto the provider stays on screen.
                var gusStatus = SubjectGetDataFromGus();
                if (!gusStatus.Success)
                    WPFMessages.Error.Show(gusStatus.Message, gusStatus.Details, SubjectStatusProvider.ParentWindow);
            }
            catch (Exception ex)
            {
                // Any exception during validation, lookup or copying becomes a failed status with
                // the exception's error info as details. The caller then resets and shows it.
                status.Success = false;
                status.Message = "Nie udało wygenerować się statusu Czynnego Podatnika VAT";
                status.Details = ex.ErrorInfo();
            }

            return status;

        }

        #endregion

        private void CheckingVatStatusUsingNipRadioButton_OnChecked(object sender, RoutedEventArgs e)
        {
            // Changing the search mode only sets the mode; the value and any shown result are left
            // unchanged.
            SubjectStatusProvider.VatStatusApiMethod = VatStatusApiMethod.SEARCH_BY_NIP;
        }

        private void CheckingVatStatusUsingRegonRadioButton_OnChecked(object sender, RoutedEventArgs e)
        {
            SubjectStatusProvider.VatStatusApiMethod = VatStatusApiMethod.SEARCH_BY_REGON;
        }

        private void CheckingVatStatusUsingAccountRadioButton_OnChecked(object sender, RoutedEventArgs e)
        {
            SubjectStatusProvider.VatStatusApiMethod = VatStatusApiMethod.SEARCH_BY_ACCOUNT;
        }

        private void ButtonImportSubject_OnClick(object sender, RoutedEventArgs e)
        {
            // A failed status ends the import with an error dialog. A null contractor with success
            // ends it without any message.
            var subject = ViewModel.KontrahentPobierz(out var kontrahent);
        
            if (!subject.Success)
            {
                WPFMessages.Error.Show(subject.Message, subject.Details, SubjectStatusProvider.ParentWindow);
                return;
            }

            if (kontrahent == null)
                return;

            ResetStatus();
            // SearchedValue is cleared first, so it stays null when the contractor lacks the field
            // for the current mode.
            SubjectStatusProvider.SearchedValue = null;

            // Only the field for the selected mode is used, e.g. in REGON mode a contractor with
            // only a NIP leaves the search value empty.
            if (checkingVatStatusUsingNipRadioButton.IsChecked == true && !string.IsNullOrEmpty(kontrahent.Nip))
            {
                SubjectStatusProvider.SearchedValue = kontrahent.Nip;
                return;
            }

            if (checkingVatStatusUsingRegonRadioButton.IsChecked == true && !string.IsNullOrEmpty(kontrahent.Regon))
            {
                SubjectStatusProvider.SearchedValue = kontrahent.Regon;
                return;
            }

            if (checkingVatStatusUsingAccountRadioButton.IsChecked == true && !string.IsNullOrEmpty(kontrahent.BankAccountNumber))
            {
                SubjectStatusProvider.SearchedValue = kontrahent.BankAccountNumber;
            }
        }
    }
}
