using BraneTor.ApplicationLogin.Enums;
using BraneTor.ApplicationLogin.Interfaces;
using BraneTor.ApplicationLogin.LoginEventArgs;
using BraneTor.ApplicationLogin.View;
using BraneTor.ApplicationLogin.Texts;
using BraneTor.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using BazaKontrahentowProject.Entities;

/*
    Tutaj wplywamy na zaladowanie /renderowanie danego widoku 
    np switch View dzieki temu classowi wskazujemy podany Viewmodel 
*/


namespace BraneTor.ApplicationLogin.ViewModel
{

    /// <summary>
    /// Holds one instance of each screen and swaps them in CurrentView; screens are reused, so each
    /// one is reset whenever it is shown.
    /// </summary>
    public class WindowLoginViewModel : BaseViewModel, IManageViews
    {

        //ListViews
        private readonly List<UserControl> ListOfViewsForLogin;

        private readonly Window MainWindow;

        public string Title { get; set; }

        public event EventHandler RequestClose; //To jest okno po to by moc komunikowac aktualny stan okna z innymi okienkami

        private UserControl _currentView;

        public UserControl CurrentView
        {
            get
            {
                return _currentView;
            }
            set
            {
                // The new view's DataContext must implement IManageModels, otherwise this throws,
                // and a null view throws too. Resetting before the change notice means the screen
                // appears already cleared.
                _currentView = value;
                (CurrentView.DataContext as IManageModels).DataReset();
                RaisePropertyChanged("CurrentView");
            }
        }


        public ICommand SwitchView //Tutaj znajduje sie command który odpowiada za switchowie Views !! nie dotykać!
        {
            get
            {
                // The command parameter must not be null; its runtime type decides the target
                // screen.
                return new RelayCommand((object param) =>
                {
                    ViewsSwitch(param.GetType());
                }
                 , param => true);
            }
        }

        //Constructor
        public WindowLoginViewModel(WindowMode windowMode, User selectedUser, Window mainWindow)
        {

            // Views must exist before the mode switch below, since every Show method finds them in
            // this list by exact type.
            ListOfViewsForLogin = new List<UserControl>
            {
                CreateLoginView(),
                CreateUserView(),
                CreateEditUserView(),
                CreateDeleteUserView()
            };

            switch (windowMode) //Okreslam tryb odpowiadajacy za dostepne Views e.g administrator moze dodawac, usuwac zarzadzac uzytkownikami modyfikowac atrbuty 
            {
                // NONE leaves CurrentView and Title null.
                case WindowMode.NONE: break;
                case WindowMode.ADD_USER: ShowNewUser(); break;
                case WindowMode.DELETE_USER: ShowDeleteUser(selectedUser); break;
                // Needs selectedUser to be non-null; the flag is true when a user edits their own
                // account (false when nobody has logged in, as after the first account is added).
                case WindowMode.EDIT_USER: setNextView(selectedUser, windowMode, selectedUser.Id == AccountManager.Instance.CurrentUser?.Id); break;
                case WindowMode.EDIT_USER_AS_ADMIN: setNextView(selectedUser, windowMode, selectedUser.Id == AccountManager.Instance.CurrentUser?.Id); break;
                case WindowMode.LOGIN: ShowLogin(); break;
                default: break;
            }

            // Assigned after the first screen is chosen, so GetWindow returns null during that
            // setup.
            this.MainWindow = mainWindow;//Tutaj przypisuje podane Main Window we Viewmodellu do pol prywatnych o adresie w / MainWindow do
        }

        private UserControl CreateLoginView()
        {
            LoginView loginview = new LoginView();
            // The login screen gets the switch command rather than a reference to this view model.
            loginview.CreateUser = SwitchView;
            return loginview;
        }

        private UserControl CreateUserView()
        {
            NewUserView newUserView = new NewUserView();
            (newUserView.DataContext as ISetMainViewModel).SetMainViewModel(this);
            return newUserView;
        }
        private UserControl CreateEditUserView()
        {
            EditUserView editUserView = new EditUserView();
            (editUserView.DataContext as ISetMainViewModel).SetMainViewModel(this);
            return editUserView;
        }

        private UserControl CreateDeleteUserView()
        {
            DeleteUserView deleteUserView = new DeleteUserView();
            (deleteUserView.DataContext as ISetMainViewModel).SetMainViewModel(this);
            return deleteUserView;
        }


        public void ViewsSwitch(object param)
        {
            // Coming from the login model opens account creation, and coming from the new-user
            // model returns to login; any other type does nothing.
            if (param.Equals(typeof(LoginViewModel))) //Czy przekazana wartosc param to typ LoginViewModel jezeli tak to wykonaj comendę.
            { //Switch to NewUserView
                ShowNewUser();
            }
            else if (param.Equals(typeof(NewUserViewModel))) //Switch to LoginView
            {
                ShowLogin();
            }
        }


        private void ShowLogin()
        {
            var loginView = ListOfViewsForLogin.FirstOrDefault(x => x.GetType() == typeof(LoginView));
            setNextView(loginView, Texts.LoginWindowTitle.WindowTitleLogin);
        }

        private void ShowNewUser()
        {
            var NewviewUser = ListOfViewsForLogin.FirstOrDefault(x => x.GetType() == typeof(NewUserView));
            setNextView(NewviewUser, Texts.LoginWindowTitle.WindowTitleNewUser);

        }

        private void setNextView(User selectedUser, WindowMode entryMode, bool editingCurrentUser)
        {
            var editUserView = ListOfViewsForLogin.FirstOrDefault(x => x.GetType() == typeof(View.EditUserView));
            setNextView(editUserView, Texts.LoginWindowTitle.WindowTitleEditUser);
            ((editUserView as View.EditUserView).DataContext as EditUserViewModel).UserSetData(selectedUser, entryMode, editingCurrentUser);
            return;
        }

        private void ShowDeleteUser(User selectedUser)
        {
            var DeleteViewUser = ListOfViewsForLogin.FirstOrDefault(x => x.GetType() == typeof(View.DeleteUserView));
            setNextView(DeleteViewUser, Texts.LoginWindowTitle.WindowTitleDeleteUser);
            ((DeleteViewUser as View.DeleteUserView).DataContext as DeleteUserViewModel).UserSetForDelete(selectedUser);
            return;
        }

        private void setNextView(UserControl nextView, string title)
        {
            // Title raises no change notice of its own.
            Title = title;
            CurrentView = nextView;
        }

        public Window GetWindow()
        {
            return MainWindow; //Pole Prywatne z adresem Window
        }

        public void CloseWindow(bool actionSuccesfull, User loggedUser, bool restartApplication = false)
        {
            // The local copy keeps an unsubscribe on another thread from nulling the handler
            // between check and call. With no subscriber, nothing closes.
            EventHandler handler = RequestClose;
            if (handler == null) return;
            handler(this, new LoginEventArgs.LoginEventArgs(actionSuccesfull, loggedUser, restartApplication));
        }

    }
}
