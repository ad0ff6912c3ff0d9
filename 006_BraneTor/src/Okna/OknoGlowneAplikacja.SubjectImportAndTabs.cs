/*
 * Lets the main window import contractor data from the contractor base into opened forms, generate
 * an interactive declaration from the current package, and close or reopen its central tabs. The
 * import opens a modal dialog, keeps only the entities flagged with DoImportChanged and imports
 * each one while the provider's calculations are suspended; messages go into one text block that
 * is shown only when an error was logged. Closing a tab goes through ZamknijZakladke, which uses
 * CheckIfPackageShouldBeClosed to choose between removing single tabs via ZamknijWybraneZakladki
 * and clearing the whole document via WyczyscDokument. The start page tab is rebuilt on demand at
 * index 0 and can refresh its list of recently opened forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ApplicationUpdateChecker.Interfaces;
using BraneTor.Enums;
using DostawcaDrukowProject.FormsManager.Reload;
using BraneTor.Import;
using BraneTor.Kontrolki.TabPages;
using BraneTor.Messages.FormsUpToDateOrNonExistent;
using BraneTor.Subjects.ImportDataIntoForm.Controls;
using BraneTor.Subjects.ImportDataIntoForm.Texts;
using BraneTor.Subjects.ImportDataIntoForm.Windows;
using StatusOperacji;
using WPFMessages;
using WPFMessages.Enums;
using WPFMessages.Entities;
using WPFMessages.Windows;
using WzoryDrukowMechanizmy.Loggers;

namespace BraneTor.Okna
{
    /// <summary>
    /// Okno głównego widoku aplikacji
    /// </summary>
    /// <seealso cref="System.Windows.Window" />
    /// <seealso cref="DostawcaDrukowProject.Interfaces.IPackageStoreDeclarationId" />
    /// <seealso cref="ApplicationUpdateChecker.Interfaces.IAktualizacjaCheckWindow" />
    /// <seealso cref="Nordazo.AktywacjaAplikacji.IActivationProcessWatcher" />
    /// <seealso cref="DostawcaDrukowProject.Interfaces.IPackageFormsProvider" />
    public partial class OknoGlowneAplikacja : Window, IPackageFormReloader,
        DostawcaDrukowProject.Interfaces.IPackageStoreDeclarationId, IAktualizacjaCheckWindow,
        Nordazo.AktywacjaAplikacji.IActivationProcessWatcher, DostawcaDrukowProject.Interfaces.IPackageFormsProvider,
        System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Importuje dane kontrahentów z bazy kontrahentów do formularzy
        /// </summary>
        internal void ImportDanychSubjektu()
        {
            // Without a current form there is nothing to import into, so the dialog is never
            // shown.
            if (AktualnyDruk == null)
            {
                return;
            }

            var viewModel = new ImportWindowViewModel(AktualnyPakiet, DostawcaDrukow);
            var okno = new OknoKontrahentImportDoDruku(viewModel, this) {Owner = this};

            // ShowDialog returns a nullable bool, so a cancelled dialog or one closed without a
            // result (false or null) ends the import.
            if (okno.ShowDialog() != true)
            {
                return;
            }

            if (viewModel.ImportWindowViewModelEntities == null ||
                !viewModel.ImportWindowViewModelEntities.Any())
            {
                return;
            }

            // This query is deferred: Any and the foreach below each evaluate it again, and both
            // see only the entities whose DoImportChanged is true.
            var listaRozwiazan = viewModel.ImportWindowViewModelEntities
                .Where(d => d.DoImportChanged);

            if (!listaRozwiazan.Any())
            {
                return;
            }

            // Calculations stay suspended for the whole batch, and the finally block resumes them
            // even if one of the imports throws.
            DostawcaDrukow.SuspendCalculations();

            try
            {
                // One text block gathers the messages for every form, so a single window can later
                // show the whole import history.
                var tekstWiadomosci = WPFMessages.Entities.MessageCore.GenerateTextBlock(true);
                var statusLogger = new TextBlockStatusLogger(tekstWiadomosci);

                foreach (var rozwiazanie in listaRozwiazan)
                {
                    statusLogger.LogSummaryMessage(true,
                        ImportDataIntoFormTexts.ImportingSubjectDataIntoForm(rozwiazanie.PackageForm
                            .NameToDisplay));
                    // Only pairs that have a Kontrahent are passed on, and the Success and Message
                    // of each returned status become one logged line.
                    var status =
                        rozwiazanie.OpenedForm.ImportSubjectData(rozwiazanie.AddressGroupWithSubjectCollection
                            .Where(para => para.Kontrahent != null));
                    statusLogger.LogSummaryMessage(status.Success, status.Message);
                }

                // When the logger reports no error, nothing is shown. For example, three
                // successful imports produce no window at all.
                if (statusLogger.ThereWasError)
                {
                    statusLogger.LogSummaryMessage(false, ImportDataIntoFormTexts.ImportErrorSummaryMessage);

                    var parameters = new MessageParameters();
                    parameters.AutoScrollMessageField = true;
                    parameters.MessageContent = tekstWiadomosci;
                    parameters.OwnerWindow = this;
                    parameters.WindowType = WindowType.Normal;
                    parameters.Title = ImportDataIntoFormTexts.WindowTitle;

                    var okienkoPowiadomien = new MessageWindow(parameters);

                    okienkoPowiadomien.ShowDialog();
                }
            }
            finally
            {
                DostawcaDrukow.ResumeCalculations();
            }
        }

        /// <summary>
        /// Obsługuje zdarzenie kliknięcia przycisku importu danych z bazy kontrahentów do formularza
        /// </summary>
        /// <param name="sender">Element, który wygenerował zdarzenie</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ImportDanychSubjektuClick(object sender, RoutedEventArgs e)
        {
            ImportDanychSubjektu();
        }

        /// <summary>
        /// Funkcja uruchamia generowanie deklaracji interaktywnej
        /// </summary>
        /// <param name="otwartyDruk">Druk wysyłki</param>
        /// <returns>Adres do pliku deklaracji</returns>
        private string DeklaracjaInteraktywnaGeneruj(DostawcaDrukowProject.Entities.OtwartyDruk otwartyDruk)
        {
            var wynik = string.Empty;
            StatusOperacji.Status statusOperacji;

            // The package file's lock is released for the call, which receives the package path
            // both as source and as target. After the call it is locked again with read access.
            FileLockerProject.FileLocker.Instancja.UnlockLockedFiles(AktualnyPakiet.PathToPackageFile);

            var result = otwartyDruk.DeklaracjaGeneruj(typeof(DostawcaDrukowDruki.Entities.DrukiFormsProviderCreator),
                AktualnyPakiet.PathToPackageFile,
                AktualnyPakiet.PathToPackageFile,
                out statusOperacji);

            FileLockerProject.FileLocker.Instancja.LockFileStream(AktualnyPakiet.PathToPackageFile, FileMode.Open, FileAccess.Read);

            // On failure the error is shown and an empty string is returned, so callers must treat
            // an empty result as "no declaration file".
            if (!statusOperacji.Success)
            {
                WPFMessages.Error.Show(statusOperacji.Message, statusOperacji.Details, this);
                return wynik;
            }

            wynik = result.ToString();
            return wynik;
        }

        /// <summary>
        /// Zamyka zakładkę ze stroną startową
        /// </summary>
        /// <param name="sender">Nadawca zdarzenia</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ZamknijZakladkeStronyStartowej(object sender, RoutedEventArgs e)
        {
            // Passing false means closing the start page can never lead to closing the package.
            ZamknijZakladke(zakladki.GetStartTabPage(), false);
        }

        /// <summary>
        /// Obsługuje zdarzenie wciśnięcia przycisku powrotu na stronę startową.
        /// </summary>
        /// <param name="sender">Nadawca zdarzenia.</param>
        /// <param name="e">Argumenty zdarzenia.</param>
        private void PowrotNaStroneStartowaClick(object sender, RoutedEventArgs e)
        {
            PowrotNaStroneStartowa();
        }

        /// <summary>
        /// Zdarzenie, które uruchamia się, gdy jakakolwiek zakładka wywoła akcję zamknięcia zakładki
        /// </summary>
        /// <param name="sender">Nadawca zdarzenia</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ZamknijZakladkeSubekranow(object sender, RoutedEventArgs e)
        {
            // If the sender is not a BraneTorCloseableTabItem, the cast yields null and
            // ZamknijZakladke returns without doing anything.
            ZamknijZakladke(sender as BraneTorCloseableTabItem, true);
        }

        /// <summary>
        /// Zamyka zakładkę w oknie środkowym z zakładkami
        /// </summary>
        /// <param name="tabItem">Zakładka do zamknięcia</param>
        /// <param name="closePackage">Czy wraz z zakładką można zamknąć paczkę</param>
        private void ZamknijZakladke(BraneTorCloseableTabItem tabItem, bool closePackage)
        {
            if (tabItem == null)
            {
                return;
            }

            var tabType = tabItem.RodzajZakladki;

            if (tabType == RodzajZakladki.DRUK)
            {
                var formsTabPages = zakladki.GetTabPagesByKind(RodzajZakladki.DRUK);

                if (formsTabPages == null || !formsTabPages.Any())
                {
                    return;
                }

                // When the package is not to be closed, only this tab is removed, after its form's
                // page view has been cleaned.
                var czyZamknacPaczke = CheckIfPackageShouldBeClosed(tabItem, formsTabPages, closePackage);

                if (!czyZamknacPaczke)
                {
                    var otwartyDruk = DostawcaDrukow.DrukPobierz(tabItem.IdentyfikatorDruku);

                    if (otwartyDruk != null)
                    {
                        otwartyDruk.CleanPageView(true);
                    }

                    ZamknijWybraneZakladki(new List<BraneTorCloseableTabItem>
                    {
                        tabItem
                    });

                    return;
                }

                // Closing the package with more than one form tab open needs the user's explicit
                // Yes. With a single form tab the package is closed without asking.
                if (formsTabPages.Count() > 1 &&
                    WPFMessages.Question.Show(Teksty.PackageForms.QuestionIfUserWantsToClosePackage, this).ResponseEnum != ResponseEnum.Yes)
                {
                    return;
                }

                // The second argument tells WyczyscDokument whether the package has cloud
                // information.
                WyczyscDokument(true, _packageCloudInfo != null, false);
                return;
            }

            // Tabs of any kind other than a form or the start page are not closed here.
            if (tabType != RodzajZakladki.STRONA_STARTOWA)
            {
                return;
            }

            ZamknijWybraneZakladki(new List<BraneTorCloseableTabItem>
            {
                tabItem
            });
        }

        /// <summary>
        /// Checks if package should be closed.
        /// </summary>
        /// <param name="tabPageToClose">The tab page to close.</param>
        /// <param name="formsTabPages">The forms tab pages.</param>
        /// <param name="allowToClosePackage">Should it close package too</param>
        public bool CheckIfPackageShouldBeClosed(BraneTorCloseableTabItem tabPageToClose,
            IEnumerable<BraneTorCloseableTabItem> formsTabPages, bool allowToClosePackage)
        {
            try
            {
                // Only the main tab of a form, with an identifier and an open package, and only
                // when the caller allows it, can lead to closing the package.
                if (!allowToClosePackage || AktualnyPakiet == null ||
                    tabPageToClose.IdentyfikatorDruku == Guid.Empty ||
                    !tabPageToClose.IsMainTab)
                {
                    return false;
                }

                // The result depends on how many non-main form tabs are open. For example, with
                // the main tab plus one other form tab the count is 1 and the method returns true.
                // With two others the count is 2, it returns false, and only the main tab is
                // removed.
                var formsToClose = formsTabPages
                    .Where(d => !d.IsMainTab)
                    .ToList();

                if (formsToClose == null ||
                    formsToClose.Count > 1)
                {
                    return false;
                }
            }
            catch
            {
                // Any exception during the check counts as "do not close the package", so the
                // caller falls back to removing just the tab.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Zamyka zakladke ze wszystkimi formularzami
        /// </summary>
        /// <param name="formsTabPages">Zakladka z formularzem</param>
        private void ZamknijWybraneZakladki(IEnumerable<BraneTorCloseableTabItem> formsTabPages)
        {
            if (formsTabPages == null || !formsTabPages.Any())
            {
                return;
            }
            
            try
            {
                // The selection handler is detached while items are removed, so it does not run
                // for each intermediate selection; the finally block reattaches it even if a
                // removal throws.
                zakladki.SelectionChanged -= TabPages_SelectionChanged;

                // Tabs are walked from last to first by index with ElementAt.
                for (var i = formsTabPages.Count() - 1; i >= 0; i--)
                {
                    var tabPage = formsTabPages.ElementAt(i);
                    
                    // Each tab is unhooked from the close event and its template is cleared before
                    // removal, and its registry entry is then cleaned by the form identifier.
                    tabPage.CloseTab -= ZamknijZakladkeSubekranow;
                    tabPage.Template = null;

                    zakladki.Items.Remove(tabPage);
                    this._formsUpToDateOrNonExistentViewModelsRegistry.Clean(tabPage.IdentyfikatorDruku);
                }
            }
            finally
            {
                zakladki.SelectionChanged += TabPages_SelectionChanged;
            }

            // The background colour under the tabs is refreshed once, after all removals.
            ZmianaKolorutloPodZakladkami();
        }

        /// <summary>
        /// Przechodzi na stronę startową, tworząc jej zakładkę, jeśli nie jest otwarta.
        /// </summary>
        private void PowrotNaStroneStartowa()
        {
            // Zakładka startowa
            var strona = zakladki.GetStartTabPage();

            // The start tab is built only when none exists. Its close event goes through
            // ZamknijZakladkeSubekranow, so it is closed by the same logic as the other tabs.
            if (strona == null)
            {
                strona = new BraneTorCloseableTabItem { Header = "Strona startowa", RodzajZakladki = RodzajZakladki.STRONA_STARTOWA };
                strona.CloseTab += ZamknijZakladkeSubekranow;

                var startPage = new OknoStartowe();

                strona.Content = startPage;
                // Index 0 keeps the start page as the first tab.
                zakladki.Items.Insert(0, strona);

                // The tab control's height is set from the dock area's current ActualHeight before
                // the start page is shown in it.
                zakladki.Height = this.dockContent.ActualHeight;
                startPage.Pokaz(this, _aktywacjaAplikacjiInfo);
            }

            // The start tab is selected whether it already existed or was just created.
            zakladki.SelectedItem = strona;
        }

        /// <summary>
        /// Reloads last opened start page user control.
        /// </summary>
        public void StartPageReloadLastOpened()
        {
            // If there is no start tab, or its content is not an OknoStartowe, nothing is
            // refreshed.
            var spanel = zakladki.GetStartTabPage()?.Content as OknoStartowe;

            if (spanel == null)
            {
                return;
            }

            spanel.OdswiezOstatnioOtwarteDruki();
        }
    }
}
