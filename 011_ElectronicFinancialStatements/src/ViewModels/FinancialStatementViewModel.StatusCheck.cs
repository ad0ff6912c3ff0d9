/*
 * Runs UploadForRequest as one cancellable operation, raising a busy flag for its duration and, in
 * a finally block, clearing it, refreshing command state and cancelling the token whether the
 * await finishes or throws.
 */
using System;
using System.Threading;
using System.ComponentModel;
using Nordazo.WpfCommandsApi;
using StatusOperacji;
using System.Windows.Input;
using System.Windows;
using System.Threading.Tasks;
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
                // A new source for each run replaces whatever the field held before.
                _cancellationTokenSource = new CancellationTokenSource();
                CheckingStatusAndGettingUpoIsInProgress = true;
                await UploadForRequest(_cancellationTokenSource.Token);
            }
            finally
            {
                CheckingStatusAndGettingUpoIsInProgress = false;
                // Makes WPF re-query CanExecute on commands so controls reflect the cleared flag
                // right away.
                CommandManager.InvalidateRequerySuggested();
                // Cancels the token after the run so anything still holding it sees cancellation.
                if(_cancellationTokenSource != null) _cancellationTokenSource.Cancel();
            }
        }
    }
}
