using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using BazaKontrahentowProject;
using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BraneTor.ApplicationLogin;
using BraneTor.ApplicationLogin.Enums;
using BraneTor.ApplicationLogin.Helpers;
using BraneTor.ApplicationLogin.Texts;
using BraneTor.ApplicationLogin.ViewModel;
using BraneTor.Tests.Activation;
using BraneTor.Tests.Database;
using StatusOperacji;
using Xunit;

namespace BraneTor.Tests.Login
{
    /// <summary>
    /// The user jobs of the sign-in window (006 ApplicationLogin) beneath its views. The view models'
    /// parts that name no WPF type run here as WindowLoginViewModel and the views drive them (the
    /// model reset when a view is shown, the Loaded commands, the data handed to the edit and delete
    /// views); the steps of their commands that also show messages or close the window are taken
    /// through the same 001 helpers and session calls the commands make.
    /// </summary>
    public class SignInJobsTests : DatabaseTestBase
    {
        /// <summary>LoginViewModel with its field check reachable (UserLogin runs it before the credentials).</summary>
        private class LoginScreen : LoginViewModel
        {
            public Status Check() { return FieldsValidateLogin(); }
        }

        public override void Dispose()
        {
            AccountManager.Instance.CurrentUserSet(null);
            base.Dispose();
        }

        /// <summary>Stores an account as NewUserViewModel.CreateNewUser does (the type as its number).</summary>
        private static User Add(string name, AccountType type, string email)
        {
            var user = new User { UserName = name };
            user.PasswordEncoded = "Tajne!123";
            user.EmailEncrypted = email;
            user.AccountTypeEncrypted = ((int)type).ToString();
            Assert.True(UsersHelper.UserAdd(user).Success);
            User stored;
            Assert.True(UsersHelper.UserGetByName(name, out stored).Success);
            return stored;
        }

        private static User UserByName(string name)
        {
            User user;
            Assert.True(UsersHelper.UserGetByName(name, out user).Success);
            return user;
        }

        private static void Save(User user, bool update)
        {
            using (var session = NHibernateSessionManager.Instance.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                if (update)
                    session.Update(user);
                else
                    session.SaveOrUpdate(user);
                transaction.Commit();
            }
        }

        private static void UseActivationServiceStandIn()
        {
            // The activation service's proxy keeps the first address it reads for the process: the
            // stand-in is the one the activation tests start and point the setting at.
            RuntimeHelpers.RunClassConstructor(typeof(AktywacjaAplikacjiTests).TypeHandle);
        }

        [Fact]
        public void CreateUserFirstAccountIsAdministratorWithEmailAndTheNextMayBeAny()
        {
            var screen = new NewUserViewModel();
            screen.DataReset();
            screen.ViewLoadedCommand.Execute(null);

            Assert.Equal(AccountType.ADMINISTRATOR, screen.AccountType);
            Assert.False(screen.UserTypeCanEdit);
            Assert.True(screen.EmailIsRequired);

            bool exists;
            Assert.True(UsersHelper.UserExist("anna", out exists).Success);
            Assert.False(exists);
            User anna = Add("anna", screen.AccountType, "anna@example.com");

            // The number the new-user screen stores is the administrator for the account manager,
            // the type filter and the edit screen, which parses it back.
            Assert.Equal(AccountType.ADMINISTRATOR, anna.AccountTypeEnum);
            List<User> admins;
            Assert.True(UsersHelper.UsersGetByAccountType(AccountType.ADMINISTRATOR, out admins).Success);
            Assert.Equal(new[] { "anna" }, admins.Select(x => x.UserName).ToArray());
            var edit = new EditUserViewModel();
            edit.UserSetData(anna, WindowMode.EDIT_USER_AS_ADMIN, false);
            Assert.Equal(AccountType.ADMINISTRATOR, edit.AccountType);

            var next = new NewUserViewModel();
            next.DataReset();
            next.ViewLoadedCommand.Execute(null);
            Assert.Equal(AccountType.USER, next.AccountType);
            Assert.True(next.UserTypeCanEdit);
            Assert.False(next.EmailIsRequired);
        }

        [Fact]
        public void LoginAtStartAcceptsTheRightPasswordOnly()
        {
            bool usersExist;
            Assert.True(UsersHelper.UsersListNotEmpty(out usersExist).Success);
            Assert.False(usersExist);
            Add("jan", AccountType.USER, null);
            Assert.True(UsersHelper.UsersListNotEmpty(out usersExist).Success);
            Assert.True(usersExist);

            var login = new LoginScreen();
            login.DataReset();
            login.UserNameEntered = "  jan ";
            Assert.False(login.Check().Success);
            Assert.Equal(LoginTextsErrors.PasswordEmpty, login.ErrorMessage);
            login.Password = "Tajne!123";
            Assert.True(login.Check().Success);

            User user;
            Assert.True(UsersHelper.UserGetByName(login.UserNameEntered, out user).Success);
            bool right;
            Assert.True(UsersHelper.UserCheckCredentials(user, login.Password, out right).Success);
            Assert.True(right);
            AccountManager.Instance.CurrentUserSet(user);
            Assert.Equal("jan", AccountManager.Instance.CurrentUser.UserName);
            Assert.False(AccountManager.Instance.UserIsAdmin());

            login.Password = "Tajne!124";
            Assert.True(UsersHelper.UserCheckCredentials(user, login.Password, out right).Success);
            Assert.False(right);
        }

        [Fact]
        public void RemindLoginFindsTheAccountsOfTheAddressAndTheServiceRefusesToSend()
        {
            UseActivationServiceStandIn();
            Add("anna", AccountType.ADMINISTRATOR, "biuro@example.com");
            Add("jan", AccountType.USER, "biuro@example.com");
            Add("ewa", AccountType.USER, "ewa@example.com");

            List<User> users;
            Assert.True(UsersHelper.UsersGetByEmail("biuro@example.com", out users).Success);
            List<string> names = users.Select(x => x.UserName).OrderBy(x => x).ToList();
            Assert.Equal(new[] { "anna", "jan" }, names.ToArray());

            // The reply reached the program: a connection failure would give the connection text.
            Status sent = DataHelper.SendUsersNames(names, "biuro@example.com");
            Assert.False(sent.Success);
            Assert.StartsWith("Zgrałem jakiś błąd", sent.Message);
        }

        [Fact]
        public void ResetPasswordGetsNoKeyAndTheNewPasswordReplacesTheOld()
        {
            UseActivationServiceStandIn();
            User anna = Add("anna", AccountType.ADMINISTRATOR, "anna@example.com");

            string key;
            Status generated = DataHelper.GenerateKeyFromWebService(anna.EmailEncrypted, out key);
            Assert.False(generated.Success);
            Assert.Equal("Zgrałem błąd w danych, spróbuj ponownie.", generated.Message);
            Assert.Equal(string.Empty, key);

            // NewPasswordViewModel.DataSave: the new password hashed with the account's salt, the record updated.
            anna.PasswordEncoded = "Nowe!Haslo1";
            Save(anna, true);

            User stored;
            Assert.True(UsersHelper.UserGetByName("anna", out stored).Success);
            bool right;
            Assert.True(UsersHelper.UserCheckCredentials(stored, "Nowe!Haslo1", out right).Success);
            Assert.True(right);
            Assert.True(UsersHelper.UserCheckCredentials(stored, "Tajne!123", out right).Success);
            Assert.False(right);
        }

        [Fact]
        public void ChangeEmailOfOwnAccountIsSavedWithTheEdit()
        {
            User anna = Add("anna", AccountType.ADMINISTRATOR, "anna@example.com");
            AccountManager.Instance.CurrentUserSet(anna);

            var edit = new EditUserViewModel();
            edit.DataReset();
            edit.UserSetData(anna, WindowMode.EDIT_USER, anna.Id == AccountManager.Instance.CurrentUser.Id);
            Assert.False(edit.CanEditAccountType);
            Assert.Equal(0, edit.RowAccountTypeHeight);

            // EmailReset hands the new window's address to the edited account; UpdateUser checks that
            // no account uses it, writes the type by name and saves the account.
            edit.UserForEditing.EmailEncrypted = "anna.nowak@example.com";
            List<User> users;
            Assert.True(UsersHelper.UsersGetByEmail(edit.UserForEditing.EmailEncrypted, out users).Success);
            Assert.Empty(users);
            edit.UserForEditing.AccountTypeEncrypted = edit.AccountType.ToString();
            Save(edit.UserForEditing, false);

            Assert.True(UsersHelper.UsersGetByEmail("anna.nowak@example.com", out users).Success);
            Assert.Equal(new[] { "anna" }, users.Select(x => x.UserName).ToArray());
            Assert.True(UsersHelper.UsersGetByEmail("anna@example.com", out users).Success);
            Assert.Empty(users);
            Assert.Equal(AccountType.ADMINISTRATOR, UserByName("anna").AccountTypeEnum);
        }

        private static Status DeleteCheck(DeleteUserViewModel screen)
        {
            return (Status)typeof(DeleteUserViewModel).GetMethod("CheckCorrectnessOfDelete", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null);
        }

        [Fact]
        public void EditAndDeleteUserKeepAnAdministratorWhileWorkersRemain()
        {
            User anna = Add("anna", AccountType.ADMINISTRATOR, "anna@example.com");
            User jan = Add("jan", AccountType.USER, null);
            AccountManager.Instance.CurrentUserSet(anna);

            // The last administrator cannot go while a worker's account remains.
            var delete = new DeleteUserViewModel();
            delete.DataReset();
            delete.UserSetForDelete(anna);
            Assert.True(delete.CurrentAccountWillBeDeleted);
            Status check = DeleteCheck(delete);
            Assert.False(check.Success);
            Assert.Equal(BazaKontrahentowProject.Teksty.Bledy.Users.UserCantDeleteAdmin, check.Message);

            // The administrator renames the worker and makes him an administrator.
            var edit = new EditUserViewModel();
            edit.DataReset();
            edit.UserSetData(jan, WindowMode.EDIT_USER_AS_ADMIN, jan.Id == AccountManager.Instance.CurrentUser.Id);
            Assert.True(edit.CanEditAccountType);
            Assert.Equal(40, edit.RowAccountTypeHeight);
            Assert.Equal(AccountType.USER, edit.AccountType);
            edit.UserForEditing.UserName = "janek";
            edit.AccountType = AccountType.ADMINISTRATOR;
            bool exists, otherAdminsWithEmail;
            Assert.True(UsersHelper.UserExist("janek", out exists).Success);
            Assert.False(exists);
            Assert.True(AccountManager.Instance.ThereAreOtherAdminsWithEmail(edit.UserForEditing, out otherAdminsWithEmail).Success);
            Assert.True(otherAdminsWithEmail);
            edit.UserForEditing.AccountTypeEncrypted = edit.AccountType.ToString();
            Save(edit.UserForEditing, false);
            Assert.Equal(AccountType.ADMINISTRATOR, UserByName("janek").AccountTypeEnum);

            // With no worker left the own account may go, and the window reports it deleted.
            delete.UserSetForDelete(anna);
            Assert.True(DeleteCheck(delete).Success);
            using (var session = NHibernateSessionManager.Instance.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                session.Delete(anna);
                transaction.Commit();
            }
            Assert.True(UsersHelper.UserExist(anna.Id, out exists).Success);
            Assert.False(exists);
        }
    }
}
