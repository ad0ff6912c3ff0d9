/*
 * Handles the declarations window's preview, filter and delete actions. Each filter handler reads
 * its combo boxes or text boxes into the grid view model, then calls StartReset, RefreshDokuments
 * and odswiezZaznaczonyDokument in that order. Delete toggles the selected document's deleted flag
 * and saves it through DokumentEdycja. A successful save clears the selection and reloads the
 * list. Preview fills in the reference number through an Eksport instance before it saves the
 * declaration file.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Helpers;
using BazaKontrahentowProject.Enums;
using DrukProject.ElectronicFinancialStatements;
using ElectronicFinancialStatements.ExportPdf;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Saving;
using DostawcaDrukowProject.Calculations.Helpers;
using IxraVo.Klasy;
using WPFMessages;
using WPFMessages.Enums;
using StatusOperacji;
using Nordazo.XmlTools;
using Microsoft.WindowsAzure.Storage;

namespace IxraVo
{
    /// <summary>
    /// Interaction logic for OknoModulEDeklaracje.xaml
    /// </summary>
    public partial class OknoModulEDeklaracje : Window, INotifyPropertyChanged, IPackageSaver, IManageFinancialStatementStatus, IGettingUpo, IFormsPdfExporter, IDisposable
    {
        /// <summary>
        /// Obsługa przycisku podglądu dokumentu
        /// </summary>
        private void OnExecutedPreview(object sender, ExecutedRoutedEventArgs e)
        {
            Status statusPreview;
            // Preview runs only for a selected document that already has a reference number. A
            // selected document without one is left alone with no message, while having no
            // selection shows a warning.
            if (DokumentZaznaczony != null && !string.IsNullOrEmpty(DokumentZaznaczony.NrReferencyjny))
            {
                Eksport trybManager = new Eksport(applicationInfo);
                // The reference number is completed on the package first. The declaration file is
                // written only when that status succeeds; otherwise its message and details are
                // shown.
                statusPreview = trybManager.UzupelnijNumerReferencyjny(DokumentZaznaczony, Package, sulDDVHhyr);
                if (!statusPreview.Success)
                {
					Error.Show(statusPreview.Message, statusPreview.Details, this);
                }
                else
                {
                    SaveDeclarationFile();
                }
            }
            else if (DokumentZaznaczony == null)
            {
                Warning.Show("You must select document!", this);
            }
        }

        /// <summary>
        /// Obsługa zmiany comboboxu filtrującego deklaracje według miesiąca.
        /// </summary>
        private void OnSelectionChangedFilterMonth(object sender, SelectionChangedEventArgs e)
        {
            // 0 is the value passed to the month filter when nothing is selected in the combo box.
            int filterValue = 0;
            // SelectionChanged can fire while the XAML is still being set up, so the filter is
            // applied only once the window has loaded.
            if (this.IsLoaded && sender is ComboBox)
            {
                if (comboBoxMonthFilter.SelectedItem != null)
                    filterValue = (int) comboBoxMonthFilter.SelectedItem;
                // The month filter is stored first and StartReset runs before the refresh, so the
                // list reloads under the new filter. The selected document is refreshed last.
                gridViewModel.SetMonthFilter(filterValue);
				gridViewModel.StartReset();
                gridViewModel.RefreshDokuments();
				odswiezZaznaczonyDokument();
            }
        }

        private void OnMouseFilterEnter(object sender, RoutedEventArgs e)
        {
            imageArrowFilter.Source = BmpImage;
        }

        private void OnMouseFilterLeave(object sender, RoutedEventArgs e)
        {
            imageArrowFilter.Source = BmpImageOptima;
        }

        private void OnMouseFilterClick(object sender, RoutedEventArgs e)
        {
            FilterAction();

        }

        /// <summary>
        /// Filtr zależny od typu deklaracji
        /// </summary>
        private void FilterAction()
        {
            // A missing type selection falls back to NONE and a missing status falls back to
            // BRAK_DANYCH. The three text boxes pass their text as it stands.
            DeclarationType actualType = DeclarationType.NONE;
            if (comboBoxDocumentTypeFilter.SelectedItem != null)
                actualType = (DeclarationType)comboBoxDocumentTypeFilter.SelectedItem;
            AdditionalDocumentFilter additionalDocumentFilter = new AdditionalDocumentFilter(textBoxDocumentNameFilter.Text,
                                                                                                actualType,
                                                        comboBoxDocumentStatusFilter.SelectedItem != null ? (DocumentStatus)comboBoxDocumentStatusFilter.SelectedItem : DocumentStatus.BRAK_DANYCH,
                                                                                                textBoxSubjectNameFilter.Text,
                                                                                                textBoxSubjectIdentityFilter.Text);
            // The order matches the month filter: set the filter, reset, refresh the list, then
            // refresh the selected document.
            gridViewModel.SetAdditionalDocumentFilter(additionalDocumentFilter);
            gridViewModel.StartReset();
            gridViewModel.RefreshDokuments();
            odswiezZaznaczonyDokument();
        }


        private void OnKeyDownCloseWindow(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// Pressing Return in a filter box applies the same filter as clicking the arrow image.
        /// </summary>
        private void OnKeyDownFilterStart(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                FilterAction();
            }
        }

        private void OnExecuteDelete(object sender, ExecutedRoutedEventArgs e)
        {
            Delete();
        }

        private void OnExecuteKeyDelete(object sender, ExecutedRoutedEventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// Obsługa usuwania rekordu w bazie i w obiektach dokumentów.
        /// </summary>
        private void Delete()
        {
            // The confirmation question is asked only for an archival document. With no selection,
            // or with a non-archival document, the condition short-circuits without asking. A
            // missing selection then reaches the error message below.
            if (dokumentZaznaczony == null || !dokumentZaznaczony.Archiwalny || Question.Show("Do you really want to delete this declaration/document?", this).ResponseEnum == ResponseEnum.Yes)
            {
                if (DokumentZaznaczony != null)
                {
                    // The flag is toggled, not set. Running delete on a document already marked as
                    // deleted restores it.
                    DokumentZaznaczony.Usuniety = !DokumentZaznaczony.Usuniety;

                    ZapiszZaznaczonyIOdswiezListe();
                }
                else
                {
                    Error.Show("You must select document!", this);
                }
            }
        }

        /// <summary>
        /// Saves the chosen document's flags (001's document save) and, when saved, refills the list from its first page.
        /// </summary>
        private void ZapiszZaznaczonyIOdswiezListe()
        {
            // The view is reset only after a successful save. The active package is cleared, the
            // selection and remembered id are dropped, the list is reloaded, and a document is
            // reselected in the grid. On failure nothing changes.
            if (DokumentZarzadzanie.DokumentEdycja(DokumentZaznaczony))
            {
                WyczyscAktywnyPakiet();
                DokumentZaznaczony = null;
                wybranyDokumentId = 0;
                gridViewModel.RefreshDokuments();
                ZaznaczDokument(EDeklaracjeGrid);
                odswiezZaznaczonyDokument();
                UpdateView();
            }
        }

        private void OnCanExecuteRoutedEdit(object sender, CanExecuteRoutedEventArgs e)
        {
            // Edit and delete are always enabled; Delete itself reports when no document is
            // selected.
            e.CanExecute = true;
        }

        private void OnCanExecuteDelete(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Obsługuje zmiany na filtrze archiwum.
        /// </summary>
        private void OnSelectionChangedFilterArchivalDocuments(object sender, SelectionChangedEventArgs e)
        {
            int filterValue = 0;
            if (this.IsLoaded && sender is ComboBox)
            {
                if (comboBoxArchiveFilter.SelectedItem != null)
                    filterValue = (int) comboBoxArchiveFilter.SelectedItem;
                // Unlike the month filter, the archive filter drops the remembered selection
                // before reloading. It also calls UpdateView before reselecting a document in the
                // grid.
                wybranyDokumentId = 0;
                dokumentZaznaczony = null;
                gridViewModel.SetArchiveFilter(filterValue);
                gridViewModel.StartReset();
                gridViewModel.RefreshDokuments();
                UpdateView();
                ZaznaczDokument(EDeklaracjeGrid);
				odswiezZaznaczonyDokument();
            }
        }
    }
}
