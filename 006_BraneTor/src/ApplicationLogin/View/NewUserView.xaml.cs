using System.Windows.Controls;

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
		}
	}
}
