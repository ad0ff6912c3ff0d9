/*
 * Hosts the additional-information editor: the supplied view model gets a back-reference to this
 * window and then becomes its data context.
 */
using System.Windows;
using ElectronicFinancialStatementsManageAdditionalInformation.ViewModels;
namespace AdditionalInformationWindow {
    internal partial class ManageAdditionalInformationWindow : System.Windows.Window {
        public ManageAdditionalInformationWindow(ManageAdditionalInformationViewModel viewModel) {
            InitializeComponent();
            viewModel.ParentWindow = this;
            DataContext = viewModel;
        }
    }
}
