using System;
using System.Threading;
using ElectronicFinancialStatements.Models;
using System.ComponentModel;
using Nordazo.WpfCommandsApi;
using StatusOperacji;
using System.Windows.Input;
using System.Windows;
using MiroTra.Interfaces.Dto;
using SYRATO.ExceptionExtensions;
using System.Threading.Tasks;
using ElectronicFinancialStatements.KasApi.ApiRepos;
using Microsoft.Runtime.CompilerServices;
using ElectronicFinancialStatements.KasApi.ApiFiles.StatusResponse;
using WPFMessages;
using ElectronicFinancialStatements.KasApi.ApiStatusCodes;
using Nordazo.XmlTools;
using DrukProject.ElectronicFinancialStatements.KasApi;

namespace ElectronicFinancialStatements.ViewModels
{
    public partial class FinancialStatementViewModel: INotifyPropertyChanged
    { 
        private async Task CheckStatusAndGetUpoAsync()
        {
            try
            {
                _upoCancellationTokenSource = new CancellationTokenSource();
                CheckingStatusAndGettingUpoIsInProgress = true;
                await CheckStatsAndGetUpo(_upoCancellationTokenSource.Token);
            }
            finally
            {
                // This is reset in finally so that a failed check still re-enables the commands
                // that block repeated checks.
                CheckingStatusAndGettingUpoIsInProgress = false;
                // WPF does not re-query CanExecute on its own when this flag changes, so the
                // commands are forced to re-evaluate now.
                CommandManager.InvalidateRequerySuggested();
                // The token is cancelled after every run, even a successful one, so anything still
                // holding it stops. The source is neither cleared nor disposed, and the next run
                // replaces it.
                if(_upoCancellationTokenSource != null) _upoCancellationTokenSource.Cancel();
            }
        }

        private async Task CheckStatsAndGetUpo(CancellationToken token)
        {
            try
            {
                CommandManager.InvalidateRequerySuggested();
                var response=await CheckStatus(token);

                // A response without content maps to code 0 before the lookup.
                var status = StatusCodeRepo.GetStatusCode(response.Content?.Code ?? 0);
                if (SendingIsReady(status))
                {
                    bool areDetailsSaved;

                    try
                    {

                        
                        var downloadStatusResponse = await DownloadUpoInfo(token);

                        try
                        {
                            var saveResult = _kasApiSendingInfoManager.SetSendingInfo(
                                downloadStatusResponse.Content.FileName, downloadStatusResponse.Content.ReferenceNumber,
                                downloadStatusResponse.Content?.Timestamp ?? 0);
                            areDetailsSaved = saveResult;

                            if (downloadStatusResponse.Status == true)
                            {
                                //pokaz informacja o pomyślnym wysłaniu klikając ok pobierzesz upo
                                //zapytaj czy pobrać klikając ok pobierzesz upo
                                var result = Massages.ShowHideYes_No("",
                                    Texts.ElectronicFinancialStatements
                                        .KasApiFinancialStatementHasBeenSend
                                    ,
                                    Nordazo.WPF.Controls.WpfMessageBoxControl.ESoundEffect.Success);

                                if (result)
                                {
                                    // The token only stops SaveUpo from starting if it is already
                                    // cancelled. It does not interrupt SaveUpo once it is running.
                                    await Task.Run(() => SaveUpo(), token);
                                }
                            }
                            else
                            {
                                // The message depends on whether the sending details were recorded
                                // even though the server reported failure.
                                if (areDetailsSaved)
                                {
                                    Massages.ShowMessage(null, Texts.ElectronicFinancialStatements
                                            .SendingPackageSavingErrorAfterSend + "\n" +
                                        downloadStatusResponse.Message,
                                        Nordazo.WpfCommands.Message.MessageBox.MessageBoxIcon.Error);
                                }
                                else
                                {
                                    //blad przy wysyłaniu, nie zapisano danych i nie wygenerowano upo
                                    Massages.ShowMessage(null,Texts.ElectronicFinancialStatements.KasApiErrorWhileSavingSendingStatus,Nordazo.WpfCommands.Message.MessageBox.MessageBoxIcon.Error);
                                }
                               

                                
                            }
                        }
                        catch (Exception ex) //nie udalo sie zapisac danych
                        {
                            // This rethrow is caught by the enclosing handler, not by the outer
                            // one.
                            throw new Exception(Texts.ElectronicFinancialStatements.KasApiErrorWhileSavingSendingStatus+"\n"+ex.GetMessageAndInnerException());

                            
                        }





                    }
                    catch (Exception)
                    {
                        // Every exception from the download, the save or the dialogs lands here,
                        // including the wrapped save error thrown below. It is never shown at the
                        // outer handler; the status response is passed on to
                        // TryGetUpoFromErrorMessage instead.
                        TryGetUpoFromErrorMessage(ref response);
                    }
                }


            }
            catch (Exception ex)
            {
                // Only errors from the status check or the code lookup reach here. They are shown
                // to the user and not rethrown, so the caller always completes normally.
                Massages.ShowMessage("", ex.GetMessageAndInnerException());
            }
        }
    }
}
