/*
 * Removes one digital signature from the financial statement XML or from the init request XML.
 * Each removal first runs a chain of checks that stops at the first failure, then asks the user to
 * confirm, then rewrites the file through RemoveOneSignature. RemoveOneSignature unlocks the file
 * held by the file locker, overwrites it, and locks it again. The same part also clears the
 * approval date, which is allowed only while neither the metric file nor the init request file
 * exists, and holds thin command handlers that forward to methods elsewhere in the class.
 */
#region

using System;
using System.ComponentModel;
using System.Linq;
using DrukProject.ElectronicFinancialStatements.AdditionalDocuments.Enums;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using Nordazo.XmlTools.Signatures;
using WPFMessages;
using WPFMessages.Enums;

#endregion

namespace ElectronicFinancialStatements.ViewModels
{
    public partial class FinancialStatementViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The remove button is enabled only when the statement XML flag is set, no status check or
        /// KAS send is running, and at least one signature is listed.
        /// </summary>
        private bool ShouldRemoveSignatureFromFinancialStatementCommandBeEnabled()
        {
            // The null check comes first because Any() would throw on a null collection.
            if (FinancialStatementXmlFileExists &&
                !CheckingStatusAndGettingUpoIsInProgress &&
                !SendingKasPackageIsInProgress &&
                (FinancialStatementSignatures != null && FinancialStatementSignatures.Any()))
                return true;

            return false;
        }

        /// <summary>
        /// The checks run in a fixed order and the first failure decides the message. For example,
        /// with an empty signature list and an existing KAS reference number, the user sees the "no
        /// signatures" text, not the "already sent" one.
        /// </summary>
        private StatusOperacji.Status RemoveSignatureFromFinancialStatementMethodStatus(
            XmlSignatureProperties signatureProperties)
        {
            StatusOperacji.Status x = new StatusOperacji.Status(true);

            if (signatureProperties == null)
            {
                x = new StatusOperacji.Status(false,
                    Texts.ElectronicFinancialStatements
                        .RemovingSignatureFromFinancialStatementIsImpossibleBecauseSignaturePropertiesAreNull);
                return x;
            }

            if (FinancialStatementSignatures == null || !FinancialStatementSignatures.Any())
            {
                x.Success = false;
                x.Message =
                    Texts.ElectronicFinancialStatements
                        .RemovingSignatureFromFinancialStatementIsImpossibleBecauseThereAreNoSignatures;
                return x;
            }

            // The passed object must be found in FinancialStatementSignatures by its equality, so
            // a signature taken from another list or file is rejected here.
            if (!FinancialStatementSignatures.Contains(signatureProperties))
            {
                x.Success = false;
                x.Message =
                    Texts.ElectronicFinancialStatements
                        .RemovingSignatureFromFinancialStatementIsImpossibleBecauseSignaturesCollectionDoesntContainSignature;
                return x;
            }

            // Once a KAS reference number exists, the package counts as sent and its signatures
            // must stay as they are.
            if (KasApiReferenceNumberExists)
            {
                x.Success = false;
                x.Message =
                    Texts.ElectronicFinancialStatements
                        .RemovingSignatureFromFinancialStatementIsImpossibleBecauseItsAlreadySend;
                return x;
            }

            // The disk is checked again even though the enable predicate tested
            // FinancialStatementXmlFileExists, because that flag can differ from what is on disk
            // at this moment.
            if (!System.IO.File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE)))
            {
                x.Success = false;
                x.Message =
                    Texts.ElectronicFinancialStatements
                        .RemovingSignatureFromFinancialStatementIsImpossibleBecauseFileDoesntExists;
                return x;
            }

            // A statement signature cannot be removed while an init request file exists. The init
            // request has its own removal path with no such check.
            if (System.IO.File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)))
            {
                x.Success = false;
                x.Message =
                    Texts.ElectronicFinancialStatements
                        .RemovingSignatureFromFinancialStatementIsImpossibleBecauseInitRequestFileExists;
                return x;
            }

            return new StatusOperacji.Status(true);
        }


        /// <summary>
        /// Order: validate, show any failure and stop, confirm with the user, rewrite the file,
        /// then refresh the statement signature list only on success.
        /// </summary>
        private void RemoveSignatureFromFinancialStatementMethod(XmlSignatureProperties signatureProperties)
        {
            StatusOperacji.Status responseStatus =
                RemoveSignatureFromFinancialStatementMethodStatus(signatureProperties);
            if (responseStatus.Success == false)
            {
                Error.Show(responseStatus.Message, ParentWindow);
                return;
            }

            // Any response other than Yes leaves the file untouched.
            if (Question.Show(
                    Texts.ElectronicFinancialStatements
                        .QuestionRemoveSignatureFromFinancialStatementFile(signatureProperties.SubjectName,
                            signatureProperties.SigningTime), ParentWindow).ResponseEnum != ResponseEnum.Yes)
                return;

            FinancialStatementFile fsFile =
                _filesManager.GetFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE);

            StatusOperacji.Status removeOneSignature = RemoveOneSignature(fsFile, signatureProperties);

            if (!removeOneSignature.Success)
                Error.Show(removeOneSignature.Message, removeOneSignature.Details, ParentWindow);
            else
            {
                // On success, UpdateFinancialStatementSignatures is called before the success
                // message. The init request path calls GetXmlAndDisplayContent instead.
                UpdateFinancialStatementSignatures();
                Information.Show(Texts.ElectronicFinancialStatements.RemovingSignatureFromXmlFileSuccess, ParentWindow);
            }
        }

        /// <summary>
        /// The same conditions as the statement predicate, written as early returns. The null test
        /// precedes Any() for the same reason.
        /// </summary>
        private bool ShouldRemoveSignatureFromInitRequestCommandBeEnabled()
        {
            if (InitRequestSignatures == null) return false;
            if (!InitRequestXmlFileExists) return false;
            if (!InitRequestSignatures.Any()) return false;
            if (CheckingStatusAndGettingUpoIsInProgress) return false;
            if (SendingKasPackageIsInProgress) return false;

            return true;
        }

        /// <summary>
        /// This mirrors the statement checks but has no init request file test, because that file
        /// is the one being edited.
        /// </summary>
        private StatusOperacji.Status RemoveSignatureFromInitRequestMethodStatus(
            XmlSignatureProperties signatureProperties)
        {
            StatusOperacji.Status x = new StatusOperacji.Status();

            if (signatureProperties == null)
            {
                x.Success = false;
                x.Message =
                    Texts.ElectronicFinancialStatements
                        .RemovingSignatureFromInitRequestIsImpossibleBecauseSignaturePropertiesAreNull;
                return x;
            }

            if (InitRequestSignatures == null || !InitRequestSignatures.Any())
            {
                x.Success = false;
                x.Message =
                    Texts.ElectronicFinancialStatements
                        .RemovingSignatureFromInitRequestIsImpossibleBecauseThereAreNoSignatures;
                return x;
            }

            if (!InitRequestSignatures.Contains(signatureProperties))
            {
                x.Success = false;
                x.Message =
                    Texts.ElectronicFinancialStatements
                        .RemovingSignatureFromInitRequestIsImpossibleBecauseSignaturesCollectionDoesntContainSignature;
                return x;
            }

            if (KasApiReferenceNumberExists)
            {
                x.Success = false;
                x.Message =
                    Texts.ElectronicFinancialStatements
                        .RemovingSignatureFromInitRequestIsImpossibleBecauseItsAlreadySend;
                return x;
            }

            if (!System.IO.File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)))
            {
                x.Success = false;
                x.Message =
                    Texts.ElectronicFinancialStatements
                        .RemovingSignatureFromInitRequestIsImpossibleBecauseFileDoesntExists;
                return x;
            }

            return new StatusOperacji.Status(true);
        }

        /// <summary>
        /// This follows the same flow as RemoveSignatureFromFinancialStatementMethod, but works on
        /// the init request file and uses its own messages.
        /// </summary>
        private void RemoveSignatureFromInitRequestMethod(XmlSignatureProperties signatureProperties)
        {
            StatusOperacji.Status responseStatus = RemoveSignatureFromInitRequestMethodStatus(signatureProperties);
            if (responseStatus.Success == false)
            {
                Error.Show(responseStatus.Message, ParentWindow);
                return;
            }

            if (Question.Show(
                    Texts.ElectronicFinancialStatements
                        .QuestionRemoveSignatureFromInitRequestFile(signatureProperties.SubjectName,
                            signatureProperties.SigningTime), ParentWindow).ResponseEnum != ResponseEnum.Yes)
                return;

            FinancialStatementFile fsFile = _filesManager.GetFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE);

            StatusOperacji.Status removeStatus = RemoveOneSignature(fsFile, signatureProperties);


            if (!removeStatus.Success)
            {
                Error.Show(removeStatus.Message, removeStatus.Details, ParentWindow);
            }
            else
            {
                // After a successful removal, GetXmlAndDisplayContent(false) runs instead of a
                // signature list update.
                GetXmlAndDisplayContent(false);
                Information.Show(Texts.ElectronicFinancialStatements.RemovingSignatureFromXmlFileSuccess,
                    ParentWindow);
            }
        }

        /// <summary>
        /// Shared by both removal paths. It returns a Status rather than throwing, and any
        /// exception becomes a general error carrying the exception info in Details.
        /// </summary>
        StatusOperacji.Status RemoveOneSignature(FinancialStatementFile fFile, XmlSignatureProperties signatureProperties)
        {
            try
            {
                string temporaryFileName = GetPathToStatementFile(_filesManager, fFile);
                string destinationFileName = "";

                // The out string returned by RemoveSignatures is later written as the file's
                // entire text, so it is treated as content, not as a path.
                StatusOperacji.Status removeStatus =
                    new Signing.SignerXadesEnveloped().RemoveSignatures(temporaryFileName, signatureProperties,
                        out destinationFileName);

                // A failed removal returns before the unlock, so the file and its lock are left as
                // they were.
                if (!removeStatus.Success)
                    return removeStatus;

                try
                {
                    // The file locker holds the file open, so it must release it before
                    // WriteAllText can overwrite it.
                    FileLockerProject.FileLocker.Instancja.UnlockFileStream(temporaryFileName);

                    System.IO.File.WriteAllText(temporaryFileName, destinationFileName);
                }
                finally
                {
                    // This runs in finally, so the file is locked again with a newly opened read
                    // stream even if the write throws.
                    FileLockerProject.FileLocker.Instancja.LockFileStream(
                        System.IO.File.OpenRead(temporaryFileName));
                }

                // File information is updated only after the new content is written and locked
                // again.
                UpdateSignedXmlFileInformation(_filesManager, fFile);

                return new StatusOperacji.Status(true);
            }
            catch (Exception exception)
            {
                // Details carries the formatted exception for the error dialog, while Message
                // stays a fixed user text.
                StatusOperacji.Status errorStatus = new StatusOperacji.Status();
                errorStatus.Success = false;
                errorStatus.Message =
                    Texts.ElectronicFinancialStatements
                        .RemovingSignaturesFromXmlFileGeneralError;
                errorStatus.Details = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(exception);
                return errorStatus;
            }
        }

        private void CloseWindow()
        {
            if (ParentWindow != null)
                ParentWindow.Close();
        }

        /// <summary>
        /// The date is set to null only when CheckWhetherUpoDateShouldBeKeptInXml succeeds.
        /// Otherwise its message is shown and the date stays.
        /// </summary>
        private void DeleteFinancialStatementApprovalDate()
        {
            StatusOperacji.Status status = CheckWhetherUpoDateShouldBeKeptInXml();

            if (status.Success)
            {
                FinancialStatementApprovalDate = null;
                return;
            }

            Error.Show(status.Message, ParentWindow);
        }

        private StatusOperacji.Status CheckWhetherUpoDateShouldBeKeptInXml()
        {
            // Clearing is allowed only if both files are absent. If either one exists, the same
            // metric-file message is returned.
            if (!System.IO.File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.FILE_METRIC_XML_FILE)) &&
                !System.IO.File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)))
                return new StatusOperacji.Status(true);

            return new StatusOperacji.Status(false,
                Texts.ElectronicFinancialStatements
                    .ClearingFinancialStatementApprovalDateIsImpossibleBecauseMericFileExists);
        }

        /// <summary>
        /// Only the presence of a date is tested here. The file checks run on execution, so an
        /// enabled command can still end in an error dialog.
        /// </summary>
        private bool ShouldDeleteFinancialStatementApprovalDateCommandBeEnabled()
        {
            return FinancialStatementApprovalDate.HasValue;
        }

        #region Commands

        #region DownloadElectronicFinancialStatementsCommand

        /// <summary>
        /// This handler only closes the parent window, which does nothing when ParentWindow is
        /// null.
        /// </summary>
        private void OnDownloadElectronicFinancialStatementsCommandExecute(object parameter)
        {
            CloseWindow();
        }

        #endregion

        #region GenerateInitRequestFileCommand

        private void OnGenerateInitRequestFileCommandExecute(object parameter)
        {
            CreatingInitRequestInit();
        }

        private bool OnGenerateInitRequestFileCommandCanExecute(object arg)
        {
            return CanCreateInitRequest();
        }

        #endregion

        #region SendKasPackageCommand

        private void OnSendKasPackageCommandExecute(object parameter)
        {
            SendKasPackageAsync();
        }

        private bool OnSendKasPackageCommandCanExecute(object arg)
        {
            return CanSendKasPackage();
        }

        #endregion

        #region CheckStatusAndGetUpoCommand

        private void OnCheckStatusAndGetUpoCommandExecute(object parameter)
        {
            CheckStatusAndGetUpoAsync();
        }

        private bool OnCheckStatusAndGetUpoCommandCanExecute(object arg)
        {
            return CanGetUpo();
        }

        #endregion

        #region SignFinancialStatementFileCommand

        private void OnSignFinancialStatementFileCommandExecute(object parameter)
        {
            InvokeSignFinancialStatementCommand();
        }

        private bool OnSignFinancialStatementFileCommandCanExecute(object arg)
        {
            return CanSignFinancialStatement();
        }

        #endregion

        #region AddAdditionalDocumentCommand

        private void OnAddAdditionalDocumentCommandExecute(object parameter)
        {
            // The "as" cast yields null when the parameter is not a boxed AdditionalDocumentKind,
            // so AddAdditionalDocument receives null for any other value.
            AddAdditionalDocument(parameter as AdditionalDocumentKind?);
        }

        private bool OnAddAdditionalDocumentCommandCanExecute(object arg)
        {
            return AdditionalDocumentAddingConditionIsOk();
        }

        #endregion

        #region SignInitRequestFileCommand

        private void OnSignInitRequestFileCommandExecute(object parameter)
        {
            InvokeSignInitRequestXmlFileCommand();
        }


        private bool OnSignInitRequestFileCommandCanExecute(object arg)
        {
            return CanSignInitRequestXmlFile();
        }

        #endregion

        #endregion
    }
}
