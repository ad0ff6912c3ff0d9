/*
 * Implements IServerAddressManager by building request URLs for the register API. Each method
 * appends a fixed path and the caller's values to the base address configured in settings. A
 * lazily created shared instance serves all callers. The methods keep no state, so they can be
 * called in any order and from any thread.
 */
namespace CheckingVatStatus
{
    using CheckingVatStatus.Interfaces;


    public class ProductServerAddressManager : IServerAddressManager
    {
        private static readonly object SyncRoot = new object();
        private static volatile ProductServerAddressManager instance;


        /// <summary>
        /// Uses double-checked locking. The unlocked null test skips the lock once the instance
        /// exists. The second test inside the lock stops two threads that both saw null from each
        /// creating an instance. Because the field is volatile, other threads see the published
        /// reference.
        /// </summary>
        public static ProductServerAddressManager Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new ProductServerAddressManager();
                        }
                    }
                }

                return instance;
            }
        }


        /// <summary>
        /// Values are joined exactly as given, with no encoding or checks, so callers must pass
        /// them in the form the path needs. For nip "1234567890" and date "2020-01-15", the result
        /// is the base address, then "/api/check/nip/1234567890/bank-account/", then the account,
        /// then "?date=2020-01-15".
        /// </summary>
        public string CheckAccountByNipGetAddress(
            string nip,
            string account,
            string date)
        {
            return
                Properties.Settings.Default.WykazPodatnikowVatSerwerApi + "/api/check/nip/" +
                nip + "/bank-account/" + account + "?date=" + date;
        }


        public string CheckAccountByRegonGetAddress(
            string regon,
            string account,
            string date)
        {
            return
                Properties.Settings.Default.WykazPodatnikowVatSerwerApi + "/api/check/regon/" +
                regon + "/bank-account/" + account + "?date=" + date;
        }


        /// <summary>
        /// Search addresses have no account segment. The date is still sent as the query parameter,
        /// and an empty date produces a trailing "?date=".
        /// </summary>
        public string SearchByNipGetAddress(string nip, string date)
        {
            return
                Properties.Settings.Default.WykazPodatnikowVatSerwerApi +
                "/api/search/nip/" +
                nip + "?date=" + date;
        }


        public string SearchByRegonGetAddress(string regon, string date)
        {
            return Properties.Settings.Default.WykazPodatnikowVatSerwerApi +
                "/api/search/regon/" +
                regon + "?date=" + date;
        }


        /// <summary>
        /// Metoda szuka podmiotów zarejestrowanych w rejestrze przy pomocy przekazanego parametru numeru konta.
        /// </summary>
        /// <param name="accountNumber"></param>
        /// <param name="date">Przyjmuje postać: "yyyy-MM-dd"</param>
        /// <returns></returns>
        public string SearchByAccountGetAddress(string accountNumber, string date)
        {
            return
                Properties.Settings.Default.WykazPodatnikowVatSerwerApi +
                "/api/search/bank-account/" +
                accountNumber + "?date=" + date;
        }
    }
}
