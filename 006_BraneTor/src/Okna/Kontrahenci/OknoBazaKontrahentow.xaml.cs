/*
 * A WPF window that lists all contractors (Kontrahent) and lets the user search, add, edit and
 * delete them, or pick one and hand it back to the caller. The constructors fix the window mode,
 * the kind of data to pick, the main window reference and, optionally, correction mode with its
 * list of contractors to highlight, or GUS and VAT data for the first contractor window. Loaded
 * initialises the NHibernate session manager, applies the mode and loads the list through
 * KontrahenciUstaw, and Closing closes the session factory. Every contractor dialog goes through
 * KontrahenciOknoOtworz. Selecting a contractor or contact sets WybranyKontrahent and
 * WybranyKontakt before DialogResult = true, so the caller reads them after ShowDialog.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NHibernate;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using ExceptionExtensionProject;
using BraneTor.Enums;
using BraneTor.Properties;
using Settings = BraneTor.Properties.Settings;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using WzoryDrukowMechanizmy;
using Cursors = System.Windows.Input.Cursors;

#endregion

namespace BraneTor.Okna.Kontrahenci
{
    /// <summary>
    ///     Interaction logic for OknoBazaKontrahentow.xaml
    /// </summary>
    public partial class OknoBazaKontrahentow
    {
        #region Pola

        /// <summary>
        /// Window mode. It sets the help keyword, which toolbar and menu items are visible, and
        /// what a double-click does. In DODAWANIE_KONTRAHENTA_DO_BAZY mode, Loaded opens an empty
        /// contractor window straight away.
        /// </summary>
        private readonly TrybOknoBazaKontrahentow _tryb;
        /// <summary>
        /// Kind of data to pick. In the selection modes a double-click uses it to choose between
        /// contact picking, relation picking or returning the row itself. It is also passed to the
        /// contractor window opened in adding mode.
        /// </summary>
        private readonly RodzajDanychKontrahenta _rodzajDanych;
        private readonly OknoGlowneAplikacja _oknoGlowne;
        /// <summary>
        /// Correction mode. It highlights the contractors from _kontrahenciDoPoprawy, hides import,
        /// export and conversion, and is passed on to every OknoKontrahent.
        /// </summary>
        private readonly bool _trybPoprawianiaDanych;
        /// <summary>
        /// Contractors still awaiting correction. Entries are removed one by one as each is saved
        /// in KontrahentUsunWyroznienie. It is null when one of the other constructors was used.
        /// </summary>
        private readonly List<Kontrahent> _kontrahenciDoPoprawy;
        /// <summary>
        /// GUS and VAT data are passed to every OknoKontrahent opened while they are non-null.
        /// okno_Loaded clears both, but only after the adding-mode window has closed.
        /// </summary>
        private GUSApiManager.Entities.Data _subjectDataFromGus;
        private CheckingVatStatus.Entitites.VatStatusResult _vatStatus;
        private ObservableCollection<Kontrahent> _kontrahenci = new ObservableCollection<Kontrahent>();
        /// <summary>
        /// Makes the old-values warning in KontrahenciUstaw appear at most once per window
        /// instance, even though the list is reloaded after every refresh, edit and delete.
        /// </summary>
        private bool _pokazanoStareWartosciKontrahentow;
        private Kontrahent _wybranyKontrahent;
        private Kontakt _wybranyKontakt;

        #endregion

        #region Właściwości

        /// <summary>
        /// Recreates the collection if the field is null, so callers never get null.
        /// </summary>
        public ObservableCollection<Kontrahent> KontrahenciKolekcja
        {
            get => _kontrahenci ?? (_kontrahenci = new ObservableCollection<Kontrahent>());
        }

        /// <summary>
        /// Result of selection; set before DialogResult = true, either from the grid row or from
        /// the contractor of the relation or contact chosen in OknoKontrahent.
        /// </summary>
        public Kontrahent WybranyKontrahent
        {
            get => _wybranyKontrahent;
            private set => _wybranyKontrahent = value;
        }

        /// <summary>
        /// Set only on the contact-picking path of KontrahenciOknoOtworz; stays null when a
        /// contractor or relation is chosen.
        /// </summary>
        public Kontakt WybranyKontakt
        {
            get => _wybranyKontakt;
            private set => _wybranyKontakt = value;
        }

        #endregion

        #region Konstruktory

        /// <summary>
        /// Plain standard mode, editing contractor data, with correction mode off and no GUS or VAT
        /// data.
        /// </summary>
        public OknoBazaKontrahentow(OknoGlowneAplikacja oknoGlowne)
        {
            InitializeComponent();
            _tryb = TrybOknoBazaKontrahentow.STANDARD;
            _rodzajDanych = RodzajDanychKontrahenta.DANE_KONTRAHENTA;
            _oknoGlowne = oknoGlowne;
        }

        /// <summary>
        /// Standard mode that can also switch on correction mode; the given list is kept by
        /// reference and shrinks as contractors are saved.
        /// </summary>
        public OknoBazaKontrahentow(OknoGlowneAplikacja oknoGlowne, bool trybPoprawianiaDanych,
            List<Kontrahent> listaKontrahentowDoPoprawy)
        {
            InitializeComponent();
            _tryb = TrybOknoBazaKontrahentow.STANDARD;
            _trybPoprawianiaDanych = trybPoprawianiaDanych;
            _kontrahenciDoPoprawy = listaKontrahentowDoPoprawy;
            _rodzajDanych = RodzajDanychKontrahenta.DANE_KONTRAHENTA;
            _oknoGlowne = oknoGlowne;
        }

        /// <summary>
        /// Mode and data kind chosen by the caller, for example a selection mode that returns a
        /// contractor for a relation or a print import.
        /// </summary>
        public OknoBazaKontrahentow(TrybOknoBazaKontrahentow tryb, RodzajDanychKontrahenta rodzajDanych,
            OknoGlowneAplikacja oknoGlowne)
        {
            InitializeComponent();
            _tryb = tryb;
            _rodzajDanych = rodzajDanych;
            _oknoGlowne = oknoGlowne;
        }

        // GUS VAT
        public OknoBazaKontrahentow(TrybOknoBazaKontrahentow tryb,
            RodzajDanychKontrahenta rodzajDanych, OknoGlowneAplikacja oknoGlowne, GUSApiManager.Entities.Data subjectDataFromGus,
            CheckingVatStatus.Entitites.VatStatusResult vatStatus)
        {
            // Used for adding a contractor prefilled from GUS and VAT lookups; the data reaches
            // the first OknoKontrahent through the fields.
            InitializeComponent();
            _tryb = tryb;
            _rodzajDanych = rodzajDanych;
            _oknoGlowne = oknoGlowne;

            _subjectDataFromGus = subjectDataFromGus;
            _vatStatus = vatStatus;
        }
        #endregion

        #region Zdarzenia Okna

        private void okno_Loaded(object sender, RoutedEventArgs e)
        {
            // The session manager must be initialised before TrybOknaUstaw, which loads the list
            // through GetSession; okno_Closing undoes this.
            NHibernateSessionManager.Instance.Initialize();

            TrybOknaUstaw();

            // Only adding mode opens a contractor window on load; every other mode just shows the
            // list.
            if (_tryb != TrybOknoBazaKontrahentow.DODAWANIE_KONTRAHENTA_DO_BAZY)
            {
                return;
            }

            // Id 0 skips the existence check in KontrahenciOknoOtworz and opens an empty
            // contractor.
            KontrahenciOknoOtworz(0, TrybOknoKontrahent.STANDARDOWY, _rodzajDanych);

            // Cleared after the first window so that contractors opened later in the same window
            // are not prefilled with the same lookup data.
            _subjectDataFromGus = null;
            _vatStatus = null;
        }

        private void okno_ContentRendered(object sender, EventArgs e)
        {
            // Control states are also recalculated on every selection change; here they get their
            // first values once the window content exists.
            KontrolkiUstaw();
        }

        private void okno_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Pairs with Initialize in okno_Loaded.
            NHibernateSessionManager.Instance.CloseSessionFactory();
        }

        private void okno_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        #endregion

        #region Zdarzenia Kontrolek

        private void buttonRefresh_Click(object sender, RoutedEventArgs e)
        {
            KontrahenciUstaw();
        }

        private void kontrahenciGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows the row count once the grid has loaded.
            IloscKontrahentow();
        }

        private void KontrahencisDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button double-click on a row holding a Kontrahent does anything.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            if (kontrahenciGrid.SelectedItem == null)
            {
                return;
            }

            var item = kontrahenciGrid.SelectedItem as Kontrahent;

            if (item == null)
            {
                return;
            }

            // Outside the two selection modes a double-click opens the contractor for editing,
            // whatever _rodzajDanych says.
            if (_tryb != TrybOknoBazaKontrahentow.WSKAZYWANIE_KONTRAHENTA_DO_IMPORTU_DO_DRUKU &&
                _tryb != TrybOknoBazaKontrahentow.WSKAZYWANIE_KONTRAHENTA_DO_RELACJI)
            {
                KontrahenciOknoOtworz(item.Id, TrybOknoKontrahent.STANDARDOWY, RodzajDanychKontrahenta.DANE_KONTRAHENTA);
                return;
            }

            // In selection modes, contacts and relations are picked inside OknoKontrahent, which
            // closes this window on success; any other data kind returns the clicked row directly.
            switch (_rodzajDanych)
            {
                case RodzajDanychKontrahenta.DANE_KONTAKTOWE:
                    KontrahenciOknoOtworz(item.Id, TrybOknoKontrahent.WYBIERANIE_KONTAKTU,
                        RodzajDanychKontrahenta.DANE_KONTAKTOWE);
                    break;
                case RodzajDanychKontrahenta.RELACJE:
                    KontrahenciOknoOtworz(item.Id, TrybOknoKontrahent.WYBIERANIE_RELACJI,
                        RodzajDanychKontrahenta.RELACJE);
                    break;
                default:
                    WybierzKontrahenta();
                    break;
            }
        }

        private void menuEdycja_Click(object sender, RoutedEventArgs e)
        {
            // Editing needs exactly one selected row, the same rule KontrolkiUstaw uses to enable
            // this item.
            if (kontrahenciGrid.SelectedItems.Count != 1)
            {
                return;
            }

            var kontrahent = kontrahenciGrid.SelectedItem as Kontrahent;

            if (kontrahent != null)
            {
                KontrahenciOknoOtworz(kontrahent.Id, TrybOknoKontrahent.STANDARDOWY, RodzajDanychKontrahenta.DANE_KONTRAHENTA);
            }
        }

        private void menuUsun_Click(object sender, RoutedEventArgs e)
        {
            UsunKontrahenta();
        }

        private void MenuKontrahentNowy_Click(object sender, RoutedEventArgs e)
        {
            KontrahenciOknoOtworz(0, TrybOknoKontrahent.STANDARDOWY, RodzajDanychKontrahenta.DANE_KONTRAHENTA);
        }

        private void buttonWybierz_Click(object sender, RoutedEventArgs e)
        {
            WybierzKontrahenta();
        }

        private void KontrahencisDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Enables or disables the controls for the new selection before the remembered id is
            // updated.
            KontrolkiUstaw();

            if (kontrahenciGrid.SelectedItems == null)
            {
                return;
            }

            var iloscZaznaczonych = kontrahenciGrid.SelectedItems.Count;

            // With exactly one row selected its Id is stored so KontrahenciUstaw can reselect it
            // after a reload. With several rows the stored id becomes 0 and nothing is reselected.
            // With none selected the stored id is left as it was.
            if (iloscZaznaczonych == 1)
            {
                var zaznaczonyKontrahent = kontrahenciGrid.SelectedItem as Kontrahent;

                if (zaznaczonyKontrahent != null)
                {
                    Settings.Default.IdOstatnioWybranyKontrahent = zaznaczonyKontrahent.Id;
                }
            }
            else if (iloscZaznaczonych > 1)
            {
                Settings.Default.IdOstatnioWybranyKontrahent = 0;
            }
        }

        private void buttonWybierzRelacje_Click(object sender, RoutedEventArgs e)
        {
            if (kontrahenciGrid.SelectedItems.Count != 1)
            {
                return;
            }

            var kontrahent = kontrahenciGrid.SelectedItem as Kontrahent;

            if (kontrahent != null)
            {
                KontrahenciOknoOtworz(kontrahent.Id, TrybOknoKontrahent.WYBIERANIE_RELACJI, RodzajDanychKontrahenta.RELACJE);
            }
        }

        private void filtrKontrahent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SzukajKontrahenta();
            }
        }

        private void buttonSzukaj_Click(object sender, RoutedEventArgs e)
        {
            SzukajKontrahenta();
        }

        private void buttonWybierzKontakty_Click(object sender, RoutedEventArgs e)
        {
            if (kontrahenciGrid.SelectedItems.Count != 1)
            {
                return;
            }

            var kontrahent = kontrahenciGrid.SelectedItem as Kontrahent;

            if (kontrahent != null)
            {
                KontrahenciOknoOtworz(kontrahent.Id, TrybOknoKontrahent.WYBIERANIE_KONTAKTU,
                    RodzajDanychKontrahenta.DANE_KONTAKTOWE);
            }
        }

        private void buttonExport_Click(object sender, RoutedEventArgs e)
        {
            var konfiguracjaBazyDanych = KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych;

            // For a remote server database the contractor database is exported as a file;
            // otherwise the general export runs.
            if (konfiguracjaBazyDanych.DatabaseType == DatabaseTypes.REMOTE_SERVER_DB)
            {
                ObslugaOknaGlownego.EksportPlikBazyKontrahentow(this, konfiguracjaBazyDanych, true);
                return;
            }

            ObslugaOknaGlownego.Eksport(this);
        }

        private void buttonImport_Click(object sender, RoutedEventArgs e)
        {
            // Import needs the main window, because a successful import restarts the application
            // by setting Restartuj and closing the main window.
            if (_oknoGlowne is null)
            {
                return;
            }

            if (!ObslugaOknaGlownego.Import(this))
            {
                return;
            }

            _oknoGlowne.Restartuj = true;
            _oknoGlowne.Close();
        }

        private void kontrahenciGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // The row header shows a 1-based number; the row at index 0 is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Uzupełnia dane kontrahentów.
        /// </summary>
        private void buttonUzupelnijDaneKontrahentow_Click(object sender, RoutedEventArgs e)
        {
            // Needs the main window and the commercial-feature check with false. This window
            // closes before the main window starts importing subject data.
            if (null == _oknoGlowne)
            {
                return;
            }

            if (!_oknoGlowne.CzyFunkcjaKomercyjnaDostepna(false))
            {
                return;
            }

            Close();
            _oknoGlowne.ImportDanychSubjektu();
        }

        private void eksportWszystkiKontrahenciCSV_Click(object sender, RoutedEventArgs e)
        {
            // Opens the subject export dialog, modal and owned by this window, with the XLS
            // format.
            var okno = new OknoEksportPodmiotow(BazaPodmiotowFormatEksportu.XLS)
            {
                Owner = this
            };
            okno.ShowDialog();
        }

        private void ButtonDictionaryConvert_Click(object sender, RoutedEventArgs e)
        {
            if (_oknoGlowne is null)
            {
                return;
            }

            // The status returned by the dictionary update is not checked; the conversion runs
            // anyway.
            StatusOperacji.Status status;

            _oknoGlowne.BazaKontrahentowAktualizujSlowniki(out status, false);

            var wynikKonwersji = _oknoGlowne.BazaKontrahentowKonwertuj(this, true, true);

            // After a successful conversion the button is hidden so it cannot be run again from
            // this window, and the user is told.
            if (!wynikKonwersji.Success)
            {
                return;
            }

            buttonConversion.Visibility = Visibility.Collapsed;

            WPFMessages.Information.Show("Konwersja bazy kontrahentów zakończyła się pomyślnie.", this);
        }

        #region Aktualizacja Słowników

        private void ButtonDictionariesUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (_oknoGlowne is null)
            {
                return;
            }

            // Runs the dictionary update check with true; this button is only shown outside the
            // selection modes.
            _oknoGlowne.SprawdzAktualizacjeSlownikow(true);
        }
        #endregion

        private void buttonDatabaseDownload_Click(object sender, RoutedEventArgs e)
        {
            // Modal download dialog owned by this window.
            var okno = new BraneTor.Podmioty.Windows.WindowDownloadDatabaseFromServer()
            {
                Owner = this
            };
            okno.ShowDialog();
        }

        #endregion

        #region Metody

        private void TrybOknaUstaw()
        {
            // The no-results message is hidden before the list is loaded again.
            oknoBrakWynikowWyszukiwania.Visibility = Visibility.Collapsed;

            // The help keyword depends on the mode: relation selection, print import selection, or
            // the general contractor database.
            if (_tryb == TrybOknoBazaKontrahentow.WSKAZYWANIE_KONTRAHENTA_DO_RELACJI)
            {
                WpfHelper.WpfHelper.SetHelpKeyword(this, "BazaKontrahentowRelacje");
            }
            else if (_tryb == TrybOknoBazaKontrahentow.WSKAZYWANIE_KONTRAHENTA_DO_IMPORTU_DO_DRUKU)
            {
                WpfHelper.WpfHelper.SetHelpKeyword(this, "BazaKontrahentowImport");
            }
            else
            {
                WpfHelper.WpfHelper.SetHelpKeyword(this, BraneTor.Enums.Slowa.Slowa.BazaKontrahentow);
            }

            // Loads the contractors; this happens only after the session manager was initialised
            // in okno_Loaded.
            KontrahenciUstaw();
        }

        private void KontrolkiUstaw()
        {
            DrukProgramMechanizmy.ToolBarRemoveArrow(toolBar1);

            // Edit, choose, relations and contacts need exactly one selected row; delete needs at
            // least one.
            var iloscZaznaczonych = kontrahenciGrid.SelectedItems.Count;

            buttonEdycja.IsEnabled = iloscZaznaczonych == 1;
            menuEdycja.IsEnabled = iloscZaznaczonych == 1;
            contextMenuEdycja.IsEnabled = iloscZaznaczonych == 1;
            buttonUsun.IsEnabled = iloscZaznaczonych > 0;
            menuUsun.IsEnabled = iloscZaznaczonych > 0;
            contextMenuUsun.IsEnabled = iloscZaznaczonych > 0;
            buttonWybierz.IsEnabled = iloscZaznaczonych == 1;
            menuWybierz.IsEnabled = iloscZaznaczonych == 1;
            contextMenuWybierz.IsEnabled = iloscZaznaczonych == 1;
            buttonRelacje.IsEnabled = iloscZaznaczonych == 1;
            menuWybierzRelacje.IsEnabled = iloscZaznaczonych == 1;
            contextMenuWybierzRelacje.IsEnabled = iloscZaznaczonych == 1;
            buttonWybierzKontakty.IsEnabled = iloscZaznaczonych == 1;
            contextMenuWybierzKontakty.IsEnabled = iloscZaznaczonych == 1;

            // Choosing is shown in both selection modes. Relation and contact picking are shown
            // only in the print import mode.
            var trybWybierania = _tryb == TrybOknoBazaKontrahentow.WSKAZYWANIE_KONTRAHENTA_DO_RELACJI ||
                                 _tryb == TrybOknoBazaKontrahentow.WSKAZYWANIE_KONTRAHENTA_DO_IMPORTU_DO_DRUKU;
            var trybImportu = _tryb == TrybOknoBazaKontrahentow.WSKAZYWANIE_KONTRAHENTA_DO_IMPORTU_DO_DRUKU;

            buttonWybierz.Visibility = trybWybierania ? Visibility.Visible : Visibility.Collapsed;
            menuWybierz.Visibility = trybWybierania ? Visibility.Visible : Visibility.Collapsed;
            contextMenuWybierz.Visibility = trybWybierania ? Visibility.Visible : Visibility.Collapsed;
            buttonRelacje.Visibility = trybImportu ? Visibility.Visible : Visibility.Collapsed;
            menuWybierzRelacje.Visibility = trybImportu ? Visibility.Visible : Visibility.Collapsed;
            contextMenuWybierzRelacje.Visibility = trybImportu ? Visibility.Visible : Visibility.Collapsed;
            buttonWybierzKontakty.Visibility = trybImportu ? Visibility.Visible : Visibility.Collapsed;
            contextMenuWybierzKontakty.Visibility = trybImportu ? Visibility.Visible : Visibility.Collapsed;

            // The fill-in-data button is shown only in STANDARD mode. It is enabled only when the
            // main window is present and passes the commercial check with true.
            buttonUzupelnijDaneKontrahentow.Visibility = _tryb == TrybOknoBazaKontrahentow.STANDARD
                ? Visibility.Visible
                : Visibility.Collapsed;
            buttonUzupelnijDaneKontrahentow.IsEnabled = _oknoGlowne != null && _oknoGlowne.CzyFunkcjaKomercyjnaDostepna(true);
            // Correction mode hides import, export and their separator.
            buttonExport.Visibility = _trybPoprawianiaDanych ? Visibility.Collapsed : Visibility.Visible;
            buttonImport.Visibility = _trybPoprawianiaDanych ? Visibility.Collapsed : Visibility.Visible;
            separatorImportEksport.Visibility = _trybPoprawianiaDanych ? Visibility.Collapsed : Visibility.Visible;
            separatorImportEksport.Visibility = _trybPoprawianiaDanych ? Visibility.Collapsed : Visibility.Visible;

            // Selection modes hide both dictionary buttons. Otherwise the conversion button is
            // hidden when the stored conversion status is nonzero or in correction mode, and shown
            // when reading the status throws.
            if (trybWybierania)
            {
                buttonConversion.Visibility = Visibility.Collapsed;
                ButtonDictionariesUpdate.Visibility = Visibility.Collapsed;
            }
            else
            {
                ButtonDictionariesUpdate.Visibility = Visibility.Visible;

                try
                {
                    using (NHibernateSessionManager.Instance.GetSession())
                    {
                        if (SettingsHelper.ConvertedToNewDictionaryValuesV1StatusGet() != 0 || _trybPoprawianiaDanych)
                        {
                            buttonConversion.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            buttonConversion.Visibility = Visibility.Visible;
                        }
                    }
                }
                catch
                {
                    buttonConversion.Visibility = Visibility.Visible;
                }
            }

            // This runs last, so it sets buttonImport in every mode: hidden for a remote server
            // database, visible otherwise, replacing the correction-mode value set above.
            if (KonfiguracjaUzytkownika.Instancja.KonfiguracjaBazyDanych.DatabaseType == DatabaseTypes.REMOTE_SERVER_DB)
            {
                buttonImport.Visibility = Visibility.Collapsed;
            }
            else
            {
                buttonImport.Visibility = Visibility.Visible;
            }
        }

        private void KontrahenciUstaw()
        {
            // Wait cursor while the list loads; it is reset at the end of this method.
            Mouse.OverrideCursor = Cursors.Wait;

            using (var session = NHibernateSessionManager.Instance.GetSession())
            {
                // The whole list, the reselection, the highlighting and the old-values check all
                // use one session.
                var listaKontrahentow = Kontrahent.Lista(session);

                // The collection is cleared and refilled in place rather than replaced, so every
                // holder of this instance sees the new contents.
                KontrahenciKolekcja.Clear();

                if (listaKontrahentow.Any())
                {
                    foreach (var kontrahent in listaKontrahentow)
                    {
                        KontrahenciKolekcja.Add(kontrahent);
                    }
                }

                // Reselects the remembered contractor, if it is still in the list. UpdateLayout
                // runs first so the grid has processed the new items before selecting and
                // scrolling.
                if (Settings.Default.IdOstatnioWybranyKontrahent > 0)
                {
                    var item = listaKontrahentow.FirstOrDefault(
                        x =>
                            x.Id ==
                            Settings.Default
                                .IdOstatnioWybranyKontrahent);

                    if (item != null)
                    {
                        kontrahenciGrid.UpdateLayout();
                        kontrahenciGrid.SelectedItem = item;
                        kontrahenciGrid.ScrollIntoView(item);
                    }
                }

                // In correction mode the highlight flags are set on the freshly loaded items;
                // otherwise the contractors with old values are checked, and the warning appears
                // only the first time any are found.
                if (_trybPoprawianiaDanych)
                {
                    KontrahentDoPoprawieniaUstaw();
                }
                else
                {
                    var kontrahenciDoAktualizacji = Kontrahent.ListaKontrahentowDoAktualizacji(session);

                    if (kontrahenciDoAktualizacji != null && kontrahenciDoAktualizacji.Any() &&
                        !_pokazanoStareWartosciKontrahentow)
                    {
                        WPFMessages.Information.Show(
                            BraneTor.Teksty.Informacje.Kontrahent
                                .WykrytoStareWartosciKontrahentow, this);

                        _pokazanoStareWartosciKontrahentow = true;
                    }
                }
            }

            // Counts the grid items, so an active search filter is reflected in the status bar.
            IloscKontrahentow();

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Opens a modal OknoKontrahent and acts on its result. An id above 0 is first checked for
        /// existence; if it is missing, an error is shown and the list reloads. Only a true dialog
        /// result continues: the id is remembered, its highlight is removed in correction mode, and
        /// then either this window closes with a picked relation or contact, or the list reloads.
        /// </summary>
        private void KontrahenciOknoOtworz(int idKotrahenta, TrybOknoKontrahent trybOknaKontrahent,
            RodzajDanychKontrahenta rodzajDanych)
        {
            try
            {
                var kontrahentIstnieje = true;

                if (idKotrahenta > 0)
                {
                    var status = Kontrahent.CheckIfEntityExist(idKotrahenta);

                    if (!status.Success)
                    {
                        kontrahentIstnieje = false;
                    }
                }

                if (!kontrahentIstnieje)
                {
                    // The contractor was deleted elsewhere, so the list is reloaded to drop the
                    // stale row.
                    WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Kontrahent.KontrahentNieIstnieje, this);
                    KontrahenciUstaw();
                    return;
                }

                var oknoKontrahent = new OknoKontrahent(idKotrahenta, trybOknaKontrahent,
                    rodzajDanych, _trybPoprawianiaDanych, _oknoGlowne, _subjectDataFromGus, _vatStatus)
                { Owner = this };

                var dialogResult = oknoKontrahent.ShowDialog();

                // ShowDialog returns bool?, so both false and null count as cancel.
                if (dialogResult != true)
                {
                    return;
                }

                // The saved contractor becomes the one reselected by the next reload.
                Settings.Default.IdOstatnioWybranyKontrahent = oknoKontrahent.Kontrahent.Id;

                if (_trybPoprawianiaDanych)
                {
                    KontrahentUsunWyroznienie(oknoKontrahent.Kontrahent.Id);
                }

                // A picked relation returns that relation's Kontrahent. Setting DialogResult
                // closes this window, so no reload follows.
                if (trybOknaKontrahent == TrybOknoKontrahent.WYBIERANIE_RELACJI && oknoKontrahent.WybranaRelacja != null)
                {
                    WybranyKontrahent = oknoKontrahent.WybranaRelacja.Kontrahent;
                    DialogResult = true;
                    return;
                }

                // A picked contact returns both the contact and its Kontrahent.
                if (trybOknaKontrahent == TrybOknoKontrahent.WYBIERANIE_KONTAKTU && oknoKontrahent.WybranyKontakt != null)
                {
                    WybranyKontrahent = oknoKontrahent.WybranyKontakt.Kontrahent;
                    WybranyKontakt = oknoKontrahent.WybranyKontakt;
                    DialogResult = true;
                    return;
                }

                // Confirmed without a pick, for example after editing: reload to show the changes.
                KontrahenciUstaw();
            }
            finally
            {
                // Resets the cursor on every exit path, including the early returns.
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Sets CzyWyrozniony on every loaded contractor according to whether its Id is in
        /// _kontrahenciDoPoprawy. If either list is empty or null the flags are left untouched.
        /// </summary>
        public void KontrahentDoPoprawieniaUstaw()
        {
            if (KontrahenciKolekcja is null || !KontrahenciKolekcja.Any() || _kontrahenciDoPoprawy is null)
            {
                return;
            }

            foreach (var item in KontrahenciKolekcja)
            {
                var kontrahentDoPoprawy = _kontrahenciDoPoprawy.FirstOrDefault(x => x.Id == item.Id);

                if (kontrahentDoPoprawy != null)
                {
                    item.CzyWyrozniony = true;
                    continue;
                }

                item.CzyWyrozniony = false;
            }
        }

        /// <summary>
        /// Clears the highlight of a saved contractor and removes it from the correction list, so
        /// later reloads do not mark it again. Nothing changes if the contractor is not in the
        /// loaded collection.
        /// </summary>
        public void KontrahentUsunWyroznienie(int idKontrahent)
        {
            if (KontrahenciKolekcja is null || !KontrahenciKolekcja.Any())
            {
                return;
            }

            var kontrahentDoPoprawy = KontrahenciKolekcja.FirstOrDefault(x => x.Id == idKontrahent);

            if (kontrahentDoPoprawy is null || _kontrahenciDoPoprawy is null)
            {
                return;
            }

            kontrahentDoPoprawy.CzyWyrozniony = false;

            var kontrahent = _kontrahenciDoPoprawy.FirstOrDefault(x => x.Id == idKontrahent);

            if (kontrahent != null)
            {
                _kontrahenciDoPoprawy.Remove(kontrahent);
            }
        }

        /// <summary>
        /// Szuka kontrahenta i odświeża wyświetlane wyniki.
        /// </summary>
        private void SzukajKontrahenta()
        {
            // The phrase is trimmed, so a phrase of spaces clears the filter the same way an empty
            // one does.
            var fraza = filtrKontrahent.Text.Trim();

            if (string.IsNullOrEmpty(fraza))
            {
                kontrahenciGrid.Items.Filter = null;
            }
            else
            {
                // Case-insensitive substring match on WyszukiwanieFraza; for example "kow" matches
                // a phrase containing "Kowalski". Every item is cast to Kontrahent.
                kontrahenciGrid.Items.Filter = (item) =>
                    ((Kontrahent)item).WyszukiwanieFraza.IndexOf(fraza,
                        StringComparison.OrdinalIgnoreCase) >= 0;
            }

            // The filtered count decides the no-results message, whose text includes the trimmed
            // phrase.
            var jestKontrahentow = 0;

            if (kontrahenciGrid.Items != null)
            {
                jestKontrahentow = kontrahenciGrid.Items.Count;
            }

            if (jestKontrahentow > 0)
            {
                oknoBrakWynikowWyszukiwania.Visibility = Visibility.Collapsed;
                oknoBrakWynikowWyszukiwania.Text = string.Empty;
            }
            else
            {
                oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
                oknoBrakWynikowWyszukiwania.Text =
                    BraneTor.Teksty.Informacje.Kontrahent.BrakWynikowWyszukiwania(filtrKontrahent.Text.Trim());
            }

            IloscKontrahentow();
        }

        private void IloscKontrahentow()
        {
            // Counts the grid items, which reflect the current filter.
            var iloscKontrahentow = 0;

            if (kontrahenciGrid.Items != null)
            {
                iloscKontrahentow = kontrahenciGrid.Items.Count;
            }

            StatusLiczbaKontrahentow.Content = iloscKontrahentow.ToString();
        }

        private void WybierzKontrahenta()
        {
            // Exactly one row must be selected. Any other count, for example 0 or 3, produces a
            // message built from that count.
            var iloscZaznaczonych = kontrahenciGrid.SelectedItems.Count;

            if (iloscZaznaczonych != 1)
            {
                WPFMessages.Information.Show(
                    BazaKontrahentowProject.Teksty.Bledy.Kontrahent.WybierzTylkoJednego(iloscZaznaczonych), this);
                return;
            }

            WybranyKontrahent = kontrahenciGrid.SelectedItem as Kontrahent;
            DialogResult = true;
        }

        private void UsunKontrahenta()
        {
            try
            {
                // Deleting asks once for the whole selection, giving the count, and then deletes
                // every selected contractor in a single transaction committed after the loop.
                var zaznaczeni = kontrahenciGrid.SelectedItems;

                if (zaznaczeni == null) return;

                if (zaznaczeni.Count <= 0 ||
                    WPFMessages.Question.Show(BraneTor.Teksty.Pytania.Kontrahent.CzyUsunac(zaznaczeni.Count), this).ResponseEnum != WPFMessages.Enums.ResponseEnum.Yes)
                {
                    return;
                }

                using (var session = NHibernateSessionManager.Instance.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        foreach (Kontrahent item in zaznaczeni)
                        {
                            session.Delete(item);
                        }
                        transaction.Commit();
                    }
                }

                // Reload so the deleted rows disappear.
                KontrahenciUstaw();
            }
            catch (StaleObjectStateException s)
            {
                // The stale entity's identifier is cast to int and checked. If it still exists,
                // its data had changed and an information message is shown; otherwise an error
                // with advice to refresh and delete again is shown.
                var response = Kontrahent.CheckIfEntityExist((int)s.Identifier);

                if (response.Success)
                {
                    var message = BazaKontrahentowProject.Teksty.Informacje.Kontrahent.UsuwanieDanychNiekatualneDane ?? "";

                    WPFMessages.Information.Show(message, this);
                }
                else
                {
                    WPFMessages.Error.Show(string.Concat(BazaKontrahentowProject.Teksty.Bledy.Kontrahent.UsuwanieDanych,
                        ".\n" + BraneTor.Teksty.Bledy.Porady.OdswiezDaneIUsunPonowniea), this);
                }

                // The list reloads after a stale-state failure so the user can retry on current
                // data.
                KontrahenciUstaw();
            }
            catch (Exception ex)
            {
                // Any other failure shows the error details and does not reload the list.
                WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Kontrahent.UsuwanieDanych, ex.ErrorInfo(), this);
            }
        }
        #endregion
    }
}
