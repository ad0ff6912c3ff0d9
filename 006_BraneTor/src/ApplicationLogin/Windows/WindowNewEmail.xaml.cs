/*
 * Window for entering a new e-mail for a given user: its view model gets the user and the window,
 * then runs its load command once the window loads.
 */
using BraneTor.ApplicationLogin.ViewModel;
using System.Windows;

namespace BraneTor.ApplicationLogin.Windows
{
    /// <summary>
    /// Interaction logic for WindowNewEmail.xaml
    /// </summary>
    public partial class WindowNewEmail : Window
    {
        /// <summary>
        /// Plain auto-property, false until some code assigns it.
        /// </summary>
        public bool ActionSuccess { get; set; }

        public WindowNewEmail(BazaKontrahentowProject.Entities.User user)
        {
            InitializeComponent();

            NewEmailViewModel viewModelToDisplay = new NewEmailViewModel(user, this);
            this.DataContext = viewModelToDisplay;
            // Runs after DataContext is set, so the command executes with a null parameter on the
            // bound view model.
            Loaded += (sender, e) => viewModelToDisplay.NewEmailLoadedCommand.Execute(null);
        }
    }
}
