using System.Windows;
using ElectronicFinancialStatementsManageAdditionalInformation.ViewModels;
namespace AdditionalInformationWindow {
    internal partial class ManageAdditionalInformationWindow : System.Windows.Window {
        public ManageAdditionalInformationWindow(ManageAdditionalInformationViewModel viewModel) {
            InitializeComponent();
            // The view model gets its ParentWindow here, before it becomes the DataContext.
            viewModel.ParentWindow = this;
            SetDataContext(this, viewModel);
        }
        /// <summary>
        /// The element must be a FrameworkElement. Any other type throws InvalidCastException from
        /// the cast.
        /// </summary>
        internal static void SetDataContext(object element, object dataContext) {
            ((System.Windows.FrameworkElement)(element)).DataContext = dataContext;
        }
    }
}
