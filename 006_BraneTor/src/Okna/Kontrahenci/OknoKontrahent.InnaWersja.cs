/*
 * Handles the events and data loading of the contractor editing window. Each handler reads input
 * from the window's controls and refuses blank required fields, either by showing a message with
 * focus or by returning quietly. It then runs a modal dialog or a model call and writes the result
 * into `_kontrahent`. That entity is shared by every method here, along with `_model`,
 * `_viewModel` and the helper objects that fill each tab. Any successful change sets
 * `CzyZmieniono`, and changed collections are passed to `DodajDoZmian` after the model has updated
 * them. NIP and REGON checksums are checked locally, and the bank-account tab's inputs are
 * reformatted as the user types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using CheckingVatStatus.Entitites;
using ClassExtensionProject.Helpers;
using BraneTor.Podmioty;
using BraneTor.Podmioty.Windows;
using Bledy = BraneTor.Teksty.Bledy;
using Informacje = BraneTor.Teksty.Informacje;
using BraneTor.Zmienne;
using GUSApiManager.Entities;
using NHibernate.Criterion;
using NHibernate.Validator.Engine;
using StatusOperacji;
using WPFMessages;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using Data = GUSApiManager.Entities.Data;
using NHibernate.Validator.Constraints;

namespace BraneTor.Okna.Kontrahenci
{
    public partial class OknoKontrahent : Window, INotifyPropertyChanged
    {
        #region zmienne
        public bool CzyKontrahentPodstawowy { get; private set; }
        #endregion //zmienne
        #region przypisanie

        #region przypisanie dla edycji
        /// <summary>
        /// Fills the edit-mode controls from the loaded `_kontrahent`. It resets `CzyZmieniono` to
        /// false before any control is touched.
        /// </summary>
        private void PrzypiszDane()
        {
            Title = _kontrahent.Nazwa;

            CzyZmieniono = false;
            // `GetHashCode` on an int-based enum returns its numeric value, so this compares the
            // stored integer type with `Obcy`. The personal-data panel is editable only for that
            // type.
            KontrahentDaneOsobowe.IsEnabled = _kontrahent.PodmiotTyp == KontrahentPodmiotTyp.Obcy.GetHashCode();

            //dane do walidacji
            CheckBoxAdresyKontrahenta.IsChecked = _kontrahent.AdresPodstawowyTakiSamJakKorespondencyjny;

            //kontakty
            foreach (var kontakt in _kontrahent.Kontakty) this.TextBoxOsobaKontaktowa.SetText(kontakt.Nazwa);

            //osoby kontaktowe
            foreach (var osoba in _kontrahent.KontrahenciRelacja) this.TextBoxKontrahenci.SetText(osoba.Kontrahent.Nazwa);

            //dane kontrahenta
            _kontrahentInformacje.ZaladujDane();

            // The toggle mirrors the stored flag, so an excluded contractor opens with the button
            // pressed.
            ToggleButtonWylaczObsluge.IsChecked = _kontrahent.JestWylaczonyZObslugi;

            //ostatnia synchronizacja 

            ZaladujDaneStatusKonta();

            // The date is formatted with the invariant culture, so its text does not depend on the
            // user's locale. With no `DataDodania` the label content is set to null and shows
            // nothing.
            LabelDataOstatniejSynchronizacjiZBazaDanych.Content =
                _kontrahent.DataDodania.HasValue ? string.Format("{0} {1}","; ostatnia synchronizacja z serwerem Ministerstw Finansów:",_kontrahent.DataDodania.Value.ToString(CultureInfo.InvariantCulture)): null;
        }
        #endregion //przypisanie dla edycji

        #endregion //przypisanie

        #region obsluga kontrolek

        #region przycisk o podatniku vat
        /// <summary>
        /// Fetches the VAT taxpayer status for the NIP typed on the main tab and merges it into the
        /// contractor. With a blank NIP it only asks for one and focuses the box. A null
        /// `VatStatusResult` after the dialog closes leaves the contractor untouched.
        /// </summary>
        private void ButtonCheckVatTaxpayerStatus_Click(object sender, RoutedEventArgs e)
        {
            var content = this.TextBoxNipKontrahent.Text;

            if (String.IsNullOrWhiteSpace(content))
            {
                Information.Show(Informacje.CalkowiteOknoKontrahent.PodanieNipPrzedSprawdzeniem,this);

                this.TextBoxNipKontrahent.Focus();

                return;
            }

            var window = new WindowCheckingVatStatus();

            window.MyShowDialog(false,this,content);

            var result = window.VatStatusResult;

            if (result == null)
            {
                return;
            }

            // Every child collection from the result is mapped to new entities flagged
            // `IsNoweDane`, as is the status object itself. Each representative gets its own new
            // empty `KontrahentStatusVat`, not `entity`.
            var entity = new KontrahentStatusVat
            {
                Dane = result.Dane,
                DataPobrania = DateTime.Now,
                Nip = result.Nip,
                Regon = result.Regon,
                IdentyfikatorZapytaniaStatusVat = result.RequestId,
                RegistrationDenialBasis = result.RegistrationDenialBasis,                
                RestorationBasis = result.RestorationBasis,
                StatusPodatnikaVat = result.StatusVatPodatnika,
                Reprezentanci = result.Reprezentanci.Select(x => new Reprezentant(x) {KontrahentStatusVat = new KontrahentStatusVat(),IsNoweDane = true}).ToList(),
                KsiegiRachunkowe = result.KsiegiRachunkowe.Select(x=> new KsiegaRachunkowa(x) { IsNoweDane = true }).ToList(),
                DzialRejestrVat = result.DzialRejestrVat.Select(x=> new DzialRejestrVat(x) { IsNoweDane = true }).ToList(),
                OkresyNiezalegloscVat = result.OkresyNiezalegloscVat.Select(x=> new OkresNiezaleglosciVat(x) { IsNoweDane = true }).ToList(),
                StatusPodatnikaVatDataOd = DateTimeConvert.ConvertToNullableDateTime( result.StatusVatPodatnikaOd),
                IsNoweDane = true
            };

            // The model merges `entity` into the contractor first. Only after that is the
            // contractor's `KontrahentStatusVat` registered with `DodajDoZmian`, so the object
            // recorded is the one the merge produced.
            _model.UzupelnijStatusVat(_kontrahent,entity);

            _kontrahent.DodajDoZmian(_kontrahent.KontrahentStatusVat);

            // The KRS number comes from the same query result and overwrites the contractor's
            // current value, even when that value is null.
            _kontrahent.Krs = result.ResultKrs;

            this.CzyZmieniono = true;

            ZaladujDaneStatusVat();

            // When the user is on another tab, the VAT tab is given the icon of the currently
            // selected tab, through `ImageRejestruVat`.
            if (this.TabScrollControl.SelectedIndex  != this.TabItemStatusPodatnikaVat.AbsoluteIndex)
            {
                this.ImageRejestruVat.Source = this.TabScrollControl.GetSelectedTabIcon();

                this.TabItemStatusPodatnikaVat.SetIcon(this.ImageRejestruVat.Source);
            }
        }
        #endregion //przycisk o podatniku vat

        #region zakładka status vata

        #region zapisanie danych
        private void ZapiszDaneStatusVat()
        {
            var source = new KontrahentStatusVat();

            source.SetWithSelectedData(_kontrahent.KontrahentStatusVat);  
        }
        #endregion //zapisanie danych

        #region załadowanie danych
        /// <summary>
        /// Does nothing when the contractor has no VAT status, so the tab keeps its current
        /// visibility.
        /// </summary>
        private void ZaladujDaneStatusVat()
        {
            if (_kontrahent.KontrahentStatusVat == null)
            {
                return;
            }

            // The tab is hidden for tenants of type `Private`, compared by numeric enum value.
            TabItemStatusPodatnikaVat.Visibility =
                _kontrahent.Klient.TenantType == TenantType.Private.GetHashCode() ? Visibility.Collapsed : Visibility.Visible;

            _kontrahentInformacjeStatusVat.ZaladujDane();
        }
        #endregion //załadowanie danych

        #region Click dodania Reprezentanta
        /// <summary>
        /// Each add button on the VAT tab is a no-op while the contractor has no VAT status.
        /// Otherwise it hands the work to `_kontrahentInformacjeStatusVat`.
        /// </summary>
        private void ButtonAddReprezentant_Click(object sender, RoutedEventArgs e)
        {
            if (_kontrahent.KontrahentStatusVat == null)
            {
                return;
            }

            _kontrahentInformacjeStatusVat.ButtonAddReprezentant();
        }

        #endregion

        #region Click dodania Skrotów w Księgach Rachunkowych
        /// <summary>
        /// Same guard as the representative button, before delegating the add to the helper.
        /// </summary>
        private void ButtonAddSkrot_Click(object sender, RoutedEventArgs e)
        {
            if (_kontrahent.KontrahentStatusVat == null)
            {
                return;
            }

            _kontrahentInformacjeStatusVat.ButtonAddSkrot();
        }

        #endregion

        #region Click dodania Działu w rejestrze VAT
        /// <summary>
        /// Same guard, before delegating the add to the helper.
        /// </summary>
        private void ButtonAddDzial_Click(object sender, RoutedEventArgs e)
        {
            if (_kontrahent.KontrahentStatusVat == null)
            {
                return;
            }

            _kontrahentInformacjeStatusVat.ButtonAddDzial();
        }
        #endregion

        #region Click dodania Okresu niezalegosci VAT
        /// <summary>
        /// Same guard, before delegating the add to the helper.
        /// </summary>
        private void ButtonAddOkres_Click(object sender, RoutedEventArgs e)
        {
            if (_kontrahent.KontrahentStatusVat == null)
            {
                return;
            }

            _kontrahentInformacjeStatusVat.ButtonAddOkres();
        }
        #endregion

        #endregion //zakładka status vata

        #region zakładka statusu konta

        /// <summary>
        /// Like the VAT tab, the account-assignment tab is shown or hidden only when a status
        /// object exists, and it is hidden for `Private` tenants.
        /// </summary>
        private void ZaladujDaneStatusKonta()
        {
            if (_kontrahent.KontrahentStatusKonta == null)
            {
                return;
            }

            TabItemPrzypisanieKonta.Visibility =
                _kontrahent.Klient.TenantType == TenantType.Private.GetHashCode() ? Visibility.Collapsed : Visibility.Visible;
        }
        #endregion

        #region PODGLĄD przycisk o przypisaniu konta
        /// <summary>
        /// Checks the NIP, account number and assignment date in that order. Only the first blank
        /// field gets a message and focus. The check dialog opens only when all three are filled,
        /// and none of their values is passed to it.
        /// </summary>
        private void ButtonCheckBankAccountAssignment_Click(object sender, RoutedEventArgs e)
        {

            if (string.IsNullOrWhiteSpace(this.TextBoxPrzypisaneKontoPoleNip.Text))
            {
                Information.Show(Informacje.CalkowiteOknoKontrahent.PodanieNipPrzedSprawdzeniem, this);

                this.TextBoxPrzypisaneKontoPoleNip.Focus();

                return;
            }

            if (string.IsNullOrWhiteSpace(this.TextBoxNumerRachunkuPrzypisaneKonto.Text))
            {
                Information.Show(Informacje.CalkowiteOknoKontrahent.PodanieNumeruRachunkuPrzedSprawdzeniem, this);

                this.TextBoxNumerRachunkuPrzypisaneKonto.Focus();

                return;
            }

            if (string.IsNullOrWhiteSpace(this.TextBoxDataPrzypisaniaKonta.Text))
            {
                Information.Show(Informacje.CalkowiteOknoKontrahent.PodanieDatyPrzypisaniaKontaPrzedSprawdzeniem, this);

                this.TextBoxDataPrzypisaniaKonta.Focus();

                return;
            }

            var window = new WindowCheckingBankAccountStatus();

            window.MyShowDialog(false);
        }
        #endregion

        #endregion //zakładka statusu konta


        #region ZAKŁADKA DANYCH KONTAKTOWYCH

        #region dodanie kontaktu
        /// <summary>
        /// Refuses a contact only when all eight fields are blank, so one filled field is enough to
        /// add it.
        /// </summary>
        private void ButtonAddContact_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrWhiteSpace(TextBoxEmailKontaktu.Text) &&
            String.IsNullOrWhiteSpace(TextBoxImieKontaktu.Text) &&
            String.IsNullOrWhiteSpace(TextBoxNazwiskoKontaktu.Text) &&
            String.IsNullOrWhiteSpace(TextBoxStanowiskoKontaktu.Text) &&
            String.IsNullOrWhiteSpace(TextBoxTelefonKontaktu.Text) &&
            String.IsNullOrWhiteSpace(TextBoxUwagiKontaktu.Text) &&
            String.IsNullOrWhiteSpace(TextBoxKomorkaKontaktu.Text) &&
            String.IsNullOrWhiteSpace(TextBoxEmailStanowiskoKontaktu.Text))
            {
                Information.Show(Informacje.Kontrahent.InformacjaPodajDaneKontaktowe,this);
                return;
            }

            // `Nazwa` joins first name and surname with a space. For example "A" and "B" give "A
            // B", while "A" with a blank surname gives "A " with a trailing space.
            var kontakt = new Kontakt()
            {
                Kontrahent = _kontrahent,
                Stanowisko = TextBoxStanowiskoKontaktu.Text,
                Email = TextBoxEmailKontaktu.Text,
                Imie = TextBoxImieKontaktu.Text,
                Nazwa = String.Format("{0} {1}", TextBoxImieKontaktu.Text, TextBoxNazwiskoKontaktu.Text),
                Nazwisko = TextBoxNazwiskoKontaktu.Text,
                Telefon = TextBoxTelefonKontaktu.Text,
                Uwagi = TextBoxUwagiKontaktu.Text,
                Komorka = TextBoxKomorkaKontaktu.Text,
                EmailStanowisko = TextBoxEmailStanowiskoKontaktu.Text
            };

            // When this check returns true, the contact is added neither to the entity nor to the
            // view model. The grid is still refreshed and the inputs are still cleared.
            var czyIstniejeKontaktViewModel = CzyIstniejeKontaktViewModel(kontakt);

            if (!czyIstniejeKontaktViewModel)
            {
                // If the model reports `Brak` (no change), the grid is switched to its no-data
                // state and the method returns with the inputs still filled.
                switch (this._model.TryWithEnumerableAdd(_kontrahent.Kontakty, kontakt))
                {
                    case ZmianyWBazieDanych.Brak:

                        this.DataGridEditAndSearchKontakty.NoDataSource();

                        return;
                }
            }

            // The grid is bound to a fresh list holding only contacts with `IsDeleted` equal to 0,
            // so soft-deleted ones stay hidden.
            this.DataGridEditAndSearchKontakty.ItemsSource = _kontrahent.Kontakty.Where(item => item.IsDeleted is 0).ToList();

            if (!czyIstniejeKontaktViewModel)
            {
                // The view model and the change tracker are updated only for a newly added
                // contact.
                this._viewModel.Kontakty.Add(kontakt);

                _kontrahent.DodajDoZmian(_kontrahent.Kontakty);
            }                

            CzyZmieniono = true;

            // The inputs are cleared and focus goes back to the first-name box, ready for the next
            // contact.
            TextBoxImieKontaktu.Clear();
            TextBoxNazwiskoKontaktu.Clear();
            TextBoxStanowiskoKontaktu.Clear();
            TextBoxEmailKontaktu.Clear();
            TextBoxTelefonKontaktu.Clear();
            TextBoxUwagiKontaktu.Clear();
            TextBoxKomorkaKontaktu.Clear();
            TextBoxEmailStanowiskoKontaktu.Clear();

            TextBoxImieKontaktu.Focus();
        }
        #endregion

        #region zaladowanie danych
        /// <summary>
        /// Rebuilds the view-model contact list from the entity. When the list ends up empty, the
        /// grid is neither rebound nor made visible, so it keeps its earlier state.
        /// </summary>
        private void ZaladujDaneKontakty()
        {
            _viewModel.Kontakty.Clear();

            _viewModel.Kontakty.AddRange(_kontrahent.Kontakty);

            if (_viewModel.Kontakty.Count is 0)
            {
                return;
            }

            this.DataGridEditAndSearchKontakty.ItemsSource = _viewModel.Kontakty;

            this.DataGridEditAndSearchKontakty.Visibility=Visibility.Visible;
        }
        #endregion

        #endregion //ZAKŁADKA DANYCH KONTAKTOWYCH

        #region ZAKŁADKA OSÓB KONTAKTOWYCH

        #region dodanie osoby kontaktowej
        /// <summary>
        /// Links the contractor whose name exactly matches the trimmed input. It returns false when
        /// no contractor is found, when one with that Id is already linked, or when the model
        /// reports no change. Only a real addition refreshes the grid, shows it, marks the window
        /// changed and returns true.
        /// </summary>
        private bool DodajOsobeKontaktowa()
        {
            // The query expects one record matching the name through `NazwaOgrAlias`. A null
            // result means no match.
            var osoba = _model.CriteriaOne<Kontrahent>(actAlias: CommonCriteria.SomeTable, new Conjunction(), and => and.Add(Restrictions.Eq(CommonCriteria.NazwaOgrAlias, TextBoxKontrahenci.Text.Trim())));

            if (osoba == null)
            {
                return false;
            }

            // Duplicates are detected by comparing the stored `Relacja` with the found
            // contractor's Id.
            var kolekcja = _kontrahent.KontrahenciRelacja.Where(item => item.Relacja.Equals(osoba.Id)).ToList();

            if (kolekcja.Count != 0)
            {
                return false;
            }

            var query = this._model.TryWithEnumerableAdd(_kontrahent.KontrahenciRelacja, new KontrahentRelacja()
            {
                Kontrahent = _kontrahent,
                Relacja = osoba.Id
            });

            switch (query)
            {
                case ZmianyWBazieDanych.Brak :
                    return false;
            }

            // The grid is rebound to the non-deleted relations only.
            this.DataGridEditAndSearchKontrahent.ItemsSource = _kontrahent.KontrahenciRelacja.Where(item => item.IsDeleted is 0).ToList();

            this.DataGridEditAndSearchKontrahent.Visibility = Visibility.Visible;

            CzyZmieniono = true;
            return true;
        }
        #endregion

        #region Click dodania osoby kontaktowej
        /// <summary>
        /// The input is cleared only when the link succeeds, so a name that failed stays in place
        /// to be corrected.
        /// </summary>
        private void ButtonAddContactPerson_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrWhiteSpace(TextBoxKontrahenci.Text))
            {
                return;
            }

            if (DodajOsobeKontaktowa())
            {
                this.TextBoxOsobaKontaktowa.Clear();
            }
        }
        #endregion

        #region poprzez enter dodanie osoby kontaktowej
        /// <summary>
        /// Reacts only to Enter. It ignores the result of `DodajOsobeKontaktowa` and does not clear
        /// the input.
        /// </summary>
        private void TextBoxKontrahenci_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter) return;

            if (string.IsNullOrWhiteSpace(TextBoxOsobaKontaktowa.Text)) return;

            DodajOsobeKontaktowa();
        }
        #endregion

        #region autouzupełnienie
        /// <summary>
        /// The autocomplete work is handed to the view model's filler, which uses
        /// `ListBoxOsobyKontaktowe` as its suggestion list.
        /// </summary>
        private void TextBoxKontrahenci_TextChanged(object sender, TextChangedEventArgs e)
        {
            ExecuteEvenientTextChanged(_viewModel.FillerOsobaKontaktowa, e, this.ListBoxOsobyKontaktowe);
        }
        #endregion

        #region wybór - kliknięcie na pozycje
        private void ListBoxKontrahenci_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.FillerOsobaKontaktowa.SelectedItemValue(ListBoxOsobyKontaktowe, TextBoxOsobaKontaktowa);
        }
        #endregion

        #region otwarcie okna do edytowania osoby kontaktowej
        /// <summary>
        /// Opens a nested modal contractor window for the double-clicked suggestion. The cast
        /// requires the list items to be `Kontrahent` objects. When the window closes, the input is
        /// set to the item's text and focus returns to the filler's box.
        /// </summary>
        private void ListBoxKontrahenci_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = ListBoxOsobyKontaktowe.SelectedItem;

            if (item == null) return;

            var person = (Kontrahent)item;

            var window = new OknoKontrahent(person);

            window.MyShowDialog(false);

            TextBoxOsobaKontaktowa.Text = item.ToString();

            _viewModel.FillerOsobaKontaktowa.TextBox.Focus();
        }
        #endregion

        #region ZAŁADOWANIE DANYCH
        /// <summary>
        /// Unlike contacts, the relation grid is always rebound. It is set to Hidden rather than
        /// Collapsed when empty, so it keeps its layout space.
        /// </summary>
        private void ZaladujDaneKontrahenci()
        {
            _viewModel.KontrahenciRelacja.Clear();

            _viewModel.KontrahenciRelacja.AddRange(_kontrahent.KontrahenciRelacja);

            this.DataGridEditAndSearchKontrahent.ItemsSource = _viewModel.KontrahenciRelacja;

            this.DataGridEditAndSearchKontrahent.Visibility = _viewModel.KontrahenciRelacja.Count > 0 ? Visibility.Visible : Visibility.Hidden;
        }
        #endregion

        #endregion ZAKŁADKA OSÓB KONTAKTOWYCH

        #region ZAKŁADKA DANE KONTRAHENTA

        #region walidacja numeru NIP
        //https://pl.wikibooks.org/wiki/Implementacje_algorytm%C3%B3w/Numer_NIP
        private bool IsNipCorrect(string value)
        {
            // Hyphens and surrounding spaces are removed first, so "123-456-78-19" becomes
            // "1234567819". A null value cannot be trimmed.
            var nip = value.Trim().Replace("-", string.Empty);

            // Requires exactly ten digits with a non-zero first digit.
            var regex = new Regex("^[1-9][0-9]{9}$");

            if (!regex.IsMatch(nip))
            {
                return false;
            }

            var intNip = Convert.ToInt64(nip);

            var liczby = nip.ConvertToArrayInt();

            long sum = 0;

            // Only the first nine digits are weighted. The tenth is the check digit.
            for (int i = 0; i < nip.Length - 1; ++i)
            {
                sum += liczby[i] * Baza.WagiCyfrNip[i];
            }

            var lastInNip = Convert.ToInt64(nip.Substring(nip.Length - 1, 1));

            // For example, a weighted sum of 123 gives 123 % 11 = 2, so the last digit must be 2.
            // A remainder of 10 can never equal a single digit, so such numbers are rejected.
            var lastInMath = sum%11;

            return lastInNip == lastInMath;
        }
        #endregion //walidacja numeru NIP

        #region walidacja numeru REGON
        //https://pl.wikibooks.org/wiki/Implementacje_algorytm%C3%B3w/Numer_REGON

        private bool IsRegonCorrect(string value)
        {
            var regon = value.Trim();

            // Accepts 9 or 14 digits with no hyphen stripping. A leading zero is allowed.
            var regex = new Regex(@"^(\d{9}|\d{14})$");

            if (!regex.IsMatch(regon))
            {
                return false;
            }

            var liczby = regon.ConvertToArrayInt();

            long sum = 0;

            // The weight table is chosen by length. All digits except the last are summed.
            for (int i = 0; i < regon.Length - 1; ++i)
            {
                if (regon.Length is 9)
                {
                    sum += liczby[i] * Baza.WagiCyfrRegon9[i];
                }
                else
                {
                    sum += liczby[i] * Baza.WagiCyfrRegon14[i];
                }
            }

            var lastInRegon = Convert.ToInt32(regon.Substring(regon.Length - 1, 1));

            var lastInCheck = sum % 11;

            // A remainder of 10 counts as 0. For example, a sum of 120 gives 120 % 11 = 10, so the
            // check digit must be 0.
            if (lastInCheck is 10)
            {
                lastInCheck = 0;
            }

            return lastInRegon == lastInCheck;
        }
        #endregion //walidacja numeru REGON

        #region pobieranei danych z GUS

        #region ODBIERANIE DANYCH
        /// <summary>
        /// Fetches registry data from GUS for the NIP on the main tab. A blank NIP is refused with
        /// a message and focus. Any dialog status other than `Success` ends the method without a
        /// message.
        /// </summary>
        private void ButtonGetDataFromGUS_Click(object sender, RoutedEventArgs e)
        {
            var content = TextBoxNipKontrahent.Text;

            if (String.IsNullOrWhiteSpace(content))
            {
                Information.Show(Informacje.CalkowiteOknoKontrahent.PodanieNipPrzedPobraniem,this);

                TextBoxNipKontrahent.Focus();

                return;
            }

            var window = new WindowGetDataFromGUS();

            window.MyShowDialog(true,this,content);

            if (window.Status != Status.Success) 
            {

                return;

            }

            var response = window.SelectedDataFromGUS;

            var code = response.Code;

            // Success fills the window with the fetched data; each other code shows one message and returns.
            switch (code)
            {
                case DataFromGUSResult.Sukces:
                    PrzypiszDaneGus(response);

                    return;
                case DataFromGUSResult.BrakDanychDlaPodmiotu:
                    Information.Show(Informacje.Kontrahent.NoRecordFromGUS,this);

                    return;
                case DataFromGUSResult.BrakDanychDlaWprowadzonegoIdentyfikatora:

                    Error.Show(message: Bledy.Kontrahent.GettingDataFromGUSError,code:code);

                    return;
                case DataFromGUSResult.PrzerwaneLogowanie:

                    // This message is shown with the GUS dialog as its owner, not this window.
                    Information.Show(messageResult: response.Message,owner: window);

                    return;
                default:

                    Error.Show(message: Bledy.Kontrahent.GettingDataFromGUSError,code: code, messageResult: response.Message);

                    return;
            }
        }
        #endregion //odebranie danych

        #region PRZYPISANIE POBRANYCH DANYCH DO WIDOKU OKNA
        /// <summary>
        /// The helper writes the fetched data into the tab's controls, and the window is then
        /// marked as changed.
        /// </summary>
        private void PrzypiszDaneGus(GUSApiManager.Entities.Data data)
        {
            _kontrahentInformacje.PrzypiszDaneGus(data);

            this.CzyZmieniono = true;
        }
        #endregion //przypisanie pobranych danych do widoku okna

        #endregion //pobieranie danych z GUS

        #region zapisanie danych
        private void ZapiszDaneKontrahent()
        {
            var source = new Kontrahent();

            source.SetWithSelectedData(_kontrahent);           
        }
        #endregion //zapisanie danych

        #region załadowanie danych
        private void ZaladujDaneKontrahent()
        {

        }
        #endregion //załadowanie danych

        #endregion ZAKŁADKA DANE KONTRAHENTA

        #region METODY STATYSTYCZNE
        /// <summary>
        /// On every text change, rewrites all three inputs on the account-assignment tab.
        /// Non-digits are stripped, the NIP and account number are reformatted, and the caret is
        /// moved to a position computed from the contractor's stored values.
        /// </summary>
        private void TextBoxBankAccountTextChanged(object sender, TextChangedEventArgs e)
        {
            this.TextBoxPrzypisaneKontoPoleNip.Text = (Convertion.ConvertToNumber(this.TextBoxPrzypisaneKontoPoleNip.Text).ApproperlyNip());
            this.TextBoxPrzypisaneKontoPoleNip.Select(_kontrahent.Nip.GetLastCaretPosition(item => this.TextBoxPrzypisaneKontoPoleNip.CaretIndex = item.GetValueOrDefault()), 0);

            this.TextBoxPrzypisaneKontoPoleRegon.Text = Convertion.ConvertToNumber(this.TextBoxPrzypisaneKontoPoleRegon.Text);
            this.TextBoxPrzypisaneKontoPoleRegon.Select(_kontrahent.Regon.GetLastCaretPosition(item => this.TextBoxPrzypisaneKontoPoleRegon.CaretIndex = item.GetValueOrDefault()), 0);

            this.TextBoxNumerRachunkuPrzypisaneKonto.Text = Convertion.ConvertToNumber(this.TextBoxNumerRachunkuPrzypisaneKonto.Text).ApproperlyNrb();
            this.TextBoxNumerRachunkuPrzypisaneKonto.Select(_kontrahent.Nrb.GetLastCaretPosition(item => this.TextBoxNumerRachunkuPrzypisaneKonto.CaretIndex = item.GetValueOrDefault()), 0);

            // When the digit count equals `Baza.CyfrNRBIban`, the longer IBAN limit is allowed.
            // Otherwise the plain NRB length applies.
            this.TextBoxNumerRachunkuPrzypisaneKonto.MaxLength = this.TextBoxNumerRachunkuPrzypisaneKonto.Text.OnlyCountDigits() == Baza.CyfrNRBIban
                ? Baza.MaxLengthNRBIban
                : Baza.MaxLengthNrb;
        }
        #endregion
    }
}
