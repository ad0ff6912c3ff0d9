/*
 * Opens a package file into the main window. It finds the path, asking the user when none is
 * given, unpacks the archive into a new temporary folder, builds the package object and its form
 * provider, and fills the form list and the first form's tab. OpenPackage runs the whole sequence.
 * GetPackageFormsUpToDateInfo and ClearTempDir are its helpers, and
 * CurrentPackageOnPackageFormsCollectionHasChanged is attached to the loaded package so that later
 * changes to its form list close tabs and refill the container. The steps share window fields such
 * as AktualnyPakiet, DostawcaDrukow and _packageCloudInfo, and the wait cursor set at the start is
 * cleared in the finally block on every exit path.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows;
using System.Windows.Input;
using DostawcaDrukowProject.Entities;
using BraneTor.Entities;
using BraneTor.Kontrolki.TabPages;
using BraneTor.Messages.FormsUpToDateOrNonExistent;
using BraneTor.PackageForms.Controls;
using DrukProject.Entities.Package;
using ExceptionExtensionProject;
using WzoryDrukowPakowanie;
using WzoryDrukowUstawienia;
using WzoryDrukowUstawienia.Entities;
using WzoryDrukowWebService;

namespace BraneTor.Okna
{
    public partial class OknoGlowneAplikacja
    {
        #region actions

        /// <summary>
        /// Every early return inside the outer try still passes through finally, which resets the
        /// cursor and reloads the start page's last-opened list.
        /// </summary>
        internal void OpenPackage(PackageOpenParams openParams)
        {
            PrzewinDoPoczatku(scrollViewer);

            // A cloud open skips the unsaved-changes prompt and keeps _packageCloudInfo for the
            // package being opened; a local open asks first and drops any earlier cloud info.
            if (!openParams.OpeningFromCloud)
            {
                if (!SaZmianyPytanieZapiszOrazKontynuacja(Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedOtwarciemDruku, false))
                    return;

                _packageCloudInfo = null;
            }

            // path starts empty so that the catch blocks can call ClearTempDir even when the
            // failure comes before a temporary folder name exists.
            var path = string.Empty;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // A blank path opens a file picker; if the picker returns null or empty, the next
                // check ends the open.
                if (string.IsNullOrWhiteSpace(openParams.Sciezka))
                    openParams.Sciezka = WybierzPlikDoOtwarcia();

                if (string.IsNullOrEmpty(openParams.Sciezka))
                    return;

                // If the file is already open, that window is shown and no second copy is loaded.
                if (CheckIfFileIsOpenedAndShowWindow(openParams.Sciezka, false, openParams.OpeningFromCloud, _packageCloudInfo))
                    return;

                if (!SprawdzPlik(openParams.Sciezka, Path.GetFileName(openParams.Sciezka), false, false))
                    return;

                // _ostatnioZapisywanyOtwieranyKatalog is set only for a path that exists on disk.
                if (File.Exists(openParams.Sciezka))
                    _ostatnioZapisywanyOtwieranyKatalog = Path.GetDirectoryName(openParams.Sciezka);

                // The current document is cleared before unpacking, so a later failure leaves the
                // window without the previous package.
                WyczyscDokument(false);

                // A new GUID for each open gives every package its own temporary folder, so
                // unpacked files from two opens never mix.
                path = System.IO.Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());

                var statusDeserializacji = new Pakowanie(Ustawienia.SciezkaTymczasowa).Wypakuj(openParams.Sciezka, path);

                if (!statusDeserializacji.Success)
                {
                    WPFMessages.Error.Show(statusDeserializacji.Message, statusDeserializacji.Details, this);
                    return;
                }

                // The source file is locked only after unpacking has succeeded.
                ZablokujPlik(openParams.Sciezka, openParams.OpeningFromCloud);

                if (!SprawdzMinimalnaWersjeAplikacji(path))
                    return;

                // The monitor is stopped before AktualnyPakiet is replaced and restarted with the
                // new package and provider.
                _packageNeedsToBeSavedInfoProvider.StopMonitor();

                // The handler is removed from the previous package so that its form-list changes
                // no longer reach this window.
                if (AktualnyPakiet != null)
                    AktualnyPakiet.PackageFormsCollectionHasChanged -= CurrentPackageOnPackageFormsCollectionHasChanged;

                AktualnyPakiet = Package.ToObject(openParams.Sciezka, path);
                AktualnyPakiet.PackageFormsCollectionHasChanged += CurrentPackageOnPackageFormsCollectionHasChanged;
                if (!openParams.DontAddToLastOpenedList)
                    DodajDoOstatnioOtwartych();

                // The registry, the provider and the monitor are all built from the new
                // AktualnyPakiet, so they must come after Package.ToObject.
                _formsUpToDateOrNonExistentViewModelsRegistry = new FormsUpToDateOrNonExistentViewModelsRegistry(messageFormIsOutOfDateOrNonExistent, AktualnyPakiet, DrukiWebServiceConnectionProxy.Instance);
                DostawcaDrukow = new DostawcaDrukowDruki.Entities.DostawcaDrukowDruki(AktualnyPakiet, warstwaKontrolkiDruku, _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna, AktualnyPakiet.IsReadOnly, _applicationInfo);
                _packageNeedsToBeSavedInfoProvider.StartMonitor(AktualnyPakiet, DostawcaDrukow);

                var packageFormsUpToDateInfo = GetPackageFormsUpToDateInfo(AktualnyPakiet, DostawcaDrukow);
                var pierwszyFormularz = AktualnyPakiet.GetFirstMainForm();

                ZamknijZakladke(zakladki.GetStartTabPage(), false);

                // The attachment auto-sort setting is read from the first main form's print
                // definition and applied to the whole package.
                var druk = DostawcaDrukow.DrukPobierz(pierwszyFormularz.Id);
                AktualnyPakiet.AutosortowanieZalacznikow = druk.Druk.AutosortowanieZalacznikow;

                packageFormsContainer.FillForms(AktualnyPakiet, _konfiguracjaUzytkownika);
                borderMenuDocument.Visibility = Visibility.Visible;

                // Failures while recording the licence or recalculating set
                // PackageFailedToDeserialize and show an error here, instead of reaching the outer
                // catch blocks.
                try
                {
                    var aktywacjaAplikacjiInfoToAdd = _aktywacjaAplikacjiInfo;
                    var package = AktualnyPakiet;
                    if (package != null)
                    {
                        package.AddInformationAboutOpeningLicence(aktywacjaAplikacjiInfoToAdd?.Klucz);
                    }

                    // Recalculation runs only when there is a non-empty activation key; without
                    // one, this block does not change PackageFailedToDeserialize.
                    if (AktualnyPakiet != null && _aktywacjaAplikacjiInfo != null && !string.IsNullOrEmpty(_aktywacjaAplikacjiInfo.Klucz) && DostawcaDrukow != null)
                    {
                        var statusWczytania = DostawcaDrukow.PrzeliczWszystkieDruki();
                        DostawcaDrukow.PackageFailedToDeserialize = false;

                        if (!statusWczytania.Success)
                            WPFMessages.Error.Show(statusWczytania.Message, statusWczytania.Details, this);
                    }
                }
                catch (Exception ex)
                {
                    if (DostawcaDrukow != null)
                        DostawcaDrukow.PackageFailedToDeserialize = true;

                    WPFMessages.Error.Show(Teksty.Bledy.Inne.BladOtwieranieDruku, ex.ErrorInfo(), this);
                }

                // After a failed load, the temporary folder is removed, and ClearTempDir also
                // closes the window.
                if (DostawcaDrukow == null || DostawcaDrukow.PackageFailedToDeserialize)
                {
                    ClearTempDir(path);
                    return;
                }

                _drukowanieWspolne.UstawieniaPodgladuWydruku = new UstawieniaPodgladuWydruku(_konfiguracjaUzytkownika.UstawieniaDrukowanie, _aktywacjaAplikacjiInfo.AplikacjaJestKomercyjnaAktywna);
                DokumentDoWydrukuWyczysc();
                CommandManager.InvalidateRequerySuggested();
                PrzeladujZakladkeDruku(pierwszyFormularz, true);
                // The wait cursor is set again after the tab reload; finally clears it.
                Mouse.OverrideCursor = Cursors.Wait;

                // The out-of-date message control is collapsed when the forms are reported as not
                // up to date, or when ShowMessage is set.
                if (!packageFormsUpToDateInfo.IsUpToDate || packageFormsUpToDateInfo.ShowMessage)
                    messageFormIsOutOfDateOrNonExistent.Visibility = Visibility.Collapsed;

                UstawTrybChmury(openParams.OpeningFromCloud);
                PrzewinDoPoczatku(scrollViewer);

                // On a local open, any cloud info present at this point is cleaned and released.
                if (!openParams.OpeningFromCloud && _packageCloudInfo != null)
                {
                    _packageCloudInfo.CleanPackage();
                    _packageCloudInfo = null;
                }

                OdswiezTytulOkna();
            }
            catch (ArgumentException ex)
            {
                WPFMessages.Error.Show(ex.Message, this);

                ClearTempDir(path);
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show(Teksty.Bledy.Inne.BladOtwieranieDruku, ex.ErrorInfo(), this);

                ClearTempDir(path);
            }
            finally
            {
                Mouse.OverrideCursor = null;
                
                StartPageReloadLastOpened();
            }
        }

        /// <summary>
        /// IsUpToDate stays false on every early exit and becomes true only when _zapisDozwolony is
        /// false before the background update check and true after it; ShowMessage is never set
        /// here.
        /// </summary>
        private PackageFormsUpToDateInfo GetPackageFormsUpToDateInfo(Package package, DostawcaDrukowDruki.Entities.DostawcaDrukowDruki dostawcaDrukow)
        {
            var result = new PackageFormsUpToDateInfo();
            result.IsUpToDate = false;

            if (package == null)
                return result;

            if (!package.CanCheckPackageFormsUpdate())
                return result;

            if (_zapisDozwolony)
                return result;

            if (!_rozszerzonyTryb.RozszerzonyTryb_UpperText_TextBox_Color_Red(package, false))
                return result;

            // The last argument asks for updates to be applied automatically unless the user has
            // turned on TurnOffAutoApplyPackageFormsUpdate.
            _packageFormsUpdateHelper.CheckUpdateInBackground(package, dostawcaDrukow, !_konfiguracjaUzytkownika.Ogolne.TurnOffAutoApplyPackageFormsUpdate);

            if (!_zapisDozwolony)
                return result;

            result.IsUpToDate = true;

            return result;
        }

        /// <summary>
        /// Deletes the unpacked folder, cleans any cloud package, and then closes this window;
        /// OpenPackage calls it after a failed open.
        /// </summary>
        private void ClearTempDir(string path)
        {
            UsunKatalogTymczasowy(path);

            if (_packageCloudInfo != null)
                _packageCloudInfo.CleanPackage();

            Close();
        }

        /// <summary>
        /// Runs on every change to the loaded package's form list. It clears the prepared printout,
        /// closes the tabs of removed forms, and refills the form container.
        /// </summary>
        private void CurrentPackageOnPackageFormsCollectionHasChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            DokumentDoWydrukuWyczysc();

            if (e.OldItems != null)
            {
                foreach (var removedItem in e.OldItems)
                {
                    var packageForm = (PackageForm)removedItem;

                    if (e.Action != NotifyCollectionChangedAction.Move) //operacji przesuniecia bloku nie chcemy obslugiwac, bo ona nie posiada rzeczywistego odwolania do elementow listy
                        ZamknijZakladke(zakladki.GetTabPage(packageForm.Id), true);
                }
            }

            if (e.OldItems != null || e.NewItems != null)
            {
                packageFormsContainer.FillForms(AktualnyPakiet, _konfiguracjaUzytkownika);

                // For a move, the first new item is treated as the moved form, and its old and new
                // starting indexes are passed on; any other items in the event are not used.
                if (e.Action == NotifyCollectionChangedAction.Move)
                    ChangeCollectionIndex(e.NewItems[0] as PackageForm, e.OldStartingIndex, e.NewStartingIndex);
            }

            // Commands re-check whether they can run, because the set of forms has changed.
            CommandManager.InvalidateRequerySuggested();
        }

        #endregion

    }
}
