using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DesignerCanvasProject;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Helpers;
using DrukProject.Entities.Package.Saving;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using DrukProject.Kontrolki;
using BazaKontrahentowProject.Entities;
using WzoryDrukowUstawienia;
using ExceptionExtensionProject;
using IxraVo.Klasy;
using WPFMessages;

namespace IxraVo
{
    /// <summary>
    /// Interaction logic for OknoModulEDeklaracje.xaml
    /// </summary>
    public partial class OknoModulEDeklaracje : Window, IPackageSaver, IManageFinancialStatementStatus, IGettingUpo, ElectronicFinancialStatements.ExportPdf.IFormsPdfExporter
    {
        /// <summary>
        /// Usuwa formularz główny z pakietu wraz z powiązanymi formularzami.
        /// </summary>
        /// <param name="formNode">The currently selected node of the package tree.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UsunFormularz(PackageForm formNode)
        {
            if (formNode == null)
            {
                return;
            }

            // Related forms are cleared only when the list is non-null and
            // non-empty.
            Package.PackageForms.Remove(formNode);
            if (formNode.RelatedForms != null && System.Linq.Enumerable.Any<RelatedForm>(formNode.RelatedForms))
            {
                formNode.RelatedForms.Clear();
            }

            // The removed node keeps its other data, but its file subdirectory is cleared.
            formNode.SubdirectoryWithFiles = string.Empty;
        }

        /// <summary>
        /// Usuwa formularz podrzędny
        /// </summary>
        /// <param name="parentForm">The parent form of the removed node.</param>
        /// <param name="childForm">The currently selected node of the package tree.</param>
        /// <remarks>
        /// If this node has any children, then it will also remove those children.
        /// </remarks>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UsunFormularzPodrzedny(PackageForm parentForm, PackageForm childForm)
        {
            // If either argument is null, nothing is removed.
            if (parentForm == null)
            {
                return;
            }

            if (childForm == null)
            {
                return;
            }

            // Any exception is swallowed, so removal can stop partway; pairs handled before the
            // failure stay removed.
            try
            {
                // The selected child is always the first pair, so it is detached before any pair
                // from GetAllChildrenWithParent.
                List<ParentChildPackageFormPair> formNodes = new List<ParentChildPackageFormPair> { new ParentChildPackageFormPair(childForm, parentForm) };
                if (childForm.PackageForms != null)
                {
                    if (System.Linq.Enumerable.Any<PackageForm>(childForm.PackageForms))
                    {
                        formNodes.AddRange(childForm.GetAllChildrenWithParent());
                    }
                }

                foreach (var node in formNodes)
                {
                    // Pairs are taken from formNodes, a separate list filled by AddRange, so
                    // removing children from PackageForms does not disturb this loop.
                    node.ParentForm.PackageForms.Remove(node.ChildForm);

                    if (node.ChildForm.RelatedForms != null)
                    {
                        if (System.Linq.Enumerable.Any<RelatedForm>(node.ChildForm.RelatedForms))
                        {
                            node.ChildForm.RelatedForms.Clear();
                        }
                    }

                    // The subdirectory is cleared for each detached child as well, not only the
                    // selected one.
                    node.ChildForm.SubdirectoryWithFiles = string.Empty;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Przywraca zapamiętany kierunek sortowania i zaznacza dokument po aktualizacji danych siatki.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.Windows.Data.DataTransferEventArgs"/> instance containing the event data.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EDeklaracjeGrid_TargetUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            if (sortowanaKolumna != null)
            {
                // sortowanaKolumna is null until Loaded has run. Rebinding the grid's data can clear the
                // column's sort arrow, so the direction remembered at load is put back.
                sortowanaKolumna.SortDirection = kierunekSortowania;
            }

            ZaznaczDokument(EDeklaracjeGrid);
        }

        /// <summary>
        /// Zaznacza dokument i zapamiętuje kolumnę sortowania po załadowaniu siatki.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="RoutedEventArgs"/> instance containing the event data.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EDeklaracjeGrid_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            DataGrid gridView = (DataGrid)sender;
            ZaznaczDokument(gridView);
            // Single throws unless exactly one column has the header Tekst.Zapis. Only string
            // headers can match.
            sortowanaKolumna = gridView.Columns.Single(w => w.Header as string == ClassExtensionProject.MembersOf<Dokument>.GetName(o => o.Id));
            // SortDirection.Value throws if that column has no sort direction when the grid loads.
            kierunekSortowania = sortowanaKolumna.SortDirection.Value;
        }

        /// <summary>
        /// Zaznacza w siatce pobierany dokument albo, gdy nic nie jest zaznaczone, pierwszy wiersz.
        /// </summary>
        /// <param name="grid">Siatka dokumentów.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ZaznaczDokument(System.Windows.Controls.DataGrid grid)
        {
            // A positive wybranyDokumentId always works on EDeklaracjeGrid, whatever grid is passed. If
            // no document has that Id, nothing is selected and the first row is not
            // picked either.
            if (wybranyDokumentId > 0)
            {
                Dokument dokument = System.Linq.Enumerable.FirstOrDefault<Dokument>(gridViewModel.DokumentyKolekcja, w => w.Id == wybranyDokumentId);
                if (dokument == null)
                {
                    return;
                }

                // Forces a layout pass so the grid's rows are measured and generated before the
                // two calls below.
                EDeklaracjeGrid.UpdateLayout();
                EDeklaracjeGrid.ScrollIntoView(dokument);
                EDeklaracjeGrid.SelectedItem = dokument;
                return;
            }

            if (grid == null)
            {
                return;
            }

            if (0 == grid.SelectedItems.Count)
            {
                grid.SelectedIndex = 0;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UstawStan(bool stan)
        {
            czyPakietMusiZostacZapisany = stan;
        }

        /// <summary>
        /// Ustawia focus na obiekcie
        /// </summary>
        /// <param name="control">Obiekt</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UstawFocus(System.Windows.Controls.Control control)
        {
            control.Focus();
            System.Windows.Input.Keyboard.Focus(control);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PierwszaStrona_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            NumerNowaStrona(1, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OstatniaStrona_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            NumerNowaStrona(otwartyDrukEDeklaracji.Druk.LiczbaStron, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PoprzedniaStrona_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // On the first page this requests page 0.
            NumerNowaStrona(otwartyDrukEDeklaracji.AktualnaStronaNumer - 1, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NastepnaStrona_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            NumerNowaStrona(otwartyDrukEDeklaracji.AktualnaStronaNumer + 1, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Pomniejsz()
        {
            if (otwartyDrukEDeklaracji == null)
            {
                return;
            }

            // Slider.Value is coerced into Minimum..Maximum, so repeated zooming stops at the
            // ends.
            zoomSlider.Value -= zoomSlider.SmallChange;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Powieksz()
        {
            if (otwartyDrukEDeklaracji == null)
            {
                return;
            }

            System.Windows.Controls.Slider slider = zoomSlider;
            slider.Value = slider.Value + zoomSlider.SmallChange;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void zoomSlider_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            if (otwartyDrukEDeklaracji != null)
            {
                // This changes the in-memory setting only. It persists when the settings are
                // saved, and only while a print view exists.
                IxraVo.Properties.Settings.Default.Zoom = e.NewValue;
            }
        }

        /// <summary>
        ///  Funkcja wywoływana przy zmianie zaznaczonej pozycji w liście rozwijanej.
        /// </summary>
        /// <param name="sender"> Wskazuje obiekt, z którego pochodzi zdarzenie. </param>
        /// <param name="e"><see cref="SelectionChangedEventArgs"/> Zawiera informacje o zdarzeniu i dane. </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void comboNumerStrony_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (comboNumerStrony.SelectedItem == null)
            {
                return;
            }

            if (otwartyDrukEDeklaracji == null)
            {
                return;
            }

            MyItemStringDecimal item = (MyItemStringDecimal)comboNumerStrony.SelectedItem;
            // The cast truncates the decimal value, so 3.9 becomes page 3.
            NumerNowaStrona((int)item.Wartosc, false);
        }

        /// <summary>
        /// Po naciśnięciu Enter przechodzi na stronę wpisaną w liście rozwijanej.
        /// </summary>
        /// <param name="sender"> Wskazuje obiekt, z którego pochodzi zdarzenie. </param>
        /// <param name="e"><see cref="KeyEventArgs"/> Zawiera informacje o zdarzeniu i dane. </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void comboNumerStrony_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Other keys are ignored here and keep their default handling.
            if (e.Key != Key.Return)
            {
                return;
            }

            int numerStrony;
            // Only 1 up to the print's page count is accepted. With 12 pages, "12" navigates,
            // while "0", "13" or "abc" go to UstawZawartoscPoleNumeruStrony.
            if (int.TryParse(comboNumerStrony.Text, out numerStrony)
                && numerStrony <= otwartyDrukEDeklaracji.Druk.LiczbaStron
                && numerStrony > 0)
            {
                NumerNowaStrona(numerStrony, false);
                return;
            }

            UstawZawartoscPoleNumeruStrony();
        }

        /// <summary>
        /// Otwiera pakiet deklaracji z podanego pliku.
        /// </summary>
        /// <param name="sciezkaPakietu">Ścieżka do pliku pakietu.</param>
        /// <param name="flaga">Nie jest używany.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal StatusOperacji.Status OtworzPakiet(string sciezkaPakietu, bool flaga)
        {
            // The result starts as success and becomes false only on the failure paths below.
            StatusOperacji.Status wynik = new StatusOperacji.Status(true);
            UstawFocus(scrollViewer);
            // katalog stays empty if a failure happens before the path is built, and the catch
            // blocks then receive the empty value.
            string katalog = string.Empty;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                WyczyscAktywnyPakiet();

                //Create a temporary structure to hold the uncompressed files.
                katalog = System.IO.Path.Combine(Ustawienia.SciezkaTymczasowa, Guid.NewGuid().ToString());
                // Each opening unpacks into a new GUID-named subdirectory, so repeated openings
                // never share a directory.
                wynik = new WzoryDrukowPakowanie.Pakowanie(Ustawienia.SciezkaTymczasowa).Wypakuj(sciezkaPakietu, katalog);
                if (!wynik.Success)
                {
                    Mouse.OverrideCursor = null;
                    wynik.Success = false;
                    WPFMessages.Error.Show(lxgjpP2vjT5BRkx4e0t(1958), wynik.Details, this);
                    return wynik;
                }

                // Blokada zapakowanego pliku przed dalszym przetwarzaniem.
                try
                {
                    // The package file is locked only when the locker does not already hold it.
                    // The stream is handed to the locker and not disposed here, so it stays open
                    // after this method returns.
                    if (FileLockerProject.FileLocker.Instancja.GetFileStream(sciezkaPakietu) == null)
                    {
                        FileLockerProject.FileLocker.Instancja.LockFileStream(new FileStream(sciezkaPakietu, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite));
                        File.SetAttributes(sciezkaPakietu, File.GetAttributes(sciezkaPakietu) & ~System.IO.FileAttributes.ReadOnly);
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // If opening for writing fails with UnauthorizedAccessException, the file is
                    // still locked, through a read-only stream shared only with readers. This
                    // fallback runs without the check above.
                    FileLockerProject.FileLocker.Instancja.LockFileStream(new FileStream(sciezkaPakietu, FileMode.Open, FileAccess.Read, FileShare.Read));
                }

                // This reads the package config file from the unpacked directory, so it must
                // follow unpacking.
                if (!DrukProject.Helpers.MinAppVersionHelper.MinAppVersionCheck<Package>(System.IO.Path.Combine(katalog, Ustawienia.PackageConfigFile), applicationInfo.AppVersion, applicationInfo.AppId))
                {
                    WPFMessages.Error.Show(
                        Properties.Resources.MinAppVersionIsTooLowRequiredDownloadDataAgain + Environment.NewLine + Properties.Resources.TheCurrentWorkingDirectoryWillBeDeleted,
                        this
                    );

                    if (Application.Current != null)
                    {
                        WyczyscAktywnyPakiet();
                    }

                    wynik.Success = false;
                    return wynik;
                }

                packageNeedsToBeSavedInfoProvider.StopMonitor();
                this.Package = Package.ToObject(sciezkaPakietu, katalog);
                printingProvider = new DostawcaDrukowDruki.Entities.DostawcaDrukowDruki(
                    pakietDokumentow,
                    warstwaKontrolkiDruku,
                    sulDDVHhyr,
                    true,
                    applicationInfo
                );

                // StartMonitor receives both Package and printingProvider, so both must be assigned
                // first.
                packageNeedsToBeSavedInfoProvider.StartMonitor(this.Package, printingProvider);
                this.Package.SentToEDeklaracje = true;

                // The tree, the main form and the AdditionalDocumentsManager are set up only when
                // pakietDokumentow is non-null. Otherwise additionalDocumentsManager keeps its earlier value.
                if (pakietDokumentow != null)
                {
                    packageFormsTreeView.DataContext = this.Package;
                    PackageForm formularzGlowny = this.pakietDokumentow.GetMainForm();
                    loadUpoProvider();
                    UmiescNowaStrone(formularzGlowny);
                    this.additionalDocumentsManager = new AdditionalDocumentsManager();
                }

                LoadFormsToSend();
                Mouse.OverrideCursor = Cursors.Wait;
                UstawStan(false);
                UstawFocus(scrollViewer);
            }
            catch (ArgumentException exc)
            {
                Mouse.OverrideCursor = null;
                wynik.Success = false;
                WPFMessages.Error.Show(exc.ErrorInfo(), this);
                FileLockerProject.FileLocker.Instancja.UnlockLockedFiles(katalog);
                UsunKatalog(katalog);
                this.Close();
                return wynik;
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                wynik.Success = false;
                WPFMessages.Error.Show("Wystąpił nieprzewidywany błąd. Zostanie wyświetlone okno " + Environment.NewLine
                                    + "z danymi on błędzie, proszę zapisać te dane i podać przy zgłoszeniu błędu", ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex));

                FileLockerProject.FileLocker.Instancja.UnlockLockedFiles(katalog);
                UsunKatalog(katalog);
                Close();
                return wynik;
            }
            finally
            {
                // This runs on every path, including the early returns inside try, so the wait
                // cursor is always cleared.
                Mouse.OverrideCursor = null;
            }

            // This is reached only when every step in try has succeeded.
            return wynik;
        }
    }
}
