// Stand-in for the MF e-declaration SOAP gateway (GateService): HttpListener on 127.0.0.1 that stores what is sent, checks it and answers status and UPO from its own records.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace EDeklaracjeGateStub
{
    /// <summary>
    /// The gateway's operations: sendDocument / sendDocumentWithAttachment take a signed declaration
    /// (enveloped XML signature), sendUnsignDocument one signed with authorising data
    /// (DaneAutoryzujace); each send is stored under a new reference number and answered 102. requestUPO
    /// checks the stored document and answers 200 with a receipt (UPO) built from the record, 4xx when
    /// the document is rejected, 300 for a reference number it has not given.
    /// </summary>
    public sealed class EDeklaracjeGate : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Xsd = "https://bramka.e-deklaracje.mf.gov.pl/xsd";
        private static readonly XNamespace Upo = "http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/UPO";

        private readonly HttpListener listener = new HttpListener();
        private readonly ConcurrentDictionary<string, Zgloszenie> zgloszenia = new ConcurrentDictionary<string, Zgloszenie>();

        public string Address { get; }

        private sealed class Zgloszenie
        {
            public byte[] Dokument;
            public byte[] Zalacznik;
            public bool Niepodpisany;
            public DateTime DataWplyniecia;
        }

        public EDeklaracjeGate(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Address = "http://127.0.0.1:" + port + "/uslugi/dokumenty";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    XElement zadanie;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        zadanie = XDocument.Load(reader).Root.Element(Soap + "Body").Elements().First();
                    Odpowiedz(context, 200, Obsluz(zadanie));
                }
                catch (Exception ex)
                {
                    Odpowiedz(context, 500, new XElement(Soap + "Fault",
                        new XElement("faultcode", "soapenv:Client"), new XElement("faultstring", ex.Message)));
                }
            }
        }

        private XElement Obsluz(XElement zadanie)
        {
            string operacja = zadanie.Name.LocalName;
            if (operacja == "requestUPO")
                return PobierzUpo((string)zadanie.Element(Xsd + "refId"));
            if (operacja != "sendDocument" && operacja != "sendDocumentWithAttachment" && operacja != "sendUnsignDocument")
                throw new InvalidOperationException("Nieznana operacja: " + operacja);

            var zgloszenie = new Zgloszenie
            {
                Dokument = Convert.FromBase64String((string)zadanie.Element(Xsd + "document") ?? string.Empty),
                Zalacznik = zadanie.Element(Xsd + "attachment") == null ? null : Convert.FromBase64String((string)zadanie.Element(Xsd + "attachment")),
                Niepodpisany = operacja == "sendUnsignDocument",
                DataWplyniecia = DateTime.Now
            };
            if (zgloszenie.Dokument.Length == 0)
                return Wynik(operacja + "Response", null, 401, "Brak dokumentu w żądaniu");
            string refId = Guid.NewGuid().ToString("N");
            zgloszenia[refId] = zgloszenie;
            return Wynik(operacja + "Response", refId, 102, "Dokument przyjęty do przetwarzania");
        }

        private XElement PobierzUpo(string refId)
        {
            if (string.IsNullOrEmpty(refId) || !zgloszenia.TryGetValue(refId, out var z))
                return Upoodp(null, 300, "Brak dokumentu");

            var dokument = new XmlDocument { PreserveWhitespace = true };
            try
            {
                dokument.Load(new MemoryStream(z.Dokument));
            }
            catch (XmlException ex)
            {
                return Upoodp(null, 408, "Dokument zawiera błędy uniemożliwiające jego przetworzenie: " + ex.Message);
            }

            if (z.Niepodpisany)
            {
                if (dokument.GetElementsByTagName("DaneAutoryzujace", "*").Count == 0 && dokument.GetElementsByTagName("DaneAutoryzujace").Count == 0)
                    return Upoodp(null, 413, "Dokument nie zawiera danych autoryzujących");
            }
            else
            {
                XmlNodeList podpisy = dokument.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
                if (podpisy.Count == 0)
                    return Upoodp(null, 413, "Dokument nie zawiera podpisu");
                var podpis = new SignedXml(dokument);
                podpis.LoadXml((XmlElement)podpisy[0]);
                if (!podpis.CheckSignature())
                    return Upoodp(null, 403, "Dokument z niepoprawnym podpisem");
            }

            string skrot;
            using (var sha = SHA1.Create())
                skrot = Convert.ToBase64String(sha.ComputeHash(z.Dokument));
            XElement kod = dokument.DocumentElement == null ? null
                : XElement.Parse(dokument.DocumentElement.OuterXml).Descendants().FirstOrDefault(e => e.Name.LocalName == "KodFormularza");
            // This receipt carries no XML signature, unlike the gateway's UPO, which the ministry
            // signs.
            var upo = new XElement(Upo + "Potwierdzenie",
                new XElement(Upo + "NazwaPodmiotuPrzyjmujacego", "Bramka e-Deklaracji (stand-in)"),
                new XElement(Upo + "NumerReferencyjny", refId),
                new XElement(Upo + "SkrotDokumentu", skrot),
                new XElement(Upo + "KodFormularza", kod == null ? string.Empty : kod.Value,
                    kod?.Attribute("kodSystemowy") == null ? null : new XAttribute("kodSystemowy", (string)kod.Attribute("kodSystemowy"))),
                new XElement(Upo + "DataWplywu", z.DataWplyniecia.ToString("yyyy-MM-ddTHH:mm:ss")),
                new XElement(Upo + "StempelCzasu", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")));
            return Upoodp(upo.ToString(), 200, "Przetwarzanie dokumentu zakończone poprawnie, pobierz UPO");
        }

        private static XElement Wynik(string nazwa, string refId, int status, string opis)
        {
            return new XElement(Xsd + nazwa,
                refId == null ? null : new XElement(Xsd + "refId", refId),
                new XElement(Xsd + "status", status),
                new XElement(Xsd + "statusOpis", opis));
        }

        private static XElement Upoodp(string upo, int status, string opis)
        {
            return new XElement(Xsd + "requestUPOResponse",
                upo == null ? null : new XElement(Xsd + "upo", upo),
                new XElement(Xsd + "status", status),
                new XElement(Xsd + "statusOpis", opis));
        }

        private static void Odpowiedz(HttpListenerContext context, int kod, XElement tresc)
        {
            var koperta = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap), new XElement(Soap + "Body", tresc));
            byte[] body = Encoding.UTF8.GetBytes(koperta.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = kod;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// Manual run: EDeklaracjeGateStub.exe [port]; prints the address for the setting
        /// IxraVo_eDedklaracjeWebService_GateService.
        /// </summary>
        public static void Main(string[] args)
        {
            using (var gate = new EDeklaracjeGate(args.Length > 0 ? int.Parse(args[0]) : 0))
            {
                Console.WriteLine(gate.Address);
                Console.WriteLine("Enter stops the service.");
                Console.ReadLine();
            }
        }
    }
}
