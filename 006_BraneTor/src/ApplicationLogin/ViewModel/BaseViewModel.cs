/*
 * Holds the shared state and checks behind the login and account screens: bound fields for the
 * user name, passwords, e-mail, account type and error text, each raising PropertyChanged when
 * set. Derived view models call FieldsValidateCreateAccount or
 * PasswordAndPasswordRepeatedValidate. These write the first failure into ErrorMessage and return
 * a Status whose Success is true only when every check passed. Message boxes and the cancel
 * command reach the window through the static MainViewModel. That property must be assigned before
 * either of them is used.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BazaKontrahentowProject.Entities;
using ExceptionExtensionProject;
using StatusOperacji;
using WPFMessages;
using WPFMessages.Entities;
using WPFMessages.Enums;
using BraneTor.Narzedziowe;
using BraneTor.Tools;
using BraneTor.ApplicationLogin.Texts;
using BazaKontrahentowProject.Enums;
using BraneTor.ApplicationLogin.Interfaces;

namespace BraneTor.ApplicationLogin.ViewModel
{
    public abstract class BaseViewModel : INotifyPropertyChanged, IManageModels
    {


        #region PROPERTIES FOR BINDING

        private string _UserName;

        public string UserName
        {
            get { return _UserName; }
            set
            {
                _UserName = value;
                RaisePropertyChanged("UserName");
            }
        }

        private string _Password;

        public string Password
        {
            get { return _Password; }
            set
            {
                _Password = value;
                RaisePropertyChanged("Password");
            }
        }

        private string _PaswordRepeated;

        public string PasswordRepeated
        {
            get { return _PaswordRepeated; }
            set
            {
                _PaswordRepeated = value;
                RaisePropertyChanged("PasswordRepeated");
            }
        }

        private string _Email;

        public string Email
        {
            get { return _Email; }
            set
            {
                _Email = value;
                RaisePropertyChanged("Email");
            }
        }

        private string _EmailRepeat;

        public string EmailRepeat
        {
            get { return _EmailRepeat; }
            set
            {
                _EmailRepeat = value;
                RaisePropertyChanged("EmailRepeat");
            }
        }

        private AccountType _AccountType;

        public AccountType AccountType
        {
            get { return _AccountType; }
            set
            {
                _AccountType = value;
                RaisePropertyChanged("AccountType");
            }
        }


        private string _ErrorMessage;

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set
            {
                _ErrorMessage = value;
                RaisePropertyChanged("ErrorMessage");
            }
        }


        private bool _EmailIsRequired;

        public bool EmailIsRequired
        {
            get { return _EmailIsRequired; }
            set
            {
                _EmailIsRequired = value;
                RaisePropertyChanged("EmailIsRequired");
            }
        }


        /// <summary>
        /// Static, so one instance is shared by every view model deriving from this class, and
        /// whichever assignment came last applies to all of them.
        /// </summary>
        private static IManageViews _MainViewModel;

        protected static IManageViews MainViewModel
        {
            get { return _MainViewModel; }
            set { _MainViewModel = value; }
        }
        private ObservableCollection<User> _UsersList;

        public ObservableCollection<User> UsersList
        {
            get
            {
                return _UsersList;
            }
            set
            {
                _UsersList = value;
                RaisePropertyChanged("UsersList");
            }
        }


        #endregion




        #region CONSTRUCTOR

        protected BaseViewModel()
            : base()
        {

        }


        #endregion







        #region INTERFACE IMPLEMENTATION



        /// <summary>
        /// Zdarzenie INotifyPropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Powiadamia o zmianie wartości właściwości
        /// </summary>
        protected void RaisePropertyChanged(string property)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(property));
        }


        #endregion





        #region METHODS




        /// <summary>
        /// Restores Password, UserName, AccountType (to USER) and ErrorMessage. PasswordRepeated,
        /// Email, EmailRepeat and EmailIsRequired keep their values, and overrides can reset more.
        /// </summary>
        public virtual void DataReset()
        {
            Password = String.Empty;
            UserName = String.Empty;
            AccountType = AccountType.USER;
            ErrorMessage = String.Empty;
        }



        protected Status FieldsValidateCreateAccount()
        {
            // Starts as failure, so any branch that does not reach the final success line,
            // including an exception, returns Success false.
            Status status = new Status(false);
            try
            {
                // Checks run in order and stop at the first failure, so ErrorMessage always shows
                // one problem. For example, an empty UserName is reported even when the passwords
                // also differ.
                if (string.IsNullOrEmpty(UserName))
                {
                    ErrorMessage = LoginTextsErrors.UserNameEmpty;
                }
                else if (!FormatValidator.PasswordValidate(Password).Success)
                {
                    // PasswordValidate runs a second time here only to read the message of the
                    // result that just failed.
                    ErrorMessage = FormatValidator.PasswordValidate(Password).Message;
                }
                else if (string.IsNullOrEmpty(PasswordRepeated))
                {
                    ErrorMessage = LoginTextsErrors.RepeatedPasswordEmpty;
                }
                else if (string.Compare(Password, PasswordRepeated) != 0)
                {
                    ErrorMessage = LoginTextsErrors.PasswordsNotTheSame;
                }
                else if (EmailOK())
                {
                    ErrorMessage = string.Empty;
                    status.Success = true;
                }
            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show("Mechanism recognize error!", ex.ErrorInfo(), MainViewModel.GetWindow());
            }

            return status;
        }


        /// <summary>
        /// Returns true when the e-mail is empty but optional and the user agrees to continue, or
        /// when it is well formed and matches EmailRepeat. Otherwise it sets ErrorMessage where
        /// applicable and returns false.
        /// </summary>
        private bool EmailOK()
        {
            try
            {
                if (string.IsNullOrEmpty(Email))
                {
                    if (EmailIsRequired)
                    {
                        ErrorMessage = LoginTextsErrors.EmailEmpty;
                        return false;
                    }

                    // Only OK or Yes count as agreement, so closing the dialog any other way
                    // blocks account creation without changing ErrorMessage.
                    Response response = Question.Show(string.Concat("E-mail address was not provided.", Environment.NewLine, "Do you want to continue without it?"), MainViewModel.GetWindow());
                    return response.ResponseEnum == ResponseEnum.OK || response.ResponseEnum == ResponseEnum.Yes;
                }
                else
                {

                    if (!BraneTor.Narzedziowe.FormatValidator.EmailIsValid(Email))
                    {
                        ErrorMessage = LoginTextsErrors.EmailWrongFormat;
                        return false;
                    }

                    // Runs only after the format check, so a malformed e-mail is reported as a
                    // format error even if the two fields also differ.
                    if (string.Compare(Email, EmailRepeat) != 0)
                    {
                        ErrorMessage = LoginTextsErrors.EmailsNotTheSame;
                        return false;
                    }

                }
                return true;

            }
            catch (Exception ex)
            {
                WPFMessages.Error.Show("Error occurs when checking Email.", ex.ErrorInfo(), MainViewModel.GetWindow());
            }

            return false;
        }


       


        /// <summary>
        /// Compares only the two password fields without checking their format, and clears
        /// ErrorMessage on a match.
        /// </summary>
        protected Status PasswordAndPasswordRepeatedValidate()
        {
            Status status = new Status(false);
            if (string.Compare(Password, PasswordRepeated) != 0)
            {
                ErrorMessage = LoginTextsErrors.PasswordsNotTheSame;
            }
            else
            {
                ErrorMessage = string.Empty;
                status.Success = true;
            }
            return status;
        }


        #endregion

        #region ICommand CancelCommand
        public ICommand CancelCommand
        {
            // A new RelayCommand is built on each read. Its can-execute always returns true, so
            // cancel is never disabled.
            get { return new RelayCommand(x => MainViewModel.CloseWindow(false, null, false), x => true); }
        }
        #endregion
    }
}
