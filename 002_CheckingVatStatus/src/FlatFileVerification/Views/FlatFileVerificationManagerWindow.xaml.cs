/*
 * Window code-behind that first loads its markup, then links the view model to this window, and
 * only then makes it the binding source.
 */
namespace CheckingVatStatus.FlatFileVerification.Views
{
    using System.Windows;
    using CheckingVatStatus.FlatFileVerification.Interfaces;
    using CheckingVatStatus.FlatFileVerification.ViewModels;

    /// <summary>
    /// Logika interakcji dla klasy FlatFileVerificationManagerWindow.xaml
    /// </summary>
    public partial class FlatFileVerificationManagerWindow : Window
    {
        public FlatFileVerificationManagerWindow(
            FlatFileViewModel viewModel)
        {
            InitializeComponent();


            // Runs before the DataContext assignment, so the view models already have this window
            // when bindings first read them.
            viewModel.SetParentWindowInViewModels(this);

            DataContext = viewModel;
        }
    }
}
