// Stand-in for the AppReg activation/licence SOAP service (part 018): a local HttpListener on 127.0.0.1 that refuses every activation, registration, verification, release, licence-list and auto-extension request in the service's own reply format, and every vendor-account login (TalreTra's login service).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace ActivationServiceStub
{
    /// <summary>
    /// Reads the SOAP request (operation = first element of the body, its parts by name), records it,
    /// and answers in kind: the reply wrapper is "{operation}Response" in the request's namespace, the
    /// part elements are qualified like the request's parts. It holds no activations, so every
    /// licence request is refused with the reason and the data it was sent; an account lookup finds
    /// no account (type 0). A GET on the address answers 200, as the connection checks expect.
    /// </summary>
    public sealed class ActivationServiceStub : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> requests = new List<string>();

        public ActivationServiceStub()
        {
            var port = FreePort();
            Address = "http://127.0.0.1:" + port + "/AppReg/";
            listener.Prefixes.Add(Address);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Address { get; }

        /// <summary>Operation names received, in order.</summary>
        public IList<string> Requests
        {
            get { lock (requests) return requests.ToList(); }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception) { context.Response.StatusCode = 500; context.Response.Close(); }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string reply;
            if (context.Request.HttpMethod == "GET")
            {
                reply = "<?xml version=\"1.0\"?><service name=\"AppReg\" />";
            }
            else
            {
                XElement operation;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    operation = XDocument.Parse(reader.ReadToEnd()).Root.Element(Soap + "Body").Elements().First();
                lock (requests) requests.Add(operation.Name.LocalName);
                reply = Envelope(operation);
            }
            var bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Envelope(XElement operation)
        {
            var firstPart = operation.Elements().FirstOrDefault();
            XNamespace ns = firstPart != null ? firstPart.Name.Namespace : operation.Name.Namespace;
            var name = operation.Name.LocalName;
            var info = operation.Elements().FirstOrDefault(e => e.Name.LocalName == "aktywacjaAplikacjiInfo");
            var body = new XElement(operation.Name.Namespace + (name + "Response"), Reply(name, info, operation, ns));
            return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap.NamespaceName), new XElement(Soap + "Body", body))).ToString(SaveOptions.DisableFormatting);
        }

        private static XElement Reply(string operation, XElement info, XElement request, XNamespace ns)
        {
            switch (operation)
            {
                case "AplikacjaAktywacja":
                case "AplikacjaAktywacjaEWydanie":
                    return Refusal(ns, "Odmowa aktywacji: klucz " + Field(info, "Klucz") + " aplikacji " + Field(info, "IdAplikacja") + " nie zostaje aktywowany (lokalne zastępstwo usługi aktywacji).");
                case "AplikacjaRejestracja":
                    return Refusal(ns, "Odmowa rejestracji aplikacji " + Field(info, "IdAplikacja") + " (lokalne zastępstwo usługi aktywacji).");
                case "AplikacjaWeryfikacja":
                case "AplikacjaDeaktywacja":
                    return Refusal(ns, "Licencja o kluczu '" + Field(info, "Klucz") + "' nie jest aktywna (lokalne zastępstwo usługi aktywacji).");
                case "EmailZadanieWeryfikacji":
                case "EmailZadanieWeryfikacjiRodzaj":
                case "EmailSprawdzWeryfikacje":
                    return Refusal(ns, "Adres '" + Field(info, "Email") + "' nie należy do aktywnej licencji (lokalne zastępstwo usługi aktywacji).");
                case "AplikacjaAktywacjaAccess":
                    return Refusal(ns, "Odmowa aktywacji dostępu " + Field(request, "accessId") + " (lokalne zastępstwo usługi aktywacji).");
                case "RodzajKontaPobierz":
                    return new XElement(ns + "RodzajKonta", new XElement(ns + "RodzajKonta", 0));
                case "GetLicensesList":
                    return new XElement(ns + "LicensesList", new XElement(ns + "Status", false),
                        new XElement(ns + "Message", "Brak licencji dla konta " + Field(request.Elements().FirstOrDefault(), "accountId") + " (lokalne zastępstwo usługi aktywacji)."));
                case "DataTestowa":
                case "TestPolaczeniaWebService":
                    return new XElement(ns + "data", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.RoundtripKind));
                case "WyslijKodAktywacyjny":
                case "PrzypomnijNazweUzytkownika":
                    return new XElement(ns + "KomunikatStatus");
                case "WyswietlDaneLogowania":
                    return new XElement(ns + "WyswietlDaneLogowania");
                case "Login":
                    return new XElement(ns + "loginResult", new XElement(ns + "status", false), new XElement(ns + "accountNeedsToBeUpdated", false),
                        new XElement(ns + "message", "Odmowa logowania: konto '" + Field(request, "email") + "' nie istnieje (lokalne zastępstwo usługi licencji)."), new XElement(ns + "accounts"));
                case "AutoLoginLinkGet":
                    return new XElement(ns + "link");
                default:
                    return new XElement(ns + "komunikatAktywacja");
            }
        }

        private static XElement Refusal(XNamespace ns, string reason)
        {
            return new XElement(ns + "komunikatAktywacja", new XElement(ns + "Status", false), new XElement(ns + "TrescKomunikatu", reason));
        }

        private static string Field(XElement parent, string name)
        {
            var field = parent?.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            return field != null ? field.Value : string.Empty;
        }
    }
}
