/*
 * Runs the main window's startup sequence when it loads. It sets the proxy and cloud mode, loads
 * the tutorial-video menu, handles activation, and picks one of three start states. Only the
 * normal state checks the database versions, logs the user in, opens a form passed at launch, runs
 * the periodic licence check and background cloud upload, and shows the version and news dialogs.
 * The shared Restartuj flag can stop the sequence early and also blocks the application update
 * check that runs at the end.
 */
using ApplicationUpdateChecker;
using ApplicationUpdateChecker.Interfaces;
using BazaKontrahentowProject.DatabaseUpdater;
using BazaKontrahentowProject.Entities.Helpers;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using BraneTor.ApplicationLogin;
using BraneTor.ApplicationLogin.Enums;
using BraneTor.ApplicationLogin.Windows;
using BraneTor.Entities;
using BraneTor.Enums;
using BraneTor.Helpers;
using BraneTor.Kontrolki.TabPages;
using BraneTor.Okna.Aktywacja;
using BraneTor.Properties;
using BraneTor.Rejestr;
using BraneTorCloudStorage;
using BraneTorCloudStorage.Windows;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.AktywacjaWebService;
using Nordazo.AktywacjaAplikacji.Enums;
using KonfiguracjaUzytkownikaProjekt;
using KonfiguracjaUzytkownikaProjekt.Enums;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using WPFMessages;
using WzoryDrukowWebService.DrukiWebService;

namespace BraneTor.Okna {
    /// <summary>
    /// Interaction logic for OknoGlowneAplikacja.xaml
    /// </summary>
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged {

        /// <summary>
        /// RESTART is chosen after a successful activation dialog and BRAK_AKTYWACJI for an
        /// inactive licence without restart; NORMALNY, the default, is the only state that runs the
        /// full startup body.
        /// </summary>
        private enum StanUruchomienia
        {
            RESTART,
            NORMALNY,
            BRAK_AKTYWACJI
        }

        private void App_Load(object sender, RoutedEventArgs e)
        {
            ServicePointManager.ServerCertificateValidationCallback = Delegate.Combine(ServicePointManager.ServerCertificateValidationCallback, new RemoteCertificateValidationCallback(SelfCertReval)) as RemoteCertificateValidationCallback;

            ConfigurableProxy.ProxyHelper.Instance.InitializeProxy(_konfiguracjaUzytkownika.KonfiguracjaProxy);

            UstawTrybChmury(false);

            // ShowMovies is true only if the service answered, asked for the videos to be shown
            // and returned a non-empty list.
            ShowMovies = PobierzListeFilmowInstruktazowych().Success;
            StanUruchomienia stanUruchomienia = StanUruchomienia.NORMALNY;

            SetInteractiveElementsVisibility();
            // The reminder check runs before the Restartuj test; if it set Restartuj, the method
            // returns before even the final update check.
            bool pominDialogi = CzyWyswietlicKontrolkePrzypomnieniaOAktywacji(true);
            if (Restartuj)
                return;

            if (_aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.NIEAKTYWNA)
            {
                stanUruchomienia = StanUruchomienia.BRAK_AKTYWACJI;
                // When activation data can't be written to the registry only an error is shown,
                // and the state stays BRAK_AKTYWACJI, so the normal body is skipped but the update
                // check at the end still runs.
                if (!_aktywacjaAplikacji.MogeZapisacInformacjeAktywacjaDoRejestru())
                {
                    WPFMessages.Error.Show(Nordazo.AktywacjaAplikacji.Texts.Errors.AktywacjaRejestrBrakUprawnienAdministratora, this);
                }
                else if (!pominDialogi)
                {
                    var oknoAktywacji = new OknoAktywacjaAplikacji(TrybOknoAktywacja.REJESTRACJA_I_AKTYWACJA, ActivationWindowOpeningMode.ACTIVATE_LICENSE, _aktywacjaAplikacjiInfo, this, null, null) { Owner = this };
                    if (oknoAktywacji.ShowDialog() == true)
                    {
                        stanUruchomienia = StanUruchomienia.RESTART;
                        Restartuj = true;
                    }
                }
            }

            if (stanUruchomienia == StanUruchomienia.NORMALNY)
            {
                // The default type must be forced before CheckDatabaseType so the database label
                // matches the FILE_DB type set for non-network licences.
                UstawDomyslnyTypBazyDanych();
                CheckDatabaseType();

                bool response;
                StatusOperacji.Status sprawdzeniePoprawnosciBazy = ((IDatabaseUpdateChecker)_databaseUpdater).DatabaseVersionsUpdateCheck(out response);

                // A failed check shows the error window; a successful check whose response is
                // false closes the window.
                if (!sprawdzeniePoprawnosciBazy.Success) {
                    _databaseUpdater.ShowWindowWithCheckingVersionError(sprawdzeniePoprawnosciBazy.Message,sprawdzeniePoprawnosciBazy.Details);
                }else if (!response) {
                    Close();
                }else {
                    // This runs the same version check again through
                    // BazaKontrahentowAktualizujSlowniki, which reports its own errors; its return
                    // value and the replaced status are not used here.
                    BazaKontrahentowAktualizujSlowniki(out sprawdzeniePoprawnosciBazy, false);
                    BazaKontrahentowKonwertuj(false, true);

                    // LoggedCheck also returns true when no users exist, so startup goes on
                    // without a login dialog.
                    if (!LoggedCheck())
                    {
                        Close();
                    }
                    else if (App.Current == null)
                    {
                        Close();
                    }
                    else
                    {
                        string plikDoOtwarcia = string.Empty;
                        if (App.Current.Properties[UstawieniaProgram.OtwieranyDrukPropertyName] != null)
                            plikDoOtwarcia = App.Current.Properties[UstawieniaProgram.OtwieranyDrukPropertyName].ToString();

                        // The form path comes from application properties and is opened only when
                        // it is non-blank and the file exists.
                        if (!String.IsNullOrWhiteSpace(plikDoOtwarcia) && File.Exists(plikDoOtwarcia))
                        {
                            PackageOpenParams parametryOtwierania = new PackageOpenParams();
                            parametryOtwierania.Sciezka = plikDoOtwarcia;
                            OpenPackage(parametryOtwierania);
                        }

                        PokazInformacjeOKoncuAktywacji();

                        try
                        {
                            // The encrypted registry counter counts launches; for example, with a
                            // period of 5 and a counter of 10, 10 % 5 == 0 and the licence is
                            // verified online; a failed previous verification also forces the
                            // check.
                            int licznik = _obslugaRejestru.ZaszyfrowanaLiczba2;

                            if (_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjna
                                && _aktywacjaAplikacjiInfo.StanAktywacji == StanAktywacji.AKTYWNA
                                && UstawieniaProgram.CykliczneSprawdzanieLicencji > 0)
                            {
                                if ((Math.Abs(licznik) > 0 && (Math.Abs(licznik) % UstawieniaProgram.CykliczneSprawdzanieLicencji) == 0)
                                    || !_obslugaRejestruAktywacji.AktywacjaStatusWeryfikacji)
                                {
                                    _aktywacjaAplikacji.SprawdzPrawidlowoscAktywacjiOnLine(this);
                                }
                            }

                            if (_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna)
                            {
                                // The upload runs on its own thread so the window is not blocked,
                                // and the warning has to go through Dispatcher.Invoke because it
                                // creates UI on the dispatcher thread.
                                Thread cloudTask = new Thread(() =>
                                {
                                    var message = CloudStorageTasks.UploadToCloudTask();
                                    if (message != null && message.Length != 0)
                                    {
                                        Dispatcher.Invoke(() => { WarningDialog.ShowCloudLimitReachedWarning(message); });
                                    }
                                });
                                // As a background thread, the upload does not keep the process
                                // alive after the window closes.
                                cloudTask.IsBackground = true;
                                cloudTask.Start();
                            }

                            // The counter wraps to 0 at Int32.MaxValue instead of overflowing,
                            // then is saved back for the next launch.
                            if (licznik < Int32.MaxValue)
                                licznik++;
                            else
                                licznik = 0;
                            _obslugaRejestru.ZaszyfrowanaLiczba2 = licznik;
                        }
                        catch
                        {
                        }

                        // After opening a passed form, the tab of the form returned by AktualnyDruk
                        // is selected if another tab is current.
                        if (AktualnyDruk != null)
                        {
                            var wybranaZakladka = zakladki.SelectedItem as BraneTorCloseableTabItem;
                            if (wybranaZakladka != null && wybranaZakladka.IdentyfikatorDruku != AktualnyDruk.IdentyfikatorDruku)
                            {
                                zakladki.SelectedItem = zakladki.GetTabPage(AktualnyDruk.IdentyfikatorDruku);
                            }
                        }

                        // When the reminder check asked to skip dialogs, the version info,
                        // dictionary update, update and news checks are all skipped.
                        if (!pominDialogi)
                        {
                            // Dictionary updates are checked here only when the version
                            // information dialog was not shown.
                            if (!PokazInformacjeOWersji())
                                SprawdzAktualizacjeSlownikow(true);

                            SprawdzAktualizacje();

                            if (CzyNowaWersja())
                                SprawdzDateNowosci(true);

                            SprawdzPokazNowosci();
                        }
                    }
                }
            }
            else if (stanUruchomienia == StanUruchomienia.RESTART)
            {
                Close();
            }

            SprawdzAktualizacjeAplikacji();
        }

        /// <summary>
        /// Runs only when no restart is pending, updates are not disabled and the registry flag is
        /// set; any exception is swallowed so a failed check never interrupts startup.
        /// </summary>
        private void SprawdzAktualizacjeAplikacji()
        {
            try
            {
                if (!Restartuj && !AktualizacjaNiedostepna() && _obslugaRejestru.FlagaDomyslnieWlaczona)
                {
                    var aktualizacja = new AktualizacjaAplikacji(this, UstawieniaProgram.GetApplicationAddress(), UstawieniaProgram.GetVersionInfoAddress());
                    aktualizacja.SprawdzDostepnaWersje();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null activation info leaves the type unchanged; only an active commercial network
        /// licence keeps a configured server database, and every other licence is forced to
        /// FILE_DB.
        /// </summary>
        private void UstawDomyslnyTypBazyDanych()
        {
            if (_aktywacjaAplikacjiInfo == null)
                return;

            if (!_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaSieciowaAktywna)
            {
                _konfiguracjaUzytkownika.KonfiguracjaBazyDanych.DatabaseType = DatabaseTypes.FILE_DB;
            }
        }

        /// <summary>
        /// Returns false when the users list can't be read (after showing the error), true when no
        /// users exist, and otherwise the login dialog's ActionSuccess, setting the current user on
        /// success.
        /// </summary>
        private bool LoggedCheck() {
            bool zalogowano = false;

            StatusOperacji.Status status = UsersHelper.UsersListNotEmpty(out var usersExist);
            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
                return zalogowano;
            }
            if(usersExist== false)
            {
                return true;
            }

            var window = new WindowLogin(WindowMode.LOGIN) {
                Owner = this
            };
            window.ShowDialog();
            zalogowano = window.ActionSuccess;
            if (zalogowano) {
                AccountManager.CurrentUserSet(window.LoggedUser);
            }

            return zalogowano;
        }

        /// <summary>
        /// For REMOTE_SERVER_DB with server "srv" and database "crm", DatabaseInfo becomes
        /// BazaSerwerowa followed by "srv\crm".
        /// </summary>
        private void CheckDatabaseType() {
            var dbconf = _konfiguracjaUzytkownika.KonfiguracjaBazyDanych;
            switch (dbconf.DatabaseType) {
                // A database with no type set shares the file database's text; an unknown type
                // leaves DatabaseInfo unchanged.
                case DatabaseTypes.NONE:
                case DatabaseTypes.FILE_DB:
                    DatabaseInfo = Teksty.BazaDanych.BazaPlikowa;
                    break;
                case DatabaseTypes.REMOTE_SERVER_DB:
                    DatabaseInfo = Teksty.BazaDanych.BazaSerwerowa + dbconf.ServerAdress + @"\" + dbconf.DatabaseName;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The status stays successful only if the response exists, has Status set, asks to show
        /// the videos and holds a non-empty list; any exception, including a connection failure,
        /// turns it into a failure.
        /// </summary>
        public StatusOperacji.Status PobierzListeFilmowInstruktazowych()
        {
            StatusOperacji.Status status = new StatusOperacji.Status(true);
            try
            {
                using (var druki = WzoryDrukowWebService.DrukiWebServiceConnectionProxy.Instance.GetClient())
                {

                    ListaFilmowResponse informacjaOFilmach = druki.PobierzFilmyInstruktazowe();
                    if (informacjaOFilmach != null && informacjaOFilmach.Status)
                    {
                        if (informacjaOFilmach.CzyPokazac && informacjaOFilmach.ListaFilmow != null && informacjaOFilmach.ListaFilmow.Any())
                        {
                            // Menu entries are added only when the button's menu content is an
                            // ItemsControl, but the list is stored either way.
                            var menu = buttonPokazFilmy.MenuContent as ItemsControl;
                            if (menu != null)
                            {
                                (new PokazFilmyPresenter(menu, informacjaOFilmach.ListaFilmow)).DodajPozycjeWMenu();
                            }
                            this.ListaFilmowInstruktazowych = informacjaOFilmach.ListaFilmow;
                        }
                        else
                        {
                            status.Success = false;
                        }
                    }
                    else
                    {
                        status.Success = false;
                    }
                }
            }
            catch
            {
                status.Success = false;
            }
            return status;
        }

        /// <summary>
        /// Returns the response flag from the database version check and reports a failed check in
        /// an error dialog; the status passed out is the checker's, not the initial one.
        /// </summary>
        public bool BazaKontrahentowAktualizujSlowniki(out StatusOperacji.Status status, bool forceUpdate = false)
        {
            status = new StatusOperacji.Status(true);
            status = ((IDatabaseUpdateChecker)_databaseUpdater).DatabaseVersionsUpdateCheck(out bool response);
            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
            }
            return response;
        }
    }
}
