/*
 * Shows the stored JPK_PKPiR summaries in a WPF window. From there the user can filter and search
 * them, delete those not yet sent, or open a form filled from the selected one. The filter object
 * is read from the user configuration before the first load and written back by the closing
 * handler, which first switches off an incomplete date filter. The list is filled by
 * ZestawieniaWypelnij, which queries the database, sorts the records and wraps each one in a proxy
 * in the bound collection. JPKHelper receives that method and the ZestawienieFiltr predicate as
 * callbacks, so its filter, delete and search operations can reload or filter the grid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Proxy;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Entities;
using BraneTor.Enums;
using BraneTor.Okna;
using BraneTor.PackageForms.Tools;
using DrukProject.Entities.Package;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using StatusOperacji;
using WzoryDrukowMechanizmy;
using WPFMessages;
using ExceptionExtensionProject;

namespace BraneTor.JPK.JPKPKPiRZarzadzanie.Windows
{
    public partial class OknoZestawienieJPKPKPiR : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Passed on to the FormsManager when generating and to the generate window opened from the
        /// create button.
        /// </summary>
        private readonly ApplicationInfo _applicationInfo;
        private ObservableCollection<JPK_PKPiRProxy> _zestawienieJPKPKPiRKolekcja;
        private JPK_PKPiRFiltr _zestawienieJPKPKPiRFiltrWybrany;
        /// <summary>
        /// Taken from the user configuration in the constructor; the closing handler saves nothing
        /// when it is null.
        /// </summary>
        private KonfiguracjaPKPiR _konfiguracjaPKPiR;
        private OknoGlowneAplikacja _oknoGlowneAplikacja;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the event to a local first, so a handler removed between the null check and the
        /// call cannot cause a null reference.
        /// </summary>
        private void WlasnoscZmieniona(string e)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null) propertyChanged(this, new PropertyChangedEventArgs(e));
        }
        public ObservableCollection<JPK_PKPiRProxy> ZestawienieJPKPKPiRKolekcja
        {
            // Created on first access, so the property never returns null. Reloads use Clear and
            // Add instead of a new instance, so anything bound to it keeps the same collection.
            get { return _zestawienieJPKPKPiRKolekcja ?? (_zestawienieJPKPKPiRKolekcja = new ObservableCollection<JPK_PKPiRProxy>()); }
        }
        public JPK_PKPiRFiltr ZestawienieJPKPKPiRFiltrWybrany
        {
            get { return _zestawienieJPKPKPiRFiltrWybrany; }
            // Assigning the same filter again returns early and raises no notification.
            set { if(_zestawienieJPKPKPiRFiltrWybrany == value) return;
            _zestawienieJPKPKPiRFiltrWybrany = value; 
               WlasnoscZmieniona("ZestawienieJPKPKPiRFiltrWybrany");}
        }

        public OknoZestawienieJPKPKPiR(OknoGlowneAplikacja oknoGlowneAplikacja, ApplicationInfo applicationInfo)
        {
            this._oknoGlowneAplikacja = oknoGlowneAplikacja;
            this._applicationInfo = applicationInfo;
            InitializeComponent();
            // The date-kind combo lists every value of DataRodzajFiltra.
            comboBoxDateCompareKind.ItemsSource = Enum.GetValues(typeof(DataRodzajFiltra));
            _konfiguracjaPKPiR = KonfiguracjaUzytkownika.Instancja.KonfiguracjaPKPiR;
            // The saved filter is set before the first load, so the list opens with the criteria
            // stored at the last close.
            this.ZestawienieJPKPKPiRFiltrWybrany = _konfiguracjaPKPiR.JPK_PKPiRFiltr;
            // Passes true, as the refresh button does; the filter button and the Enter key in the
            // NIP box pass false.
            ListaFiltruj(true);
            DrukProgramMechanizmy.ToolBarRemoveArrow(toolBar1);
        }

        private void OknoZamykanie(object sender, CancelEventArgs e)
        {
            // Without a configuration object there is nowhere to store the filter.
            if (_konfiguracjaPKPiR == null)
            {
                return;
            }
            // Checks the date filter against its kind: POMIEDZY needs both dates and ROWNA_SIE
            // needs the start date. Other kinds are not checked. For example, POMIEDZY with only
            // DateStart set is switched off and both dates are cleared.
            if (this.ZestawienieJPKPKPiRFiltrWybrany.DataFiltrWlaczony)
            {
                bool filtrDatyNiepelny = false;
                DataRodzajFiltra rodzajFiltra = this.ZestawienieJPKPKPiRFiltrWybrany.DataRodzajFiltra;
                if (rodzajFiltra == DataRodzajFiltra.POMIEDZY)
                {
                    if (!this.ZestawienieJPKPKPiRFiltrWybrany.DateStart.HasValue || !this.ZestawienieJPKPKPiRFiltrWybrany.DateEnd.HasValue)
                    {
                        filtrDatyNiepelny = true;
                    }
                }
                else if (rodzajFiltra == DataRodzajFiltra.ROWNA_SIE)
                {
                    if (!this.ZestawienieJPKPKPiRFiltrWybrany.DateStart.HasValue)
                    {
                        filtrDatyNiepelny = true;
                    }
                }
                if (filtrDatyNiepelny)
                {
                    this.ZestawienieJPKPKPiRFiltrWybrany.DataFiltrWlaczony = false;
                    this.ZestawienieJPKPKPiRFiltrWybrany.DateStart = null;
                    this.ZestawienieJPKPKPiRFiltrWybrany.DateEnd = null;
                }
            }

            // The filter is written back even when the date filter is off, so the NIP settings
            // persist too.
            _konfiguracjaPKPiR.JPK_PKPiRFiltr = this.ZestawienieJPKPKPiRFiltrWybrany;
        }

        private void OknoKlawiszWcisniety(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        private void ButtonUtworzKlik(object sender, RoutedEventArgs e)
        {
            OknoPosrednikNalicz();
        }

        /// <summary>
        /// Generating is allowed whenever at least one row is selected.
        /// </summary>
        private void KomendaGenerujMozliwa(object sender, CanExecuteRoutedEventArgs e)
        {
            if (this.dataGridZestawienia != null && this.dataGridZestawienia.SelectedItems != null && this.dataGridZestawienia.SelectedItems.Count > 0)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Deleting is allowed only when SelectedItem is a proxy whose Wyslane flag is false, so a
        /// summary marked as sent cannot be deleted.
        /// </summary>
        private void KomendaUsunMozliwa(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (this.dataGridZestawienia != null && this.dataGridZestawienia.SelectedItems != null && this.dataGridZestawienia.SelectedItems.Count > 0)
            {
                JPK_PKPiRProxy zaznaczone = this.dataGridZestawienia.SelectedItem as
                JPK_PKPiRProxy;
                if (zaznaczone != null)
                {
                    if (zaznaczone.Wyslane)
                    {
                        e.CanExecute = false;
                    }
                    else
                    {
                        e.CanExecute = true;
                    }
                }
                else
                {
                    e.CanExecute = false;
                }
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// The handler is async void because of the routed-command handler signature; the work
        /// happens in the awaited task.
        /// </summary>
        private async void KomendaGenerujWykonaj(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            await ZestawienieGenerujAsync();
        }

        private async Task ZestawienieGenerujAsync()
        {
            // The wait cursor is set first, and every exit path below resets it to null.
            Mouse.OverrideCursor = Cursors.Wait;
            object zaznaczony = this.dataGridZestawienia.SelectedItem;
            if (zaznaczony == null)
            {
                Mouse.OverrideCursor = null;
                return;
            }
            JPK_PKPiRProxy zestawienie = zaznaczony as JPK_PKPiRProxy;
            if (zestawienie == null)
            {
                Mouse.OverrideCursor = null;
                return;
            }
            DostawcaDrukowProject.FormsManager.FormsManager formsManager = new DostawcaDrukowProject.FormsManager.FormsManager(new Nordazo.InternetConnection.FileDownloader(), this._applicationInfo);
            PackageFormsDownloader downloader = new PackageFormsDownloader(formsManager);
            // Downloads the JPK_PKPIR form package and opens it in the main window. On failure the
            // error is shown and this window stays open.
            var statusPobrania = await downloader.PackageDownloadAndOpenFromServer(DostawcaDrukowProject.Enums.DocumentType.JPK_PKPIR, _oknoGlowneAplikacja);
            if (!statusPobrania.Success)
            {
                Mouse.OverrideCursor = null;
                WPFMessages.Error.Show(statusPobrania.Message, statusPobrania.Details, this);
                return;
            }
            // The selected proxy is set on the main window's print provider. The print object for
            // the opened main form is then fetched by the form's Id and filled as a summary.
            _oknoGlowneAplikacja.DostawcaDrukow.JPK_PKPiRProxy = zestawienie;
            PackageForm formularz = _oknoGlowneAplikacja.GetOpenedMainForm();
            var druk = _oknoGlowneAplikacja.DostawcaDrukow.DrukPobierz(formularz.Id);
            StatusOperacji.Status status;
            JPK_PKPiR jpk;
            status = druk.FillJPK_PKPiRSummary(_oknoGlowneAplikacja.DostawcaDrukow, null, out jpk);
            Mouse.OverrideCursor = null;
            // If filling fails, the error is shown and the main window's document is cleared with
            // all three flags false. This window then stays open.
            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
                _oknoGlowneAplikacja.WyczyscDokument(false, false, false);
                return;
            }
            // The window closes only after a successful fill.
            this.Close();
        }

        private void KomendaUsunWykonaj(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            ZestawienieUsun();
        }

        private void ZestawienieUsun()
        {
            // Deletion is handed to the shared helper, which gets ZestawieniaWypelnij as a
            // callback for reloading the list.
            BraneTor.Helpers.JPKHelper.ZestawienieUsun(this.dataGridZestawienia, JPKKind.JPK_PKPiR, this, ZestawieniaWypelnij);
        }

        private void ButtonOdswiezKlik(object sender, System.Windows.RoutedEventArgs e)
        {
            ListaFiltruj(true);
        }

        private void ListaFiltruj(bool odswiez)
        {
            // Passes the fill method, the row predicate and the list-display mode to the shared
            // helper, which applies the chosen filter to the grid.
            BraneTor.Helpers.JPKHelper.CollectionFilter(odswiez, this.dataGridZestawienia, this.oknoBrakWynikowWyszukiwania, this.ZestawienieJPKPKPiRFiltrWybrany, JPKKind.JPK_PKPiR, this, ZestawieniaWypelnij, this.ZestawienieFiltr, TrybDzialaniaJPK.WYSWIETL_LISTE);
        }
        /// <summary>
        /// Public so the helper callbacks can reload the list after filtering or deleting.
        /// </summary>
        public void ZestawieniaWypelnij()
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                using (var sesja = BazaKontrahentowProject.NHibernateSessionManager.Instance.GetSession())
                {
                    bool istnieje = false;
                    // When no JPK_PKPiR records exist, the list is emptied and the BrakJPKFA
                    // message is shown instead of the no-results text.
                    JpkPkpirHelper.CheckIfJPKPKPiRExist(sesja, out istnieje);
                    if (istnieje)
                    {
                        IEnumerable<JPK_PKPiR> lista = JpkPkpirHelper.Lista(sesja, ZestawienieJPKPKPiRFiltrWybrany);
                        // Newest generation date first, so the latest summary is at the top.
                        lista = lista.OrderByDescending(x => x.DataWytworzeniaJPK);
                        // Cleared before adding, so repeated reloads do not duplicate rows.
                        ZestawienieJPKPKPiRKolekcja.Clear();
                        if (lista.Any())
                        {
                            oknoBrakWynikowWyszukiwania.Visibility = Visibility.Collapsed;
                            this.oknoBrakWynikowWyszukiwania.Text = string.Empty;
                            foreach (JPK_PKPiR jpk in lista)
                            {
                                this.ZestawienieJPKPKPiRKolekcja.Add(new JPK_PKPiRProxy(jpk));
                            }
                        }
                        else
                        {
                            // The filter matched nothing, so the empty collection is left and the
                            // no-results text is shown.
                            oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
                            oknoBrakWynikowWyszukiwania.Text = BraneTor.Teksty.Informacje.JPK.BrakWynikowFiltrowania;
                        }
                    }
                    else
                    {
                        ZestawienieJPKPKPiRKolekcja.Clear();
                        oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
                        oknoBrakWynikowWyszukiwania.Text = BraneTor.Teksty.Informacje.JPKFA.BrakJPKFA;
                    }
                    // Refreshes the grid's view so its rows are re-evaluated after the collection
                    // was rebuilt.
                    dataGridZestawienia.Items.Refresh();
                }
            }
            catch (Exception ex)
            {
                // Any failure while querying is shown as an error; the finally block always
                // restores the cursor.
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.Faktury.SettingFilterFailed, ex.ErrorInfo(), this);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Row predicate for the grid's view. An item is shown when every enabled condition holds,
        /// and only the NIP condition exists.
        /// </summary>
        private bool ZestawienieFiltr(object e)
        {
            try
            {
                List<Predicate<JPK_PKPiRProxy>> warunki = new List<Predicate<JPK_PKPiRProxy>>();
                if (ZestawienieJPKPKPiRFiltrWybrany.NrIdentyfikacyjnyPodatnikaFiltrWlaczony)
                {
                    warunki.Add(NrIdentyfikacyjnyPodatnikaZgodny);
                }
                // With no enabled conditions every item passes.
                if (warunki.Count == 0)
                {
                    return true;
                }
                JPK_PKPiRProxy zestawienie = e as
                JPK_PKPiRProxy;
                bool wynik = warunki.All(x => x(zestawienie));
                return wynik;
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.Faktury.SettingFilterFailed, ex.ErrorInfo(), this);
                // After an error the item stays visible instead of being hidden.
                return true;
            }
        }

        private void DatePickerStartZmiana(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            DataZmieniona(sender);
        }

        private void DatePickerEndZmiana(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            DataZmieniona(sender);
        }

        private void ButtonFiltrujKlik(object sender, System.Windows.RoutedEventArgs e)
        {
            ListaFiltruj(false);
        }

        private void TextBoxSzukajKlawisz(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Szukaj();
            }
        }

        private void Szukaj()
        {
            BraneTor.Helpers.JPKHelper.DocumentSearch(
                this.textBoxSearch.Text.Trim(), this.dataGridZestawienia, this.oknoBrakWynikowWyszukiwania, this);
        }

        private void ButtonSzukajKlik(object sender, System.Windows.RoutedEventArgs e)
        {
            Szukaj();
        }

        private void DataGridWierszLadowanie(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void CheckBoxDataOdznaczony(object sender, System.Windows.RoutedEventArgs e)
        {
            // Checking and unchecking both mark the date filter as changed.
            this.ZestawienieJPKPKPiRFiltrWybrany.DateFilterWasChanged = true;
        }

        private void CheckBoxDataZaznaczony(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ZestawienieJPKPKPiRFiltrWybrany.DateFilterWasChanged = true;
        }

        private void ComboBoxRodzajDatyZmiana(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Passes IsLoaded along with the filter, so the helper knows whether the window has
            // finished loading.
            BraneTor.Helpers.JPKHelper.DateFilterSet(this.ZestawienieJPKPKPiRFiltrWybrany, this.IsLoaded);
        }

        private void OknoPosrednikNalicz()
        {
            OknoGenerujJPKPKPiR okno = new OknoGenerujJPKPKPiR(_oknoGlowneAplikacja, _applicationInfo);
            okno.Owner = this;
            // ShowDialog returns a nullable bool; only true closes this window, while false or
            // null keeps it open.
            if (okno.ShowDialog() == true)
            {
                this.Close();
            }
        }

        private void DataZmieniona(object sender)
        {
            // Validation runs only after the window has loaded, so setting dates during
            // initialization shows no message.
            if (this.IsLoaded)
            {
                StatusOperacji.Status status = BraneTor.Helpers.JPKHelper.DateValidate(sender, ZestawienieJPKPKPiRFiltrWybrany);
                if (!status.Success)
                {
                    // An invalid date only shows an information message; the value chosen in the
                    // picker is not reverted here.
                    Information.Show(status.Message, this);
                }
            }
        }

        private void TextBoxNrIdentPodatnikaKlawisz(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ListaFiltruj(false);
            }
        }

        private bool NrIdentyfikacyjnyPodatnikaZgodny(JPK_PKPiRProxy e)
        {
            // The filter text is trimmed but the proxy's NIP is not, and the comparison is exact.
            // For example, filter " 123 " becomes "123" and matches NIP "123" but not " 123". A
            // null filter text gives null, which matches only a null NIP.
            return (e.NIP == ZestawienieJPKPKPiRFiltrWybrany.NrIdentyfikacyjnyPodatnika?.Trim());
        }
    }
}
