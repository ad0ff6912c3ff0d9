using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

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

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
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
