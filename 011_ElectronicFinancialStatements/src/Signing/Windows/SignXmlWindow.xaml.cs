/*
 * Code-behind for the signing window: it receives its view model, gives the view model a reference
 * to this window as the owner for its dialogs, and makes the view model the binding source.
 */
#region Using Directives

using System.Windows;

#endregion

namespace ElectronicFinancialStatements.Signing.Windows
{
    public partial class SignXmlWindow
    {
        private readonly SignXmlWindowViewModel _viewModel;


        public SignXmlWindow(SignXmlWindowViewModel viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            _viewModel.ParentWindow = this;
            DataContext = _viewModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // On load, the certificate list is filled from the current user's personal store.
            _viewModel?.CertificatesCollectionViewModel.FillCertificatesCollection(System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser, System.Security.Cryptography.X509Certificates.StoreName.My);
        }
    }
}
