/*
 * Builds an accounts status window by creating its view model with the given subjectOpen callback
 * and handing that view model to the window.
 */
using System;
using CheckingVatStatus.AccountsStatus.ViewModels;
using CheckingVatStatus.AccountsStatus.Windows;

namespace CheckingVatStatus.AccountsStatus
{
    public static class AccountsStatusWindowFactory
    {
        public static AccountsStatusWindow GetWindow(Action<int> subjectOpen)
        {
            var accountsStatusViewModel = new AccountsStatusViewModel(subjectOpen);
            return new AccountsStatusWindow(accountsStatusViewModel);
        }
    }
}
