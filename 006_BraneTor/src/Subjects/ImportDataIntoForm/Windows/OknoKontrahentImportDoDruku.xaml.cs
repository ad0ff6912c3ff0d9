using BraneTor.Subjects.ImportDataIntoForm.Controls;
using System.Windows;
using BraneTor.Subjects.ImportDataIntoForm.Texts;
using System.Linq;

namespace BraneTor.Subjects.ImportDataIntoForm.Windows {
	/// <summary>
	/// Interaction logic for OknoKontrahentImportDoDruku.xaml
	/// </summary>
	public partial class OknoKontrahentImportDoDruku : Window {
		public ImportWindowViewModel ViewModel { get; set; }

		/// <summary>
		/// Shows the forms of the view model with their address groups; the subjects are picked through the
		/// main window's contractor list.
		/// </summary>
		public OknoKontrahentImportDoDruku(ImportWindowViewModel viewModel, Okna.OknoGlowneAplikacja oknoGlowneAplikacja) {
			ViewModel = viewModel;
			InitializeComponent();
			DataContext = viewModel;
			importSubjectDataView.OknoGlowneAplikacja = oknoGlowneAplikacja;
		}

		/// <summary>
		/// Keeps OK and Enter disabled until ViewModel is set and some address group has a selected
		/// subject; null collections count as nothing selected.
		/// </summary>
		private void ExternalData_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
		    e.CanExecute = ViewModel != null 
                              && ViewModel.ImportWindowViewModelEntities != null
		                      && ViewModel.ImportWindowViewModelEntities.Any() 
                              && ViewModel.ImportWindowViewModelEntities.Any(x => x.AddressGroupWithSubjectCollection != null
		                                                                          && x.AddressGroupWithSubjectCollection.Any(y => y.SubjectIsSelected));
		}

		/// <summary>
		/// Setting DialogResult closes the dialog and reports confirmation to the caller.
		/// </summary>
		private void ExternalData_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
			DialogResult = true;
		}

	}
}
