/*
 * Code-behind for a user control that takes keyboard focus itself once loaded, so key input
 * reaches it without a click first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BraneTor.ApplicationLogin.View
{
    /// <summary>
    /// Interaction logic for DeleteUserView.xaml
    /// </summary>
    public partial class DeleteUserView : UserControl
    {
        public DeleteUserView()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler((object sender, RoutedEventArgs e) =>
            {
                Keyboard.Focus(this);
            });
            // Keyboard.Focus only succeeds on a focusable element, and this runs before Loaded
            // fires.
            this.Focusable = true;
        }
    }
}
