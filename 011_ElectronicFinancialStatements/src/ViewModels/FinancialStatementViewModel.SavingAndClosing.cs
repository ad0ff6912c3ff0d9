/*
 * Decides when the financial statement package can be saved, sent to KAS, polled for its UPO or
 * have its window closed, and carries out those actions. All three Can predicates refuse while a
 * send or a status/UPO check is in progress. Before sending, ValidateBeforeSendingToKas runs a
 * fixed chain of checks and stops at the first failure. GenerateFinishRequest builds, validates
 * and saves the finish request XML. After a successful save, RefreshStatusMessage records how far
 * the package has progressed. The remaining members open configured web addresses, export a PDF
 * and forward property-change notifications from source objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using DrukProject.Deklaracje;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using DrukProject.Entities.Package;
using DrukProject.Entities.Package.Saving;
using ElectronicFinancialStatements.Helpers;
using ElectronicFinancialStatements.KasApi;
using Nordazo.XmlTools.Signatures;
using StatusOperacji;
using WPFMessages;
using WPFMessages.Enums;
using DrukProject.ElectronicFinancialStatements.Formulas;
using ElectronicFinancialStatements.KasApi.ApiFiles.FinishRequest;
using ElectronicFinancialStatements.Signing;
using WzoryDrukowUstawienia;

namespace ElectronicFinancialStatements.ViewModels
{
    public partial class FinancialStatementViewModel : INotifyPropertyChanged
    {
        private Status AddPackageReferenceNumber(string referenceNumber)
        {
            return _manageFinancialStatementStatus.PackageAddReferenceNumber(referenceNumber);
        }

        /// <summary>
        /// Sending needs an init request XML with at least one signature; the null check comes
        /// first so that Any is never called on null.
        /// </summary>
        private bool CanSendKasPackage()
        {
            return InitRequestXmlFileExists
                && InitRequestSignatures != null
                && InitRequestSignatures.Any()
                && !CheckingStatusAndGettingUpoIsInProgress
                && !SendingKasPackageIsInProgress;
        }

        /// <summary>
        /// Reads the signatures from the file of the given kind, then compares their signature
        /// methods with the required algorithm URL. A failing status is returned unchanged, so the
        /// caller can wrap its message with its own context.
        /// </summary>
        private Status CheckFileSignatures(FileKind fileKind)
        {
            SignerXadesEnveloped signer = new SignerXadesEnveloped();
            string filePath = _filesManager.GetPathToTheFinancialStatementFile(fileKind);
            List<string> signatureMethods;
            Status status = signer.GetSignaturesFromXmlDocument(filePath, out signatureMethods);
            if (!status.Success)
            {
                return status;
            }

            status = signer.CheckIfSignaturesHaveCorrectSignatureMethod(signatureMethods, GetRequiredXmlSignatureAlgorithmUrl());
            if (!status.Success)
            {
                return status;
            }

            return new Status(true);
        }

        /// <summary>
        /// The checks run in order: not already sent, statement signatures, init request
        /// signatures, approval date, metric structure, then file size. The first failure is
        /// returned with the inner status message as detail, so later checks don't run. For
        /// example, an unsigned init request is reported even when the approval date is also
        /// missing.
        /// </summary>
        private Status ValidateBeforeSendingToKas()
        {
            // An existing KAS reference number means the package was already submitted, so sending
            // again is refused before any file is read.
            if (KasApiReferenceNumberExists)
            {
                return new Status(false, Texts.ElectronicFinancialStatements.KasApiPackageCantBeSendBecauseItsAlreadySend);
            }

            Status signaturesStatus = CheckFileSignatures(FileKind.FINANCIAL_STATEMENT_XML_FILE);
            if (!signaturesStatus.Success)
            {
                return new Status(false, GetPackageCantBeSendBecauseOfSignaturesErrorsText(), signaturesStatus.Message);
            }

            signaturesStatus = CheckFileSignatures(FileKind.INIT_REQUEST_XML_FILE);
            if (!signaturesStatus.Success)
            {
                return new Status(false, Texts.ElectronicFinancialStatements.KasApiPackageCantBeSendBecauseOfInitRequestSignaturesErrors, signaturesStatus.Message);
            }

            DateTime? approvalDate = _filesManager.FinancialStatementApprovalDate;
            if (!approvalDate.HasValue)
            {
                return new Status(false, Texts.ElectronicFinancialStatements.MissingFinancialStatementApprovalDateBeforeSendingToKas);
            }

            string metricFilePath = _filesManager.GetPathToTheFinancialStatementFile(FileKind.FILE_METRIC_XML_FILE);
            // A missing metric file is not a failure here; only an existing file with an outdated
            // structure stops the send.
            if (File.Exists(metricFilePath))
            {
                Status metricStatus = _financialStatementAdvancedGenerator.CheckIfFinancialStatementFileMetricContentHasActualStructure(File.ReadAllText(metricFilePath));
                if (!metricStatus.Success)
                {
                    return new Status(false, GetOldMetricStructureText(), metricStatus.Message);
                }
            }

            string financialStatementFilePath = _filesManager.GetPathToTheFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE);
            Status sizeStatus = _financialStatementFileSizeValidator.CheckFinancialStatementXmlFileMaxSize(financialStatementFilePath);
            if (!sizeStatus.Success)
            {
                return new Status(false, GetStatementXmlFileTooBigText(), sizeStatus.Message);
            }

            return new Status(true);
        }

        /// <summary>
        /// UpoXmlFileExists is always refreshed from disk. UpoFileIsAttached is updated only when
        /// _gettingUpo is set and otherwise keeps its previous value.
        /// </summary>
        private void RefreshUpoFileInfo()
        {
            string upoFilePath = _filesManager.GetPathToTheFinancialStatementFile(FileKind.UPO_XML_FILE);
            UpoXmlFileExists = File.Exists(upoFilePath);
            if (_gettingUpo != null)
            {
                UpoFileIsAttached = CheckIfPackageHasAttachedUpo(_gettingUpo);
            }
        }

        private bool CanGetUpo()
        {
            // A UPO can only be requested once a reference number exists, that is, after a
            // successful send.
            return KasApiReferenceNumberExists && !CheckingStatusAndGettingUpoIsInProgress && !SendingKasPackageIsInProgress;
        }

        /// <summary>
        /// Builds the finish request from the reference number and the source file names of the
        /// plain and encrypted ZIP files, serializes it, validates it against the XSD and saves it.
        /// The status starts as a failure so that every early return reports one.
        /// </summary>
        private Status GenerateFinishRequest(string referenceNumber)
        {
            Status status = new Status(false);
            FinishRequest finishRequest = _financialStatementAdvancedGenerator.CreateFinishRequest(
                referenceNumber,
                _filesManager.GetFinancialStatementFile(FileKind.ZIP_FILE_WITH_STATEMENT_AND_METRIC).File.SourceFileName,
                _filesManager.GetFinancialStatementFile(FileKind.ENCRYPTED_ZIP_FILE_WITH_STATEMENT_AND_METRIC).File.SourceFileName);
            if (finishRequest == null)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.KasApiCreatingFinishRequestObjectError;
                return status;
            }

            FinancialStatementXmlContentInfo contentInfo;
            status = _financialStatementAdvancedGenerator.GenerateFinishRequestXml(finishRequest, out contentInfo);
            if (!status.Success)
            {
                return status;
            }

            // The XSD is located relative to the directory of the running assembly, not the
            // current working directory.
            string xsdFilePath = KasApiConfiguration.GetPathToTheFinishRequestXsdFile(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            if (!_financialStatementAdvancedGenerator.CheckIfXmlContentIsValid(contentInfo.StatementObjectAsXml, xsdFilePath, contentInfo.PrzestrzenNazw, _xmlXsdValidator, ParentWindow))
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.KasApiFinishRequestXmlFileHasErrors;
                return status;
            }

            // On success, the message from SaveFinishRequestXml is replaced with the "created"
            // text; a failed save keeps its own message.
            status = SaveFinishRequestXml(_filesManager, contentInfo);
            if (status.Success)
            {
                status.Success = true;
                status.Message = GetFinishRequestXmlFileHasBeenCreatedText();
            }

            return status;
        }

        /// <summary>
        /// An empty property name is raised before and after the forwarded notification; under the
        /// INotifyPropertyChanged convention, an empty name tells bindings that every property of
        /// this object may have changed.
        /// </summary>
        private void HandleSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(this, "");
            OnPropertyChanged(sender, e.PropertyName);
            OnPropertyChanged(this, "");
        }

        private bool CanSavePackage()
        {
            // Saving is offered only when there are unsaved changes and no KAS operation is
            // running.
            return ThereAreChangesToSave && !CheckingStatusAndGettingUpoIsInProgress && !SendingKasPackageIsInProgress;
        }

        private bool SavePackage()
        {
            // The status message is refreshed only after a successful save, so a failed save
            // leaves the previous message in place.
            bool saved = _packageSaver.SavePackage(true, true);
            if (saved)
            {
                RefreshStatusMessage();
            }
            return saved;
        }

        private void RefreshStatusMessage()
        {
            // Once the package has a reference number, the stored message is left untouched.
            if (KasApiReferenceNumberExists)
            {
                return;
            }

            // The most advanced stage wins: signed init request, then init request, then signed
            // statement, then statement XML. If none applies, an empty message is stored. For
            // example, an unsigned init request together with a signed statement gives
            // XmlInitGeneratedContent.
            string message = string.Empty;
            if (InitRequestSignatures != null && InitRequestSignatures.Any())
            {
                message = GetXmlInitGeneratedContentSignedText();
            }
            else if (InitRequestXmlFileExists)
            {
                message = Texts.ElectronicFinancialStatements.XmlInitGeneratedContent;
            }
            else if (FinancialStatementSignatures != null && FinancialStatementSignatures.Any())
            {
                message = Texts.ElectronicFinancialStatements.XmlGeneratedContentSigned;
            }
            else if (FinancialStatementXmlFileExists)
            {
                message = GetXmlGeneratedContentText();
            }

            DocumentUpdateDatabase(null, message);
        }

        private void OnPackageHasChangesToSave(object sender, PackageHasChangesToSaveEventArgs e)
        {
            // The flag is recomputed from the event data each time rather than simply set to true.
            ThereAreChangesToSave = CheckIfThereAreChangesToSave(e);
        }

        private bool CanCloseWindow()
        {
            bool canClose = false;
            bool continueClosing = true;
            // While a send is in progress, the window closes only if the user explicitly answers
            // Yes; any other answer keeps it open.
            if (SendingKasPackageIsInProgress
                && Question.Show(Texts.ElectronicFinancialStatements.DoYouWantToCloseWindowWhileSendingKasPackage, ParentWindow).ResponseEnum != ResponseEnum.Yes)
            {
                continueClosing = false;
            }

            if (!continueClosing)
            {
                return canClose;
            }

            // With nothing to save, the window closes without asking.
            if (!ThereAreChangesToSave)
            {
                return true;
            }

            ResponseEnum response = Question.Show(GetUnsavedDataBeforeCloseText(), true, "", ParentWindow).ResponseEnum;
            if (response == ResponseEnum.Yes)
            {
                // Yes saves first and closes only if the save succeeds; otherwise the error is
                // shown and the window stays open.
                if (SavePackage())
                {
                    return true;
                }

                Error.Show(GetGeneralErrorWhileSavingDataText(), ParentWindow);
                return canClose;
            }

            // No closes without saving; any other response keeps the window open.
            if (response == ResponseEnum.No)
            {
                canClose = true;
            }

            return canClose;
        }

        private void EmptyAction()
        {
        }

        private void OpenAddress(string address)
        {
            // A null or empty address is ignored silently.
            if (string.IsNullOrEmpty(address))
            {
                return;
            }

            try
            {
                // Any exception from starting the process is caught and shown as a generic
                // address-opening error, so it never reaches the caller.
                Process.Start(new ProcessStartInfo(address));
            }
            catch
            {
                Error.Show(GetWebAddressOpeningErrorText(), ParentWindow);
            }
        }

        /// <summary>
        /// Saves the PDF of the package's forms (the copy for the tax office or the budget
        /// establishment's supervising body) where the user chooses.
        /// </summary>
        private void ExportFinancialStatementToPdfDocument()
        {
            // The Windows Forms dialog is limited to PDF files, starts with the configured default
            // file name and is disposed by the using block.
            using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", FileName = ElectronicFinancialStatementSettings.AutoGeneratedPdfFileName })
            {
                // Cancelling the dialog returns without generating anything or showing a message.
                if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                // A confirmation is shown only on success; a false result from GeneratePdf
                // produces no message here.
                if (_financialStatementAdvancedGenerator.GeneratePdf(saveFileDialog.FileName, false))
                {
                    Information.Show(Texts.ElectronicFinancialStatements.PdfForUsHasBeenExported, ParentWindow);
                }
            }
        }

        /// <summary>
        /// Each of these three helpers passes a configured address to OpenAddress, so an empty
        /// setting does nothing.
        /// </summary>
        private void OpenKrsSendingInformation()
        {
            OpenAddress(ElectronicFinancialStatementSettings.KrsSendingInformationAddress);
        }

        private void OpenSignDocumentWithTrustedProfileInformation()
        {
            OpenAddress(ElectronicFinancialStatementSettings.MinisterstwoCyfryzacjiSignDocumentWithPzAddress);
        }

        private void OpenKrsGovLogin()
        {
            OpenAddress(ElectronicFinancialStatementSettings.KrsGovLoginAddress);
        }

        /// <summary>
        /// Unlike HandleSourcePropertyChanged, this handler raises the empty-name notification only
        /// after forwarding, not before.
        /// </summary>
        private void HandleSecondSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(sender, e.PropertyName);
            OnPropertyChanged(this, "");
        }

        /// <summary>
        /// Behaves the same as HandleSecondSourcePropertyChanged: it forwards the change, then
        /// raises one empty-name notification for this object.
        /// </summary>
        private void HandleThirdSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(sender, e.PropertyName);
            OnPropertyChanged(this, "");
        }
    }
}
