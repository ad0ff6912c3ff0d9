/*
 * Shows a list of PKPiR records read from the database through NHibernate and lets the user
 * filter, search, import XML files and delete records. In a generation mode it lets the user tick
 * the records to use for a JPK_PKPiR file. The mode passed to the constructor (TD) decides which
 * panels are visible and where the shared filter PKPiRFiltrWybrany comes from. The constructor
 * sets the mode, configures the window, fills the date-kind combo and picks the filter before the
 * first load, because DocumentsFill queries with that filter. In list mode the filter comes from
 * the user configuration, and windowClosing writes it back there.
 */
using BazaKontrahentowProject.Entities.Helpers;
using BraneTor.Enums;
using BraneTor.Helpers;
using BraneTor.JPK.Interfaces;
using BraneTor.JPK.Shared.Windows;
using ExceptionExtensionProject;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using StatusOperacji;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFMessages.Enums;
using WzoryDrukowMechanizmy;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Proxy;
using System.ComponentModel;
using KonfiguracjaUzytkownikaProjekt.Entities;

using JPKHelper = BraneTor.Helpers.JPKHelper;
namespace BraneTor.JPK.PKPiRZarzadzanie.WIndows
{
    /// <summary>
    /// Interaction logic for OknoZestawieniePKPiR.xaml
    /// </summary>
    public partial class OknoZestawieniePKPiR : Window, INotifyPropertyChanged, IJPKSharedMethods
    {
        #region Events

        /// <summary>
        /// Raised only through NotifyPropertyChanged; the XAML bindings listen to it because the
        /// window is its own DataContext.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Fields
        private string windowTitle;
        /// <summary>
        /// Main application window; it becomes the owner of the JPK_PKPiR listing opened from
        /// zestawienieJPKPKPiR_Executed, since this window closes first.
        /// </summary>
        private BraneTor.Okna.OknoGlowneAplikacja _OknoGlownePrzekazane;
        private PKPiRFiltr pkpirFiltrWybrany;
        private bool creatingJPKPKPiR;
        private ObservableCollection<PKPiRProxy> pkpirKolekcja;
        /// <summary>
        /// Operating mode, fixed in the constructor; konfigurujOkno, configurePKPiRFiltr and the
        /// shared CollectionFilter helper all branch on it.
        /// </summary>
        private TrybDzialaniaJPK TD;
        /// <summary>
        /// Set only in WYSWIETL_LISTE mode; windowClosing treats a non-null value as the signal to
        /// save the filter back into the user configuration.
        /// </summary>
        private KonfiguracjaPKPiR konfiguracjaPKPiR;
        /// <summary>
        /// Not used here except to be passed on to the child windows this one opens.
        /// </summary>
        private readonly DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo _appInfo;
        #endregion

        #region Properties

        /// <summary>
        /// Notifies only on a real change, under the name from PKPiRConstans; konfigurujOkno copies
        /// the value into Title.
        /// </summary>
        public string WindowTitle
        {
            get
            {
                return this.windowTitle;
            }

            set
            {
                if (this.windowTitle != value)
                {
                    this.windowTitle = value;
                    this.NotifyPropertyChanged(
                        BraneTor.PKPiRConstans.WINDOW_PROPERTY_NAME_TITLE);
                }
            }
        }

        /// <summary>
        /// The filter shared by the database query in DocumentsFill, the in-memory predicate
        /// pkpirFilter and the date handlers; it can be null in GENERUJ mode if the caller passed
        /// null.
        /// </summary>
        public PKPiRFiltr PKPiRFiltrWybrany

        {
            get { return this.pkpirFiltrWybrany; }
            set
            {
                if (this.pkpirFiltrWybrany != value)
                {
                    this.pkpirFiltrWybrany = value;
                    this.NotifyPropertyChanged(BraneTor.PKPiRConstans.NAME_FIELD_PKPR_FILTR);
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one raises PropertyChanged even when the value is
        /// unchanged. The null check on the column guards calls made before the named controls
        /// exist.
        /// </summary>
        public bool CreatingJPKPKPiR

        {
            get
            {
                return this.creatingJPKPKPiR;
            }

            set
            {
                // The tick column kolumnaUzyjWJPK is shown only while creating JPK_PKPiR, so list
                // mode hides the UseInJPKPKPiR checkboxes.
                if (this.kolumnaUzyjWJPK != null)
                {
                    if (value)
                    {
                        this.kolumnaUzyjWJPK.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.kolumnaUzyjWJPK.Visibility = Visibility.Collapsed;
                    }
                }
                this.creatingJPKPKPiR = value;
                this.NotifyPropertyChanged(nameof(CreatingJPKPKPiR));
            }
        }

        /// <summary>
        /// Created lazily and never replaced, so the grid stays bound to the same instance while
        /// DocumentsFill clears and refills it.
        /// </summary>
        public ObservableCollection<PKPiRProxy> PKPiRKolekcja
        {
            get
            {
                if (pkpirKolekcja == null)
                {
                    pkpirKolekcja = new ObservableCollection<PKPiRProxy>();
                }
                return pkpirKolekcja;
            }
        }

        #endregion

        #region Constructors
        //Konstruktor używany tylko dla zestawienia JPK_PKPiR
        public OknoZestawieniePKPiR(BraneTor.Okna.OknoGlowneAplikacja oknoGlowneAplikacja
            , DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo applicationInfo)
            : this(TrybDzialaniaJPK.WYSWIETL_LISTE, oknoGlowneAplikacja, null, applicationInfo)  // this odwołuje się do konstruktora poniżej
        {
        }
        #endregion

        #region Konstruktor
        //Konstruktor używany tylko dla zestawienia JPK_PKPiR
        public OknoZestawieniePKPiR(TrybDzialaniaJPK trybDzialania
            , BraneTor.Okna.OknoGlowneAplikacja oknoGlownePrzekazane
            , PKPiRFiltr pkpirFiltr
            , DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo applicationInfo)

        {
            // Must run first: every later step touches named XAML controls.
            this.InitializeComponent();
            _appInfo = applicationInfo;
            this._OknoGlownePrzekazane = oknoGlownePrzekazane;
            this.TD = trybDzialania;
            this.DataContext = this;
            this.konfigurujOkno();
            this.cbxDateCompareKind();
            // Must precede DocumentsFill, which passes PKPiRFiltrWybrany to the query.
            this.configurePKPiRFiltr(pkpirFiltr);
            this.DocumentsFill();
        }

        #endregion

        private void NotifyPropertyChanged(string propertyName)
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// BRAK_DANYCH changes nothing, so the panels keep their XAML visibility and WindowTitle
        /// stays null, which then becomes Title.
        /// </summary>
        private void konfigurujOkno()
        {
            try
            {
                DrukProgramMechanizmy.ToolBarRemoveArrow(this.toolBar1);

                switch (TD)
                {
                    case TrybDzialaniaJPK.BRAK_DANYCH:
                        break;
                    case TrybDzialaniaJPK.WYSWIETL_LISTE:
                        {
                            this.stackPanelGenerujJPK_PKPiR.Visibility = Visibility.Collapsed;
                            this.stackPanelEdytujPKPiR.Visibility = Visibility.Visible;
                            this.CreatingJPKPKPiR = false;
                            WindowTitle = BraneTor.Teksty.Tytuly.PKPiRListingDocuments;
                        }
                        break;
                    case TrybDzialaniaJPK.GENERUJ:
                        {
                            this.CreatingJPKPKPiR = true;
                            this.stackPanelEdytujPKPiR.Visibility = Visibility.Collapsed;
                            this.stackPanelGenerujJPK_PKPiR.Visibility = Visibility.Visible;
                            // In GENERUJ mode the toolbar is hidden as well, leaving only the
                            // generate panel for picking rows.
                            this.toolBar1.Visibility = Visibility.Collapsed;
                            WindowTitle = BraneTor.Teksty.Tytuly.PKPiRCreating;
                        }
                        break;
                }

                this.Title = WindowTitle;

            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.EWP.ConfiguringWindowFailed, ex.ErrorInfo(), this);
            }
        }

        /// <summary>
        /// Offers every DataRodzajFiltra value in declaration order; DateFilterSet reacts to the
        /// choice.
        /// </summary>
        private void cbxDateCompareKind()
        {
            try
            {
                this.comboBoxDateCompareKind.ItemsSource =
                    Enum.GetValues(typeof(DataRodzajFiltra)).Cast<DataRodzajFiltra>()
                        .ToList();
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.PKPiR.FilterConfigurationFailed, ex.ErrorInfo(), this);
            }
        }

        /// <summary>
        /// WYSWIETL_LISTE reuses the filter object stored in the user configuration, so edits made
        /// in the window change that stored object directly. GENERUJ takes the caller's filter, and
        /// BRAK_DANYCH starts with an empty one.
        /// </summary>
        private void configurePKPiRFiltr(PKPiRFiltr pkpirFiltr)
        {
            try
            {
                switch (this.TD)
                {
                    case TrybDzialaniaJPK.BRAK_DANYCH:
                        {
                            this.PKPiRFiltrWybrany = new PKPiRFiltr();
                        }
                        break;
                    case TrybDzialaniaJPK.WYSWIETL_LISTE:
                        {
                            this.konfiguracjaPKPiR = KonfiguracjaUzytkownikaProjekt.KonfiguracjaUzytkownika.Instancja.KonfiguracjaPKPiR;
                            this.PKPiRFiltrWybrany = this.konfiguracjaPKPiR.PKPiRFiltr;
                        }
                        break;
                    case TrybDzialaniaJPK.GENERUJ:
                        {
                            this.PKPiRFiltrWybrany = pkpirFiltr;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.PKPiR.SettingFilterFailed, ex.ErrorInfo(), this);
            }
        }
        /// <summary>
        /// Hands the whole refresh to the shared JPKHelper.CollectionFilter: the grid, the
        /// no-results text block, the filter, DocumentsFill as the reload callback, pkpirFilter as
        /// the row predicate and the mode. Row clicks pass reset true; the filter button and Enter
        /// pass false.
        /// </summary>
        private void refreshCollection(bool reset)
        {
            JPKHelper.CollectionFilter(reset
                , this.dataGridPKPiR
                , this.oknoBrakWynikowWyszukiwania
                , this.PKPiRFiltrWybrany
                , JPKKind.PKPiR
                , this
                , this.DocumentsFill
                , this.pkpirFilter
                , this.TD);
        }

        /// <summary>
        /// Builds predicates from the enabled filter parts and keeps an item only if all of them
        /// hold. Only the name filter contributes here, so with it disabled every item passes.
        /// </summary>
        private bool pkpirFilter(object item)
        {
            bool result = true;
            try
            {
                List<Predicate<PKPiRProxy>> predicatesList = new List<Predicate<PKPiRProxy>>();

                if (this.PKPiRFiltrWybrany.NazwaFiltrWlaczony)
                {
                    // Exact, case-sensitive equality, with only the filter text trimmed: "  ABC "
                    // matches an ImieNazwiskoFirma of "ABC" but not "abc" or "ABC S.A.". A null
                    // NazwaFiltr compares against null.
                    predicatesList.Add(
                        x => x.ImieNazwiskoFirma
                        == this.PKPiRFiltrWybrany.NazwaFiltr?.Trim());
                }

                if (predicatesList.Count != 0)
                {
                    var pkpirItem = item as PKPiRProxy;
                    result = predicatesList.All(x => x(pkpirItem));
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.PKPiR.SettingFilterFailed, ex.ErrorInfo(), this);
                // After an error the item stays visible, so a broken filter shows everything
                // rather than nothing.
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Shows a wait cursor and checks whether any PKPiR exists at all, then loads the filtered
        /// records and wraps each one in a PKPiRProxy. The two empty cases get different messages:
        /// BrakWynikowFiltrowania when the filter yields nothing, BrakPKPiR when the table is
        /// empty.
        /// </summary>
        public void DocumentsFill()
        {
            try
            {
                System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
                using (NHibernate.ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    IEnumerable<BazaKontrahentowProject.Entities.PKPiR> dokumenty = null;
                    bool jestPKPiR = false;

                    BazaKontrahentowProject.Entities.Helpers.PKPiRHelper.CheckIfPKPiRExist(session, null, out jestPKPiR);

                    if (jestPKPiR)
                    {
                        dokumenty = BazaKontrahentowProject.Entities.Helpers.PKPiRHelper.Lista(session, this.PKPiRFiltrWybrany);
                        // Newest DataOd first, with ties by descending Id: two records with the
                        // same DataOd and Ids 3 and 7 appear as 7, then 3.
                        dokumenty = dokumenty.OrderByDescending(x => x.DataOd).ThenByDescending(x => x.Id);
                        // Cleared only on this branch and the no-records branch, so after a
                        // failure in the check or the query the previous rows stay on screen.
                        this.PKPiRKolekcja.Clear();

                        if (dokumenty.Any())
                        {
                            this.oknoBrakWynikowWyszukiwania.Visibility = Visibility.Collapsed;
                            this.oknoBrakWynikowWyszukiwania.Text = string.Empty;

                            using (IEnumerator<BazaKontrahentowProject.Entities.PKPiR> enumerator = dokumenty.GetEnumerator())
                            {
                                while (enumerator.MoveNext())
                                {
                                    BazaKontrahentowProject.Entities.PKPiR pkpir = enumerator.Current;
                                    this.PKPiRKolekcja.Add(new PKPiRProxy(pkpir));
                                }
                            }
                        }
                        else
                        {
                            this.oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
                            this.oknoBrakWynikowWyszukiwania.Text = BraneTor.Teksty.Informacje.PKPiR.BrakWynikowFiltrowania;
                        }
                    }
                    else
                    {
                        this.PKPiRKolekcja.Clear();
                        this.oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
                        this.oknoBrakWynikowWyszukiwania.Text = BraneTor.Teksty.Informacje.PKPiR.BrakPKPiR;
                    }

                    // Forces the grid to re-read its view after the collection was rebuilt.
                    this.dataGridPKPiR.Items.Refresh();
                }
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.PKPiR.GettingDocumentsFailed, ex.ErrorInfo(), this);
            }
            // Outside the try, so the cursor is restored whether loading succeeded or failed.
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        #region Eventy
        /// <summary>
        /// In list mode, saves the current filter into the user configuration. Before that, a
        /// POMIEDZY date filter missing either end is switched off and both dates are cleared. For
        /// example, DateStart set with DateEnd null becomes a disabled filter with no dates, so an
        /// incomplete range is never stored. Other date kinds are saved unchanged. Exceptions are
        /// swallowed and e.Cancel is never set, so the close goes ahead.
        /// </summary>
        private void windowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (this.konfiguracjaPKPiR != null)
                {
                    if (this.PKPiRFiltrWybrany != null && this.PKPiRFiltrWybrany.DataFiltrWlaczony)
                    {
                        bool waruenbool = false;

                        if (this.PKPiRFiltrWybrany.DataRodzajFiltra == DataRodzajFiltra.POMIEDZY)
                        {
                            if (this.PKPiRFiltrWybrany.DateEnd != null
                                && this.PKPiRFiltrWybrany.DateStart != null)
                            {
                                waruenbool = false;
                            }
                            else
                            {
                                waruenbool = true;
                            }
                        }

                        if (waruenbool)
                        {
                            this.PKPiRFiltrWybrany.DataFiltrWlaczony = false;
                            this.PKPiRFiltrWybrany.DateStart = null;
                            this.PKPiRFiltrWybrany.DateEnd = null;
                        }
                    }

                    this.konfiguracjaPKPiR.PKPiRFiltr = this.PKPiRFiltrWybrany;
                }
            }
            catch
            {

            }
        }

        private void pkpirFiltr_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Closes this window before opening the JPK_PKPiR listing as a modal dialog owned by the
        /// main window.
        /// </summary>
        private void zestawienieJPKPKPiR_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
            BraneTor.JPK.JPKPKPiRZarzadzanie.Windows.OknoZestawienieJPKPKPiR okno =
                new BraneTor.JPK.JPKPKPiRZarzadzanie.Windows.OknoZestawienieJPKPKPiR(_OknoGlownePrzekazane, this._appInfo);
            okno.Owner = this._OknoGlownePrzekazane;
            okno.ShowDialog();
        }

        private void wszystkieDane_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            getAllData(true);
        }

        private void filtrowaneDane_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            getAllData(false);
        }

        /// <summary>
        /// Called with true by wszystkieDane and false by filtrowaneDane; the flag goes to
        /// JPKHelper.OpenFileDialog. Import runs only for a successful dialog that returned at
        /// least one file.
        /// </summary>
        private void getAllData(bool include)
        {
            List<string> list = null;
            StatusOperacji.Status status = JPKHelper.OpenFileDialog(include, out list);

            if (status.Success && list != null && list.Any())
            {
                this.importujDokumenty(list);
            }
        }

        /// <summary>
        /// Shows the import window modally with this window as owner, then reloads the list so
        /// imported records appear.
        /// </summary>
        private void importujDokumenty(List<string> list)
        {
            if (list != null && list.Any())
            {
                OknoImportowanieDokumentow window = new OknoImportowanieDokumentow(list,
                    this, JPKKind.PKPiR, this._appInfo);

                window.Owner = this;
                window.ShowDialog();
                this.DocumentsFill();
            }
            else
            {
                WPFMessages.Information.Show("Brak plików z rozszerzeniem *.xml", this);
            }
            // Resets any wait cursor left set, on both branches.
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        private void usun_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            usunZaznaczone();
        }

        /// <summary>
        /// Asks for confirmation with the selected count, then deletes in one transaction. If any
        /// selected record is referenced by a JPK_PKPiR (JPK_PKPiRLista non-empty), it shows a
        /// message for each such record and skips the commit. Example: 3 selected, 1 referenced, 2
        /// Delete calls issued but nothing committed and the list not reloaded.
        /// </summary>
        private void usunZaznaczone()
        {
            IList items = null;
            try
            {
                bool Change = true;
                items = this.dataGridPKPiR.SelectedItems;

                if (items == null || items.Count == 0)
                {
                    return;
                }

                if (WPFMessages.Question.Show(BraneTor.Teksty.Pytania.PKPiR.CzyUsunac(items.Count), this).ResponseEnum != ResponseEnum.Yes)
                {
                    return;
                }

                using (NHibernate.ISession session = NHibernateSessionManager.Instance.GetSession())
                {
                    using (NHibernate.ITransaction transaction = session.BeginTransaction())
                    {
                        // SelectedItems is untyped; the cast assumes the grid holds only
                        // PKPiRProxy rows.
                        foreach (PKPiRProxy item in items)
                        {
                            if (item.PKPiR.JPK_PKPiRLista != null && item.PKPiR.JPK_PKPiRLista.Any())
                            {
                                Change = false;
                                WPFMessages.Information.Show(BraneTor.Teksty.Informacje.PKPiR.CantDeleteDocument, this);
                            }
                            else
                            {
                                session.Delete(item.PKPiR);
                            }
                        }

                        if (Change)
                        {
                            transaction.Commit();
                        }
                    }
                }

                if (Change)
                {
                    DocumentsFill();
                }
            }
            catch (NHibernate.StaleObjectStateException stalex)
            {
                StatusOperacji.Status status = BazaKontrahentowProject.Entities.Helpers.PKPiRHelper.CheckIfEntityExist((int)stalex.Identifier);

                if (status.Success)
                {
                    string mess = BazaKontrahentowProject.Teksty.Informacje.PKPiR.UsuwanieDanychNiekatualneDane ?? "";
                    WPFMessages.Information.Show(mess, this);
                }
                else
                {
                    WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.PKPiR.ErrorDeleting, this);
                }
                DocumentsFill();
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.PKPiR.DeletingDocumentFailed, ex.ErrorInfo(), this);
            }

        }

        /// <summary>
        /// Enables the delete command only while at least one grid row is selected.
        /// </summary>
        private void comGrid_Delete_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            CanExecuteRoutedEventArgs dataGridRecord = e;
            dataGridRecord.CanExecute = this.dataGridPKPiR != null
                && this.dataGridPKPiR.SelectedItems != null
                && this.dataGridPKPiR.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Refreshes through CollectionFilter with reset true.
        /// </summary>
        private void dataGridRow_Click(object sender, RoutedEventArgs e)
        {
            this.refreshCollection(true);
        }

        /// <summary>
        /// IsLoaded lets the helper tell the initial selection made while loading from a user
        /// change.
        /// </summary>
        private void comboBoxDateCompareKind_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BraneTor.Helpers.JPKHelper.DateFilterSet(this.PKPiRFiltrWybrany, this.IsLoaded);
        }

        #region w textbox przyciskanie Enter to Exceute
        /// <summary>
        /// Enter in the filter text box applies the filter without a reset, like the filter button.
        /// </summary>
        private void textBox_SearchJPKPiRs_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.refreshCollection(false);
            }
        }

        private void buttonFilter_OnClick(object sender, RoutedEventArgs e)
        {
            this.refreshCollection(false);
        }

        private void btnSearch_OnClick(object sender, RoutedEventArgs e)
        {
            this.SearchDocuments();
        }
        #endregion


        #region przyciskanie ESC Closing window

        /// <summary>
        /// Escape closes without setting DialogResult, so a GENERUJ caller gets no positive result.
        /// </summary>
        private void window_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// Enter in the search box runs the text search, like btnSearch.
        /// </summary>
        private void textBox_Search_onKeyUp_Search(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.SearchDocuments();
            }
        }

        /// <summary>
        /// Only the trimmed search text is passed; JPKHelper.DocumentSearch works on the grid and
        /// shows its result in the no-results text block.
        /// </summary>
        private void SearchDocuments()
        {
            BraneTor.Helpers.JPKHelper.DocumentSearch(this.textBoxSearch.Text.Trim(), 
                this.dataGridPKPiR, this.oknoBrakWynikowWyszukiwania, this);
        }

        #endregion

        /// <summary>
        /// Reads the ticked rows from the grid's Items, which is its current view rather than
        /// PKPiRKolekcja. It refuses to finish with no ticked row; otherwise DialogResult is true
        /// so the caller can read the choice.
        /// </summary>
        private void Generuj_Executed(object sender, RoutedEventArgs e)
        {
            var itemy = this.dataGridPKPiR.Items.OfType<PKPiRProxy>()
                .Where(it => it.UseInJPKPKPiR);

            if (!itemy.Any())
            {
                WPFMessages.Information.Show("Należy zaznaczyć dokumenty, które mają zostać użyte do tworzenia plików jpk_pkpir.", this);
                return;
            }

            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Row headers are 1-based: the row at index 0 shows 1.
        /// </summary>
        private void OknoZestawieniePKPiR_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = e.Row.GetIndex() + 1;
        }
        #endregion

        #region checkBoxy

        /// <summary>
        /// Checking and unchecking both only flag the date filter as changed; the dates themselves
        /// are not touched here.
        /// </summary>
        private void checkBoxDataZdarzenia_OnChecked(object sender, RoutedEventArgs e)
        {
            if (this.PKPiRFiltrWybrany != null)
            {
                this.PKPiRFiltrWybrany.DateFilterWasChanged = true;
            }
        }

        private void checkBoxDataZdarzenia_OnUnchecked(object sender, RoutedEventArgs e)
        {
            if (this.PKPiRFiltrWybrany != null)
            {
                this.PKPiRFiltrWybrany.DateFilterWasChanged = true;
            }
        }
        #endregion
        private void datePickerStart_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            this.Selecketer(sender);
        }

        private void datePickerEnd_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            Selecketer(sender);
        }

        /// <summary>
        /// Ignores date changes before the window is loaded, so the dates bound from the saved
        /// filter are not validated on open. Afterwards, JPKHelper.DateValidate checks the changed
        /// picker against the filter, and its message is shown only on failure.
        /// </summary>
        private void Selecketer(object sender)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            StatusOperacji.Status status = BraneTor.Helpers.JPKHelper.DateValidate(sender, this.PKPiRFiltrWybrany);

            if (this.IsLoaded)
            {
                if (!status.Success)
                {
                    WPFMessages.Information.Show(status.Message, this);
                }
            }
        }
    }
}
