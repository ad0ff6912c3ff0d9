using System.ComponentModel;
using System.Windows;
using ElectronicFinancialStatements.ViewModels.SignaturesAdditionalInfo;

namespace ElectronicFinancialStatements.Views.SignaturesAdditionalInfo
{
    /// <summary>
    /// Adds or edits the information about a person signing the statement; closing asks the view
    /// model whether unaccepted changes may be dropped.
    /// </summary>
    public partial class AddEditSignatureInfoWindow : Window
    {
        private readonly AddEditSignatureInfoViewModel _viewModel;

        public AddEditSignatureInfoWindow(AddEditSignatureInfoViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            viewModel.OwnerWindow = this;
            DataContext = viewModel;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = !_viewModel.ViewWindowClosingCommand.CanExecute(null);
            base.OnClosing(e);
        }

        protected override void OnClosed(System.EventArgs e)
        {
            _viewModel.ViewWindowClosedCommand.Execute(null);
            base.OnClosed(e);
        }
    }
}
