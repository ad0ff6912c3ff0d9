/*
 * Code-behind for a WPF user control with no logic of its own; its content comes from the XAML
 * markup.
 */
using System.Windows.Controls;

namespace ElectronicFinancialStatements.Views.Steps
{
    public partial class ExportingFinancialStatementToPdfForSamorzZaklBudzView : UserControl
    {
        public ExportingFinancialStatementToPdfForSamorzZaklBudzView()
        {
            InitializeComponent();
        }
    }
}
