/*
 * Polls the status of a financial statement package that was already sent, using the reference
 * number from the stored sending info. Each step is reported as a message in
 * SendingKasPackageMessages, and outcomes are recorded through DocumentUpdateDatabase. When the
 * final status carries a document, the base64 receipt is decoded to XML and checked, then saved
 * through _filesManager. The code then waits for the printout, confirms the package holds the
 * receipt and reads whether the statement was accepted. Steps run strictly in this order and most
 * failures add a message and return early, so later steps can rely on the file already being
 * saved.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using ElectronicFinancialStatements.KasApi.ApiFiles;
using ElectronicFinancialStatements.KasApi.ApiFiles.StatusResponse;
using ElectronicFinancialStatements.KasApi.ApiStatusCodes;
using ElectronicFinancialStatements.Texts;
using ElectronicFinancialStatements.ViewModels.SendingStatus;


namespace ElectronicFinancialStatements.ViewModels
{
    public partial class FinancialStatementViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Milliseconds between two status checks of a sent package.
        /// </summary>
        private const int StatusCheckDelay = 1000;

        /// <summary>
        /// Ends early with a message when there is no reference number. Otherwise it polls up to
        /// _limit times and then, depending on the final code, either reports acceptance or fetches
        /// and saves the receipt.
        /// </summary>
        private async Task UploadForRequest(CancellationToken token)
        {
            // Starts each run with an empty message list, so messages from an earlier check are
            // not shown again.
            SendingKasPackageMessages.Clear();

            // The sending info is read again on every call, so a reference number stored after the
            // package was sent is picked up.
            SendingFinancialStatementInfo = _kasApiSendingInfoManager.GetSendingInfo();

            if (SendingFinancialStatementInfo == null
                || string.IsNullOrWhiteSpace(SendingFinancialStatementInfo.ReferenceNumber))
            {
                SendingKasPackageMessages.Add(new SendingKasPackageStatus(false, Texts.ElectronicFinancialStatements.KasApiMisingReferenceNumberToGetStatus));
                return;
            }

            RequestResponse<StatusResponse> uploadRequestStatusResponse = null;
            var statusCodeRepo = new StatusCodeRepo();
            var attempt = 1;
            StatusCode statusCode = null;

            #region get document status
            do
            {
                // Shows progress as the current attempt against the limit, for example attempt 2
                // of 3.
                SendingKasPackageMessages.Add(new SendingKasPackageStatus(true, Texts.ElectronicFinancialStatements.KasApiGeneralInfoBeforeEachStatusChecking(attempt, _limit)));
                await TaskEx.Delay(500);

                // GetStatus runs on a pool task and this method blocks on Result until the
                // response arrives.
                uploadRequestStatusResponse = TaskEx.Run(() => GetStatus()).Result;
                if (uploadRequestStatusResponse?.ApiResponse != null)
                {
                    // The raw API code is mapped through StatusCodeRepo. A null result means the
                    // code is not one the repository knows.
                    statusCode = statusCodeRepo.GetCode(uploadRequestStatusResponse.ApiResponse.Code);
                    if (statusCode == null)
                    {
                        SendingKasPackageMessages.Add(new SendingKasPackageStatus(false, StatusCodeMessages.NoFinalStatus, uploadRequestStatusResponse.ApiResponseAsJson()));
                    }
                    else if (statusCode.Success)
                    {
                        SendingKasPackageMessages.Add(new SendingKasPackageStatus(true, string.Join(Environment.NewLine, new[] { uploadRequestStatusResponse.Message, uploadRequestStatusResponse.ApiResponseAsJson() })));
                    }
                    else
                    {
                        SendingKasPackageMessages.Add(new SendingKasPackageStatus(false, string.Join(Environment.NewLine, new[] { uploadRequestStatusResponse.Message, StatusCodeMessages.NoFinalStatusWithPossibleConsequences, uploadRequestStatusResponse.ApiResponseAsJson() })));
                    }
                }
                else
                {
                    SendingKasPackageMessages.Add(new SendingKasPackageStatus(false, Texts.ElectronicFinancialStatements.KasApiCantGetUpo));
                }

                // Any non-blank details are stored on every attempt, including pending ones, so
                // the database follows the latest server state.
                if (!string.IsNullOrWhiteSpace(uploadRequestStatusResponse?.ApiResponse?.Details))
                {
                    DocumentUpdateDatabase(uploadRequestStatusResponse.ApiResponse.Code, uploadRequestStatusResponse.ApiResponse.Details ?? string.Empty);
                }

                // An error code or a final success ends polling at once. A successful but
                // non-final code keeps polling.
                if (statusCode != null
                    && (!statusCode.Success || statusCode.IsFinalSuccess))
                {
                    break;
                }

                // Checked before the delay, so a cancellation does not wait another second.
                if (token.IsCancellationRequested)
                {
                    break;
                }

                await TaskEx.Delay(StatusCheckDelay);
                attempt += 1;
            }
            // The loop also ends when the code is unrecognised, including when no response arrived
            // and statusCode was never set. It keeps at most _limit attempts; with a
            // limit of 3, attempts 1, 2 and 3 run and the loop stops when attempt reaches 4.
            while (!token.IsCancellationRequested
                && attempt <= _limit
                && statusCode != null
                && !statusCode.IsFinalSuccess);
            #endregion

            // Stops quietly when cancelled, when there is no response, when the response status is
            // false or when the code was never recognised. A code still pending after the last
            // attempt passes on to the checks below.
            if (token.IsCancellationRequested
                || uploadRequestStatusResponse == null
                || !uploadRequestStatusResponse.Status
                || statusCode == null)
            {
                return;
            }

            // Codes that do not carry a document have no receipt to save. A final success is reported
            // as such; anything else, a failure or a status still pending, ends here without a message.
            if (!StatusCodeRepo.IsDocument(statusCode))
            {
                if (statusCode.IsFinalSuccess)
                {
                    SendingKasPackageMessages.Add(new SendingKasPackageStatus(true, Texts.ElectronicFinancialStatements.KasApiDocumentAcceptedStatus));
                    // A final success without a document is saved as accepted using the code from
                    // the last response.
                    DocumentUpdateDatabase(uploadRequestStatusResponse.ApiResponse?.Code, Texts.ElectronicFinancialStatements.KasApiDocumentAcceptedStatus ?? "");
                }
                return;
            }

            // The receipt arrives base64-encoded. A missing value is reported together with the
            // response JSON.
            string coded64UpoString = uploadRequestStatusResponse.ApiResponse?.Upo?.Value;
            if (coded64UpoString == null)
            {
                SendingKasPackageMessages.Add(new SendingKasPackageStatus(false, Texts.ElectronicFinancialStatements.KasApiCantGetUpo, uploadRequestStatusResponse.ApiResponseAsJson()));
                // The stored text joins the fixed message and the server details with a space.
                DocumentUpdateDatabase(uploadRequestStatusResponse.ApiResponse?.Code, string.Concat(Texts.ElectronicFinancialStatements.KasApiCantGetUpo, " ", uploadRequestStatusResponse.ApiResponse?.Details));
                return;
            }

            SendingKasPackageMessages.Add(new SendingKasPackageStatus(true, Texts.ElectronicFinancialStatements.KasApiSavingUpoIsInProgress));

            // Decodes the base64 bytes as UTF-8 text before checking that the result is XML.
            var upoXml = Encoding.UTF8.GetString(Convert.FromBase64String(uploadRequestStatusResponse.ApiResponse.Upo.Value));
            if (!CheckIfTextIsXml(upoXml))
            {
                DocumentUpdateDatabase(uploadRequestStatusResponse.ApiResponse?.Code, Texts.ElectronicFinancialStatements.KasApiUpoXmlContentIsInvalid ?? "");
                SendingKasPackageMessages.Add(new SendingKasPackageStatus(false, Texts.ElectronicFinancialStatements.KasApiUpoXmlContentIsInvalid));
                return;
            }

            // The XML file must be saved before waiting for the printout and before checking
            // whether the package holds the receipt.
            var upoSaveResult = _filesManager.SaveUpoXmlFile(upoXml);
            if (!upoSaveResult.Success)
            {
                DocumentUpdateDatabase(uploadRequestStatusResponse.ApiResponse?.Code, upoSaveResult.Message ?? "");
                SendingKasPackageMessages.Add(new SendingKasPackageStatus(upoSaveResult));
                return;
            }

            // A failed result is both shown and stored, and later steps are skipped.
            var upoPrintoutResult = await GetOrWaitForUpo();
            if (!upoPrintoutResult.Success)
            {
                SendingKasPackageMessages.Add(new SendingKasPackageStatus(upoPrintoutResult));
                DocumentUpdateDatabase(uploadRequestStatusResponse.ApiResponse?.Code, upoPrintoutResult.Message ?? "");
                return;
            }

            // Confirms that the package now holds the receipt, which the acceptance check below
            // relies on.
            if (!CheckIfPackageHasAttachedUpo(_gettingUpo))
            {
                SendingKasPackageMessages.Add(new SendingKasPackageStatus(false, Texts.ElectronicFinancialStatements.KasApiErrorWhileSavingPackageChangesAfterGettingUpo));
                return;
            }

            SendingKasPackageMessages.Add(new SendingKasPackageStatus(true, Texts.ElectronicFinancialStatements.KasApiUpoXmlFileHasBeenSaved));
            DocumentUpdateDatabase(uploadRequestStatusResponse.ApiResponse?.Code, Texts.ElectronicFinancialStatements.KasApiUpoXmlFileHasBeenSaved ?? "");
            // Refreshes the file info so the view reflects the file that was just saved.
            RefreshUpoFileInfo();

            bool documentAccepted;
            // documentAccepted is used only when the read succeeds; on failure the method returns
            // without adding a message.
            var upoReadResult = DocumentUpdateUpoStatus(out documentAccepted);
            if (!upoReadResult.Success)
            {
                return;
            }

            // ShowUpo is set whether the statement was accepted or rejected, so the receipt is
            // shown in both cases.
            this.ShowUpo = true;
            if (documentAccepted)
            {
                DocumentUpdateDatabase(uploadRequestStatusResponse.ApiResponse?.Code, Texts.ElectronicFinancialStatements.KasApiDocumentAcceptedStatus ?? "");
            }
            else
            {
                SendingKasPackageMessages.Add(new SendingKasPackageStatus(false, Texts.ElectronicFinancialStatements.KasApiDocumentRejectedAfterGettingUPO));
                // A rejection is stored with the rejected status text, while the shown message
                // names rejection after the receipt was obtained.
                DocumentUpdateDatabase(uploadRequestStatusResponse.ApiResponse?.Code, Texts.ElectronicFinancialStatements.KasApiDocumentRejectedStatus ?? "");
            }

            // wyświetlamy UPO
            if (ShowUpo)
            {
                // Tells the user to close the window to see the receipt, then refreshes the file
                // info again.
                SendingKasPackageMessages.Add(new SendingKasPackageStatus(true, Texts.ElectronicFinancialStatements.KasApiCloseWindowToShowUpo));
                RefreshUpoFileInfo();
            }
        }
    }
}
