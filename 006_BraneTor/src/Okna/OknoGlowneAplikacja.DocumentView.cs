/*
 * Switches the window's document view between print forms, clears an open package, and reopens
 * files after format conversion. UaktualnijWidokDruku fetches the form for a package form's id
 * from DostawcaDrukow and stores its id in _idOtwartegoDruku. It then re-subscribes the window to
 * the form's events, rebuilds the page list, recalculates and shows the current page.
 * WyczyscDokument tears that state down: it drops the form id, the forms registry and the
 * temporary files, and returns the view to page 0. OtworzPrzekonwertowanyDokument calls
 * WyczyscDokument before saving the converted file and opening it again.
 */
using ApplicationUpdateChecker.Interfaces;
using DrukProject.Entities.Package;
using DrukProject.Kontrolki;
using DrukProject.Property;
using BraneTor.Entities;
using BraneTor.Enums;
using DostawcaDrukowProject.Entities;
using DostawcaDrukowProject.FormsManager.Reload;
using DostawcaDrukowProject.Interfaces;
using FileLockerProject;
using Nordazo.AktywacjaAplikacji;
using Nordazo.PackageConverter;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Teksty = BraneTor.Teksty;
using WPFMessages;
using BraneTorCloudStorage.Enums;

namespace BraneTor.Okna
{
    /// <summary>
    /// Logika interakcji dla klasy OknoGlowneAplikacja.xaml
    /// </summary>
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader, IPackageStoreDeclarationId,
        IAktualizacjaCheckWindow, IActivationProcessWatcher,
        IPackageFormsProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Odświeża aktywną zakładkę druku i podpina do niej obsługę zdarzeń
        /// </summary>
        /// <param name="packageForm">Otwierany formularz pakietu</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UaktualnijWidokDruku(PackageForm packageForm)
        {
            // A null form leaves the view unchanged; this return comes before the wait cursor is
            // set, so there is nothing to reset.
            if (packageForm == null)
            {
                return;
            }

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (AktualnyDruk != null)
                {
                    // The page view of the form shown so far is cleaned before the new form is
                    // looked up.
                    AktualnyDruk.CleanPageView(false);
                }

                OtwartyDruk otwartyDruk = DostawcaDrukow.DrukPobierz(packageForm.Id);

                // When DrukPobierz returns null, the stored id becomes Guid.Empty, and the null
                // check below reports the opening error.
                _idOtwartegoDruku = otwartyDruk?.IdentyfikatorDruku ?? Guid.Empty;

                if (AktualnyDruk == null)
                {
                    Error.Show(Teksty.Bledy.Inne.BladOtwieranieDruku, this);
                    return;
                }

                // Each handler is removed before it is added, so calling this method again for the
                // same form leaves one subscription per event. Removing a handler that was never
                // added does nothing for a C# event.
                AktualnyDruk.ChcePokazacKomunikatEvent -= Formularz_ChcePokazacKomunikat;
                AktualnyDruk.ChcePokazacKomunikatEvent += Formularz_ChcePokazacKomunikat;
                AktualnyDruk.ChceSchowacKomunikatEvent -= Formularz_ChceUkrycKomunikat;
                AktualnyDruk.ChceSchowacKomunikatEvent += Formularz_ChceUkrycKomunikat;
                AktualnyDruk.ChcePokazacKalendarzEvent -= Formularz_ChcePokazacKalendarz;
                AktualnyDruk.ChcePokazacKalendarzEvent += Formularz_ChcePokazacKalendarz;
                // The hide-calendar and focus handlers go through helper methods rather than
                // direct event syntax, but follow the same remove-then-add order.
                RemoveHideCalendarsHandler(AktualnyDruk, new EventHandler(Formularz_ChceUkrycKalendarz));
                AddHideCalendarsHandler(AktualnyDruk, new EventHandler(Formularz_ChceUkrycKalendarz));
                AktualnyDruk.ChcePokazacSlownikEvent -= Formularz_ChcePokazacSlownik;
                AktualnyDruk.ChcePokazacSlownikEvent += Formularz_ChcePokazacSlownik;
                AktualnyDruk.ChceSchowacSlownikEvent -= Formularz_ChceUkrycSlownik;
                AktualnyDruk.ChceSchowacSlownikEvent += Formularz_ChceUkrycSlownik;
                AktualnyDruk.ChcePokazacSumatorButtonEvent -= Formularz_ChcePokazacSumator;
                AktualnyDruk.ChcePokazacSumatorButtonEvent += Formularz_ChcePokazacSumator;
                AktualnyDruk.ChceSchowacSumatorButtonEvent -= Pakiet_ChceUkrycSumator;
                AktualnyDruk.ChceSchowacSumatorButtonEvent += Pakiet_ChceUkrycSumator;
                AktualnyDruk.ChcePokazacSumatorEvent -= Pakiet_ChcePokazacSumator;
                AktualnyDruk.ChcePokazacSumatorEvent += Pakiet_ChcePokazacSumator;
                AktualnyDruk.ChcePokazacListeWielokrotnegoWyboruEvent -= Pakiet_ChcePokazacSlownik;
                AktualnyDruk.ChcePokazacListeWielokrotnegoWyboruEvent += Pakiet_ChcePokazacSlownik;
                AktualnyDruk.ChceSchowacListeWielokrotnegoWyboruEvent -= Formularz_ChceUkrycListeWyboru;
                AktualnyDruk.ChceSchowacListeWielokrotnegoWyboruEvent += Formularz_ChceUkrycListeWyboru;
                AktualnyDruk.ZmianaStronyEvent -= obslugaKontrolekDostawcyDrukow_SetIsEnabled;
                AktualnyDruk.ZmianaStronyEvent += obslugaKontrolekDostawcyDrukow_SetIsEnabled;
                RemoveFocusScrollViewerHandler(AktualnyDruk, new EventHandler(OtwartyDruk_ChceFocusNaScrollViewer));
                AddFocusScrollViewerHandler(AktualnyDruk, new EventHandler(OtwartyDruk_ChceFocusNaScrollViewer));

                // The page combo is rebuilt for the page count of the form now shown.
                InicjalizujListeStron();

                // Recalculation runs only when the form's calculations are loaded. A failed status
                // is shown, but the page is still displayed afterwards.
                if (AktualnyDruk.CalculationsAreLoaded)
                {
                    StatusOperacji.Status status = RecalculateForm(AktualnyDruk);

                    if (!status.Success)
                    {
                        Error.Show(status.Message, status.Details, this);
                    }
                }

                // The form opens on its own current page, passing false for the refresh flag.
                PrzejdzDoStrony(GetCurrentPageNumber(AktualnyDruk), false);
                UstawWersjeOtwartegoFormularza();
            }
            catch (Exception e1)
            {
                // Any exception ends the switch with the generic opening error plus the exception
                // details; the finally block still runs.
                Error.Show(Teksty.Bledy.Inne.BladOtwieranieDruku, ExceptionExtensionProject.ExceptionExtension.ErrorInfo(e1), this);
            }
            finally
            {
                // The read-only and calculation-error banners are set on every exit from the try,
                // including the early return and exceptions. With no form, both are collapsed.
                MessageFormIsReadOnly.Visibility = AktualnyDruk != null && AktualnyDruk.DisplayAsReadOnly ? Visibility.Visible : Visibility.Collapsed;
                MessageCalculationsError.Visibility = AktualnyDruk != null && !AktualnyDruk.CalculationsAreLoaded ? Visibility.Visible : Visibility.Collapsed;

                // The registry receives the form id, or null when no form is shown.
                _formsUpToDateOrNonExistentViewModelsRegistry.ProcessForm(AktualnyDruk?.IdentyfikatorDruku);

                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Czyści kontrolki widocznych formularzy pakietu o tych ustawieniach pakietu, które powinny być czyszczone przy otwarciu/starcie nowego dokumentu
        /// </summary>
        /// <param name="nowyDokument">Informacja czy przed wyczyszczeniem należy zapytać o zapisanie zmian</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void WyczyscDokument(bool nowyDokument, bool odwolanieIZmianaWersji = false, bool aktualizacjaAplikacji = false)
        {
            _packageNeedsToBeSavedInfoProvider.StopMonitor();
            PrzewinDoPoczatku(scrollViewer);

            // Only a new document triggers the save question; otherwise confirmation is assumed
            // and cleanup goes ahead without asking.
            bool potwierdzenieZapisu = true;

            if (nowyDokument)
            {
                potwierdzenieZapisu = SaZmianyPytanieZapiszOrazKontynuacja(Teksty.Pytania.Inne.PytanieDrukCzyZapisacZmianyPrzedZamknieciemDruku, false);
            }

            // When the question returns false, nothing more is cleared, although monitoring is
            // already stopped and the view is already scrolled to the top.
            if (potwierdzenieZapisu == false)
            {
                return;
            }

            // The extracted package path is read before the package is cleaned up, so the folder
            // can still be deleted at the end. With no package it stays empty.
            string nazwaPlikuTymczasowego = string.Empty;
            if (AktualnyPakiet != null)
            {
                nazwaPlikuTymczasowego = AktualnyPakiet.PathToExtractedPackage;
            }

            DokumentDoWydrukuWyczysc();

            if (DostawcaDrukow != null)
            {
                CleanUp(DostawcaDrukow);
            }

            obslugaKontrolekDostawcyDrukow_SetIsSaveEnabled(false);

            ZamknijWybraneZakladki(zakladki.GetTabPagesByKind(RodzajZakladki.DRUK));

            // The cloud copy is cleaned and its file name dropped from _listaPlikow only when both
            // the version-change flag is set and cloud info exists.
            if (odwolanieIZmianaWersji && _packageCloudInfo != null)
            {
                CleanCloudPackage(_packageCloudInfo);
                _listaPlikow.Remove(_packageCloudInfo.FileName);
            }

            _idOtwartegoDruku = Guid.Empty;
            OznaczWyswietlanyFormularz(null);

            if (_formsUpToDateOrNonExistentViewModelsRegistry != null)
            {
                _formsUpToDateOrNonExistentViewModelsRegistry.Clean();
            }
            // The registry reference is cleared after cleaning; the null check above skips
            // cleaning when it is already gone.
            _formsUpToDateOrNonExistentViewModelsRegistry = null;

            SetPrintPreviewSettings(_drukowanieWspolne, null);

            // These are static helpers, so their cleared state is shared by all forms, not just
            // the current one.
            ToggleExtension.WyczyscWszystko();
            CheckBoxLikeRadioButtonExtensions.WyczyscWszystko();

            ((FileLocker)FileLocker.Instancja).UnlockLockedFiles();

            // The temporary folder is deleted after FileLocker has unlocked its locked files.
            UsunKatalogTymczasowy(nazwaPlikuTymczasowego);
            // Remembered temporary files are removed only during an application update.
            UsunPlikiTymczasowe(aktualizacjaAplikacji);

            packageFormsContainer.ClearForms(_konfiguracjaUzytkownika);
            borderMenuDocument.Visibility = Visibility.Collapsed;

            // Page 0 only loads when the form has that page; otherwise this just refreshes the
            // page number and the visible elements.
            PrzejdzDoStrony(0, false);
            InicjalizujListeStron();
            UstawTrybChmury(false);
            SetInteractiveElementsVisibility();
        }

        /// <summary>
        /// Usuwa zapamiętane pliki tymczasowe
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UsunPlikiTymczasowe(bool aktualizacjaAplikacji)
        {
            try
            {
                // Both the update flag and a non-empty list are needed; otherwise _listaPlikow is
                // kept as it is.
                if (aktualizacjaAplikacji && _listaPlikow != null && _listaPlikow.Any())
                {
                    foreach (string sciezka in _listaPlikow)
                    {
                        if (File.Exists(sciezka))
                        {
                            File.Delete(sciezka);
                        }
                    }

                    // After this the list is null, so later calls skip deletion. An exception
                    // while deleting is swallowed, which leaves the list and any files not yet
                    // deleted in place.
                    _listaPlikow = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Inicjalizuje zawartość ComboBox-a z listą wyboru zakresu drukowanych stron
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InicjalizujListeStron()
        {
            comboNumerStrony.Items.Clear();
            // The "WSZYSTKIE" text is set before the null check, so it shows even when no form is
            // open.
            comboNumerStrony.Text = "WSZYSTKIE";

            if (AktualnyDruk == null)
            {
                return;
            }

            Int32 liczbaStron = AktualnyDruk.Druk.LiczbaStron;

            // Items run from 1 to LiczbaStron; for example, 3 pages give "1 z 3", "2 z 3" and "3 z
            // 3". Zero pages give an empty list.
            for (Int32 i = 1; i <= liczbaStron; i++)
            {
                comboNumerStrony.Items.Add(new MyItemStringDecimal { Wartosc = i, Tekst = i.ToString() + " " + "z" + " " + AktualnyDruk.Druk.LiczbaStron.ToString() });
            }
        }

        /// <summary>
        /// Converts the file at sciezkaZrodlowa to a new file and clears the current document
        /// without asking. When the file was opened for writing, the converted file replaces the
        /// old name and is reopened. Otherwise the user picks where to save it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OtworzPrzekonwertowanyDokument(string sciezkaZrodlowa, string staraNazwaPliku, bool openFromCloud)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            string wynikowaSciezka = string.Empty;
            StatusOperacji.Status status = Converter.Convert(sciezkaZrodlowa, out wynikowaSciezka);

            // The document is cleared before the conversion status is checked, so a failed
            // conversion still leaves an empty view.
            WyczyscDokument(false, false, false);

            if (!status.Success)
            {
                Error.Show(Teksty.PackageForms.ErrorConvertingFileFormat(status.Message), status.Details, this);
                return;
            }

            if (_plikOtwartyDoZapisu)
            {
                // Cloud info is passed only when the package came from the cloud; otherwise null.
                status = MoveAndReplaceConvertedFile(wynikowaSciezka, staraNazwaPliku, openFromCloud ? _packageCloudInfo : null, ApplicationsUsingCloud.BraneTor);

                if (!status.Success)
                {
                    Error.Show(Teksty.PackageForms.ErrorConvertingFileFormat(status.Message), this);
                    return;
                }

                // The source file is unlocked and deleted only if it still exists, and any failure
                // here is ignored.
                try
                {
                    if (File.Exists(sciezkaZrodlowa))
                    {
                        FileLocker.Instancja.UnlockFileStream(sciezkaZrodlowa);
                        File.Delete(sciezkaZrodlowa);
                    }
                }
                catch { }

                // The reopen marks the file as just converted and keeps the cloud flag.
                OpenPackage(new PackageOpenParams { Sciezka = staraNazwaPliku, TryingToOpenRecentlyConvertedFile = true, OpeningFromCloud = openFromCloud });
                return;
            }

            // The read-only branch informs the user first, then offers a save dialog that suggests
            // the old name without its extension.
            ShowInformation(Teksty.PackageForms.InfoFileToConvertInReadonlyLocationSelectWhereToSave, this);

            using (System.Windows.Forms.SaveFileDialog dialogZapisu = ZaladujDaneDoOknaZapisuPliku(Path.GetFileNameWithoutExtension(staraNazwaPliku)))
            {
                if (dialogZapisu.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // When the dialog is cancelled or returns an empty name, nothing is opened and
                    // the converted file stays at wynikowaSciezka.
                    if (!string.IsNullOrEmpty(dialogZapisu.FileName))
                    {
                        status = MoveAndReplaceFile(wynikowaSciezka, dialogZapisu.FileName, false, string.Empty);

                        if (status.Success == true)
                        {
                            // The cloud flag is left at its default here.
                            PackageOpenParams packageOpenParams = new PackageOpenParams();
                            packageOpenParams.Sciezka = dialogZapisu.FileName;
                            packageOpenParams.TryingToOpenRecentlyConvertedFile = true;
                            OpenPackage(packageOpenParams);
                        }
                        else
                        {
                            Error.Show(Teksty.PackageForms.ErrorConvertingFileFormat(status.Message), this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ustawia informację o wersji otwartego formularza
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UstawWersjeOtwartegoFormularza()
        {
            if (AktualnyDruk != null && AktualnyDruk.Druk != null)
            {
                // The text is built from a fixed label plus GetFormVersion; it becomes empty when
                // there is no form or no Druk.
                OpenedFormVersionInfo = "(wersja formularza: " + GetFormVersion(AktualnyDruk.Druk);
            }
            else
            {
                OpenedFormVersionInfo = string.Empty;
            }
        }

        /// <summary>
        /// Shows page <paramref name="numerStrony"/> of the open form when it has one, and the page number
        /// in the page box.
        /// </summary>
        private void PrzejdzDoStrony(int numerStrony, bool odswiez)
        {
            // Only an existing page is loaded, but the page number and interactive elements are
            // refreshed in every case.
            if (AktualnyDruk != null && AktualnyDruk.Druk != null && AktualnyDruk.Druk.StronaJest(numerStrony))
                WczytajStrone(numerStrony, odswiez);
            ZaaktualizujNumerStrony();
            SetInteractiveElementsVisibility();
        }

        private static void PrzewinDoPoczatku(ScrollViewer przewijanie)
        {
            przewijanie.ScrollToHome();
        }

        /// <summary>
        /// Sending a copy to the remote server is offered only for a package opened from the cloud.
        /// </summary>
        private void UstawTrybChmury(bool otwartyZChmury)
        {
            MenuWyslijKopieNaSerwerZdalny.IsEnabled = otwartyZChmury;
        }

        /// <summary>
        /// Subscribed to the open form in UaktualnijWidokDruku through the focus helper; it moves
        /// keyboard focus to scrollViewer.
        /// </summary>
        private void OtwartyDruk_ChceFocusNaScrollViewer(object sender, EventArgs e)
        {
            UstawFokus(scrollViewer);
        }
    }
}
