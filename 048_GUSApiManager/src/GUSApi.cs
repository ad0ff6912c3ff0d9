using System;
using System.Net.Http;
using System.Text;
using GUSApiManager.Entities;
using GUSApiManager.Enums;
using Newtonsoft.Json;
using StatusOperacji;

namespace GUSApiManager
{
    /// <summary>
    /// Asks the maker's GUS gateway for the subjects with a given NIP, REGON or KRS. The gateway checks the
    /// program's licence key and answers with a Response (JSON) carrying its own status, code and message.
    /// </summary>
    public class GUSApi
    {
        private readonly SearchByEnum _searchBy;
        private readonly string _searchValue;
        private readonly ApplicationUsingGUSApi _application;
        private readonly string _licenseKey;

        /// <summary>
        /// The gateway's search address: the address given, with "search" after it.
        /// </summary>
        public string FullAddress { get; }

        private GUSApi(string address, string searchValue, SearchByEnum searchBy, ApplicationUsingGUSApi application, string licenseKey)
        {
            FullAddress = new Uri(new Uri(address.EndsWith("/") ? address : address + "/"), "search").AbsoluteUri;
            _searchValue = searchValue;
            _searchBy = searchBy;
            _application = application;
            _licenseKey = licenseKey;
        }

        public static GUSApi GUSApiUsingLicenseKey(string address, string searchValue, SearchByEnum searchBy, ApplicationUsingGUSApi application, string licenseKey)
        {
            return new GUSApi(address, searchValue, searchBy, application, licenseKey);
        }

        /// <summary>
        /// Sends the query with the licence key. Success means the gateway answered; whether it found
        /// anything, or refused, is in the response's Status, Code and Message.
        /// </summary>
        public Status GetDataFromGUS(out Response response)
        {
            response = null;
            try
            {
                var query = JsonConvert.SerializeObject(new
                {
                    SearchBy = _searchBy.ToString(),
                    SearchValue = _searchValue,
                    Application = _application.ToString(),
                    LicenseKey = _licenseKey
                });
                using (var client = new HttpClient())
                using (var content = new StringContent(query, Encoding.UTF8, "application/json"))
                {
                    var reply = client.PostAsync(FullAddress, content).Result;
                    var body = reply.Content.ReadAsStringAsync().Result;
                    response = JsonConvert.DeserializeObject<Response>(body);
                    if (response == null)
                        return new Status(false, "Brak odpowiedzi z serwera GUS.", ((int)reply.StatusCode).ToString());
                }
                return new Status(true);
            }
            catch (Exception ex)
            {
                return new Status(false, "Nie można połączyć się z serwerem GUS.", (ex.InnerException ?? ex).Message);
            }
        }
    }
}
