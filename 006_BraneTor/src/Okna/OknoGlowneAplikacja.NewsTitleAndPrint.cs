/*
 * Fetches the changelog for the running assembly version from the print-template web service,
 * decides from it whether the new-features window may be shown, shows it, and can store the
 * version in the registry; CzyNowaWersja compares the running version with that stored one. The
 * window title is built from the cloud state, package file name, product name, activation status,
 * company and version. Printing program information asks to save first and may validate the
 * package, then passes license flags to the shared printing helper. The File menu save path saves
 * locally or via "save as", then updates recent files, counters and cloud storage.
 * NewFeaturesCanShow, AktualnyPakiet, _packageCloudInfo and _aktywacjaAplikacjiInfo are the state
 * these methods share.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Threading;
using ApplicationUpdateChecker.Interfaces;
using BraneTor.ContextValidation.Config;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using Nordazo.AktywacjaAplikacji;
using Nordazo.AktywacjaAplikacji.Enums;
using Nordazo.AktywacjaAplikacji.Texts;
using Window = System.Windows.Window;
using KonwerteryProject;
using StatusOperacji;
using WzoryDrukowWebService;
using WzoryDrukowWebService.DrukiWebService;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId, IAktualizacjaCheckWindow, IActivationProcessWatcher, IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns a failed Status carrying the exception message when the call throws.
        /// changelogHtml stays null on failure and also when assembly info is null, which still
        /// counts as success, so callers must check the changelog for null themselves.
        /// </summary>
        private Status PobierzChangelog(out ChangelogHtml changelogHtml)
        {
            changelogHtml = null;
            var s = new Status(true);

            try
            {
                var appInfo = new AssemblyInfoProject.AssemblyInfoClass().Info(Assembly.GetExecutingAssembly());

                if (appInfo != null)
                {
                    var assemblyVersion = appInfo.AssemblyVersion; 
                    // The proxy client is disposed right after the single GetChangelog call.
                    using (var usingObj = WzoryDrukowWebService.DrukiWebServiceConnectionProxy.Instance.GetClient())
                        changelogHtml = usingObj.GetChangelog(assemblyVersion);
                }
            }
            catch (Exception ex)
            {
                s.Message = ex.Message;
                s.Success = false;
            }

            return s;
        }

        // pobiera nowości, pokazuje je i opcjonalnie zapamiętuje wersję, dla której zostały sprawdzone
        private void SprawdzDateNowosci(bool zapamietajWersje)
        {
            try
            {
                var appVer = new AssemblyInfoProject.AssemblyInfoClass().Info(Assembly.GetExecutingAssembly());

                if (appVer is null)
                {
                    NewFeaturesCanShow = false;
                    return;
                }

                var s = PobierzChangelog(out var changelog); // próby pobrania nowości
                // This sets the flag from the call result only; the next check can still turn it
                // off.
                if (!s.Success || changelog is null || !changelog.Status)
                    NewFeaturesCanShow = false; // wystąpił błąd lub brak wyników
                else
                    NewFeaturesCanShow = changelog.Status; // nowość istnieje - można kontynuować

                // Taken together, the flag ends true only when the call succeeded, the changelog
                // exists, its Status is true and its html is non-empty. In every other case the
                // method returns here and no version is stored.
                if (changelog is null || !changelog.Status || string.IsNullOrEmpty(changelog.html))
                {
                    NewFeaturesCanShow = false; // brak danych - nie kontynuujemy sprawdzania nowości
                    return;  
                }

                if (NewFeaturesCanShow)
                {
                    // ShowDialog blocks, so the version is stored only after the user closes the
                    // window.
                    var n = new OknoNowosci(changelog.windowWidth, changelog.windowHeight, changelog.html, changelog.windowScrollable) { Owner = this};

                    n.ShowDialog();
                }

                if (!zapamietajWersje)
                    return;

                Version.TryParse(appVer.AssemblyVersion, out var assemblyVersion);

                if (assemblyVersion != null)
                    ZapiszWersjeWRejestrze(_obslugaRejestru, assemblyVersion);
            }
            catch (Exception e)
            {
                // In remembering mode errors are silent; only an explicit, non-remembering check
                // reports them to the user.
                if (!zapamietajWersje)
                    WPFMessages.Error.Show(Properties.Resources.SprawdzDateBlad, e.Message, this);
            }
        }

        // metoda aktualizująca dane o tym czy pokazujemy nowość dla aplikacji
        private void SprawdzPokazNowosci()
        {
            try
            {
                // Unlike SprawdzDateNowosci, this uses windowShow instead of Status. It leaves
                // NewFeaturesCanShow unchanged when the call fails or the html is empty.
                var s = PobierzChangelog(out var changelog);
                if ((s.Success) && !(changelog is null))
                    if (!string.IsNullOrEmpty(changelog.html))
                        NewFeaturesCanShow = changelog.windowShow;
            }
            catch
            {
                // ignored
            }
        }

        private bool CzyNowaWersja()
        {
            var nowaWersja = false;
            try
            {
                var wersja = new AssemblyInfoProject.AssemblyInfoClass().Info(Assembly.GetExecutingAssembly());

                if (wersja is null)
                    return false;

                // If parsing fails, the version is null, CompareTo throws, and the catch returns
                // false.
                Version.TryParse(wersja.AssemblyVersion, out var wersjaAplikacjiVersion);

                var wersjaRejestr = _obslugaRejestru.ZapisanaWersja;

                if (wersjaRejestr is null)
                    return false;

                if (wersjaAplikacjiVersion.CompareTo(wersjaRejestr) != 0)
                    nowaWersja = true;
            }
            catch
            {
                return false;
            }
            return nowaWersja;
        }

        private void UstawRozmiarOkna()
        {
            // A maximized window ignores the stored width and height.
            if (_konfiguracjaUzytkownika.KonfiguracjaOkna.WindowIsMaximized)
                WindowState = WindowState.Maximized;
            else
            {
                WindowState = WindowState.Normal;
                Width = _konfiguracjaUzytkownika.KonfiguracjaOkna.WindowWidth;
                Height = _konfiguracjaUzytkownika.KonfiguracjaOkna.WindowHeight;
            }
        }

        /// <summary>
        /// Title order is cloud state, file name, product name, license note, company, then version
        /// label and version. For example, package a.pkg without cloud info gives "a.pkg Product
        /// Company" followed by the version label and number.
        /// </summary>
        private void OdswiezTytulOkna(bool zeStanemPaczki = false)
        {
            var tytul = string.Empty;

            if (AktualnyPakiet != null)
            {
                if (zeStanemPaczki && _packageCloudInfo != null)
                {
                    // The converter turns the cloud state enum into its description; an empty
                    // description adds nothing.
                    var wersjaAbout = (string)new EnumToDescriptionConverter().Convert(_packageCloudInfo.State, typeof(string), null, CultureInfo.CurrentCulture);

                    if (!string.IsNullOrEmpty(wersjaAbout))
                        tytul = string.Concat(tytul, wersjaAbout, " ");
                }

                tytul = string.Concat(tytul, Path.GetFileName(AktualnyPakiet.PathToPackageFile), " ");
            }

            var oInfo = new AssemblyInfoProject.AssemblyInfoClass().Info(Assembly.GetExecutingAssembly());

            tytul = string.Concat(tytul, PobierzNazweProduktu(oInfo));

            // wersja aktywacji
            if (_aktywacjaAplikacjiInfo != null && _aktywacjaAplikacjiInfo.AplikacjaJestNiekomercyjnaAktywna)
            {
                // A valid license takes precedence over a damaged one; with neither, no note is
                // added.
                if (_aktywacjaAplikacjiInfo.LicencjaJestPrawidlowa)
                    tytul = string.Concat(tytul, " ", Informations.TytulAplikacjaNieKomercyjna);
                else if (_aktywacjaAplikacjiInfo.LicencjaJestUszkodzona)
                    tytul = string.Concat(tytul, " ", Properties.Resources.BlednaLicencja);
            }

            tytul = string.Concat(tytul, " ", PobierzNazweFirmy(oInfo));

            if (!string.IsNullOrEmpty(oInfo.AssemblyVersion))
                tytul = string.Concat(tytul, Properties.Resources.WersjaAplikacjiAbout, oInfo.AssemblyVersion);

            Title = tytul;
        }

        private void DrukujInformacje_Click(object sender, RoutedEventArgs e)
        {
            DrukujInformacjeOProgramie();
        }

        private void DrukujInformacjeOProgramie()
        {
            var kontynuuj = SaZmianyPytanieZapiszOrazKontynuacja(Properties.Resources.PlikNiezapisanyCloud, true);
            // Printing stops when the save prompt returns false.
            if (!kontynuuj) return;

            // Validation runs only for an active commercial license whose general settings require
            // print verification. A false validation result cancels printing.
            if (_aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna && CzyWeryfikowacDruk(PobierzUstawieniaOgolne(_konfiguracjaUzytkownika)))
                if (!DisplayValidationResults(ValidationConfigCreator.GetForPrinting()))
                    return;

            var licencjaNieKomercyjna = _aktywacjaAplikacjiInfo.AplikacjaJestNiekomercyjnaAktywna;

            var o = new AssemblyInfoProject.AssemblyInfoClass().Info(Assembly.GetExecutingAssembly());

            // The footer flag comes from the print settings; both license flags and the product
            // name go to the shared helper.
            _drukowanieWspolne.PackagePrint(
                AktualnyPakiet,
                AktualnyDruk,
                DostawcaDrukow,
                UstawieniaProgram.DrukujInformacjaNordazo,
                CzyWylaczoneDrukowanieStopki(PobierzUstawieniaDrukowania(_konfiguracjaUzytkownika)),
                licencjaNieKomercyjna,
                _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna,
                (string)PobierzNazweProduktu(o));
        }

        #region DRUKOWANIE

        /// <summary>
        /// Zwalnia zasoby dokumentu
        /// </summary>
        /// <param name="document"></param>
        private void CleanupFixedDocument(FixedDocument document)
        {
            // An empty callback invoked at SystemIdle priority makes the current thread's
            // dispatcher finish all higher-priority queued work first. This happens before the
            // null check, so it runs even for a null document.
            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(delegate { return null; }), null);
            if (document is null) return;
            // Clearing each FixedPage's children releases the visuals held by the pages.
            foreach (var item in document.Pages.Select(p => p.Child))
            {
                item.Children.Clear();
            }
        }

        #endregion

        #region DOCUMENT POKAZ

        private void DrukujMenuPlikDrukujPlik(object sender, RoutedEventArgs e)
        {
            PokazOkienkoDotyczaceStanu(false, false, _packageCloudInfo != null);
        }

        /// <summary>
        /// Saves the current package and returns whether the save, and any cloud preparation,
        /// succeeded. With no package it returns false.
        /// </summary>
        private bool PokazOkienkoDotyczaceStanu(bool wymuszonyStart, bool bezUruchomienia, bool packageCloudExist)
        {
            var wynik = false;

            if (AktualnyPakiet is null)
                return wynik;

            // The previous saved flag is restored at the end if anything fails.
            var zapisany = AktualnyPakiet.WasSaved;

            // The "save as" path is used when the package is unsaved or the start is forced, the
            // file is open for saving, and bezUruchomienia is false. Cloud packages always use it.
            // A saved local package with no forced start goes to ZapiszDokumentDoPliku.
            var pokaz = (!CzyPaczkaZapisana(AktualnyPakiet) || wymuszonyStart) && _plikOtwartyDoZapisu && !bezUruchomienia;

            wynik = (pokaz || packageCloudExist) ? ZapiszDokumentJako(wymuszonyStart) : ZapiszDokumentDoPliku(wymuszonyStart);

            // Follow-up steps run only after a successful save without a forced start. Only local
            // files enter the recent list.
            if (wynik && !wymuszonyStart)
            {
                if (!packageCloudExist)
                    BraneTor.OstatnioOtwarte.OstatnioOtwarteDruki.Dodaj(AktualnyPakiet.PathToPackageFile, AktualnyPakiet, null);

                StartPageReloadLastOpened();

                if (CzyZarejestrowacOstatnioZapisanyOtwartyKatalog(AktualnyPakiet.PathToPackageFile))
                    _ostatnioZapisywanyOtwieranyKatalog = Path.GetDirectoryName(AktualnyPakiet.PathToPackageFile);

                if (GetMaxDziennaLiczbaZapisowWlaczana())
                    ZapisIloscDopuszczalnejLiczbyZapisowDanegoDniaDoRejestru();

                // For cloud packages the cloud preparation result becomes the return value; local
                // saves drop any stale cloud info.
                if (packageCloudExist)
                    wynik = PrepareCloudStorage();
                else
                    _packageCloudInfo = null;
            }

            if (!wynik)
                SetPackageWasSaved(AktualnyPakiet, zapisany);

            return wynik;
        }

        #endregion
    }
}
