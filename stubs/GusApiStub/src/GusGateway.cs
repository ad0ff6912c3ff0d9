// Stand-in for the maker's GUS gateway (GUSApiManager's service): HttpListener on 127.0.0.1 that checks each query and refuses every licence key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GusApiStub
{
    /// <summary>
    /// GET answers that the gateway is up (the client's connection check). POST {address}search takes the query
    /// (SearchBy, SearchValue, Application, LicenseKey) and answers in the gateway's reply format
    /// (Status, Code, Message, SearchValue, SearchBy, Data): 400 for a malformed query, 403 for every licence key,
    /// since this stand-in holds no licence that the key could be checked against. Each query is recorded.
    /// </summary>
    public sealed class GusGateway : IDisposable
    {
        private static readonly string[] SearchKinds = { "Nip", "Regon", "Krs" };
        private readonly HttpListener listener = new HttpListener();

        public string Address { get; }

        public List<JObject> Queries { get; } = new List<JObject>();

        public GusGateway(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Address = "http://127.0.0.1:" + port + "/gus/";
            listener.Prefixes.Add(Address);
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
                object reply;
                if (context.Request.HttpMethod != "POST")
                    reply = new { Status = true, Code = "200", Message = "GUS gateway" };
                else
                    reply = Answer(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd());
                byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private object Answer(string text)
        {
            JObject query;
            try
            {
                query = JObject.Parse(text);
            }
            catch (Exception)
            {
                return Refusal("400", "Zapytanie nie jest poprawnym JSON.", null, null);
            }
            lock (Queries)
                Queries.Add(query);
            var searchBy = (string)query["SearchBy"];
            var searchValue = (string)query["SearchValue"];
            if (Array.IndexOf(SearchKinds, searchBy) < 0 || string.IsNullOrWhiteSpace(searchValue) || string.IsNullOrEmpty((string)query["Application"]))
                return Refusal("400", "Zapytanie nie podaje rodzaju i wartości wyszukiwania albo programu.", searchBy, searchValue);
            if (string.IsNullOrWhiteSpace((string)query["LicenseKey"]))
                return Refusal("403", "Brak klucza licencji: pobieranie danych z GUS wymaga aktywnej licencji programu.", searchBy, searchValue);
            return Refusal("403", "Klucz licencji nie uprawnia do pobierania danych z GUS.", searchBy, searchValue);
        }

        private static object Refusal(string code, string message, string searchBy, string searchValue)
        {
            return new { Status = false, Code = code, Message = message, SearchValue = searchValue, SearchBy = Array.IndexOf(SearchKinds, searchBy) < 0 ? 0 : Array.IndexOf(SearchKinds, searchBy), Data = new object[0] };
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// Manual run: GusApiStub.exe [port]; prints the address for the GUS_GateService setting.
        /// </summary>
        public static void Main(string[] args)
        {
            using (var gateway = new GusGateway(args.Length > 0 ? int.Parse(args[0]) : 0))
            {
                Console.WriteLine(gateway.Address);
                Console.WriteLine("Enter stops the service.");
                Console.ReadLine();
            }
        }
    }
}
