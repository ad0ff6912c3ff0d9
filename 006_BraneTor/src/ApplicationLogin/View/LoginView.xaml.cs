using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BraneTor.ApplicationLogin.ViewModel;

namespace BraneTor.ApplicationLogin.View
{
	/// <summary>
	/// Interaction logic for LoginView.xaml
	/// </summary>
	public partial class LoginView : UserControl
	{
		/// <summary>
		/// Constructor of the control
		/// </summary>
		public LoginView()
		{
			InitializeComponent();
			Focusable = true;
			Loaded += (sender, e) => UserControl_Loaded(sender, e);
		}

		/// <summary>
		/// The default is null, so the view works without a create-user command until one is bound.
		/// </summary>
		public static readonly DependencyProperty CreateUserProperty = DependencyProperty.Register("CreateUser", typeof(ICommand), typeof(LoginView), new UIPropertyMetadata(null));

		public ICommand CreateUser
		{
			get { return (ICommand)GetValue(CreateUserProperty); }
			set { SetValue(CreateUserProperty, value); }
		}

		private void PreviewExecutedEventHandler(object sender, ExecutedRoutedEventArgs e)
		{
			if (e.Command == ApplicationCommands.Paste)
				e.Handled = true;
		}

		/// <summary>
		/// Blocking Space here rejects typed spaces before they reach the text box.
		/// </summary>
		private void HandleDownKey(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Space)
				e.Handled = true;
		}

		/// <summary>
		/// PasswordBox.Password is no dependency property, so the typed password is handed to the
		/// model here.
		/// </summary>
		private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
		{
			((LoginViewModel)DataContext).Password = passwordBox.Password;
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// The saved login data are read into the model first, and its password (saved, or
				// cleared when the view was shown again) is put into the box, which cannot bind.
				LoginViewModel model = (LoginViewModel)DataContext;
				model.LoginControlLoadedCommand.Execute(null);
				passwordBox.Password = model.Password ?? string.Empty;
				// An empty user name gets the caret in the text box; a prefilled name leaves focus
				// on the control.
				if (string.IsNullOrEmpty(textBoxUserName.Text))
					Keyboard.Focus(textBoxUserName);
				else
					Keyboard.Focus(this);
			}
			catch { }
		}
	}
}
