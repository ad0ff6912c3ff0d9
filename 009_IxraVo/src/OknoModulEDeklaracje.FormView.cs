/*
 * Code-behind for a WPF window that shows the forms of a document package one page at a time. It
 * handles page navigation, the toolbar's enabled state, printing, and clearing a loaded package.
 * The open form (otwartyDrukEDeklaracji) is the shared state most methods read. UmiescNowaStrone
 * opens a form from printingProvider, subscribes to its page-change event and loads its current
 * page. Each page change then runs FormaOnStronaWyrenderowana, which refreshes the zoom minimum,
 * the page label and the toolbar. WyczyscAktywnyPakiet undoes all of this, and
 * UstawSterowanieForma is called after each step to match the buttons to the new state.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DostawcaDrukowProject.Entities;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Saving;
using DrukProject.Kontrolki;
using ExceptionExtensionProject;
using DrukProject.Enums;
using WPFMessages;
using ElectronicFinancialStatements.ExportPdf;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using FileLockerProject;

namespace IxraVo
{
    public partial class OknoModulEDeklaracje : Window, IPackageSaver, IManageFinancialStatementStatus, IGettingUpo, INotifyPropertyChanged, IDisposable, IFormsPdfExporter
    {
        /// <summary>
        /// When guidUpo holds a form id, that package form is marked as displayed and selecting the
        /// first tree item is skipped. Otherwise the first tree item is selected. An empty tree or
        /// a null TreeView leaves everything unchanged.
        /// </summary>
        private void UstawTreeView(TreeView treeView)
        {
            if (treeView != null)
            {
                if (((CollectionView)treeView.Items).Count > 0)
                {

                    if (guidUpo != Guid.Empty)
                    {
                        var idFormy = guidUpo;
                        // The id is cleared before the lookup, so it is used only once, even when
                        // First throws because no main-form entry has that id.
                        guidUpo = Guid.Empty;
                        var wybranaForma = pakietDokumentow.GetMainForm().PackageForms.First(x => x.Id == idFormy);
                        wybranaForma.Displayed = true;
                        return;
                    }

                    // ContainerFromIndex returns null while the item container has not been
                    // generated yet, and in that case nothing is selected.
                    var item = (TreeViewItem)treeView.ItemContainerGenerator.ContainerFromIndex(0);

                    if (item != null)
                    {
                        item.IsSelected = true;
                    }
                }
            }
        }
        private void FormContainerOnLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on every page change of the open form. The wait cursor is restored in finally, even
        /// if rescaling or refreshing the controls throws.
        /// </summary>
        private void FormaOnStronaWyrenderowana(object sender, EventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                scrollViewer.ScrollToTop();

                var formWithPages = otwartyDrukEDeklaracji;
                var currentPage = formWithPages?.AktualnaStrona;

                if (currentPage?.CanvasObrazek != null)
                {
                    // The minimum zoom fits the page image to the container width. Without a
                    // canvas image, the previous minimum stays.
                    zoomSlider.Minimum = WzoryDrukowMechanizmy.StronaProgramMechanizmy.SkalaPowiekszeniaPrzelicz(formContainer.ActualWidth, 0, currentPage.CanvasObrazek.Width);
                }

                UstawZawartoscPoleNumeruStrony();
                UstawSterowanieForma();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        #region Obsługa przycisków
        /// <summary>
        /// Tab and Return both move focus through the form's controls in tab order, and holding
        /// Shift moves it the other way. Setting Handled stops WPF from also moving focus by its
        /// own rules.
        /// </summary>
        private void OnKeyDownHandlerTEST(object sender, KeyEventArgs e)
        {
            var formWithPages = otwartyDrukEDeklaracji;
            if (formWithPages == null)
            {
                return;
            }

            if (e.Key == Key.Tab || e.Key == Key.Return)
            {
                e.Handled = true;
                formWithPages.KontrolkaByTabOrder(null, (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift ? KierunekPrzechodzenia.DO_TYTLU : KierunekPrzechodzenia.DO_PRZODU, string.Empty);
            }
        }

        /// <summary>
        /// A form on page 3 of 5 shows "3 / 5". With no open form, or one without a Druk, the count
        /// part is "0".
        /// </summary>
        private void UstawZawartoscPoleNumeruStrony()
        {
            var formWithPages = otwartyDrukEDeklaracji;
            var pageNumber = formWithPages == null ? 0 : formWithPages.AktualnaStronaNumer;
            var numberOfPages = formWithPages == null || formWithPages.Druk == null ? "0" : formWithPages.Druk.LiczbaStron.ToString();
            comboNumerStrony.Text = $"{pageNumber} / {numberOfPages}";
        }

        #region dodawanie stron comboboxa
        /// <summary>
        /// Adds one combo item per page, holding the page number and the text "i / N". For example,
        /// three pages give "1 / 3", "2 / 3" and "3 / 3". A form with zero pages leaves the combo
        /// empty.
        /// </summary>
        private void UzupelnijStrony()
        {
            comboNumerStrony.Items.Clear();
            comboNumerStrony.Text = string.Empty;

            if (otwartyDrukEDeklaracji == null)
            {
                return;
            }

            var liczbaStron = otwartyDrukEDeklaracji.Druk.LiczbaStron;

            for (var i = 1; i <= liczbaStron; i++)
            {
                comboNumerStrony.Items.Add(new MyItemStringDecimal() { Wartosc = Convert.ToInt32(i), Tekst = i + " / " + otwartyDrukEDeklaracji.Druk.LiczbaStron.ToString() });
            }
        }
        #endregion

        // Ustawia stronę pierwszą
        private void Strona_pierwsza_Click(object sender, RoutedEventArgs e)
        {
            NumerNowaStrona(1, false);
        }

        // Ustawia stronę poprzednią.
        private void Strona_poprzednia_Click(object sender, RoutedEventArgs e)
        {
            // The page number is not range-checked here; UstawSterowanieForma disables this button
            // and the next-page button when StronaJest reports no such page.
            NumerNowaStrona(otwartyDrukEDeklaracji.AktualnaStronaNumer - 1, false);
        }

        // Ustawia stronę następną
        private void Strona_nastepna_Click(object sender, RoutedEventArgs e)
        {
            NumerNowaStrona(otwartyDrukEDeklaracji.AktualnaStronaNumer + 1, false);
        }

        // Ustawia stronę ostatnią.
        private void Strona_ostatnia_Click(object sender, RoutedEventArgs e)
        {
            NumerNowaStrona(otwartyDrukEDeklaracji.Druk.LiczbaStron, false);
        }

        private void Drukuj_Click(object sender, RoutedEventArgs e)
        {
            Drukuj();
        }

        #endregion

        /// <summary>
        /// Every page move goes through this method. It does nothing when no form is open and
        /// passes the refresh flag on to StronaWczytaj unchanged.
        /// </summary>
        private void NumerNowaStrona(int numerStrony, bool odswiez)
        {
            if (otwartyDrukEDeklaracji != null)
            {
                otwartyDrukEDeklaracji.StronaWczytaj(numerStrony, odswiez);
            }
        }

        private void FormaOnChceFocusNaScrollViewer(object sender, EventArgs e)
        {
            UstawFocus(scrollViewer);
        }

        #region  Odświeżanie
        // Czyści aktywny pakiet. Zamyka dane m.in. okna dialogowe.
        private void WyczyscAktywnyPakiet()
        {
            // Monitoring stops first, so clearing the package below is not reported as a change
            // that needs saving.
            packageNeedsToBeSavedInfoProvider.StopMonitor();
            UstawFocus(scrollViewer);

            // The extraction path is read before the package is cleared, so the extracted files
            // can still be unlocked and deleted afterwards.
            var pathToExtractedPackage = string.Empty;
            if (pakietDokumentow != null)
            {
                pathToExtractedPackage = pakietDokumentow.PathToExtractedPackage;
            }

            DokumentDoWydrukuWyczysc();

            if (printingProvider != null)
            {
                ((DostawcaDrukow)printingProvider).Posprzataj();
            }

            UstawStan(false);
            aplikacjeId = Guid.Empty;

            if (Package != null)
            {
                Package.PackageForms = null;
            }

            Package = null;

            if (!string.IsNullOrEmpty(pathToExtractedPackage))
            {
                // Unlocking comes before deletion because files still locked by this process would
                // make the recursive delete fail.
                FileLocker.Instancja.UnlockLockedFiles(pathToExtractedPackage); // odblokowanie wszystkich plików które są zablokowane przez ten proces
                UsunKatalogTymczasowy(pathToExtractedPackage);
            }

            // Page 0 is requested and the toolbar is refreshed, so with no open form the buttons
            // fall back to their disabled state.
            NumerNowaStrona(0, false);
            UstawSterowanieForma();
        }

        #endregion

        private void Drukuj()
        {
            specialPrintingManager.PackagePrint(pakietDokumentow, otwartyDrukEDeklaracji, (DostawcaDrukow)printingProvider, vosDgQEilQ, LFGDATJIfa, mUPDF0E0xh, sulDDVHhyr, KhVDbjeNgU);
        }

        /// <summary>
        /// First disables every toolbar child that has no bound command; command-bound controls
        /// keep the state their command gives them. It then enables zoom and print when a form with
        /// a Druk is open, and page controls only when that Druk has at least one page.
        /// </summary>
        private void UstawSterowanieForma()
        {
            foreach (var element in LogicalTreeHelper.GetChildren(toolBar1))
            {
                var commandSource = element as ICommandSource;
                if (commandSource != null && commandSource.Command != null)
                {
                    continue;
                }

                ((FrameworkElement)element).IsEnabled = false;
            }

            var formWithPages = otwartyDrukEDeklaracji;
            var saStrony = formWithPages != null && formWithPages.Druk != null && formWithPages.Druk.LiczbaStron > 0;

            if (formWithPages == null || formWithPages.Druk == null)
            {
                return;
            }

            ButtonSlider.IsEnabled = true;
            buttonDrukDrukuj.IsEnabled = true;

            if (!saStrony)
            {
                return;
            }

            var druk = formWithPages.Druk;
            comboNumerStrony.IsEnabled = true;
            // Example: on page 1 of 3, next and last are enabled, and first is disabled because
            // the current page is already 1.
            buttonStronaNastepna.IsEnabled = druk.StronaJest(formWithPages.AktualnaStronaNumer + 1);
            buttonStronaOstatnia.IsEnabled = formWithPages.AktualnaStronaNumer != druk.LiczbaStron && druk.StronaJest(druk.LiczbaStron);
            buttonStronaPoprzednia.IsEnabled = druk.StronaJest(formWithPages.AktualnaStronaNumer - 1);
            buttonStronaPierwsza.IsEnabled = druk.StronaJest(1) && formWithPages.AktualnaStronaNumer != 1;
        }

        /// <summary>
        /// Deletes only paths that contain the system temp path, so a package path elsewhere is
        /// never removed recursively. Any exception is swallowed, so a failed cleanup does not stop
        /// the caller.
        /// </summary>
        private void UsunKatalogTymczasowy(string sciezka)
        {
            try
            {
                if (!string.IsNullOrEmpty(sciezka) && sciezka.Contains(Path.GetTempPath()) && Directory.Exists(sciezka))
                {
                    Directory.Delete(sciezka, true);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike UsunKatalogTymczasowy, this has no temp-path restriction and unlocks files held
        /// by this process before deleting. Exceptions are swallowed here as well.
        /// </summary>
        private void UsunKatalog(string sciezka)
        {
            try
            {
                if (!string.IsNullOrEmpty(sciezka))
                {
                    FileLocker.Instancja.UnlockLockedFiles(sciezka);

                    if (Directory.Exists(sciezka))
                    {
                        Directory.Delete(sciezka, true);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the given package form in the page view. A null form is ignored, and any exception
        /// is shown as an error message instead of propagating.
        /// </summary>
        private void UmiescNowaStrone(PackageForm packageForm)
        {
            if (packageForm == null)
            {
                return;
            }

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                if (otwartyDrukEDeklaracji != null)
                {
                    // The page view of the previously open form is cleaned before the new form is
                    // fetched.
                    otwartyDrukEDeklaracji.CleanPageView(true);
                }

                var otwartyDruk = (OtwartyDruk)printingProvider.DrukPobierz(packageForm.Id);
                // This becomes Guid.Empty when DrukPobierz returns null.
                aplikacjeId = otwartyDruk == null ? Guid.Empty : otwartyDruk.IdentyfikatorDruku;

                if (otwartyDrukEDeklaracji == null)
                {
                    WPFMessages.Error.Show(string.Empty, this);
                    return;
                }

                // Each handler is removed before it is added, so opening the same form again does
                // not subscribe it twice and fire the page refresh twice.
                otwartyDrukEDeklaracji.ZmianaStronyEvent -= FormaOnStronaWyrenderowana;
                otwartyDrukEDeklaracji.ZmianaStronyEvent += FormaOnStronaWyrenderowana;
                otwartyDrukEDeklaracji.ChceFocusNaScrollViewerEvent -= FormaOnChceFocusNaScrollViewer;
                otwartyDrukEDeklaracji.ChceFocusNaScrollViewerEvent += FormaOnChceFocusNaScrollViewer;

                // The page list is rebuilt first, then the form's current page is loaded again,
                // which fills the combo and toolbar for the new form.
                UzupelnijStrony();
                NumerNowaStrona(otwartyDrukEDeklaracji.AktualnaStronaNumer, false);
            }
            catch (Exception exception)
            {
                WPFMessages.Error.Show(string.Empty, exception.ErrorInfo(), this);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
    }
}
