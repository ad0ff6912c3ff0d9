/*
 * Backs the form that creates a user account. When the view loads, it asks UsersHelper whether any
 * users exist. If none exist, or the check fails, the account type is forced to administrator, the
 * type selector is locked and an email is required. CreateNewUser validates the fields and trims
 * the inputs, then rejects a duplicate user name or email. It stores the user and closes the
 * window through MainViewModel, passing whether no administrator existed before the add.
 * SetMainViewModel has to run before a successful create, because MainViewModel is used there
 * without a null check.
 */
using BazaKontrahentowProject.Entities.Helpers;
using System.ComponentModel.DataAnnotations;
using BraneTor.ApplicationLogin.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BazaKontrahentowProject.Enums;
using WPFMessages;
using BraneTor.Tools;
using BraneTor.ApplicationLogin.Texts;
using BazaKontrahentowProject.Entities;
using ExceptionExtensionProject;

namespace BraneTor.ApplicationLogin.ViewModel
{
    public class NewUserViewModel : BaseViewModel, IManageModels, ISetMainViewModel
    {
        /// <summary>
        /// Backing field for UserTypeCanEdit; the setter raises PropertyChanged so the bound view
        /// enables or disables the account type choice.
        /// </summary>
        private bool _userTypeCanEdit;
        public bool UserTypeCanEdit
        {
            get
            {
                return _userTypeCanEdit;
            }
            set
            {
                _userTypeCanEdit = value;
                RaisePropertyChanged("UserTypeCanEdit");
            }
        }

        public ICommand ViewLoadedCommand
        {
            get
            {
                // Each get builds a new RelayCommand whose can-execute predicate always returns
                // true.
                return new RelayCommand(obj => ViewLoaded(), obj => true);
            }
        }

        private void ViewLoaded()
        {
            ResetSelectionType();
        }

        /// <summary>
        /// Cases: the check succeeds with users present, so any type can be chosen and email is
        /// optional. The check succeeds with no users, so the first account must be an
        /// administrator with an email. The check fails, which is handled like the no-users case.
        /// </summary>
        private void ResetSelectionType()
        {
            StatusOperacji.Status status;
            bool users;
            users = false;
            status = UsersHelper.UsersListNotEmpty(out users);
            if (status.Success == true)
            {
                if (users == true)
                {
                    UserTypeCanEdit = true;
                    EmailIsRequired = false;
                } else
                {
                    AccountType = AccountType.ADMINISTRATOR;
                    UserTypeCanEdit = false;
                    EmailIsRequired = true;
                }
            } else
            {
                AccountType = AccountType.ADMINISTRATOR;
                UserTypeCanEdit = false;
                EmailIsRequired = true;
            }
        }

        /// <summary>
        /// Rebuilt on every get from all values of the AccountType enum, in declaration order.
        /// </summary>
        public static List<AccountType> AccountTypeCollection
        {
            get
            {
                return Enum.GetValues(typeof(AccountType)).Cast<AccountType>().ToList();
            }
        }

        public ICommand CreateNewUserCommand
        {
            get
            {
                return new RelayCommand(obj => CreateNewUser(), obj => true);
            }
        }
        
        public void SetMainViewModel(IManageViews viewModel)
        {
            MainViewModel = viewModel;
        }

        /// <summary>
        /// creates new user if it does not exist yet
        /// </summary>
        public void CreateNewUser()
        {
            try
            {
                List<User> users_with_email;
                StatusOperacji.Status status = FieldsValidateCreateAccount();
                if (status.Success == true)
                {
                    // Only non-empty values are trimmed; null stays null and an empty string stays
                    // empty.
                    string user_name = !string.IsNullOrEmpty(UserName) ? UserName.Trim() : UserName;
                    string password = !string.IsNullOrEmpty(Password) ? Password.Trim() : Password;
                    string email = !string.IsNullOrEmpty(Email) ? Email.Trim() : Email;
                    // The account type is stored as its integer value written as a string, for
                    // example an enum value of 2 becomes "2".
                    string account_type_encrypted = ((int)AccountType).ToString();
                    // The name check runs before the email check, so a taken name is reported even
                    // when the email is also taken.
                    status = UsersHelper.UserExist(user_name, out bool users_exist);
                    if (status.Success == false)
                    {
                        WPFMessages.Error.Show(status.Message, status.Details, System.Windows.Application.Current.MainWindow);
                    } else
                    {
                        if (users_exist == true)
                        {
                            ErrorMessage = LoginTextsErrors.UserAlreadyExist(user_name);
                        } else
                        {
                            status = UsersHelper.UsersGetByEmail(email, out users_with_email);
                            if (status.Success == true)
                            {
                                // A null or empty result means the email is free; otherwise the
                                // method returns with ErrorMessage set and nothing saved.
                                if (users_with_email != null && users_with_email.Any())
                                {
                                    ErrorMessage = LoginTextsErrors.UserWithEmailAlreadyExist;
                                    return;
                                }
                                // This is computed before UserAdd, so it describes the state
                                // before this user exists; creating the first administrator yields
                                // true.
                                bool is_account_type_administrator = IsAccountTypeAdministratorExists();
                                var user = new User() { UserName = user_name };
                                // These properties receive the trimmed values exactly as they are.
                                user.PasswordEncoded = password;
                                user.EmailEncrypted = email;
                                user.AccountTypeEncrypted = account_type_encrypted;
                                status = UsersHelper.UserAdd(user);
                                if (status.Success == true)
                                {
                                    MainViewModel.CloseWindow(true, null, is_account_type_administrator);
                                } else
                                {
                                    WPFMessages.Error.Show(status.Message, status.Details, System.Windows.Application.Current.MainWindow);
                                }
                            } else
                            {
                                WPFMessages.Error.Show(status.Message, status.Details, System.Windows.Application.Current.MainWindow);
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // GetBaseException returns the innermost exception, so a socket failure wrapped by
                // data-access layers is still recognised.
                Exception base_e = e.GetBaseException();
                
                if (base_e != null && base_e is System.Net.Sockets.SocketException)
                {
                    WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.ConnectionError, base_e.Message, System.Windows.Application.Current.MainWindow);
                }else
                {
                    WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.AddingUserFailed, e.ErrorInfo(), System.Windows.Application.Current.MainWindow);
                }
                
            }
            
        }

        /// <summary>
        /// Determine acount type
        /// </summary>
        /// <returns>true if no administrator account exists yet</returns>
        private bool IsAccountTypeAdministratorExists()
        {
            // The result stays false when the lookup reports failure or throws, so errors count as
            // "an administrator exists".
            bool result = false;
            try
            {
                List<User> administrator_users;
                if (UsersHelper.UsersGetByAccountType(AccountType.ADMINISTRATOR, out administrator_users).Success == true)
                {
                    // A null list is treated the same as an empty one: no administrator yet.
                    result = administrator_users != null ? !administrator_users.Any() : true;
                }
            } catch
            {
            }
            return result;
        }

        /// <summary>
        /// Besides the base reset, this clears the repeated password, which the base reset does not
        /// handle here.
        /// </summary>
        public override void DataReset()
        {
            base.DataReset();
            PasswordRepeated = string.Empty;
        }
    }
}
