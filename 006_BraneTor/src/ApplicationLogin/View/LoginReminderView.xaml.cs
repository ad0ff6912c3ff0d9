using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BraneTor.ApplicationLogin.View
{
	/// <summary>
	/// Interaction logic for LoginReminderView.xaml
	/// </summary>
	public partial class LoginReminderView : UserControl
	{
		/// <summary>
		/// Constructor of the control
		/// </summary>
		public LoginReminderView()
		{
			InitializeComponent();
			// Keyboard.Focus only succeeds on a focusable element, so the Focusable line below
			// must stay, since Loaded fires after the constructor.
			Loaded += delegate { Keyboard.Focus(this); };
			Focusable = true;
		}
	}
}
