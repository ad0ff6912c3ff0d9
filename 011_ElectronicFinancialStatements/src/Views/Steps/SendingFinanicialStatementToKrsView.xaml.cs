/*
 * WPF user control code-behind; the constructor just runs the InitializeComponent generated from
 * its XAML.
 */
using System.Windows.Controls;

namespace ElectronicFinancialStatements.Views.Steps
{
    public partial class SendingFinanicialStatementToKrsView : UserControl
    {
        public SendingFinanicialStatementToKrsView()
        {
            InitializeComponent();
        }
    }
}
