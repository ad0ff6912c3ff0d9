using System.Windows;
using CheckingVatStatus.AccountsStatus.Messages;
using CheckingVatStatus.AccountsStatus.ViewModels;
using Microsoft.Win32;
using WPFMessages;

namespace CheckingVatStatus.AccountsStatus.Windows
{
    public partial class AccountsStatusWindow : Window
    {
        private readonly AccountsStatusViewModel viewModel;

        public AccountsStatusWindow(AccountsStatusViewModel viewModel)
        {
            this.viewModel = viewModel;

            InitializeComponent();

            DataContext = viewModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A load failure is reported first. The empty-list notice is shown only when loading
            // succeeded.
            if (!viewModel.Status.Success)
            {
                Error.Show(Errors.SubjectsGettingError, viewModel.Status.Details, this);
            }
            else if (viewModel.Subjects.Count == 0)
            {
                Information.Show(Informations.ThereAreNoSubjectsToCheck, this);
            }
        }

        private void ButtonReport_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", FileName = "Raport statusu kont bankowych.pdf" };

            // ShowDialog returns bool?, so cancelling or closing the dialog (false or null) writes
            // nothing.
            if (dialog.ShowDialog(this) == true)
            {
                var status = viewModel.CreateReport(dialog.FileName);

                if (!status.Success)
                {
                    // The message and its details are shown together, separated by one space.
                    Error.Show(Errors.GettingReportError, status.Message + " " + status.Details, this);
                }
            }
        }
    }
}
