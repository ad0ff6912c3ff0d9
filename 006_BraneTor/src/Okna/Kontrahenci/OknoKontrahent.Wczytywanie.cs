/*
 * Loads a counterparty record into the window when it opens and keeps the form in step with later
 * edits. Window_Loaded primes focus and calls WczytajKontrahenta. WczytajKontrahenta either reads
 * an existing record by _idKontrahenta in its own NHibernate session, or builds a new one
 * prefilled from GUS data and a VAT status result. It then binds the record as DataContext, sets
 * the report-date panels, hooks PropertyChanged and picks the starting tab. UstawWartosciSlownikow
 * separately fills the saved dictionary strings and pre-conversion country and voivodeship texts,
 * and Kontrahent_PropertyChanged refreshes controls and handles PESEL edits.
 */
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Validation.Rules;
using CheckingVatStatus.Entitites;
using BraneTor.Enums;
using GUSApiManager.Entities;
using GUSApiManager.Enums;
using NHibernate;
using StatusOperacji;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ClassExtensionProject;
using KrajEdeklaracjeAttributeProject;
using WpfHelper;
using WPFMessages;
using WPFMessages.Enums;

namespace BraneTor.Okna.Kontrahenci
{
    /// <summary>
    /// Interaction logic for OknoKontrahent.xaml
    /// </summary>
    public partial class OknoKontrahent : Window, INotifyPropertyChanged
    {
        private void UstawWartosciSlownikow()
        {
            // Every string is reset first, so a missing id or record leaves empty values rather
            // than ones from an earlier load.
            GminaSlownikZapisanaWartosc = string.Empty;
            GminaKorespondencjaSlownikZapisanaWartosc = string.Empty;
            KrajSlownikZapisanaWartosc = string.Empty;
            KrajKorespondencjaSlownikZapisanaWartosc = string.Empty;
            WojewodztwoSlownikZapisanaWartosc = string.Empty;
            WojewodztwoKorespondencjaSlownikZapisanaWartosc = string.Empty;
            UrzadSkarbowySlownikZapisanaWartosc = string.Empty;
            KrajWartoscPrzedKonwersja = string.Empty;
            KrajKorespondencjaWartoscPrzedKonwersja = string.Empty;
            WojewodztwoWartoscPrzedKonwersja = string.Empty;
            WojewodztwoKorespondencjaWartoscPrzedKonwersja = string.Empty;

            // An id of zero or below is treated as a new counterparty, so there is nothing to read
            // and all values stay empty.
            if (_idKontrahenta <= 0)
                return;

            using (var session = NHibernateSessionManager.Instance.OpenSession())
            {
                var kontrahent = Kontrahent.Dane(_idKontrahenta, session);

                if (kontrahent == null)
                    return;

                var kraj = kontrahent.Kraj;
                // Nieokreslony becomes an empty string; any other country is turned into its name
                // through the attribute lookup.
                KrajWartoscPrzedKonwersja = kraj == Kraje.Nieokreslony ? string.Empty : KrajEdeklaracjeAttribute.PobierzNazwaKraju<Kraje>(kraj);

                if (kontrahent.KrajKorespondencja == Kraje.Nieokreslony)
                    KrajKorespondencjaWartoscPrzedKonwersja = string.Empty;
                else
                    KrajKorespondencjaWartoscPrzedKonwersja = KrajEdeklaracjeAttribute.PobierzNazwaKraju<Kraje>(kontrahent.KrajKorespondencja);

                // BRAK_DANYCH maps to empty; otherwise the enum member name is used with
                // underscores turned into hyphens, so a member named A_B yields "A-B".
                if (kontrahent.Wojewodztwo == Wojewodztwa.BRAK_DANYCH)
                    WojewodztwoWartoscPrzedKonwersja = string.Empty;
                else
                    WojewodztwoWartoscPrzedKonwersja = kontrahent.Wojewodztwo.ToString().Replace('_', '-');

                if (kontrahent.WojewodztwoKorespondencja == Wojewodztwa.BRAK_DANYCH)
                    WojewodztwoKorespondencjaWartoscPrzedKonwersja = string.Empty;
                else
                    WojewodztwoKorespondencjaWartoscPrzedKonwersja = kontrahent.WojewodztwoKorespondencja.ToString().Replace('_', '-');

                // Each dictionary reference may be null, in which case its saved value keeps the
                // empty string set above.
                if (kontrahent.GminaSlownik != null)
                    GminaSlownikZapisanaWartosc = kontrahent.GminaSlownik.Value;

                if (kontrahent.GminaKorespondencjaSlownik != null)
                    GminaKorespondencjaSlownikZapisanaWartosc = kontrahent.GminaKorespondencjaSlownik.Value;

                if (kontrahent.KrajSlownik != null)
                    KrajSlownikZapisanaWartosc = kontrahent.KrajSlownik.Value;

                if (kontrahent.KrajKorespondencjaSlownik != null)
                    KrajKorespondencjaSlownikZapisanaWartosc = kontrahent.KrajKorespondencjaSlownik.Value;

                if (kontrahent.WojewodztwoSlownik != null)
                    WojewodztwoSlownikZapisanaWartosc = kontrahent.WojewodztwoSlownik.Value;

                if (kontrahent.WojewodztwoKorespondencjaSlownik != null)
                    WojewodztwoKorespondencjaSlownikZapisanaWartosc = kontrahent.WojewodztwoKorespondencjaSlownik.Value;

                if (kontrahent.UrzadSkarbowySlownik != null)
                    UrzadSkarbowySlownikZapisanaWartosc = kontrahent.UrzadSkarbowySlownik.Value;
            }
        }

        private void ustawFocus()
        {
            // SetFocus is called on NIP, then REGON, then PESEL, so the PESEL box gets the last
            // call.
            textBoxNip.SetFocus();

            textBoxRegon.SetFocus();

            textBoxPesel.SetFocus();
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.PrimeFocus();

            WczytajKontrahenta();

            // Clears any cursor override once loading finishes, restoring the normal cursor.
            Mouse.OverrideCursor = null;
        }

        private void WczytajKontrahenta()
        {
            // Detaches bindings before loading; if no record is obtained, DataContext stays null.
            DataContext = null;

            bool czyNowyKontrahent = false;

            if (_idKontrahenta > 0)
            {
                using (var session = NHibernateSessionManager.Instance.OpenSession())
                {
                    var kontrahent = Kontrahent.Dane(_idKontrahenta, session);

                    if (kontrahent == null)
                    {
                        // When the record cannot be read, only an error is shown and Kontrahent is
                        // not assigned in this branch.
                        Error.Show(BazaKontrahentowProject.Teksty.Bledy.Kontrahent.PobieranieDanych, this);
                    }
                    else
                    {
                        // Default contacts are added only when _sprawdzanieMozliwe is set, using
                        // the session that read the record.
                        if (_sprawdzanieMozliwe)
                            KontrahentHelper.AddDefaultContacts(kontrahent, session);

                        Kontrahent = kontrahent;
                    }
                }
            }
            else
            {
                Kontrahent = new Kontrahent();

                if (_dataGus != null)
                {
                    // A failed GUS lookup only shows an error; the new, possibly partly filled
                    // record is still bound below.
                    var status = PobierzDaneZGusByRegon(_dataGus);

                    if (!status.Success)
                    {
                        Error.Show(status.Message, status.Details, this);
                    }
                }

                if (_vatStatusResult != null)
                {
                    // The VAT status result takes precedence; the account status is displayed only
                    // when the VAT status is BRAK_DANYCH and the account status is not.
                    if (_vatStatusResult.ResultStatusKind != VatStatusKind.BRAK_DANYCH)
                        SprawdzStatusVat(_vatStatusResult);
                    else if (_vatStatusResult.AccountStatusKind != AccountStatusKind.BRAK_DANYCH)
                        wyswietlWynikSprawdzaniaStatusuCzynnegoPatnikaPodatkuVat(_vatStatusResult);
                }

                // Only the new-record path sets this flag, which is passed to
                // ZmienWartoscKontrolek at the end.
                czyNowyKontrahent = true;
            }

            if (Kontrahent != null)
            {
                DataContext = Kontrahent;

                // Hidden rather than collapsed, so each date panel keeps its layout space when
                // there is no status or it is BRAK_DANYCH.
                stackPanelRaportDate.Visibility = Kontrahent.KontrahentStatusVat == null || Kontrahent.KontrahentStatusVat.StatusPodatnikaVat == VatStatusKind.BRAK_DANYCH ? Visibility.Hidden : Visibility.Visible;
                stackPanelAccountRaportDate.Visibility = Kontrahent?.KontrahentStatusKonta == null || Kontrahent.KontrahentStatusKonta.StatusKontaPodatnikaVat == AccountStatusKind.BRAK_DANYCH ? Visibility.Hidden : Visibility.Visible;

                // Removing the handler before adding it stops a repeated load of the same object
                // from attaching it twice.
                Kontrahent.PropertyChanged -= Kontrahent_PropertyChanged;
                Kontrahent.PropertyChanged += Kontrahent_PropertyChanged;
            }

            // The window mode chooses the tab and help keyword; both selection modes use the
            // OknoRelacjaKontrahenta keyword.
            if (_tryl == TrybOknoKontrahent.WYBIERANIE_RELACJI)
            {
                Zakladki.SelectedItem = zakladkaPowiazani;
                WpfHelper.WpfHelper.SetHelpKeyword(this, BraneTor.Enums.Slowa.Slowa.OknoRelacjaKontrahenta);
            }
            else if (_tryl == TrybOknoKontrahent.WYBIERANIE_KONTAKTU)
            {
                Zakladki.SelectedItem = zakladkaKontakty;
                WpfHelper.WpfHelper.SetHelpKeyword(this, BraneTor.Enums.Slowa.Slowa.OknoRelacjaKontrahenta);
            }
            else
            {
                WpfHelper.WpfHelper.SetHelpKeyword(this, BraneTor.Enums.Slowa.Slowa.OknoKontrahenta);
            }

            // This runs after the mode block, so a listed data kind overrides the tab chosen by
            // mode; unlisted values leave the selection unchanged.
            switch (_rodzajDanychKontrahenta)
            {
                case RodzajDanychKontrahenta.DANE_KONTRAHENTA:
                    Zakladki.SelectedItem = zakladkaDanePodstawowe;
                    break;
                case RodzajDanychKontrahenta.BRAK_INFORMACJI:
                    Zakladki.SelectedItem = zakladkaDanePodstawowe;
                    break;
                case RodzajDanychKontrahenta.DANE_KONTAKTOWE:
                    Zakladki.SelectedItem = zakladkaKontakty;
                    break;
                case RodzajDanychKontrahenta.RELACJE:
                    Zakladki.SelectedItem = zakladkaPowiazani;
                    break;
            }

            ZmienWartoscKontrolek(czyNowyKontrahent);
        }

        private void Kontrahent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Controls are refreshed on every property change, before the PESEL handling below.
            ZmienWartoscKontrolek(true);

            if (e.PropertyName.Equals(MembersOf<Kontrahent>.GetName(z => z.Pesel)))
            {
                // The wrapper parses the new PESEL; when parsing fails (Success false), nothing
                // further happens.
                var pesel = new PeselWrapper(Kontrahent.Pesel);

                if (pesel.Success)
                {
                    // A PESEL already used by another record shows an error and returns without
                    // asking, but the value stays in Kontrahent.
                    if (KontrahentRules.PeselJuzJest(Kontrahent))
                    {
                        Error.Show(BazaKontrahentowProject.Teksty.Bledy.Kontrahent.WalidacjaNieunikalnyPesel, this);

                        return;
                    }

                    // Sex and birth date are overwritten from the PESEL only when the user answers
                    // Yes.
                    if (
                        Question.Show(BraneTor.Teksty.Pytania.Kontrahent.CzyZaktualizowacDaneNaPodstawiePesel,
                            this).ResponseEnum == ResponseEnum.Yes)
                    {
                        Kontrahent.Plec = pesel.Plec;
                        Kontrahent.DzienUrodzenia = pesel.DzienUrodzenia;
                        Kontrahent.MiesiacUrodzenia = pesel.MiesiacUrodzenia;
                        Kontrahent.RokUrodzenia = pesel.RokUrodzenia;
                    }
                }
            }
        }

        private void B_Zapisz_Click(object sender, RoutedEventArgs e)
        {
            if (Zapisz())
            {
                // The dialog result is set only when Zapisz reports success; otherwise the window
                // stays open for corrections.
                this.DialogResult = true;
            }
        }
    }
}
