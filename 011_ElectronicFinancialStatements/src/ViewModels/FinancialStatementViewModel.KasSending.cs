/*
 * Sends a financial statement package to the KAS API in a fixed sequence. An init request returns
 * a session token and a document reference number, and the encrypted zip is uploaded with those
 * values. A finish request is then generated and sent, and its returned timestamp is recorded
 * before the package is saved again. Each step appends a status entry to
 * SendingKasPackageMessages, and most failures end the sequence early. SendKasPackageAsync
 * validates and confirms with the user, then sets the in-progress flag and creates the
 * cancellation source around SendKasPackageFilesAsync.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DrukProject.ElectronicFinancialStatements;
using DrukProject.ElectronicFinancialStatements.FilesInfo;
using DrukProject.Helpers;
using ElectronicFinancialStatements.KasApi;
using ElectronicFinancialStatements.KasApi.ApiFiles.FinishResponse;
using ElectronicFinancialStatements.KasApi.ApiFiles.InitResponse;
using ElectronicFinancialStatements.ViewModels.SendingStatus;
using StatusOperacji;
using WPFMessages;
using WPFMessages.Enums;

namespace ElectronicFinancialStatements.ViewModels
{
    using Texts = ElectronicFinancialStatements.Texts.ElectronicFinancialStatements;

    public partial class FinancialStatementViewModel : INotifyPropertyChanged
    {
        #region PRIVATE - METHODS

        /// <summary>
        /// A validation failure is shown as an error dialog and returns before any question is
        /// asked or anything is sent.
        /// </summary>
        private async Task SendKasPackageAsync()
        {
            var status = this.ValidateBeforeSendingToKas();
            if (!status.Success)
            {
                Error.Show(status.Message, status.Details, ParentWindow);
                return;
            }

            // With unsaved changes the user is asked to save and send in one step. Declining
            // returns silently, and a failed save logs a status entry and sends nothing.
            if (this.ThereAreChangesToSave)
            {
                if (Question.Show(Texts.KasApiQuestionSaveChangesAndSend, ParentWindow).ResponseEnum != ResponseEnum.Yes)
                    return;

                if (!this.SavePackage())
                {
                    this.SendingKasPackageMessages.Add(new SendingKasPackageStatus(false, Texts.SendingPackageSavingErrorBeforeSend));
                    return;
                }
            }
            else if (Question.Show(Texts.KasApiQuestionSend, ParentWindow).ResponseEnum != ResponseEnum.Yes)
                return;

            try
            {
                // A new source is created for each send. Only its token is passed on, to the
                // upload call, so cancelling it can affect PutFileAsync and no other request.
                this._cancellationTokenSource = new System.Threading.CancellationTokenSource();
                this.SendingKasPackageIsInProgress = true;
                await SendKasPackageFilesAsync(this._cancellationTokenSource.Token);
            }
            finally
            {
                // Runs even if sending throws. Clearing the flag and calling
                // InvalidateRequerySuggested makes WPF re-evaluate command CanExecute, so commands
                // tied to the flag refresh; the source is then cancelled.
                SendingKasPackageIsInProgress = false;
                CommandManager.InvalidateRequerySuggested();
                if (this._cancellationTokenSource != null)
                    this._cancellationTokenSource.Cancel();
            }
        }

        private async Task SendKasPackageFilesAsync(CancellationToken token)
        {
            // The log is cleared first, so it shows only this attempt's entries.
            SendingKasPackageMessages.Clear();
            SendingKasPackageMessages.Add(new SendingKasPackageStatus(true, Texts.KasApiSendingStarted));

            var pathToTheSfinFile = _filesManager.GetPathToTheFinancialStatementFile(DrukProject.ElectronicFinancialStatements.FilesInfo.Enums.FileKind.INIT_REQUEST_XML_FILE);
            // The init request body is read from the file on disk. If init fails the method
            // returns here, because the later steps need its session token.
            var initStatusInfo = await _kasApiClient.SendInitAsync(System.IO.File.ReadAllText(pathToTheSfinFile));
            SendingKasPackageMessages.Add(new SendingKasPackageStatus(initStatusInfo.Status, initStatusInfo.Message, initStatusInfo.ApiResponseAsJson()));
            if (!initStatusInfo.Status)
                return;

            // Both header values are reused by every later step: the upload, finish request
            // generation and the sending-info record.
            var sessionToken = initStatusInfo.ApiResponse.GetHederEntryValue(Response.EntryKey.SessionToken);
            var documentReferenceNumber = initStatusInfo.ApiResponse.GetHederEntryValue(Response.EntryKey.DocumentReferenceNumber);

            var pathToThePdfFile = _filesManager.GetPathToTheFinancialStatementFile(DrukProject.ElectronicFinancialStatements.FilesInfo.Enums.FileKind.ENCRYPTED_ZIP_FILE_WITH_STATEMENT_AND_METRIC);
            SendingKasPackageMessages.Add(new SendingKasPackageStatus(true, Texts.KasApiPutFileStart(Path.GetFileName(pathToThePdfFile))));
            var putFileStatus = await _kasApiClient.PutFileAsync(pathToThePdfFile, sessionToken, documentReferenceNumber, token);
            #region PROGRESS
            SendingKasPackageMessages.Add(new SendingKasPackageStatus(putFileStatus.Status, putFileStatus.Message, putFileStatus.ApiResponseAsJson()));
            if (!putFileStatus.Status)
                return;
            #endregion PROGRESS

            // The finish request file is generated from the session token and must succeed before
            // that file is read and sent.
            var referenceNumberStatus = GenerateFinishRequest(sessionToken);
            SendingKasPackageMessages.Add(new SendingKasPackageStatus(referenceNumberStatus));
            if (!referenceNumberStatus.Success)
                return;

            var pathToTheFinishFile = _filesManager.GetPathToTheFinancialStatementFile(DrukProject.ElectronicFinancialStatements.FilesInfo.Enums.FileKind.FINISH_REQUEST_XML_FILE);
            var sendFinishStatus = await _kasApiClient.SendFinishAsync(System.IO.File.ReadAllText(pathToTheFinishFile));
            #region PROGRESS
            SendingKasPackageMessages.Add(new SendingKasPackageStatus(sendFinishStatus.Status, sendFinishStatus.Message, sendFinishStatus.ApiResponseAsJson()));
            if (!sendFinishStatus.Status)
                return;
            #endregion PROGRESS

            SendingKasPackageMessages.Add(new SendingKasPackageStatus(true, Texts.AddingReferenceNumberToPackageBeforeSend));

            // Stores the session token, reference number and finish timestamp. If this fails, the
            // method returns before the database update and the save.
            if (!_kasApiSendingInfoManager.SetSendingInfo(sessionToken, documentReferenceNumber, sendFinishStatus.ApiResponse.Timestamp))
            {
                SendingKasPackageMessages.Add(new SendingKasPackageStatus(false, Texts.AddingReferenceNumberToPackageErrorAfterSend, string.Empty));
                return;
            }

            // A failure to add the reference number is only logged; the database update and
            // package save still run.
            var addingReferenceNumberStatus = AddPackageReferenceNumber(sessionToken);
            if (!addingReferenceNumberStatus.Success)
                SendingKasPackageMessages.Add(new SendingKasPackageStatus(false, Texts.AddingReferenceNumberToPackageErrorAfterSend, addingReferenceNumberStatus.Message));

            DocumentUpdateDatabase(null, sendFinishStatus.Message, sessionToken);
            // Refreshes the displayed sending info from what the manager now holds.
            this.SendingFinancialStatementInfo = _kasApiSendingInfoManager.GetSendingInfo();

            // The package is saved again after the updates above. The final success message is
            // added only if this save succeeds.
            if (!SavePackage())
            {
                SendingKasPackageMessages.Add(new SendingKasPackageStatus(false, Texts.SendingPackageSavingErrorAfterSend));
                return;
            }

            SendingKasPackageMessages.Add(new SendingKasPackageStatus(true, Texts.KasApiFinancialStatementHasBeenSend));
        }

        #endregion PRIVATE - METHODS
    }
}
