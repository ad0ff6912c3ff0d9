/*
 * Window for resetting a user's password; the constructor builds its view model from the user and
 * the window and makes it the DataContext.
 */
using BraneTor.ApplicationLogin.ViewModel;
using System.Windows;

namespace BraneTor.ApplicationLogin.Windows
{
    /// <summary>
    /// Interaction logic for WindowPasswordReset.xaml
    /// </summary>
    public partial class WindowPasswordReset : Window
    {
        /// <summary>
        /// Plain auto-property, false until some code assigns it.
        /// </summary>
        public bool ActionSuccess { get; set; }

        public WindowPasswordReset(BazaKontrahentowProject.Entities.User user)
        {
            InitializeComponent();

            // Created after InitializeComponent, so the window's XAML elements already exist when
            // the view model receives it.
            PasswordResetViewModel viewModelToDisplay = new PasswordResetViewModel(user, this);
            this.DataContext = viewModelToDisplay;
        }
    }
}
