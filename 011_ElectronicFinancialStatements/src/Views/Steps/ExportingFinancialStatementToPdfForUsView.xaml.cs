/*
 * Code-behind for a WPF user control whose constructor only builds the elements declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace ElectronicFinancialStatements.Views.Steps
{
    public partial class ExportingFinancialStatementToPdfForUsView : UserControl
    {
        public ExportingFinancialStatementToPdfForUsView()
        {
            InitializeComponent();
        }
    }
}
