/*
 * Copies the selected document's XML to a place the user picks, and opens the UPO, signing and
 * sending windows for declarations and financial statements. EksportujDokument has two paths. A
 * declaration, or a statement with no loaded Package, is copied straight from the declarations
 * folder. A KAS or KRS statement goes through its files manager to zapiszPlikXmlSprawozdania. The
 * WPF command handlers enable export and save from the selected document's success code,
 * sulDDVHhyr and whether it is a financial statement. Each method that opens a window first calls
 * SaveDeclarationFile and stops if it fails, then refreshes packageFormsTreeView when the window
 * closes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Enums;
using BazaKontrahentowProject.Helpers;
using DostawcaDrukowProject.Calculations.Helpers;
using DostawcaDrukowProject.Interfaces;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using IxraVo.eDeklaracjeWebService;
using IxraVo.Klasy;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Saving;
using Nordazo.XmlTools;
using KonfiguracjaUzytkownikaProjekt;
using WPFMessages;
using WzoryDrukowUstawienia;
using StatusOperacji;
using System.Windows.Input;
using IxraVo.Okna;
using IxraVo.Okna.WindowUpo;
using IxraVo.Okna.WindowUpo.Enums;
using ElectronicFinancialStatements.ExportPdf;
using ExceptionExtensionProject;
using Nordazo.InternetConnection;
using WpfHelper;
using System.IO;
using System.Windows.Forms;

namespace IxraVo
{
    public partial class OknoModulEDeklaracje : IPackageSaver, IManageFinancialStatementStatus, IGettingUpo, IFormsPdfExporter
    {
        /// <summary>
        /// Returns a successful status even when the user cancels, so callers must read fileCopied
        /// to learn whether a copy happened. The filter pairs the XML description with the XML
        /// extension, then uses fileTitle as the description for the UPO PDF extension.
        /// </summary>
        private StatusOperacji.Status SaveSingleFile(string sourceFile, string fileTitle, out bool fileCopied)
        {
            // The status starts as success and only the catch below turns it into a failure.
            var status = new StatusOperacji.Status(true);

            fileCopied = false;
            var destinationFile = string.Empty;

            try
            {
                using (var saveFileDialog = new SaveFileDialog
                {
                    Filter =
                        string.Concat(Ustawienia.PlikXmlRozszerzenieOpis, @"|*.", Ustawienia.PlikXmlRozszerzenie, @"|",
                            fileTitle,
                            @"|*.", Ustawienia.PlikUpoPdfRozszerzenie),
                    CheckPathExists = true,
                    FileName = fileTitle
                })
                {
                    // Cancelling leaves destinationFile empty, which skips the copy.
                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        destinationFile = saveFileDialog.FileName;
                    }

                    if (!string.IsNullOrEmpty(destinationFile))
                    {
                        // The third argument overwrites an existing file at the chosen path.
                        System.IO.File.Copy(sourceFile, destinationFile, true);
                        // Set only after the copy returns, so a throwing copy leaves fileCopied
                        // false and the status failed.
                        fileCopied = true;
                    }
                }
            }
            catch (Exception exc)
            {
                status.Success = false;
                status.Message = @"Podczas kopiowania pliku wystpił błd";
                status.Details = exc.ErrorInfo();
            }

            return status;
        }

        /// <summary>
        /// Does nothing without a selected document; every error is caught and shown in a message
        /// box, so nothing propagates to the command handler.
        /// </summary>
        private void EksportujDokument()
        {
            if (dokumentZaznaczony == null)
                return;

            try
            {
                // Takes the direct-copy path. The source is <declarations
                // path>\<Uid>\<prefix><Uid>.xml, so a Uid of "abc" gives <declarations
                // path>\abc\<prefix>abc.xml.
                if (!DocumentIsFinancialStatement() || Package == null)
                {
                    string sourceFileString =
                        Path.Combine(
                            ustawieniaEDeklaracje.GetDeclarationsPath(),
                            dokumentZaznaczony.Uid,
                            string.Concat(Ustawienia.PrefiksPlikuDokumentu, dokumentZaznaczony.Uid, @".xml"));

                    // A missing source file stops the export before any dialog opens, and the
                    // message includes the path it looked for.
                    if (!File.Exists(sourceFileString))
                    {
                        WPFMessages.Information.Show(@"Wystąpił nieoczekiwany błąd. Eksport nie powiódł się " + sourceFileString, this);
                        return;
                    }

                    using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                    {
                        saveFileDialog.Filter = @"Pliki XML|*.xml";

                        string fileName = string.Empty;
                        DeclarationType typDeklaracji = dokumentZaznaczony.RodzajDokumentuDeklaracjiEnum;

                        // Picks the prefix of the suggested file name. Any type or JPK subtype not
                        // listed leaves the prefix empty, so the suggestion is only the timestamp.
                        switch (typDeklaracji)
                        {
                            case DeclarationType.VAT_UE:

                                fileName = "VAT-UE-";
                                break;
                            case DeclarationType.JPK:

                                JpkType typJpk = dokumentZaznaczony.TypDokumentuJPKEnum;

                                switch (typJpk)
                                {
                                    case JpkType.JPK_FA:
                                        fileName = "JPK_FA-";
                                        break;
                                    case JpkType.JPK_MAG:
                                        fileName = "JPK_MAG-";
                                        break;
                                    case JpkType.JPK_MAG_WZ:
                                        fileName = "JPK_MAG_WZ-";
                                        break;
                                    case JpkType.JPK_WB:
                                        fileName = "JPK_WB-";
                                        break;
                                    case JpkType.JPK_KR_PD:
                                        fileName = "JPK_WB-";
                                        break;
                                }
                                break;
                            case DeclarationType.VAT_R:

                                fileName = "VAT-R-";
                                break;
                            case DeclarationType.VAT_Z:

                                fileName = "VAT-Z-";
                                break;
                        }

                        // For VAT_UE the suggestion is "VAT-UE-" followed by the current time as
                        // yyyy-MM-dd_HH-mm-ss. The filter offers only *.xml.
                        saveFileDialog.FileName = (fileName +
                                                   string.Format(@"{0:yyyy-MM-dd_HH-mm-ss}", DateTime.Now));

                        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog.FileName))
                        {
                            try
                            {
                                // The status text is changed and saved through DokumentEdycja only
                                // after the copy succeeds. A copy error is shown here and the
                                // document is left unchanged.
                                File.Copy(sourceFileString, saveFileDialog.FileName, true);
                                WPFMessages.Information.Show(@"Eksport powiódł się", this);
                                dokumentZaznaczony.StatusPrzetworzenia = @"Zaksportowano do XML";
                                DokumentZarzadzanie.DokumentEdycja(dokumentZaznaczony);
                            }
                            catch (Exception ex)
                            {
                                WPFMessages.Error.Show("Wystąpił nieoczekiwany błąd", ex.ErrorInfo(), this);
                            }
                        }
                    }
                    // Ends the direct-copy path so the statement path below does not run.
                    return;
                }

                // The files manager stays null for declaration types other than the KAS and KRS
                // statements. In that case the check below passes and the export goes ahead with a
                // null manager.
                FilesManager filesManager = null;

                // Only KAS and KRS statements get a manager from Package.
                if (DokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_KAS)
                    filesManager = Package.KasFilesManager;
                else if (DokumentZaznaczony.RodzajDokumentuDeklaracjiEnum == DeclarationType.SPRAWOZDANIE_KRS)
                    filesManager = Package.KrsFilesManager;

                // When there is a manager, the statement's XML file must already exist on disk,
                // otherwise the export stops with a message.
                bool correctDocumentFormat = filesManager == null || File.Exists(filesManager.GetPathToTheFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE));

                if (!correctDocumentFormat)
                {
                    WPFMessages.Information.Show(@"Wystąpił nieoczekiwany błąd. Eksport nie powiódł się", this);
                    return;
                }

                // The manager passed on may be null, following the rule in the comment above.
                zapiszPlikXmlSprawozdania(filesManager);
            }
            catch (Exception ex)
            {
                // Catches errors from building paths, checking files and saving the statement.
                WPFMessages.Error.Show("Wystąpił nieoczekiwany błąd", ex.ErrorInfo(), this);
            }

        }

        /// <summary>
        /// Only the left button opens the UPO view in normal mode; other buttons are ignored.
        /// </summary>
        private void ViewDocumentUpo_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
                return;

            SwitchDocumentView(WindowUpoMode.NORMAL);
        }

        private void EditComments_Click(object sender, RoutedEventArgs e)
        {
            SwitchDocumentView(WindowUpoMode.EDIT_COMMENTS);
        }

        /// <summary>
        /// The declaration file is saved before the window opens. A failed save or a null Package
        /// opens nothing. The modal OknoUpo is owned by this window and disposed when it closes.
        /// </summary>
        private void SwitchDocumentView(WindowUpoMode mode)
        {
            if (!SaveDeclarationFile().Success)
                return;

            if (Package == null)
                return;

            using (var okno = new OknoUpo(ustawieniaEDeklaracje, DokumentZaznaczony, Package, DocumentIsFinancialStatement(),
                upoProvider, mode)
            {
                Owner = this
            })
            {
                okno.ShowDialog();
            }
        }

        /// <summary>
        /// A financial statement is enabled by sulDDVHhyr alone, whatever its success code.
        /// Otherwise the command is enabled when nothing is selected, or when the document has no
        /// success code and sulDDVHhyr is true. A declaration whose KodStatusuSukces is true is
        /// therefore disabled.
        /// </summary>
        private void EksportBtn_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DocumentIsFinancialStatement())
            {
                e.CanExecute = sulDDVHhyr;
                return;
            }

            e.CanExecute = DokumentZaznaczony == null || (!DokumentZaznaczony.KodStatusuSukces && sulDDVHhyr);
        }

        private void EksportBtn_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            EksportujDokument();
        }

        /// <summary>
        /// Never enabled for financial statements; other documents follow the same rule as export.
        /// </summary>
        private void SaveToFile_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DocumentIsFinancialStatement())
            {
                e.CanExecute = false;
                return;
            }

            e.CanExecute = DokumentZaznaczony == null || (!DokumentZaznaczony.KodStatusuSukces && sulDDVHhyr);
        }

        /// <summary>
        /// Uses the declaration rule with no special case for statements.
        /// </summary>
        private void ZapisDoXml_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = DokumentZaznaczony == null || (!DokumentZaznaczony.KodStatusuSukces && sulDDVHhyr);
        }

        /// <summary>
        /// The document's XML saved where the user picks: the declaration's XML, or a financial statement's XML file.
        /// </summary>
        private void ZapisDoXml_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            EksportujDokument();
        }

        private void btnSingOrReceipt_Click(object sender, RoutedEventArgs e)
        {
            ShowReceiptOrSigningWindow();
        }

        /// <summary>
        /// Saves first, stops on failure, then calls SendAgainButton_OnClick with true and rebuilds
        /// the tree.
        /// </summary>
        private void RefreshDocumentSigningState()
        {
            if (!SaveDeclarationFile().Success)
                return;

            SendAgainButton_OnClick(true);
            UstawTreeView(packageFormsTreeView);
        }

        /// <summary>
        /// Before any window opens, the connection to the filing service for the declaration type
        /// is checked. The switch reads dokumentZaznaczony, while the null check above covers only
        /// DokumentZaznaczony.
        /// </summary>
        private void ShowReceiptOrSigningWindow()
        {
            if (DokumentZaznaczony == null)
            {
                WPFMessages.Error.Show(@"Nie wybrano dokumentu", this);
                return;
            }

            // An empty address skips the connection check, which then counts as successful. This
            // happens for types not listed, and for a KAS statement when no statements service
            // address is set.
            string serviceAddress = string.Empty;

            switch (dokumentZaznaczony.RodzajDokumentuDeklaracjiEnum)
            {
                case DeclarationType.VAT_UE:
                    serviceAddress = new GateService().Url;
                    break;
                case DeclarationType.JPK:
                case DeclarationType.VAT_R:
                case DeclarationType.VAT_Z:
                    serviceAddress = Ustawienia.AdresBramkiJpk.AbsoluteUri;
                    break;
                case DeclarationType.SPRAWOZDANIE_KAS:
                    Uri financialStatementsAddress = Ustawienia.AdresSerwisuSprawozdan;
                    if (financialStatementsAddress != null)
                        serviceAddress = financialStatementsAddress.GetLeftPart(UriPartial.Authority);
                    break;
            }

            var connectionStatus = new StatusOperacji.Status(true);

            // The check runs only when there is an address.
            if (!string.IsNullOrEmpty(serviceAddress))
                connectionStatus = ConnectionChecker.Instance.CheckConnection(serviceAddress);

            // If the check fails, the connection error is shown and nothing is saved or opened.
            if (!connectionStatus.Success)
            {
                Narzedzia.ShowEDeclarationsConnectionError(this, connectionStatus.Details);
                return;
            }

            // The declaration file is saved only after the connection check passes.
            if (!SaveDeclarationFile().Success)
                return;

            // Statements never open the signing window. upoMissing is true when a reference number
            // exists but the UPO has not been filled in, and that value is passed to
            // SendAgainButton_OnClick.
            if (DocumentIsFinancialStatement())
            {
                bool upoMissing = DokumentZaznaczony != null
                                  && !string.IsNullOrEmpty(DokumentZaznaczony.NrReferencyjny)
                                  && !DokumentZaznaczony.UzupelnionoUpo;

                SendAgainButton_OnClick(upoMissing);
                UstawTreeView(packageFormsTreeView);
                return;
            }

            // The signing window is modal. After it closes, its GuidUpo is kept in guidUpo and the
            // tree is rebuilt.
            using (var okno = new OknoPodpis(dokumentZaznaczony, pakietDokumentow, upoProvider, sulDDVHhyr, packageFormsManipulator, webServicesHelper, ustawieniaEDeklaracje, applicationInfo))
            {
                okno.Owner = this;
                okno.ShowDialog();
                guidUpo = okno.GuidUpo;

                UstawTreeView(packageFormsTreeView);

                // The view switches to the declaration tab only when the processing status equals
                // the configured success status and the UPO is filled in; otherwise the current
                // tab stays selected.
                if (okno.Dokument.KodStatusu != Ustawienia.StatusPoprawnegoPrzetworzeniaDokumentu)
                    return;

                if (!okno.Dokument.UzupelnionoUpo)
                    return;

                eDeklaracjeTabControl.SelectedItem = DeklaracjaTabItem;
                UstawTreeView(packageFormsTreeView);
            }
        }
    }
}
