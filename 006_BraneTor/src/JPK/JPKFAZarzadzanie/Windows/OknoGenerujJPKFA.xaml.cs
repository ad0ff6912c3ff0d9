/*
 * A WPF dialog that builds a JPK_FA invoice summary from a user-chosen invoice filter. The bound
 * FakturaFiltr and the contractor picked through the seller import button are the shared state
 * that BackgroundTask reads. A run goes through these steps in order: copy checkbox choices into
 * the filter and validate dates, confirm matching invoices exist in the database, and get the
 * JPK_FA version from the server. It then lets the user confirm invoices in a listing window,
 * saves a summary built from them, and downloads and opens the matching form package. Finally it
 * fills the opened form from that summary, and any failed step shows an error and stops the run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using BraneTor.Okna;
using DostawcaDrukowProject.Calculations.Helpers;
using KonfiguracjaUzytkownikaProjekt.Entities;
using System.Threading.Tasks;
using BraneTor.JPK.FakturyZarzadzanie.Windows;
using BraneTor.JPK.Shared.Entities;
using Nordazo.InternetConnection;
using BraneTor.JPK.Shared.Helpers;
using DrukProject.Entities.Package;
using Nordazo.InternetConnection.Interfaces;
using BraneTor.PackageForms.Tools;
using BraneTor.PackageForms;
using DostawcaDrukowProject.FormsManager;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Entities;
using BraneTor.Okna.Kontrahenci;
using BazaKontrahentowProject;
using BraneTor.Enums;
using BazaKontrahentowProject.Proxy;
using NHibernate;
using BazaKontrahentowProject.Enums;
using ExceptionExtensionProject;
using DostawcaDrukowProject;
using DostawcaDrukowProject.Entities;

namespace BraneTor.JPK.JPKFAZarzadzanie.Windows
{
    /// <summary>
    /// Interaction logic for OknoGenerujJPKFA.xaml
    /// </summary>
    public partial class OknoGenerujJPKFA : Window, INotifyPropertyChanged
    {
        #region variables

        /// <summary>
        /// Main window; it provides the print provider, the opened form and the document reset used
        /// after generation.
        /// </summary>
        readonly OknoGlowneAplikacja _mainForm;
        readonly ApplicationInfo _applicationInfo;
        /// <summary>
        /// Set only by the seller import button and cleared whenever the buyer NIP text box
        /// changes. When null, CreateJpkFaSummary leaves the name and address fields of the summary
        /// empty.
        /// </summary>
        Kontrahent _contractor;
        /// <summary>
        /// Bound filter that the checkboxes, the date pickers and both import buttons write into.
        /// BackgroundTask, CreateJpkFaSummary and CheckIfDatesIsSelected all read from it.
        /// </summary>
        FakturaFiltr _fakturaFiltr;
        #endregion

        #region properties
        /// <summary>
        /// Zdarzenie informujace o zmianie wlasciwosci
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Metoda powiadamiajaca widok o zmianach we wlasciwosciach / polach obiektu
        /// </summary>
        /// <param name="nazwaWlasciwosci">Nazwa wlasciwosci (pola), ktora (ktore) zmienila sie</param>
        public void NotifyPropertyChanged(string nazwaWlasciwosci)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(nazwaWlasciwosci));
            }
        }

        /// <summary>
        /// Filtr uzytkownika do pobrania faktur do JPK
        /// </summary>
        public FakturaFiltr FakturaFiltr
        {
            get { return _fakturaFiltr; }
            set
            {
                _fakturaFiltr = value;
                NotifyPropertyChanged("JPKFAFiltr");
            }
        }
        #endregion

        /// <summary>
        /// Konstruktor glowny okna
        /// </summary>
        /// <param name="oknoGlowneAplikacja">Podstawowe okno aplikacji</param>
        /// <param name="applicationInfo">Informacje o aplikacji</param>
        public OknoGenerujJPKFA(OknoGlowneAplikacja oknoGlowneAplikacja, ApplicationInfo applicationInfo)
        {
            _mainForm = oknoGlowneAplikacja;
            _applicationInfo = applicationInfo;
            InitializeComponent();
            // The filter is created after InitializeComponent, so the bindings pick it up through
            // the property change notification.
            DefaultFiltersForJpkFA();
        }

        /// <summary>
        /// Starts each window with a fresh filter whose date range kind is POMIEDZY; the dates
        /// themselves stay unset until the user picks them.
        /// </summary>
        void DefaultFiltersForJpkFA()
        {
            try
            {
                FakturaFiltr = new FakturaFiltr() { DataRodzajFiltra = KonfiguracjaUzytkownikaProjekt.Enums.DataRodzajFiltra.POMIEDZY };
            }
            catch (Exception exc)
            {
                WPFMessages.Error.Show(BraneTor.Teksty.Bledy.Faktury.SettingFilterFailed, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(exc), this);
            }
        }

        async void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // BackgroundTask catches its own exceptions, so nothing escapes this async void
            // handler.
            await BackgroundTask();
        }

        /// <summary>
        /// Runs the whole generation and closes the window itself on success, cancel or late
        /// failure. Early validation failures keep the window open so the user can correct the
        /// filter.
        /// </summary>
        async Task<StatusOperacji.Status> BackgroundTask()
        {
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            try
            {
                IEnumerable<FakturaProxy> list;

                // All four flags are cleared first so a run never keeps a flag set by an earlier
                // run whose box is now unchecked.
                FakturaFiltr.NrIdentyfikacyjnyPodatnikaFiltrWlaczony = false;
                FakturaFiltr.NrIdentyfikacyjnyNabywcyFiltrWlaczony = false;
                FakturaFiltr.DataFiltrWlaczony = false;
                FakturaFiltr.DataSprzedazyFiltrWlaczony = false;

                if (checkBoxNIPSprzedawcy.IsChecked.Value)
                    FakturaFiltr.NrIdentyfikacyjnyPodatnikaFiltrWlaczony = true;
                if (checkBoxNIPNabywcy.IsChecked.Value)
                    FakturaFiltr.NrIdentyfikacyjnyNabywcyFiltrWlaczony = true;
                // The two radio buttons choose whether the date range applies to the issue date or
                // to the sale date.
                if (radioButtoDataWystawienia.IsChecked.Value)
                    FakturaFiltr.DataFiltrWlaczony = true;
                if (radioButtoDataSprzedazy.IsChecked.Value)
                    FakturaFiltr.DataSprzedazyFiltrWlaczony = true;

                if (!CheckIfDatesIsSelected())
                    return status;

                bool invoiceExists = false;
                // The session lives only for the existence check and is disposed before any dialog
                // opens.
                using (var session = NHibernateSessionManager.Instance.GetSession())
                {
                    status = status = FakturaHelper.CheckIfInvoiceExist(session, FakturaFiltr, true, out invoiceExists);
                }
                if (!status.Success)
                {
                    WPFMessages.Error.Show(status.Message, status.Details, this);
                    return status;
                }
                if (!invoiceExists)
                {
                    WPFMessages.Information.Show(Teksty.Informacje.JPKFA.DocumentsNotFound, this);
                    return status;
                }

                // A missing result, a failed status and an empty version string each abort the
                // run, because the version is needed both for the summary and for the package
                // download.
                var documentVersionInfo = DocumentVersionInfoHelper.GetJpkFaVersionInfoFromServer();
                if (documentVersionInfo == null)
                {
                    status.Success = false;
                    WPFMessages.Error.Show(Teksty.Bledy.JPKFA.GetingJpkFaVersionFailed, this);
                    return status;
                }
                if (!documentVersionInfo.Status.Success)
                {
                    WPFMessages.Error.Show(documentVersionInfo.Status.Message, documentVersionInfo.Status.Details, this);
                    return documentVersionInfo.Status;
                }
                if (string.IsNullOrEmpty(documentVersionInfo.JpkFaVersion))
                {
                    status.Success = false;
                    WPFMessages.Error.Show(Teksty.Bledy.JPKFA.GetingJpkFaVersionFailed, this);
                    return status;
                }

                // The minimum income document version from the server is passed to the listing
                // window, which is shown modally over this one.
                OknoZestawienieFaktur jPK = new OknoZestawienieFaktur(TrybDzialaniaJPK.GENERUJ, _mainForm, FakturaFiltr, documentVersionInfo.MinIncomeDocumentVersion, _applicationInfo) { Owner = this };
                jPK.ShowDialog();

                // When the listing window is not confirmed, this window closes and the
                // still-successful initial status is returned.
                if (jPK.DialogResult != true)
                {
                    Close();
                    return status;
                }

                // Takes the rows left in the closed listing window's grid and drops rows marked
                // obsolete.
                list = jPK.dataGridFaktury.Items.OfType<FakturaProxy>();
                if (list != null && list.Any())
                    list = list.Where(x => x.IsObsolete == false);

                var queryResult = new ObservableCollection<FakturaProxy>(list);

                ZestawienieJPKFA jpk;

                // The summary is saved before the form package is downloaded, so a download
                // failure happens after the summary already exists.
                status = CreateJpkFaSummary(queryResult, documentVersionInfo.JpkFaVersion, out jpk);
                if (!status.Success)
                {
                    WPFMessages.Error.Show(status.Message, status.Details, this);
                    Close();
                    return status;
                }

                // A new downloader is built for each run from the application info.
                FormsManager _formsManager = new FormsManager(new FileDownloader(), _applicationInfo);
                PackageFormsDownloader _packageFormsDownloader = new PackageFormsDownloader(_formsManager);

                var packageFormResult = await _packageFormsDownloader.PackageDownloadAndOpenFromServer(DostawcaDrukowProject.Enums.DocumentType.JPK_FA, documentVersionInfo.JpkFaVersion, _mainForm);
                status = packageFormResult;

                if (!status.Success)
                {
                    WPFMessages.Error.Show(status.Message, status.Details, this);
                    Close();
                    return status;
                }

                // The summary proxy is set on the main form's print provider before the opened
                // form is filled through that same provider.
                _mainForm.DostawcaDrukow.ZestawienieJPKFAProxy = new ZestawienieJPKFAProxy(jpk);

                PackageForm packageForm = _mainForm.GetOpenedMainForm();
                OtwartyDruk otwartyDrukObj = _mainForm.DostawcaDrukow.DrukPobierz(packageForm.Id);
                // Fills the opened form, passing the contractor for the form's subject data; the
                // out argument replaces the local summary.
                status = otwartyDrukObj.FillJPKFASummary(_mainForm.DostawcaDrukow, _contractor, out jpk);

                if (!status.Success)
                {
                    WPFMessages.Error.Show(status.Message, status.Details, this);
                    // Clears the partly prepared document on the main form so a half-filled JPK_FA
                    // does not stay open.
                    _mainForm.WyczyscDokument(false, false, false);
                    Close();
                    return status;
                }

                DialogResult = true;
                Close();
            }
            catch (Exception exc)
            {
                WPFMessages.Error.Show(Teksty.Bledy.JPKFA.CreatingJPKFAFailed, exc.ErrorInfo(), this);
            }

            return status;
        }

        /// <summary>
        /// Builds the summary header from the filter and the optional contractor, then saves it
        /// with the invoices through ZestawienieNowe. The summary is created before the try block,
        /// so the out value is set even when an exception occurs.
        /// </summary>
        StatusOperacji.Status CreateJpkFaSummary(ObservableCollection<FakturaProxy> fakturas, string version, out ZestawienieJPKFA jpk)
        {
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            jpk = new ZestawienieJPKFA();
            try
            {
                jpk.WersjaJpkFa = version;
                jpk.DataWytworzeniaJPK = DateTime.Now;

                jpk.DataOd = FakturaFiltr.DateStart;
                jpk.DataDo = FakturaFiltr.DateEnd;

                // The filter's currency value is stored as its string form as the default currency
                // code.
                jpk.DomyslnyKodWaluty = FakturaFiltr.Waluta.ToString();
                jpk.NIP = FakturaFiltr.NrIdentyfikacyjnyPodatnika;
                if (_contractor != null)
                {
                    jpk.PelnaNazwa = _contractor.Nazwa;
                    if (_contractor.UrzadSkarbowySlownik != null)
                        jpk.KodUrzedu = _contractor.UrzadSkarbowySlownik.Key;
                    jpk.Regon = _contractor.Regon;
                    if (_contractor.KrajSlownik != null)
                        jpk.KodKraju = _contractor.KrajSlownik.Key;
                    if (_contractor.WojewodztwoSlownik != null)
                    {
                        // A non-empty user-entered voivodeship value takes precedence over the
                        // dictionary value. For example, UserValue "" with Value "X" gives "X".
                        string userValue = string.IsNullOrEmpty(_contractor.WojewodztwoSlownik.UserValue) ? _contractor.WojewodztwoSlownik.Value : _contractor.WojewodztwoSlownik.UserValue;
                        jpk.Wojewodztwo = userValue;
                    }
                    jpk.Powiat = _contractor.Powiat;
                    if (_contractor.GminaSlownik != null)
                    {
                        string userValue = string.IsNullOrEmpty(_contractor.GminaSlownik.UserValue) ? _contractor.GminaSlownik.Value : _contractor.GminaSlownik.UserValue;
                        jpk.Gmina = userValue;
                    }
                    jpk.Ulica = _contractor.Ulica;
                    jpk.NrDomu = _contractor.NumerDomu;
                    jpk.NrLokalu = _contractor.NumerMieszkania;
                    jpk.Miejscowosc = _contractor.Miejscowosc;
                    jpk.KodPocztowy = _contractor.KodPocztowy;
                    jpk.Poczta = _contractor.Poczta;

                }
                // ZestawienieNowe reports only true or false. A false result becomes a failure
                // with a message but no details.
                var saveStatus = ZestawienieJPKFAHelper.ZestawienieNowe(jpk, fakturas);

                if (!saveStatus)
                {
                    status.Success = false;
                    status.Message = Teksty.Bledy.JPKFA.SavingJPKFAInDBFailed;
                }
            }
            catch (Exception exc)
            {
                status.Success = false;
                status.Message = Teksty.Bledy.JPKFA.SavingJPKFAInDBFailed;
                status.Details = exc.ErrorInfo();
            }


            return status;
        }

        /// <summary>
        /// Returns true only when both dates are set, the end is not earlier than the start, and
        /// the end is not later than the current moment. Each failure shows its own message.
        /// </summary>
        bool CheckIfDatesIsSelected()
        {
            bool result = false;
            // The end date is compared against the full current time. For example, an end date of
            // today at midnight passes, while tomorrow fails.
            DateTime dummyDate = DateTime.Now;

            if (!FakturaFiltr.DateStart.HasValue)
            {
                WPFMessages.Information.Show(Teksty.Informacje.JPK.DateFromEmptyJPK, this);
                return result;
            }
            // DateStart is known to have a value here, so the range comparison only depends on
            // DateEnd.
            if (!FakturaFiltr.DateEnd.HasValue)
                WPFMessages.Information.Show(Teksty.Informacje.JPK.DateToEmptyJPK, this);
            else if (FakturaFiltr.DateEnd < FakturaFiltr.DateStart)
                WPFMessages.Information.Show(Teksty.Informacje.JPK.DateFromHigherThenEndJPK, this);
            else if (FakturaFiltr.DateEnd > dummyDate)
                WPFMessages.Information.Show(Teksty.Informacje.JPK.DateEndHigherThenCurrentJPK, this);
            else
                result = true;

            return result;
        }

        /// <summary>
        /// Uses the chosen contractor only if it has a NIP. It then sets the seller NIP, switches
        /// its checkbox on and keeps the contractor for the summary's address data.
        /// </summary>
        void buttonImportSubject_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Kontrahent kontrahent = WybierzKontrahenta();

                if (kontrahent != null && !string.IsNullOrEmpty(kontrahent.Nip))
                {
                    FakturaFiltr.NrIdentyfikacyjnyPodatnika = kontrahent.Nip;
                    checkBoxNIPSprzedawcy.IsChecked = true;
                    _contractor = kontrahent;
                }
            }
            catch (Exception exc)
            {
                WPFMessages.Error.Show(Teksty.Bledy.Inne.BladAplikacji, exc.ErrorInfo(), this);
            }            
        }

        /// <summary>
        /// Any text change in the buyer NIP box drops the remembered contractor.
        /// </summary>
        private void textBoxNIPNabywcy_TextChanged(object sender, TextChangedEventArgs e)
        {
            _contractor = null;
        }

        /// <summary>
        /// Return starts the same generation as the OK button, and Escape closes the window.
        /// </summary>
        async void buttonCancel_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                await BackgroundTask();
                e.Handled = true;
            }

            if (e.Key == Key.Escape)
            {
                Close();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Unlike the seller import, this handler only copies the NIP and does not store the
        /// contractor, so the summary's address data is unaffected.
        /// </summary>
        void buttonImportSubjectClient_Click(object sender, RoutedEventArgs e)
        {
            Kontrahent kontrahent = WybierzKontrahenta();
            if (kontrahent == null)
                return;

            if (string.IsNullOrEmpty(kontrahent.Nip))
                return;

            checkBoxNIPNabywcy.IsChecked = true;

            FakturaFiltr.NrIdentyfikacyjnyNabywcy = kontrahent.Nip;
        }

        /// <summary>
        /// Opens the contractor database in selection mode and returns the selected contractor. It
        /// returns null when the dialog is cancelled, nothing is selected, or an error is shown.
        /// </summary>
        Kontrahent WybierzKontrahenta()
        {
            Kontrahent wynik = null;

            try
            {
                // The owner is the window containing this control, so the selection dialog stays
                // modal over it.
                OknoBazaKontrahentow okno = new OknoBazaKontrahentow(TrybOknoBazaKontrahentow.WSKAZYWANIE_KONTRAHENTA_DO_IMPORTU_DO_DRUKU, RodzajDanychKontrahenta.DANE_KONTRAHENTA, _mainForm) { Owner = Window.GetWindow(this) };

                if (okno.ShowDialog() == true && okno.WybranyKontrahent != null)
                    wynik = okno.WybranyKontrahent;
            }
            catch (Exception exc)
            {
                WPFMessages.Error.Show(Teksty.Bledy.Inne.BladAplikacji, exc.ErrorInfo(), this);
            }

            return wynik;
        }
    }
}
