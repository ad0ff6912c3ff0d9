/*
 * Dialog window that hosts the selector and hands itself to its view model so the accept command
 * can set DialogResult and close it.
 */
using PelraVia.FinancialStatement.ViewModels;
using System.Windows;

namespace PelraVia.FinancialStatement.Views
{
    /// <summary>
    /// Interaction logic for FinancialStatementNordazoFileSelectorWindow.xaml
    /// </summary>
    public partial class FinancialStatementNordazoFileSelectorWindow : Window
    {
        public FinancialStatementNordazoFileSelectorWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the XAML is loaded before the view model is
        /// wired in.
        /// </summary>
        public FinancialStatementNordazoFileSelectorWindow(FinancialStatementNordazoFileSelectorWindowViewModel viewModel) : this()
        {
            viewModel.OwnerWindow = this;
            DataContext = viewModel;
        }
    }
}
