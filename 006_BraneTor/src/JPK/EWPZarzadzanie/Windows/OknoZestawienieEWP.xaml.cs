/*
 * Shows a window that lists EWP records loaded through NHibernate and runs in one of two modes: a
 * list mode with editing tools, or a generate mode where the user ticks the records to use. The
 * constructor fills the date-comparison combo box and picks the filter for the mode. It then
 * passes DocumentsFill and the CollectionFilter predicate to JPKHelper.CollectionFilter and shows
 * or hides controls for the mode. DocumentsFill reloads EWPKolekcja in place, newest first.
 * Imports and deletions reload the list afterwards. In list mode, the CancelEventArgs handler
 * writes the current filter back to the user configuration.
 */
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Proxy;
using DostawcaDrukowProject.Calculations.Helpers;
using BraneTor.Enums;
using BraneTor.Helpers;
using BraneTor.JPK.Interfaces;
using BraneTor.JPK.JPKEWPZarzadzanie.Windows;
using BraneTor.JPK.Shared.Windows;
using BraneTor.Okna;
using BraneTor.Teksty;
using ExceptionExtensionProject;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using KonfiguracjaUzytkownikaProjekt.Interfaces;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFMessages.Enums;
using Window = System.Windows.Window;

using Bledy = BraneTor.Teksty.Bledy;
using Informacje = BraneTor.Teksty.Informacje;
using Pytania = BraneTor.Teksty.Pytania;
using JPKHelper = BraneTor.Helpers.JPKHelper;
namespace BraneTor.JPK.EWPZarzadzanie.Windows
{
    /// <summary>
    /// Interaction logic for OknoZestawienieEWP.xaml
    /// </summary>
    public partial class OknoZestawienieEWP : Window, INotifyPropertyChanged, IJPKSharedMethods
    {
        #region private

        private readonly OknoGlowneAplikacja _oknoGlowneAplikacja;
        private readonly ApplicationInfo _applicationInfo;
        private readonly TrybDzialaniaJPK _trybDzialania;
        /// <summary>
        /// Set only in WYSWIETL_LISTE mode and null in every other mode. keyGenerated checks it, so
        /// the filter is written back to the user configuration only in list mode.
        /// </summary>
        private KonfiguracjaEWP _konfiguracjaEWP;

        #region interface

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The property name passed in must match the property's name exactly, or bindings on that
        /// property will not update.
        /// </summary>
        private void OnPropertyChanged(string e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;

            handler?.Invoke(this, new PropertyChangedEventArgs(e));
        }

        #endregion interface

        #endregion private

        #region public

        #region interface

        #region IJPKSharedMethods

        private string _windowTitle;

        public string WindowTitle
        {
            get { return _windowTitle; }
            set
            {
                // Raises the notification only when the value actually differs, so setting the
                // same title again does not trigger binding updates.
                if (_windowTitle != value)
                {
                    _windowTitle = value;
                    OnPropertyChanged("WindowTitle");
                }
            }
        }

        private EWPFiltr _ewpFiltrWybrany;

        public EWPFiltr EWPFiltrWybrany
        {
            get { return _ewpFiltrWybrany; }
            set
            {
                if (_ewpFiltrWybrany != value)
                {
                    _ewpFiltrWybrany = value;

                    OnPropertyChanged("EWPFiltrWybrany");
                }
            }
        }

        private bool _creatingJPKEWP;

        public bool CreatingJPKEWP
        {
            get { return _creatingJPKEWP; }
            // Unlike the other properties, this one raises PropertyChanged on every set, even when
            // the value is unchanged.
            set
            {
                _creatingJPKEWP = value;
                OnPropertyChanged("CreatingJPKEWP");
            }
        }

        #endregion IJPKSharedMethods

        private ObservableCollection<EWPProxy> _ewpKolekcja;

        /// <summary>
        /// The property has no change notification, so DocumentsFill clears and refills this same
        /// instance rather than replacing it. That keeps anything bound to it attached.
        /// </summary>
        public ObservableCollection<EWPProxy> EWPKolekcja
        {
            get
            {
                if (_ewpKolekcja == null)
                    _ewpKolekcja = new ObservableCollection<EWPProxy>();
                return _ewpKolekcja;
            }
        }

        /// <summary>
        /// Konstruktor okna Zestawienia w wybranym trybie działania.
        /// </summary>
        /// <param name="trybDzialania">Tryb działania okna.</param>
        /// <param name="oknoGlowneAplikacja">Zawiera referencję do okna głównego aplikacji. Zawiera informacje na temat bazy danych.</param>
        /// <param name="ewpFiltr">Przekazywane kryteria wyszukiwania.</param>
        public OknoZestawienieEWP(TrybDzialaniaJPK trybDzialania, OknoGlowneAplikacja oknoGlowneAplikacja, EWPFiltr ewpFiltr, ApplicationInfo applicationInfo)
        {
            // Created before InitializeComponent so that bindings set up during XAML loading see
            // the same collection instance.
            _ewpKolekcja = new ObservableCollection<EWPProxy>();

            _trybDzialania = trybDzialania;

            _oknoGlowneAplikacja = oknoGlowneAplikacja;
            _applicationInfo = applicationInfo;

            // Must run before the helper calls below, because they use the named controls
            // (comboBoxDateCompareKind, dataGridEWP, toolBar1) that it creates.
            InitializeComponent();

            ZwrocComboBoxGenerujPodsumowane();

            // The filter has to be chosen before the first filtering run, since both the helper
            // and CollectionFilter read EWPFiltrWybrany.
            UstawKonfiguracjeEWPFiltra(ewpFiltr);

            // The constructor and the toolbar refresh pass true; the Filter button and Enter in
            // the filter box pass false.
            FiltrujDokumentyNaPodstawieTeksTextBox(true);

            UstawWidocznoscAktywnoscPrzyciskow();
        }

        /// <summary>
        /// Konstruktor okna zestawienia dla trybu niegenerującego JPK_EWP, czyli w trybie wyświetlania listy dokumentów.
        /// </summary>
        /// <param name="oknoGlowneAplikacja">Zawiera referencję do okna głównego aplikacji. Zawiera informacje na temat bazy danych.</param>
        public OknoZestawienieEWP(OknoGlowneAplikacja oknoGlowneAplikacja, ApplicationInfo applicationInfo)
            : this(TrybDzialaniaJPK.WYSWIETL_LISTE, oknoGlowneAplikacja, null, applicationInfo)
        {
        }

        private void ZwrocComboBoxGenerujPodsumowane()
        {
            try
            {
                // Enum.GetValues returns every DataRodzajFiltra member sorted by underlying value,
                // so the combo box gets one entry per member in that order.
                comboBoxDateCompareKind.ItemsSource = ((DataRodzajFiltra[])Enum.GetValues(typeof(DataRodzajFiltra))).Cast<DataRodzajFiltra>().ToList();
            }
            catch (Exception e)
            {
                WPFMessages.Error.Show(Bledy.EWP.FilterConfigurationFailed, ExceptionExtension.ErrorInfo(e), this);
            }
        }

        /// <summary>
        /// Ustawianie dla okna wartości na podstawie kryterium wyszukiwania oraz trybu uruchamiania.
        /// </summary>
        /// <param name="e">Kryteria wyszukiwania z okna wyszukiwania.</param>
        private void UstawKonfiguracjeEWPFiltra(EWPFiltr e)
        {
            try
            {
                // GENERUJ uses the caller's filter as given, and BRAK_DANYCH starts from an empty
                // filter. WYSWIETL_LISTE takes the filter from the user configuration singleton
                // and keeps the configuration so it can be updated on close. Any other mode leaves
                // EWPFiltrWybrany unset.
                switch (_trybDzialania)
                {
                    case TrybDzialaniaJPK.GENERUJ:
                        EWPFiltrWybrany = e;
                        break;
                    case TrybDzialaniaJPK.BRAK_DANYCH:
                        EWPFiltrWybrany = new EWPFiltr();
                        break;
                    case TrybDzialaniaJPK.WYSWIETL_LISTE:
                        _konfiguracjaEWP = KonfiguracjaUzytkownika.Instancja.KonfiguracjaEWP;
                        EWPFiltrWybrany = _konfiguracjaEWP.EWPFiltr;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception f)
            {
                WPFMessages.Error.Show(Bledy.EWP.SettingFilterFailed, ExceptionExtension.ErrorInfo(f), this);
            }
        }

        /// <summary>
        /// Filtruje dokumenty na liście na podstawie wybranych kryteriów.
        /// </summary>
        /// <param name="e">Przekazywane do mechanizmu filtrowania listy.</param>
        private void FiltrujDokumentyNaPodstawieTeksTextBox(bool e)
        {
            // Hands the grid, the no-results text block, the filter, the mode and both callbacks
            // (loading and row predicate) to the shared JPK helper. The flag is passed through
            // unchanged.
            JPKHelper.CollectionFilter(e, dataGridEWP, oknoBrakWynikowWyszukiwania, EWPFiltrWybrany, JPKKind.EWP, this, DocumentsFill, CollectionFilter, _trybDzialania);
        }

        /// <summary>
        /// Pobieramy dokumenty EWP do wyświetlenia na liście
        /// </summary>
        public void DocumentsFill()
        {
            try
            {
                // The wait cursor is always reset in the finally block, even when loading throws.
                Mouse.OverrideCursor = Cursors.Wait;

                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    bool exist;
                    // First checks whether any EWP record exists at all. If none does, the no-data
                    // message (BrakPKPiR) is shown instead of the "no filter results" message.
                    EWPHelper.CheckIfEWPExist(session, null, out exist);

                    if (exist)
                    {
                        IEnumerable<EWP> zestawienieIEnumerable = EWPHelper.Lista(session, EWPFiltrWybrany);

                        // Sorts newest first by DataOd, with Id descending as the tie-breaker. For
                        // example, two records with the same DataOd and Ids 5 and 7 appear as 7,
                        // then 5.
                        zestawienieIEnumerable =
                            zestawienieIEnumerable
                                .OrderByDescending(x => x.DataOd)
                                .ThenByDescending(x => x.Id);

                        // The list is cleared before the emptiness check, so a filter with no
                        // matches leaves an empty grid rather than stale rows.
                        EWPKolekcja.Clear();

                        if (zestawienieIEnumerable.Any())
                        {
                            oknoBrakWynikowWyszukiwania.Visibility = Visibility.Collapsed;
                            oknoBrakWynikowWyszukiwania.Text = string.Empty;

                            foreach (EWP item in zestawienieIEnumerable)
                            {
                                EWPKolekcja.Add(new EWPProxy(item));
                            }
                        }
                        else
                        {
                            oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
                            oknoBrakWynikowWyszukiwania.Text = Informacje.EWP.BrakWynikowFiltrowania;
                        }
                    }
                    else
                    {
                        EWPKolekcja.Clear();
                        oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
                        oknoBrakWynikowWyszukiwania.Text = Informacje.EWP.BrakPKPiR;
                    }

                    // Refreshing the grid's items makes the view re-apply its filter and sorting
                    // to the refilled collection.
                    dataGridEWP.Items.Refresh();
                }
            }
            catch (Exception e)
            {
                WPFMessages.Error.Show(Bledy.EWP.GettingDocumentsFailed, ExceptionExtension.ErrorInfo(e), this);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
        
        /// <summary>
        /// Builds a list of predicates, and a row passes only if all of them hold. When no filter
        /// is enabled, the list is empty and All returns true, so every row is shown.
        /// </summary>
        private bool CollectionFilter(object e)
        {
            try
            {
                var filters = new List<Predicate<EWPProxy>>();

                var dokument = e as EWPProxy;

                // The name filter is an exact, case-sensitive comparison with the trimmed filter
                // text, while the record's name is not trimmed. For example, the filter " Firma A
                // " matches "Firma A" but not "firma a" or "Firma A ".
                if (EWPFiltrWybrany.NazwaFiltrWlaczony)
                    filters.Add(x =>
                    {
                        string nazwaKontrahenta = x.ImieNazwiskoFirma;
                        string nazwaFiltrowanego = EWPFiltrWybrany.NazwaFiltr?.Trim();
                        return nazwaKontrahenta == nazwaFiltrowanego;
                    });

                // If the item is not an EWPProxy, dokument is null, and an enabled name predicate
                // throws when it reads from it.
                var wynik = filters.All(item => item(dokument));

                return wynik;
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(Bledy.EWP.SettingFilterFailed, ExceptionExtension.ErrorInfo(ex), this);
                // On any exception, the error is shown and the item is kept visible rather than
                // hidden.
                return true;
            }
        }

        /// <summary>
        /// Ustawienie widoczności elementów okna oraz tytułu na podstawie trybu wyświetlania okna.
        /// </summary>
        private void UstawWidocznoscAktywnoscPrzyciskow()
        {
            try
            {
                WzoryDrukowMechanizmy.DrukProgramMechanizmy.ToolBarRemoveArrow(toolBar1);

                // GENERUJ shows the selection column and the generate panel, and hides the edit
                // panel and the toolbar. WYSWIETL_LISTE does the reverse and keeps the toolbar.
                // Other modes change nothing here, so WindowTitle stays null.
                switch (_trybDzialania)
                {
                    case TrybDzialaniaJPK.GENERUJ:
                        CreatingJPKEWP = true;
                        kolumnaUzyjWJPK_EWP.Visibility = Visibility.Visible;
                        stackPanelEdytujEWP.Visibility = Visibility.Collapsed;
                        stackPanelGenerujJPK_EWP.Visibility = Visibility.Visible;

                        toolBar1.Visibility = Visibility.Collapsed;

                        WindowTitle = "Zestawienie JPK_EWP";

                        WpfHelper.WpfHelper.SetHelpKeyword(this, "EWPLista");
                        break;
                    case TrybDzialaniaJPK.WYSWIETL_LISTE:
                        CreatingJPKEWP = false;
                        kolumnaUzyjWJPK_EWP.Visibility = Visibility.Collapsed;
                        stackPanelEdytujEWP.Visibility = Visibility.Visible;
                        stackPanelGenerujJPK_EWP.Visibility = Visibility.Collapsed;

                        WindowTitle = "Zestawienie JPK_EWP";

                        WpfHelper.WpfHelper.SetHelpKeyword(this, "EWPLista");
                        break;
                    default:
                        break;
                }

                // Copies the bound WindowTitle into the window's own Title property, after the
                // switch has set it.
                Title = WindowTitle;
            }
            catch (Exception e)
            {
                WPFMessages.Error.Show(Bledy.Faktury.ConfiguringWindowFailed, ExceptionExtension.ErrorInfo(e), this);
            }
        }

        #region Otwieranie dokumentów zapisanych na dysku komputera z rozszerzeniem .jwk.

        /// <summary>
        /// Closes this window before opening the generation window. That is why the new dialog is
        /// owned by the main application window rather than by this one.
        /// </summary>
        private void Zestawienie(object sender, ExecutedRoutedEventArgs e)
        {
            Close();

            OknoZestawienieJPKEWP oknoGeneruj = new OknoZestawienieJPKEWP(_oknoGlowneAplikacja, _applicationInfo)
            {
                Owner = _oknoGlowneAplikacja
            };

            oknoGeneruj.ShowDialog();
        }

        /// <summary>
        /// Both commands go through OpenFile and differ only in the flag passed to
        /// JPKHelper.OpenFileDialog: false here and true for the OpenFile command.
        /// </summary>
        private void Jpk(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFile(false);
        }

        private void OpenFile(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFile(true);
        }

        /// <summary>
        /// Pozwala otworzyć dokumenty JPK_EWP z dysku komputera.
        /// </summary>
        /// <param name="zKatalogu">Przekazywane do okna wyboru plików.</param>
        private void OpenFile(bool zKatalogu)
        {
            StatusOperacji.Status status;
            List<string> plikiJPK;
            // Returns without importing when the dialog reports failure or returns no paths, so
            // the import window is never opened empty.
            status = JPKHelper.OpenFileDialog(zKatalogu, out plikiJPK);
            if (!status.Success)
                return;
            if (plikiJPK == null || !plikiJPK.Any())
                return;

            ImportujPliki(plikiJPK);
        }

        /// <summary>
        /// Importuje wybrane pliki JPK_EWP i odświeża listę dokumentów.
        /// </summary>
        /// <param name="plikiJPK">Ścieżki do wybranych plików.</param>
        private void ImportujPliki(List<string> plikiJPK)
        {
            if (plikiJPK != null && plikiJPK.Any())
            {
                // The import window is modal, so DocumentsFill runs only after it closes, and the
                // imported records then appear in the list.
                OknoImportowanieDokumentow oknoImportowanieDokumentow = new OknoImportowanieDokumentow(plikiJPK, this, JPKKind.EWP, _applicationInfo) { Owner = this };
                oknoImportowanieDokumentow.ShowDialog();
                DocumentsFill();
            }
            else
                WPFMessages.Information.Show("Brak plików z rozszerzeniem jwk", this);

            // Resets the cursor in case it was left as an override while importing.
            Mouse.OverrideCursor = null;
        }

        private void RemoveEWP(object sender, ExecutedRoutedEventArgs e)
        {
            RemoveEWP();
        }

        /// <summary>
        /// Usuwa dokumenty zaznaczone na liście dokumentów.
        /// </summary>
        private void RemoveEWP()
        {
            IList selectedRows = dataGridEWP.SelectedItems;

            if (selectedRows != null && selectedRows.Count > 0)
            {
                // The confirmation question includes the number of selected rows. Nothing is
                // deleted unless the answer is Yes.
                var r = WPFMessages.Question.Show(Pytania.EWP.CzyUsunac(selectedRows.Count), this);

                if (r.ResponseEnum == ResponseEnum.Yes)
                {
                    try
                    {
                        bool isDelFaktura = true;
                        // All deletions share one session and one transaction, so they are
                        // committed together or not at all.
                        using (ISession session = NHibernateSessionManager.Instance.GetSession())
                        using (ITransaction transaction = session.BeginTransaction())
                        {
                            foreach (EWPProxy row in selectedRows)
                            {
                                // A record that already has JPK_EWP entries linked to it is
                                // skipped, with one message per such record. Any skip prevents the
                                // commit, so the other deletions are dropped too. For example,
                                // with 3 rows selected and 1 linked, nothing is deleted and the
                                // list is not reloaded.
                                if (row.EWP.JPK_EWPLista != null && row.EWP.JPK_EWPLista.Any())
                                {
                                    isDelFaktura = false;
                                    WPFMessages.Information.Show(Informacje.EWP.CantDeleteDocument, this);
                                    continue;
                                }

                                session.Delete(row.EWP);
                            }

                            // Without a commit, the transaction is disposed uncommitted and
                            // NHibernate rolls it back.
                            if (isDelFaktura)
                                transaction.Commit();
                        }

                        if (isDelFaktura)
                            DocumentsFill();
                    }
                    catch (StaleObjectStateException ex)
                    {
                        // Raised when another change made the record stale. The entity's
                        // identifier is checked against the database: if it still exists, the user
                        // is told the data was out of date; otherwise an error is shown. The list
                        // is reloaded in both cases.
                        StatusOperacji.Status status = EWPHelper.CheckIfEntityExist((int)ex.Identifier);

                        if (status.Success)
                            WPFMessages.Information.Show(BazaKontrahentowProject.Teksty.Informacje.EWP.UsuwanieDanychNiekatualneDane ?? "", this);
                        else
                            WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.EWP.ErrorDeleting + "\n", this);

                        DocumentsFill();
                    }
                    catch (Exception ex)
                    {
                        WPFMessages.Error.Show(Bledy.EWP.DeletingDocumentFailed, ExceptionExtension.ErrorInfo(ex), this);
                    }
                }
            }
        }

        /// <summary>
        /// Oznacza zmianę filtra daty po odznaczeniu pola daty.
        /// </summary>
        private void SelectOnlyActiveDocument(object sender, RoutedEventArgs e)
        {
            // Only marks that the date filter changed; no reload happens here.
            if (EWPFiltrWybrany != null)
                EWPFiltrWybrany.DateFilterWasChanged = true;
        }

        /// <summary>
        /// Same as SelectOnlyActiveDocument: it only sets the flag on the current filter, if there
        /// is one.
        /// </summary>
        private void SelectAllDocuments(object sender, RoutedEventArgs e)
        {
            if (EWPFiltrWybrany != null)
                EWPFiltrWybrany.DateFilterWasChanged = true;
        }
        #endregion Otwieranie dokumentów zapisanych na dysku komputera z rozszerzeniem .jwk.

        #endregion interface

        #region okno

        /// <summary>
        /// Filtruje dokumenty z listy po określeniu przez użytkonika kryteriów wyszukiwania i kliknięciu przycisku Filtruj.
        /// </summary>
        /// <param name="sender">Przekazuje referencję do okna.</param>
        /// <param name="e">Przekazuje referencję do zdarzenia.</param>
        private void SelectOnlyDocumentFilteredOut(object sender, RoutedEventArgs e)
        {
            // Passes false, the same value used when Enter is pressed in the filter box.
            FiltrujDokumentyNaPodstawieTeksTextBox(false);
        }

        /// <summary>
        /// Przy zamykaniu okna zapisuje kryteria wyszukiwania w konfiguracji użytkownika. Niepełny zakres dat wyłącza filtr daty.
        /// </summary>
        /// <param name="sender">Przekazuje referencję do okna.</param>
        /// <param name="e">Przekazuje referencję do zdarzenia.</param>
        private void keyGenerated(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Only list mode has a configuration to save into, so the other modes skip this
                // block entirely.
                if (_konfiguracjaEWP != null)
                {
                    if (EWPFiltrWybrany != null && EWPFiltrWybrany.DataFiltrWlaczony)
                    {
                        bool niepelnyZakresDat = false;
                        // A BETWEEN date filter with only one bound set is treated as incomplete.
                        // For example, a start date with no end date turns the date filter off and
                        // clears both dates before saving. Other filter kinds are saved as they
                        // are.
                        if (EWPFiltrWybrany.DataRodzajFiltra == DataRodzajFiltra.POMIEDZY
                            && (!EWPFiltrWybrany.DateStart.HasValue || !EWPFiltrWybrany.DateEnd.HasValue))
                            niepelnyZakresDat = true;

                        if (niepelnyZakresDat)
                        {
                            EWPFiltrWybrany.DataFiltrWlaczony = false;
                            EWPFiltrWybrany.DateStart = null;
                            EWPFiltrWybrany.DateEnd = null;
                        }
                    }

                    KonfiguracjaEWPZapisz();
                }
            }
            catch
            {
            }
        }

        private void KonfiguracjaEWPZapisz()
        {
            // Assigns the window's filter object to the configuration's filter property.
            _konfiguracjaEWP.EWPFiltr = EWPFiltrWybrany;
        }
        
        /// <summary>
        /// Reguła determinująca możliwość uruchomienia komendy.
        /// </summary>
        /// <param name="sender">Przekazuje referencję do okna.</param>
        /// <param name="e">Przekazuje referencję do zdarzenia.</param>
        private void SelectedItems_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Reguła determinująca możliwość uruchomienia komendy. Na podstawie zaznaczonych dokumentów.
        /// </summary>
        /// <param name="sender">Przekazuje referencję do okna.</param>
        /// <param name="e">Przekazuje referencję do zdarzenia.</param>
        private void CommandSelectClient_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Commands that use this rule are enabled only while at least one grid row is
            // selected.
            e.CanExecute = dataGridEWP != null && dataGridEWP.SelectedItems != null && dataGridEWP.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Ustawia filtr daty w EWPFiltr na podstawie combobox o nazwie comboBoxDateCompareKind
        /// </summary>
        /// <param name="sender">Przekazuje referencję do okna.</param>
        /// <param name="e">Przekazuje referencję do zdarzenia.</param>
        private void DateFilterCompareChanged(object sender, SelectionChangedEventArgs e)
        {
            // Passes IsLoaded so the helper can tell changes made during initial loading from
            // changes the user makes.
            JPKHelper.DateFilterSet(EWPFiltrWybrany, IsLoaded);
        }

        private void DatePickerStart_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            SprawdzDate(sender);
        }

        private void DatePickerEnd_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            SprawdzDate(sender);
        }

        /// <summary>
        /// Sprawdza poprawność wybranej daty filtra i informuje użytkownika o błędzie.
        /// </summary>
        /// <param name="sender">Kontrolka, w której zmieniono datę.</param>
        private void SprawdzDate(object sender)
        {
            // Validation is skipped until the window has loaded, so setting the initial dates from
            // the configuration does not pop up messages.
            if (!IsLoaded)
                return;

            StatusOperacji.Status status = JPKHelper.DateValidate(sender, EWPFiltrWybrany);
            if (!status.Success)
                WPFMessages.Information.Show(status.Message, this);
        }

        /// <summary>
        /// Numeruje wiersze w dataGridEWP.
        /// </summary>
        /// <param name="sender">Przekazuje referencję do okna.</param>
        /// <param name="e">Przekazuje referencję do zdarzenia.</param>
        private void DataGridEWP_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the header numbers rows from 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void buttonAccept_Click(object sender, RoutedEventArgs e)
        {
            // Reads the grid's Items, which reflect the filtered view, so ticked rows hidden by
            // the current filter are not counted.
            IEnumerable<EWPProxy> selectedProxyDokumenty = dataGridEWP.Items.OfType<EWPProxy>().Where(x => x.UseInJPK_EWP);

            if (selectedProxyDokumenty == null || !selectedProxyDokumenty.Any())
            {
                WPFMessages.Information.Show("Nie wybrano żadnego dokumentu", this);

                return;
            }

            // Setting DialogResult ends a window shown with ShowDialog and hands true back to the
            // caller. Closing by Esc instead makes ShowDialog return false.
            DialogResult = true;
            Close();
        }
        #endregion okno

        #region toolbar

        /// <summary>
        /// Zamyka okno po wciśnięciu klawisza ESC
        /// </summary>
        /// <param name="sender">Przekazuje referencję do okna.</param>
        /// <param name="e">Przekazuje referencję do zdarzenia.</param>
        private void KeyDownHandlerEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }

        /// <summary>
        /// Odświeża listę dokumentów po kliknięciu przycisku w toolbar.
        /// </summary>
        /// <param name="sender">Przekazuje referencję do okna.</param>
        /// <param name="e">Przekazuje referencję do zdarzenia.</param>
        private void Popup_RoutedEvent(object sender, RoutedEventArgs e)
        {
            // Uses true, the same value as the initial load in the constructor.
            FiltrujDokumentyNaPodstawieTeksTextBox(true);
        }

        #endregion toolbar

        #region wyszukiwanie dokumentów po tekście w buttonSearch z textboxa

        /// <summary>
        /// Filtruje dokumenty po wciśnięciu klawisza ENTER
        /// </summary>
        /// <param name="sender">Przekazuje referencję do okna.</param>
        /// <param name="e">Przekazuje referencję do zdarzenia.</param>
        private void KeyDownHandlerFilter(object sender, KeyEventArgs e)
        {
            // Enter in the filter box runs the same filtering as the Filter button.
            if (e.Key == Key.Return)
                FiltrujDokumentyNaPodstawieTeksTextBox(false);
        }

        /// <summary>
        /// Implementacja wyszukiwania dokumentu w liście dokumentów.
        /// </summary>
        /// <param name="sender">Przekazuje referencję do okna.</param>
        /// <param name="e">Przekazuje referencję do zdarzenia.</param>
        private void Handle_Click(object sender, RoutedEventArgs e)
        {
            DocumentSearch();
        }

        /// <summary>
        /// Wyszukuje dokument po wciśnięciu klawisza ENTER
        /// </summary>
        /// <param name="sender">Przekazuje referencję do okna.</param>
        /// <param name="e">Przekazuje referencję do zdarzenia.</param>
        private void KeyDownHandler2(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DocumentSearch();
            }
        }

        private void DocumentSearch()
        {
            // This text search is separate from the name filter in CollectionFilter. It passes the
            // trimmed search text, the grid and the no-results text block to the shared helper.
            JPKHelper.DocumentSearch(textBoxSearch.Text.Trim(), dataGridEWP, oknoBrakWynikowWyszukiwania, this);
        }

        #endregion wyszukiwanie dokumentów po tekście w buttonSearch z textboxa

        #endregion public
    }
}
