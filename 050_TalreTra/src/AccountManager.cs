// TalreTra (the maker's vendor-account client; not in the sources): the vendor-account login that the activation window calls,
// through the login service of the licence service (LogowanieWebService).
using System;
using System.Linq;
using System.Windows;
using StatusOperacji;
using TalreTra.Entities;
using TalreTra.Enums;
using TalreTra.LogowanieWebService;

namespace TalreTra
{
    public class AccountManager
    {
        private readonly ApplicationKind applicationKind;

        public AccountManager(ApplicationKind applicationKind)
        {
            this.applicationKind = applicationKind;
        }

        /// <summary>
        /// Signs in to the vendor account: the service's answer (its status and message, the accounts it names, whether the
        /// account's data must be completed), or a failed status when the service could not be asked.
        /// </summary>
        public LoginStatus Login(string email, string password)
        {
            var status = new LoginStatus();

            try
            {
                var wynik = new LogowanieClient().Login(email, password, applicationKind.ToString());

                status.Status = new Status(wynik.status, wynik.message);
                status.Accounts = wynik.accounts;
                status.AccountNeddsToBeUpdated = wynik.accountNeedsToBeUpdated;
            }
            catch (Exception ex)
            {
                status.Status = new Status(false, "Nie udało się połączyć z usługą logowania do konta.", ex.Message);
            }

            return status;
        }

        /// <summary>
        /// The autologin link to the account's page, empty when the service gives none or could not be asked.
        /// </summary>
        public string AutoLoginLinkGet(int accountId, AutoLoginLinkKind linkKind)
        {
            try
            {
                return new LogowanieClient().AutoLoginLinkGet(accountId, linkKind.ToString(), applicationKind.ToString());
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The account's data are completed on the vendor's account page, not here: the status says so and the login stays
        /// undone.
        /// </summary>
        public Status DataCompletionWindowShow(ref LoginStatus status, AccountManager manager, Window owner)
        {
            return new Status(false, "Konto wymaga uzupełnienia danych. Uzupełnij je na stronie konta i zaloguj się ponownie.");
        }

        /// <summary>
        /// A login refused for an address under which the service still names an account: the user is told which address
        /// the account uses, and it is handed back.
        /// </summary>
        public Status ShowInfoAboutExistingAccount(LoginStatus status, Window owner, out string email)
        {
            email = status.Accounts.First().email;
            WPFMessages.Information.Show("Konto istnieje pod adresem " + email + ". Zaloguj się tym adresem.", owner);
            return new Status(true);
        }
    }
}
