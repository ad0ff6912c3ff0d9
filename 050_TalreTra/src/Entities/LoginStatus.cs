// TalreTra (the maker's vendor-account client; not in the sources): the result of a vendor-account login.
using System.Collections.Generic;
using TalreTra.LogowanieWebService;

namespace TalreTra.Entities
{
    public class LoginStatus
    {
        public StatusOperacji.Status Status { get; set; } = new StatusOperacji.Status(false);

        /// <summary>
        /// The accounts the service names for the address given (on success, the signed-in account first).
        /// </summary>
        public List<account> Accounts { get; set; } = new List<account>();

        public bool AccountNeddsToBeUpdated { get; set; }

        /// <summary>
        /// The sign-in data after the account's data were completed.
        /// </summary>
        public accountCompletion AccountCompletion { get; set; }
    }
}
