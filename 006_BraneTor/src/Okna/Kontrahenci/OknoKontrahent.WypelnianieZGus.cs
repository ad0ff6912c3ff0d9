/*
 * Part of the contractor window that copies a GUS registry record into the bound Kontrahent, keeps
 * the prefix combo box and its filtered twin in step, and applies VAT status results.
 * PobierzDaneZGusByRegon resets the record, then fills personal data, registered and
 * correspondence addresses, tax office and one optional contact, mapping GUS codes onto dictionary
 * entries from SlownikHelper. It clears the relations and contacts grids, then validates the NIP,
 * REGON and PESEL boxes. Any exception is turned into a failed Status instead of escaping.
 * SprawdzStatusVat fills the VAT status object and shows the report date panel.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using CheckingVatStatus;
using CheckingVatStatus.Entitites;
using BraneTorSharedResources.Controls;
using FileSystemTools;
using Nordazo.ExternalTasksRunner;
using StatusOperacji;
using GUSApiManager.Entities;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Interfaces;

namespace BraneTor.Okna.Kontrahenci
{
    /// <summary>
    /// Klasa definiuje okno z dodawaniem/edytowaniem informacji o kontrahencie
    /// </summary>
    public partial class OknoKontrahent : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns a Status that starts as success; a null argument leaves the window unchanged and
        /// still reports success.
        /// </summary>
        private Status PobierzDaneZGusByRegon(Data e)
        {
            var status = new Status(true);
            try
            {
                if (e != null)
                {
                    Cursor = Cursors.Wait;
                    // Resets Kontrahent before copying, so the fields below are written from this
                    // GUS record on top of whatever DataReset leaves.
                    Kontrahent.DataReset();

                    #region Personalia
                    // Natural person is the default when GUS gives no value; true keeps it, false
                    // switches to a non-natural-person entity.
                    Kontrahent.StatusPrawny = StatusPrawny.OSOBA_FIZYCZNA;
                    if (e.OsobaFizyczna.HasValue)
                    {
                        Kontrahent.StatusPrawny = e.OsobaFizyczna.Value ? StatusPrawny.OSOBA_FIZYCZNA : StatusPrawny.PODMIOT_NIEBEDACY_OSOBA_FIZYCZNA;
                    }
                    // Every missing text value from GUS becomes an empty string, so the bound
                    // fields never receive null from this block.
                    Kontrahent.Nip = e.Nip ?? string.Empty;
                    Kontrahent.Regon = e.Regon ?? string.Empty;
                    Kontrahent.Krs = e.Krs ?? string.Empty;
                    Kontrahent.Nazwa = e.Nazwa ?? string.Empty;
                    Kontrahent.NazwaSkrocona = e.NazwaSkrocona ?? string.Empty;
                    Kontrahent.Imie1 = e.Imie1 ?? string.Empty;
                    Kontrahent.Imie2 = e.Imie2 ?? string.Empty;
                    Kontrahent.Pesel = e.Pesel ?? string.Empty;
                    #endregion

                    #region Siedziba
                    // Ulica
                    if (e.SiedzibaAdres != null)
                    {
                        Kontrahent.Ulica = e.SiedzibaAdres.Ulica?.Nazwa != null ? e.SiedzibaAdres?.Ulica?.Nazwa : string.Empty;
                        Kontrahent.NumerDomu = e.SiedzibaAdres.NumerNieruchomosci ?? string.Empty;
                        Kontrahent.NumerMieszkania = e.SiedzibaAdres.NumerLokalu ?? string.Empty;

                        // Once SiedzibaAdres is known to be non-null, the null-conditional
                        // operators here only guard the nested Miejscowosc, Poczta and similar
                        // objects.
                        Kontrahent.Miejscowosc = e.SiedzibaAdres?.Miejscowosc?.Nazwa ?? string.Empty;
                        Kontrahent.KodPocztowy = e.SiedzibaAdres?.KodPocztowyFormated ?? string.Empty;
                        Kontrahent.Poczta = e.SiedzibaAdres?.Poczta?.Nazwa != null ? e.SiedzibaAdres.Poczta.Nazwa : string.Empty;

                        // These codes are gathered from the voivodeship and county and later
                        // joined into the key for the commune lookup.
                        string wojewodztwoKod = string.Empty;
                        string powiatKod = string.Empty;

                        // Kraj
                        GUSApiManager.Entities.Kraj kraj = e.SiedzibaAdres?.Kraj;
                        // The country must have a non-empty Kod, but the dictionary entry is
                        // matched by its Value against the country name, not by code; no match
                        // gives null.
                        Kontrahent.KrajSlownik = kraj != null && !string.IsNullOrEmpty(kraj.Kod) ? SlownikHelper.KrajeKolekcjaZeSlownika.FirstOrDefault(u => u.Value == kraj.Nazwa) : null;

                        // Wojweodztwo
                        GUSApiManager.Entities.Wojewodztwo wojewodztwo = e.SiedzibaAdres?.Wojewodztwo;
                        if (wojewodztwo != null)
                        {
                            // Voivodeship entries are matched by Key against the GUS code; an
                            // empty code sets the dictionary value to null.
                            Kontrahent.WojewodztwoSlownik = !string.IsNullOrEmpty(wojewodztwo.Kod) ? SlownikHelper.WojewodztwaKolekcjaZeSlownika.FirstOrDefault(u => u.Key == wojewodztwo.Kod) : null;
                            wojewodztwoKod = wojewodztwo.Kod;
                        }

                        // Powiat
                        GUSApiManager.Entities.Powiat powiat = e.SiedzibaAdres.Powiat;
                        if (powiat != null)
                        {
                            Kontrahent.Powiat = e.SiedzibaAdres?.Powiat?.Nazwa ?? string.Empty;
                            powiatKod = powiat.Kod;
                        }

                        // Gmina
                        GUSApiManager.Entities.Gmina gmina = e.SiedzibaAdres?.Gmina;
                        if (gmina != null)
                        {
                            // The commune key is the three codes joined in order, for example "12"
                            // + "61" + "01" gives "126101"; if the voivodeship or county is
                            // absent, its part is empty and the shorter key is looked up as it is.
                            string gminaKod = wojewodztwoKod + powiatKod + gmina.Kod;
                            // FirstOrDefault yields the default entry when no commune in the
                            // dictionary has this key.
                            Kontrahent.GminaSlownik = !string.IsNullOrEmpty(gminaKod) ? SlownikHelper.GminyKolekcjaZeSlownika.FirstOrDefault(u => u.Key == gminaKod) : null;
                        }
                    }
                    #endregion

                    #region Korespondencja
                    if (e.KorespondencjaAdres != null)
                    {
                        // The correspondence address follows the same rules as the registered
                        // address, storing its county name directly.
                        Kontrahent.UlicaKorespondencja = e.KorespondencjaAdres?.Ulica?.Nazwa != null ? e.KorespondencjaAdres?.Ulica?.Nazwa : string.Empty;
                        Kontrahent.NumerDomuKorespondencja = e.KorespondencjaAdres?.NumerNieruchomosci ?? string.Empty;
                        Kontrahent.NumerMieszkaniaKorespondencja = e.KorespondencjaAdres?.NumerLokalu ?? string.Empty;

                        Kontrahent.MiejscowoscKorespondencja = e.KorespondencjaAdres?.Miejscowosc?.Nazwa ?? string.Empty;
                        Kontrahent.KodPocztowyKorespondencja = e.KorespondencjaAdres?.KodPocztowyFormated ?? string.Empty;
                        Kontrahent.PocztaKorespondencja = e.KorespondencjaAdres?.Poczta?.Nazwa ?? string.Empty;

                        string wojewodztwoKod = string.Empty;
                        string powiatKod = string.Empty;

                        // Kraj
                        GUSApiManager.Entities.Kraj kraj = e.KorespondencjaAdres.Kraj;
                        // As with the registered address, a non-empty country code is required but
                        // the match is made on the country name.
                        Kontrahent.KrajKorespondencjaSlownik = kraj != null && !string.IsNullOrEmpty(kraj.Kod) ? SlownikHelper.KrajeKolekcjaZeSlownika.FirstOrDefault(u => u.Value == kraj.Nazwa) : null;

                        // Wojewodztwo
                        GUSApiManager.Entities.Wojewodztwo wojewodztwo = e.KorespondencjaAdres?.Wojewodztwo;
                        if (wojewodztwo != null)
                        {
                            Kontrahent.WojewodztwoKorespondencjaSlownik = !string.IsNullOrEmpty(wojewodztwo.Kod) ? SlownikHelper.WojewodztwaKolekcjaZeSlownika.FirstOrDefault(u => u.Key == wojewodztwo.Kod) : null;
                            wojewodztwoKod = wojewodztwo.Kod;
                        }

                        GUSApiManager.Entities.Powiat powiat = e.KorespondencjaAdres?.Powiat;
                        if (powiat != null)
                        {
                            Kontrahent.PowiatKorespondencja = powiat.Nazwa;
                            powiatKod = powiat.Kod;
                        }

                        GUSApiManager.Entities.Gmina gmina = e.KorespondencjaAdres?.Gmina;
                        if (gmina != null)
                        {
                            // Same concatenation as the registered address: voivodeship code, then
                            // county code, then commune code.
                            string gminaKod = wojewodztwoKod + powiatKod + gmina.Kod;
                            Kontrahent.GminaKorespondencjaSlownik = !string.IsNullOrEmpty(gminaKod) ? SlownikHelper.GminyKolekcjaZeSlownika.FirstOrDefault(u => u.Key == gminaKod) : null;
                        }
                    }
                    #endregion

                    #region Urząd skarbowy
                    // The tax office and the head of the tax office are both looked up with the
                    // same code; they are only set when GUS supplies a non-empty code.
                    string kodUrzeduSkarbowego = e.UrzadSkarbowy?.Kod;
                    if (!string.IsNullOrEmpty(kodUrzeduSkarbowego))
                    {
                        Kontrahent.UrzadSkarbowySlownik = SlownikHelper.UrzedySkarboweKolekcjaZeSlownika.FirstOrDefault(u => u.Key == kodUrzeduSkarbowego);
                        Kontrahent.NaczelnikUrzeduSkarbowegoSlownik = SlownikHelper.NaczelnicyUrzedowSkarbowychKolekcjaZeSlownika.FirstOrDefault(u => u.Key == kodUrzeduSkarbowego);
                    }
                    #endregion

                    #region Relacje 
                    // ItemsSource must be cleared first, because WPF does not allow Items.Clear on
                    // an ItemsControl while ItemsSource is in use.
                    relacjeGrid.ItemsSource = null;
                    relacjeGrid.Items.Clear();
                    // Updates the relation count after the grid was emptied.
                    OdswiezLiczbeRelacji();
                    #endregion

                    #region Kontakty
                    // The contacts grid is emptied the same way, and the contractor's own Kontakty
                    // list is cleared too, so the grid and the list start out matching.
                    kontaktyGrid.ItemsSource = null;
                    kontaktyGrid.Items.Clear();
                    Kontrahent.Kontakty.Clear();
                    // A single contact is created only when GUS gives at least one of e-mail,
                    // phone or fax; otherwise the list stays empty.
                    if (e.DaneKontaktowe != null &&
                        (!string.IsNullOrEmpty(e.DaneKontaktowe.AdresEmail) ||
                         !string.IsNullOrEmpty(e.DaneKontaktowe.NrTelefonu) ||
                         !string.IsNullOrEmpty(e.DaneKontaktowe.NrFaksu)))
                    {
                        var kontakt = new Kontakt();
                        kontakt.CopyData(Kontrahent);
                        kontakt.Kontrahent = Kontrahent;
                        // Both first names are joined and trimmed, so "Jan" with an empty second
                        // name gives "Jan" without a trailing space.
                        kontakt.Imie = (Kontrahent.Imie1 + " " + Kontrahent.Imie2).Trim();
                        // The contractor name is used as the contact's surname.
                        kontakt.Nazwisko = Kontrahent.Nazwa;
                        kontakt.Email = e.DaneKontaktowe.AdresEmail ?? string.Empty;
                        kontakt.Telefon = e.DaneKontaktowe.NrTelefonu ?? string.Empty;
                        kontakt.Fax = e.DaneKontaktowe.NrFaksu ?? string.Empty;
                        Kontrahent.Kontakty.Add(kontakt);
                        // The contact is added to both the entity list and the grid items, which
                        // works directly because ItemsSource was set to null above.
                        kontaktyGrid.Items.Add(kontakt);
                    }
                    OdswiezLiczbeKontaktow();
                    #endregion

                    // The identifier fields were set in code, so their validation is run again to
                    // refresh the state shown in those boxes.
                    WalidujTextBox(textBoxNip);
                    WalidujTextBox(textBoxRegon);
                    WalidujTextBox(textBoxPesel);
                    // The wait cursor is reset here only, on the path that finished without an
                    // exception.
                    Cursor = null;
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                // The user-facing message comes from the resource texts, and the exception details
                // go into Details.
                status.Message = BraneTor.Teksty.Bledy.Kontrahent.FillingCustomerWithDataFromGUSError;
                status.Details = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex);
            }

            return status;
        }

        /// <summary>
        /// The plain prefix combo box and its filtered version mirror each other's selection: each
        /// SelectionChanged handler copies the selection to the other control.
        /// </summary>
        private void comboBoxPrefiks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(sender as ComboBox, comboBoxPrefiksZFiltrem);
        }

        private void comboBoxPrefiksZFiltrem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PrzepiszWybranyElement(sender as ComboBoxWithFilter, comboBoxPrefiks);
        }

        /// <summary>
        /// On load, the filtered combo box takes its initial state from the plain one.
        /// </summary>
        private void comboBoxPrefiksZFiltrem_Loaded(object sender, RoutedEventArgs e)
        {
            SynchronizujComboBoxZFiltrem(comboBoxPrefiks, sender as ComboBoxWithFilter);
        }
        
        /// <summary>
        /// Focusing the search shortcut box fills it from the name if it is still empty.
        /// </summary>
        private void textBoxSkrotWyszukiwania_GotFocus(object sender, RoutedEventArgs e)
        {
            PasteText();
        }

        /// <summary>
        /// The VAT status object is created on first use, tied to this contractor, and then filled
        /// from the result.
        /// </summary>
        private void SprawdzStatusVat(VatStatusResult statusVat)
        {
            if (Kontrahent.KontrahentStatusVat == null)
            {
                Kontrahent.KontrahentStatusVat = new KontrahentStatusVat(Kontrahent);
            }

            Kontrahent.KontrahentStatusVat.FillDataWithResult(statusVat);

            // KRS and bank account are only taken from the VAT result when the contractor has
            // none, so existing values, such as those from GUS, are kept.
            if (string.IsNullOrEmpty(Kontrahent.Krs))
            {
                Kontrahent.Krs = statusVat.ResultKrs;
            }

            if (string.IsNullOrEmpty(Kontrahent.BankAccountNumber))
            {
                Kontrahent.BankAccountNumber = statusVat.AccountNumber;
            }

            stackPanelRaportDate.Visibility = Visibility.Visible;
            PokazRaportStatusuVat(true);
        }

        /// <summary>
        /// The search shortcut starts as the name when it is empty.
        /// </summary>
        private void PasteText()
        {
            if (string.IsNullOrEmpty(Kontrahent.NazwaSkrocona))
                Kontrahent.NazwaSkrocona = Kontrahent.Nazwa;
        }

        /// <summary>
        /// Hidden, unlike Collapsed, keeps the panel's layout space while it is not shown.
        /// </summary>
        private void PokazRaportStatusuVat(bool pokaz)
        {
            stackPanelRaportDate.Visibility = pokaz ? Visibility.Visible : Visibility.Hidden;
        }
    }
}
