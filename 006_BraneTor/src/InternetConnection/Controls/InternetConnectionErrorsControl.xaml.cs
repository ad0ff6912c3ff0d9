/*
 * WPF code-behind for a user control; its constructor only loads the control's XAML-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using BraneTor.InternetConnection.Entities;

namespace BraneTor.InternetConnection.Controls
{
	/// <summary>
	/// Interaction logic for InternetConnectionErrorsControl.xaml
	/// </summary>
	public partial class InternetConnectionErrorsControl : UserControl
	{
		public InternetConnectionErrorsControl()
		{
			// InitializeComponent must run first, since the XAML-declared elements do not exist
			// until it does.
			InitializeComponent();
		}
	}
}
