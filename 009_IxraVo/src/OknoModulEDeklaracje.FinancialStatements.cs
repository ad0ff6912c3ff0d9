/*
 * Handles the financial-statement side of the declarations window: exporting package forms or a
 * UPO to PDF, gathering XML signatures for that export, and wiring the window's commands to their
 * handlers. A PDF export runs in order: choose the text provider, get a path (from the caller or a
 * save dialog), build the footer and, for a form export, the signatures, ask the exporter factory
 * for an exporter, then run it in a modal export window. Explicit interface implementations
 * forward calls from other components to the window's own methods. Handlers share the selected
 * document (DokumentZaznaczony), the current Package and the package forms tree view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EksportDrukow.Exporters;
using ExceptionExtensionProject;
using BazaKontrahentowProject.Entities;
using System.Windows.Input;
using Nordazo.XmlTools.Signatures;
using WzoryDrukowDrukowanie;
using DostawcaDrukowProject.Entities;
using System.Threading.Tasks;
using WzoryDrukowMechanizmy;
using EksportDrukow.Signatures;
using EksportDrukow.Windows;
using System.IO;
using StatusOperacji;
using WzoryDrukowUstawienia;
using ElectronicFinancialStatementsManageAdditionalInformation.Views;
using DrukProject;
using System.ComponentModel;
using System.Windows.Documents;
using System.Xml.Serialization;
using System.Xml.Schema;
using ElectronicFinancialStatements;
using System.Runtime.CompilerServices;
using Nordazo.XmlTools;
using WpfHelper;
using FileLockerProject;
using Microsoft.Win32;
using WPFMessages;
using DrukProject.Enums;
using IxraVo.Klasy;
using WzoryDrukowPakowanie;
using DrukProject.ElectronicFinancialStatements;
using DrukProject.ElectronicFinancialStatements.Enums;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using BazaKontrahentowProject.Enums;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Saving;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;
using Nordazo.InternetConnection;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using System.Security.Cryptography;
using EksportDrukow.Enums;
using System.Collections;
using Xceed.Wpf.Toolkit;
using BraneTorSharedResources;
using IxraVo.Export;


namespace IxraVo
{
    /// <summary>
    /// Logika interakcji dla klasy OknoModulEDeklaracje.xaml
    /// </summary>
    public partial class OknoModulEDeklaracje : Window, INotifyPropertyChanged, IDisposable, IPackageSaver, ElectronicFinancialStatements.ExportPdf.IFormsPdfExporter, IManageFinancialStatementStatus, IGettingUpo
    {
        /// <summary>
        /// Returns true only when the export window's dialog result is true; a null package, a
        /// cancelled dialog or an exception all give false. With quietMode set, the success message
        /// is skipped but errors are still shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ExportPackageFormToPdf(string destinationFilePath, Package package, DostawcaDrukow formsProvider, ExportType exportType, bool exportAdditionalInformation, bool quietMode)
        {
            // Returns before the wait cursor is set, so nothing has to be restored here.
            if (package == null)
            {
                return false;
            }
            EksportDrukow.Interfaces.ITextsProvider exportTextsProvider;
            // A plain form export uses the window's own texts provider and a UPO export gets a new
            // UpoExportTextsProvider; any other export type leaves the provider null.
            switch (exportType)
            {
                case ExportType.ExportPdf:
                    exportTextsProvider = textsProvider;
                    break;
                case ExportType.ExportUpoPdf:
                    exportTextsProvider = new UpoExportTextsProvider();
                    break;
                // With a null provider, the export window gets null progress texts and no
                // completion message is shown.
                default:
                    exportTextsProvider = null;
                    break;
            }
            //true jeśli udało się eksportowanie pomyślnie przeprowadzić        
            bool czyEksportPrzebiegLPoprawnie = false;
            try
            {
                //blokujemy okno programu na czas wykonywania czynnosci
                Mouse.OverrideCursor = Cursors.Wait;
                // The save dialog is used only when the caller passes no path; the
                // IFormsPdfExporter entry point can pass one and skip it.
                if (string.IsNullOrEmpty(destinationFilePath))
                {
                    using (System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog())
                    {
                        string typeInFileName = string.Empty;
                        // The suggested file name is the main form's display name for a form
                        // export and "Upo" for a UPO export; other export types leave it empty.
                        switch (exportType)
                        {
                            //eksport podstawowego formularza
                            case ExportType.ExportPdf:
                                // The main form's display name is stripped of special characters
                                // so it can serve as the suggested file name.
                                typeInFileName = WzoryDrukowMechanizmy.DrukProgramMechanizmy.RemoveSpecialCharacters(package.GetMainForm().NameToDisplay);
                                break;
                            //eksport upo formularza
                            case ExportType.ExportUpoPdf:
                                typeInFileName = "Upo";
                                break;
                        }


                        // The filter takes the form "description|*extension", so only the PDF
                        // extension from the settings is offered.
                        saveFileDialog.FileName = typeInFileName;
                        saveFileDialog.Filter = Ustawienia.PlikPdfRozszerzenieOpis + "|*" + Ustawienia.PlikPdfRozszerzenie;
                        //sprawdzamy czy pokazano okno dialogowe i wybrano opcje zapisu
                        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog.FileName))
                        {
                            //jesli wybrano
                            destinationFilePath = saveFileDialog.FileName;
                        }
                    }
                }

                // Covers both a cancelled dialog and an OK with an empty name; the finally block
                // still restores the cursor on this early return.
                if (string.IsNullOrEmpty(destinationFilePath))
                {
                    //nie wybrano pliku
                    return false;
                }

                //tworzenie katalogu, jeśli nie istnieje
                if (!Directory.Exists(Path.GetDirectoryName(destinationFilePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(destinationFilePath));
                }

                //pobranie texstów na stopkę
                string footer = DrukowanieStopka.DrukStopkaTresc(vosDgQEilQ,
                    LFGDATJIfa,
                    mUPDF0E0xh,
                    sulDDVHhyr,
                    KhVDbjeNgU);
                //pobranie manera podpisu
                IEnumerable<DocumentSignatures> frmSignatures = null;
                // Signatures are collected only for a form export; a UPO export passes null
                // signatures to the factory.
                if (exportType == ExportType.ExportPdf)
                {
                    frmSignatures = GetSignatures();
                }
                //wyszukujemy eksporter formularzy
                DrukProject.Enums.FormatDruku exportFormat = FormatDruku.PDF;
                // The factory gets the texts provider, package, forms provider, footer, PDF
                // format, export type, the additional-information flag and the signatures, and
                // returns the exporter that the export window runs.
                IFormsExporter exporter = EksportDrukow.Exporters.FormsExporterFactory.GetExporter(
                    exportTextsProvider, package, formsProvider, footer, exportFormat,
                    null, exportType, exportAdditionalInformation, frmSignatures);

                // Both progress texts are null-guarded because the texts provider is null for
                // export types other than the two handled ones.
                EksportDrukow.Windows.OknoEksportDrukow oknoEksportDrukow = new EksportDrukow.Windows.OknoEksportDrukow(
                    destinationFilePath, exporter, (exportTextsProvider != null) ? exportTextsProvider.TrwaEksport(exportFormat.ToString()) : null, (exportTextsProvider != null ? exportTextsProvider.EksportTrwaPoczekajNaZakonczenie : null));
                // Setting Owner ties the modal export window to this window.
                oknoEksportDrukow.Owner = this;
                bool? czyEksportPrzebieglPoprawnie = oknoEksportDrukow.ShowDialog();

                // A null dialog result, such as a window closed without a result, counts as
                // failure just as false does.
                czyEksportPrzebiegLPoprawnie = czyEksportPrzebieglPoprawnie == true;

                // The completion message needs a successful export, quietMode off and a texts
                // provider to read its text from.
                if (czyEksportPrzebiegLPoprawnie && quietMode == false && exportTextsProvider != null)
                {
                    // pokazanie komunikatu informującego o wykonaniu procedury
                    WPFMessages.Information.Show(exportTextsProvider.EksportZostalZakonczony, this);
                }                
            }
            catch (Exception error)
            {
                // Any exception from the dialog, the folder creation, the factory or the export
                // window is reported here and the method returns false.
                WPFMessages.Error.Show(Properties.Resources.EksportNieUdalo, ExceptionExtension.ErrorInfo(error), this);

                czyEksportPrzebiegLPoprawnie = false;
            }
            finally
            {
                // Runs on every path out of the try, including the early return when no file was
                // chosen, so the wait cursor never stays on.
                Mouse.OverrideCursor = null;
            }
            return czyEksportPrzebiegLPoprawnie;
        }

        /// <summary>
        /// Metoda wypełnia listę z manerami podpisu dokumentu
        /// </summary>
        /// <returns>Lista podpisów dokumentów</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<DocumentSignatures> GetSignatures()
        {
            // The result is never null: it holds zero, one or two entries, one per signed file
            // that has signatures.
            var tmpSignaturesList = new List<DocumentSignatures>();
            FilesManager filesManager = null;
            // Only KRS and KAS financial statements pick a files manager; any other declaration
            // type leaves it null, and the empty list is returned.
            switch (DokumentZaznaczony.RodzajDokumentuDeklaracjiEnum)
            {
                case DeclarationType.SPRAWOZDANIE_KRS:
                    filesManager = Package.KrsFilesManager;
                    break;
                case DeclarationType.SPRAWOZDANIE_KAS:
                    filesManager = Package.KasFilesManager;
                    break;
            }
            if (filesManager != null)
            {
                // The financial statement XML is tagged Finstat; a missing file or one without
                // signatures adds nothing.
                string finstatFilePath = filesManager.GetPathToTheFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE);
                DocumentSignatures finstatXmlDocSignatures = SignaturesFromSignedXMLFile(DocumentKind.Finstat, finstatFilePath);
                if(finstatXmlDocSignatures != null) tmpSignaturesList.Add(finstatXmlDocSignatures);

                // The init-request XML is tagged LastDeclaration and is checked the same way.
                string manageAdditionalInfFilePath = filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE);
                DocumentSignatures manageAdditionalInfXmlDocSignatures = SignaturesFromSignedXMLFile(DocumentKind.LastDeclaration, manageAdditionalInfFilePath);
                if (manageAdditionalInfXmlDocSignatures != null) tmpSignaturesList.Add(manageAdditionalInfXmlDocSignatures);
            }
            return tmpSignaturesList;
        }
        /// <summary>
        /// Returns null for an empty path, a file that does not exist, or a file whose signature
        /// list is null or empty; otherwise it wraps the signatures with the given document kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DocumentSignatures SignaturesFromSignedXMLFile(DocumentKind documentKind, string signedXMLFile)
        {
            if (string.IsNullOrEmpty(signedXMLFile)) return null;
            if (!File.Exists(signedXMLFile)) return null;
            IEnumerable<XmlSignatureProperties> tmpSignatures = xmlSignaturesManager.GetSignaturesFromXmlFile(signedXMLFile);
            if (tmpSignatures == null || !tmpSignatures.Any())
            {
                return null;
            }
            return new DocumentSignatures()
            {
                DocumentKind = documentKind,
                Signatures = tmpSignatures
            };
        }

        /// <summary>
        /// Refresh
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EDokumentyZestawienieComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection events raised before the window has loaded are ignored, so the filter is
            // not applied during start-up.
            if (IsLoaded == false)
            {
                return;
            }
            var comboBox = sender as ComboBox;
            if (comboBox == null)
            {
                return;
            }
            // Only CreationDateFilterItem selections change the filter; any other item is ignored.
            CreationDateFilterItem cdfItem = comboBox.SelectedItem as CreationDateFilterItem;
            if (cdfItem == null)
            {
                return;
            }
            // The year filter is set before the list is refreshed so the refresh uses the new
            // year; the selected document is then re-read from the refreshed list.
            gridViewModel.SetYearFilter(cdfItem);

            gridViewModel.RefreshDokuments();
            gridViewModel.RefreshDokuments();
            odswiezZaznaczonyDokument();
        }

        /// <summary>
        /// This command, like the verification-report command, runs EksportujDokument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ZapiszDoPlikuXMLZgodnosciowegoCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            EksportujDokument();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ZapiszJakoOkladkaDialog_Executed(object sender, RoutedEventArgs e)
        {
            // The document must have a reference number; its XML path is built from the
            // declarations folder, the document's Uid as a subfolder, and a file named prefix +
            // Uid + XML extension.
            if (DokumentZaznaczony == null || string.IsNullOrEmpty(DokumentZaznaczony.NrReferencyjny))
                return;

           SaveCoverDialog(Narzedzia.TworzSciezke(ustawieniaEDeklaracje.GetDeclarationsPath(), DokumentZaznaczony.Uid, string.Concat(Ustawienia.PrefiksXml, DokumentZaznaczony.Uid, Ustawienia.XmlExtension)));
        }

        /// <summary>
        /// Lets the user save a copy of the given file (the document's declaration XML) where they choose.
        /// </summary>
        private void SaveCoverDialog(string filePath)
        {
            bool zapisano;
            // The suggested name is the file name without its extension; only a failed status is
            // reported, and a successful save shows nothing.
            StatusOperacji.Status status = SaveSingleFile(filePath, Path.GetFileNameWithoutExtension(filePath), out zapisano);
            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, status.Details, this);
            }
        }

        /// <summary>
        /// The explicit interface members below let other components reach the window's methods
        /// without their names; each one only forwards its arguments and the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IPackageSaver.SavePackage(bool hidden, bool allowToDeleteUnneededFiles)
        {
            return ZapiszPakiet(hidden, allowToDeleteUnneededFiles);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IManageFinancialStatementStatus.DocumentUpdateDatabase(int? statusCode, string statusMessage)
        {
            return ZmienStatusDokumentu(statusCode, statusMessage);
        }
        /// <summary>
        /// This overload also passes a reference number along with the status code and message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IManageFinancialStatementStatus.DocumentUpdateDatabase(int? statusCode, string statusMessage, string referenceNumber)
        {
            return ZmienStatusDokumentu(statusCode, statusMessage, referenceNumber);
        }        
        /// <summary>
        /// The upoAccepted flag comes straight from DodajUpoDoDokumentu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Status IManageFinancialStatementStatus.DocumentUpdateUpoStatusInDatabase(string xmlUpopath, out bool upoAccepted)
        {
            return DodajUpoDoDokumentu(xmlUpopath, out upoAccepted);
        }
        /// <summary>
        /// The task is returned as it is and not awaited, so the caller awaits PackageAddUpo
        /// itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<Status> IGettingUpo.PackageAddUpo(string xmlUpoPath)
        {
            return PackageAddUpo(xmlUpoPath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        Status IManageFinancialStatementStatus.PackageAddReferenceNumber(string referenceNumber)
        {
            return UzupelnijNumerReferencyjny(referenceNumber);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IManageFinancialStatementStatus.DocumentUpdateUsEsp(DictionaryValue urzadSkarbowySlownikEsp)
        {
            UstawUrzadSkarbowy(urzadSkarbowySlownikEsp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        DictionaryValue IManageFinancialStatementStatus.DocumentGetUsEsp()
        {
            return PobierzUrzadSkarbowy();
        }

        /// <summary>
        /// Enabled only when a form is found with additional information attached and the KAS files
        /// manager has a financial statement XML file; a null KasFilesManager makes the ?. chain
        /// null, which disables the command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ZapiszDoPlikuXMLZgodnosciowegoCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var selectedFormInPackage = GetSelectedFormInPackage();
            e.CanExecute = (selectedFormInPackage != null && selectedFormInPackage.FinancialStatementAdditionalInformation != null &&
                Package.KasFilesManager?.GetFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE) != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OknoModulEDeklaracje_UstawInformacjeDodatkoweCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            PokazOknoInformacjiDodatkowych();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DrukProject.Entities.Package.PackageForm GetSelectedFormInPackage()
        {
            // Returns null when there is no package or no tree view; otherwise it returns the
            // selected tree item if that is a PackageForm, falling back to the package's main
            // form.
            if (pakietDokumentow == null)
            {
                return null;
            }
            if (packageFormsTreeView == null)
            {
                return null;
            }
            // Any other selected item, or no selection, gives null here and leads to the main-form
            // fallback.
            DrukProject.Entities.Package.PackageForm selectedForm = packageFormsTreeView.SelectedItem as DrukProject.Entities.Package.PackageForm;
            if (selectedForm == null)
            {
                selectedForm = pakietDokumentow.GetMainForm();
            }
            return selectedForm;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PokazOknoInformacjiDodatkowych()
        {
            // otworzenie okna z informacjami dodatkowymi

            StatusOperacji.Status status;
            DrukProject.Entities.Package.PackageForm selectedFormInPackage = GetSelectedFormInPackage();
            // The only null case is no package or no tree view; the warning tells the user that
            // the additional-information attachment appears on its own after the declaration is
            // generated.
            if (selectedFormInPackage == null)
            {
                WPFMessages.Warning.Show("Po wygenerowaniu deklaracji załącznik 'Informacje dodatkowe' zostanie automatycznie wyświetlony.", this);
                return;
            }
            // The manager returns a status with the window; a failure or a null window shows the
            // status message as information rather than as an error.
            var manageAdditionalInformationWindow = ManageAdditionalInformationWindowManager.GetWindow(Package, selectedFormInPackage,
                sulDDVHhyr, true, out status);
            if (status.Success == false || manageAdditionalInformationWindow == null)
            {
                WPFMessages.Information.Show(status.Message, this);
                return;
            }
            else
            {
                manageAdditionalInformationWindow.Owner = this;
                // The window is modal and owned by this window, so the user returns here after
                // closing it.
                manageAdditionalInformationWindow.ShowDialog();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OknoModulEDeklaracje_UstawInformacjeDodatkoweCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled; the no-form case is handled inside PokazOknoInformacjiDodatkowych
            // with a warning.
            e.CanExecute = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OtworzPlikDodatkowyCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {            
            try
            {
                // The command parameter must be a Document with a File; anything else, or a null
                // additionalDocumentsManager, does nothing and shows no message.
                var document = e.Parameter as DrukProject.ElectronicFinancialStatements.AdditionalDocuments.Document;
                if (additionalDocumentsManager != null)
                {
                    if (document != null && document.File != null)
                    {
                        // The attachment is opened through the KAS files manager, and a failed
                        // status is shown with its details.
                        var status = additionalDocumentsManager.ViewAdditionalDocument(document, Package.KasFilesManager);
                        if (!status.Success)
                        {
                            WPFMessages.Error.Show(status.Message, status.Details, this);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Any exception, including one raised while reaching the package's files manager,
                // is shown as a failure to open the attachment.
                WPFMessages.Error.Show("Nie udało się otworzyć załącznika.", ExceptionExtension.ErrorInfo(error), this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool ElectronicFinancialStatements.ExportPdf.IFormsPdfExporter.ExportPackageFormsToPdf(string destinationFilePath, Package package, DostawcaDrukow formsProvider, bool exportAdditionalInformation, bool quietMode)
        {
            // Callers through the interface always get a plain form export and cannot ask for a
            // UPO export.
            return ExportPackageFormToPdf(destinationFilePath, package, formsProvider, ExportType.ExportPdf, exportAdditionalInformation, quietMode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GenerujRaportZWeryfikacjiCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A financial statement needs a selected document, the flag sulDDVHhyr and a KAS or
            // KRS type; any other document needs the flag and a success code that is not true,
            // which covers both false and null.
            if (DocumentIsFinancialStatement())
            {
                e.CanExecute = (DokumentZaznaczony != null && sulDDVHhyr &&
                    (DokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_KAS ||
                     DokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_KRS));
            }
            else
            {
                e.CanExecute = (DokumentZaznaczony != null && DokumentZaznaczony.KodStatusuSukces != true && sulDDVHhyr);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GenerujRaportZWeryfikacjiCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            EksportujDokument();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SprawdzUpoCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when the selected document has a reference number that is not blank.
            e.CanExecute = (DokumentZaznaczony != null && !string.IsNullOrWhiteSpace(DokumentZaznaczony.NrReferencyjny));
        }

        /// <summary>
        /// The declaration tab opens the document's package (back to the list when it cannot); the UPO saved beside the
        /// declaration (the default path, for a null one) is attached to it as its UPO form, unsaved, and shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void SprawdzUpoCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The tab is switched before the package check, so the declaration tab is shown even
            // when there is no package to work with.
            eDeklaracjeTabControl.SelectedItem = DeklaracjaTabItem;
            if (Package == null)
                return;

            // DownloadUpo is called with a null argument, and the tree view is rebuilt only when
            // the returned status reports success.
            if ((await DownloadUpo(null)).Success)
                UstawTreeView(packageFormsTreeView);
        }
    }
}
