using BazaKontrahentowProject.Entities;
using BazaKontrahentowProject.Entities.Helpers;
using BazaKontrahentowProject.Enums;
using BraneTor.ApplicationLogin;
using BraneTor.Tests.Database;
using Xunit;

namespace BraneTor.Tests.Program
{
    /// <summary>
    /// The sign-in window's account rule (AccountManager, which the edit and delete views ask): an
    /// administrator may lose the role or be deleted only while another administrator remains, and
    /// only one with an e-mail counts for the password reset.
    /// </summary>
    public class AccountManagerTests : DatabaseTestBase
    {
        private static User Dodaj(string nazwa, AccountType rodzaj, string email)
        {
            var user = new User { UserName = nazwa, PasswordEncoded = "Tajne!123", EmailEncrypted = email, AccountTypeEncrypted = rodzaj.ToString() };
            Assert.True(UsersHelper.UserAdd(user).Success);
            User zapisany;
            Assert.True(UsersHelper.UserGetByName(nazwa, out zapisany).Success);
            return zapisany;
        }

        [Fact]
        public void OtherAdministratorsAreFoundBesideTheOneEdited()
        {
            User anna = Dodaj("anna", AccountType.ADMINISTRATOR, "anna@example.com");
            Dodaj("jan", AccountType.USER, "jan@example.com");
            bool saInni;

            Assert.True(AccountManager.Instance.ThereAreOtherAdmins(anna, out saInni).Success);
            Assert.False(saInni);

            Dodaj("ewa", AccountType.ADMINISTRATOR, null);
            Assert.True(AccountManager.Instance.ThereAreOtherAdmins(anna, out saInni).Success);
            Assert.True(saInni);
            Assert.True(AccountManager.Instance.ThereAreOtherAdminsWithEmail(anna, out saInni).Success);
            Assert.False(saInni);
        }
    }
}
