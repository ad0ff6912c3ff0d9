/*
 * Drives a step-by-step wizard for an electronic financial statement and manages the additional
 * documents and signing-person details that go with it. Navigation is allowed only when
 * StepsManager permits it and no package send or status/UPO check is running. Moving forward first
 * validates the file-adding step, and every move ends by refreshing the data of the step now
 * current. Adding and removing attachments, and adding signature information, are blocked once a
 * reference number exists or the init request XML file is already on disk. Validation failures are
 * shown through Error.Show against ParentWindow, and the operation returns without changing any
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExceptionExtensionProject;
using System.ComponentModel;
using System.Windows;
using System.Text.RegularExpressions;
using System.IO;
using Nordazo.XmlTools.Signatures;
using DrukProject.ElectronicFinancialStatements.Interfaces;
using WPFMessages;
using WPFMessages.Enums;
using System.Windows.Forms;
using ElectronicFinancialStatements.ViewModels.SendingStatus;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments;
using ElectronicFinancialStatements.ViewModels.AlgorithmSteps;
using ElectronicFinancialStatements.ViewModels.AlgorithmSteps.Enums;
using DrukProject.ExternalAttachments.Entities;
using DrukProject.Entities.Package;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using WzoryDrukowUstawienia;
using hKwGNNI01c83D3EPD0;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments.Enums;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using DrukProject.ElectronicFinancialStatements.SignaturesInformation;
using StatusOperacji;

namespace ElectronicFinancialStatements.ViewModels
{
    public partial class FinancialStatementViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Wyświetla zawatość pliku XML z wybranego dla niego źródła danych
        /// </summary>
        /// <param name="forceUsingXmlSourceDataRepetitionFile">Czy ograniczyć się do sprawdzenia istnienia pliku</param>
        private void GetXmlAndDisplayContent(Boolean forceUsingXmlSourceDataRepetitionFile)
        {
            // The path is resolved again and the file is checked again on each call, so
            // InitRequestXmlFileExists always reflects the disk at this moment rather than an
            // earlier result.
            String xmlInitRequestPath = _filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE);

            InitRequestXmlFileExists = File.Exists(xmlInitRequestPath);
            // When true, only the existence flag is refreshed and the detailed info and signatures
            // keep their previous values; RefreshCurrentStep passes true for ADDING_FILES and
            // false for GENERATING_KAS_PACKAGE.
            if (forceUsingXmlSourceDataRepetitionFile)
            {
                return;
            }

            // On a full refresh the file info is rebuilt from the same path, and the signatures
            // are updated only after it has been replaced.
            InitRequestXmlDetailedFileInfo = new FilesInfo.DetailedFileInfo(xmlInitRequestPath);
            UpdateInitRequestSignatures();
        }


        #region StepsManager

        /// <summary>
        /// Warunek dostępności kroków w StepsManager
        /// </summary>
        /// <returns></returns>
        private bool CanMoveToNextStep()
        {
            // StepsManager gets six facts; each signature argument is true only when its
            // collection is non-null and has at least one item. The two in-progress flags veto
            // navigation even when StepsManager allows it, so a running UPO check keeps the result
            // false whatever the step state is.
            if (StepsManager.CanDisplayNextStep(FinancialStatementXmlFileExists, FinancialStatementSignatures != null && FinancialStatementSignatures.Any(),
                    InitRequestXmlFileExists, InitRequestSignatures != null && InitRequestSignatures.Any(),
                    KasApiReferenceNumberExists, UpoXmlFileExists)
                && !CheckingStatusAndGettingUpoIsInProgress && !SendingKasPackageIsInProgress)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Warunek dostępności kroków w StepsManager
        /// </summary>
        /// <returns></returns>
        private bool CanMoveToPreviousStep()
        {
            // Backward movement needs only StepsManager's permission plus the same two in-progress
            // vetoes; file and signature state are not consulted.
            if (StepsManager.CanDisplayPreviousStep() && !CheckingStatusAndGettingUpoIsInProgress && !SendingKasPackageIsInProgress)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Przechodzi do następnego kroku
        /// </summary>
        private void GoToNextStep()
        {
            // Only forward movement is validated, and GoToPreviousStep skips this check. After a
            // successful move, RefreshCurrentStep reloads the data for whichever step StepsManager
            // made current.
            if (IsCurrentStepCorrect())
            {
                StepsManager.MoveToTheNextStep(KasApiReferenceNumberExists);
                RefreshCurrentStep();
            }
        }

        /// <summary>
        /// Sprawdza czy bieżący krok ma poprawe dane
        /// </summary>
        /// <returns></returns>
        private Boolean IsCurrentStepCorrect()
        {
            // Only the ADDING_FILES step has validation rules; every other step kind passes
            // straight away.
            if (StepsManager.CurrentStep.StepKind != StepKind.ADDING_FILES)
            {
                return true;
            }

            // The approval date is required and range-checked only while the init request file is
            // absent; once that file exists, the date is no longer checked here.
            if (!InitRequestXmlFileExists)
            {
                if (!_filesManager.FinancialStatementApprovalDate.HasValue)
                {
                    Error.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.EnterFinancialStatementApprovalDateBeforeNextStep, ParentWindow);
                    return false;
                }

                // Both the entered date and the settings bounds are cut to whole days, so the
                // range is inclusive. An approval entered at 15:30 on the maximal day compares
                // equal to the bound and is accepted.
                DateTime approvalDate = _filesManager.FinancialStatementApprovalDate.Value.Date;
                if (approvalDate < ElectronicFinancialStatementSettings.MinimalFinancialStatementApprovalDate.Date
                    || approvalDate > ElectronicFinancialStatementSettings.MaximalFinancialStatementApprovalDate.Date)
                {
                    Error.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.FinancialStatementApprovalDateHasWrongValue(
                        ElectronicFinancialStatementSettings.MinimalFinancialStatementApprovalDate.Date,
                        ElectronicFinancialStatementSettings.MaximalFinancialStatementApprovalDate.Date), ParentWindow);
                    return false;
                }
            }

            // The subject email address is optional: null, empty or whitespace skips the pattern
            // test, while any other value must match the pattern returned by that call or the step
            // is rejected.
            if (!String.IsNullOrWhiteSpace(_filesManager.SubjectEmailAddress)
                && !Regex.IsMatch(_filesManager.SubjectEmailAddress, cruc6RSiHZWlE0U4l1.LhHLgvbfox(4190)))
            {
                Error.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.FinancialStatementSubjectEmailAddressFormatError, ParentWindow);
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Przechodzi do poprzedniego kroku
        /// </summary>
        private void GoToPreviousStep()
        {
            // No validation is done when going back; KasApiReferenceNumberExists is passed to
            // StepsManager just as it is on a forward move.
            StepsManager.MoveToThePreviousStep(KasApiReferenceNumberExists);
            RefreshCurrentStep();
        }


        #endregion

        /// <summary>
        /// Odświeża dane bieżącego kroku
        /// </summary>
        private void RefreshCurrentStep()
        {
            // Each step kind reloads only what it shows. ADDING_FILES does a check limited to file
            // existence, GENERATING_KAS_PACKAGE does the full reload, and
            // GETTING_DISPLAYING_XML_UPO also clears the messages left by sending. Any other step
            // kind changes nothing.
            switch (StepsManager.CurrentStep.StepKind)
            {
                case StepKind.ADDING_FILES:
                    {
                        GetXmlAndDisplayContent(true);
                        break;
                    }
                case StepKind.CREATING_AND_SIGNING_XML:
                    {
                        UpdateFinancialSignatures();
                        RefreshUpoFileInfo();
                        break;
                    }
                case StepKind.GENERATING_KAS_PACKAGE:
                    {
                        GetXmlAndDisplayContent(false);
                        break;
                    }
                case StepKind.SENDING_KRS:
                    {
                        UpdateFinancialSignatures();
                        break;
                    }
                case StepKind.GETTING_DISPLAYING_XML_UPO:
                    {
                        SendingKasPackageMessages.Clear();
                        RefreshUpoFileInfo();
                        break;
                    }
                default: { break; }
            }
        }

        #region Załączniki

        #region Warunki dostępności funkcji
        /// <summary>
        /// This and the next two conditions check only whether a send or UPO check is running. The
        /// reference-number and init-file rules are applied later, inside the action, through the
        /// Get...Status methods.
        /// </summary>
        private bool AdditionalDocumentAddingConditionIsOk()
        {
            if (CheckingStatusAndGettingUpoIsInProgress || SendingKasPackageIsInProgress)
            {
                return false;
            }
            return true;
        }

        private bool AdditionalDocumentRemovingConditionIsOk()
        {
            if (CheckingStatusAndGettingUpoIsInProgress || SendingKasPackageIsInProgress)
            {
                return false;
            }
            return true;
        }

        private bool AdditionalDocumentEditingConditionIsOk()
        {
            return !CheckingStatusAndGettingUpoIsInProgress && !SendingKasPackageIsInProgress;
        }

        #endregion

        /// <summary>
        /// Status możliwości dodania załącznika
        /// </summary>
        /// <param name="additionalDocumentKind">Rodzaj załącznika który ma zostać dodany</param>
        /// <returns></returns>
        private StatusOperacji.Status GetStatusAddingAdditionalDocument(AdditionalDocumentKind? additionalDocumentKind)
        {
            // The status starts as success, and the checks run in a fixed order: already sent,
            // init file on disk, no kind chosen, then count limit. The first failing check returns
            // with its message. With a limit of 5, a list of 5 documents fails and a list of 4
            // passes; a null or empty list skips the count check.
            StatusOperacji.Status result = new StatusOperacji.Status(true);

            if (KasApiReferenceNumberExists)
            {
                result.Success = false;
                result.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.AddingAdditionalDocumentsIsImpossibleBecauseItsAlreadySend;
                return result;
            }

            // The disk is queried directly instead of reading InitRequestXmlFileExists, so the
            // answer holds even if that flag has not been refreshed since the file appeared.
            if (File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)))
            {
                result.Success = false;
                result.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.AddingAdditionalDocumentsIsImpossibleBecauseInitRequestFileExists;
                return result;
            }

            if (!additionalDocumentKind.HasValue)
            {
                result.Success = false;
                result.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.AdditionalDocumentKindCantBeNull;
                return result;
            }

            if (AdditionalDocuments != null && AdditionalDocuments.Any())
            {
                if (AdditionalDocuments.Count >= ElectronicFinancialStatementSettings.MaxNumberOfAdditionalDocuments)
                {
                    result.Success = false;
                    result.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.ErrorAddingAdditionalDocumentToManyFiles;
                    return result;
                }
            }

            return result;
        }


        /// <summary>
        /// Dodaje dodatkowy załącznik (jeżeli można)
        /// </summary>
        /// <param name="additionalDocumentKind">Rodzaj załącznika który ma zostać dodany</param>
        private void AddAdditionalDocument(AdditionalDocumentKind? additionalDocumentKind)
        {
            // Permission is checked before any dialog opens, so a blocked state never reaches file
            // selection.
            StatusOperacji.Status status = GetStatusAddingAdditionalDocument(additionalDocumentKind);

            if (!status.Success)
            {
                Error.Show(status.Message, ParentWindow);
                return;
            }

            try
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Multiselect = false;
                    ofd.Filter = AvailableFormat.GenerateFileNameFilter(_filesManager.AvailableAdditionalFilesFormats, true);

                    if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if (String.IsNullOrWhiteSpace(ofd.FileName))
                        {
                            Error.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.ErrorAdditionaDocumentAttach
                                , cruc6RSiHZWlE0U4l1.LhHLgvbfox(4234)
                                , ParentWindow);
                            return;
                        }
                        FilesManager fileManager = _filesManager;
                        // The validator may propose a normalized file name and let the user
                        // decline the normalization; a decline ends the operation silently,
                        // without an error message.
                        DrukProject.Tools.Entities.FileNamesValidatorStatus status2 = fileManager.CheckAdditionalDocumentFile(ofd.FileName);
                        if (status2.UserCanceledNormalization)
                        {
                            return;
                        }

                        if (status2.Status.Success)
                        {
                            String destinationFileName = ofd.FileName;

                            // The suggested name becomes the destination name only when it is
                            // non-empty and differs from the picked path; the copy below still
                            // reads from the originally selected file.
                            if (!String.IsNullOrEmpty(status2.SuggestedFileNameAfterValidation) && status2.SuggestedFileNameAfterValidation != ofd.FileName)
                            {
                                destinationFileName = status2.SuggestedFileNameAfterValidation;
                            }
                            String destinationDir = fileManager.GetPathToTheAdditionalDocumentsDirectory();

                            // The PackageFile describes the target inside the additional documents
                            // directory. It becomes a Document only after CopyNewFile reports
                            // success, so a failed copy leaves AdditionalDocuments unchanged.
                            PackageFile attachementFile = new PackageFile(destinationFileName, destinationDir, true, false);
                            StatusOperacji.Status resultCopy = attachementFile.CopyNewFile(ofd.FileName, destinationDir);

                            if (!resultCopy.Success)
                            {
                                Error.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.ErrorWhileCopyingNewAdditionalFileToItsDestinationFolder,
                                    resultCopy.Message,
                                    ParentWindow);
                            }
                            else
                            {
                                Document document = new Document()
                                {
                                    DocumentKind = additionalDocumentKind.Value,
                                    File = attachementFile
                                };
                                // The document is added to the collection first, and its hash is
                                // then computed from the path the files manager derives for that
                                // document, which is the copied file and not the source.
                                AdditionalDocuments.Add(document);

                                document.FileHashInfo = new FileHashInfo(fileManager.GetPathToTheAdditionalDocument(document));
                            }

                        }
                        else
                        {
                            // A name clash shows the validator's own message alone; any other
                            // validation failure is shown under a general heading, with the
                            // validator's message as details.
                            if (status2.FileNameAlreadyExist)
                            {
                                Error.Show(status2.Status.Message, ParentWindow);
                            }
                            else
                            {
                                Error.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.ErrorAdditionalDocumentFileGeneralText, status2.Status.Message, ParentWindow);
                            }
                           
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised by the dialog, validation, copying or hashing are caught here
                // and shown with ex.ErrorInfo() as details instead of propagating to the caller.
                WPFMessages.Error.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.ErrorAdditionaDocumentAttach,
                    ex.ErrorInfo(),
                    ParentWindow);
            }
        }

        /// <summary>
        /// Możliwość wykonania operacji usunięcia załącznika
        /// </summary>
        /// <returns></returns>
        private StatusOperacji.Status GetStatusRemovingAdditionalDocument()
        {
            // Removal uses only the first two adding rules, already sent and init file on disk;
            // there is no kind or count check, and the else-if means at most one message is set.
            StatusOperacji.Status result = new StatusOperacji.Status(true);

            if (KasApiReferenceNumberExists)
            {
                result.Success = false;
                result.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.RemovingAdditionalDocumentsIsImpossibleBecauseItsAlreadySend;
            }
            else if (File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)))
            {
                result.Success = false;
                result.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.RemovingAdditionalDocumentsIsImpossibleBecauseInitRequestFileExists;
            }

            return result;
        }

        /// <summary>
        /// Usuwanie dodatkowego załącznika
        /// </summary>
        /// <param name="tmp"></param>
        private void RemoveAdditionalDocument(Document tmp)
        {
            // Permission is checked before the argument checks, so the blocked-state error appears
            // even when the document passed in is null.
            StatusOperacji.Status status = GetStatusRemovingAdditionalDocument();
            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, ParentWindow);
                return;
            }
            if (tmp == null || tmp.File == null || AdditionalDocuments == null)
            {
                return;
            }

            // Confirmation names the document's source file; any response other than Yes,
            // including closing the dialog, leaves the collection untouched.
            if(WPFMessages.Question.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.QuestionToRemoveAdditionalDocument(tmp.File.SourceFileName),ParentWindow).ResponseEnum != ResponseEnum.Yes)
                return;
            
            AdditionalDocuments.Remove(tmp);
        }

        /// <summary>
        /// Możliwość edycji załącznika
        /// </summary>
        private void EditAdditionalDocument(Document document)
        {
            // Editing applies no reference-number or init-file rule and only opens the document
            // through ViewAdditionalDocumentWith. A null manager, document or file is ignored
            // silently, and any exception is shown under the general file error.
            try
            {
                if (_additionalDocumentsManager != null)
                {
                    if (document != null && document.File != null)
                    {
                        StatusOperacji.Status openingStatus = ViewAdditionalDocumentWith(_additionalDocumentsManager, document, _filesManager);
                        if (!openingStatus.Success)
                        {
                            Error.Show(openingStatus.Message, openingStatus.Details, ParentWindow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Error.Show(ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.ErrorAdditionalDocumentFileGeneralText,
                    ex.ErrorInfo(),
                    ParentWindow);
            }

        }

        #endregion

        #region Informacje na temat podpisu
        /// <summary>
        /// Możliwość czy można kontynuować operacje na informacjach o podpisie
        /// </summary>
        /// <returns></returns>
        private StatusOperacji.Status GetStatusAddingAdditionalInformationAboutFinancialStatementSignature()
        {
            // This status follows the same two rules as removal, but returns early after each
            // failed check instead of using else-if.
            StatusOperacji.Status result = new StatusOperacji.Status(true);
            if (KasApiReferenceNumberExists)
            {
                result.Success = false;
                result.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.AddingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseItsAlreadySend;
                return result;
            }
            if (File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)))
            {
                result.Success = false;
                result.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.AddingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseInitRequestFileExists;
                return result;
            }

            return result;
        }

        /// <summary>
        /// This is equivalent to requiring both in-progress flags to be false, the same test the
        /// attachment conditions use.
        /// </summary>
        private bool AdditionalInformationAboutSignatureAddingConditionIsOk()
        {
            if (CheckingStatusAndGettingUpoIsInProgress)
            {
                return false;
            }
            return !SendingKasPackageIsInProgress;
        }

        /// <summary>
        /// Dodawanie informacji o podpisie ze sprawozdaniem
        /// </summary>
        private void AddSigningPersonAdditionalInfo()
        {
            StatusOperacji.Status status = GetStatusAddingAdditionalInformationAboutFinancialStatementSignature();
            if (!status.Success)
            {
                Error.Show(status.Message, ParentWindow);
                return;
            }
            // A fresh SigningPerson is given to the dialog's view model. The acceptance flag is
            // read as soon as the show call returns, and the person is added only when it is set,
            // so a cancelled dialog leaves FinancialStatementSignaturesAdditionalInfo unchanged.
            SigningPerson signingPerson = new SigningPerson();
            SignaturesAdditionalInfo.AddEditSignatureInfoViewModel signatureInfoViewModel = new SignaturesAdditionalInfo.AddEditSignatureInfoViewModel(signingPerson);

            ShowAddEditSignatureInfoWindow(signatureInfoViewModel);

            if (signatureInfoViewModel.ChangesHasBeenAccepted)
            {
                FinancialStatementSignaturesAdditionalInfo.Add(signingPerson);
            }
        }

        private bool AdditionalInformationAboutSignatureEditingConditionIsOk()
        {
            if (CheckingStatusAndGettingUpoIsInProgress)
            {
                return false;
            }
            return !SendingKasPackageIsInProgress;
        }

        /// <summary>
        /// This is the editing counterpart of the adding status, with the same two rules and the
        /// same order, but with an else-if chain and messages specific to editing.
        /// </summary>
        private StatusOperacji.Status GetStatusEditingAdditionalInformationAboutFinancialStatementSignature()
        {
            StatusOperacji.Status result = new StatusOperacji.Status(true);
            if (KasApiReferenceNumberExists)
            {
                result.Success = false;
                result.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.EditingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseItsAlreadySend;
            }
            else if (File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)))
            {
                result.Success = false;
                result.Message = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.EditingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseInitRequestFileExists;
            }

            return result;
        }

        #endregion
    }
}
