/*
 * Handles the document side of the e-declarations window: it clears the print-ready fixed
 * document, updates the selected document's status, reference number, tax office and UPO data, and
 * saves the package archive. Changes to the selected record DokumentZaznaczony are stored through
 * DokumentZarzadzanie.DokumentEdycja, and its bool result becomes a Status or a return value.
 * Saving first drops the print document, recalculates the forms, writes the form data and the
 * package XML, and then updates the zip. Only after the zip update succeeds does it reset the
 * per-form change flags and the added and removed form lists. Selecting a form in the tree looks
 * that form up by Id in the loaded package and shows it.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using DrukProject.Entities.Package;
using DrukProject.Helpers;
using WzoryDrukowUstawienia;
using WzoryDrukowPakowanie;
using StatusOperacji;
using ExceptionExtensionProject;
using WPFMessages;
using DostawcaDrukowProject.Entities;
using DrukProject.Entities.Package.Saving;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Helpers;
using DrukProject.ElectronicFinancialStatements.Interfaces;

#endregion Using directives

namespace IxraVo
{
    public partial class OknoModulEDeklaracje : Window, IPackageSaver, IManageFinancialStatementStatus, IGettingUpo, INotifyPropertyChanged, IDisposable, ElectronicFinancialStatements.ExportPdf.IFormsPdfExporter
    {
        #region Dokument do wydruku

        /// <summary>
        /// Czyści strony dokumentu przygotowanego do wydruku
        /// </summary>
        /// <param name="dokument">Dokument do wyczyszczenia</param>
        private void WyczyscStronyDokumentu(FixedDocument dokument)
        {
            // Invoking an empty callback at SystemIdle priority on the current dispatcher waits
            // until all queued operations of higher priority have run, so pending layout and
            // rendering work is processed before the pages are emptied; this happens even when the
            // document turns out to be null.
            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(delegate { return null; }), null);

            if (dokument == null)
            {
                return;
            }

            // Each page's Child is its FixedPage, and clearing its Children strips the visuals
            // while the document object itself remains; dropping the reference is left to the
            // caller.
            foreach (var strona in dokument.Pages.Select(p => p.Child))
            {
                strona.Children.Clear();
            }
        }

        /// <summary>
        /// Usuwa dokument przygotowany do wydruku
        /// </summary>
        public void DokumentDoWydrukuWyczysc()
        {
            // The pages are emptied before the manager's reference is set to null; if the document
            // is not a FixedDocument the cast yields null, so no pages are touched but the
            // reference is still cleared.
            if (specialPrintingManager.Dokument != null)
            {
                WyczyscStronyDokumentu(specialPrintingManager.Dokument as FixedDocument);
                specialPrintingManager.Dokument = null;
            }
        }

        #endregion

        #region Status dokumentu

        /// <summary>
        /// Passes no reference number, so the selected document keeps the one it already has.
        /// </summary>
        private bool ZmienStatusDokumentu(int? kodStatusu, string statusPrzetworzenia)
        {
            return ZmienStatusDokumentu(kodStatusu, statusPrzetworzenia, null);
        }

        /// <summary>
        /// Returns the result of DokumentEdycja, or false after an error dialog when anything
        /// throws, including when no document is selected.
        /// </summary>
        private bool ZmienStatusDokumentu(int? kodStatusu, string statusPrzetworzenia, string nrReferencyjny)
        {
            try
            {
                // A null code leaves the stored status code as it is, while the processing status
                // text below is always overwritten, even with null.
                if (kodStatusu.HasValue)
                {
                    DokumentZaznaczony.KodStatusu = kodStatusu.Value;
                }

                DokumentZaznaczony.StatusPrzetworzenia = statusPrzetworzenia;

                // A null or empty reference number never erases one already stored.
                if (!string.IsNullOrEmpty(nrReferencyjny))
                {
                    DokumentZaznaczony.NrReferencyjny = nrReferencyjny;
                }

                return DokumentZarzadzanie.DokumentEdycja(DokumentZaznaczony);
            }
            catch (Exception ex)
            {
                Error.Show("Wystąpił błąd podczas zmiany statusu dokumentu!", ex.ErrorInfo(), this);
                return false;
            }
        }

        /// <summary>
        /// Uzupełnia numer referencyjny w formularzach pakietu
        /// </summary>
        /// <param name="numerReferencyjny">Numer referencyjny</param>
        /// <returns>Status operacji</returns>
        internal Status UzupelnijNumerReferencyjny(string numerReferencyjny)
        {
            // Starts as success with an empty message, and each failure path sets both Success and
            // Message.
            var status = new Status { Success = true, Message = string.Empty };

            try
            {
                if (pakietDokumentow == null)
                {
                    status.Message = "Nie wczytano pakietu!";
                    status.Success = false;
                    return status;
                }

                var formularze = pakietDokumentow.GetPackageForms();

                if (formularze == null || !formularze.Any())
                {
                    status.Message = "Pakiet nie zawiera formularzy!";
                    status.Success = false;
                    return status;
                }

                // Kept separately because status is replaced by each form's own result; for
                // example, if form A fails and form B then succeeds, status holds B's success, but
                // this flag stays false and the overall result becomes a failure.
                var wszystkieUzupelnione = true;

                foreach (var formularz in formularze)
                {
                    var druk = printingProvider.DrukPobierz(formularz.Id);

                    // Forms without a print definition, or that do not need the number, are
                    // skipped; if none need it, the initial success status with an empty message
                    // is returned.
                    if (druk != null && druk.ShouldFillEdeklaracjeReferenceNumber)
                    {
                        status = druk.FillEdeklaracjeReferenceNumber(numerReferencyjny);

                        if (!status.Success)
                        {
                            wszystkieUzupelnione = false;
                        }
                    }
                }

                if (!wszystkieUzupelnione)
                {
                    status.Message = "Nie udało się uzupełnić numeru referencyjnego we wszystkich formularzach!";
                    status.Success = false;
                }
            }
            catch (Exception ex)
            {
                status.Message = ex.Message;
                status.Success = false;
            }

            return status;
        }

        #endregion

        #region Implementacja IGettingUPO

        /// <summary>
        /// Dodaje UPO do pakietu
        /// </summary>
        /// <param name="xmlUpoPath">Ścieżka do pliku UPO</param>
        /// <returns>Status operacji</returns>
        public async Task<Status> PackageAddUpo(string xmlUpoPath)
        {
            var status = new Status(true);

            try
            {
                var upo = upoProvider.UrzedowePotwierdzenieOdbioru(xmlUpoPath, NHibernateSessionManager.Instance);

                bool blad;

                // blad is true when the UPO carries an error entry, and in that case the helper's
                // status is returned directly, even if its Success is true.
                var result = DodajUpoDoDokumentu(xmlUpoPath, out blad);

                if (blad || !result.Success)
                {
                    return result;
                }

                // The helper has already stored and saved the date and flag; here the record is
                // saved again, the same values are assigned in memory only when that save
                // succeeds, and a failed save returns a status with no message.
                if (DokumentZarzadzanie.DokumentEdycja(DokumentZaznaczony))
                {
                    DokumentZaznaczony.DataWyslania = upo.DataWplyniecia;
                    DokumentZaznaczony.UzupelnionoUpo = true;
                }
                else
                {
                    return new Status(false);
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "Wystąpił błąd podczas dodawania urzędowego poświadczenia odbioru (UPO)!";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Sprawdza czy pakiet ma dodane UPO
        /// </summary>
        /// <returns>
        /// True - UPO zostało dodane do pakietu
        /// </returns>
        public bool PackageHasAttachedUpo()
        {
            // Returns false when no document is selected.
            return DokumentZaznaczony != null && DokumentZaznaczony.UzupelnionoUpo;
        }

        /// <summary>
        /// Zapisuje dane UPO w zaznaczonym dokumencie
        /// </summary>
        /// <param name="xmlUpoPath">Ścieżka do pliku UPO</param>
        /// <param name="blad">Znacznik błędu odczytany z UPO</param>
        /// <returns>Status operacji</returns>
        private Status DodajUpoDoDokumentu(string xmlUpoPath, out bool blad)
        {
            // As an out parameter, blad must be set before any return; it stays false when no UPO
            // is read or an exception occurs.
            blad = false;
            var status = new Status(true);

            try
            {
                blad = false;

                var upo = upoProvider.UrzedowePotwierdzenieOdbioru(xmlUpoPath, NHibernateSessionManager.Instance);

                // When no UPO is obtained, the document is left unchanged and success is returned.
                if (upo != null)
                {
                    // Any non-empty Blad marks an error, but the receipt date and flag are still
                    // stored in that case.
                    blad = upo.Blad != null && upo.Blad.Length > 0;

                    DokumentZaznaczony.DataWyslania = upo.DataWplyniecia;
                    DokumentZaznaczony.UzupelnionoUpo = true;

                    if (!DokumentZarzadzanie.DokumentEdycja(DokumentZaznaczony))
                    {
                        status.Success = false;
                    }
                }
            }
            catch (Exception ex)
            {
                status.Success = false;
                status.Message = "Wystąpił błąd podczas dodawania urzędowego poświadczenia odbioru (UPO)!";
                status.Details = ex.ErrorInfo();
            }

            return status;
        }

        #endregion

        #region Urząd skarbowy

        /// <summary>
        /// Any exception is swallowed and the DokumentEdycja result is ignored, so the caller never
        /// learns whether the tax office was saved.
        /// </summary>
        private void UstawUrzadSkarbowy(DictionaryValue urzadSkarbowy)
        {
            try
            {
                DokumentZaznaczony.UrzadSkarbowySlownikEsp = urzadSkarbowy;
                DokumentZarzadzanie.DokumentEdycja(DokumentZaznaczony);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns null when reading the selected document's tax office throws.
        /// </summary>
        private DictionaryValue PobierzUrzadSkarbowy()
        {
            DictionaryValue urzadSkarbowy = null;

            try
            {
                urzadSkarbowy = DokumentZaznaczony.UrzadSkarbowySlownikEsp;
            }
            catch
            {
            }

            return urzadSkarbowy;
        }

        #endregion

        #region Zapis pakietu

        /// <summary>
        /// Zapisuje pakiet
        /// </summary>
        /// <param name="autozapis">True - pakiet nie zostaje oznaczony jako zapisany</param>
        /// <param name="usunNieistniejacePliki">True - usuwa z pakietu pliki nieistniejących formularzy</param>
        /// <returns>True - pakiet został zapisany</returns>
        private bool ZapiszPakiet(bool autozapis, bool usunNieistniejacePliki)
        {
            // The print document is cleared first, even when no package is loaded.
            DokumentDoWydrukuWyczysc();

            if (pakietDokumentow == null)
            {
                return false;
            }

            // The wait cursor is reset in the finally block on every exit path, including early
            // returns.
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                // The scroll viewer is passed to UstawFocus before recalculation and writing; the
                // order of these steps is kept as shown.
                UstawFocus(scrollViewer);

                if (printingProvider != null)
                {
                    // Every form is recalculated before the file list is gathered and the form
                    // data is written.
                    printingProvider.PrzeliczWszystkieDruki();
                }

                // The list of files to save is taken before the form data and XML are written, and
                // it is later passed to UpdateZip.
                var plikiDoZapisu = pakietDokumentow.FilesToSave();

                // printingProvider is guarded by a null check just above but is used here without one.
                if (!printingProvider.SaveFormsData().Success)
                {
                    Error.Show("Wystąpił błąd podczas zapisywania pakietu!", this);
                    return false;
                }

                // An autosave leaves WasSaved unchanged.
                if (!autozapis)
                {
                    pakietDokumentow.WasSaved = true;
                }

                MinAppVersionHelper.UpdateMinimalAppVersions(pakietDokumentow);

                // The package configuration is written as XML into the extracted folder, under the
                // file name from Ustawienia.PackageConfigFile, before the archive is updated.
                if (!pakietDokumentow.ToXML(Path.Combine(pakietDokumentow.PathToExtractedPackage, Ustawienia.PackageConfigFile)).Success)
                {
                    Error.Show("Wystąpił błąd podczas zapisywania pakietu!", this);
                    return false;
                }

                // With an empty list, UpdateZip gets nothing to remove unless cleanup was
                // requested.
                var plikiDoUsuniecia = new List<string>();

                if (usunNieistniejacePliki)
                {
                    plikiDoUsuniecia = pakietDokumentow.RemoveNonExistentFilesAndFoldersRelatedWithFormsAndGetFilePaths();
                }

                // Updates the archive at PathToPackageFile with the saved files and the removal
                // list, based on the extracted package folder and using the temporary path from
                // the settings.
                var status = new Pakowanie(Ustawienia.SciezkaTymczasowa).UpdateZip(pakietDokumentow.PathToPackageFile, plikiDoZapisu, plikiDoUsuniecia, pakietDokumentow.PathToExtractedPackage);

                if (!status.Success)
                {
                    Error.Show("Wystąpił błąd podczas aktualizacji archiwum pakietu!", status.Message, this);
                    return false;
                }

                // Reached only after the archive update succeeds; clearing these flags means forms
                // and attachment files changed before this save are no longer marked as modified.
                Package.GetPackageForms().Where(f => f.DrukBylModyfikowany).ToList().ForEach(f => f.DrukBylModyfikowany = false);

                Package.GetPackageForms()
                    .Where(f => f.FinancialStatementAdditionalInformation != null)
                    .SelectMany(f => f.FinancialStatementAdditionalInformation.Entries)
                    .Where(e => e.File != null && e.File.FileHasChanged)
                    .ToList()
                    .ForEach(e => e.File.FileHasChanged = false);

                // The removed and added form lists are emptied so they record only changes made
                // after this save, and a null list is skipped.
                var usunieteFormularze = Package.RemovedForms;

                if (usunieteFormularze != null)
                {
                    usunieteFormularze.Clear();
                }

                var dodaneFormularze = Package.AddedForms;

                if (dodaneFormularze != null)
                {
                    dodaneFormularze.Clear();
                }

                UstawStan(false);

                return true;
            }
            catch (Exception ex)
            {
                // Any exception shows only its message, returns false and still restores the
                // cursor.
                Error.Show("Nie udało się zapisać pakietu!", ex.Message, this);
                return false;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        #endregion

        #region Drzewo formularzy

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var treeView = sender as TreeView;

            if (treeView != null)
            {
                // Only PackageForm nodes respond, and other selected items are ignored.
                var formularz = treeView.SelectedItem as PackageForm;

                if (formularz != null && pakietDokumentow != null)
                {
                    // The form is fetched from the loaded package by Id instead of using the tree
                    // item itself, and that package instance is shown.
                    var formularzPakietu = pakietDokumentow.GetPackageForm(formularz.Id);
                    UmiescNowaStrone(formularzPakietu);
                }
            }
        }

        #endregion
    }
}
