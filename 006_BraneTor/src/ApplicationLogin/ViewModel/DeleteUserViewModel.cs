/*
 * View model behind a window that confirms deleting one user. UserSetForDelete must be called
 * first to load the target user and to flag whether it is the logged-in account. The delete
 * command then runs a validation check; if the check fails, a message is shown and the window
 * stays open. If it passes, the user is removed through an NHibernate session and transaction.
 * Once the delete attempt has run, whether it succeeded or failed, the window is closed through
 * the shared MainViewModel.
 */
using System;
using System.Net.Sockets;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using BraneTor.Tools;
using BraneTor.ApplicationLogin.Interfaces;
using StatusOperacji;
using ExceptionExtensionProject;
using WPFMessages;
using NHibernate;
using BazaKontrahentowProject;

using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;

using BazaKontrahentowProject.Enums;

namespace BraneTor.ApplicationLogin.ViewModel
{
    public class DeleteUserViewModel : BaseViewModel, ISetMainViewModel
    {
        public void SetMainViewModel(IManageViews viewModel)
        {
            // MainViewModel is static on BaseViewModel, so every view model shares it, and Cancel
            // and Delete need it set before they run.
            BaseViewModel.MainViewModel = viewModel;
        }

        #region Fields

        /// <summary>
        /// Null until UserSetForDelete runs; a null here makes the validation throw, and its catch
        /// reports a UserDelete failure.
        /// </summary>
        User edit;

        #endregion

        #region Properties

        bool currentAccount;
        /// <summary>
        /// Passed as the third argument of CloseWindow so the caller learns the logged-in account
        /// itself was removed.
        /// </summary>
        public bool CurrentAccountWillBeDeleted
        {
            get { return currentAccount; }
            set
            {
                currentAccount = value;
                RaisePropertyChanged(nameof(CurrentAccountWillBeDeleted));
            }
        }

        #endregion

        #region Command

        public ICommand DeleteUserCancel
        {
            get
            {
                // A new command is built on each read, and it can always execute.
                return new RelayCommand(param => this.Cancel(param), param => true);
            }
        }

        public ICommand DeleteUserCommand
        {
            get
            {
                return new RelayCommand(param => this.Delete(param), param => true);
            }
        }

        #endregion

        #region Methods

        public void UserSetForDelete(User user)
        {
            this.edit = user;
            this.UserName = user.UserName;

            // With no logged-in user, the flag keeps its previous value, false for a fresh
            // instance.
            if (AccountManager.Instance != null && AccountManager.Instance.CurrentUser != null)
            {
                this.CurrentAccountWillBeDeleted = AccountManager.Instance.CurrentUser.Id == this.edit.Id;
            }
        }

        private void Cancel(object e)
        {
            // The false result reports that nothing was deleted.
            BaseViewModel.MainViewModel.CloseWindow(false, null, false);
        }

        private void Delete(object e)
        {
            StatusOperacji.Status go = this.CheckCorrectnessOfDelete();
            if (go.Success == false)
            {
                WPFMessages.Information.Show(go.Message, go.Details, BaseViewModel.MainViewModel.GetWindow());
                return;
            }

            this.DeleteUser();
        }

        private StatusOperacji.Status CheckCorrectnessOfDelete()
        {
            StatusOperacji.Status status = new StatusOperacji.Status(true);

            try
            {
                if (this.edit.AccountTypeEnum == AccountType.ADMINISTRATOR)
                {
                    bool otherAdmins;
                    // Only administrators are checked; a failed lookup is returned as is and shown
                    // by Delete.
                    status = AccountManager.Instance.ThereAreOtherAdminsWithEmail(this.edit, out otherAdmins);
                    if (status.Success == false)
                    {
                        return status;
                    }
                    // Another administrator exists, so the still-successful status lets the delete
                    // go ahead.
                    if (otherAdmins == true)
                    {
                        return status;
                    }

                    List<User> workers;
                    status = UsersHelper.UsersGetByAccountType(AccountType.USER, out workers);
                    if (status.Success == false)
                    {
                        return status;
                    }
                    // Example: one USER account exists, so removing the administrator is refused;
                    // zero accounts or a null list allow it.
                    if (workers != null)
                    {
                        if (workers.Any())
                        {
                            status.Success = false;
                            status.Message = BazaKontrahentowProject.Teksty.Bledy.Users.UserCantDeleteAdmin;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during validation is turned into a failed status carrying its
                // details, so Delete shows it instead of crashing.
                status.Success = false;
                status.Message = BazaKontrahentowProject.Teksty.Bledy.Users.UserDelete;
                status.Details = ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex);
            }

            return status;
        }

        private void DeleteUser()
        {
            // Starts false so only a committed transaction reports success; any exception leaves
            // it false.
            StatusOperacji.Status status = new StatusOperacji.Status(false);

            try
            {
                using (ISession session = NHibernateSessionManager.Instance.GetSession())
                using (ITransaction transaction = session.BeginTransaction())
                {
                    session.Delete(this.edit);
                    transaction.Commit();
                    status.Success = true;
                }
            }
            catch (StaleObjectStateException ex)
            {
                // On a concurrency conflict, the row is looked up by the exception's identifier;
                // if it still exists, an information message is shown, otherwise an error.
                StatusOperacji.Status exists = User.CheckIfEntityExist((int)ex.Identifier);
                if (exists.Success == true)
                {
                    WPFMessages.Information.Show(BazaKontrahentowProject.Teksty.Informacje.Users.UserDeleteOldData ?? "", Application.Current.MainWindow);
                }
                else
                {
                    WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.UserDelete + Environment.NewLine,
                        Application.Current.MainWindow);
                }
            }
            catch (Exception ex)
            {
                // The innermost exception is inspected so a socket failure wrapped by other layers
                // is still reported as a connection error.
                Exception e = ex.GetBaseException();

                if (e is SocketException)
                {
                    WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.ConnectionError, e.Message, Application.Current.MainWindow);
                }
                else
                {
                    WPFMessages.Error.Show(BazaKontrahentowProject.Teksty.Bledy.Users.UserDelete,
                        ExceptionExtensionProject.ExceptionExtension.ErrorInfo(ex),
                        System.Windows.Application.Current.MainWindow);
                }
            }

            // Reached after every handled failure as well, so the window closes whatever the
            // outcome, passing the success flag and the current-account flag.
            BaseViewModel.MainViewModel.CloseWindow(status.Success, null, this.CurrentAccountWillBeDeleted);
        }

        #endregion
    }
}
