using System.Windows;
using System.Windows.Controls;
using BraneTor.ApplicationLogin.ViewModel;

namespace BraneTor.ApplicationLogin.View
{
	/// <summary>
	/// The new-account view of the sign-in window; its view model (NewUserViewModel) creates the user.
	/// </summary>
	public partial class NewUserView : UserControl
	{
		public NewUserView()
		{
			InitializeComponent();
			// Each time the view is shown the model sets which account types may be chosen, and
			// the boxes take the model's passwords, which showing the view cleared.
			Loaded += (sender, e) =>
			{
				NewUserViewModel model = (NewUserViewModel)DataContext;
				model.ViewLoadedCommand.Execute(null);
				passwordBox.Password = model.Password ?? string.Empty;
				passwordBoxRepeated.Password = model.PasswordRepeated ?? string.Empty;
			};
		}

		/// <summary>
		/// PasswordBox.Password is no dependency property, so both boxes are handed to the model here.
		/// </summary>
		private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
		{
			NewUserViewModel model = (NewUserViewModel)DataContext;
			model.Password = passwordBox.Password;
			model.PasswordRepeated = passwordBoxRepeated.Password;
		}
	}
}
