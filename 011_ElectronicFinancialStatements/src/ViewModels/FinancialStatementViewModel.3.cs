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
            // Signing needs an existing statement file and is blocked while a status/UPO check or
            // a package send is running, so the file cannot change mid-operation.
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
            // Creation is allowed whether or not a file exists; the duplicate-file and
            // already-sent cases are rejected later by ValidateFinancialStatementBeforeCreate with
            // a message instead of disabling the command.
            return !CheckingStatusAndGettingUpoIsInProgress && !SendingKasPackageIsInProgress;
        }

        /// <summary>
        /// Czy można usunąć sprawozdanie finansowe
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanRemoveFinancialStatementXmlFile()
        {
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
            // The already-sent check comes first, so a statement with a reference number gets the
            // already-sent message even when its file also exists.
            Status status = ValidateFinancialStatementBeforeCreate();
            if (!status.Success)
            {
                WPFMessages.Error.Show(status.Message, ParentWindow);
                return;
            }

            List<string> temporaryFilesToRemove = new List<string>();

            try
            {
                List<AdditionalFileToAttach> additionAttachments = null;
                Status statusAfterPdfCheck = sMwhg7aZhS.CheckIfFinancialStatementShouldAttachGeneratedPdfToTheXml(out bool shouldGeneratePdf);
                if (statusAfterPdfCheck.Success)
                {
                    if (shouldGeneratePdf)
                    {
                        // The PDF path is registered for cleanup before generation, so a
                        // half-written file is still deleted by the finally block even if
                        // generation fails or returns false.
                        string pdfPath = WzoryDrukowUstawienia.Ustawienia.SciezkaTymczasowa + Guid.NewGuid().ToString() + Guid.NewGuid().ToString() + ".pdf";
                        temporaryFilesToRemove.Add(pdfPath);

                        // Returning here skips the refresh below, but the finally block still
                        // removes the temporary PDF; no error is shown from this method, so any
                        // message must come from GeneratePdfFile itself.
                        if (!sMwhg7aZhS.GeneratePdfFile(pdfPath, true))
                            return;

                        bool isForSzb = sMwhg7aZhS.CheckIfFinancialStatementIsForSzb();
                        // The attachment name and description depend on whether the statement is
                        // for SZB; only one PDF is ever attached, and additionAttachments stays
                        // null when no PDF is required.
                        additionAttachments = new List<AdditionalFileToAttach>() { new AdditionalFileToAttach() { FilePath = pdfPath, FileNameToAttach = isForSzb ? WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.AutoGeneratedPdfFileNameForSzbToAddToAttachments : WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.AutoGeneratedPdfFileNameToAddToAttachments, Description = isForSzb ? WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.AutoGeneratedPdfFileDescriptionForSzb : WzoryDrukowUstawienia.ElectronicFinancialStatementSettings.AutoGeneratedPdfFileDescription } };
                    }

                    status = sMwhg7aZhS.GenerateFinancialStatementXml(additionAttachments, out FinancialStatementXmlContentInfo xmlContentInfo);
                    if (status.Success)
                    {
                        // The size check runs before schema validation and saving, so an oversized
                        // XML is reported and never written to disk.
                        Status statusAfterSizeCheck = gFUh9DkEYM.Validate(xmlContentInfo.StatementObjectAsXml);
                        if (!statusAfterSizeCheck.Success)
                            WPFMessages.Error.Show(statusAfterSizeCheck.Message, ParentWindow);
                        else if (sMwhg7aZhS.ValidateGeneratedFinancialStatementXml(xmlContentInfo.StatementObjectAsXml, xmlContentInfo.FileName, OkEhTP5voQ, ParentWindow))
                        {
                            // The file is saved only after both the size check and schema
                            // validation pass; a failed save is reported with the generic XML
                            // generation error plus the status message.
                            status = QNYhfeS2Yh.SaveNewFinancialStatementAsXmlFile(xmlContentInfo);
                            if (!status.Success)
                                WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.GeneralErrorWhileGeneratingXmlFile, status.Message, ParentWindow);
                        }
                    }
                    else
                        WPFMessages.Error.Show(status.Message, status.Details, ParentWindow);
                }
                else
                    WPFMessages.Error.Show(statusAfterPdfCheck.Message, statusAfterPdfCheck.Details, ParentWindow);

                // The refresh runs after every outcome that reaches this point, success or error,
                // so the UI reflects whatever file state now exists. It is skipped only by the
                // early return after a failed PDF generation.
                ErFYrMjI38();
            }
            finally
            {
                // Each temporary file is released from the lock manager before deletion, since a
                // held lock would make the delete fail. Errors are swallowed per file so one
                // failure does not stop the others or hide an exception from the try block.
                if (temporaryFilesToRemove != null && temporaryFilesToRemove.Any())
                {
                    foreach (string temporaryFile in temporaryFilesToRemove)
                    {
                        try
                        {
                            if (System.IO.File.Exists(temporaryFile))
                            {
                                FileLocker.FileLockManager.Instance.ReleaseLock(temporaryFile);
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
            var status = ValidateBeforeRemove();
            if (status.Success)
            {
                if (WPFMessages.Question.Show(Texts.ElectronicFinancialStatements.DoYouWantToReallyRemoveGeneratedXmlFinancialStatement, ParentWindow) == ResponseEnum.Yes)
                {
                    var file = QNYhfeS2Yh.GetFinancialStatementFile(FileKind.FinancialStatementFile);
                    // The file is removed only after the user explicitly answers Yes; any other
                    // answer leaves everything untouched.
                    var statusAfterRemove = QNYhfeS2Yh.RemoveGeneralFinancialStatementFile(file);
                    if (!statusAfterRemove.Success)
                        WPFMessages.Error.Show(statusAfterRemove.Message, statusAfterRemove.Details, ParentWindow);

                    // Both refreshes run even when removal failed, so the view shows the real file
                    // state after a partial failure.
                    ErFYrMjI38();
                    TWeYOdjJyQ(false);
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
            var status = ValidateBeforeSignXml();
            if (status.Success)
            {
                var file = QNYhfeS2Yh.GetFinancialStatementFile(FileKind.FinancialStatementFile);
                if (SignXmlFile(file, gFUh9DkEYM))
                {
                    ErFYrMjI38();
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
            var status = ValidateBeforeSignInitRequestXmlFile();
            if (status.Success)
            {
                var file = QNYhfeS2Yh.GetFinancialStatementFile(FileKind.InitRequestFile);
                if (SignXmlFile(file, IxohFcQd7e))
                {
                    // After the upload request is signed, only this refresh runs; the refresh used
                    // after signing the statement is not called here.
                    TWeYOdjJyQ(false);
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
            // Each validator starts from success and reports only the first failing rule, so the
            // order of the checks sets which message the user sees.
            Status status = new Status(true);

            if (KasApiReferenceNumberExists)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.CreatingXmlFinancialStatementIsImpossibleBecauseItsAlreadySend;
            }
            else if (System.IO.File.Exists(QNYhfeS2Yh.GetPathToTheFinancialStatementFile(FileKind.FinancialStatementFile)))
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
            Status status = new Status(true);

            if (KasApiReferenceNumberExists)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.RemovingXmlFinancialStatementIsImpossibleBecauseItsAlreadySend;
            }
            else if (System.IO.File.Exists(QNYhfeS2Yh.GetPathToTheFinancialStatementFile(FileKind.FinancialStatementFile)) == false)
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
            Status status = new Status(true);

            if (KasApiReferenceNumberExists)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.RemovingInitRequestXmlFileIsImpossibleBecauseItsAlreadySend;
            }
            else if (System.IO.File.Exists(QNYhfeS2Yh.GetPathToTheFinancialStatementFile(FileKind.InitRequestFile)) == false)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.RemovingInitRequestXmlFileIsImpossibleBecauseFileDoesntExists;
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
            Status status = new Status(true);

            if (KasApiReferenceNumberExists)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.SigningXmlFinancialStatementIsImpossibleBecauseItsAlreadySend;
            }
            else if (System.IO.File.Exists(QNYhfeS2Yh.GetPathToTheFinancialStatementFile(FileKind.FinancialStatementFile)) == false)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.SigningXmlFinancialStatementIsImpossibleBecauseFileDoesntExists;
            }
            else if (System.IO.File.Exists(QNYhfeS2Yh.GetPathToTheFinancialStatementFile(FileKind.InitRequestFile)))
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
            Status status = new Status(true);

            if (KasApiReferenceNumberExists)
            {
                status.Success = false;
                status.Message = Texts.ElectronicFinancialStatements.SigningInitReuqestXmlFileIsImpossibleBecauseItsAlreadySend;
            }
            else if (System.IO.File.Exists(QNYhfeS2Yh.GetPathToTheFinancialStatementFile(FileKind.InitRequestFile)) == false)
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
        private void OnPropertyChanged(object sender, string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = u;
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
            // The signature limit is checked before the dialog opens, so the user is never shown a
            // signing window for a document that cannot take another signature.
            if (sMwhg7aZhS.DocumentLimitAlreadyReached(QNYhfeS2Yh.GetPathToTheFinancialStatementFile(file)))
            {
                WPFMessages.Error.Show(Texts.ElectronicFinancialStatements.DocumentCanNotBeSignedBeceuseOfMaxNumberOfSignatures, ParentWindow);
                return false;
            }

            // The size validator passed in differs per file kind: gFUh9DkEYM for the statement and
            // IxohFcQd7e for the upload request.
            SignXmlWindowViewModel signXmlWindowViewModel = new SignXmlWindowViewModel(QNYhfeS2Yh.GetPathToTheFinancialStatementFile(file),
                sMwhg7aZhS, fileSizeValidator);
            new SignXmlWindow(signXmlWindowViewModel) { Owner = ParentWindow }.ShowDialog();

            // Signed-file information is updated only when the dialog reports a signature; closing
            // or cancelling the dialog leaves the stored state as it was.
            if (signXmlWindowViewModel.DocumentHasBeenSigned)
                QNYhfeS2Yh.UpdateInformationAboutSignedXmlFile(file);

            return signXmlWindowViewModel.DocumentHasBeenSigned;
        }

        #endregion
    }
}
