/*
 * Hosts the login dialog, whose WindowLoginViewModel decides the mode and runs the logic. When the
 * view model raises RequestClose, the window copies the user, success flag and deletion flag from
 * the event arguments into its properties and then closes. Callers read those properties after the
 * dialog ends.
 */
using BazaKontrahentowProject.Entities;
using BraneTor.ApplicationLogin.Enums;
using BraneTor.ApplicationLogin.LoginEventArgs;
using BraneTor.ApplicationLogin.ViewModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace BraneTor.ApplicationLogin.Windows
{
    /// <summary>
    /// Interaction logic for WindowLogin.xaml
    /// </summary>
    public partial class WindowLogin : Window
    {
        /// <summary>
        /// These defaults are what callers see if the window closes without LoginEventArgs, which
        /// means no success, no user and no deletion.
        /// </summary>
        private bool actionSuccess = false;
        private User loggedUser = null;
        private bool userAccountDeleted = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowLogin(WindowMode windowMode) : this(windowMode, null) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowLogin(WindowMode windowMode, User userForEditing)
        {
            InitializeComponent();

            // The view model gets this window as well as the mode and the user being edited.
            WindowLoginViewModel windowLoginViewModel = new WindowLoginViewModel(windowMode, userForEditing, this);

            windowLoginViewModel.RequestClose += (s, args) =>
            {
                // Event arguments of any other type leave the result properties unchanged, but the
                // window still closes.
                LoginEventArgs.LoginEventArgs loginEventArgs = args as LoginEventArgs.LoginEventArgs;

                if (loginEventArgs != null)
                {
                    LoggedUser = loginEventArgs.LoggedUser;
                    ActionSuccess = loginEventArgs.ActionSuccesfull;
                    UserAccountDeleted = loginEventArgs.UserAccountDeleted;
                }

                Close();
            };

            this.DataContext = windowLoginViewModel;
            // The title is copied once here, so later changes to the view model's Title do not
            // reach the window.
            this.Title = windowLoginViewModel.Title;
        }

        public bool ActionSuccess
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return actionSuccess; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { actionSuccess = value; }
        }

        public User LoggedUser
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return loggedUser; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { loggedUser = value; }
        }

        public bool UserAccountDeleted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return userAccountDeleted; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { userAccountDeleted = value; }
        }
    }
}
