/*
 * Forwards the control's load, user-name text changes and user-type selection changes to commands
 * on its EditUserViewModel data context, and blocks paste and the space key for the inputs routed
 * here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BraneTor.ApplicationLogin.ViewModel;

namespace BraneTor.ApplicationLogin.View
{
	/// <summary>
	/// Interaction logic for EditUserView.xaml
	/// </summary>
	public partial class EditUserView : UserControl
	{
		/// <summary>
		/// Constructor of the control
		/// </summary>
		public EditUserView()
		{
			InitializeComponent();
			Loaded += delegate { Keyboard.Focus(this); };
			Focusable = true;
			// The data context must already be an EditUserViewModel when loading, or this cast
			// throws.
			Loaded += delegate { ((EditUserViewModel)DataContext).ControlLoadedCommand.Execute(null); };
		}

		private void TextBoxUserName_TextChanged(object sender, TextChangedEventArgs e)
		{
			((EditUserViewModel)DataContext).TextBoxUserNameTextChangedCommand.Execute(null);
		}

		private void ComboBoxUserType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			((EditUserViewModel)DataContext).CombobBoxUserTypeSelectionChangedCommand.Execute(null);
		}

		private void PreviewExecutedEventHandler(object sender, ExecutedRoutedEventArgs e)
		{
			// Marking the paste command handled in the preview phase stops it from executing.
			if (e.Command == ApplicationCommands.Paste)
				e.Handled = true;
		}

		private void HandleDownKey(object sender, KeyEventArgs e)
		{
			// Handling Space here keeps spaces out of the inputs.
			if (e.Key == Key.Space)
				e.Handled = true;
		}
	}
}
