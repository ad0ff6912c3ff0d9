/*
 * A WPF user control that stays collapsed while no watched address is failing and appears once any
 * address reports a connection error. It subscribes to the shared connection checker when built.
 * The two observer callbacks keep a list of failing addresses and refresh visibility from it. Its
 * button opens a dialog listing those addresses; confirming it opens a second window that rechecks
 * each one in turn and logs the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using BraneTor.InternetConnection.Entities;
using BraneTor.InternetConnection.Texts;
using Nordazo.InternetConnection;
using Nordazo.InternetConnection.Interfaces;
using WPFMessages.Entities;
using WPFMessages.Enums;
using WPFMessages.Windows;
using WzoryDrukowMechanizmy.Loggers;

namespace BraneTor.InternetConnection.Controls
{
    /// <summary>
    /// Interaction logic for NoInternetConnectionControl.xaml
    /// </summary>
    public partial class NoInternetConnectionControl : UserControl, IInternetConnectionStatusObserver
    {
        /// <summary>
        /// Failing addresses, unique by absolute URI ignoring case; whether it is empty alone
        /// decides the control's visibility.
        /// </summary>
        private List<Uri> _addressesWhereConnectionDoesNotWork;
        private IInternetConnectionStatusSupplier _supplier;

        public NoInternetConnectionControl()
        {
            this.InitializeComponent();
            _addressesWhereConnectionDoesNotWork = new List<Uri>();
            // The list is created before subscribing, so a callback made during Subscribe already
            // finds it.
            _supplier = ConnectionChecker.Instance;
            _supplier.Subscribe(this);
        }

        public void ConnectionErrorHasOccurred(Uri address)
        {
            if (address == null) return;
            // Duplicates return early without refreshing the view; for example, paths ending
            // "/Status" and "/status" count as the same address.
            if (_addressesWhereConnectionDoesNotWork.Any(x => string.Compare(x.AbsoluteUri, address.AbsoluteUri, ignoreCase: true) == 0)) return;
            _addressesWhereConnectionDoesNotWork.Add(address);
            UpdateView();
        }

        public void ConnectionWorksOK(Uri address)
        {
            if (address == null) return;
            // Removes every case-insensitive match and refreshes the view even when nothing was
            // removed.
            _addressesWhereConnectionDoesNotWork.RemoveAll(x => string.Compare(x.AbsoluteUri, address.AbsoluteUri, ignoreCase: true) == 0);
            UpdateView();
        }

        private void UpdateView()
        {
            // Invoke runs the change on the control's UI thread, so callbacks from other threads
            // can update it, and the caller waits until it is done.
            Dispatcher.Invoke(
                new Action(() => Visibility = _addressesWhereConnectionDoesNotWork.Any() ? Visibility.Visible : Visibility.Collapsed));
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            ShowConnectionErrorsWindow();
        }

        private void ShowConnectionErrorsWindow()
        {
            MessageParameters parameters = new MessageParameters
            {
                AdditionalMessage = MessageCore.GenerateTextBlock(InternetConnectionTexts.Question_NoInternetConnection_Refresh), 
                OwnerWindow = System.Windows.Application.Current.MainWindow,
                ShowCloseButton = false,
                Title = InternetConnectionTexts.Info_NoInternetConnection_WindowTitle,
                WindowType = WindowType.Ok
            };

            var details = new InternetConnectionErrorDetailsViewModel(_addressesWhereConnectionDoesNotWork);
            var detailsControl = new InternetConnectionErrorsControl();
            detailsControl.DataContext = details;
            parameters.MessageContent = detailsControl;
            var window = new MessageWindow(parameters);
            window.ShowDialog();
            // Any response other than OK ends here without rechecking.
            if (window.Response.ResponseEnum != ResponseEnum.OK)
            {
                return;
            }

            var messageBlock = MessageCore.GenerateTextBlock(true);
            // The logger writes into messageBlock, which becomes the second window's content; its
            // ThereWasError flag feeds the final summary.
            var logger = new TextBlockStatusLogger(messageBlock);
            var contentMessage = new MessageParameters{AdditionalMessage = null};
            contentMessage.MessageContent = messageBlock;
            contentMessage.OwnerWindow = System.Windows.Application.Current.MainWindow;
            contentMessage.Title = InternetConnectionTexts.Info_CheckingInternetConnection_WindowTitle;
            contentMessage.WindowType = WindowType.Information;

            var cancelSource = new CancellationTokenSource();
            var cancelToken = cancelSource.Token;

            contentMessage.ActionToPerform = async () =>
            {
                // A snapshot of the strings, so the observer callbacks can change the list during
                // the awaits without breaking the loop.
                var addressesCopy = _addressesWhereConnectionDoesNotWork.Select(x => x.AbsoluteUri).ToList();

                foreach (var address in addressesCopy)
                {
                    logger.Log(true, InternetConnectionTexts.Info_CheckingInternetConnectionWithAddress(address));
                    // Checked after logging, so on cancellation the last address is announced but
                    // never checked.
                    if (cancelToken.IsCancellationRequested)
                    {
                        break;
                    }

                    await TaskEx.Delay(1000);

                    var result = await ConnectionChecker.Instance.CheckConnectionAsync(address);
                    logger.Log(result.Success,
                               result.Success ? InternetConnectionTexts.Info_CheckingInternetConnectionWithAddress_WorksOK(address) : result.Message);
                }

                // The summary error appears only if addresses are still listed as failing and at
                // least one logged entry was an error.
                if (_addressesWhereConnectionDoesNotWork.Any() && logger.ThereWasError)
                {
                    logger.Log(false, InternetConnectionTexts.Error_ThereStillAreConnectionErrors_SummaryMessage);
                }
            };

            var logWindow = new MessageWindow(contentMessage);
            // Closing the window cancels the token; a check already running finishes, and the loop
            // stops before the next address.
            logWindow.Closed += (s, ep) => cancelSource.Cancel();
            logWindow.ShowDialog();
        }
    }
}
