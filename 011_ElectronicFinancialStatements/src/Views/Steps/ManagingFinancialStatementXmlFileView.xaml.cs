/*
 * Code-behind that does nothing but initialize a WPF user control from its XAML markup.
 */
using System.Windows.Controls;

namespace ElectronicFinancialStatements.Views.Steps
{
    public partial class ManagingFinancialStatementXmlFileView : UserControl
    {
        public ManagingFinancialStatementXmlFileView()
        {
            InitializeComponent();
        }
    }
}
