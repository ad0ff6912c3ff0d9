#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ApplicationUpdateChecker.Interfaces;
using BazaKontrahentowProject.DatabaseUpdater;
using ClassExtensionProject;
using PelraVia.FinancialStatement.Tools.ConversionManager;
using PelraVia.Jpk.Tools.ConversionManager;
using DesignerCanvasProject;
using DostawcaDrukowProject.FormsManager;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using DostawcaDrukowProject.Saving;
using BraneTor.ApplicationLogin;
using BraneTor.Kontrolki.TabPages;
using BraneTor.Messages.FillInExamples.Controls;
using BraneTor.Messages.FormsUpToDateOrNonExistent;
using BraneTor.Messages.FormsUpToDateOrNonExistent.Views;
using BraneTor.PackageForms.Controls;
using BraneTor.PackageForms.Updating;
using BraneTor.Rejestr;
using BraneTorCloudStorage.Entities;
using BraneTorSumator.Views;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using Nordazo.AktywacjaAplikacji.Registry;
using WpfDropDownButtonNordazo;
#endregion

namespace BraneTor.Okna
{
    /// <inheritdoc cref="IPackageFormReloader"/>
    /// <inheritdoc cref="IPackageStoreDeclarationId"/>
    /// <inheritdoc cref="IAktualizacjaCheckWindow"/>
    /// <inheritdoc cref="IActivationProcessWatcher"/>
    /// <inheritdoc cref="IPackageFormsProvider"/>
    /// <inheritdoc cref="Window"/>
    /// <inheritdoc cref="INotifyPropertyChanged"/>
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        #region Fields

        #region Builder
        /// <summary>
        /// Builder fields are readonly and assigned once at construction; the window does not swap
        /// these helpers during its lifetime.
        /// </summary>
        private readonly Nordazo.AktywacjaAplikacji.AktywacjaAplikacji _aktywacjaAplikacji;

        private readonly ObslugaRejestruAktywacja _obslugaRejestruAktywacji;

        private readonly ObslugaRejestru _obslugaRejestru;

        private readonly FormsManager _formsManager;
        
        private readonly IPackageSaver _packageSaver;

        private readonly PackageNeedsToBeSavedInfoProvider _packageNeedsToBeSavedInfoProvider;

        private readonly String _app;

        private readonly AktywacjaAplikacjiInfo _aktywacjaAplikacjiInfo;

        private readonly KonfiguracjaUzytkownikaProjekt.KonfiguracjaUzytkownika _konfiguracjaUzytkownika;

        private readonly IDatabaseUpdater _databaseUpdater;

        private readonly IPackageFormsUpdateHelper _packageFormsUpdateHelper;

        private readonly BraneTor.DrukowanieWspolne.DrukowanieWspolne _drukowanieWspolne;

        private readonly FinancialStatementConversionManager _financialStatementConversionManager;

        private readonly JpkConversionManager _jpkConversionManager;

        private readonly DostawcaDrukowProject.Calculations.Helpers.ApplicationInfo _applicationInfo;

        #endregion

        #region Int, Bool, String, Double

        /// <summary>
        /// Fields below can change after construction and are not guarded for use from other
        /// threads; touch them on the UI thread.
        /// </summary>
        private FormsUpToDateOrNonExistentViewModelsRegistry _formsUpToDateOrNonExistentViewModelsRegistry;

        private PackageCloudInfo _packageCloudInfo;

        private List<string> _listaPlikow;

        /// <summary>
        /// Identifies the open form inside DostawcaDrukow; AktualnyDruk looks it up on each access
        /// instead of holding the form itself.
        /// </summary>
        private Guid _idOtwartegoDruku;

        private bool _akceptacjaWarunkowRegulaminu;

        private bool _fakturaMoznaImportowac;

        private bool _pkpirMoznaImportowac;

        /// <summary>
        /// Zmienna określa, czy można dokonać importu EWP
        /// </summary>
        private bool _ewpMoznaImportowac;

        /// <summary>
        /// Whether the open form can be sent as an e-declaration; set with the menus' state.
        /// </summary>
        private bool _mozliwaWysylkaEDeklaracji;

        /// <summary>
        /// Successful dictionary refreshes in the current hour and the time the first of them ran.
        /// </summary>
        private int _liczbaAktualizacjiSlownikow;

        private DateTime _poczatekAktualizacjiSlownikow;

        private WpfOknoInformacyjne.Okna.OknoInformacyjne _oknoInformacyjne;

        private double _skala;

        private string _otwieranyPlik;

        private AccountManager _accountManager;

        private bool _aplikacjaStartupActivated;

        /// <summary>
        /// Backing field for StatusUzytkownika_CzyBlokowacNaStronieGlownej despite its name; change
        /// it only through that property so the provider copy stays in step.
        /// </summary>
        private bool _listaKcTabelAktywna;

        private bool _czyFakturaBmkDruk;

        private DateTime _czasUruchomienia;

        private int _licznik;

        private string _databaseInfo;

        private string _openedFormVersionInfo;

        private bool _newFeaturesCanShow;

        private bool _czyOtwieraPlikPoProcessRestart;

        /// <summary>
        /// Whether the open package has changes that may be saved (the save button and menu follow it).
        /// </summary>
        private bool _zapisDozwolony;

        /// <summary>
        /// Whether the open package file could be locked for writing (false when it is read-only).
        /// </summary>
        private bool _plikOtwartyDoZapisu;

        /// <summary>
        /// The folder of the last opened or saved package; stored in the user configuration when the window closes.
        /// </summary>
        private string _ostatnioZapisywanyOtwieranyKatalog;

        /// <summary>
        /// The folder the file dialogs start in when no package was opened yet (the user's documents).
        /// </summary>
        private string _domyslnyKatalog;

        /// <summary>
        /// Set with Restartuj when the restart follows a licence change or a logout, so no restart notice is shown.
        /// </summary>
        private bool _restartBezKomunikatu;

        /// <summary>
        /// Offset of the first-page button in the document toolbar, measured once for centring the page buttons.
        /// </summary>
        private double _przesuniecieStronaPierwsza;

        /// <summary>
        /// The licence and read-only checks of the operations on the open package.
        /// </summary>
        private readonly Licencjonowanie.RozszerzonyTryb _rozszerzonyTryb;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the window and its helpers once: the application's name and version, the activation read
        /// from the registry, the user configuration, the forms manager, the package saver and the watcher of
        /// unsaved changes, the database updater, the forms update helper, the printing and the two
        /// conversion managers (which start Nordazo.ExternalTasksRunner.exe beside the program). The package
        /// to open and the checks that need the window shown run in App_Load.
        /// </summary>
        public OknoGlowneAplikacja()
        {
            InitializeComponent();

            _applicationInfo = PobierzInformacjeOAplikacji();
            _app = _applicationInfo.AppName;
            _aktywacjaAplikacji = new Nordazo.AktywacjaAplikacji.AktywacjaAplikacji(Properties.Settings.Default.IdAplikacja);
            _aktywacjaAplikacjiInfo = _aktywacjaAplikacji.OdczytajAktywacjaInfo(true);
            _obslugaRejestruAktywacji = new ObslugaRejestruAktywacja();
            _obslugaRejestru = new ObslugaRejestru();
            _konfiguracjaUzytkownika = KonfiguracjaUzytkownikaProjekt.KonfiguracjaUzytkownika.Instancja;
            _formsManager = new FormsManager(new Nordazo.InternetConnection.FileDownloader(), _applicationInfo);
            _packageSaver = new PackageSaver();
            _packageNeedsToBeSavedInfoProvider = new PackageNeedsToBeSavedInfoProvider();
            _packageNeedsToBeSavedInfoProvider.PacakgeNeedsToBeSaved += (sender, e) => obslugaKontrolekDostawcyDrukow_SetIsSaveEnabled(true);
            _databaseUpdater = new BraneTor.DatabaseUpdater.DatabaseUpdater(_konfiguracjaUzytkownika.KonfiguracjaBazyDanych, this, _aktywacjaAplikacjiInfo);
            _packageFormsUpdateHelper = new PackageFormsUpdateHelperWithUI(_formsManager, _aktywacjaAplikacjiInfo != null && _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna, this, this);
            _drukowanieWspolne = new BraneTor.DrukowanieWspolne.DrukowanieWspolne();
            string runner = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Nordazo.ExternalTasksRunner.exe");
            _financialStatementConversionManager = new FinancialStatementConversionManager(Properties.Settings.Default.IdAplikacja, _applicationInfo.AppVersion, _app, runner);
            _jpkConversionManager = new JpkConversionManager(Properties.Settings.Default.IdAplikacja, _applicationInfo.AppVersion, _app, runner);
            _rozszerzonyTryb = new Licencjonowanie.RozszerzonyTryb(_aktywacjaAplikacjiInfo);
            _ostatnioZapisywanyOtwieranyKatalog = _konfiguracjaUzytkownika.OstatnioZapisywanyOtwieranyKatalog;
            _domyslnyKatalog = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            AccountManager = AccountManager.Instance;
        }

        #region Handlers of the elements that no piece wires

        private void MenuZapiszJakoZdalnie_Click(object sender, RoutedEventArgs e)
        {
            SaveSendPackageToCloud(false);
        }

        private void MenuWyslijKopieNaSerwerZdalny_Click(object sender, RoutedEventArgs e)
        {
            SaveSendPackageToCloud(true);
        }

        private void WyslijDrukFormatNordazo_Click(object sender, RoutedEventArgs e)
        {
            WyslanieDrukuMail(DrukProject.Enums.FormatDruku.NORDAZO);
        }

        private void WyslijDrukFormatPdf_Click(object sender, RoutedEventArgs e)
        {
            WyslanieDrukuMail(DrukProject.Enums.FormatDruku.PDF);
        }

        /// <summary>
        /// A copy of the file database is packed into the chosen file; a server database is first
        /// copied from the server (after a connection test).
        /// </summary>
        private void kontrahentZapiszKopieBazy_Click(object sender, RoutedEventArgs e)
        {
            if (_konfiguracjaUzytkownika.KonfiguracjaBazyDanych.DatabaseType == KonfiguracjaUzytkownikaProjekt.Enums.DatabaseTypes.REMOTE_SERVER_DB)
                ObslugaOknaGlownego.EksportPlikBazyKontrahentow(this, _konfiguracjaUzytkownika.KonfiguracjaBazyDanych, false);
            else
                ObslugaOknaGlownego.Eksport(this);
        }

        private void EDeklaracjePodglad_Click(object sender, RoutedEventArgs e)
        {
            StartPrograma(BazaKontrahentowProject.Enums.TrybyAplikacji.PODGLAD);
        }

        private void EDeklaracjeWeryfikacja_Click(object sender, RoutedEventArgs e)
        {
            EImportEksport(BazaKontrahentowProject.Enums.TrybyAplikacji.WERYFIKACJA);
        }

        private void EDeklaracjeWysylka_Click(object sender, RoutedEventArgs e)
        {
            EImportEksport(BazaKontrahentowProject.Enums.TrybyAplikacji.WYSYLKA);
        }

        private void buttonDrukCzysc_Click(object sender, RoutedEventArgs e)
        {
            Popup1.IsOpen = true;
        }

        #endregion

        /// <summary>
        /// Called by App before the window is shown: true would mean that a scheduled task took over the
        /// start and the window stays hidden. The program defines no scheduled task (no switch, setting or
        /// task in its sources), so the window always takes over.
        /// </summary>
        internal bool UczynTaskSchedulerAktywnym()
        {
            return false;
        }

        /// <summary>
        /// True once the window has begun closing (its closing handler marks the open forms' provider).
        /// </summary>
        internal bool IsClosing()
        {
            return DostawcaDrukow != null && DostawcaDrukow.TrwaZamykanieOknaProgramu;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set only from inside this window; may be null until a form provider is created, which
        /// AktualnyDruk and the status setter both allow for.
        /// </summary>
        internal DostawcaDrukowDruki.Entities.DostawcaDrukowDruki DostawcaDrukow { get; private set; }

        /// <summary>
        /// The package currently loaded in the window; only this class replaces it.
        /// </summary>
        internal DrukProject.Entities.Package.Package AktualnyPakiet { get; private set; }

        public bool ShowMovies { get; set; }

        public WzoryDrukowWebService.DrukiWebService.ListaFilmowInfo[] ListaFilmowInstruktazowych { get; set; }

        /// <summary>
        /// Resolves the open form from the provider on every read, so it is null when no provider
        /// is set or when _idOtwartegoDruku no longer names a form the provider holds. Callers must
        /// handle null rather than cache the result.
        /// </summary>
        private DostawcaDrukowProject.Entities.OtwartyDruk AktualnyDruk
        {
            get
            {
                if (DostawcaDrukow == null)
                    return null;

                // The JestDruk check comes first so DrukPobierz is only called for an id the
                // provider reports as present; an empty Guid before any form is opened falls
                // through to null here.
                if (DostawcaDrukow.JestDruk(_idOtwartegoDruku))
                    return DostawcaDrukow.DrukPobierz(_idOtwartegoDruku);

                return null;
            }
        }

        public bool FaktureMoznaImportowac
        {
            get
            {
                return _fakturaMoznaImportowac;
            }
            private set
            {
                _fakturaMoznaImportowac = value;
                // The name is taken from a lambda rather than a literal, so renaming the property
                // keeps the notification key in step with bindings. The setter raises the event
                // even when the value is unchanged.
                OnPropertyChanged(MembersOf<OknoGlowneAplikacja>.GetName(x => x.FaktureMoznaImportowac));
            }
        }

        public bool PKPiRMoznaImportowac
        {
            get
            {
                return _pkpirMoznaImportowac;
            }
            private set
            {
                _pkpirMoznaImportowac = value;
                // Raised on every assignment, including repeats of the same value, so bound
                // toolbar and menu states re-evaluate each time.
                OnPropertyChanged(MembersOf<OknoGlowneAplikacja>.GetName(x => x.PKPiRMoznaImportowac));
            }
        }

        /// <summary>
        /// Property odpowiedzialna za zmienna określa, czy można dokonać importu EWP
        /// </summary>
        public bool EWPMoznaImportowac
        {
            get
            {
                return _ewpMoznaImportowac;
            }
            private set
            {
                _ewpMoznaImportowac = value;
                // Same pattern as the other import flags: always notifies, no equality check.
                OnPropertyChanged(MembersOf<OknoGlowneAplikacja>.GetName(x => x.EWPMoznaImportowac));
            }
        }

        public bool Restartuj { get; set; }

        public AccountManager AccountManager
        {
            get
            {
                return _accountManager;
            }
            set
            {
                _accountManager = value;
                // Notifies on every assignment, even when the same manager instance is assigned
                // again.
                OnPropertyChanged(nameof(AccountManager));
            }
        }

        public string DatabaseInfo
        {
            get
            {
                return _databaseInfo;
            }
            set
            {
                // Raises PropertyChanged only when the text actually differs, so repeated
                // refreshes with the same database description do not churn bindings.
                if (_databaseInfo != value)
                {
                    _databaseInfo = value;
                    OnPropertyChanged(MembersOf<OknoGlowneAplikacja>.GetName(x => x.DatabaseInfo));
                }
            }
        }

        public string OpenedFormVersionInfo
        {
            get
            {
                return _openedFormVersionInfo;
            }
            set
            {
                // Ordinal string comparison; setting null over null or the same text is silent.
                if (_openedFormVersionInfo != value)
                {
                    _openedFormVersionInfo = value;
                    OnPropertyChanged(nameof(this.OpenedFormVersionInfo));
                }
            }
        }

        public bool NewFeaturesCanShow
        {
            get { return _newFeaturesCanShow; }
            set
            {
                // Early return keeps listeners from being notified for a no-op assignment.
                if (_newFeaturesCanShow == value)
                    return;

                _newFeaturesCanShow = value;
                OnPropertyChanged(MembersOf<OknoGlowneAplikacja>.GetName(x => x.NewFeaturesCanShow));
            }

        }

        #endregion

        #region Events

        /// <summary>
        /// Raised for the bindable flags and info strings above so menus and toolbars bound to this
        /// window update their enabled state and text.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;

        #endregion
    }
}
