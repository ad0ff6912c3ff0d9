using BraneTor.ApplicationLogin.ViewModel;
using System.Windows;

namespace BraneTor.ApplicationLogin.Windows
{
    /// <summary>
    /// Interaction logic for WindowNewPassword.xaml
    /// </summary>
    public partial class WindowNewPassword : Window
    {
        public bool ActionSuccess { get; set; }

        /// <summary>
        /// The saveToDatabase flag is passed straight to the view model. The window itself never
        /// reads it.
        /// </summary>
        public WindowNewPassword(BazaKontrahentowProject.Entities.User user, bool saveToDatabase)
        {
            InitializeComponent();

            // The view model is created after InitializeComponent, so it can rely on the window's
            // loaded content.
            NewPasswordViewModel viewModelToDisplay = new NewPasswordViewModel(user, this, saveToDatabase);
            this.DataContext = viewModelToDisplay;
        }

        /// <summary>
        /// PasswordBox.Password is no dependency property, so both boxes are handed to the model here.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            NewPasswordViewModel model = (NewPasswordViewModel)DataContext;
            model.Password = passwordBox.Password;
            model.PasswordRepeated = passwordBoxRepeated.Password;
        }
    }
}
