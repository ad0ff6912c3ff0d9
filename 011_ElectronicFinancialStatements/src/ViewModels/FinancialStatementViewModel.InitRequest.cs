/*
 * Builds the init request that opens a submission of an electronic financial statement to the KAS
 * API, and handles editing and removal of additional signing-person information and status
 * updates. CreatingInitRequestInit runs four stages in a fixed order, stopping at the first failed
 * Status: generate and validate the metric XML, zip the statement with the metric and any
 * additional documents, encrypt that zip, then serialise, validate and save the init request XML.
 * The stages share files stored through _filesManager and the _initRequest field, which the zip
 * stage creates and the encryption stage fills further. Signature info and the init request can no
 * longer change once a KAS reference number or an init request file exists.
 */
using DrukProject.ElectronicFinancialStatements.FilesInfo.Enums;
using DrukProject.ElectronicFinancialStatements.Formulas;
using DrukProject.ElectronicFinancialStatements.SignaturesInformation;
using ElectronicFinancialStatements.KasApi.ApiFiles.InitRequest;
using ElectronicFinancialStatements.ViewModels.SignaturesAdditionalInfo;
using ElectronicFinancialStatements.Views.SignaturesAdditionalInfo;
using Nordazo.XmlTools;
using ObjectCopier;
using StatusOperacji;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using WPFMessages;
using WPFMessages.Enums;
using WzoryDrukowUstawienia;
using Error = WPFMessages.Error;

namespace ElectronicFinancialStatements.ViewModels
{
    public partial class FinancialStatementViewModel : INotifyPropertyChanged
    {
        /// <summary>Close background threads when closing program.</summary>
        private void DocumentBackgroundTaskTokenCancel()
        {
            // Temporary files of additional documents are only removed when a manager was ever
            // created.
            if (_additionalDocumentsManager != null)
            {
                RemoveTemporaryDocumentsFilesWith(_additionalDocumentsManager);
            }

            // Null-conditional because the token source may never have been created; cancelling
            // lets background tasks observing the token stop.
            _cancellationTokenSource?.Cancel();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // An empty property name tells WPF bindings that every property of this view model may
            // have changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
        }

        private bool CanEditSignaturesAdditionalInfo()
        {
            // Returns true only when neither the status/UPO check nor the package sending is
            // running.
            return !CheckingStatusAndGettingUpoIsInProgress && !SendingKasPackageIsInProgress;
        }

        private bool CanCreateInitRequest()
        {
            // Uses the same rule as CanEditSignaturesAdditionalInfo.
            return !CheckingStatusAndGettingUpoIsInProgress && !SendingKasPackageIsInProgress;
        }

        #region Additional Document required in some forms

        /// <summary>
        /// Update with chosen 'Urzad skarbowy' code.
        /// </summary>
        /// <param name="urzadSkarbowyEsp">'Urzad skarbowy' code from Esp list.</param>
        public void DocumentUpdateUsEsp(BazaKontrahentowProject.Entities.DictionaryValue urzadSkarbowyEsp)
        {
            // Passes the chosen code to the status manager held in
            // _manageFinancialStatementStatus.
            UpdateUsEspStatus(_manageFinancialStatementStatus, urzadSkarbowyEsp);
        }

        /// <summary>
        /// Get chosen 'Urzad skarbowy' code.
        /// </summary>
        /// <returns>'Urzad skarbowy' code from Esp list.</returns>
        public BazaKontrahentowProject.Entities.DictionaryValue DocumentGetUsEsp()
        {
            // Reads the code back from the same status manager that DocumentUpdateUsEsp writes to.
            return GetUsEspStatus(_manageFinancialStatementStatus);
        }

        /// <summary>
        /// Update the status of the document based on the received UPO.
        /// </summary>
        /// <param name="statusWasUpdate">Was the status updated.</param>
        /// <returns>Operation status.</returns>
        private Status DocumentUpdateUpoStatus(out bool statusWasUpdate)
        {
            // The UPO XML path comes from the files manager, so the database update reads the UPO
            // stored with this statement.
            var upoFilePath = _filesManager.GetPathToTheFinancialStatementFile(FileKind.UPO_XML_FILE);

            // statusWasUpdate is set by the status manager; the returned Status reports whether
            // the update itself succeeded.
            return _manageFinancialStatementStatus.DocumentUpdateUpoStatusInDatabase(upoFilePath, out statusWasUpdate);
        }

        /// <summary>Update document data in database.</summary>
        /// <param name="fileStatus">File status.</param>
        /// <param name="statusId">Id of status from Kas Api.</param>
        private void DocumentUpdateDatabase(int? fileStatus, string statusId)
        {
            // Only the file status and KAS status id are written; the overload below also stores a
            // reference number.
            _manageFinancialStatementStatus.DocumentUpdateDatabase(fileStatus, statusId);
        }

        /// <summary>Update document data in database.</summary>
        /// <param name="fileStatus">File status.</param>
        /// <param name="statusId">Id of status from Kas Api.</param>
        /// <param name="referenceNumber">Reference number.</param>
        private void DocumentUpdateDatabase(int? fileStatus, string statusId, string referenceNumber)
        {
            // Adds the reference number that KasApiReferenceNumberExists later checks.
            _manageFinancialStatementStatus.DocumentUpdateDatabase(fileStatus, statusId, referenceNumber);
        }

        #endregion

        #region SigningPerson

        private void EditFinancialStatementAdditionalInfoWindow(SigningPerson o)
        {
            // Editing is refused with an error message when this check fails.
            var status = GetStatusEditingAdditionalInformationAboutFinancialStatementSignature();

            if (!status.Success)
            {
                Error.Show(status.Message, ParentWindow);
                return;
            }

            // The dialog works on a JSON clone, so cancelled edits never touch the object in the
            // collection.
            var addEdit = new AddEditSignatureInfoViewModel(o.CloneJson());

            ShowAddEditSignatureInfoWindow(addEdit);

            // Only accepted changes are copied back into the collection.
            if (!addEdit.ChangesHasBeenAccepted)
                return;

            // Replacing the item at its index, rather than editing it in place, raises a
            // collection change for the bound list.
            int index = FinancialStatementSignaturesAdditionalInfo.IndexOf(o);
            FinancialStatementSignaturesAdditionalInfo[index] = addEdit.SigningPerson;
        }

        private void ShowAddEditSignatureInfoWindow(AddEditSignatureInfoViewModel addEdit)
        {
            // Modal dialog owned by ParentWindow; the call returns only after the window closes.
            new AddEditSignatureInfoWindow(addEdit) { Owner = ParentWindow }.ShowDialog();
        }

        // Checks whether the additional signature information can still be changed.
        private Status AddAdditionalSignatureInfoWindowApply()
        {
            // Starts as success; each check below can turn it into a failure with a message.
            var status = new Status(true);

            // Once the statement has a KAS reference number it counts as sent, so signature info
            // is locked.
            if (KasApiReferenceNumberExists)
            {
                status.Success = false;
                status.Message =
                    ElectronicFinancialStatements.Texts.ElectronicFinancialStatements
                        .RemovingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseItsAlreadySend;

                return status;
            }

            // An existing init request XML already holds the current signature info, so removing
            // entries is refused.
            if (File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)))
            {
                status.Success = false;
                status.Message =
                    ElectronicFinancialStatements.Texts.ElectronicFinancialStatements
                        .RemovingAdditionalInformationAboutFinancialStatementSignatureIsImpossibleBecauseInitRequestFileExists;

                return status;
            }

            return status;
        }

        private void RemoveFinancialStatementAdditionalInfoWindow(SigningPerson o)
        {
            // Uses the same checks as adding: no reference number and no init request file.
            var status = AddAdditionalSignatureInfoWindowApply();

            if (!status.Success)
            {
                Error.Show(status.Message, ParentWindow);
                return;
            }

            // Null checks come after the status check, so a locked statement reports its error
            // even for a null selection.
            if (o == null)
                return;

            if (FinancialStatementSignaturesAdditionalInfo == null)
                return;

            // The question names the person being removed; anything other than Yes leaves the
            // collection unchanged.
            var question = Question.Show(
                ElectronicFinancialStatements.Texts.ElectronicFinancialStatements
                    .QuestionToRemoveAdditionalInformationAboutFinancialStatementSignature(GetNameOfSigningPerson(o)), ParentWindow).ResponseEnum;

            if (question != ResponseEnum.Yes)
                return;

            FinancialStatementSignaturesAdditionalInfo.Remove(o);
        }

        #endregion

        #region CreatingXmlFiles

        private Status CreateFinancialStatementFileMetricXmlFile()
        {
            // The approval date is required by the generator call below, which reads .Value.
            if (!_filesManager.FinancialStatementApprovalDate.HasValue)
                return new Status(false,
                    ElectronicFinancialStatements.Texts.ElectronicFinancialStatements
                        .CantGenerateMetricFileBecauseFinancialStatementApprovalDateIsNull);

            // The metric content is built from the statement XML, additional documents, signature
            // info, approval date and subject email kept in the files manager.
            var status = _financialStatementAdvancedGenerator.GenerateFinancialStatementFileMetricXml(
                _filesManager.GetFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE),
                _filesManager.AdditionalDocuments,
                _filesManager.FinancialStatementSignaturesAdditionalInfo,
                _filesManager.FinancialStatementApprovalDate.Value,
                _filesManager.SubjectEmailAddress,
                out FinancialStatementXmlContentInfo xmlContentInfo);

            if (!status.Success)
                return status;

            // A structure check runs first and returns its own Status; only after it passes is the
            // XSD validity check run.
            status = CheckMetricContentStructure(_financialStatementAdvancedGenerator, xmlContentInfo.StatementObjectAsXml);
            if (!status.Success)
                return status;

            // When the validity check fails (it shows its own errors), a failure is returned, so
            // the caller stops before the metric file is zipped.
            if (!_financialStatementAdvancedGenerator.CheckIfFinancialStatementFileMetricXmlContentIsValid(xmlContentInfo.StatementObjectAsXml,
                xmlContentInfo.PrzestrzenNazw, _xmlXsdValidator, ParentWindow))
                return new Status(false);

            // Saving the metric file is the last step, so a stored metric file means it passed
            // both checks.
            return _filesManager.SaveNewFinancialStatementFileMetricAsXmlFile(xmlContentInfo);
        }

        /// <summary>
        /// Each stage needs the file or state left by the one before it, so the order of calls
        /// below is fixed and the first failure ends the process.
        /// </summary>
        private void CreatingInitRequestInit()
        {
            // Refuses to start if the statement was already sent or an init request file exists.
            var checkStatus = CreatingInitRequestCheckPremissesOrEndCreatingProcess();
            if (!checkStatus.Success)
            {
                Error.Show(checkStatus.Message, ParentWindow);
                return;
            }

            // The metric file must exist before CreatingInitRequestCreateObject, which checks for
            // it on disk.
            var status = CreateFinancialStatementFileMetricXmlFile();
            if (!status.Success)
            {
                Error.Show(
                    ElectronicFinancialStatements.Texts.ElectronicFinancialStatements
                        .GeneralErrorWhileGeneratingFileMetricXml,
                    status.Message, ParentWindow);
                return;
            }

            // Creates _initRequest and the plain zip that the encryption stage reads.
            status = CreatingInitRequestCreateObject();
            if (!status.Success)
            {
                Error.Show(status.Message, status.Details, ParentWindow);
                return;
            }

            // Adds encryption data to _initRequest; it relies on the object created by the
            // previous stage.
            status = CreatingInitRequestCreateEncryptedZip();
            if (!status.Success)
            {
                Error.Show(status.Message, status.Details, ParentWindow);
                return;
            }

            // On success nothing is shown; only a failure reaches the error message below.
            status = CreatingInitRequestCreateXml();
            if (status.Success)
                return;

            Error.Show(
                ElectronicFinancialStatements.Texts.ElectronicFinancialStatements
                    .GeneralErrorWhileCreatingInitRequestXml,
                status.Message, ParentWindow);
        }

        private Status CreatingInitRequestCheckPremissesOrEndCreatingProcess()
        {
            // Success is set only after every check has passed.
            var status = new Status();

            // A do/while(false) block lets each failed check leave with break and reach the single
            // return.
            do
            {
                // A reference number means the package was already sent.
                if (KasApiReferenceNumberExists)
                {
                    status.Success = false;
                    status.Message =
                        ElectronicFinancialStatements.Texts.ElectronicFinancialStatements
                            .CreatingInitRequestXmlFileIsImpossibleBecauseItsAlreadySend;
                    break;
                }

                // An existing init request file means one was already created and the process must
                // not overwrite it.
                if (File.Exists(_filesManager.GetPathToTheFinancialStatementFile(FileKind.INIT_REQUEST_XML_FILE)))
                {
                    status.Success = false;
                    status.Message =
                        ElectronicFinancialStatements.Texts.ElectronicFinancialStatements
                            .CreatingInitRequestXmlFileIsImpossibleBecauseFileExists;
                    break;
                }

                status.Success = true;

            } while (false);

            return status;
        }

        private Status CreatingInitRequestCreateObject()
        {
            // Starts as failure so any break without a new status returns failure.
            var status = new Status(false);

            string financialStatementFilePath =
                _filesManager.GetPathToTheFinancialStatementFile(FileKind.FINANCIAL_STATEMENT_XML_FILE);
            string fileMetricFilePath =
                _filesManager.GetPathToTheFinancialStatementFile(FileKind.FILE_METRIC_XML_FILE);

            // Both the statement and the metric file must already be stored; the metric is saved
            // by CreateFinancialStatementFileMetricXmlFile.
            if (!File.Exists(financialStatementFilePath) || !File.Exists(fileMetricFilePath))
            {
                status.Success = false;
                status.Message =
                    ElectronicFinancialStatements.Texts.ElectronicFinancialStatements
                        .FileDoesntExist;
                return status;
            }

            // A fresh GUID subfolder of the temporary path keeps this run's zip apart from other
            // runs.
            string guid = Guid.NewGuid().ToString();

            string localFiles = Path.Combine(Ustawienia.SciezkaTymczasowa, guid);

            do
            {
                // The do/while(false) block lets every break skip to the temporary folder cleanup
                // after it.
                if (!Directory.Exists(localFiles))
                {
                    Directory.CreateDirectory(localFiles);
                }

                string pathToTheFileZipWithFilesStatementAndMetric = Path.Combine(localFiles,
                    ElectronicFinancialStatementApiFileNames.ZipFileNameWithStatementAndFileMetric);

                // The statement is always first and the metric second in the zip list.
                var filesToZip = new List<string> { financialStatementFilePath, fileMetricFilePath };

                // With no additional documents, or a null list, only the two base files are
                // zipped.
                if (AdditionalDocuments?.Any() ?? false)
                {
                    // Each additional document's path is resolved through the files manager.
                    filesToZip.AddRange(AdditionalDocuments.Select(document => GetPathToAdditionalDocument(_filesManager, document)));
                }

                // The limit counts the two base files, so with two additional documents the zip
                // holds 4 files and fails only if the maximum is below 4.
                if (filesToZip.Count > ElectronicFinancialStatementSettings.MaxNumberOfFilesInKasApiZip)
                {
                    status.Success = false;
                    status.Message =
                        ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.KasApiZipFileCanNotBeCreateadBecauseTooManyFiles;
                    break;
                }

                // The zip is written inside the temporary folder; the stored copy is made in the
                // next step.
                status = _financialStatementAdvancedGenerator.CreateZipFileWithStatementFiles(filesToZip,
                    pathToTheFileZipWithFilesStatementAndMetric);
                if (!status.Success)
                    break;

                // After saving, the files manager's stored zip is the one read below and by the
                // encryption stage.
                status = _filesManager.SaveZipFileWithStatementAndMetric(pathToTheFileZipWithFilesStatementAndMetric);
                if (!status.Success)
                    break;

                // A new InitRequest replaces any earlier one, so a later encryption stage always
                // extends this object.
                _initRequest = new InitRequest();
                // Filled from the stored zip, not the temporary one, since the temporary folder is
                // deleted below.
                FillInitRequestForZip(_financialStatementAdvancedGenerator, _initRequest,
                    _filesManager.GetFinancialStatementFile(FileKind.ZIP_FILE_WITH_STATEMENT_AND_METRIC));

                // Status is set explicitly because the fill call above returns nothing.
                status.Success = true;
            } while (false);

            // Cleanup runs on success and on every break; errors while deleting are swallowed, so
            // a leftover folder never changes the result.
            if (Directory.Exists(localFiles))
            {
                try
                {
                    Directory.Delete(localFiles, true);
                }
                catch
                {
                    // ignored
                }
            }

            // Returns the status of the last stage reached.
            return status;
        }

        private Status CreatingInitRequestCreateEncryptedZip()
        {
            // Starts as failure so any break without a new status returns failure.
            var status = new Status(false);

            var zipFile = new FileInfo(
                _filesManager.GetPathToTheFinancialStatementFile(FileKind.ZIP_FILE_WITH_STATEMENT_AND_METRIC));

            // The plain zip is stored by CreatingInitRequestCreateObject; without it there is
            // nothing to encrypt.
            if (!zipFile.Exists)
            {
                status.Success = false;
                status.Message =
                    ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.MissingZipFileWithStatementAndMetric;
                return status;
            }

            // Separate GUID temporary folder, deleted after the block just like in the zip stage.
            string guid = Guid.NewGuid().ToString();

            string localFiles = Path.Combine(Ustawienia.SciezkaTymczasowa, guid);

            do
            {
                if (!Directory.Exists(localFiles))
                {
                    Directory.CreateDirectory(localFiles);
                }

                string encryptedZipFilePath = Path.Combine(localFiles,
                    ElectronicFinancialStatementApiFileNames.EncryptedZipFileNameWithStatementAndFileMetric);

                // The stored zip is copied into the temporary folder, overwriting any same-named
                // file, so encryption reads the copy and the stored file is never opened for it.
                FileInfo zipFileCopy = zipFile.CopyTo(Path.Combine(localFiles, zipFile.Name), true);

                // The generator returns the key and IV it used, which are needed to fill the init
                // request below.
                status = _financialStatementAdvancedGenerator.CreateEncryptedZipFileWithStatementAndMetricFiles(zipFileCopy.FullName,
                    encryptedZipFilePath, out byte[] encryptionKey, out byte[] initializationVector);
                if (!status.Success)
                    break;

                // The encrypted file is size-checked before it is saved, so a file failing the
                // check is never stored.
                status = CheckEncryptedZipFileSizeOf(_filesManager, new FileInfo(encryptedZipFilePath));
                if (!status.Success)
                    break;

                // Stores the encrypted zip through the files manager, which the fill call below
                // then reads.
                status = _filesManager.SaveEcryptedZipFileWithStatementAndMetric(encryptedZipFilePath);
                if (!status.Success)
                    break;

                // Adds the encrypted file, key and IV to the object created in the zip stage,
                // together with a certificate built from the configured KAS certificate bytes.
                FillInitRequestForEncryptedZip(_financialStatementAdvancedGenerator, _initRequest,
                    _filesManager.GetFinancialStatementFile(FileKind.ENCRYPTED_ZIP_FILE_WITH_STATEMENT_AND_METRIC),
                    encryptionKey, initializationVector,
                    new X509Certificate2(KasApiConfiguration.CertificateBytes));

                // Status is set explicitly because the fill call above returns nothing.
                status.Success = true;
            } while (false);

            // Same cleanup as in the zip stage; a failed delete is ignored.
            if (Directory.Exists(localFiles))
            {
                try
                {
                    Directory.Delete(localFiles, true);
                }
                catch
                {
                    // ignored
                }
            }

            return status;
        }

        /// <summary>
        /// Serialises _initRequest, so both earlier stages must have run on the same object.
        /// </summary>
        private Status CreatingInitRequestCreateXml()
        {
            // Generating init request xml.
            var status = _financialStatementAdvancedGenerator.GenerateInitRequestXml(_initRequest,
                out FinancialStatementXmlContentInfo xmlContentInfo);

            // The do/while(false) block lets each failure break out and still reach the display
            // refresh below.
            do
            {
                if (!status.Success)
                    break;

                // XSD schemas are looked up relative to the entry assembly's folder, and the root
                // namespace is taken from the InitRequest type.
                if (!_financialStatementAdvancedGenerator.CheckIfXmlContentIsValid(xmlContentInfo.StatementObjectAsXml,
                    KasApiConfiguration.GetPathToInitRequestXsdSchemas(
                        Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)),
                    Namespacer.GetRootNamespace(_initRequest.GetType()),
                    _xmlXsdValidator, ParentWindow))
                {
                    status.Success = false;
                    status.Message =
                        ElectronicFinancialStatements.Texts.ElectronicFinancialStatements.InitRequestXmlFileHasErrors;
                    break;
                }

                // The XML is saved only after validation passes, so a stored init request file is
                // always valid.
                status = _filesManager.SaveInitRequestAsXmlFile(xmlContentInfo);
            } while (false);

            // Runs on success and failure alike, so the displayed content follows whatever is
            // stored now.
            GetXmlAndDisplayContent(false);

            // Returns the generation, validation or save result, whichever stage was reached last.
            return status;
        }

        #endregion
    }
}
