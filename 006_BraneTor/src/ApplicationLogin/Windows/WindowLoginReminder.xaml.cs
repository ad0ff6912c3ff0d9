/*
 * Builds a login reminder window and sets a view model, which is given the window itself, as the
 * DataContext its XAML bindings use.
 */
using BraneTor.ApplicationLogin.ViewModel;
using System.Windows;

namespace BraneTor.ApplicationLogin.Windows
{
    /// <summary>
    /// Interaction logic for WindowLoginReminder.xaml
    /// </summary>
    public partial class WindowLoginReminder : Window
    {
        public WindowLoginReminder()
        {
            InitializeComponent();

            LoginReminderViewModel viewModelToDisplay = new LoginReminderViewModel(this);
            this.DataContext = viewModelToDisplay;
        }
    }
}
