// TalreTra (the maker's vendor-account client; not in the sources): the SOAP client of the vendor-account login service and its
// message types (named as the program reads them).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace TalreTra.LogowanieWebService
{
    public class account
    {
        public int id { get; set; }

        public string email { get; set; }

        public autologinUrls autologinUrls { get; set; }
    }

    public class autologinUrls
    {
        public string autologinKonto { get; set; }

        public string autologinLicencje { get; set; }
    }

    public class accountCompletion
    {
        public string email { get; set; }

        public string password { get; set; }
    }

    public class loginResult
    {
        public bool status { get; set; }

        public string message { get; set; }

        public bool accountNeedsToBeUpdated { get; set; }

        /// <summary>
        /// Starts empty, so accounts is never null.
        /// </summary>
        public List<account> accounts { get; set; } = new List<account>();
    }

    /// <summary>
    /// Posts each operation as a SOAP 1.1 request (namespace urn:Logowanie) to the address of the setting LogowanieAddress and
    /// reads the reply's fields by name.
    /// </summary>
    public class LogowanieClient
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "urn:Logowanie";

        public loginResult Login(string email, string password, string applicationKind)
        {
            var odpowiedz = Wywolaj("Login", new XElement(Ns + "email", email), new XElement(Ns + "password", password), new XElement(Ns + "applicationKind", applicationKind));

            // Fields are found by local name at any depth, and the first match wins. A flag is
            // true only for the exact text "true", so "True" or "1" gives false. An account with
            // no id makes int.Parse throw FormatException.
            return new loginResult
            {
                status = Pole(odpowiedz, "status") == "true",
                message = Pole(odpowiedz, "message"),
                accountNeedsToBeUpdated = Pole(odpowiedz, "accountNeedsToBeUpdated") == "true",
                accounts = odpowiedz.Descendants().Where(e => e.Name.LocalName == "account").Select(e => new account
                {
                    id = int.Parse(Pole(e, "id")),
                    email = Pole(e, "email"),
                    autologinUrls = new autologinUrls { autologinKonto = Pole(e, "autologinKonto"), autologinLicencje = Pole(e, "autologinLicencje") }
                }).ToList()
            };
        }

        public string AutoLoginLinkGet(int accountId, string linkKind, string applicationKind)
        {
            // A reply without a link gives an empty string.
            return Pole(Wywolaj("AutoLoginLinkGet", new XElement(Ns + "accountId", accountId), new XElement(Ns + "linkKind", linkKind), new XElement(Ns + "applicationKind", applicationKind)), "link");
        }

        private static XElement Wywolaj(string operacja, params XElement[] czesci)
        {
            var zadanie = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap.NamespaceName),
                new XElement(Soap + "Body", new XElement(Ns + operacja, czesci))));

            using (var webClient = new WebClient { Encoding = Encoding.UTF8 })
            {
                webClient.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                // Each operation is named in the SOAPAction header as "urn:Logowanie#" followed by
                // the operation name.
                webClient.Headers["SOAPAction"] = "urn:Logowanie#" + operacja;
                // An HTTP error reply, a SOAP fault sent with status 500 among them, makes
                // UploadString throw WebException.
                var odpowiedz = XDocument.Parse(webClient.UploadString(Properties.Settings.Default.LogowanieAddress, zadanie.ToString(SaveOptions.DisableFormatting)));
                // An empty Body makes First throw InvalidOperationException.
                return odpowiedz.Root.Element(Soap + "Body").Elements().First();
            }
        }

        private static string Pole(XElement rodzic, string nazwa)
        {
            var pole = rodzic.Descendants().FirstOrDefault(e => e.Name.LocalName == nazwa);
            // A missing field gives an empty string, never null.
            return pole != null ? pole.Value : string.Empty;
        }
    }
}
