/*
 * Code-behind for the selector user control; it only loads its XAML and holds no logic.
 */
using System.Windows.Controls;

namespace PelraVia.FinancialStatement.Views
{
    /// <summary>
    /// Interaction logic for FinancialStatementNordazoFileSelectorView.xaml
    /// </summary>
    public partial class FinancialStatementNordazoFileSelectorView : UserControl
    {
        public FinancialStatementNordazoFileSelectorView()
        {
            InitializeComponent();
        }
    }
}
