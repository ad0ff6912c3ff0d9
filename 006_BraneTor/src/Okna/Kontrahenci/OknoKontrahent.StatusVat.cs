/*
 * Checks a contractor against the VAT status service, prints PDF reports from the results, and
 * clears those results when the identifying fields change. Each check validates the NIP, and for
 * the account check also the account number. It then opens a modal WindowCheckingVatStatus for one
 * API method, reads its VatStatusResult after the dialog closes, and either applies the result or
 * shows its error. Results are stored on Kontrahent in KontrahentStatusVat and
 * KontrahentStatusKonta; the print method reads them back, and the TextChanged handlers clear them
 * when the user edits NIP, REGON or the account number. The correspondence-address checkbox copies
 * the address after an optional confirmation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.ComponentModel;
using BazaKontrahentowProject.Entities;
using ExceptionExtensionProject;

namespace BraneTor.Okna.Kontrahenci
{
    /// <summary>
    /// Logika interakcji dla klasy OknoKontrahent.xaml
    /// </summary>
    public partial class OknoKontrahent : Window, INotifyPropertyChanged
    {
        #region Metody i funkcje zdarzeniowe

        /// <summary>
        /// Applies a successful bank-account check. It creates the account status object on first
        /// use, fills it from the result, and replaces the contractor's bank account number with
        /// the one the service returned. The account report date panel is made visible again here
        /// because ResetujStatusRachunkuBankowego hides it.
        /// </summary>
        private void wyswietlWynikSprawdzaniaStatusuCzynnegoPatnikaPodatkuVat(CheckingVatStatus.Entitites.VatStatusResult e)
        {
            if (Kontrahent.KontrahentStatusKonta == null)
            {
                Kontrahent.KontrahentStatusKonta = new KontrahentStatusKonta(Kontrahent);
            }

            Kontrahent.KontrahentStatusKonta.FillDataWithResult(e);

            Kontrahent.BankAccountNumber = e.AccountNumber;

            stackPanelAccountRaportDate.Visibility = Visibility.Visible;

            ZmienWartoscKontrolek(true);
        }
        /// <summary>
        /// Runs the taxpayer status lookup by NIP. Validation stops at the first failing rule
        /// (empty NIP, then NipIsInvalid) and shows a warning without opening the dialog. An
        /// exception from the dialog or from applying the result is shown as an error and not
        /// passed on to the click handler.
        /// </summary>
        private void sprawdzStatusCzynnegoPatnikaPodatkuVat()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(textBoxNip.Text))
                {
                    WPFMessages.Warning.Show("Brak numeru NIP.", this);
                }
                else if (NipIsInvalid)
                {
                    WPFMessages.Warning.Show("Numer NIP jest niepoprawny.", this);
                }
                else
                {
                    // Unlike the account check, the second argument is null here, because this
                    // lookup asks by NIP only.
                    BraneTor.Podmioty.Windows.WindowCheckingVatStatus window = new Podmioty.Windows.WindowCheckingVatStatus(textBoxNip.Text, null, null, false, CheckingVatStatus.Enums.VatStatusApiMethod.SEARCH_BY_NIP);
                    window.Owner = this;

                    // ShowDialog blocks until the dialog closes, so VatStatusResult is read only
                    // after it has finished; setting Owner first ties the dialog to this window.
                    window.ShowDialog();

                    CheckingVatStatus.Entitites.VatStatusResult vatStatusResult = window.VatStatusResult;

                    // A null result gets a generic message because there is no Status to show. A
                    // non-null result with Success false shows the service's own message and
                    // details.
                    if (vatStatusResult != null)
                    {
                        if (vatStatusResult.Status.Success)
                        {
                            // SprawdzStatusVat receives the result only when Status.Success is
                            // true.
                            SprawdzStatusVat(vatStatusResult);
                        }
                        else
                        {
                            WPFMessages.Error.Show(vatStatusResult.Status.Message, vatStatusResult.Status.Details, this);
                        }
                    }
                    else
                    {
                        WPFMessages.Error.Show("Błąd podczas uzyskiwania statusu kontrahenta", this);
                    }
                }
            }
            catch(Exception exception)
            {
                WPFMessages.Error.Show("Błąd podczas uzyskiwania statusu kontrahenta", exception.ErrorInfo(), this);
            }
            
        }
        /// <summary>
        /// Runs the bank-account check for the NIP and the account number currently typed. The
        /// checks run in this order: empty NIP (shown as information), invalid NIP, then empty
        /// account text; the first one that fails ends the method with a message. A successful
        /// result goes to wyswietlWynikSprawdzaniaStatusuCzynnegoPatnikaPodatkuVat, which also
        /// overwrites Kontrahent.BankAccountNumber.
        /// </summary>
        private void sprawdzStatusKontaBankowegoKontrahenta()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(textBoxNip.Text))
                {
                    WPFMessages.Information.Show("Brak numeru NIP.", this);
                }
                else if (NipIsInvalid)
                {
                    WPFMessages.Warning.Show("Numer NIP jest niepoprawny.", this);
                }
                else if (string.IsNullOrEmpty((string)textBoxAccountNumber.GetValue(TextBox.TextProperty)))
                {
                    WPFMessages.Warning.Show("Numer rachunku jest nieuzupełniony.", this);
                }
                else
                {
                    // The account number is read through the Text dependency property and passed
                    // together with the NIP, so the dialog checks this pair.
                    BraneTor.Podmioty.Windows.WindowCheckingVatStatus window = new Podmioty.Windows.WindowCheckingVatStatus(textBoxNip.Text, (string)textBoxAccountNumber.GetValue(TextBox.TextProperty), null, false, CheckingVatStatus.Enums.VatStatusApiMethod.CHECK_BANK_ACCOUNT_BY_NIP);
                    window.Owner = this;

                    window.ShowDialog();

                    CheckingVatStatus.Entitites.VatStatusResult vatStatusResult = window.VatStatusResult;

                    if (vatStatusResult != null)
                    {
                        if (vatStatusResult.Status.Success)
                        {
                            wyswietlWynikSprawdzaniaStatusuCzynnegoPatnikaPodatkuVat(vatStatusResult);
                        }
                        else
                        {
                            WPFMessages.Error.Show(vatStatusResult.Status.Message, vatStatusResult.Status.Details, this);
                        }
                    }
                    else
                    {
                        // Same outcome handling as the NIP lookup, but the result is applied to
                        // the account status and not to the VAT status.
                        WPFMessages.Error.Show("Błąd podczas ustalania statusu konta podatnika VAT", this);
                    }
                }
            }
            catch (Exception exception)
            {
                WPFMessages.Error.Show("Błąd podczas ustalania statusu konta podatnika VAT", exception.ErrorInfo(), this);
            }

        }
        /// <summary>
        /// Prints the report built from the stored taxpayer status (Subject kind).
        /// </summary>
        private void DrukujStatusPodatnikaVat_Click(object sender, RoutedEventArgs e)
        {
            drukRaportuSprawdzaniaStatusuCzynnegoPatnika
                (
                    EksportDrukow.Enums.StatusReportKind.Subject
                );
        }
        private void SprawdźStatusCzynnegoPatnikaPodatkuVat_Click(object sender, RoutedEventArgs e)
        {
            sprawdzStatusCzynnegoPatnikaPodatkuVat();
        }
        private void SprawdźStatusKontaBankowegoKontrahenta_Click(object sender, RoutedEventArgs e)
        {
            sprawdzStatusKontaBankowegoKontrahenta();
        }
        /// <summary>
        /// Prints the report built from the stored account status (SubjectAccount kind).
        /// </summary>
        private void DrukujWyciąg_Click(object sender, RoutedEventArgs e)
        {
            drukRaportuSprawdzaniaStatusuCzynnegoPatnika
                (
                    EksportDrukow.Enums.StatusReportKind.SubjectAccount
                );
        }
        /// <summary>
        /// Builds the data for one of two PDF report kinds and hands it to
        /// PdfHelper.StatusReportGenerate. Subject reads identification, addresses, registration
        /// dates and report metadata from KontrahentStatusVat, plus the status text box.
        /// SubjectAccount reads the typed account number, the account status text box and the
        /// metadata from KontrahentStatusKonta, passes no addresses and leaves registrationData
        /// null.
        /// </summary>
        private void drukRaportuSprawdzaniaStatusuCzynnegoPatnika(EksportDrukow.Enums.StatusReportKind statusReportKindFromEnum)
        {
            string rachunekKontrahenta;

            // The name printed on the report falls back to Imie1NazwiskoKontrahenta when
            // NazwaPelnaKontrahenta is null or empty. For example, a person with no full name but
            // a filled Imie1NazwiskoKontrahenta gets that value.
            if(string.IsNullOrEmpty(Kontrahent.NazwaPelnaKontrahenta))
            {
                rachunekKontrahenta = Kontrahent.Imie1NazwiskoKontrahenta;
            }
            else
            {
                rachunekKontrahenta = Kontrahent.NazwaPelnaKontrahenta;
            }

            // Both reportWhiteList and registrationData start as null and are assigned only inside
            // the branches below.
            PdfReportProject.Interfaces.IReportWhiteList reportWhiteList = null;

            PdfReportProject.RegistrationData registrationData = null;

            PdfReportProject.IdentyficationData identyficationData;

            PdfReportProject.DataForGeneratingVatStatusReport dataForGeneratingVatStatusReport;

            if (statusReportKindFromEnum == EksportDrukow.Enums.StatusReportKind.Subject)
            {
                identyficationData = new PdfReportProject.IdentyficationData
                (
                    rachunekKontrahenta,
                    Kontrahent.Nip,
                    Kontrahent.Regon,
                    Kontrahent.Krs,
                    Kontrahent.KontrahentStatusVat.WorkingAddress,
                    Kontrahent.KontrahentStatusVat.ResidenceAddress
                );

                registrationData = new PdfReportProject.RegistrationData
                (
                    Kontrahent.KontrahentStatusVat.RegistrationDate,
                    Kontrahent.KontrahentStatusVat.RegistrationDenialDate,
                    Kontrahent.KontrahentStatusVat.RegistrationDenialBasis,
                    Kontrahent.KontrahentStatusVat.RemovalDate,
                    Kontrahent.KontrahentStatusVat.RemovalBasis,
                    Kontrahent.KontrahentStatusVat.RestorationDate,
                    Kontrahent.KontrahentStatusVat.RestorationBasis
                );

                // The subject report takes the account number from the entity, which the last
                // successful account check may have overwritten. The account report takes it from
                // the text box instead.
                dataForGeneratingVatStatusReport = new PdfReportProject.DataForGeneratingVatStatusReport
                (
                    identyficationData,
                    Kontrahent.BankAccountNumber,
                    textBoxStatusPodatnikaVat.Text,
                    registrationData,
                    new PdfReportProject.ReportInfo(
                                Kontrahent.KontrahentStatusVat.DataRaportuStatusuPodatnikaVat,
                                Kontrahent.KontrahentStatusVat.DataWywolaniaZapytaniaRaportuStatusuPodatnikaVat,
                                Kontrahent.KontrahentStatusVat.IdentyfikatorZapytaniaStatusVat)
                );

                reportWhiteList = new PdfReportProject.ReportWhiteListVatStatus(dataForGeneratingVatStatusReport);
            }
            else if (statusReportKindFromEnum == EksportDrukow.Enums.StatusReportKind.SubjectAccount)
            {
                identyficationData = new PdfReportProject.IdentyficationData
                (
                    rachunekKontrahenta,
                    Kontrahent.Nip,
                    Kontrahent.Regon,
                    Kontrahent.Krs,
                    null,
                    null
                );

                // registrationData is still null at this point, so the account report is given
                // null registration data.
                dataForGeneratingVatStatusReport = new PdfReportProject.DataForGeneratingVatStatusReport
                (
                    identyficationData,
                    (string)textBoxAccountNumber.GetValue(TextBox.TextProperty),
                    textBoxAccountStatusVat.Text,
                    registrationData,
                    new PdfReportProject.ReportInfo(
                                Kontrahent.KontrahentStatusKonta.DataRaportuStatusuKontaPodatnikaVat,
                                Kontrahent.KontrahentStatusKonta.DataWywolaniaZapytaniaRaportuStatusuKontaPodatnikaVat,
                                Kontrahent.KontrahentStatusKonta.IdentyfikatorZapytaniaPrzypisaneKonto)
                );

                reportWhiteList = new PdfReportProject.ReportWhiteListAccountSignedToSubject(dataForGeneratingVatStatusReport);
            }

            StatusOperacji.Status status = PdfReportProject.PdfHelper.StatusReportGenerate(
                reportWhiteList
                );

            // Only a failure is reported; on success this method shows nothing further.
            if (status.Success == false)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);

                return;
            }
        }
        /// <summary>
        /// Strips whitespace from the account number as it changes. While the user is editing the
        /// box, it also discards any account status already obtained, because that status no longer
        /// matches the number.
        /// </summary>
        private void textBoxAccountNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            String wartoscNumeryRachunku = (string)textBoxAccountNumber.GetValue(TextBox.TextProperty);

            if (string.IsNullOrWhiteSpace(wartoscNumeryRachunku))
            {
                // Null, empty or whitespace-only text is written back unchanged, so such values
                // are not stripped.
                textBoxAccountNumber.Text = wartoscNumeryRachunku;
            }
            else
            {
                // The pattern removes whitespace only, so all digits of the account number are
                // kept. Example: "12 3456 7890" becomes "1234567890". Setting
                // Text here raises this handler again, so the value must settle after one pass.
                textBoxAccountNumber.Text = System.Text.RegularExpressions.Regex.Replace(wartoscNumeryRachunku, @"\s", string.Empty);
            }

            // The focus check limits the reset to changes made while the box has focus; text
            // changes while it is unfocused leave the stored status in place.
            if (textBoxAccountNumber.IsFocused || textBoxAccountNumber.IsKeyboardFocused)
            {
                if (this.Kontrahent.KontrahentStatusKonta != null)
                {
                    // The reset is skipped when the status is already BRAK_DANYCH, so further
                    // keystrokes do not clear it again.
                    if (this.Kontrahent.KontrahentStatusKonta.StatusKontaPodatnikaVat != BazaKontrahentowProject.Enums.AccountStatusKind.BRAK_DANYCH)
                    {
                        ResetujStatusRachunkuBankowego();
                    }
                }
            }
        }
        /// <summary>
        /// A NIP edit invalidates both results, because the account check was also made for the old
        /// NIP. A VAT status that holds data therefore clears both panels.
        /// </summary>
        private void textBoxNip_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (textBoxNip.IsFocused || textBoxNip.IsKeyboardFocused)
            {
                if (this.Kontrahent.KontrahentStatusVat != null)
                {
                    if (this.Kontrahent.KontrahentStatusVat.StatusPodatnikaVat != BazaKontrahentowProject.Enums.VatStatusKind.BRAK_DANYCH)
                    {
                        ResetujStatusPodatnikaVat();
                        ResetujStatusRachunkuBankowego();
                    }
                }

                // This is checked separately so that account data is still cleared when there is
                // no VAT status or it is BRAK_DANYCH. When both hold data, the account reset runs
                // twice and repeats the same clearing.
                if (this.Kontrahent.KontrahentStatusKonta != null)
                {
                    if (this.Kontrahent.KontrahentStatusKonta.StatusKontaPodatnikaVat != BazaKontrahentowProject.Enums.AccountStatusKind.BRAK_DANYCH)
                    {
                        ResetujStatusRachunkuBankowego();
                    }
                }
            }
        }
        /// <summary>
        /// A REGON edit clears both results only when the VAT status holds data; an account status
        /// on its own is left in place.
        /// </summary>
        private void textBoxRegon_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(textBoxRegon.IsFocused || textBoxRegon.IsKeyboardFocused)
            {
                if (Kontrahent.KontrahentStatusVat != null)
                {
                    if (this.Kontrahent.KontrahentStatusVat.StatusPodatnikaVat != BazaKontrahentowProject.Enums.VatStatusKind.BRAK_DANYCH)
                    {
                        ResetujStatusPodatnikaVat();
                        ResetujStatusRachunkuBankowego();
                    }
                }
            }
            
        }
        /// <summary>
        /// Clears the VAT status data if present and hides its report date panel; Hidden keeps the
        /// panel's layout space, unlike Collapsed.
        /// </summary>
        private void ResetujStatusPodatnikaVat()
        {
            if(Kontrahent.KontrahentStatusVat != null)
            {
                Kontrahent.KontrahentStatusVat.ClearData();
            }

            stackPanelRaportDate.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Counterpart of ResetujStatusPodatnikaVat for the bank-account status and its report date
        /// panel.
        /// </summary>
        private void ResetujStatusRachunkuBankowego()
        {
            if (Kontrahent.KontrahentStatusKonta != null)
            {
                Kontrahent.KontrahentStatusKonta.ClearData();
            }

            stackPanelAccountRaportDate.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Copies the address into the correspondence fields through SubjectAddressManager. The
        /// remembered commune value is updated only when the copy succeeds, so a failed copy keeps
        /// the earlier value.
        /// </summary>
        private void CopyCorrespondenceAddress()
        {
            StatusOperacji.Status status = BraneTor.SubjectAddressManager.SubjectAddressManager.CopyDataToCorrespondenceAddress(Kontrahent);

            if(status.Success == false)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
            }
            else
            {
                zapiszGminaKorespondencjaSlownikZapisanaWartosc();
            }
        }
        /// <summary>
        /// Remembers the dictionary value of the correspondence commune in
        /// GminaKorespondencjaSlownikZapisanaWartosc. The value is kept only when both the
        /// dictionary entry and the GminaKorespondencja text are present; if either is missing it
        /// becomes null, so a dictionary entry without text is not remembered.
        /// </summary>
        private void zapiszGminaKorespondencjaSlownikZapisanaWartosc()
        {
            if (this.Kontrahent.GminaKorespondencjaSlownik != null)
            {
                if (!string.IsNullOrEmpty(Kontrahent.GminaKorespondencja))
                {
                    GminaKorespondencjaSlownikZapisanaWartosc = Kontrahent.GminaKorespondencjaSlownik.Value;
                }
                else
                {
                    GminaKorespondencjaSlownikZapisanaWartosc = null;
                }
            }
            else
            {
                GminaKorespondencjaSlownikZapisanaWartosc = null;
            }
        }
        /// <summary>
        /// Acts only for a CheckBox sender whose IsChecked is true; a null or false state does
        /// nothing.
        /// </summary>
        private void CheckBoxLiveKorespondencjaRownoscKontrahentZasilacze_Checked(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.CheckBox checkBox = sender as System.Windows.Controls.CheckBox;

            if (checkBox != null)
            {
                bool? isCheckboxChecked = checkBox.IsChecked;

                if (isCheckboxChecked.HasValue && isCheckboxChecked.Value)
                {
                    bool executeOverridingSubjectData = true;

                    // The question is asked only when the manager reports that existing
                    // correspondence data would be overwritten; otherwise copying goes ahead
                    // without asking.
                    if (BraneTor.SubjectAddressManager.SubjectAddressManager.SubjectCorrespondenceAddressWillBeOverrided(Kontrahent))
                    {
                        executeOverridingSubjectData = WPFMessages.Question.Show("Zawartość poniższych pól: Miejsce korespondencji, Kod pocztowy korespondencji, Poczta korespondencji, Ulica adresu korespondencji, Nr budynku adresu korespondencji, Nr lokalu adresu korespondencji, Macierzyste miasto korespondencji, Macierzysta gmina korespondencji i Macierzyste miejsce korespondencji zostanie nadpisana. Czy chcesz kontynuować?", this).ResponseEnum == WPFMessages.Enums.ResponseEnum.Yes;
                    }

                    if (executeOverridingSubjectData)
                    {
                        CopyCorrespondenceAddress();
                    }
                    else
                    {
                        // Declining leaves the correspondence fields untouched and sets
                        // AdresPodstawowyTakiSamJakKorespondencyjny back to false instead of
                        // copying.
                        Kontrahent.AdresPodstawowyTakiSamJakKorespondencyjny = false;
                    }
                }
            }
        }
        #endregion
    }
}
