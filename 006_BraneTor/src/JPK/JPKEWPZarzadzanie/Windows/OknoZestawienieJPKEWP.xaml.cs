/*
 * A WPF window that lists stored JPK_EWP records, lets the user filter and search them, opens a
 * chosen record into the main window's form, deletes unsent records or starts generating a new
 * one. The filter object is taken from the user configuration's KonfiguracjaEWP when the window is
 * built, and written back when it closes. Loading and filtering go through
 * JPKHelper.CollectionFilter, which is given ZestawieniaWypelnij to load records from the database
 * and ZestawienieFiltr to test each row. ZestawieniaWypelnij turns each record into a JPK_EWPProxy
 * in one collection, which is cleared and refilled on every load.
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
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Proxy;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Calculations.Interfaces;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager;
using BraneTor.Enums;
using BraneTor.Helpers;
using BraneTor.JPK.Shared.Helpers;
using BraneTor.Okna;
using BraneTor.PackageForms.Tools;
using BraneTor.Teksty;
using DrukProject.Entities.Package;
using ExceptionExtensionProject;
using Nordazo.InternetConnection;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Entities;
using KonfiguracjaUzytkownikaProjekt.Enums;
using WPFMessages;
using WzoryDrukowMechanizmy;
using JPKKind = BraneTor.Enums.JPKKind;

using Bledy = BraneTor.Teksty.Bledy;
using Informacje = BraneTor.Teksty.Informacje;
using JPKHelper = BraneTor.Helpers.JPKHelper;
namespace BraneTor.JPK.JPKEWPZarzadzanie.Windows
{
    public partial class OknoZestawienieJPKEWP : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only for ZestawienieJPKEWPFiltrWybrany, through JPKEWPFiltrPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void JPKEWPFiltrPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so the check avoids a NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Properties

        private OknoGlowneAplikacja oknoGlowne;
        private readonly ApplicationInfo aplikacjaInfo;

        public ObservableCollection<JPK_EWPProxy> ZestawienieJPKEWPKolekcja
        {
            // Created on first read and never replaced after that, so the same instance is cleared
            // and refilled on every load.
            get { return zestawienieJPKEWPKolekcja ?? (zestawienieJPKEWPKolekcja = new ObservableCollection<JPK_EWPProxy>()); }
        }
        private ObservableCollection<JPK_EWPProxy> zestawienieJPKEWPKolekcja;

        public JPK_EWPFiltr ZestawienieJPKEWPFiltrWybrany
        {
            get { return zestawienieJPKEWPFiltrWybrany; }


            set
            {
                // Assigning the value already held raises no notification. Changing a property of
                // the held filter also raises nothing here.
                if (zestawienieJPKEWPFiltrWybrany == value) return;

                zestawienieJPKEWPFiltrWybrany = value;
                JPKEWPFiltrPropertyChanged("ZestawienieJPKEWPFiltrWybrany");
            }
        }
        private JPK_EWPFiltr zestawienieJPKEWPFiltrWybrany;

        /// <summary>
        /// Set in KonfiguracjaWczytaj. Window_Closing skips saving the filter while this is null.
        /// </summary>
        private KonfiguracjaEWP konfiguracjaEWP;

        #endregion

        #region Construktors

        public OknoZestawienieJPKEWP(OknoGlowneAplikacja oknoGlowneAplikacja, ApplicationInfo applicationInfo)
        {
            InitializeComponent();
            oknoGlowne = oknoGlowneAplikacja;
            aplikacjaInfo = applicationInfo;

            // The constructor runs its steps in order: the combo box gets its items, the saved
            // filter is loaded, then records are filtered. FiltrujZestawienia reads
            // ZestawienieJPKEWPFiltrWybrany, so the filter must be loaded before it runs.
            ComboBoxDateCompareKindWypelnij();

            KonfiguracjaWczytaj();
            FiltrujZestawienia(true);
            ToolBarUstaw();
        }

        private void ComboBoxDateCompareKindWypelnij()
        {
            // Offers every value of DataRodzajFiltra.
            comboBoxDateCompareKind.ItemsSource = Enum.GetValues(typeof(DataRodzajFiltra));
        }

        private void KonfiguracjaWczytaj()
        {
            konfiguracjaEWP = KonfiguracjaUzytkownika.Instancja.KonfiguracjaEWP;
            ZestawienieJPKEWPFiltrWybrany = konfiguracjaEWP.JPK_EWPFiltr;
        }

        private void FiltrujZestawienia(bool odswiez)
        {
            // Both callbacks are handed to the shared helper. odswiez is true at construction and
            // from the refresh button, and false from the filter button and from Enter in the
            // taxpayer-number box.
            JPKHelper.CollectionFilter(odswiez, dataGridZestawienia, oknoBrakWynikowWyszukiwania, ZestawienieJPKEWPFiltrWybrany, JPKKind.JPK_EWP, this, ZestawieniaWypelnij, ZestawienieFiltr, TrybDzialaniaJPK.WYSWIETL_LISTE);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Public because it is passed as a callback to JPKHelper for filtering and for deletion.
        /// </summary>
        public void ZestawieniaWypelnij()
        {
            try
            {
                // The wait cursor is cleared after the try/catch, so it is reset after both
                // success and failure.
                Mouse.OverrideCursor = Cursors.Wait;
                using (var sessionWithCloser = NHibernateSessionManager.Instance.GetSession())
                {
                    bool istnieje;
                    // The existence check lets the window tell apart two cases: no JPK_EWP records
                    // at all, and no records that match the filter. Each case shows its own
                    // message.
                    BazaKontrahentowProject.Entities.Helpers.JpkEwpHelper.CheckIfJPKEWPExist(sessionWithCloser, out istnieje);
                    if (!istnieje)
                    {
                        ZestawienieJPKEWPKolekcja.Clear();
                        oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
                        oknoBrakWynikowWyszukiwania.Text = Informacje.JPKFA.BrakJPKFA;
                    }
                    else
                    {
                        // Records are fetched with the chosen filter and ordered newest first by
                        // DataWytworzeniaJPK.
                        var lista = BazaKontrahentowProject.Entities.Helpers.JpkEwpHelper.Lista(sessionWithCloser, ZestawienieJPKEWPFiltrWybrany).OrderByDescending(x => x.DataWytworzeniaJPK);

                        // Cleared before the emptiness check, so an empty result leaves no rows
                        // from an earlier load.
                        ZestawienieJPKEWPKolekcja.Clear();

                        if (lista.Any())
                        {
                            oknoBrakWynikowWyszukiwania.Visibility = Visibility.Collapsed;
                            oknoBrakWynikowWyszukiwania.Text = string.Empty;

                            foreach (var jpkEwpMain in lista)
                            {
                                ZestawienieJPKEWPKolekcja.Add(new JPK_EWPProxy(jpkEwpMain));
                            }
                        }
                        else
                        {
                            oknoBrakWynikowWyszukiwania.Visibility = Visibility.Visible;
                            oknoBrakWynikowWyszukiwania.Text = Informacje.JPK.BrakWynikowFiltrowania;
                        }
                    }

                    // Redraws the grid's rows after the collection has been rebuilt.
                    dataGridZestawienia.Items.Refresh();
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading is shown under the server-connection heading.
                Error.Show(Bledy.Naglowki.ServerConnectingFailed, ex.ErrorInfo(), this);
            }
            Mouse.OverrideCursor = null;
        }

        private bool ZestawienieFiltr(object element)
        {
            try
            {
                // Predicates are collected and combined with All, so every enabled one must pass.
                // With none enabled every row passes. For now only the taxpayer-number filter can
                // be added.
                var filtry = new List<Predicate<JPK_EWPProxy>>();

                if (ZestawienieJPKEWPFiltrWybrany.NrIdentyfikacyjnyPodatnikaFiltrWlaczony)
                    filtry.Add(NrIdentyfikacyjnyPodatnikaFiltr);

                if (filtry.Count == 0) return true;

                var zestawienie = element as JPK_EWPProxy;

                return filtry.All(filtr => filtr.Invoke(zestawienie));
            }
            catch (Exception ex)
            {
                Error.Show(Bledy.Faktury.SettingFilterFailed, ex.ErrorInfo(), this);
                // If filtering throws, the error is shown and the row stays visible.
                return true;
            }
        }

        private bool NrIdentyfikacyjnyPodatnikaFiltr(JPK_EWPProxy zestawienie)
        {
            // Exact comparison after trimming only the filter text. For example, filter " 123 "
            // matches NIP "123". A null filter text only matches a null NIP.
            return zestawienie.NIP == ZestawienieJPKEWPFiltrWybrany.NrIdentyfikacyjnyPodatnika?.Trim();
        }

        #endregion

        #region Events

        #region LoadingAndUnLoading

        private void ToolBarUstaw()
        {
            DrukProgramMechanizmy.ToolBarRemoveArrow(toolBar1);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Before the filter is stored, an enabled date filter with missing dates is turned
            // off. POMIEDZY needs both dates and ROWNA_SIE needs DateStart. Other kinds are left
            // alone. Example: POMIEDZY with only DateStart set ends up disabled with both dates
            // cleared.
            if (konfiguracjaEWP == null) return;

            if (ZestawienieJPKEWPFiltrWybrany.DataFiltrWlaczony)
            {
                bool wylacz = false;
                var rodzaj = ZestawienieJPKEWPFiltrWybrany.DataRodzajFiltra;
                if (rodzaj == DataRodzajFiltra.POMIEDZY)
                {
                    wylacz = !ZestawienieJPKEWPFiltrWybrany.DateStart.HasValue || !ZestawienieJPKEWPFiltrWybrany.DateEnd.HasValue;
                }
                else if (rodzaj == DataRodzajFiltra.ROWNA_SIE)
                {
                    wylacz = !ZestawienieJPKEWPFiltrWybrany.DateStart.HasValue;
                }

                if (wylacz)
                {
                    ZestawienieJPKEWPFiltrWybrany.DataFiltrWlaczony = false;
                    ZestawienieJPKEWPFiltrWybrany.DateStart = null;
                    ZestawienieJPKEWPFiltrWybrany.DateEnd = null;
                }
            }
            // Puts the possibly adjusted filter back into the configuration object.
            konfiguracjaEWP.JPK_EWPFiltr = ZestawienieJPKEWPFiltrWybrany;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Escape:
                    // Closing with Escape still raises Window_Closing, so the filter is saved on
                    // this path too.
                    Close();
                    break;
            }
        }

        #endregion

        #region GridAndToolBar

        private void OtworzCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled when at least one row is selected. OtworzZestawienie uses only SelectedItem.
            e.CanExecute = dataGridZestawienia != null && dataGridZestawienia.SelectedItems != null && dataGridZestawienia.SelectedItems.Count > 0;
        }

        /// <summary>
        /// async void because it is a command handler. The work is awaited inside it.
        /// </summary>
        private async void OtworzExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            await OtworzZestawienie();
        }

        private async Task OtworzZestawienie()
        {
            // The steps run in order: download and open the form package from the server, give the
            // proxy to DostawcaDrukow, fetch the opened form's print object, then fill its JPK_EWP
            // summary. Only full success closes this window.
            Mouse.OverrideCursor = Cursors.Wait;

            var item = dataGridZestawienia.SelectedItem;

            if (item != null)
            {
                var zestawienie = item as JPK_EWPProxy;

                if (zestawienie != null)
                {
                    var downloader = new PackageFormsDownloader(new DostawcaDrukowProject.FormsManager.FormsManager(new FileDownloader(), aplikacjaInfo));

                    // The document type is picked by the year of the record's DataOd.
                    var status = await downloader.PackageDownloadAndOpenFromServer(DocumentVersionInfoHelper.GetJpkEwpDocumentType(zestawienie.DataOd.Value.Year), oknoGlowne);

                    if (!status.Success)
                    {
                        Mouse.OverrideCursor = null;
                        WPFMessages.Error.Show(status.Message, status.Details, this);
                    }
                    else
                    {
                        // The proxy is set on DostawcaDrukow before FillJPK_EWPSummary runs on the
                        // same DostawcaDrukow.
                        oknoGlowne.DostawcaDrukow.JPK_EWPProxy = zestawienie;

                        var formularz = oknoGlowne.GetOpenedMainForm();

                        var otwartyDruk = oknoGlowne.DostawcaDrukow.DrukPobierz(formularz.Id);

                        BazaKontrahentowProject.Entities.JPK_EWP jpkEwp = null;

                        status = otwartyDruk.FillJPK_EWPSummary(oknoGlowne.DostawcaDrukow, null, out jpkEwp);

                        if (!status.Success)
                        {
                            Mouse.OverrideCursor = null;
                            WPFMessages.Error.Show(status.Message, status.Details, this);
                            // If filling fails after the form was opened, the main window's
                            // document is cleared.
                            oknoGlowne.WyczyscDokument(false, false, false);
                        }
                        else
                        {
                            Mouse.OverrideCursor = null;
                            Close();
                        }
                    }
                }
            }

            // Also resets the cursor when nothing is selected or the selection is not a proxy.
            Mouse.OverrideCursor = null;
        }

        private void UsunCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool mozna = false;

            if (dataGridZestawienia != null && dataGridZestawienia.SelectedItems != null && dataGridZestawienia.SelectedItems.Count > 0)
            {
                var zestawienie = dataGridZestawienia.SelectedItem as JPK_EWPProxy;
                // Deletion is allowed only for a selected record whose Wyslane flag is false.
                if (zestawienie != null && !zestawienie.Wyslane)
                {
                    mozna = true;
                }
            }

            e.CanExecute = mozna;
        }

        private void UsunExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ZestawienieUsun();
        }

        private void ZestawienieUsun()
        {
            // The helper is given ZestawieniaWypelnij so it can reload the list after deleting.
            JPKHelper.ZestawienieUsun(dataGridZestawienia, JPKKind.JPK_EWP, this, ZestawieniaWypelnij);
        }

        private void buttonUtworz_Click(object sender, RoutedEventArgs e)
        {
            ZestawienieUtworz();
        }

        private void ZestawienieUtworz()
        {
            // The generation dialog is owned by this window. Only a true result closes this list.
            // False or null keeps it open.
            if (new OknoGenerujJPKEWP(oknoGlowne, aplikacjaInfo) { Owner = this }.ShowDialog() == true)
            {
                Close();
            }
        }

        private void buttonRefresh_Click(object sender, RoutedEventArgs e)
        {
            FiltrujZestawienia(true);
        }

        #endregion

        #region Filter

        private void checkBoxDataWystawienia_Checked(object sender, RoutedEventArgs e)
        {
            // Both checking and unchecking set the flag to true.
            ZestawienieJPKEWPFiltrWybrany.DateFilterWasChanged = true;
        }

        private void checkBoxDataWystawienia_Unchecked(object sender, RoutedEventArgs e)
        {
            ZestawienieJPKEWPFiltrWybrany.DateFilterWasChanged = true;
        }

        private void comboBoxDateCompareKind_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // IsLoaded is false while the window is still being built. It is passed so the helper
            // knows whether setup is still in progress.
            JPKHelper.DateFilterSet(ZestawienieJPKEWPFiltrWybrany, IsLoaded);
        }

        private void textBoxNrIdentPodatnika_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    // Enter applies the filter with odswiez false, the same as the filter button.
                    FiltrujZestawienia(false);
                    break;
            }
        }

        private void datePickerStart_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changes made before the window has loaded are not validated, so no message appears
            // during setup.
            if (IsLoaded == false) return;

            // A failed check only shows an information message. The picked date is not reverted
            // here.
            var status = JPKHelper.DateValidate(sender, ZestawienieJPKEWPFiltrWybrany);
            if (status.Success != true)
            {
                WPFMessages.Information.Show(status.Message, this);
            }
        }

        private void datePickerEnd_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same check as for the start date, made by the same helper with this picker as
            // sender.
            if (IsLoaded == false) return;

            var status = JPKHelper.DateValidate(sender, ZestawienieJPKEWPFiltrWybrany);
            if (status.Success != true)
            {
                WPFMessages.Information.Show(status.Message, this);
            }
        }

        private void buttonFilter_Click(object sender, RoutedEventArgs e)
        {
            FiltrujZestawienia(false);
        }

        #endregion

        #region Search

        private void textBoxSearch_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;

            Wyszukaj();
        }

        private void buttonSearch_Click(object sender, RoutedEventArgs e)
        {
            Wyszukaj();
        }

        private void Wyszukaj()
        {
            // The search text is trimmed before it goes to the helper, together with the grid and
            // the no-results text block.
            JPKHelper.DocumentSearch(textBoxSearch.Text.Trim(), dataGridZestawienia, oknoBrakWynikowWyszukiwania, this);
        }

        #endregion

        #region Grid

        private void dataGridZestawienia_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // The row header shows a 1-based position. For example, GetIndex 0 is shown as 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        #endregion

        #endregion
    }
}
