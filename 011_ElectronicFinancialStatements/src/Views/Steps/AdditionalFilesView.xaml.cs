/*
 * WPF user control code-behind whose constructor only loads the paired XAML layout.
 */
using System.Windows.Controls;

namespace ElectronicFinancialStatements.Views.Steps
{
    public partial class AdditionalFilesView : UserControl
    {
        public AdditionalFilesView()
        {
            InitializeComponent();
        }
    }
}
