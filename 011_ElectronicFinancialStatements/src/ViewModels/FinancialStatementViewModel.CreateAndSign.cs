/*
 * Creates, removes and signs the electronic financial statement XML and the init request XML for
 * the view model. Can-execute predicates enable commands from file existence and two in-progress
 * flags; each command action first runs a Validate* method, which also refuses once a KAS API
 * reference number exists, then calls the generator, the files manager and a size validator.
 * Failures are shown through WPFMessages with ParentWindow as owner. Creation may produce a
 * temporary PDF attachment, builds the XML, checks its size and content, saves it, and tries to
 * delete the temporary files in a finally block. Both signing commands go through SignXmlFile,
 * which records a signature in the files manager only when the signing dialog reports success.
 */
#region NAMESPACES
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using DrukProject.Deklaracje;
using DrukProject.ElectronicFinancialStatements.ExternalAdditionalFilesToAttach;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using DrukProject.ElectronicFinancialStatements.Formulas;
using ElectronicFinancialStatements.Helpers;
using ElectronicFinancialStatements.Signing.Windows;
using StatusOperacji;
using WPFMessages.Enums;
#endregion

namespace ElectronicFinancialStatements.ViewModels
{
    public partial class FinancialStatementViewModel : INotifyPropertyChanged
    {
        #region COMMANDS CAN EXECUTE

        /// <summary>
        /// Czy można podpisać sprawozdanie finansowe
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanSignFinancialStatement()
        {
            // Disabled when the statement XML is missing or while a status/UPO check or a KAS
            // package send is running, so signing cannot start during either operation.
            if (!FinancialStatementXmlFileExists || CheckingStatusAndGettingUpoIsInProgress)
                return false;

            return !SendingKasPackageIsInProgress;
        }

        /// <summary>
        /// Czy można podpisać plik initrequest.xml
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanSignInitRequestXmlFile()
        {
            // Same gating as statement signing, but keyed on the init request file existing
            // instead of the statement file.
            if (!InitRequestXmlFileExists || CheckingStatusAndGettingUpoIsInProgress)
                return false;

            return !SendingKasPackageIsInProgress;
        }

        /// <summary>
        /// Czy można utworzyć sprawozdanie finansowe
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanCreateFinancialStatement()
        {
            // No file check here: the command stays enabled when a statement XML already exists,
            // and that case is rejected later by ValidateFinancialStatementBeforeCreate with a
            // message.
            return !CheckingStatusAndGettingUpoIsInProgress && !SendingKasPackageIsInProgress;
        }

        /// <summary>
        /// Czy można usunąć sprawozdanie finansowe
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanRemoveFinancialStatementXmlFile()
        {
            // Removal needs an existing statement file and neither background operation running.
            if (!FinancialStatementXmlFileExists || CheckingStatusAndGettingUpoIsInProgress)
                return false;

            return !SendingKasPackageIsInProgress;
        }

        /// <summary>
        /// Czy można usunąć plik initrequest.xml
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanRemoveInitRequestXmlFile()
        {
            // Same rule for the init request file.
            if (!InitRequestXmlFileExists || CheckingStatusAndGettingUpoIsInProgress)
                return false;

            return !SendingKasPackageIsInProgress;
        }

        #endregion

        #region COMMANDS ACTIONS

        /// <summary>
        /// Akcja komendy CreateFinancialStatement
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InvokeCreateFinancialStatementCommand()
        {
            // Validation runs before any temporary file is created, so a sent statement or an
            // existing XML stops here with only an error message.
            Status status = ValidateFinancialStatementBeforeCreate();
            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, ParentWindow);
                return;
            }

            // Every temporary path created below is registered here; the finally block deletes
            // them even after an early return or an exception.
            List<string> temporaryFilesToRemove = new List<string>();

            try
            {
                List<AdditionalFileToAttach> additionAttachments = null;
                // The generator decides whether a generated PDF must be embedded in the XML; if
                // this check fails, no XML is generated and its message and details are shown
                // instead.
                Status statusAfterPdfCheck = _financialStatementAdvancedGenerator.CheckIfFinancialStatementShouldAttachGeneratedPdfToTheXml(out bool shouldGeneratePdf);
                if (statusAfterPdfCheck.Success)
                {
                    if (shouldGeneratePdf)
                    {
                        // The name is the configured temporary folder plus two GUIDs and ".pdf",
                        // e.g. folder + guid1 + guid2 + ".pdf". It is registered for cleanup
                        // before generation so a partly written file is also removed.
                        string pdfPath = WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa + Guid.NewGuid().ToString() + Guid.NewGuid().ToString() + ".pdf";
                        temporaryFilesToRemove.Add(pdfPath);

                        // On a failed PDF generation the method returns without generating XML and
                        // without UpdateFinancialSignatures; the finally block still cleans up.
                        if (!_financialStatementAdvancedGenerator.GeneratePdf(pdfPath, true))
                            return;

                        // The SZB case only changes the attachment's file name and description,
                        // both taken from settings; the list always holds that one PDF entry.
                        bool isForSzb = _financialStatementAdvancedGenerator.CheckIfFinancialStatementIsForSzb();
                        additionAttachments = new List<AdditionalFileToAttach>() { new AdditionalFileToAttach() { FilePath = pdfPath, SourceFileName = isForSzb ? WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.AutoGeneratedPdfFileNameForSzbToAddToAttachments : WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.AutoGeneratedPdfFileNameToAddToAttachments, Description = isForSzb ? WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.AutoGeneratedPdfFileDescriptionForSzb : WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.AutoGeneratedPdfFileDescription } };
                    }

                    // additionAttachments is still null here when no PDF was required, and the
                    // generator receives that null.
                    status = _financialStatementAdvancedGenerator.GenerateFinancialStatementXml(additionAttachments, out FinancialStatementXmlContentInfo xmlContentInfo);
                    if (status.Success)
                    {
                        // The size check runs before the content validation; only when both pass
                        // is the XML saved. A false result from the content check shows no message
                        // from this method.
                        Status statusAfterSizeCheck = _financialStatementFileSizeValidator.CheckFinancialStatementXmlContentMaxSize(xmlContentInfo.StatementObjectAsXml);
                        if (!statusAfterSizeCheck.Success)
                            WPFMessages.Error.Show(statusAfterSizeCheck.Message, ParentWindow);
                        else if (_financialStatementAdvancedGenerator.CheckIfFinancialStatementXmlContentIsValid(xmlContentInfo.StatementObjectAsXml, xmlContentInfo.PrzestrzenNazw, _xmlXsdValidator, ParentWindow))
                        {
                            // Saving happens only after both checks, so an oversized or invalid
                            // statement never reaches the file store through this path.
                            status = _filesManager.SaveNewFinancialStatementAsXmlFile(xmlContentInfo);
                            if (!status.Success)
                                WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.GeneralErrorWhileGeneratingXmlFile, status.Message, ParentWindow);
                        }
                    }
                    else
                        WPFMessages.Error.Show(status.Message, status.Details, ParentWindow);
                }
                else
                    WPFMessages.Error.Show(statusAfterPdfCheck.Message, statusAfterPdfCheck.Details, ParentWindow);

                // Reached after every handled outcome in the try, including failed generation or
                // validation, so the signature display is refreshed either way; an exception or
                // the early return skips it.
                UpdateFinancialSignatures();
            }
            finally
            {
                if (temporaryFilesToRemove != null && temporaryFilesToRemove.Any())
                {
                    foreach (string temporaryFile in temporaryFilesToRemove)
                    {
                        try
                        {
                            // Each file is handled on its own: the stream is unlocked through
                            // FileLocker before deleting, and any exception is swallowed so one
                            // failure neither stops the remaining deletions nor escapes the
                            // finally block.
                            if (System.IO.File.Exists(temporaryFile))
                            {
                                FileLockerProject.FileLocker.Instancja.UnlockFileStream(temporaryFile);
                                System.IO.File.Delete(temporaryFile);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Akcja komendy RemoveFinancialStatementXmlFile
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InvokeRemoveFinancialStatementXmlFileCommand()
        {
            // Removal needs both a passing validation and an explicit Yes from the user; any other
            // answer leaves everything untouched.
            var status = ValidateBeforeRemove();
            if (status.Success)
            {
                if (WPFMessages.Question.Show(Texts.ElectronicFinancialStatements.QuestionRemoveXml, ParentWindow).ResponseEnum == ResponseEnum.Yes)
                {
                    var file = _filesManager.GetFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE);
                    // A failed removal is only reported; the refresh below still runs.
                    var statusAfterRemove = _filesManager.RemoveGeneralFinancialStatementFile(file);
                    if (!statusAfterRemove.Success)
                        WPFMessages.Error.Show(statusAfterRemove.Message, statusAfterRemove.Details, ParentWindow);

                    // Signatures and the displayed XML are reloaded whatever the removal result,
                    // so the view reflects the actual files.
                    UpdateFinancialSignatures();
                    GetXmlAndDisplayContent(false);
                }
            }
            else
                WPFMessages.Error.Show(status.Message, ParentWindow);
        }

        /// <summary>
        /// Akcja komendy SignFinancialStatement
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InvokeSignFinancialStatementCommand()
        {
            // Besides the sent and missing-file checks, signing the statement is refused once an
            // init request file exists.
            var status = ValidateBeforeSignXml();
            if (status.Success)
            {
                var file = _filesManager.GetFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE);
                // The statement is checked with the statement size validator; signatures are
                // refreshed only when the dialog reports a signature.
                if (SignXmlFile(file, _financialStatementFileSizeValidator))
                {
                    UpdateFinancialSignatures();
                }
            }
            else
                WPFMessages.Error.Show(status.Message, ParentWindow);
        }

        /// <summary>
        /// Akcja komendy SignInitRequestXmlFile
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InvokeSignInitRequestXmlFileCommand()
        {
            // The init request needs only to exist and the statement not to be sent; it is signed
            // with the additional-document size validator.
            var status = ValidateBeforeSignInitRequestXmlFile();
            if (status.Success)
            {
                var file = _filesManager.GetFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE);
                if (SignXmlFile(file, _additionalDocumentFileSizeValidator))
                {
                    // On success the XML content display is reloaded rather than the statement
                    // signatures.
                    GetXmlAndDisplayContent(false);
                }
            }
            else
                WPFMessages.Error.Show(status.Message, ParentWindow);
        }

        #endregion

        #region VALIDATORS

        /// <summary>
        /// Walidacja przed utworzeniem sprawozdania finansowego
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Status ValidateFinancialStatementBeforeCreate()
        {
            // Each validator starts with a successful status and flips it on the first failing
            // check; because checks are chained with else-if, only one message is ever returned.
            Status status = new Status(true);

            // A stored KAS API reference number takes precedence over all file checks.
            if (KasApiReferenceNumberExists)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.CreatingXmlFinancialStatementIsImpossibleBecauseItsAlreadySend;
            }
            else if (System.IO.File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE)))
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.CreatingXmlFinancialStatementIsImpossibleBecauseFileExists;
            }
            return status;
        }

        /// <summary>
        /// Walidacja przed usunięciem sprawozdania finansowego
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Status ValidateBeforeRemove()
        {
            // Mirrors the create check with the opposite file rule: removal requires the statement
            // XML to exist.
            Status status = new Status(true);

            if (KasApiReferenceNumberExists)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.RemovingXmlFinancialStatementIsImpossibleBecauseItsAlreadySend;
            }
            else if (System.IO.File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE)) == false)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.RemovingXmlFinancialStatementIsImpossibleBecauseFileDoesntExists;
            }

            return status;
        }

        /// <summary>
        /// Walidacja przed usunięciem pliku pakietu
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Status ValidateBeforeRemoveInitRequestFile()
        {
            // Same pattern for the init request file: refused after sending, or when the file is
            // missing.
            Status status = new Status(true);

            if (KasApiReferenceNumberExists)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.RemovingInitRequestXmlFileIsImpossibleBecauseItsAlreadySend;
            }
            else if (System.IO.File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)) == false)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.RemovingInitRequestXmlFileImpossibleBecauseFileDoesntExists;
            }

            return status;
        }

        /// <summary>
        /// Walidacja przed podpisaniem dokumentu
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Status ValidateBeforeSignXml()
        {
            // Three checks in order. Example: with no reference number, an existing statement and
            // an existing init request file, the third branch fires and the init-request-exists
            // message is returned.
            Status status = new Status(true);

            if (KasApiReferenceNumberExists)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.SigningXmlFinancialStatementIsImpossibleBecauseItsAlreadySend;
            }
            else if (System.IO.File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE)) == false)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.SigningXmlFinancialStatementIsImpossibleBecauseFileDoesntExists;
            }
            else if (System.IO.File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)))
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.SigningXmlFinancialStatementIsImpossibleBecauseInitRequestFileExists;
            }
            return status;
        }

        /// <summary>
        /// Walidacja przed podpisaniem pliku initrequest.xml
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Status ValidateBeforeSignInitRequestXmlFile()
        {
            // Only the sent check and the init request file's existence are tested; the statement
            // file is not checked here.
            Status status = new Status(true);

            if (KasApiReferenceNumberExists)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.SigningInitReuqestXmlFileIsImpossibleBecauseItsAlreadySend;
            }
            else if (System.IO.File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)) == false)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.SigningInitReuqestXmlFileIsImpossibleBecauseFileDoesntExists;
            }
            return status;
        }

        #endregion

        #region EVENT INVOKERS

        /// <summary>
        /// Wywołuje zdarzenie PropertyChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="propertyName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(string propertyName)
        {
            // The single-argument overload always reports this view model as the sender.
            OnPropertyChanged(this, propertyName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(object sender, string propertyName)
        {
            // The handler is copied to a local so a subscriber removed between the null check and
            // the call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler == null)
                return;

            handler(sender, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Podpisuje wskazany plik i ustawia informację o jego podpisaniu
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fileSizeValidator"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SignXmlFile(FinancialStatementFile file, IFinancialStatementFileSizeValidator fileSizeValidator)
        {
            // A file that already holds the maximum number of signatures is rejected before the
            // dialog opens, and false is returned.
            if (_financialStatementAdvancedGenerator.FileHasMaxNumberOfSignatures(_filesManager.GetPathToTheFinancialStatementFile(file)))
            {
                WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.DocumentCanNotBeSignedBeceuseOfMaxNumberOfSignatures, ParentWindow);
                return false;
            }

            // The size validator passed in differs per file kind: _financialStatementFileSizeValidator for the statement and
            // _additionalDocumentFileSizeValidator for the upload request.
            SignXmlWindowViewModel signXmlWindowViewModel = new SignXmlWindowViewModel(_filesManager.GetPathToTheFinancialStatementFile(file),
                _financialStatementAdvancedGenerator, fileSizeValidator);
            // ShowDialog blocks until the signing window closes; setting Owner keeps it above
            // ParentWindow.
            new SignXmlWindow(signXmlWindowViewModel) { Owner = ParentWindow }.ShowDialog();

            // The files manager records the signature only when the dialog reports one, and the
            // same flag is returned so callers decide which view to refresh.
            if (signXmlWindowViewModel.DocumentHasBeenSigned)
                _filesManager.UpdateInformationAboutSignedXmlFile(file);

            return signXmlWindowViewModel.DocumentHasBeenSigned;
        }

        #endregion
    }
}
